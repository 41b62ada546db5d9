/*
 * Checks for, downloads and starts an application update. When the form loads, it restores the
 * checkbox states from iuResult and reads the release version file, and the beta version file if
 * wanted. It then decides whether an update exists. The download runs asynchronously through a
 * WebClient, and its completion handler checks the file size before Install is enabled or run.
 * iuResult gathers the final status and last exception for the caller to read after the form
 * closes. newVersion and downloadClient are the state that links these steps.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using iuInternetUpdateWebRequests;

namespace iuInternetUpdate {
    /// <summary>
    /// Reads the version file when loaded and compares its version with the running one. In mode
    /// ShowFormIfUpdateAvailable the form closes at once when there is no update. Download saves the
    /// named file into DownloadPath (the temp folder if none is given); Install starts it and exits
    /// the application, unless DisableAppRestart is set. ForceUpdate downloads and installs without
    /// asking.
    /// </summary>
    public partial class internetUpdate : Form {
        public enum EMode {
            ShowForm,
            ShowFormIfUpdateAvailable,
        }

        public EMode Mode = EMode.ShowForm;
        public string ReleaseVersionFileUrl;
        public string BetaVersionFileUrl;
        public string Username;
        public string Password;
        public string DownloadPath;
        public string UpdateProductName;
        public bool ForceUpdate;
        public bool DisableAppRestart;
        /// <summary>
        /// Returning false cancels the installation. It is only asked when the application is about
        /// to exit.
        /// </summary>
        public BeforeAppExit BeforeAppExitHandler;
        /// <summary>
        /// The caller may set its checkbox states before showing the form. It holds the outcome
        /// once the form has closed.
        /// </summary>
        public InternetUpdateResult iuResult = new InternetUpdateResult();

        /// <summary>
        /// Static, so callers can still check it after the form is gone. It is set only just before
        /// Application.Exit in Install.
        /// </summary>
        public static bool AppExitForInstallation { get; private set; }

        /// <summary>
        /// Non-null only after a check found a newer version. StartDownload and the completion
        /// handler depend on it.
        /// </summary>
        private VersionFileContents newVersion;
        /// <summary>
        /// Non-null while a download runs. It is also how the event handlers tell the current
        /// download from a cancelled one.
        /// </summary>
        private WebClient downloadClient;
        private string downloadFile;

        public internetUpdate() {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // The states are set before the handlers below are attached, so these assignments do
            // not trigger a second check.
            cbAutoUpdate.Checked = iuResult.NewAutoUpdateCheckboxState;
            cbBeta.Checked = iuResult.CheckForBetaVersion;
            cbBeta.Enabled = !string.IsNullOrEmpty(BetaVersionFileUrl);
            cbAutoUpdate.CheckedChanged += (s, a) => iuResult.NewAutoUpdateCheckboxState = cbAutoUpdate.Checked;
            // Toggling beta rereads the version files at once and may change the offered version.
            cbBeta.CheckedChanged += (s, a) => { iuResult.CheckForBetaVersion = cbBeta.Checked; CheckForUpdate(); };
            lblCurrentVersion.Text = "Installed version: " + InternetUpdate.VersionToString(InternetUpdate.GetApplicationVersion());
            if (!string.IsNullOrEmpty(UpdateProductName))
                Text = UpdateProductName + " - Internet Update";

            CheckForUpdate();
            // In this mode the form closes during load when there is nothing to install. With
            // ForceUpdate it goes straight to the download.
            if (Mode == EMode.ShowFormIfUpdateAvailable) {
                if (iuResult.UpdateStatus != InternetUpdateResult.EStatus.UpdateAvailable)
                    Close();
                else if (ForceUpdate)
                    StartDownload();
            }
        }

        /// <summary>
        /// Keeps the status in iuResult and the status label in step.
        /// </summary>
        private void SetStatus(InternetUpdateResult.EStatus status, string text) {
            iuResult.UpdateStatus = status;
            lblStatus.Text = text;
        }

        /// <summary>
        /// Resets everything first, so a failed check leaves Download disabled and newVersion null.
        /// </summary>
        private void CheckForUpdate() {
            btnDownload.Enabled = false;
            btnInstall.Enabled = false;
            newVersion = null;
            iuResult.Exception = null;
            lblNewVersion.Text = "Available version: -";

            VersionFileContents vfc = WebRequests.ReadVersionFile(ReleaseVersionFileUrl, Username, Password);
            // The beta file is only read when the release file was read correctly and beta
            // versions are wanted.
            if (vfc.DataIsOK && iuResult.CheckForBetaVersion && !string.IsNullOrEmpty(BetaVersionFileUrl)) {
                VersionFileContents beta = WebRequests.ReadVersionFile(BetaVersionFileUrl, Username, Password);
                // The beta result wins when it is newer, or when reading it failed, so that
                // failure is reported. A beta that is not newer leaves the release version in
                // place.
                if (!beta.DataIsOK || beta.UpdateVersion > vfc.UpdateVersion)
                    vfc = beta;
            }
            // A version file for another product is handled like a read error.
            if (vfc.DataIsOK && !string.IsNullOrEmpty(UpdateProductName) && vfc.ProductName != UpdateProductName) {
                vfc.DataIsOK = false;
                vfc.exception = new InvalidDataException("The version file is for " + vfc.ProductName + ", not for " + UpdateProductName + "!");
            }
            if (!vfc.DataIsOK) {
                iuResult.Exception = vfc.exception;
                SetStatus(InternetUpdateResult.EStatus.UpdateError, "Error reading the version file: " + vfc.exception.Message);
                return;
            }

            lblNewVersion.Text = "Available version: " + InternetUpdate.VersionToString(vfc.UpdateVersion);
            // Only a strictly greater version counts. An equal or older one reports no update.
            if (vfc.UpdateVersion > InternetUpdate.GetApplicationVersion()) {
                newVersion = vfc;
                btnDownload.Enabled = true;
                SetStatus(InternetUpdateResult.EStatus.UpdateAvailable, "A new version is available!");
            }
            else {
                SetStatus(InternetUpdateResult.EStatus.NoUpdateAvailable, "No update available. Your version is up to date.");
            }
        }

        /// <summary>
        /// Needs newVersion to be set, which holds because Download is only enabled, and
        /// ForceUpdate only starts, after a check found an update. Disabling beta stops a recheck
        /// from replacing newVersion during the download.
        /// </summary>
        private void StartDownload() {
            btnDownload.Enabled = false;
            cbBeta.Enabled = false;
            string folder = string.IsNullOrEmpty(DownloadPath) ? Path.GetTempPath() : DownloadPath;
            Directory.CreateDirectory(folder);
            Uri url = new Uri(newVersion.DownloadUrl);
            // The local name is the last segment of the URL path, without the query. A path ending
            // in /files/setup.exe saves setup.exe into the folder.
            downloadFile = Path.Combine(folder, Path.GetFileName(url.LocalPath));
            downloadClient = WebRequests.CreateWebClient(Username, Password);
            downloadClient.DownloadProgressChanged += DownloadProgressChanged;
            downloadClient.DownloadFileCompleted += DownloadFileCompleted;
            lblStatus.Text = "Downloading " + url + " ...";
            downloadClient.DownloadFileAsync(url, downloadFile);
        }

        private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e) {
            // Progress from a client that is no longer current is ignored.
            if (sender == downloadClient)
                progressBar.Value = e.ProgressPercentage;
        }

        private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e) {
            // A download cancelled by closing the form is no longer the current one.
            if (sender != downloadClient)
                return;
            // The client is cleared before the result is checked, so closing the form afterwards
            // does not report a cancelled download.
            downloadClient.Dispose();
            downloadClient = null;
            if (e.Error != null) {
                iuResult.Exception = e.Error;
                SetStatus(InternetUpdateResult.EStatus.DownloadError, "Download error: " + e.Error.Message);
            }
            else if (newVersion.DownloadFileSize > 0 && new FileInfo(downloadFile).Length != newVersion.DownloadFileSize) {
                iuResult.Exception = new InvalidDataException("Downloaded file " + downloadFile + " has " + new FileInfo(downloadFile).Length + " bytes, " + newVersion.DownloadFileSize + " expected!");
                SetStatus(InternetUpdateResult.EStatus.DownloadError, "Download error: " + iuResult.Exception.Message);
            }
            else {
                progressBar.Value = 100;
                SetStatus(InternetUpdateResult.EStatus.DownloadDone, "Download done: " + downloadFile);
                btnInstall.Enabled = true;
                // ForceUpdate installs as soon as the download is done.
                if (ForceUpdate)
                    Install();
            }
        }

        private void Install() {
            // With DisableAppRestart set, the handler is never asked, because the application
            // keeps running.
            if (!DisableAppRestart && BeforeAppExitHandler != null && !BeforeAppExitHandler()) {
                SetStatus(InternetUpdateResult.EStatus.UpdateCancelled, "Installation cancelled.");
                return;
            }
            try {
                Process.Start(downloadFile);
            }
            catch (Exception ex) {
                iuResult.Exception = ex;
                SetStatus(InternetUpdateResult.EStatus.UpdateError, "Error starting the installation: " + ex.Message);
                return;
            }
            // Only the status is set, not the label, because the form closes next.
            iuResult.UpdateStatus = InternetUpdateResult.EStatus.UpdateDone;
            Close();
            // With DisableAppRestart set, only this form closes and the application keeps running.
            if (!DisableAppRestart) {
                AppExitForInstallation = true;
                Application.Exit();
            }
        }

        private void btnDownload_Click(object sender, EventArgs e) {
            StartDownload();
        }

        private void btnInstall_Click(object sender, EventArgs e) {
            Install();
        }

        private void btnClose_Click(object sender, EventArgs e) {
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e) {
            if (downloadClient != null) {
                // downloadClient is cleared before CancelAsync, so the completion event of the
                // cancelled client fails the sender check and is ignored.
                WebClient wc = downloadClient;
                downloadClient = null;
                wc.CancelAsync();
                SetStatus(InternetUpdateResult.EStatus.DownloadCancelled, "Download cancelled.");
            }
            base.OnFormClosing(e);
        }
    }
}
