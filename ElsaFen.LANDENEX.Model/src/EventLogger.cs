/*
 * Appends timestamped event lines to a monthly text file beside the executing assembly, but only
 * while DiagnosticsOn is true. The static constructor sets that flag once from DiagnosticsModel
 * before any member is first used; LogEvent builds the path through LogFileName and fills UserName
 * lazily.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// It will be used to Log an LANDENEXEvent in a log file.
    /// </summary>
    public static class EventLogger
    {
        /// <summary>
        /// Property Declaration.
        /// </summary>
        public static bool DiagnosticsOn
        {
            get;
            set;
        }

        public static string UserName
        {
            get;
            set;
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        static EventLogger()
        {
            try
            {
                DiagnosticsModel diagnosticsModel = new DiagnosticsModel();
                DiagnosticsOn = diagnosticsModel.IsDiagnosticOn();
            }
            catch (Exception exp)
            {
                // If reading the setting throws, the flag is forced on just long enough to write
                // an AppStarted entry as "AppDefault", then restored to false, its value since the
                // assignment never completed; UserName keeps "AppDefault" afterwards.
                bool diagnostics = DiagnosticsOn;
                DiagnosticsOn = true;
                UserName = "AppDefault";
                LogEvent(LANDENEXEvent.AppStarted);
                DiagnosticsOn = diagnostics;
            }
        }

        /// <summary>
        ///  Returns log file name.
        /// </summary>
        private static string LogFileName
        {
            get
            {
                var now = DateTime.Now;
                var monthName = now.ToString("MMMM", CultureInfo.InvariantCulture);
                var year = now.ToString("yyyy");
                // The name is the full invariant-culture month name, the four-digit year and
                // "_Log.txt", so each month starts a new file.
                var fileNameWithoutExt = monthName + "_" + year + "_" + "Log.txt";
                return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), fileNameWithoutExt);
            }
        }

        /// <summary>
        /// Log an LANDENEXEvent.
        /// </summary>
        /// <param name="eventToLog">LANDENEXEvent object.</param>
        public static void LogEvent(LANDENEXEvent eventToLog)
        {
            try
            {
                if (DiagnosticsOn)
                {
                    string eventString = eventToLog.ToString();
                    using (StreamWriter writer = new StreamWriter(LogFileName, true))
                    {
                        // The lookup runs only while UserName is empty; once filled, later calls
                        // reuse it, and with nobody logged in it stays empty and is retried.
                        if (string.IsNullOrEmpty(UserName))
                        {                        
                            UserName = AuthEngine.Instance.LANDENEXLoggedInUser != null ? AuthEngine.Instance.LANDENEXLoggedInUser.UserName : string.Empty;
                        }

                        // Timestamps are UTC; the format ends in \n and WriteLine adds another
                        // line break, leaving a blank line between entries.
                        string timestampWithUser = string.Format("[{0} {1}, {2}] {3}\n",
                            DateTime.UtcNow.ToShortDateString(),
                            DateTime.UtcNow.ToLongTimeString(),
                            UserName,
                            eventString);

                        writer.WriteLine(timestampWithUser);
                        writer.Close();
                    }
                }
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception dalException)
            {
                throw new LANDENEXModelException(dalException);
            }
        }
    }
}
