/*
 * Exercises forms of the main window by calling the same methods and events the main window uses,
 * with the licence started by LicenceFixture. The program engine tests subscribe a view to the
 * engine's static events and wait, pumping messages, until the view shows each change. The master
 * editor tests build a cHardwareConfigData from TestModel, edit grid cells through Edit and check
 * the data it changes. Further tests cover the effect designer's table, the language switch on a
 * small form and the splash screen's timing rules.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EffectData;
using Enigma2Kxx;
using HardwareConfigData;
using Layers;
using MasterPrograms;
using ModelAssignements;
using ProgramEngine;
using Triggers;
using Xunit;
using static ProgramEngine.cProgramEngine;

namespace Tests
{
    /// <summary>
    /// The main window's own forms, each as the main window drives it.
    /// </summary>
    public class MainWindowFormsTests : IClassFixture<LicenceFixture>
    {
        /// <summary>
        /// Pumps messages and retries for up to 250 × 20 ms, about 5 s, then asserts once more, so
        /// a condition that never holds fails with a plain assertion.
        /// </summary>
        static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 250 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }

        [Fact]
        public void ActiveProgramsViewListsAStartedProgramAndDropsItWhenStopped()
        {
            cModelAssignementDefinitions mad = TestModel.Build();
            Layer[] layers = { new Layer() };
            // Initializes the engine with the test model and a single layer, which AddProgram
            // below uses.
            InitializeProgramEngine(ref mad, ref layers);
            var source = new ActivePgmSource(ActivePgmSource.SourceType.Desk, 1, 2, 3);
            using (var view = new ActiveProgramsViewForm())
            {
                // The events are static, so the handlers are removed in the finally; otherwise
                // later tests' engine events would reach this disposed view.
                OnProgramAdd += view.ActiveProgramAdded;
                OnProgramRemove += view.ActiveProgramRemoved;
                OnProgramChange += view.ActiveProgramChanged;
                try
                {
                    view.SetActiveProgramsData(mad);
                    view.Show();
                    var list = view.Controls.OfType<ListView>().Single();
                    // Starts program TestModel.Pgm in category 1, group 1 on the normal layer; the
                    // view is updated through OnProgramAdd.
                    AddProgram(Layer.ELayers.LAY_PGM_NORMAL, 1, 1, TestModel.Pgm, Trigger.TriggerMode.TRIG_STEP_PRESET_PSE, 0, 0, 1.0, false, false, 0, ProgramButtonSaveData.EKillOtherPrograms.KILL_LAYER, source);
                    WaitFor(() => list.Items.Count == 1);
                    // The fourth column shows the program number and its name, "Two steps".
                    Assert.Equal(TestModel.Pgm + ": Two steps", list.Items[0].SubItems[3].Text);

                    // Stopping the same program must empty the list through OnProgramRemove.
                    RemoveSingleProgram(Layer.ELayers.LAY_PGM_NORMAL, 1, 1, TestModel.Pgm);
                    WaitFor(() => list.Items.Count == 0);
                }
                finally
                {
                    OnProgramAdd -= view.ActiveProgramAdded;
                    OnProgramRemove -= view.ActiveProgramRemoved;
                    OnProgramChange -= view.ActiveProgramChanged;
                }
            }
        }

        [Fact]
        public void MasterEditorEditsTheSelectedStepInTheMasterProgramsAndReportsARename()
        {
            // Two masters, Intro and Show, each with two steps; only the second step holds a group
            // program.
            var hcd = new cHardwareConfigData { ModelAssignementDefinition = TestModel.Build() };
            var masters = hcd.ModelAssignementDefinition.MasterPrograms.MasterProgramsList;
            foreach (string name in new[] { "Intro", "Show" })
            {
                var master = new cMasterPrograms.cMasterProgram(name);
                master.Steps.Add(new cMasterPrograms.cMasterStep("Step 1"));
                master.Steps.Add(new cMasterPrograms.cMasterStep("Step 2"));
                master.Steps[1].GroupPrograms.Add(new cMasterPrograms.cMasterStepPGM { CategoryNo = 1, GroupNo = 1, PgmNo = 1 });
                masters.Add(master);
            }
            string renamed = null;
            using (var form = new eucMasterEditForm.MasterProgramEditForm())
            {
                form.SetHCD(hcd, (c, g, p, oldName, newName) => renamed = $"{c}/{g}/{p}: {oldName} -> {newName}",
                    (c, g, p, ask) => false, (c, g, p) => default(cHardwareConfigData.ProgramUsageResult));
                form.Show();
                // Selects the second master (program 1 of the master group), whose steps the grids
                // then show.
                form.SelectProgram(cMasterPrograms.MASTER_GROUP, 1, 1);
                var grids = form.Controls.OfType<DataGridView>().ToArray();
                // The grids are taken in Controls order: programs last, steps in the middle, group
                // programs first.
                DataGridView programs = grids[2], steps = grids[1], groupPrograms = grids[0];

                // ToString uses the current culture, like the grid's parsing, so 2.5 round-trips
                // on any locale.
                Edit(steps, 1, 2.5.ToString());
                // Only the selected second step changes: 2.5, while the first keeps 0.0.
                Assert.Equal(2.5, masters[1].Steps[1].PresetStepTime);
                Assert.Equal(0.0, masters[1].Steps[0].PresetStepTime);
                Edit(steps, 3, "1"); // the next step is shown one-based
                Assert.True(masters[1].Steps[1].NextStep.isActivated);
                // The shown 1 is stored as 0, and the next-step option is switched on.
                Assert.Equal(0, masters[1].Steps[1].NextStep.Value);
                groupPrograms.CurrentCell = groupPrograms.Rows[0].Cells[0];
                // Program TestModel.Pgm is picked in the group-program row, and its name appears
                // in the fourth column.
                Edit(groupPrograms, 2, TestModel.Pgm.ToString());
                Assert.Equal("Two steps", groupPrograms.Rows[0].Cells[3].FormattedValue);
                Edit(groupPrograms, 4, Trigger.GetDisplayNameFromTrigger(Trigger.TriggerMode.TRIG_STEP_BEAT_BEAT));
                var gp = masters[1].Steps[1].GroupPrograms.Single();
                // The trigger is chosen by its display name and stored as the number of the
                // TriggerMode value.
                Assert.Equal((1, TestModel.Pgm, (int)Trigger.TriggerMode.TRIG_STEP_BEAT_BEAT), (gp.CategoryNo, gp.PgmNo, gp.TriggerNo));

                Edit(programs, 1, "Finale");
                Assert.Equal("Finale", masters[1].Name);
                // The rename of the selected master reaches the callback with its category, group
                // and program numbers.
                Assert.Equal("1000/1/1: Show -> Finale", renamed);
            }
        }

        [Fact]
        public void MasterEditorsEmptyRowAddsOnlyALineFilledInWithAnExistingProgram()
        {
            var hcd = new cHardwareConfigData { ModelAssignementDefinition = TestModel.Build() };
            var master = new cMasterPrograms.cMasterProgram("Show");
            master.Steps.Add(new cMasterPrograms.cMasterStep("Step 1"));
            var lines = master.Steps[0].GroupPrograms;
            lines.Add(new cMasterPrograms.cMasterStepPGM { CategoryNo = 1, GroupNo = 1, PgmNo = TestModel.Pgm });
            hcd.ModelAssignementDefinition.MasterPrograms.MasterProgramsList.Add(master);
            using (var form = new eucMasterEditForm.MasterProgramEditForm())
            {
                form.SetHCD(hcd, (c, g, p, oldName, newName) => { }, (c, g, p, ask) => false, (c, g, p) => default(cHardwareConfigData.ProgramUsageResult));
                form.Show();
                var grids = form.Controls.OfType<DataGridView>().ToArray();
                // Entering each grid's new row and leaving it again must create no master, step or
                // line; the counts stay (1, 1, 1).
                foreach (DataGridView grid in grids)
                {
                    grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells[0];
                    grid.CurrentCell = grid.Rows[0].Cells[0];
                }
                Application.DoEvents();
                Assert.Equal((1, 1, 1), (hcd.ModelAssignementDefinition.MasterPrograms.MasterProgramsList.Count, master.Steps.Count, lines.Count));

                DataGridView groupPrograms = grids[0];
                groupPrograms.Focus();
                groupPrograms.CurrentCell = groupPrograms.Rows[groupPrograms.NewRowIndex].Cells[0];
                // Category 1, group 1 and program TestModel.Pgm fill the new row; leaving it adds
                // the line.
                Edit(groupPrograms, 0, "1");
                Edit(groupPrograms, 1, "1");
                Edit(groupPrograms, 2, TestModel.Pgm.ToString());
                groupPrograms.CurrentCell = groupPrograms.Rows[0].Cells[0];
                groupPrograms.CurrentCell = groupPrograms.Rows[groupPrograms.NewRowIndex].Cells[2];
                // A second new row gets program 99, which the model lacks; leaving the row must
                // not add it.
                Edit(groupPrograms, 2, "99"); // no such program: refused once its row is left
                groupPrograms.CurrentCell = groupPrograms.Rows[0].Cells[0];
                // Two lines: the original and the one filled with an existing program.
                WaitFor(() => lines.Count == 2);
                Assert.Equal((1, 1, TestModel.Pgm), (lines[1].CategoryNo, lines[1].GroupNo, lines[1].PgmNo));
            }
        }

        static void Edit(DataGridView grid, int column, string text)
        {
            // Works on the current row, so the caller selects the row first.
            grid.CurrentCell = grid.CurrentRow.Cells[column];
            // BeginEdit(true) selects the cell's text, so the typed text replaces it.
            grid.BeginEdit(true);
            // Combo cells are set by exact item text; when no item matches, FindStringExact gives
            // -1 and nothing is selected.
            if (grid.EditingControl is ComboBox combo)
                combo.SelectedIndex = combo.FindStringExact(text);
            else
                grid.EditingControl.Text = text;
            // Commits the value to the cell, so the form's cell events run before the caller reads
            // its data.
            grid.EndEdit();
        }

        [Fact]
        public void EffectDesignerShowsTheSelectedEffectsValueTable()
        {
            using (var form = new EffectDesigner.EffectDesignerForm())
            {
                form.Show();
                // Selecting "Eight" fills the table and the preview.
                form.Controls.OfType<ListBox>().Single().SelectedItem = "Eight";
                var table = form.Controls.OfType<DataGridView>().Single();
                // One row per step: 360 degrees × STEPS_PER_GRAD.
                Assert.Equal(360 * GlobalConstants.STEPS_PER_GRAD, table.RowCount);
                int quarter = 90 * GlobalConstants.STEPS_PER_GRAD;
                // At row 90 × STEPS_PER_GRAD, the first three columns, parsed and rounded to 3
                // places, read 90, 1 and 0.
                Assert.Equal(new[] { 90.0, 1.0, 0.0 }, Enumerable.Range(0, 3).Select(c => Math.Round(double.Parse((string)table.Rows[quarter].Cells[c].Value), 3)));
                // The preview holds the same effect object as EffectList.Effects[1], not a copy.
                Assert.Same(EffectList.Effects[1], form.Controls.OfType<eucEffectPreview.eucEffectPreview>().Single().EffectValues);
            }
        }

        [Fact]
        public void LanguageChangeSwitchesTheMainWindowsTextsToGermanAndBack()
        {
            CultureInfo before = Thread.CurrentThread.CurrentUICulture;
            using (var form = new Form())
            {
                var menu = new MenuStrip();
                var file = new ToolStripMenuItem("&File") { Name = "dateiToolStripMenuItem" };
                file.DropDownItems.Add(new ToolStripMenuItem("E&xit") { Name = "beendenToolStripMenuItem" });
                menu.Items.Add(file);
                var other = new Label { Name = "label1", Text = "stays" };
                // A menu with File and Exit plus a label, on a bare form.
                form.Controls.AddRange(new Control[] { menu, other });
                try
                {
                    Lang.LanguageChange.ChangeLanguage("de");
                    Lang.LanguageChange.ApplyLanguageToForm(form);
                    // The menu texts change to German, while the label's text stays as it was.
                    Assert.Equal(new[] { "&Datei", "&Beenden", "stays" }, new[] { file.Text, file.DropDownItems[0].Text, other.Text });
                    Lang.LanguageChange.ChangeLanguage("en");
                    Lang.LanguageChange.ApplyLanguageToForm(form);
                    Assert.Equal(new[] { "&File", "E&xit" }, new[] { file.Text, file.DropDownItems[0].Text });
                }
                finally
                {
                    // Restores the UI culture, and clears the default for new threads, so later
                    // tests run unaffected.
                    Thread.CurrentThread.CurrentUICulture = before;
                    CultureInfo.DefaultThreadCurrentUICulture = null;
                }
            }
        }

        [Fact]
        public void SplashShowsStatusAndLicenceAndHidesOnlyAfterItsDisplayTime()
        {
            using (var splash = new SplashScreen.SplashScreen())
            {
                splash.VersionString = "V1.2.3";
                // A display time of 60 s keeps the splash up beyond this test's own Close calls.
                splash.ShowSplash(60000);
                splash.SetStatusText("Loading application settings");
                string[] texts = splash.Controls.OfType<Label>().Select(l => l.Text).ToArray();
                Assert.Contains("Loading application settings", texts);
                Assert.Contains("V1.2.3", texts);
                // The licence line comes from the FreePreview edition that the fixture started.
                Assert.Contains(texts, t => t.StartsWith("License: FreePreview"));

                // Close before the display time has passed leaves the splash visible; CloseForce
                // hides it at once.
                splash.Close();
                Assert.True(splash.Visible);
                splash.CloseForce();
                Assert.False(splash.Visible);

                // A permanent splash ignores Close too.
                splash.ShowSplashPermanent();
                splash.Close();
                Assert.True(splash.Visible);
                // With a display time of 0, the next Close hides it.
                splash.ShowSplash(0, false);
                splash.Close();
                Assert.False(splash.Visible);
            }
        }
    }
}
