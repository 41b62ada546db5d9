/*
 * A fixed-layout dialog for one line of text. Its height, and so its button row, depends on
 * multiLine.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EnigmaGUI
{
    /// <summary>
    /// Asks for one line of text (a desk name, a program name, a copy count). OK returns
    /// DialogResult.OK with the text in NewText.
    /// </summary>
    public class EnterTextDialog : Form
    {
        private readonly Label lblPrompt = new Label();
        private readonly TextBox tbText = new TextBox();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        /// <summary>
        /// Reads the text box directly, so it also returns the typed text after Cancel. Callers
        /// must check the DialogResult.
        /// </summary>
        public string NewText
        {
            get { return tbText.Text; }
        }

        public EnterTextDialog(string title, string prompt, string text, bool password, bool multiLine)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            // The buttons sit 36 pixels above the bottom edge: at 154 for the multi-line height of
            // 190, and at 74 for 110.
            ClientSize = new Size(360, multiLine ? 190 : 110);

            lblPrompt.Text = prompt;
            lblPrompt.Location = new Point(12, 12);
            lblPrompt.AutoSize = true;

            tbText.Text = text;
            tbText.Location = new Point(12, 34);
            tbText.Width = 336;
            // When true, the typed characters are masked.
            tbText.UseSystemPasswordChar = password;
            tbText.Multiline = multiLine;
            if (multiLine)
                tbText.Height = 100;

            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(192, ClientSize.Height - 36);
            btnCancel.Text = "Abbrechen";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(273, ClientSize.Height - 36);

            Controls.AddRange(new Control[] { lblPrompt, tbText, btnOK, btnCancel });
            // With AcceptsReturn left off, Enter chooses OK even in a multi-line box, and Esc
            // chooses Cancel.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
