/*
 * Edits one DMX line in place. The name is checked only when OK is pressed. For an Art-Net node,
 * the port's address is replaced by a new PortAddress built from the number field and the fixed-IP
 * text. Nothing is written before OK succeeds, so Cancel leaves the line unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DMXInterface;

namespace EnigmaHardwareConfig
{
    /// <summary>
    /// Edits one line of the DMX configuration: its name and, for an Art-Net line, its port address
    /// (the manual Art-Net port has none yet) and the fixed IP addresses its universe is sent to
    /// (semicolon-separated, as the configuration stores them).
    /// The other lines are passed along so a name is not given twice.
    /// </summary>
    public class EditLineNode : Form
    {
        /// <summary>
        /// Both are the caller's own objects, so the accepted edits go straight into them.
        /// </summary>
        private List<cDMXLineInfo> lines;
        private cDMXLineInfo line;
        private TextBox tbName = new TextBox();
        private TextBox tbFixedIPs = new TextBox();
        /// <summary>
        /// 32767 is the largest 15-bit value.
        /// </summary>
        private NumericUpDown nudArtNetAddress = new NumericUpDown { Maximum = 32767 };

        public EditLineNode(List<cDMXLineInfo> lines, int index)
        {
            this.lines = lines;
            line = lines[index];
            Text = "DMX Line bearbeiten...";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(340, 150);
            Controls.Add(new Label { Text = "Name:", Location = new Point(10, 12), AutoSize = true });
            tbName.SetBounds(120, 10, 210, 20);
            tbName.Text = line.InternalDMXLineName;
            Controls.Add(tbName);
            // Only Art-Net node lines get the address and IP fields. For other interfaces, only
            // the name is edited.
            if (line.ParentInterface.Type == enumInterfaceType.ART_NET_NODE)
            {
                Controls.Add(new Label { Text = "Art-Net Adresse:", Location = new Point(10, 42), AutoSize = true });
                nudArtNetAddress.SetBounds(120, 40, 80, 20);
                nudArtNetAddress.Value = line.ParentInterface.PortInfo[line.InterfacePortNo].ArtNetAddress.Value;
                Controls.Add(nudArtNetAddress);
                Controls.Add(new Label { Text = "Feste IP-Adressen:", Location = new Point(10, 72), AutoSize = true });
                tbFixedIPs.SetBounds(120, 70, 210, 20);
                tbFixedIPs.Text = line.ParentInterface.PortInfo[line.InterfacePortNo].ArtNetAddress.FixedIPsForXml;
                Controls.Add(tbFixedIPs);
            }
            // OK has no DialogResult, so the form stays open until btnOK_Click accepts the input
            // and sets one.
            Button btnOK = new Button { Text = "OK", Location = new Point(174, 115) };
            btnOK.Click += btnOK_Click;
            Button btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(255, 115) };
            Controls.AddRange(new Control[] { btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            JalnoVia.Themes.SetControlColor(this, true);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (cDMXLineInfo other in lines)
            {
                // The reference check skips the edited line itself. An empty name never clashes,
                // and the comparison is case-sensitive, so "Line1" and "line1" may both exist.
                if (other != line && !string.IsNullOrEmpty(tbName.Text) && other.InternalDMXLineName == tbName.Text)
                {
                    MessageBox.Show("Der Name ist bereits vergeben...", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            line.InternalDMXLineName = tbName.Text;
            if (line.ParentInterface.Type == enumInterfaceType.ART_NET_NODE)
            {
                cInterfaceInfo.cData.cPortInfo port = line.ParentInterface.PortInfo[line.InterfacePortNo];
                // A new address replaces the old one, so only the number and the fixed IPs carry
                // over. The field's maximum fits in a ushort.
                ArtNET.PortAddress adr = new ArtNET.PortAddress((ushort)nudArtNetAddress.Value);
                adr.FixedIPsForXml = tbFixedIPs.Text;
                port.ArtNetAddress = adr;
            }
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
