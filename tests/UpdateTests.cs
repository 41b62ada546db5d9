/*
 * Checks the internet update dialogs against a local HttpListener that serves a generated version
 * file at /release.xml and the Setup bytes for any other path. A WinForms timer watches the open
 * internetUpdate forms while the dialogs run. It records the status of each visible form reporting
 * an update, clicks its download button once, and closes forms when the download is done or after
 * twenty seconds. The newer version file is served first and then the older one; versionFile is
 * swapped between the two calls and read by the server thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using iuInternetUpdate;
using Xunit;

namespace Tests
{
    public class UpdateTests
    {
        /// <summary>
        /// These bytes are both the served installer and the DownloadFileSize in the version file,
        /// and the test compares the downloaded file with them.
        /// </summary>
        static readonly byte[] Setup = Encoding.ASCII.GetBytes("installer of the new version");

        /// <summary>
        /// Only the dialog with the newer version is shown; the update compares with the entry
        /// assembly's version (1.0.0.0).
        /// </summary>
        [Fact]
        public void UpdateCheckReportsANewerVersionAndDownloadsItsFileAndNoUpdateForAnOlderOne()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lightdesk-update-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                // seen concatenates the statuses of the forms the timer clicked, so
                // "UpdateAvailable" alone means only one dialog asked for a download.
                CheckForUpdates(dir, out string seen, out var newer, out var older);
                Assert.Equal("UpdateAvailable", seen);
                Assert.Equal(InternetUpdateResult.EStatus.DownloadDone, newer);
                Assert.Equal(Setup, File.ReadAllBytes(Path.Combine(dir, "download", "Setup_9.0.exe")));
                Assert.Equal(InternetUpdateResult.EStatus.NoUpdateAvailable, older);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        static void CheckForUpdates(string dir, out string seen, out InternetUpdateResult.EStatus newerStatus, out InternetUpdateResult.EStatus olderStatus)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            string versionFile = null;
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext c = listener.GetContext();
                        // Any path other than /release.xml, including the download URL, gets the
                        // Setup bytes.
                        byte[] body = c.Request.Url.AbsolutePath == "/release.xml" ? Encoding.UTF8.GetBytes(versionFile) : Setup;
                        c.Response.OutputStream.Write(body, 0, body.Length);
                        c.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();

            string seenText = "";
            var shown = new System.Collections.Generic.HashSet<Form>();
            // A Forms timer ticks on this thread's message loop, so it only runs while a dialog is
            // pumping messages.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            DateTime deadline = DateTime.Now.AddSeconds(20);
            timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot because Close changes Application.OpenForms during the
                // loop.
                foreach (internetUpdate f in Application.OpenForms.OfType<internetUpdate>().ToList())
                {
                    InternetUpdateResult.EStatus status = f.iuResult.UpdateStatus;
                    // HashSet.Add returns false for a form already handled, so each dialog's
                    // download is clicked only once.
                    if (f.Visible && status != InternetUpdateResult.EStatus.NoUpdateAvailable && shown.Add(f))
                    {
                        seenText += status;
                        ((Button)f.Controls["btnDownload"]).PerformClick();
                    }
                    else if (status == InternetUpdateResult.EStatus.DownloadDone || DateTime.Now > deadline)
                        f.Close();
                }
            };
            timer.Start();
            try
            {
                versionFile = VersionFile("9.0.0.0", url + "Setup_9.0.exe");
                InternetUpdateResult newer = InternetUpdate.ShowUpdateDialog(true, false, url + "release.xml", null, null, null, Path.Combine(dir, "download"), "LightDesk");
                // The older file replaces the newer one only after the first dialog has returned,
                // so no request reads a mix of the two.
                versionFile = VersionFile("0.9.0.0", url + "Setup_0.9.exe");
                InternetUpdateResult older = InternetUpdate.ShowUpdateDialogIfUpdateAvailable(true, false, false, false, url + "release.xml", null, null, null, Path.Combine(dir, "download"), "LightDesk");
                seen = seenText;
                newerStatus = newer.UpdateStatus;
                olderStatus = older.UpdateStatus;
            }
            finally
            {
                timer.Dispose();
                // Closing the listener makes the server thread's GetContext throw, which ends that
                // thread.
                listener.Close();
            }
        }

        static string VersionFile(string version, string downloadUrl)
        {
            // The hash is computed from the same values that are written into the XML by hand.
            var v = new VersionFileContents { ProductName = "LightDesk", UpdateVersion = new Version(version), DownloadUrl = downloadUrl, DownloadFileSize = Setup.Length, InfoFileVersion = 1 };
            return "<VersionFileContents><ProductName>LightDesk</ProductName><UpdateVersion>" + version + "</UpdateVersion><DownloadUrl>" + downloadUrl +
                   "</DownloadUrl><DownloadFileSize>" + Setup.Length + "</DownloadFileSize><InfoFileVersion>1</InfoFileVersion><Hash>" + v.GetHash("<hash-password>") + "</Hash></VersionFileContents>";
        }
    }
}
