/*
 * Builds its controls in code in the constructor and fills them only when the ShowDialog overload
 * is called with a usage result. That call writes a heading line, replaces the list with one row
 * per desk usage and then one row per master usage, and shows the form modally.
 */
using System.Drawing;
using System.Windows.Forms;
using HardwareConfigData;

namespace eucUsagesForm
{
    /// <summary>
    /// Lists where a program is used: the desk buttons it is on and the master programs that hold it.
    /// </summary>
    public class UsagesForm : Form
    {
        private readonly Label lblProgram = new Label();
        private readonly ListView lvUsages = new ListView();
        private readonly Button btnClose = new Button();

        /// <summary>
        /// Lays out every control in code, so positions and anchors here are the only layout.
        /// </summary>
        public UsagesForm()
        {
            Text = "Verwendungen";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 320);

            lblProgram.Location = new Point(12, 12);
            lblProgram.AutoSize = true;

            lvUsages.View = View.Details;
            lvUsages.FullRowSelect = true;
            lvUsages.Location = new Point(12, 36);
            lvUsages.Size = new Size(436, 236);
            lvUsages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Each row must give three strings in this column order: kind, name, position.
            lvUsages.Columns.Add("Verwendet in", 120);
            lvUsages.Columns.Add("Name", 200);
            lvUsages.Columns.Add("Position", 100);

            btnClose.Text = "Schließen";
            // Enter and Escape both press this button, so both end the dialog with OK.
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Location = new Point(373, 284);
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            Controls.AddRange(new Control[] { lblProgram, lvUsages, btnClose });
            AcceptButton = btnClose;
            CancelButton = btnClose;
        }

        /// <summary>
        /// Overloads Form.ShowDialog so the form is filled before it is shown. For example, with
        /// category A, group B, program P and a count of 3, the heading reads "A | B | P: 3".
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, cHardwareConfigData.ProgramUsageResult usages)
        {
            lblProgram.Text = usages.SearchedCategoryLongText + " | " + usages.SearchedGroupLongText + " | " + usages.SearchedPgmName
                + ": " + usages.UsingCount;
            // Clearing first lets the same form be shown again for another program without keeping
            // the old rows.
            lvUsages.Items.Clear();
            // A null list is skipped, so a result may carry desk usages, master usages, both or
            // neither.
            if (usages.DeskUsages != null)
                foreach (var du in usages.DeskUsages)
                    lvUsages.Items.Add(new ListViewItem(new[] { du.UsageMode == cHardwareConfigData.ProgramUsageResult.DeskProgramUsageResultEntry.EUsageMode.DirectButton ? "Desk" : "Desk (Master)", du.DeskName, du.ButtonGridPosText }));
            if (usages.MasterUsages != null)
                foreach (var mu in usages.MasterUsages)
                    lvUsages.Items.Add(new ListViewItem(new[] { "Master", mu.MasterCategoryShortText + " | " + mu.MasterGroupShortText + " | " + mu.MasterPgmName, mu.MasterPgmNo.ToString() }));
            return ShowDialog(owner);
        }
    }
}
