// Stand-in for MessageBoxExLib (a message box with custom buttons; not served by any registry):
// the members the project calls. Show() opens a real modal dialog with the added buttons and
// returns the Value of the button clicked (null when the box is closed otherwise).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Utils.MessageBoxExLib
{
    /// <summary>
    /// Each Show call builds a new dialog from the buttons queued by AddButton or AddButtons (a
    /// standard set other than YesNo, YesNoCancel or OKCancel gives a single OK), with the chosen
    /// icon beside the text and each button storing its Value before closing the form.
    /// </summary>
    public enum MessageBoxExIcon
    {
        None,
        Information,
        Question,
        Warning,
        Shield
    }

    public class MessageBoxExButton
    {
        public string Text;
        public string Value;
    }

    public static class MessageBoxExManager
    {
        public static MessageBoxEx CreateMessageBox(string name)
        {
            return new MessageBoxEx();
        }
    }

    public class MessageBoxEx
    {
        public string Caption;
        public string Text;
        public MessageBoxExIcon Icon;
        public bool AllowSaveResponse;
        readonly List<MessageBoxExButton> buttons = new List<MessageBoxExButton>();

        public void AddButton(MessageBoxExButton button)
        {
            buttons.Add(button);
        }

        public void AddButtons(MessageBoxButtons standardButtons)
        {
            string[] names = standardButtons == MessageBoxButtons.YesNo ? new[] { "Yes", "No" }
                : standardButtons == MessageBoxButtons.YesNoCancel ? new[] { "Yes", "No", "Cancel" }
                : standardButtons == MessageBoxButtons.OKCancel ? new[] { "OK", "Cancel" } : new[] { "OK" };
            foreach (string n in names)
            {
                AddButton(new MessageBoxExButton { Text = n, Value = n });
            }
        }

        public string Show()
        {
            string result = null;
            using (Form form = new Form { Text = Caption, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, MaximizeBox = false, MinimizeBox = false })
            {
                var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Dock = DockStyle.Fill, Padding = new Padding(10) };
                Icon icon = Icon == MessageBoxExIcon.Question ? SystemIcons.Question : Icon == MessageBoxExIcon.Warning ? SystemIcons.Warning
                    : Icon == MessageBoxExIcon.Shield ? SystemIcons.Shield
                    : Icon == MessageBoxExIcon.Information ? SystemIcons.Information : null;
                layout.Controls.Add(new PictureBox { Image = icon?.ToBitmap(), Size = new Size(40, 40) }, 0, 0);
                layout.Controls.Add(new Label { Text = Text, AutoSize = true, MaximumSize = new Size(600, 0) }, 1, 0);
                var buttonPanel = new FlowLayoutPanel { AutoSize = true, Anchor = AnchorStyles.Right };
                foreach (MessageBoxExButton b in buttons)
                {
                    var button = new Button { Text = b.Text, AutoSize = true };
                    button.Click += (s, e) => { result = b.Value; form.Close(); };
                    buttonPanel.Controls.Add(button);
                }
                layout.Controls.Add(buttonPanel, 1, 1);
                form.Controls.Add(layout);
                form.ShowDialog();
            }
            return result;
        }
    }
}
