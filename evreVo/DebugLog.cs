using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;

namespace evreVo
{
    /// <summary>
    /// evreVo
    /// Usage:
    /// Initialize the tool after the Mainform to be logging has initialized:
    /// DebugLog.Initialize
    /// </summary>
    /// 
    public static class DebugLog
    {
        public static string LogFileName { get; internal set; }

        public delegate void SetTheme(Control sender, bool setAllChildControls);

        public delegate void DrawFormBorder(object sender, Graphics g);

        internal static object thisLock = new object();

        internal static readonly string DEFAULT_LOGFILE_NAME = "Logfile.log";

        internal static readonly long MIN_LOGFILE_SIZE_BYTES = 1000;
        internal static readonly long DEFAULT_LOGFILE_SIZE_BYTES = 10000000;
        internal static TraceSwitch traceSwitch = new TraceSwitch("evreVo", "Entire Application");
        internal static FileSystemWatcher fswatcher = new FileSystemWatcher();

        internal static bool initialized = false;
        internal static long maxLogFileSize = DEFAULT_LOGFILE_SIZE_BYTES;

        public static readonly string DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss.fff";
        public static readonly string TRENNER = " - ";                // Separator

        /// <summary>
        /// Defines the max allowed size of the logfile, by default DEFAULT_LOGFILE_SIZE_BYTES
        /// The value can be set to 0 (= FOREVER) or be overwritten by the caller (min. is MIN_LOGFILE_SIZE_BYTES).
        /// If the logfile grows larger than the given value - i.e. during logging - then the oldest entries shall be deleted.
        /// </summary>
        public static long MaxLogFileSize
        {
            get { return maxLogFileSize; }
            set
            {
                maxLogFileSize = value;
                // Negative values count as 0, meaning no limit. Values between 1 and
                // MIN_LOGFILE_SIZE_BYTES are raised to the minimum, so a limit of 500 becomes
                // 1000.
                if (maxLogFileSize < 0)
                    maxLogFileSize = 0;

                if (maxLogFileSize > 0 && maxLogFileSize < MIN_LOGFILE_SIZE_BYTES)
                    maxLogFileSize = MIN_LOGFILE_SIZE_BYTES;

                if (initialized)
                    fswatcher.EnableRaisingEvents = maxLogFileSize > 0;
                // The new limit is applied straight away, so lowering it can trim an existing file
                // at once.
                restrictFileSize();
            }
        }
            
        static SetTheme SetThemeHandler = null;
        static DrawFormBorder DrawFormBorderHandler = null;

        /// <summary>
        /// Initializes the logging instance. Call this function only once - preferably within your Form_Load or after your MainForm is initialized.
        /// IMPORTANT: Don't forget to close your log file within your Form_FormClosing event by calling: evreVo.DebugLog.Close()
        /// </summary>
        /// <param name="logFileName">
        /// If not specified then the logfile will be written into the current directory
        /// </param>
        /// <param name="clearLogFile">
        /// Setting to true will reset an existing logfile overwriting the content. If file doesn't exit it will be created.
        /// </param>
        public static void Initialize(string logFileName = null, LogLevel loggingLevel=LogLevel.Verbose, bool clearLogFile = false,
                                    SetTheme setThemeHandler = null, DrawFormBorder drawFormBorderHandler = null)
        {
            // A second call would add another listener, so every entry would be written twice.
            if (initialized == true)
                throw (new Exception("evreVo can be initialized only once!"));

            string DestLogFile = logFileName;
            // Null and blank names are treated alike. The Path calls below then return null or
            // empty, and the folder falls back to the current directory and the name to
            // DEFAULT_LOGFILE_NAME.
            if (string.IsNullOrEmpty(DestLogFile) || string.IsNullOrWhiteSpace(DestLogFile))
                DestLogFile = null;

            string path_drive = Path.GetPathRoot(DestLogFile);
            if (string.IsNullOrEmpty(path_drive))
                path_drive = string.Empty;

            string path_directory = Path.GetDirectoryName(DestLogFile);
            if (string.IsNullOrEmpty(path_directory))
                path_directory = string.Empty;

            string path_all = Path.Combine(path_drive, path_directory);
            if (string.IsNullOrEmpty(path_all))
                path_all = Directory.GetCurrentDirectory();

            string logName = Path.GetFileName(DestLogFile);
            if (string.IsNullOrEmpty(logName))
                logName = DEFAULT_LOGFILE_NAME;
            else
            {
                string name = Path.GetFileNameWithoutExtension(logName);
                string ext = Path.GetExtension(logName);
                // Fills in whichever part is missing, so "trace" becomes "trace.log" and ".txt"
                // becomes "Logfile.txt".
                if (string.IsNullOrEmpty(name))
                    name = Path.GetFileNameWithoutExtension(DEFAULT_LOGFILE_NAME);
                if (string.IsNullOrEmpty(ext))
                    ext = Path.GetExtension(DEFAULT_LOGFILE_NAME);
                logName = name + ext;
            }

            DestLogFile = Path.Combine(path_all, logName);
            LogFileName = DestLogFile;

            // The listener creates the file but not its folder.
            Directory.CreateDirectory(path_all);

            Trace.Listeners.Add(new TextWriterTraceListener(DestLogFile));
            Trace.AutoFlush = true;
            traceSwitch.Level = (TraceLevel)loggingLevel;
            // Must be set before ClearLogFile, which returns -1 while not initialized.
            initialized = true;

            if (clearLogFile)
                ClearLogFile();

            fswatcher.Path = path_all;
            // The filter matches every file with the log's extension in that folder, not only the
            // log, so changes to the other files also start a size check.
            fswatcher.Filter = "*" + Path.GetExtension(logName);
            fswatcher.NotifyFilter = NotifyFilters.Size;
            fswatcher.Changed += OnChanged;
            // A limit of 0 means the file is never trimmed, so the watcher is not started.
            fswatcher.EnableRaisingEvents = maxLogFileSize != 0;

            SetThemeHandler = setThemeHandler;
            DrawFormBorderHandler = drawFormBorderHandler;
        }

        /// <summary>
        /// Raised on a thread-pool thread whenever a file matching the watcher filter changes size.
        /// Each write can raise it, so restrictFileSize returns early while the file is still
        /// within the limit.
        /// </summary>
        internal static void OnChanged(object source, FileSystemEventArgs e)
        {
            restrictFileSize();
        }
         
        internal static void restrictFileSize()
        {
            if (maxLogFileSize == 0)
                return;

            if (!File.Exists(LogFileName))
                return;

            try
            {
                FileInfo fi = new FileInfo(LogFileName);
                if (fi.Length <= maxLogFileSize)
                    return;

                lock (thisLock)
                {
                    // The watcher's thread may have cut the file while this one waited for the lock.
                    fi.Refresh();
                    if (fi.Length <= maxLogFileSize)
                        return;

                    // The trace listener holds the log file open; it must be closed before the
                    // file can be rewritten, deleted and replaced. The next Trace write reopens
                    // it.
                    Trace.Close();

                    // calculate how many bytes must be removed - leaving per default 25% free
                    long maxSize = fi.Length - (long)((double)maxLogFileSize * 0.75);

                    // find starting-point from where to copy the rest of the data in the file to a new temporary file
                    long startPos = 0;
                    string firstLine = string.Empty;

                    using (StreamReader strmReader = new StreamReader(LogFileName))
                    {
                        string line;
                        while ((line = strmReader.ReadLine()) != null)
                        {
                            // The position is estimated from character counts plus a two-byte line
                            // break. It only matches the byte position when the text is
                            // single-byte and every line ends in CR+LF.
                            startPos += line.Length + 2;    // +2 for the CR+LF
                            if (startPos >= maxSize)
                            {
                                // if line doesn't start with a space then this line will be the starting-point
                                // NOTE: lines belonging to the orginal line are always padded with spaces
                                if (line.Length > 0 && line[0] != ' ')
                                {
                                    firstLine = line;
                                    break;
                                }
                            }
                        }
                    
                        // The reader is still positioned just after firstLine, so the copy carries
                        // on from there. If no starting line was found, firstLine stays empty and
                        // only an empty line is written.
                        using (StreamWriter strmWriter = new StreamWriter(LogFileName + ".tmp"))
                        {
                            // ReadLine consumed the starting line, so it is written back before
                            // the rest.
                            strmWriter.WriteLine(firstLine);
                            while ((line = strmReader.ReadLine()) != null)
                                strmWriter.WriteLine(line);
                        }
                    }

                    // delete the logfile and rename temporary file to orginal logfile name
                    File.Delete(LogFileName);
                    File.Move(LogFileName + ".tmp", LogFileName);
                }

                if (viewer != null)
                    viewer.RefreshLogFile();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets/changes the logging mode anytime during runtime
        /// </summary>
        public static LogLevel LoggingLevel
        {
            get
            {
                return (LogLevel)traceSwitch.Level;
            }
            set
            {
                traceSwitch.Level = (TraceLevel)value;
            }
        }

        /// <summary>
        /// Clears the logfile. On success 0 is returned. On wrong usage or in case of error,
        ///     -1 means that logfile has not been initialized
        ///     -2 means that logfile doesn't exist
        ///     -3 means that logfile couldn't be closed
        ///     -4 on cleaning error
        /// </summary>
        /// <returns></returns>
        public static int ClearLogFile()
        {
            if (!initialized)
                return -1;

            if (!File.Exists(LogFileName))
                return -2;

            lock (thisLock)
            {
                // The listener is closed so the file can be truncated; Trace reopens it on the
                // next write.
                try { Trace.Close(); } catch { return -3; }
                try { File.WriteAllText(LogFileName, string.Empty); } catch { return -4; }
            }

            if (viewer != null)
                viewer.RefreshLogFile();

            return 0;
        }

        /// <summary>
        /// Opens the current logfile in Notepad. Window will be focused and optionally scrolled to the end of the logfile
        /// </summary>
        /// <param name="JumpToEnd">Defines if the screan should be scrolled to the end of the logfile, default=false</param>
        public static void ShowLogFileInNotepad(bool JumpToEnd = false)
        {
            var p = Process.Start("notepad.exe", LogFileName);
            if (JumpToEnd)
            {
                // Gives Notepad time to create its main window before the handle is read. If the
                // window is not up yet, the handle can be zero and the keystroke goes to whatever
                // window has focus.
                Thread.Sleep(200);
                NativeMethods.SetForegroundWindow(p.MainWindowHandle);
                SendKeys.SendWait("^{END}");
            }
        }

        /// <summary>
        /// Opens the current logfile within evreVoViewer. 
        /// </summary>
        /// <param name="JumpToEnd">Defines if the screan should be scrolled to the end of the logfile, default=false</param>
        public static void ShowLogFile(bool JumpToEnd = false)
        {
            if (viewer == null)
                viewer = new evreVoViewer(SetThemeHandler, DrawFormBorderHandler);
            viewer.ShowLog(LogFileName, JumpToEnd, true);
            viewer.BringToFront();
        }


        static evreVoViewer viewer = null;

        /// <summary>
        /// Creates a log entry based on the exception-info
        /// </summary>
        /// <param name="exc">The exception raised during runtime</param>
        /// <param name="premessage">Precceeding message e.g. indicating what's going on before this exception occured.</param>
        /// <param name="logLevel"></param>
        /// <param name="LogInnerExceptions"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        public static void WriteLogException(Exception exc, string premessage = null, LogLevel logLevel = LogLevel.Error, bool LogInnerExceptions=true, 
                                            [CallerMemberName]  string memberName = "",[CallerFilePath] string sourceFilePath = "",[CallerLineNumber] int sourceLineNumber = 0)
        {
            // Exceptions with no message are not logged at all.
            if ((exc == null) || (string.IsNullOrEmpty(exc.Message)))
                return;

            string msg = string.Empty;
            if (!string.IsNullOrEmpty(premessage))
                msg = premessage + Environment.NewLine;

            msg += "EXCEPTION OCCURED! For details see next lines...";
            msg += Environment.NewLine + "Exception: " + exc.GetType().ToString();
            msg += Environment.NewLine + "Message: " + exc.Message;
            msg += Environment.NewLine + "Source: " + exc.Source;
            msg += Environment.NewLine + "TargetSite: " + exc.TargetSite?.ToString();
            msg += Environment.NewLine + "Stack Trace:" + Environment.NewLine + exc.StackTrace;

            if (LogInnerExceptions)
            {
                Exception inner = exc.InnerException;
                // Inner exceptions are numbered from 1, and the whole chain is followed down to
                // the innermost one.
                int innerCount = 1;

                while (inner != null)
                {
                    msg += Environment.NewLine + "INNER EXCEPTION " + innerCount.ToString() + ":";
                    msg += Environment.NewLine + "  Message: " + inner.Message;
                    msg += Environment.NewLine + "  Source: " + inner.Source;
                    msg += Environment.NewLine + "  TargetSite: " + inner.TargetSite?.ToString();
                    msg += Environment.NewLine + "  Stack Trace:" + Environment.NewLine + inner.StackTrace;

                    inner = inner.InnerException;
                    innerCount++;
                }
            }

            WriteLogEntry(msg, logLevel, memberName, sourceFilePath, sourceLineNumber);
        }




        public static void WriteLogEntryIf(bool condition, string message, LogLevel logLevel = LogLevel.Info, 
                                        [CallerMemberName]  string memberName = "",
                                        [CallerFilePath] string sourceFilePath = "",
                                        [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (condition)
                WriteLogEntry(message, logLevel, memberName, sourceFilePath, sourceLineNumber);
        }

        /// <summary>
        /// Writes message to log file and - if viewer is running - refresh the logfile for the viewer
        /// </summary>
        /// <param name="message"></param>
        /// <param name="logLevel"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        public static void WriteLogEntry(string message, LogLevel logLevel = LogLevel.Info, 
                                        [CallerMemberName]  string memberName = "",
                                        [CallerFilePath] string sourceFilePath = "",
                                        [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (logLevel == LogLevel.Off)
                return;

            // Only entries at or below the current level are written. Because LogLevel and
            // TraceLevel share the same numbers, at Warning (2), Error and Warning entries are
            // written but Info is skipped.
            if ((int)traceSwitch.Level >= (int)logLevel)
            {
                // "\n" is tried before "\r\n", so a CRLF message splits on the "\n" and keeps a
                // trailing "\r" on each piece except the last.
                string[] lines = message.Split(new[] {"\n", "\r\n"},StringSplitOptions.None);

                // PadRight(7) lines up the level column to the length of "WARNING" and "VERBOSE".
                string startLine = DateTime.Now.ToString(DATETIME_FORMAT) + TRENNER
                                + ((TraceLevel)logLevel).ToString().ToUpper().PadRight(7) + TRENNER
                                + Path.GetFileName(sourceFilePath) + " [" + sourceLineNumber.ToString() + "] "
                                + memberName + ": ";
                int len = startLine.Length;

                lock (thisLock)
                {
                    Trace.WriteLine(startLine + lines[0]);
                }

                if (lines.Length > 1)
                {
                    startLine = string.Empty;
                    // Later lines are indented by the width of the header, so they start with
                    // spaces. restrictFileSize relies on this to avoid cutting inside an entry.
                    startLine = startLine.PadRight(len);
                    // The first line and the continuation lines take the lock separately, so a
                    // write from another thread can land between them.
                    lock (thisLock)
                    {
                        for (int i = 1; i < lines.Length; i++)
                            Trace.WriteLine(startLine + lines[i]);
                    }
                }

                if (viewer != null)
                    viewer.RefreshLogFile();
            }
        }

        /// <summary>
        /// Writes message to log file and - if viewer is running - refresh the logfile for the viewer
        /// </summary>
        /// <param name="message"></param>
        /// <param name="logLevel"></param>
        public static void Write(string message, LogLevel logLevel = LogLevel.Info)
        {
            if (logLevel == LogLevel.Off)
                return;

            if ((int)traceSwitch.Level >= (int)logLevel)
            {
                lock (thisLock)
                {
                    // Writes nothing but the raw text: no timestamp, no header and no line break.
                    Trace.Write(message);
                }

                if (viewer != null)
                    viewer.RefreshLogFile();
            }
        }

        /// <summary>
        /// Writes message to log file and - if viewer is running - refresh the logfile for the viewer
        /// </summary>
        /// <param name="message"></param>
        /// <param name="logLevel"></param>
        public static void WriteLine(string message, LogLevel logLevel = LogLevel.Info)
        {
            if (logLevel == LogLevel.Off)
                return;

            if ((int)traceSwitch.Level >= (int)logLevel)
            {
                lock (thisLock)
                {
                    Trace.WriteLine(message);
                }

                if (viewer != null)
                    viewer.RefreshLogFile();
            }
        }

        public static void WriteSeperatorLine(char seperatorChar = '-', int count=120, LogLevel logLevel = LogLevel.Info)
        {
            if (logLevel == LogLevel.Off)
                return;

            if ((int)traceSwitch.Level >= (int)logLevel)
            {
                lock (thisLock)
                {
                    Trace.WriteLine(new string(seperatorChar, count));
                }

                if (viewer != null)
                    viewer.RefreshLogFile();
            }
        }
    }
}
