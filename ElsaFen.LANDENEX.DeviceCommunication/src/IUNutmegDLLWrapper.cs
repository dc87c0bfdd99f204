/*
 * Defines the byte-exact layouts of one reading record as the native monitor library returns it,
 * and the contract that both the M250Dll.dll wrapper and the simulator implement. A TM250BPRec
 * holds a brachial result (TM250BracialBp) and a central result (TM250CentralBp) inline, so the
 * three structs marshal as one contiguous block. WakeUpDevice reports the number of stored
 * readings, and a caller passes that count to GetBpData.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
#pragma warning disable 169
#pragma warning disable 618


    /// <summary>
    /// Pack = 1 removes all padding, so field order and sizes must stay exactly as they are; moving
    /// or resizing any field, here or in the two nested structs, shifts every later field read from
    /// native memory.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TM250BPRec
    {
        public UInt16 Index;
        public Byte Source;
        public TM250ReadingTime StartTime;
        public TM250ReadingTime EndTime;
        /// <summary>
        /// Marshalled inline as exactly six bytes, so the managed array must have that length when
        /// a record is passed to native code.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public Byte[] Command;
        public Byte IsBpValid;
        public Byte IsBpRetry;
        public TM250BracialBp BbpData;
        public Byte IsCbpValid;
        public Int16 CbpNumber;
        public Int16 IsCbpRetry;
        public TM250CentralBp CbpData;
        public UInt32 CRC;
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TM250BracialBp
    {
        public Int16 sys;
        public Int16 dia;
        public Byte BTC;
        public Byte Status;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public Byte[] TestCodes;
        public Int16 hrt;
        public Int16 mean;
        public Byte err_code;
        public Byte event_flags;
        public Byte crc_good;
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TM250CentralBp
    {
     public Int16 cIndex;
     public Int16 cSYS;
     public Int16 cDIA;
     public Int16 cMAP;
     public Int16 cHR;
     public Byte cBPS;
     public Int16 cAIx;
     public Int16 cAIxAt75;
     public Int16 cAP;
     public Int16 cPP;
     public Byte cQC;
     [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
     public Byte[] cDC;
     public Byte cEC;
     public Byte cSP1;
     public Byte cSP2;
     public Int16 cTC;
     public Byte spare1;
     public Byte spare2;
     public Byte spare3;
    }

#pragma warning restore 169
#pragma warning restore 618
    /// <summary>
    /// Wrapper interface for UNutmeg device API
    /// </summary>
    public interface IUNutmegdllWrapper : IDisposable
    {
        int Initalize(System.IntPtr windowHandle, int message);
        UInt16 OpenPort(UInt16 portNumber);
        /// <summary>
        /// bpCount is written by the call: the real wrapper hands it to the native WakeUp, and the
        /// simulator sets it to the count it was constructed with.
        /// </summary>
        UInt16 WakeUpDevice(ref UInt16 bpCount);
        Boolean IsCbpEnabled();
        Collection<TM250BPRec> GetBpData(UInt16 bpCount);
        bool UploadConfig(TM250Params configurationParameters);
        TM250Params DownLoadConfig();
        UInt16 ClosePort();
        bool IsPortOpen();
        Collection<TM250Event> GetEventCodes();
        Collection<TM250Comment> GetComments();
        Collection<TcbpDataflashReadingRec> GetCBpWaveFormData();
        bool EraseStudyFromMonitor(UInt16 portNumber);
        bool EnableLogging(Boolean enable);
        bool SetLogFilePath(string logfilePath);
        bool IsDeviceCurrentlyConnected();
        bool Cancel(); 
    }
}
