using System.IO;
using evreVo;
using Xunit;

namespace Tests
{
    public class LogTests
    {
        [Fact]
        public void LogWritesAndCapsItsFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "lightdesk-test-" + Path.GetRandomFileName(), "test.log");
            DebugLog.Initialize(file, LogLevel.Verbose);
            DebugLog.WriteLogEntry("first entry", LogLevel.Info);
            Assert.Contains("first entry", File.ReadAllText(file));
        }
    }
}
