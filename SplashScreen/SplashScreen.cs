using System;
using System.Drawing;
using System.Windows.Forms;
using License;

namespace SplashScreen
{
    /// <summary>
    /// The start window: product, version, licence and a status line while the main window loads.
    /// Close only hides it (after its display time), so the same window shows the licence
    /// information again later (ShowSplashPermanent, hidden by a click); CloseForce hides it at once.
    /// </summary>
    public class SplashScreen : Form
    {
        private readonly Label lblProduct = new Label { Dock = DockStyle.Top, Height = 50, Font = new Font(FontFamily.GenericSansSerif, 20F, FontStyle.Bold), TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label lblVersion = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label lblLicense = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label lblStatus = new Label { Dock = DockStyle.Bottom, Height = 24, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Timer tmrClose = new Timer { Interval = 100 };
        private DateTime showUntil;
        private bool closeRequested;
        private bool permanent;

        /// <summary>
        /// The splash is centered on this form when it is shown.
        /// </summary>
        public Form MasterForm { get; set; }

        public string VersionString
        {
            get { return lblVersion.Text; }
            set { lblVersion.Text = value; }
        }

        public SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(460, 240);
            BackColor = Color.Black;
            ForeColor = Color.White;
            lblProduct.Text = Application.ProductName;
            Controls.AddRange(new Control[] { lblLicense, lblStatus, lblVersion, lblProduct });
            foreach (Control c in Controls)
            {
                c.Click += (s, e) => { if (permanent) CloseForce(); };
            }
            tmrClose.Tick += (s, e) =>
            {
                if (closeRequested && DateTime.Now >= showUntil)
                {
                    CloseForce();
                }
            };
            FormClosing += (s, e) =>
            {
                // The window is reused: a user close only hides it.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    CloseForce();
                }
            };
        }

        /// <summary>
        /// Shows the splash with the current licence; a following Close hides it no sooner than
        /// displayTime_ms after this call. Without the status line it shows only the licence.
        /// </summary>
        public void ShowSplash(int displayTime_ms, bool showStatus = true)
        {
            permanent = false;
            closeRequested = false;
            showUntil = DateTime.Now.AddMilliseconds(displayTime_ms);
            lblStatus.Visible = showStatus;
            lblLicense.Text = GetLicenseText();
            if (MasterForm != null)
            {
                TelteTro.iuFormPositionUtils.CenterFormToOtherForm(this, MasterForm);
            }
            TopMost = true;
            if (!Visible)
            {
                Show();
            }
            BringToFront();
            Refresh();
            tmrClose.Start();
        }

        /// <summary>
        /// Shows the licence information until the user clicks the window.
        /// </summary>
        public void ShowSplashPermanent()
        {
            ShowSplash(0, false);
            permanent = true;
            lblStatus.Text = "Click to close";
            lblStatus.Visible = true;
        }

        public void SetStatusText(string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action)(() => SetStatusText(text)));
                return;
            }
            lblStatus.Text = text;
            // The loading runs on the UI thread: paint now.
            lblStatus.Refresh();
        }

        /// <summary>
        /// Hides the splash once its display time is over; a permanent splash stays until clicked.
        /// </summary>
        public new void Close()
        {
            if (!permanent)
            {
                closeRequested = true;
                if (DateTime.Now >= showUntil)
                {
                    CloseForce();
                }
            }
        }

        public void CloseForce()
        {
            tmrClose.Stop();
            closeRequested = false;
            permanent = false;
            Hide();
        }

        private static string GetLicenseText()
        {
            string text = "License: " + LicenseInfo.ProductEdition.ToString();
            if (LicenseInfo.Number != 0)
            {
                text += Environment.NewLine + "Licensee: " + LicenseInfo.Name + Environment.NewLine + "License number: " + LicenseInfo.Number.ToString();
            }
            if (LicenseInfo.ProductEdition == LicenseInfo.EProductEdition.FreePreview)
            {
                text += Environment.NewLine + "DMX output for the first " + (LicenseInfo.MaxFreeDMXOutAppRuntime_s / 60).ToString() + " minutes of each run";
            }
            if (LicenseInfo.IsTimeLimited)
            {
                text += Environment.NewLine + "Expires: " + LicenseInfo.ExpirationDate.ToShortDateString();
            }
            if (LicenseInfo.IsStartCountLimited)
            {
                text += Environment.NewLine + "Remaining starts: " + LicenseInfo.RemainingProgramStarts.ToString();
            }
            return text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                tmrClose.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
