/*
 * Calls the monitor library M250Dll.dll through static stdcall imports and exposes it through the
 * IUNutmegdllWrapper instance methods. Each instance method writes progress lines to a log file,
 * turns a native status into a count, a collection or a bool, and rewraps unexpected exceptions in
 * LANDENEXDeviceCommunicationWrapperException. The instance holds no fields: the open port,
 * reading counts and study data live inside the native library, and the only shared managed state
 * is the cached log file name. Initalize registers the window handle and customer ids, and
 * WakeUpDevice supplies the reading count that GetBpData takes.
 */
using System;
using ElsaFen.LANDENEX.WhiteLabel;
using System.Runtime.InteropServices;
using ElsaFen.LANDENEX.DataComponents;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
    public class UNutmegdllWrapper : IUNutmegdllWrapper
    {

        #region M250Dll.dll function imports

        /// <summary>
        /// Every import uses stdcall and passes records by reference, so the managed layouts of
        /// TM250BPRec, TM250Params and the other record types must match the native ones byte for
        /// byte.
        /// </summary>
        [DllImport("M250Dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort Init(IntPtr handle, ushort message);
        [DllImport("M250Dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort Debug(ushort debug_mode);
        [DllImport("M250Dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort SetCIDList([In, Out] ushort[]cidlist, ushort size);
        [DllImport("M250Dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort GetCIDList(int[]cidlist);
        [DllImport("M250Dll.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern ushort SetComPort(ushort port);
        [DllImport("M250Dll.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern ushort GetUSBDeviceCount(ref ushort ptr);
        [DllImport("M250Dll.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern ushort SetUSBPort(UInt32 dev_index);

        [DllImport("M250Dll.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern ushort WakeUp(ref ushort bp_count);

        [DllImport("M250Dll.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern ushort GetBPData(ushort index, ref TM250BPRec rec);

        [DllImport("M250Dll.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern ushort Upload(ref TM250Params data);

        [DllImport("M250Dll.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern ushort Download(ref TM250Params parameters);

        [DllImport("M250Dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort GetCbpMaxIndex(ref ushort aMaxCbpIndex);

        [DllImport("M250Dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort GetCbpReadingData(ushort aIndex, ref TcbpDataflashReadingRec aCbpReading);

        [DllImport("M250Dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort SetDllConfig(ushort flag);

        [DllImport("M250Dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort GetEventCount(ref ushort count);

        [DllImport("M250Dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort GetEvent(ushort index, ref TM250Event rec);

        [DllImport("M250Dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort GetComPort();

        [DllImport("M250Dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort EraseStudy();

        [DllImport("M250Dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort SetLogFile(String aPathAndName);

        [DllImport("M250Dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort GetIsCbpEnabled(ref ushort aIsCbpEnabled);
        
        [DllImport("M250Dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort GetCommentCount(ref ushort aCountPtr);

        [DllImport("M250Dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort GetComment(ushort aIndex, ref TM250Comment aCommentPtr);

        [DllImport("M250Dll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort IsDeviceConnected();

        #endregion
        #region IUNutmegdllWrapper Members
        /// <summary>
        /// Returns the status of SetCIDList only; the results of Init and SetDllConfig are not
        /// checked. The customer ids come from the application configuration and are sent with
        /// their count cast to ushort.
        /// </summary>
        public int Initalize(System.IntPtr windowHandle, int message)
        {
            LogEvent("Initializing M250Dll.dll");
            Init(windowHandle, (ushort)message);
            SetDllConfig(2);
            IList<ushort> cidlist = Configuration.Instance.Data.CustomerIds;
            ushort returnValue = SetCIDList(cidlist.ToArray(), (ushort)cidlist.Count);
            LogEvent("Initialized M250Dll.dll");
            return returnValue;
        }
        /// <summary>
        /// Closing is done by selecting port 0, and the status from SetComPort is returned
        /// unchanged.
        /// </summary>
        public ushort ClosePort()
        {
            try
            {
                LogEvent("Closing Port");
                var success = SetComPort(0);
                LogEvent("Port closed");
                return success;
            }
            catch (ThreadAbortException)
            {
                // A thread abort is rethrown as is instead of being wrapped, so callers still see
                // the abort's own type; every other exception becomes a
                // LANDENEXDeviceCommunicationWrapperException holding the original.
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDeviceCommunicationWrapperException(exception);
            }
        }

        /// <summary>
        /// Port 0 is selected first, as ClosePort does, and the requested port is selected only
        /// when that call returns 1. Otherwise the status of the first call is returned and the
        /// requested port is not selected.
        /// </summary>
        public ushort OpenPort(ushort portNumber)
        {       
            try
            {
                LogEvent("Opening Port");
                ushort success= SetComPort(0);
                if (success == 1)
                    success = SetComPort(portNumber);
                LogEvent("Port opened");
                return success;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDeviceCommunicationWrapperException(exception);
            }
        }

        public Boolean IsCbpEnabled()
        {
            try
            {
                LogEvent("Checking if SphygmoCor is enabled");            
                ushort status = 0;
                ushort success = GetIsCbpEnabled(ref status);

                // True only when the call succeeds and the reported flag equals Enums.Flags.TRUE;
                // a failed call gives false rather than an exception.
                if (success == (ushort)Enums.Result.EXIT_OK && status == (ushort)Enums.Flags.TRUE)
                    return true;
                return false;               
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDeviceCommunicationWrapperException(exception);
            }            
        }

        public ushort WakeUpDevice(ref ushort bpCount)
        {
            try
            {
                LogEvent("Waking up device");
                // The native call writes the number of stored readings into bpCount, which the
                // caller then passes to GetBpData.
                var success = WakeUp(ref bpCount);
                LogEvent("Device woke up ");
                return success;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDeviceCommunicationWrapperException(exception);
            }
        }

        /// <summary>
        /// Reads indices 0 to bpCount - 1 one at a time. An index whose call fails is skipped and
        /// the loop goes on, so the result can hold fewer records than bpCount. A count of 0 gives
        /// an empty collection, never null, and each added record is logged with its Index.
        /// </summary>
        public Collection<TM250BPRec> GetBpData(ushort bpCount)
        {
            try
            {
                LogEvent("Retrieve BpData started");
                Collection<TM250BPRec> bpRecords = new Collection<TM250BPRec>();
                if (bpCount > 0)
                {
                    UInt16 i = 0;
                    while (i < bpCount)
                    {
                        TM250BPRec bpData = new TM250BPRec();
                        UInt16 success = GetBPData(i, ref bpData);
                        if (success == (int)Enums.Result.EXIT_OK)
                        {
                            bpRecords.Add(bpData);
                            LogEvent("Adding new BP Record with Record Id: " + bpData.Index);
                        }
                        i++;
                    }
                }
                LogEvent("BpData retrieved");
                return bpRecords;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDeviceCommunicationWrapperException(exception);
            }
        }

        /// <summary>
        /// The count is fetched first, and if that call fails or reports zero, an empty collection
        /// is returned. Entries whose GetComment call fails are skipped, as in GetBpData.
        /// </summary>
        public Collection<TM250Comment> GetComments()
        {
            try
            {
                LogEvent("Get Comments Started");
                Collection<TM250Comment> commentCollection = new Collection<TM250Comment>();
                UInt16 count = 0;
                UInt16 success = GetCommentCount(ref count);

                if (success == (int)Enums.Result.EXIT_OK && count > 0)
                {
                    for (UInt16 i = 0; i < count; i++)
                    {
                        TM250Comment commentRecord = new TM250Comment();
                        success = GetComment(i, ref commentRecord);
                        if (success == (int)Enums.Result.EXIT_OK)
                            commentCollection.Add(commentRecord);
                    }
                }
                LogEvent("Get Comments completed");
                return commentCollection;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDeviceCommunicationWrapperException(exception);
            }    
        }

        /// <summary>
        /// Reads indices from 0 up to but not including the value GetCbpMaxIndex reports, so a
        /// reported value of 3 requests indices 0, 1 and 2. Failed reads are skipped, and a failed
        /// or zero index query gives an empty collection.
        /// </summary>
        public Collection<TcbpDataflashReadingRec> GetCBpWaveFormData()
        {
            try
            {
                LogEvent("Get CBp WaveForm Data Started");
                Collection<TcbpDataflashReadingRec> cBpDataCollection = new Collection<TcbpDataflashReadingRec>();
                UInt16 maxCbpIndex = 0;
                UInt16 success = GetCbpMaxIndex(ref maxCbpIndex);

                if (success == (int)Enums.Result.EXIT_OK && maxCbpIndex > 0)
                {
                    for (UInt16 i = 0; i < maxCbpIndex; i++)
                    {
                        TcbpDataflashReadingRec cBpReading = new TcbpDataflashReadingRec();
                        success = GetCbpReadingData(i, ref cBpReading);

                        if (success == (int)Enums.Result.EXIT_OK)
                            cBpDataCollection.Add(cBpReading);
                    }
                }
                LogEvent("Get CBp WaveForm Data Completed");
                return cBpDataCollection;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDeviceCommunicationWrapperException(exception);
            }    
        }

        /// <summary>
        /// Follows the same pattern as GetComments: the count is fetched first, then one call is
        /// made per index, and failed entries are skipped.
        /// </summary>
        public Collection<TM250Event> GetEventCodes()
        {
            try
            {
                LogEvent("Get Event Codes Started");
                Collection<TM250Event> eventCodesCollection = new Collection<TM250Event>();
                ushort count = 0;
                UInt16 success = GetEventCount(ref count);

                if (success == (int)Enums.Result.EXIT_OK && count > 0)
                {
                    for (UInt16 i = 0; i < count; i++)
                    {
                        TM250Event eventCode = new TM250Event();
                        success = GetEvent(i, ref eventCode);

                        if (success == (int)Enums.Result.EXIT_OK)
                            eventCodesCollection.Add(eventCode);
                    }
                }
                LogEvent("Get Event Codes completed");
                return eventCodesCollection;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDeviceCommunicationWrapperException(exception);
            }    
        }

        /// <summary>
        /// A non-success status returns false rather than throwing; only exceptions raised by the
        /// call itself are wrapped.
        /// </summary>
        public bool UploadConfig(TM250Params configurationParameters)
        {
            try
            {
                LogEvent("Configuration Upload Started");
                UInt16 success = Upload(ref configurationParameters);
                LogEvent(success == (int)Enums.Result.EXIT_OK ? "Configuration Uploaded" : "Configuration Upload failed");
                return success == (int)Enums.Result.EXIT_OK;
                
            }
            catch (Exception exception)
            {
                throw new LANDENEXDeviceCommunicationWrapperException(exception);
            }             
        }

        /// <summary>
        /// A failed download raises no exception. The method instead falls through and returns a
        /// fresh TM250Params whose clock year, month and day are 0, which a caller can test for.
        /// </summary>
        public TM250Params DownLoadConfig()
        {
            try
            {
                LogEvent("Configuration Download Started ");
                TM250Params tm250Params = new TM250Params();
                UInt16 success = Download(ref tm250Params);
                LogEvent("Configuration Downloaded");
                if (success == (int)Enums.Result.EXIT_OK)
                {
                    return tm250Params;
                }
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDeviceCommunicationWrapperException(exception);
            }
            TM250Params tm250_Params = new TM250Params {clock = {year = 0, month = 0, day = 0}};

            return tm250_Params;

        }

        /// <summary>
        /// True only when GetComPort returns 0xFFFF; any other value gives false.
        /// </summary>
        public bool IsPortOpen()
        {
            try
            {
                if (GetComPort() == 0xFFFF)
                    return true;
                return false;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDeviceCommunicationWrapperException(exception);
            }
        }

        /// <summary>
        /// Closes and reopens portNumber before erasing, and the finally block closes the port
        /// again on every path, including after an exception. The erase is attempted only when
        /// OpenPort's result equals EXIT_OK.
        /// </summary>
        public bool EraseStudyFromMonitor(ushort portNumber)
        {
            try
            {
                ClosePort();
                
                if (OpenPort(portNumber)==(int)Enums.Result.EXIT_OK)
                    return EraseStudy() == (int)Enums.Result.EXIT_OK;
                else
                    return false;    
            }
            catch (Exception exception)
            {
                throw new LANDENEXDeviceCommunicationWrapperException(exception);
            }
            finally
            { 
                ClosePort();            
            }
        }

        public bool EnableLogging(Boolean enable)
        {
            try
            {
                // Sends 6 to turn logging on and 0 to turn it off; the result is true only on a
                // success status.
                var success = Debug((ushort)(enable ? 6 : 0));

                return success == (int)Enums.Result.EXIT_OK;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDeviceCommunicationWrapperException(exception);
            }
        }

        public bool SetLogFilePath(string logfilePath)
        {
            try
            {
                var success = SetLogFile(logfilePath);
                return success == (int)Enums.Result.EXIT_OK;
            }
            catch (Exception exception)
            {
                throw new LANDENEXDeviceCommunicationWrapperException(exception);
            }
        }

        /// <summary>
        /// Any status other than EXIT_FAIL counts as connected. There is no try/catch here, so an
        /// exception from the native call reaches the caller unwrapped.
        /// </summary>
        public bool IsDeviceCurrentlyConnected()
        {
            return IsDeviceConnected() != (int)Enums.Result.EXIT_FAIL;
        }

        #endregion
        #region IDisposable implementation

        public void Dispose()
        {

        }
        #endregion

        #region Private variable and functions

        /// <summary>
        /// Empty until LogFileName first builds it; because it is static, all instances write to
        /// the same file.
        /// </summary>
        private static string logFileName = string.Empty;

        /// <summary>
        /// Built once per process and then reused. The path is the user's application-data folder,
        /// a subfolder named after the process, and a file named from the English month name and
        /// the year, such as March_&lt;year&gt;_DllWrapper_Log.txt. A process that runs past the
        /// end of a month keeps writing to the first month's file.
        /// </summary>
        private static string LogFileName
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(logFileName))
                    return logFileName;

                logFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                                                                                   Process.GetCurrentProcess().ProcessName,
                                                                                                   string.Format("{0}_{1:yyyy}_DllWrapper_Log.txt", DateTime.Now.ToString("MMMM", CultureInfo.InvariantCulture), DateTime.Now));
                return logFileName;
            }
        }

        /// <summary>
        /// Each line is prefixed with the UTC date and time, with the date in the current culture's
        /// short format. Any failure to append, such as a folder that does not exist, is swallowed
        /// so logging cannot interrupt a device call.
        /// </summary>
        private static void LogEvent(string message)
        {
            var logMsg = "[" + DateTime.UtcNow.ToShortDateString() + " " + DateTime.UtcNow.ToLongTimeString() + "] " + message + "\n";
            
            try
            {
                File.AppendAllText(LogFileName, logMsg);
            }
            catch { }

        }

        #endregion


        /// <summary>
        /// Calls Init with a zero handle and the message 0xFFFF, and reports true when the status
        /// is greater than EXIT_FAIL.
        /// </summary>
        public bool Cancel()
        {
            try
            {
                IntPtr handle = IntPtr.Zero;

                const int message = (int)0xFFFF;
                ushort returnValue = Init(handle, message);

                return returnValue > (int)Enums.Result.EXIT_FAIL;

            }
            catch (Exception e)
            {

                throw new LANDENEXDeviceCommunicationWrapperException(e);
            }

        }
    }
}
