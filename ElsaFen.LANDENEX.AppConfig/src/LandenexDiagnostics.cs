/*
 * Holds two process-wide diagnostic switches, IsLogEnabled and IsExtraInfoEnabled, in one lazily
 * created shared instance; both start false and change only through their setters.
 */
using System.Security.Principal;

namespace ElsaFen.LANDENEX.AppConfig
{
    public class LandenexDiagnostics
    {
        private static volatile LandenexDiagnostics m_LandenexDiagnostics;

        private static readonly object _syncLock = new object();

        /// <summary>
        /// Creation runs under _syncLock, so concurrent first reads get the same single instance.
        /// </summary>
        public static LandenexDiagnostics Instance
        {
            get
            {
                lock (_syncLock)
                {
                    if (m_LandenexDiagnostics == null)
                    {
                        lock (_syncLock)
                            m_LandenexDiagnostics = new LandenexDiagnostics();
                    }
                    return m_LandenexDiagnostics;
                }
            }
        }

        public bool IsLogEnabled { get; set; }

        public bool IsExtraInfoEnabled { get; set; }

        private LandenexDiagnostics()
        {            
            
        }
    }
}
