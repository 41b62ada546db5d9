namespace evreVo
{
    /// <summary>
    /// Defines the log message level
    /// Off: no logging at all
    /// Error: log Exceptions and Errors 
    /// Warning: log Level Error plus Warnings
    /// Info: log Level Errors and Warnings, plus general notes
    /// Verbose: log Level Errors, Warnings, Info and Debug messages
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// The numbers match System.Diagnostics.TraceLevel, and DebugLog casts between the two
        /// types.
        /// </summary>
        Off = 0, Error = 1, Warning = 2, Info = 3, Verbose = 4,

        // Other spellings of the same five levels, as the callers write them.
        ERROR = Error, Errors = Error, LOG_DEBUG_ERROR = Error,
        WARN = Warning, WARNING = Warning, Warn = Warning, LOG_DEBUG_WARNING = Warning,
        INFO = Info, Information = Info, Important = Info, IMPORTANT_INFORMATION = Info, Success = Info, Notification = Info, Progress = Info,
        Debug = Verbose, DEBUG = Verbose, Trace = Verbose, TRACE = Verbose, VERBOSE = Verbose, LOG_DEBUG_LOW = Verbose, DATA = Verbose, MIDI = Verbose
    }
}
