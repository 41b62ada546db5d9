/*
 * Runs track detection and its track list against a local HttpListener on a free loopback port.
 * For a POST the listener records the body and replies with TrackVO XML. For any other request it
 * returns a cover image. The first test points the static ShazamClient.ServerUrl at this server
 * and swaps in a WaveInEvent through reflection. It then feeds one second of sine PCM into the
 * private data handler and checks the status order, the posted bytes, the reported track and the
 * saved mp3 and csv. The second test drives TrackListForm's private controls and checks the CSV
 * that SaveTrackList writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NAudio.Wave;
using Shazam;
using SharedCoreLib.Models.VO;
using Xunit;
using S = Shazam.AutoDetection.EStatus;

namespace Tests
{
    // Track detection sits behind the main window's licence check (off with no dongle); these
    // tests use its classes directly.
    public class TrackDetectionTests
    {
        /// <summary>
        /// Reads a private instance field through reflection; a misspelt name makes GetField return
        /// null, so the call throws instead of returning a default.
        /// </summary>
        static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        static bool WaitFor(Func<bool> done)
        {
            // Polls at most 200 times at 50 ms, about ten seconds, and then evaluates once more,
            // so a condition met during the last sleep still counts.
            for (int i = 0; i < 200 && !done(); i++) Thread.Sleep(50);
            return done();
        }

        [Fact]
        public void DetectionRunReportsStatusesAndTrack()
        {
            int port;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            // Binding to port 0 lets the system choose a free port; the probe is stopped at once
            // so HttpListener can take that port.
            probe.Start(); port = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop();
            string url = "http://127.0.0.1:" + port + "/";
            // Walks four levels up from the test output directory to Resources/Blank.png; these
            // bytes answer every non-POST request, including the image download.
            byte[] cover = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "Resources", "Blank.png"));
            byte[] posted = null;
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    // The loop only ends when listener.Close in the finally block makes GetContext
                    // throw, and the catch swallows that.
                    while (true)
                    {
                        var ctx = listener.GetContext();
                        byte[] answer = cover;
                        // The POST carries the audio snippet; ImageUri in the reply points back at
                        // this server, so fetching the image returns the cover bytes.
                        if (ctx.Request.HttpMethod == "POST")
                        {
                            var ms = new MemoryStream();
                            ctx.Request.InputStream.CopyTo(ms);
                            posted = ms.ToArray();
                            answer = Encoding.UTF8.GetBytes("<TrackVO><Id>7</Id><Artist>Abba</Artist><Title>Waterloo</Title><ImageUri>" + url + "cover.png</ImageUri><ShareLinkUri>" + url + "t/7</ShareLinkUri></TrackVO>");
                        }
                        ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                        ctx.Response.Close();
                    }
                }
                catch { }
            }) { IsBackground = true }.Start();

            string dir = Path.Combine(Path.GetTempPath(), "lightdesk-shazam-" + Path.GetRandomFileName());
            var statuses = new List<S>();
            AutoDetection.TrackEventArgs track = null;
            // WaitTime_s = 0 lets each cycle start the next one immediately.
            var ad = new AutoDetection { SampleLength_s = 2, WaitTime_s = 0, TrackListSavePath = dir };
            ad.OnStatusChanged += (s, e) => { lock (statuses) statuses.Add(e.Status); };
            ad.OnTrackChanged += (s, e) => track = e;
            try
            {
                shazam.ShazamClient.ServerUrl = url;
                // No audio device here (auto-select finds no wave input, and the loopback capture
                // needs Windows' audio service): the input is a WaveInEvent whose recording fails
                // to start (Error); what it would record is handed to the detection's own handler.
                typeof(AutoDetection).GetField("lineInStream", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(ad, new WaveInEvent { WaveFormat = new WaveFormat(8000, 16, 1) });
                // Data is only fed after the first two statuses arrive, so the failed start has
                // already happened.
                ad.Start(-2);
                Assert.True(WaitFor(() => { lock (statuses) return statuses.Count >= 2; }));
                // Fills 8000 16-bit mono samples, 16000 bytes, which is one second at the 8000 Hz
                // format set above; the amplitude 16000 stays inside the short range.
                byte[] pcm = new byte[16000];
                for (int i = 0; i < 8000; i++)
                    BitConverter.GetBytes((short)(16000 * Math.Sin(i * 0.3))).CopyTo(pcm, 2 * i);
                // The private handler is invoked with a null sender, as the capture device would
                // call it with a full buffer.
                typeof(AutoDetection).GetMethod("InputStream_DataAvailable", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(ad, new object[] { null, new WaveInEventArgs(pcm, pcm.Length) });
                // The seven statuses are two from the first start, then Sending,
                // WaitingForResponse and GotResult, then two from the next cycle.
                Assert.True(WaitFor(() => { lock (statuses) return statuses.Count >= 7; }));
                ad.Stop();

                // Each wait for the next start and its failed recording race each other.
                Assert.Equal(new[] { S.Error, S.WaitingForNextStart }, statuses.Take(2).OrderBy(x => x).ToArray());
                Assert.Equal(new[] { S.Sending, S.WaitingForResponse, S.GotResult }, statuses.Skip(2).Take(3).ToArray());
                Assert.Equal(new[] { S.Error, S.WaitingForNextStart }, statuses.Skip(5).Take(2).OrderBy(x => x).ToArray());
                Assert.Equal(S.Stopped, statuses.Last());
                // the whole snippet reaches the service (the writer is flushed before sending)
                Assert.Equal(pcm, posted.Take(pcm.Length));
                TrackInfo t = track.TrackList[track.ChangedIndex];
                Assert.Equal("Abba", t.Artist);
                Assert.NotNull(t.Image);
                // The saved mp3 holds exactly the raw PCM bytes that were fed in.
                Assert.Equal(pcm, File.ReadAllBytes(Directory.GetFiles(dir, "*.mp3").Single()));
                Assert.Contains(";Abba;Waterloo;", File.ReadAllText(Directory.GetFiles(dir, "*.csv").Single()));
            }
            finally
            {
                // ServerUrl is static, so it is cleared here so that other tests do not reach the
                // closed listener.
                shazam.ShazamClient.ServerUrl = null;
                ad.Dispose();
                listener.Close();
            }
        }

        [Fact]
        public void TrackListFiltersKeepsStarsAndSaves()
        {
            var ad = new AutoDetection();
            // Only the first and third tracks have a genre, and the first uses non-ASCII letters.
            ad.TrackList.Add(new TrackInfo(new TrackVO { Id = 1, Artist = "Björk", Title = "Jóga", Genre = "Pop", ShareLinkUri = "t/1" }, false));
            ad.TrackList.Add(new TrackInfo(new TrackVO { Id = 2, Artist = "Queen", Title = "Bohemian Rhapsody", ShareLinkUri = "t/2" }, false));
            ad.TrackList.Add(new TrackInfo(new TrackVO { Id = 3, Artist = "Bee Gees", Title = "Stayin Alive", Genre = "Disco", ShareLinkUri = "t/3" }, false));
            using (var form = new shazam.TrackListForm())
            {
                form.Show(null, ad);
                var grid = Field<DataGridView>(form, "dataGridView1");
                var filter = Field<TextBox>(form, "tbFilterText");
                var like = Field<CheckBox>(form, "checkBox1");
                Assert.Equal(3, grid.Rows.Count);
                // The checkbox acts on the current row, so row 2 is selected before it is checked.
                grid.CurrentCell = grid.Rows[2].Cells[0];
                like.Checked = true; // stars the selected track
                Assert.True(ad.TrackList[2].Like);

                // The filter hides rows instead of removing them, and it ignores case: "QUEEN"
                // matches Queen and "alive" matches Stayin Alive.
                filter.Text = "QUEEN";
                Assert.Equal(new[] { false, true, false }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Visible));
                filter.Text = "alive";
                Assert.Equal(new[] { false, false, true }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Visible));
                filter.Text = "";
                // Moving the current cell reloads the checkbox from that track's Like without
                // changing any other track.
                grid.CurrentCell = grid.Rows[0].Cells[0];
                Assert.False(like.Checked);
                grid.CurrentCell = grid.Rows[2].Cells[0];
                Assert.True(like.Checked);
                Assert.Equal(new[] { false, false, true }, ad.TrackList.Select(t => t.Like));
                form.Close();
            }

            // The random subfolder is not created first, so this test relies on SaveTrackList
            // creating it.
            string file = Path.Combine(Path.GetTempPath(), "lightdesk-shazam-" + Path.GetRandomFileName(), "list.csv");
            ad.SaveTrackList(ad.TrackList, file);
            string[] lines = File.ReadAllLines(file);
            Assert.Equal("Index;Start;End;Artist;Title;Label;Product;Year;ID;Image URI;Share URI;Like", lines[0]);
            for (int i = 0; i < 3; i++)
            {
                string[] f = lines[i + 1].Split(';');
                TrackInfo t = ad.TrackList[i];
                // Fields 3, 4, 7, 8 and 11 are Artist, Title, Year, ID and Like in the header; a
                // null Year is written empty and Like is written as X or empty.
                Assert.Equal(new[] { t.Artist, t.Title, t.Year ?? "", t.Id.ToString(), t.Like ? "X" : "" }, new[] { f[3], f[4], f[7], f[8], f[11] });
            }
        }
    }
}
