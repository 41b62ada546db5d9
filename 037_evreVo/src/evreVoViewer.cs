using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace evreVo
{
    /// <summary>
    /// Shows the logfile read-only and follows it while it is written.
    /// </summary>
    internal class evreVoViewer : Form
    {
        readonly TextBox tbLog = new TextBox();
        readonly DebugLog.DrawFormBorder drawFormBorder;
        string fileName;

        public evreVoViewer(DebugLog.SetTheme setTheme, DebugLog.DrawFormBorder drawFormBorderHandler)
        {
            Text = "Logfile";
            Size = new Size(900, 600);
            StartPosition = FormStartPosition.CenterScreen;
            tbLog.Multiline = true;
            tbLog.ReadOnly = true;
            tbLog.ScrollBars = ScrollBars.Both;
            tbLog.WordWrap = false;
            tbLog.Font = new Font(FontFamily.GenericMonospace, 9);
            tbLog.Dock = DockStyle.Fill;
            Controls.Add(tbLog);
            drawFormBorder = drawFormBorderHandler;
            setTheme?.Invoke(this, true);
            // Closing only hides the viewer: DebugLog keeps this instance for the next call.
            FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); } };
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            drawFormBorder?.Invoke(this, e.Graphics);
        }

        public void ShowLog(string logFileName, bool jumpToEnd, bool show)
        {
            fileName = logFileName;
            RefreshLogFile();
            if (jumpToEnd)
            {
                tbLog.SelectionStart = tbLog.TextLength;
                tbLog.ScrollToCaret();
            }
            if (show)
                Show();
        }

        public void RefreshLogFile()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(RefreshLogFile));
                return;
            }
            if (fileName == null || !File.Exists(fileName))
                return;
            // The trace listener keeps the file open for writing.
            using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var sr = new StreamReader(fs))
                tbLog.Text = sr.ReadToEnd();
            tbLog.SelectionStart = tbLog.TextLength;
            tbLog.ScrollToCaret();
        }
    }
}
