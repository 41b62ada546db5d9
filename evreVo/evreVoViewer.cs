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
        long readPosition; // the part of the file that the text box shows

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
            if (logFileName != fileName)
            {
                tbLog.Clear();
                readPosition = 0;
            }
            fileName = logFileName;
            if (show)
                Show();
            RefreshLogFile();
            if (jumpToEnd)
            {
                tbLog.SelectionStart = tbLog.TextLength;
                tbLog.ScrollToCaret();
            }
        }

        public void RefreshLogFile()
        {
            // Hidden, the viewer does nothing: shown again, it adds what was written meanwhile.
            if (!Visible)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action(RefreshLogFile));
                return;
            }
            if (fileName == null || !File.Exists(fileName))
                return;
            // The trace listener keeps the file open for writing. Only what is new is read and
            // added; a file shorter than what was read is a new or cut one, read from its start.
            using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                if (fs.Length < readPosition)
                {
                    tbLog.Clear();
                    readPosition = 0;
                }
                fs.Position = readPosition;
                var sr = new StreamReader(fs);
                tbLog.AppendText(sr.ReadToEnd());
                readPosition = fs.Position;
            }
            tbLog.SelectionStart = tbLog.TextLength;
            tbLog.ScrollToCaret();
        }
    }
}
