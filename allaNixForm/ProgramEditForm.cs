/*
 * Hosts one program editor control and forwards properties, selection, preview data and program
 * add and remove notifications to it. SetHCD hands over the hardware configuration and the rename
 * and usage callbacks, then resets the selection. Show applies theme colours before showing, and a
 * close started by the user only hides the form, so the same instance can be shown again.
 */
using ProgramEngine;
using System.Windows.Forms;

namespace allaNixForm
{
    public partial class ProgramEditForm : Form
    {
        public ProgramEditForm()
        {
            InitializeComponent();
        }

        public new void Show()
        {
            Show(null);
        }

        /// <summary>
        /// The theme is applied on every call, even when the form is already visible; the base Show
        /// runs only while the form is hidden, so a repeated call just refreshes the colours.
        /// </summary>
        public new void Show(IWin32Window owner)
        {
            JalnoVia.Themes.SetControlColor(this, true);
            if (!Visible)
            {
                if (owner != null)
                    base.Show(owner);
                else
                    base.Show();
            }
        }

        public DMXOut.cDMXout DMXOut
        {
            get
            {
                return programEdit1.dmxout;
            }
            set
            {
                programEdit1.dmxout = value;
            }
        }

        public bool EnableReadActualValuesToDGV
        {
            get
            {
                return programEdit1.EnableReadActualValuesToDGV;
            }
            set
            {
                programEdit1.EnableReadActualValuesToDGV = value;
            }
        }

        public void ClearAll(bool disableControl = true)
        {
            programEdit1.ClearAll(disableControl);
        }

        public void SetHCD(HardwareConfigData.cHardwareConfigData hcd, allaNix.ProgramEdit.ProgramRenamedDelegate programRenamed,
            allaNix.ProgramEdit.CheckProgramUsageDelegate checkProgramUsage, allaNix.ProgramEdit.GetProgramUsagesDelegate getProgramUsages)
        {
            // Set this before the form can close: the designer starts HCD as null, and FormClosing
            // reads it without a check.
            programEdit1.HCD = hcd; 
            programEdit1.ProgramRenamed -= programRenamed;    // ensure no multiple calls
            programEdit1.CheckProgramUsage -= checkProgramUsage;
            programEdit1.GetProgramUsages -= getProgramUsages;
            programEdit1.ProgramRenamed += programRenamed;
            programEdit1.CheckProgramUsage += checkProgramUsage;
            programEdit1.GetProgramUsages += getProgramUsages;
            // Uses -1 for every index, the same values SelectProgram takes by default.
            programEdit1.SelectProgram(-1, -1, -1, -1);
        }

        public void SelectProgram(int CategoryNo = -1, int GroupNo = -1, int PgmNo = -1, int StepNo = -1)
        {
            programEdit1.SelectProgram(CategoryNo, GroupNo, PgmNo, StepNo);
        }

        public void SetPreviewData(Triggers.Trigger previewTrigger, double stepTime, double fadeTime, int repetitions, double level)
        {
            programEdit1.SetPreviewData(previewTrigger, stepTime, fadeTime, repetitions, level);
        }

        public int ColumnWidth
        {
            get
            {
                return programEdit1.ColumnWidth;
            }
            set
            {
                programEdit1.ColumnWidth = value;
            }
        }

        private void ProgramEditForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close attempt, whatever the close reason, before the form is hidden.
            programEdit1.HCD.ModelAssignementDefinition.CheckGroupPrograms();
            Visible = false;
            // Hide instead of closing when the user clicks the X
            if (e.CloseReason == CloseReason.UserClosing)
                e.Cancel = true;
        }

        /// <summary>
        /// Has the (source, args) event handler shape, so it can be subscribed straight to program
        /// change events.
        /// </summary>
        public void ActiveProgramAdded(object source, ProgramChangeEventArgs e)
        {
            programEdit1.ActiveProgramAdded(source, e);
        }

        public void ActiveProgramRemoved(object source, ProgramChangeEventArgs e)
        {
            programEdit1.ActiveProgramRemoved(source, e);
        }

        private void ProgramEditForm_Paint(object sender, PaintEventArgs e)
        {
            // The themed border is drawn on every repaint of the form.
            JalnoVia.Themes.DrawFormBorder(sender, e.Graphics);
        }
    }
}
