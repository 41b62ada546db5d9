using System.Windows.Forms;

namespace EnigmaGUI
{
    /// <summary>
    /// Asks for one line of text: title, prompt and start text; OK hands the text back in NewText.
    /// </summary>
    public class EnterTextDialog : Form
    {
        private TextBox tbText = new TextBox();

        public string NewText => tbText.Text;

        public EnterTextDialog(string title, string prompt, string text, bool multiLine, bool readOnly)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(320, multiLine ? 160 : 90);
            Label lbl = new Label { Text = prompt, Location = new System.Drawing.Point(10, 10), AutoSize = true };
            tbText.SetBounds(10, 30, 300, multiLine ? 90 : 20);
            tbText.Multiline = multiLine;
            tbText.ReadOnly = readOnly;
            tbText.Text = text;
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(154, ClientSize.Height - 32) };
            Button btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(235, ClientSize.Height - 32) };
            Controls.AddRange(new Control[] { lbl, tbText, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
