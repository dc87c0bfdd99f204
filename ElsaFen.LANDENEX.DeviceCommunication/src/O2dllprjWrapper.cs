/*
 * Calls a second native monitor library, o2dllprj.dll, through static stdcall imports and adds a
 * few instance helpers that chain them. Initalize registers the window handle and a one-entry
 * customer list, and WakeUpDevice selects a port and returns the stored reading count through its
 * ref argument. GetBPData then fetches that many readings one index at a time and converts each
 * native TABPMBPRecEx into a ProgramMonitorBPRecord. DownLoadConfig and UploadProgram move a
 * TABPMParams block in each direction. The class has no fields, so any connection state is held by
 * the native library.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace ElsaFen.LANDENEX.DeviceCommunication
{
    /// <summary>
    /// No StructLayout attribute is given, so the default sequential layout with default packing
    /// applies, unlike the Pack = 1 TM250 structs; field order must match the native record.
    /// </summary>
    public struct TABPMBPRecEx
    {

        public short sys;
        public short dia;
        public short mean;
        public short hrt;
        public byte hour;
        public byte min;
        public byte err_code;
        public byte event_flags;
        public byte crc_good;
    }
    public struct TABPMParams
    {
        /// <summary>
        /// Fixed-length inline arrays of 64 and 7 characters, laid out in place inside the struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] scratchpad;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public char[] version;
        public byte start_key_enable;
        public byte display_enable;
        public byte scheduler_on;
        public byte config_byte;
        public ushort max_pressure;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public TScheduleTableEntry[] schedule;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public TTimeStampEntry[] timestamp;

        public TTimeStampEntry clock;

        public ushort bp_count;
    }

    public class O2dllprjWrapper
    {
        [DllImport("o2dllprj.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort Init(IntPtr handle, ushort message);

        [DllImport("o2dllprj.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort GetUSBDeviceCount(ref ushort ptr);

        [DllImport("o2dllprj.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort SetComPort(ushort port);

        [DllImport("o2dllprj.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort SetUSBPort(uint dev_index);

        [DllImport("o2dllprj.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort WakeUp(ref ushort bp_count);
        [DllImport("o2dllprj.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort Download(ref TABPMParams parameters);
        [DllImport("o2dllprj.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort GetBPEx(ushort index, ref TABPMBPRecEx bp_rec);
        [DllImport("o2dllprj.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort Upload(ref TABPMParams parameters);
        [DllImport("o2dllprj.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort CleanUp();


        [DllImport("o2dllprj.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort Debug(ushort debug_mode);
        [DllImport("o2dllprj.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort SetCIDList([In, Out]  Int32[] cidlist, int size);
        [DllImport("o2dllprj.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort GetCIDList(Int32[] cidlist);

        /// <summary>
        /// Returns the status of SetCIDList only; the results of Init, Debug and GetCIDList are not
        /// checked. The value read by GetCIDList is overwritten, so the library is left with a
        /// single customer id of 0.
        /// </summary>
        public int Initalize(System.IntPtr windowHandle, int message)
        {
            Init(windowHandle ,(ushort)message);
            Debug((ushort) 7);
            Int32[] cidlist = new Int32[1];
            GetCIDList(cidlist);   
            cidlist[0] = 0;
            var returnValue = SetCIDList(cidlist, 1);
            return returnValue;
        }


        /// <summary>
        /// Selects COM port 0 first; if the library returns 0 for that call, the method returns 0
        /// at once and the device is not woken. When at least one USB device is found, the first
        /// one (index 0) is selected, and WakeUp then writes the number of stored readings into
        /// bp_count.
        /// </summary>
        public ushort WakeUpDevice(ref ushort bp_count)
        {
            ushort setComPort =SetComPort(0);
            if (setComPort == 0)
                return 0;
            ushort deviceCount=0;
             GetUSBDeviceCount(ref deviceCount);
             if (deviceCount > 0)
             {
                 SetUSBPort(0);
             }
             ushort returnValue = WakeUp(ref bp_count);
             return returnValue;       

       }

        public ushort DownLoadConfig(ref TABPMParams parameters)
        {

            ushort returnValue = Download(ref parameters);
            return returnValue;
        }

        /// <summary>
        /// The struct arrives as a copy, so stamping its clock with the local time does not change
        /// the caller's value. The year is stored in full rather than as two digits, and each part
        /// is cast to ushort before Upload sends the block.
        /// </summary>
        public ushort UploadProgram(TABPMParams newConfiguration)
        {
            DateTime currentTime = Convert.ToDateTime(DateTime.Now);
            newConfiguration.clock.day = (ushort)currentTime.Day;
            newConfiguration.clock.hour = (ushort)currentTime.Hour;
            newConfiguration.clock.minutes = (ushort)currentTime.Minute;
            newConfiguration.clock.month = (ushort)currentTime.Month;
            newConfiguration.clock.secs = (ushort)currentTime.Second;
            newConfiguration.clock.year = (ushort)currentTime.Year;

            ushort retValue = Upload(ref newConfiguration);
            return retValue;
        }


        /// <summary>
        /// Returns null when BP_Data_Count is 0, and otherwise a list that can be shorter than the
        /// count. Reading stops at the first index for which GetBPEx returns 0, so with a count of
        /// 10 and a failure at index 4 the list holds indices 0 to 3.
        /// </summary>
        public List<ProgramMonitorBPRecord> GetBPData(ushort BP_Data_Count)
        {
            if (BP_Data_Count > 0)
            {
                List<ProgramMonitorBPRecord> BPRecordList = new List<ProgramMonitorBPRecord>();
                for (ushort index = 0; index < BP_Data_Count; index++)
                {
                    TABPMBPRecEx BPRecord=new TABPMBPRecEx();
                    ushort success= GetBPEx(index, ref BPRecord);
                    if (success == 0)
                        break;
                    else
                    {
                        // Only the time of day (hour and minute) is carried over, because the
                        // native record holds no date.
                        BPRecordList.Add(new ProgramMonitorBPRecord()
                                             {
                                                 CrcGood = BPRecord.crc_good,
                                                 Diastolic = BPRecord.dia,
                                                 ErrorCode = BPRecord.err_code,
                                                 EventFlags = BPRecord.event_flags,
                                                 Hour = BPRecord.hour,
                                                 HeartRate = BPRecord.hrt,
                                                 MeanArterialPressure = BPRecord.mean,
                                                 Minute = BPRecord.min,
                                                 Systolic=BPRecord.sys
                                             });
                           

                    }
                }
                return BPRecordList;
            }
           
            return null;
        }
      

        public UInt16 CleanUpDevice()
        {
            return CleanUp();
        }





    }
}
