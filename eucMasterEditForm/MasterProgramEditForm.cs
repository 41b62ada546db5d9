/*
 * The programs grid is bound to the configuration's master program list by SetHCD, and selection
 * then cascades: a program row rebinds the steps grid to its Steps, and a step row rebinds the
 * bottom grid to its GroupPrograms. Edits go straight into the bound objects. Renames are reported
 * through programRenamed, deletions are vetoed through checkProgramUsage, and the Uses column is
 * filled from getProgramUsages. A group-program line whose numbers name no existing program is
 * removed once it is left. SetHCD must run before SelectProgram, because the list they use is null
 * until then.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using HardwareConfigData;
using MasterPrograms;
using Triggers;

namespace eucMasterEditForm
{
    /// <summary>
    /// Edits the master programs of the configuration in place: the programs (left), the steps of
    /// the selected program (top) and the group programs each step starts (bottom). A master
    /// program's number is its index; a deleted program that is not the last one becomes an empty
    /// "&lt;no name&gt;" program, so the numbers of the later ones do not shift.
    /// </summary>
    public class MasterProgramEditForm : Form
    {
        /// <summary>
        /// Single full-row selection makes CurrentRow the one selected program, step or line, and
        /// each handler reads its item from there.
        /// </summary>
        private readonly DataGridView dgvPrograms = NewGrid(DockStyle.Left);
        private readonly DataGridView dgvSteps = NewGrid(DockStyle.Top);
        private readonly DataGridView dgvGroupPrograms = NewGrid(DockStyle.Fill);
        private cHardwareConfigData hcd;
        /// <summary>
        /// Arguments are category, group, program number, old name and new name.
        /// </summary>
        private Action<int, int, int, string, string> programRenamed;
        /// <summary>
        /// Returning true keeps the program from being deleted.
        /// </summary>
        private Func<int, int, int, bool, bool> checkProgramUsage;
        private Func<int, int, int, cHardwareConfigData.ProgramUsageResult> getProgramUsages;
        /// <summary>
        /// Captured when a name edit begins and compared when it ends, so a rename is only reported
        /// when the text actually changed.
        /// </summary>
        private string nameBeforeEdit;
        /// <summary>
        /// The last group-program line whose cell changed. It stays set while it names an existing
        /// program, so every later row or grid leave checks it again.
        /// </summary>
        private cMasterPrograms.cMasterStepPGM changedLine;

        public MasterProgramEditForm()
        {
            Text = "Master program edit";
            ClientSize = new System.Drawing.Size(900, 520);
            dgvPrograms.Width = 300;
            dgvSteps.Height = 170;
            dgvPrograms.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "No", Name = "No", ReadOnly = true, Width = 40 });
            dgvPrograms.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Master program", DataPropertyName = "Name", Width = 170 });
            dgvPrograms.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Uses", Name = "Uses", ReadOnly = true, Width = 50 });
            AddColumns(dgvSteps, "Name:Step", "PresetStepTime:Step time", "PresetFadeTime:Fade time");
            // Unbound, because the step's zero-based NextStep is shown one-based and written back
            // by DgvSteps_CellValueChanged.
            dgvSteps.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Next step", Name = "NextStep" });
            AddColumns(dgvGroupPrograms, "CategoryNo:Category", "GroupNo:Group", "PgmNo:Program");
            dgvGroupPrograms.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Name", Name = "PgmName", ReadOnly = true, Width = 140 });
            // Items are display names and the column is not bound. Formatting shows the display
            // name for gp.TriggerNo, and a chosen name is mapped back to its number through
            // TriggerNames.
            var triggerColumn = new DataGridViewComboBoxColumn { HeaderText = "Trigger", Name = "Trigger", Width = 160 };
            triggerColumn.Items.AddRange(TriggerNames.Keys.ToArray());
            dgvGroupPrograms.Columns.Add(triggerColumn);
            AddColumns(dgvGroupPrograms, "StepTime:Step time", "FadeTime:Fade time", "DimmingLevel:Dimming (0-1)", "Repetitions:Repetitions");

            dgvPrograms.SelectionChanged += (s, e) => BindSteps();
            dgvSteps.SelectionChanged += (s, e) => BindGroupPrograms();
            dgvPrograms.CellFormatting += DgvPrograms_CellFormatting;
            dgvPrograms.CellBeginEdit += (s, e) => nameBeforeEdit = SelectedProgram?.Name;
            dgvPrograms.CellEndEdit += DgvPrograms_CellEndEdit;
            dgvPrograms.UserDeletingRow += DgvPrograms_UserDeletingRow;
            dgvSteps.CellFormatting += DgvSteps_CellFormatting;
            dgvSteps.CellValueChanged += DgvSteps_CellValueChanged;
            dgvGroupPrograms.CellFormatting += (s, e) =>
            {
                // The blank new row has no DataBoundItem, so it keeps its raw cell values.
                if (dgvGroupPrograms.Rows[e.RowIndex].DataBoundItem is cMasterPrograms.cMasterStepPGM gp)
                {
                    if (dgvGroupPrograms.Columns[e.ColumnIndex].Name == "PgmName")
                    {
                        e.Value = hcd?.ModelAssignementDefinition.GetProgramText(gp.CategoryNo, gp.GroupNo, gp.PgmNo);
                    }
                    else if (dgvGroupPrograms.Columns[e.ColumnIndex].Name == "Trigger")
                    {
                        e.Value = Trigger.GetDisplayNameFromTrigger((Trigger.TriggerMode)gp.TriggerNo);
                        // Marks the display name as final, so the grid does not try to convert it
                        // further.
                        e.FormattingApplied = true;
                    }
                }
            };
            dgvGroupPrograms.CellValueChanged += (s, e) =>
            {
                // Without the ?? a null cell value would reach TryGetValue, which throws for a
                // null key. An unknown name leaves TriggerNo as it was.
                if (e.RowIndex >= 0 && dgvGroupPrograms.Columns[e.ColumnIndex].Name == "Trigger" && dgvGroupPrograms.Rows[e.RowIndex].DataBoundItem is cMasterPrograms.cMasterStepPGM gp
                    && TriggerNames.TryGetValue(dgvGroupPrograms[e.ColumnIndex, e.RowIndex].Value as string ?? string.Empty, out int trigger))
                {
                    gp.TriggerNo = trigger;
                }
                if (e.RowIndex >= 0)
                {
                    // Any column marks the line, since category, group and program number together
                    // decide whether it names an existing program.
                    changedLine = dgvGroupPrograms.Rows[e.RowIndex].DataBoundItem as cMasterPrograms.cMasterStepPGM;
                }
            };
            // Checked once the grid has finished moving (Mono reports a row left on every cell change).
            dgvGroupPrograms.RowLeave += (s, e) => { if (changedLine != null) BeginInvoke((Action)RefuseChangedLine); };
            // Leave covers focus moving to another grid without any row change. BeginInvoke defers
            // the check until the current focus and row change has completed.
            dgvGroupPrograms.Leave += (s, e) => { if (changedLine != null) BeginInvoke((Action)RefuseChangedLine); };
            // Docking is laid out from the last control in the collection to the first.
            // dgvPrograms therefore takes the left edge, the splitter sits beside it, dgvSteps
            // takes the top of the rest, and the group grid fills what remains.
            Controls.AddRange(new Control[] { dgvGroupPrograms, dgvSteps, new Splitter { Dock = DockStyle.Left }, dgvPrograms });
            FormClosing += (s, e) =>
            {
                // Commits a cell edit still in progress so its value reaches the bound object
                // before the form goes.
                Validate();
                // Leaving the line checks it.
                dgvGroupPrograms.CurrentCell = null;
                // Hide instead of closing when the user clicks the X
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    // The instance keeps its bindings and can be shown again. Other close reasons
                    // let the form close.
                    Hide();
                }
            };
        }

        /// <summary>
        /// The selectable triggers by their display names (the trigger column is not bound: the
        /// program's trigger is its number).
        /// </summary>
        private static readonly Dictionary<string, int> TriggerNames = Enum.GetValues(typeof(Trigger.TriggerMode)).Cast<Trigger.TriggerMode>()
            .Where(m => Trigger.GetDisplayNameFromTrigger(m) != null).ToDictionary(m => Trigger.GetDisplayNameFromTrigger(m), m => (int)m);

        private static DataGridView NewGrid(DockStyle dock)
        {
            // AllowUserToAddRows adds a blank row after the last item, and its index equals the
            // list's Count; the handlers below skip that index.
            var dgv = new ListDataGridView { Dock = dock, AutoGenerateColumns = false, AllowUserToAddRows = true, AllowUserToDeleteRows = true, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersWidth = 24 };
            // A value that does not parse stays in the cell until it is corrected.
            dgv.DataError += (s, e) => System.Media.SystemSounds.Beep.Play();
            return dgv;
        }

        private static void AddColumns(DataGridView dgv, params string[] propertyHeaders)
        {
            foreach (string ph in propertyHeaders)
            {
                // Each entry must be "Property:Header" with a colon. For example, "PgmNo:Program"
                // binds PgmNo under the header "Program".
                string[] p = ph.Split(':');
                dgv.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = p[0], HeaderText = p[1], Width = 80 });
            }
        }

        /// <summary>
        /// Null until SetHCD has stored a configuration.
        /// </summary>
        private BindingList<cMasterPrograms.cMasterProgram> MasterProgramsList => hcd?.ModelAssignementDefinition.MasterPrograms.MasterProgramsList;

        /// <summary>
        /// Null with no current row and on the blank new row.
        /// </summary>
        private cMasterPrograms.cMasterProgram SelectedProgram => dgvPrograms.CurrentRow?.DataBoundItem as cMasterPrograms.cMasterProgram;

        /// <summary>
        /// Removing the handler before adding it keeps one subscription if SetHCD is called again
        /// with the same list.
        /// </summary>
        public void SetHCD(cHardwareConfigData hcd, Action<int, int, int, string, string> programRenamed,
            Func<int, int, int, bool, bool> checkProgramUsage, Func<int, int, int, cHardwareConfigData.ProgramUsageResult> getProgramUsages)
        {
            this.hcd = hcd;
            this.programRenamed = programRenamed;
            this.checkProgramUsage = checkProgramUsage;
            this.getProgramUsages = getProgramUsages;
            // New programs and steps start as the program's own constructors make them.
            MasterProgramsList.AddingNew -= MasterProgramsList_AddingNew;
            MasterProgramsList.AddingNew += MasterProgramsList_AddingNew;
            dgvPrograms.DataSource = MasterProgramsList;
            // Binding the list may already have raised SelectionChanged; calling BindSteps here
            // also covers the case where it did not.
            BindSteps();
        }

        private static void MasterProgramsList_AddingNew(object sender, AddingNewEventArgs e)
        {
            // A new program always gets one step, like the placeholder that replaces a deleted
            // program.
            var pgm = new cMasterPrograms.cMasterProgram("New master program");
            pgm.Steps.Add(new cMasterPrograms.cMasterStep("Step 1"));
            e.NewObject = pgm;
        }

        private static void Steps_AddingNew(object sender, AddingNewEventArgs e)
        {
            // Count is taken before the new step is added, so a list of two steps yields "Step 3".
            e.NewObject = new cMasterPrograms.cMasterStep("Step " + (((BindingList<cMasterPrograms.cMasterStep>)sender).Count + 1).ToString());
        }

        /// <summary>
        /// Selects the master program PgmNo (its index) and its step StepNo; there is one master
        /// group.
        /// </summary>
        public void SelectProgram(int GroupNo, int PgmNo, int StepNo = 0)
        {
            if (PgmNo >= 0 && PgmNo < MasterProgramsList.Count)
            {
                // Setting CurrentCell raises SelectionChanged, which rebinds the steps grid, so
                // SelectedProgram already is program PgmNo when its step count is checked below.
                dgvPrograms.CurrentCell = dgvPrograms.Rows[PgmNo].Cells[1];
                if (StepNo >= 0 && StepNo < SelectedProgram.Steps.Count)
                {
                    // This in turn rebinds the group-program grid to that step.
                    dgvSteps.CurrentCell = dgvSteps.Rows[StepNo].Cells[0];
                }
            }
        }

        private void BindSteps()
        {
            cMasterPrograms.cMasterProgram pgm = SelectedProgram;
            if (pgm != null)
            {
                // Each program's Steps list gets the handler the first time the program is
                // selected, and never twice.
                pgm.Steps.AddingNew -= Steps_AddingNew;
                pgm.Steps.AddingNew += Steps_AddingNew;
            }
            // Assigning only on a real change keeps the step grid's current row when the same
            // program is selected again.
            if (dgvSteps.DataSource != pgm?.Steps)
            {
                dgvSteps.DataSource = pgm?.Steps;
            }
            // Always runs, because the current step may have changed even when the list did not.
            // With no program, both lower grids end up unbound.
            BindGroupPrograms();
        }

        private void BindGroupPrograms()
        {
            var groupPrograms = (dgvSteps.CurrentRow?.DataBoundItem as cMasterPrograms.cMasterStep)?.GroupPrograms;
            if (dgvGroupPrograms.DataSource != groupPrograms)
            {
                dgvGroupPrograms.DataSource = groupPrograms;
            }
        }

        /// <summary>
        /// A line the user changed is refused (removed) once its row or the grid is left while it
        /// names no existing program.
        /// </summary>
        private void RefuseChangedLine()
        {
            cMasterPrograms.cMasterStepPGM gp = changedLine;
            // The line is judged only once the user has moved to another row or out of the grid.
            // While it is still being typed into, a half-entered number is not refused.
            if (gp != null && (dgvGroupPrograms.CurrentRow?.DataBoundItem != gp || !dgvGroupPrograms.ContainsFocus)
                && !hcd.ModelAssignementDefinition.IsExistingProgram(gp.CategoryNo, gp.GroupNo, gp.PgmNo, out _))
            {
                // Cleared before the removal, so a RowLeave raised by removing the row finds
                // nothing left to check.
                changedLine = null;
                System.Media.SystemSounds.Beep.Play();
                // All steps are searched, because by now the grid may show another step; the line
                // is removed from the first step that holds it.
                MasterProgramsList.SelectMany(m => m.Steps).FirstOrDefault(step => step.GroupPrograms.Contains(gp))?.GroupPrograms.Remove(gp);
            }
        }

        private void DgvPrograms_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex >= MasterProgramsList.Count)
            {
                return;
            }
            if (dgvPrograms.Columns[e.ColumnIndex].Name == "No")
            {
                // A program's number is its index, so row 3 shows "3".
                e.Value = e.RowIndex.ToString();
            }
            else if (dgvPrograms.Columns[e.ColumnIndex].Name == "Uses" && getProgramUsages != null)
            {
                // Asked again on every repaint of the cell, so the count follows usage changes
                // elsewhere.
                e.Value = getProgramUsages(cMasterPrograms.MASTER_CATEGORY, cMasterPrograms.MASTER_GROUP, e.RowIndex).UsingCount.ToString();
            }
        }

        private void DgvPrograms_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            string newName = SelectedProgram?.Name;
            if (newName != nameBeforeEdit && e.RowIndex < MasterProgramsList.Count)
            {
                // For example, renaming row 3 from "Intro" to "Intro 2" reports (MASTER_CATEGORY,
                // MASTER_GROUP, 3, "Intro", "Intro 2").
                programRenamed?.Invoke(cMasterPrograms.MASTER_CATEGORY, cMasterPrograms.MASTER_GROUP, e.RowIndex, nameBeforeEdit, newName);
            }
        }

        private void DgvPrograms_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // The grid never removes the row itself; any deletion is made on the list below, and
            // the grid follows it.
            e.Cancel = true;
            int pgmNo = e.Row.Index;
            if (pgmNo >= MasterProgramsList.Count)
            {
                return;
            }
            // The default button is No, so Enter does not delete.
            if (MessageBox.Show(this, "Delete master program " + pgmNo.ToString() + ": " + MasterProgramsList[pgmNo].Name + "?", "Delete master program?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }
            // A program still in use (desk buttons, other master programs) stays.
            if (checkProgramUsage != null && checkProgramUsage(cMasterPrograms.MASTER_CATEGORY, cMasterPrograms.MASTER_GROUP, pgmNo, true))
            {
                return;
            }
            if (pgmNo == MasterProgramsList.Count - 1)
            {
                MasterProgramsList.RemoveAt(pgmNo);
            }
            else
            {
                // With five programs, deleting number 4 leaves four, while deleting number 2 puts
                // a one-step "<no name>" program in its place, so 3 and 4 keep their numbers.
                MasterProgramsList[pgmNo] = new cMasterPrograms.cMasterProgram("<no name>");
                MasterProgramsList[pgmNo].Steps.Add(new cMasterPrograms.cMasterStep("Step 1"));
            }
        }

        /// <summary>
        /// The next step is shown one-based; empty means the step after it (none set).
        /// </summary>
        private void DgvSteps_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (dgvSteps.Columns[e.ColumnIndex].Name == "NextStep" && dgvSteps.Rows[e.RowIndex].DataBoundItem is cMasterPrograms.cMasterStep step)
            {
                // For example, a stored Value of 2 shows "3"; a deactivated or negative value
                // shows an empty cell.
                e.Value = step.NextStep.isActivated && step.NextStep.Value >= 0 ? (step.NextStep.Value + 1).ToString() : string.Empty;
            }
        }

        private void DgvSteps_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is negative for the header row.
            if (e.RowIndex < 0 || dgvSteps.Columns[e.ColumnIndex].Name != "NextStep" || !(dgvSteps.Rows[e.RowIndex].DataBoundItem is cMasterPrograms.cMasterStep step))
            {
                return;
            }
            if (int.TryParse(Convert.ToString(dgvSteps[e.ColumnIndex, e.RowIndex].Value), out int next) && next > 0)
            {
                // Typing "3" stores 2.
                step.NextStep.Value = next - 1;
            }
            else
            {
                // An empty cell, "0", a negative number or any text clears the next step.
                step.NextStep.Value = -1;
                step.NextStep.DeactivateValue();
            }
        }
    }
}
