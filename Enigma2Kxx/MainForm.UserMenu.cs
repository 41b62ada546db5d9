/*
 * Partial MainForm code that refreshes the status bar from a timer, handles small menu actions,
 * reconnects MIDI when Windows reports a new device, and pauses layout while the window is being
 * resized. It also keeps the user-role menu checks in line with a role and saves the toolstrip
 * clock mode to the current settings. Dispose releases the MIDI ports, the DMX objects and the
 * helper forms this form holds, then defers to the base Form. The timer tick also sends an
 * analytics keep-alive, throttled by the lastGAKeepAlive field it shares with nothing else in this
 * code.
 */
using ProgramButtonSaveData;
using GoogleAnalyticsEventTracking;
using evreVo;
using License;
using Syroot.Windows.IO;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using UserPermissions;
using ZipFile = System.IO.Compression.ZipFile;
using DMXOut;
using DMXIn;
using Shazam;
using Enigma2Kxx;
using shazam;
using eucFaderPanel;
using JalnoVia;
using EnigmaSettings;
using Clipboard = System.Windows.Forms.Clipboard;

namespace Enigma2Kxx
{
    public partial class MainForm : Form
    {
        #region Status-Leiste Stuff

        private void tmrRefreshStatusBar_Tick(object sender, EventArgs e)
        {
            if (this == null || this.IsDisposed) return;

            tsStatusLabel_CPU_Usage.Text = "";

            // Private memory of this process, formatted by ByteSize into a readable unit instead
            // of a raw byte count.
            tsStatusLabel_Memory.Text = "MEM: " + ByteSizeLib.ByteSize.FromBytes(Process.GetCurrentProcess().PrivateMemorySize64).ToString();
            // Updated only while the DMX info form exists and has a thread state, so the label
            // otherwise keeps its last text. For example, a load of 37.6 and a frequency of 44 are
            // shown as "DMX: 38% (44.00Hz)".
            if (DMXthreadInfoForm != null && !DMXthreadInfoForm.IsDisposed && DMXthreadInfoForm.ThreadState != null) tsStatusLabel_DMX_Usage.Text = $"DMX: {DMXthreadInfoForm?.ThreadState?.threadLoad_proz.ToString("F0") ?? "N/A" }% ({DMXthreadInfoForm?.ThreadState?.threadFrequency_act_hz.ToString("F2") ?? "N/A" }Hz)";
            // Same pattern for the S2L thread, showing its load as a whole percentage only.
            if (S2LSettingsForm != null && !S2LSettingsForm.IsDisposed && S2LSettingsForm.ThreadState != null) tsStatusLabel_S2L_Usage.Text = $"S2L: {S2LSettingsForm?.ThreadState?.threadLoad_proz.ToString("F0") ?? "N/A" }%";

            // Keep GA session open (it is closed by timeout if no event occures for 30 min!
            if (LicenseInfo.ApplicationRuntime.TotalSeconds - lastGAKeepAlive > 2 * 60)
            {
                // Storing runtime seconds means the next keep-alive is sent only once more than
                // 120 seconds (2 * 60) have passed.
                lastGAKeepAlive = LicenseInfo.ApplicationRuntime.TotalSeconds;
                GaEventTracking.SendSessionKeepAlive();
            }
        }

        #endregion


        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {

        }

        private void showChuckNorrisFactToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The out parameter returns the fact's id, which is then used as the message box
                // caption.
                string txt = ChuckNorrisFacts.ChuckNorrisFacts.GetRandomFact(out int id);
                MessageBox.Show(txt, id.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                DebugLog.WriteLogException(ex);
            }
        }

        private void startTeamViewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The executable is expected next to the application's own executable; if it is
                // missing, Process.Start throws and the catch below only logs the error.
                string appPath = Path.Combine(Application.StartupPath, "TeamViewerQS.exe");
                DebugLog.WriteLogEntry("Starting TeamViewer QuickSupport from: " + appPath, LogLevel.TRACE);
                Process.Start(appPath);
            }
            catch(Exception ex)
            {
                DebugLog.WriteLogException(ex, "Error starting TeamViewer QuickSupport...");
            }
        }

        private void MainForm_DpiChanged(object sender, DpiChangedEventArgs e)
        {
            DebugLog.WriteLogEntry("MainForm DPI changed to: " + DeviceDpi.ToString() + " DPI", LogLevel.TRACE);
        }
        /// <summary>
        /// The base handler runs first so that all messages get normal form processing before the
        /// device check.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            int WM_DEVICECHANGE = 0x0219;
            // WM_DEVICECHANGE arrives when hardware is attached or removed.
            if (m.Msg == WM_DEVICECHANGE)
            {
                // gerätestatus hat sich geändert
                switch ((int)m.WParam)
                {
                    // Only device arrival triggers a MIDI reconnect; other device-change events,
                    // such as removal, are ignored here.
                    case 0x8000: //DBT_DEVICEARRIVAL
                        EnableMidiReconnect();
                        break;
                }
            }
        }


        #region Resizing

        private void MainForm_ResizeBegin(object sender, EventArgs e)
        {
            // Layout is suspended for the whole drag so controls are laid out once at ResizeEnd
            // instead of on every size step.
            this.SuspendLayout();
        }

        private void MainForm_ResizeEnd(object sender, EventArgs e)
        {
            this.ResumeLayout();
        }
        #endregion

        #region User
        private void NoneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Permissions.SetUser(EnigmaUsers.None);
        }
        private void StandardUserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Permissions.SetUser(EnigmaUsers.StandardUser);
        }
        private void ProgrammerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Permissions.SetUser(EnigmaUsers.Programer);
        }
        private void AdministratorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Permissions.SetUser(EnigmaUsers.Administrator);
        }
        /// <summary>
        /// Checks exactly one role item in the menu and clears the other three; any value outside
        /// these four cases leaves all checks unchanged.
        /// </summary>
        void SetUserMenuActiveUser(EnigmaUsers user)
        {
            switch (user)
            {
                case EnigmaUsers.None:
                    noneToolStripMenuItem.Checked = true;
                    standardUserToolStripMenuItem.Checked = false;
                    programmerToolStripMenuItem.Checked = false;
                    administratorToolStripMenuItem.Checked = false;
                    break;

                case EnigmaUsers.StandardUser:
                    noneToolStripMenuItem.Checked = false;
                    standardUserToolStripMenuItem.Checked = true;
                    programmerToolStripMenuItem.Checked = false;
                    administratorToolStripMenuItem.Checked = false;
                    break;

                case EnigmaUsers.Programer:
                    noneToolStripMenuItem.Checked = false;
                    standardUserToolStripMenuItem.Checked = false;
                    programmerToolStripMenuItem.Checked = true;
                    administratorToolStripMenuItem.Checked = false;
                    break;

                case EnigmaUsers.Administrator:
                    noneToolStripMenuItem.Checked = false;
                    standardUserToolStripMenuItem.Checked = false;
                    programmerToolStripMenuItem.Checked = false;
                    administratorToolStripMenuItem.Checked = true;
                    break;

            }
        }
        #endregion

        private void MainForm_Paint(object sender, PaintEventArgs e)
        {
            // Draws the themed border on every repaint of the form.
            Themes.DrawFormBorder(sender, e.Graphics);
        }

        #region Toolstrip

        private void toolStripClock_ClockModeChanged(object sender, EventArgs e)
        {
            // Writes the new mode into the current settings object so the chosen clock style is
            // kept with the other settings.
            Settings.Actual.GEN_ClockStyle = toolStripClock.ClockMode;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Managed objects are released only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                components?.Dispose();
                if(MidiPorts != null)
                {
                    // Individual port entries may be null, hence the null-conditional call on each
                    // one.
                    for (int i = 0; i < MidiPorts.Count; i++)
                    {
                        MidiPorts[i]?.Dispose();
                    }
                }
                
                // Each of these objects may never have been created, so every call is
                // null-conditional.
                DMXout?.Dispose();
                DMXin?.Dispose();
                shazamTrackListForm?.Dispose();
                shazamAutoDetection?.Dispose();
                formDMXDataView?.Dispose();
                ActiveProgramsView?.Dispose();
                S2LSettingsForm?.Dispose();
                DMXthreadInfoForm?.Dispose();
                fp?.Dispose();
                ProgramEditForm?.Dispose();
                MasterEditForm?.Dispose();
                splashForm?.Dispose();
            }
            // Called whether or not disposing is true so the base Form always releases its own
            // resources.
            base.Dispose(disposing);
        }

        
    }
}
