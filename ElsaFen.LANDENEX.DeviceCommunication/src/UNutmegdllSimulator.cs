/*
 * Stands in for the monitor library without any hardware, returning fixed success codes and
 * generated readings. OpenPort and ClosePort toggle an instance flag that GetBpData checks.
 * WakeUpDevice reports the count given to the constructor (500 by default), and GetBpData builds
 * that many records at 30-minute steps with small random variation. The configuration lives in one
 * static field: the constructor fills it with defaults only once, UploadConfig replaces it and
 * DownLoadConfig returns it. Event, comment and waveform queries return empty collections, and the
 * remaining calls report success without doing anything.
 */
using System;
using System.Collections.ObjectModel;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
    public class UNutmegdllSimulator : IUNutmegdllWrapper
    {
        #region Constructor
        /// <summary>
        /// bpcount is the value that WakeUpDevice later reports.
        /// </summary>
        public UNutmegdllSimulator(ushort bpcount)
        {
            m_BPCount = bpcount;
            CreateDefaultConfiguration();
        }

        public UNutmegdllSimulator()
        {
            m_BPCount = 500;
            CreateDefaultConfiguration();
        }
        #endregion

        #region IUNutmegDLLWrapper Members

        public int Initalize(IntPtr windowHandle, int message)
        {
            return (int)Enums.Result.EXIT_OK;
        }
        
        public UInt16 OpenPort(UInt16 portNumber)
        {
            m_PortOpen = true;
            return (int)Enums.Result.EXIT_OK;
        }
        
        public UInt16 WakeUpDevice(ref UInt16 bpCnt)
        {
            bpCnt = m_BPCount;
            return (int)Enums.Result.EXIT_OK;
        }

        public Boolean IsCbpEnabled()
        {
            return true;
        }

        /// <summary>
        /// This function is created only for internal testing.
        /// </summary>
        public Collection<TM250BPRec> GetBpData(UInt16 bpCount)
        {
            Collection<TM250BPRec> bpRecords = new Collection<TM250BPRec>();
            // With the port closed, no records are generated and an empty collection is returned.
            if (m_PortOpen)
            {
                TM250BPRec bpData;
                Byte minute = 0;
                Byte hrs = 0;
                Byte date = 1;
                Byte month = 1;
                Byte year = 14;

                Random randomSys = new Random();
                for (uint i = 0; i < bpCount; i++)
                {
                    // Each offset is Next() % 9 and so lies in 0 to 8; systolic therefore ranges
                    // from 117 to 125, diastolic from 68 to 76, central diastolic from 73 to 81
                    // and central systolic from 111 to 119.
                    short sysRnd = (short) (randomSys.Next()%9);
                    short diaRnd = (short) (randomSys.Next()%9);
                    short randMap = (short) (randomSys.Next()%9);
                    short randCbpDia = (short) (randomSys.Next()%9);
                    // Time advances 30 minutes per record. Record 0 is stamped 00:30 on day 1,
                    // record 1 rolls minute 60 over to 01:00, and record 2 is 01:30; at record 47
                    // the hour reaches 24, so that record is stamped 00:00 on day 2.
                    minute = (Byte) (minute + 30);

                    if (minute >= 60)
                    {
                        hrs++;
                        if (hrs >= 24)
                        {
                            date++;
                            // Day 28 in month 2 and day 30 in any other month both roll over to
                            // day 1 of the next month; once the month counter reaches 12, the year
                            // increments and the month restarts at 1.
                            if ((month == 2 && date >= 28) || (date >= 30))
                            {
                                month++;
                                if (month >= 12)
                                {
                                    year++;
                                    // Generation stops early at year 99 and returns the records
                                    // built so far, which can be fewer than bpCount.
                                    if (year >= 99)
                                        return bpRecords;
                                    month = 1;
                                }
                                date = 1;
                            }
                            hrs = 0;
                        }
                        minute = 0;
                    }
                    // Index and cIndex are cast to byte, so record 256 gets index 0 again, and
                    // with the default count of 500 the indices repeat. StartTime and EndTime
                    // share a timestamp except for seconds, 0 and 53.
                    bpData = new TM250BPRec
                                 {
                                     CbpNumber = 0,
                                     CRC = 2934318371,
                                     Index = (byte) i,
                                     IsBpRetry = 0,
                                     IsBpValid = 1,
                                     IsCbpRetry = 0,
                                     IsCbpValid = 1,
                                     Source = 1,
                                     StartTime = { Year = year, Month = month, Day = date, Hour = hrs, Minute = minute, Second = 0 },
                                     EndTime = { Year = year, Month = month, Day = date, Hour = hrs, Minute = minute, Second = 53 },
                                     Command = new Byte[6],
                                 };
                    // Every record carries the same six command bytes and the same brachial and
                    // central values, apart from the randomised pressures.
                    bpData.Command[0] = 0x3A;
                    bpData.Command[1] = 0x96;
                    bpData.Command[2] = 1;
                    bpData.Command[3] = 3;
                    bpData.Command[4] = 1;
                    bpData.Command[5] = 0x2b;
                    bpData.BbpData.BTC = 67;
                    bpData.BbpData.crc_good = 1;
                    bpData.BbpData.dia = (short) (68 + diaRnd);
                    bpData.BbpData.err_code = 0;
                    bpData.BbpData.event_flags = 0;
                    bpData.BbpData.hrt = 79;
                    bpData.BbpData.mean = 84;
                    bpData.BbpData.Status = 1;
                    bpData.BbpData.sys = (short) (117 + sysRnd);
                    bpData.CbpData.cAIx = 9999;
                    bpData.CbpData.cAIxAt75 = 9999;
                    bpData.CbpData.cAP = 9999;
                    bpData.CbpData.cBPS = 1;
                    bpData.CbpData.cDIA = (short) (73 + randCbpDia);
                    bpData.CbpData.cEC = 0;
                    bpData.CbpData.cHR = 83;
                    bpData.CbpData.cIndex = (byte) i;
                    bpData.CbpData.cMAP = 93;
                    bpData.CbpData.cPP = 38;
                    bpData.CbpData.cQC = 0;
                    bpData.CbpData.cSP1 = 0;
                    bpData.CbpData.cSP2 = 0;
                    bpData.CbpData.cSYS = (short) (111 + randMap);
                    bpData.CbpData.cTC = 0;
                    bpData.CbpData.spare1 = 0;
                    bpData.CbpData.spare2 = 0;
                    bpData.CbpData.spare3 = 0;
                    
                    bpRecords.Add(bpData);
                }
            }

            return bpRecords;
        }

        /// <summary>
        /// Because m_Configuration is static, an upload through any simulator instance is what
        /// every instance's DownLoadConfig then returns.
        /// </summary>
        public bool UploadConfig(TM250Params configurationParameters)
        {
            // Version, timestamps and reading count are the device's own and stay as they were.
            configurationParameters.downloadParams = m_Configuration.downloadParams;
            m_Configuration = configurationParameters;
            return true;
        }

        public TM250Params DownLoadConfig()
        {
            return m_Configuration;
        }

        /// <summary>
        /// Clears the flag, so later GetBpData calls return an empty collection until OpenPort is
        /// called again.
        /// </summary>
        public UInt16 ClosePort()
        {
            m_PortOpen = false;
            return (int)Enums.Result.EXIT_OK;
        }

        public bool IsPortOpen()
        {
            return m_PortOpen;
        }

        /// <summary>
        /// This query and the comment and waveform queries below return a new empty collection on
        /// every call, never null.
        /// </summary>
        public Collection<TM250Event> GetEventCodes()
        {
            return new Collection<TM250Event>();
        }

        public Collection<TM250Comment> GetComments()
        {
            return new Collection<TM250Comment>();
        }

        public Collection<TcbpDataflashReadingRec> GetCBpWaveFormData()
        {
            return new Collection<TcbpDataflashReadingRec>();
        }

        public bool EraseStudyFromMonitor(UInt16 portNumber)
        {
            return true;
        }

        public bool EnableLogging(Boolean enable)
        {
            return true;
        }

        public bool SetLogFilePath(string logfilePath)
        {
            return true;
        }

        public bool IsDeviceCurrentlyConnected()
        {
            return true;
        }

        #endregion

        #region IDisposable implementation

        public void Dispose()
        {
            
        }

        #endregion

        #region private functions

        private void CreateDefaultConfiguration()
        {
            // The configuration is shared by all instances: a later instance keeps what an earlier
            // one was given by UploadConfig.
            if (m_Configuration.TO250ScratchpadEx != null)
            {
                return;
            }

            m_Configuration=new TM250Params();            
            // The lengths follow the arithmetic shown: 1024 - 44 - 34 - 22 = 924 scratchpad
            // characters and 6 * 5 * 1 = 30 schedule entries, while the version and timestamp
            // arrays get 7 and 5 elements.
            m_Configuration.TO250ScratchpadEx = new char[1024 - 44 - 34 - 22];
            m_Configuration.schedule = new TM250ScheduleTableEntry[6 * 5 * 1];
            m_Configuration.downloadParams.version = new char[7];
            m_Configuration.downloadParams.timestamp = new TM250TimeStampEntry[5];
            m_Configuration.CRC = 0x729f;
            DateTime currentTime = DateTime.UtcNow;
            // The year is fixed at 14, while month, day and time come from the current UTC clock,
            // each cast to a byte.
            m_Configuration.clock.year = 14;
            m_Configuration.clock.month = (Byte)currentTime.Month;
            m_Configuration.clock.day = (Byte)currentTime.Day;
            m_Configuration.clock.hour = (Byte)currentTime.Hour;
            m_Configuration.clock.minutes = (Byte)currentTime.Minute;
            m_Configuration.clock.secs = (Byte)currentTime.Second;
            m_Configuration.scheduler_on = 1;
            m_Configuration.uploadParams.Minimum_Time_Between_Readings = 4;
            m_Configuration.uploadParams.beeper_mode = 1;
        }

        #endregion

        #region Members
        /// <summary>
        /// Set by OpenPort and cleared by ClosePort; it gates record generation in GetBpData.
        /// </summary>
        private bool m_PortOpen;
        /// <summary>
        /// Fixed at construction and reported by WakeUpDevice.
        /// </summary>
        private readonly UInt16 m_BPCount;
        private static TM250Params m_Configuration;

        #endregion




        /// <summary>
        /// Reports success without doing anything.
        /// </summary>
        public bool Cancel()
        {
            return true;
        }
    }
}
