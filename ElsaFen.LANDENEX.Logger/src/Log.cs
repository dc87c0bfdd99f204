/*
 * Keeps a single shared logger that appends user-tagged activity lines and error entries to two
 * plain-text files. The first read of Instance runs the constructor, which picks the log path from
 * the LogFileName app setting or from a folder under the user's application data named after the
 * process. It then derives a sibling "-Exception" file and creates both files, and their folder,
 * if they are absent. Write and WriteError share one lock and one StringBuilder, so entries are
 * built and appended one at a time. When IsCreateNewLogFile is set, each write first renames the
 * target file if it was created 30 or more days ago and starts a new empty one.
 */
using System;
using System.IO;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Text;


namespace ElsaFen.LANDENEX.Logger
{
    public class Log
    {
        /// <summary>
        /// One lock guards both the creation of the single instance and every write, because all
        /// writes share m_StringBuilder.
        /// </summary>
        private static readonly object m_LockObject = new object();
        /// <summary>
        /// Marked volatile so the double-checked test below never sees a half-built instance.
        /// </summary>
        private static volatile Log m_Instance;
        /// <summary>
        /// This buffer is cleared and refilled for each entry, so it is used only while
        /// m_LockObject is held.
        /// </summary>
        private readonly StringBuilder m_StringBuilder;
        internal const string TAB = "\t";
        internal const string COMMA = ",";
        internal const int DAYS = 30;
        internal const string FILEEXTENSION = ".log";
        internal const string EXCEPTION = "Exception";

        /// <summary>
        /// Set by ValidateAndSetFileName from FileName; for example, C:\logs\app.log gives
        /// C:\logs\app-Exception.log.
        /// </summary>
        internal string ExceptionFileName;

        public static Log Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    lock (m_LockObject)
                    {
                        if (m_Instance == null)
                        {
                            m_Instance = new Log();
                        }
                    }
                }
                return m_Instance;
            }
        }

        public bool IsCreateNewLogFile { get; set; }
        public bool DiagnosticsOn { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// SetFileName must run before CreateFile, which reads both FileName and ExceptionFileName.
        /// IsCreateNewLogFile stays false, so files do not roll over until a caller sets it.
        /// </summary>
        private Log()
        {
            DiagnosticsOn = true;
            m_StringBuilder = new StringBuilder();
            SetFileName();
            CreateFile();
        }

        /// <summary>
        /// A null exception still writes an entry, with an empty message.
        /// </summary>
        public void WriteException(string userId, Exception exception)
        {
            string errorMessage = string.Empty;

            if (exception != null)
            {
                errorMessage = exception.ToString();
            }
            WriteError(userId, errorMessage);
        }

        /// <summary>
        /// Errors are written even when DiagnosticsOn is false, as
        /// "[time&lt;TAB&gt;user]Exception&lt;TAB&gt;", a newline, the message, then another
        /// newline.
        /// </summary>
        public void WriteError(string userId, string errorMessage)
        {
            lock (m_LockObject)
            {

            if (IsCreateNewLogFile)
            {
                CheckForFileValidity(ExceptionFileName);
            }

            m_StringBuilder.Clear();
            m_StringBuilder.Append("[");
            m_StringBuilder.Append(DateTime.UtcNow.ToString());
            m_StringBuilder.Append(TAB);
            m_StringBuilder.Append(userId);
            m_StringBuilder.Append("]");
            m_StringBuilder.Append(EXCEPTION);
            m_StringBuilder.Append(TAB);
            m_StringBuilder.Append(Environment.NewLine);
            m_StringBuilder.Append(errorMessage);
            m_StringBuilder.Append(Environment.NewLine);

            File.AppendAllText(ExceptionFileName, m_StringBuilder.ToString());
            }
        }

        /// <summary>
        /// Does nothing when DiagnosticsOn is false; otherwise appends one line, "[date
        /// time,&lt;TAB&gt;user]&lt;TAB&gt;action".
        /// </summary>
        public void Write(string action, string userId)
        {
            if (DiagnosticsOn)
            {
                lock (m_LockObject)
                {
                if (IsCreateNewLogFile)
                {
                    CheckForFileValidity(FileName);
                }

                m_StringBuilder.Clear();
                m_StringBuilder.Append("[");
                // Gives minute precision in UTC using the current culture's short formats.
                m_StringBuilder.Append(DateTime.UtcNow.ToShortDateString() + " " + DateTime.UtcNow.ToShortTimeString());
                m_StringBuilder.Append(COMMA);
                m_StringBuilder.Append(TAB);
                m_StringBuilder.Append(userId);
                m_StringBuilder.Append("]");
                m_StringBuilder.Append(TAB);
                m_StringBuilder.Append(action);
                m_StringBuilder.Append(Environment.NewLine);

                File.AppendAllText(FileName, m_StringBuilder.ToString());
                }
            }
        }

        private void SetFileName()
        {
            string logFileName = ConfigurationManager.AppSettings["LogFileName"];

            if (string.IsNullOrEmpty(logFileName))
            {
                // At this point FileName has not been set yet, so a missing setting passes null
                // and leads to the default path.
                logFileName = FileName;
            }

            ValidateAndSetFileName(logFileName);
        }

        private void ValidateAndSetFileName(string logFileName)
        {
            // A name is used as given only if it is rooted and contains none of the characters
            // that are invalid in a file name. Any other name, including null, is placed under the
            // application-data folder.
            if (IsPathValid(logFileName) && Path.IsPathRooted(logFileName))
            {
                string filename = Path.GetFullPath(logFileName);
                if (!HasExtension(filename))
                {
                    filename = filename + FILEEXTENSION;
                }
                FileName = filename;
            }
            else
            {
                // With process "MyApp", an empty setting gives %AppData%\MyApp\MyApp.log, and a
                // setting of "trace" gives %AppData%\MyApp\trace.log.
                var name = Process.GetCurrentProcess().ProcessName;
                var folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name);

                if (string.IsNullOrEmpty(logFileName))
                {
                    FileName = Path.Combine(folderPath, name + FILEEXTENSION);
                }
                else if (HasExtension(logFileName))
                {
                    FileName = Path.Combine(folderPath, logFileName);
                }
                else
                {
                    FileName = Path.Combine(folderPath, string.Format("{0}{1}", logFileName, FILEEXTENSION));
                }
            }
            ExceptionFileName = string.Format("{0}{1}{2}-{3}{4}", Path.GetDirectoryName(FileName), Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(FileName), EXCEPTION, Path.GetExtension(FileName));
        }

        private Boolean IsPathValid(string fileName)
        {
            // A null or empty name counts as valid here.
            return (string.IsNullOrEmpty(fileName)) || Path.GetInvalidFileNameChars().All(item => !fileName.Contains(item));
        }

        private bool HasExtension(string fileName)
        {
            return !String.IsNullOrEmpty(System.IO.Path.GetExtension(fileName));
        }

        /// <summary>
        /// Existing files are kept, so new entries append to them.
        /// </summary>
        private void CreateFile()
        {
            if (!File.Exists(FileName))
            {
                Create(FileName);
            }

            if (!File.Exists(ExceptionFileName))
            {
                Create(ExceptionFileName);
            }
        }

        /// <summary>
        /// Takes the directory as the text before the last separator. It returns false for an empty
        /// name, and Create then makes no file.
        /// </summary>
        private Boolean ValidateDirecory(string fileNam)
        {

            if (!string.IsNullOrEmpty(fileNam))
            {
                string dirName = fileNam.Substring(0, fileNam.LastIndexOf(Path.DirectorySeparatorChar));
                return CreateDirecorty(dirName);
            }
            return false;


        }


        /// <summary>
        /// Returns true whenever a non-empty directory exists after the call, whether it was just
        /// created or was already there.
        /// </summary>
        private bool CreateDirecorty(string directoryName)
        {
            if (!string.IsNullOrEmpty(directoryName) && !Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
                return true;
            }
            if (!string.IsNullOrEmpty(directoryName) && Directory.Exists(directoryName))
                return true;

            return false;


        }

        private void CheckForFileValidity(string fileName)
        {

            // Age is measured from the file's creation time in local time; a file created 30 days
            // ago gives TotalDays of at least 30 and is archived.
            DateTime dtCreationTime = File.GetCreationTime(fileName);
            TimeSpan dtDiff = DateTime.Now.Subtract(dtCreationTime);

            if (dtDiff.TotalDays >= DAYS)
            {
                var logFile = new FileInfo(fileName);


                // The archive name is the old base name plus ddMMyyyy-hhmmss plus the old
                // extension, for example app + timestamp + .log; hh is the 12-hour clock.
                string archieFileName = string.Format("{0}{1}{2}{3}{4}", logFile.DirectoryName, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logFile.Name), DateTime.Now.ToString("ddMMyyyy-hhmmss"), logFile.Extension);

                if (Directory.Exists(logFile.DirectoryName))
                {
                    logFile.MoveTo(archieFileName);
                    logFile.Refresh();

                    // Recreating the file at the original name gives it a new creation time, which
                    // restarts the 30-day window.
                    Create(fileName);
                }
            }
        }

        private void Create(string fileName)
        {
            if (ValidateDirecory(fileName))
            {
                // FileMode.CreateNew throws if the file already exists; it is used here only to
                // make an empty file.
                using (FileStream fs = new FileStream(fileName, FileMode.CreateNew, FileAccess.Write))
                {
                    fs.Flush();
                    fs.Close();
                }
            }
        }

    }
}
