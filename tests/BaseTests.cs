/*
 * Checks the shared base libraries: the debug log and its viewer, saving objects to files plain or
 * gzipped, the signal filters and the ramp, the theme colours, and the resource images and clock
 * control. Several tests touch static state: the log's file and viewer form, and the selected
 * theme. So the log tests start a fresh log file first, and the theme test puts the standard theme
 * back in a finally block.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using evreVo;
using FileUtils;
using JalnoVia;
using TelteTro;
using Xunit;

namespace Tests
{
    public class BaseTests
    {
        /// <summary>
        /// A plain type with public fields that the file test writes out and reads back.
        /// </summary>
        public class Sample { public string Name; public int Value; }

        /// <summary>A log of its own for the test (the log starts once in a process).</summary>
        static string NewLog()
        {
            // Each call gets a new random folder under the temp path, so no earlier test's entries
            // count toward the sizes or texts checked here.
            string file = Path.Combine(Path.GetTempPath(), "lightdesk-" + Path.GetRandomFileName(), "test.log");
            // Resetting the non-public static initialized flag to false lets the Initialize call
            // below take the new file.
            typeof(DebugLog).GetField("initialized", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
            DebugLog.Initialize(file, LogLevel.Verbose);
            return file;
        }

        [Fact]
        public void LogWritesAndCapsItsFile()
        {
            string file = NewLog();
            for (int i = 0; i < 40; i++)
                DebugLog.WriteLogEntry("entry " + i, LogLevel.Info);
            // Forty entries are well over 1000 bytes; the assertions show that setting the limit
            // trims the file at once, keeping the newest entry (39) and dropping the oldest.
            DebugLog.MaxLogFileSize = 1000;
            Assert.True(new FileInfo(file).Length <= 1000);
            // A write after the trim must still land in the trimmed file.
            DebugLog.WriteLogEntry("after the cut", LogLevel.Info);
            string text = File.ReadAllText(file);
            Assert.Contains("entry 39", text);
            Assert.DoesNotContain("entry 0 ", text);
            Assert.Contains("after the cut", text);
        }

        [Fact]
        public void LogViewerAddsOnlyNewEntriesAndOnlyWhileShown()
        {
            NewLog();
            DebugLog.ShowLogFile();
            // The viewer form lives in a non-public static field; ShowLogFile has created it, and
            // its one TextBox holds the log text.
            var viewer = (Form)typeof(DebugLog).GetField("viewer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            TextBox box = viewer.Controls.OfType<TextBox>().Single();
            try
            {
                DebugLog.WriteLogEntry("while shown", LogLevel.Info);
                Assert.Contains("while shown", box.Text);
                // Hand-added text marks what was on screen: if showing again reloaded the whole
                // file it would vanish, so its survival shows only new entries get appended.
                box.AppendText("(what was read stays)");
                viewer.Hide();
                // While hidden, entries go to the file only; the next ShowLogFile brings the box
                // up to date.
                DebugLog.WriteLogEntry("while hidden", LogLevel.Info);
                Assert.DoesNotContain("while hidden", box.Text);
                DebugLog.ShowLogFile();
                Assert.Contains("(what was read stays)", box.Text);
                Assert.Contains("while hidden", box.Text);
            }
            finally { viewer.Hide(); }
        }

        [Fact]
        public void AFactComesBack()
        {
            Assert.StartsWith("\"", ChuckNorrisFacts.ChuckNorrisFacts.GetRandomFact(out int index));
            // FactCount is one past the last index, and asking for it yields an empty string
            // rather than an exception.
            Assert.Equal(string.Empty, ChuckNorrisFacts.ChuckNorrisFacts.GetFact(ChuckNorrisFacts.ChuckNorrisFacts.FactCount));
        }

        [Fact]
        public void FileHandlingWritesAndReadsBackPlainAndGzip()
        {
            foreach (var zip in new[] { false, true })
            {
                string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                // 0 is the success code of both the write and the read.
                Assert.Equal(0, FileHandling.WriteObjectToFile(new Sample { Name = "a", Value = 7 }, file, zip));
                // Gzip data always starts with the byte 0x1f, so the first byte tells whether the
                // zip flag took effect.
                Assert.Equal(zip, File.ReadAllBytes(file)[0] == 0x1f);
                // The read fills the object through the ref parameter; it starts as an empty
                // Sample, so the 7 can only come from the file.
                object o = new Sample();
                Assert.Equal(0, FileHandling.ReadObjectFromFile(ref o, file));
                Assert.Equal(7, ((Sample)o).Value);
            }
        }

        [Fact]
        public void FiltersAndRampReachTheirSetPoint()
        {
            var pt1 = new iuFilterPT1_Double(4, 0);
            var median = new iuFilterMedian_Double(3, 0);
            var mean = new iuFilterMW_Float(4, 0);
            double p = 0, m = 0; float w = 0;
            // Each filter is fed the constant 10 a hundred times, and only the last outputs are
            // kept.
            for (int i = 0; i < 100; i++) { p = pt1.DoFilter(10); m = median.DoFilter(10); w = mean.DoFilter(10); }
            // The PT1 filter only approaches its input and is compared to three decimals; the
            // median and mean filters must hit 10 exactly.
            Assert.Equal(10, p, 3);
            Assert.Equal(10, m);
            Assert.Equal(10f, w);

            var ramp = new iuRamp_Double();
            ramp.SetParameters(1.0, 1.0, 100.0, iuRamp_Double.Mode.NormalRamp);
            ramp.Setpoint = 100;
            // Traced: from 0 toward 100, half a second gives 50, so 100 per second, and the ramp
            // is still running.
            Assert.Equal(50, ramp.DoRamp(0.5), 6);
            Assert.True(ramp.isRampRunning);
            // Another 0.6 s would carry it to 110, so the output stops at the setpoint 100 and the
            // ramp reports it has finished.
            Assert.Equal(100, ramp.DoRamp(0.6), 6);
            Assert.False(ramp.isRampRunning);
        }

        [Fact]
        public void DarkThemeColoursAControl()
        {
            // SelectedTheme is static, so the finally block restores the standard theme for the
            // tests that follow.
            Themes.SelectedTheme = Theme.Dark;
            try
            {
                var tb = new TextBox();
                Themes.SetControlColor(tb);
                // In the dark theme a TextBox takes the button background colour.
                Assert.Equal(Themes.GetColor(ColorType.ButtonBack), tb.BackColor);
            }
            finally { Themes.SelectedTheme = Theme.WindowsStandard; }
        }

        [Fact]
        public void ResourceImagesLoadAndTheClockDrawsOnThem()
        {
            Assert.NotNull(BitmapBuilder.BitmapSaveData.GetResourceBitmap("FUNC_PAN", 16));
            var clock = new lorleTix.Clock { ClockMode = lorleTix.Clock.EClockMode.Analog, Size = new System.Drawing.Size(40, 40) };
            using (var bmp = new System.Drawing.Bitmap(40, 40))
            {
                // The clock is never put on a form; DrawToBitmap renders it off screen.
                clock.DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, 40, 40));
                Assert.Contains(System.Linq.Enumerable.Range(0, 40), x => bmp.GetPixel(x, 20) != bmp.GetPixel(0, 0)); // the dial is drawn
            }
        }
    }
}
