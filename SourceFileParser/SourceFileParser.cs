using System.Runtime.CompilerServices;

namespace SourceFileParser
{
    /// <summary>
    /// The source file of the calling line, for log entries.
    /// </summary>
    public static class SourceFileNameParser
    {
        public static string GetSourceFileName([CallerFilePath] string sourceFilePath = "")
        {
            return sourceFilePath;
        }
    }

    /// <summary>
    /// The source line number of the calling line, for log entries.
    /// </summary>
    public static class SourceFileLineNumberParser
    {
        public static int GetSourceLineNumber([CallerLineNumber] int sourceLineNumber = 0)
        {
            return sourceLineNumber;
        }
    }
}
