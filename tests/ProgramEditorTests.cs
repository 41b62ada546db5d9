/*
 * Opens ProgramEditForm on a model built by TestModel.Build and drives its inner ProgramEdit
 * through private handlers called by reflection (Call, Click), as button clicks, key presses,
 * drags and menu picks would. Modal dialogs that those handlers open are answered by Answer, whose
 * WinForms timer fires inside the dialog's own message loop. Results are read back from the
 * model's program list, from private controls read through Field, and from the program engine's
 * static layers. xUnit builds a new instance, and with it a new model and form, for each test.
 * Dispose clears the engine's preview layer and restores the synchronization context, because the
 * engine's state is static and shared by all tests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using allaNix;
using allaNixForm;
using GroupPrograms;
using HardwareConfigData;
using Layers;
using ModelAssignements;
using Xunit;
using static ProgramEngine.cProgramEngine;

namespace Tests
{
    /// <summary>
    /// The program editor as the main window opens it (ProgramEditForm.SetHCD, Show), on the
    /// fixture model of the engine tests; its buttons, keys and dialogs are driven through its own
    /// handlers.
    /// </summary>
    public class ProgramEditorTests : IDisposable
    {
        /// <summary>
        /// Saved because creating WinForms controls installs their own SynchronizationContext on
        /// this thread; Dispose puts it back.
        /// </summary>
        readonly SynchronizationContext previous = SynchronizationContext.Current;
        /// <summary>
        /// Fixture model: category 1, group 1 holds program TestModel.Pgm, named "Two steps", with
        /// two steps over two devices.
        /// </summary>
        cModelAssignementDefinitions mad = TestModel.Build();
        /// <summary>
        /// The single layer the engine renders into; the preview test reads its DMX output from
        /// layers[0].
        /// </summary>
        Layer[] layers = { new Layer() };
        readonly cHardwareConfigData hcd;
        readonly ProgramEditForm form = new ProgramEditForm();
        readonly ProgramEdit editor;
        /// <summary>
        /// Rename notifications the form passes to its rename callback, each as
        /// "category/group/program: old -&gt; new".
        /// </summary>
        readonly List<string> renamed = new List<string>();
        /// <summary>
        /// What the in-use callback answers; set it to true to make a delete be refused.
        /// </summary>
        bool inUse;

        public ProgramEditorTests()
        {
            // Both are passed by ref, so the engine may replace them; the fields are used
            // afterwards.
            InitializeProgramEngine(ref mad, ref layers);
            hcd = new cHardwareConfigData { ModelAssignementDefinition = mad };
            var line = new cConfigDMXLine { name = "Line 1" };
            // One DMX line with one slave tagged with the model's group slave, so the editor has
            // hardware to show and to output to.
            line.slave.Add(new cConfigDMXSlave { name = "Head 1", tag = mad.Category[1].Group[1].Slave[0] });
            hcd.ConfigDMXLineList.Add(line);
            // ProgramEdit sits in a private field of the form and is read by reflection.
            editor = Field<ProgramEdit>(form, "programEdit1");
            // One DMX output line; the inactive-value test writes into its live buffer.
            form.DMXOut = new DMXOut.cDMXout(1);
            // Wires the callbacks: the rename callback records each change, the in-use check
            // returns the inUse field for any program it is asked about, and the last callback is
            // null.
            form.SetHCD(hcd, (c, g, p, o, n) => renamed.Add(c + "/" + g + "/" + p + ": " + o + " -> " + n), (c, g, p, a) => inUse, null);
            form.Show();
            // Lets the shown form create its handles and finish layout before any handler runs.
            Application.DoEvents();
            // Every test starts with the fixture program selected.
            form.SelectProgram(1, 1, TestModel.Pgm, 0);
        }

        public void Dispose()
        {
            // The preview test starts programs on the preview layer; removing them here leaves
            // none active for the next test.
            RemovePrograms(Layer.ELayers.LAY_PGM_PREVIEW);
            form.Dispose();
            SynchronizationContext.SetSynchronizationContext(previous);
        }

        /// <summary>
        /// Reads an instance field, public or not, by name. A wrong name makes GetField return null
        /// and the call throw NullReferenceException.
        /// </summary>
        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// Invokes a private instance handler of the editor; any exception from it arrives wrapped
        /// in TargetInvocationException.
        /// </summary>
        void Call(string handler, params object[] args) => typeof(ProgramEdit).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, args);

        /// <summary>
        /// Calls an (object, EventArgs) click handler with the editor as sender.
        /// </summary>
        void Click(string handler) => Call(handler, editor, EventArgs.Empty);

        cGroupPrograms.cProgram Program(int pgm) => mad.Category[1].Group[1].ProgramList.PGM[pgm];

        /// <summary>
        /// The program number the editor currently has selected.
        /// </summary>
        int SelectedPgm => Field<int>(editor, "ManualSelectedPgmNo");

        // Runs the handler; the modal dialog it opens gets the text (if any) in its text box and
        // its button is clicked.
        static void Answer(Action handler, string button, string text = null)
        {
            // Set only when a dialog was found, so a handler that opened none fails the final
            // assert.
            bool answered = false;
            // A WinForms timer ticks on this thread's message loop, which the modal dialog keeps
            // running while handler() blocks.
            var timer = new System.Windows.Forms.Timer { Interval = 30 };
            timer.Tick += (s, e) =>
            {
                // The last visible modal form is the dialog just opened; until one appears the
                // tick does nothing and waits for the next.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null)
                    return;
                // Stopped before clicking so a second dialog opened by the same handler isn't
                // answered too.
                timer.Stop();
                answered = true;
                var controls = All(dialog).ToList();
                if (text != null)
                    controls.OfType<TextBox>().First().Text = text;
                // The button is matched by its caption, and First throws if none has it.
                controls.OfType<Button>().First(b => b.Text == button).PerformClick();
            };
            timer.Start();
            try { handler(); }
            finally { timer.Dispose(); }
            Assert.True(answered, "no dialog");
        }

        /// <summary>
        /// Flattens the control tree depth first, each control before its children.
        /// </summary>
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        // Selects a cell of the value grid (row 1 + function, column = device) and presses a key.
        void Key(int function, int device, Keys key)
        {
            var dgv = Field<DataGridView>(editor, "dgvValueView");
            dgv.CurrentCell = dgv.Rows[function + 1].Cells[device];
            // Calls the grid's KeyDown handler directly, which applies the key to the current
            // cell.
            Call("dgvValueView_KeyDown", dgv, new KeyEventArgs(key));
        }

        [Fact]
        public void ProgramCreatedWithTwoStepsAndKeyedValuesIsInTheModelAndPlaysOnThePreviewLayer()
        {
            // A new program is appended, so its number is the count before it was created.
            int pgm = mad.Category[1].Group[1].ProgramList.PGM.Count;
            Answer(() => Click("tsButton_PGMNew_Click"), "OK", "Chase");
            Assert.Equal(pgm, SelectedPgm);
            Assert.Equal("Chase", Program(pgm).Name);

            Key(0, 0, Keys.D1);   // dimmer of device 1: 255
            Key(0, 1, Keys.D5);   // dimmer of device 2: 128
            // Adds step 2 as a copy of step 1: device 2's dimmer is 128 in step 2 without being
            // keyed.
            Click("tsButton_PGMStepNew_Click");
            Key(0, 0, Keys.D2);   // step 2, dimmer of device 1: 64
            Key(1, 1, Keys.D7);   // step 2, color of device 2: 192

            var p = Program(pgm);
            Assert.Equal(2, p.Step.Count);
            Assert.Equal(new byte[] { 255, 128 }, p.Step[0].Device.Select(d => d.Function[0].Value));
            // A keyed value is also marked as activated.
            Assert.True(p.Step[0].Device[0].Function[0].isActivated);
            Assert.Equal(new byte[] { 64, 128 }, p.Step[1].Device.Select(d => d.Function[0].Value));
            Assert.Equal(192, p.Step[1].Device[1].Function[1].Value);

            // Checking the preview box starts the program on the preview layer.
            Field<CheckBox>(editor, "cbButton_PGM_PreviewOutput").Checked = true;
            Assert.True(isActiveProgram(Layer.ELayers.LAY_PGM_PREVIEW, 1, 1, pgm));
            byte[] dmx = new byte[512];
            // Runs the engine for 100 ms and renders the layer, so the step shown in the editor is
            // what plays.
            ProcessActivePrograms(new EnigmaSoundToLight.SoundToLight.cS2LChanels(), TimeSpan.FromMilliseconds(100), out _);
            layers[0].ProccessLayer(ref dmx, 0.1);
            Assert.Equal(new byte[] { 64, 0, 128, 128, 128, 192 }, dmx.Take(6));   // the shown step 2

            // Unchecking the box stops the program again.
            Field<CheckBox>(editor, "cbButton_PGM_PreviewOutput").Checked = false;
            Assert.False(isActiveProgram(Layer.ELayers.LAY_PGM_PREVIEW, 1, 1, pgm));
        }

        [Fact]
        public void RenamedProgramKeepsItsStepsAndTheRenameReachesTheMainWindow()
        {
            // Renames the fixture program through the name dialog.
            Answer(() => Click("tsButton_PGMRename_Click"), "OK", "Renamed");
            var p = Program(TestModel.Pgm);
            Assert.Equal("Renamed", p.Name);
            Assert.Equal(2, p.Step.Count);
            // The second step's data survives the rename.
            Assert.Equal(100, p.Step[1].Device[1].Function[0].Value);
            // The form calls the rename callback exactly once, with the old and the new name.
            Assert.Equal(new[] { "1/1/" + TestModel.Pgm + ": Two steps -> Renamed" }, renamed);
            // The program list shows the new name.
            Assert.Contains("Renamed", Field<ListBox>(editor, "lbPgm").Text);
            Assert.Contains("Renamed", Field<DeskElements.DeskButton>(editor, "deskButton1").ProgramText);   // what a drag puts on a desk button
        }

        [Fact]
        public void ExportedScriptImportsBackEqual()
        {
            // A unique temp directory, so Single finds exactly the one exported file.
            string dir = Path.Combine(Path.GetTempPath(), "editor-test-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            try
            {
                // Exports the selected fixture program as one script file.
                editor.ExportProgramToScript(dir);
                string file = Directory.GetFiles(dir).Single();
                int pgm = mad.Category[1].Group[1].ProgramList.PGM.Count;
                // Importing appends the program and shows a dialog, answered with OK; the new
                // program gets the next number.
                Answer(() => editor.ImportProgramFromScript(new[] { file }), "OK");

                var slave = mad.Category[1].Group[1].GetGroupSlave();
                Assert.Equal(pgm, SelectedPgm);
                // Both programs are exported with the same program number, so only their contents
                // can differ.
                Assert.Equal(Program(TestModel.Pgm).ExportToString(slave, TestModel.Pgm), Program(pgm).ExportToString(slave, TestModel.Pgm));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void DuplicatedProgramIsACopyAndADeleteAskedForRemovesItUnlessItIsInUse()
        {
            // The copy is appended at the end of the program list.
            int copy = mad.Category[1].Group[1].ProgramList.PGM.Count;
            Answer(() => Click("tsButton_PGMDuplicate_Click"), "OK", "Copy");
            var slave = mad.Category[1].Group[1].GetGroupSlave();
            Assert.Equal(copy, SelectedPgm);
            Assert.Equal("Copy", Program(copy).Name);
            // The copy's script equals the original's with only the name swapped.
            Assert.Equal(Program(TestModel.Pgm).ExportToString(slave, 0).Replace("Two steps", "Copy"), Program(copy).ExportToString(slave, 0));

            inUse = true;   // e.g. on a desk button: the main window refuses
            // The confirmation is answered Yes, but the in-use callback refuses, so the count
            // still includes the copy.
            Answer(() => Click("tsButton_PGMDelete_Click"), "Yes");
            Assert.Equal(copy + 1, mad.Category[1].Group[1].ProgramList.PGM.Count);
            inUse = false;
            Answer(() => Click("tsButton_PGMDelete_Click"), "Yes");
            Assert.Equal(copy, mad.Category[1].Group[1].ProgramList.PGM.Count);
            // After deleting the last program, the selection moves to the one before it.
            Assert.Equal(copy - 1, SelectedPgm);
        }

        [Fact]
        public void DeletedStepIsGone()
        {
            // Selects step 1 for deletion.
            Field<ListBox>(editor, "lbStep").SelectedIndex = 0;
            Answer(() => Click("tsButton_PGMStepDelete_Click"), "Yes");
            var p = Program(TestModel.Pgm);
            Assert.Single(p.Step);
            Assert.Equal(100, p.Step[0].Device[0].Function[0].Value);   // the former step 2
            // The step list shrinks along with the model.
            Assert.Equal(1, Field<ListBox>(editor, "lbStep").Items.Count);
        }
        [Fact]
        public void StepsMoveDragCopyByShiftAndClear()
        {
            var lbStep = Field<ListBox>(editor, "lbStep");
            lbStep.SelectedIndex = 0;
            // Moving step 1 down swaps it with step 2; the fixture's device 1 dimmer values were
            // 200 and then 100.
            Call("TsButton_PGMStepDown_Click", Field<ToolStripButton>(editor, "tsButton_PGMStepDown"), EventArgs.Empty);
            var p = Program(TestModel.Pgm);
            Assert.Equal(new byte[] { 100, 200 }, p.Step.Select(st => st.Device[0].Function[0].Value));

            // Step 2 (now 200) dragged with Shift onto step 1: a copy is inserted there; Ctrl moves.
            var data = new DataObject(new iuValueTextPair.ValueTextPair(1, "STEP 2"));
            // The drop point lies a few pixels into item 0, in screen coordinates as drag events
            // carry them.
            var at = lbStep.PointToScreen(new System.Drawing.Point(5, lbStep.GetItemRectangle(0).Top + 2));
            // Key state 4 is Shift, which asks for a copy; the 8 below is Ctrl, which asks for a
            // move. The data names step index 1.
            var over = new DragEventArgs(data, 4, at.X, at.Y, DragDropEffects.All, DragDropEffects.None);
            Call("LbStep_DragOver", lbStep, over);
            Assert.Equal(DragDropEffects.Copy, over.Effect);
            Call("LbStep_DragOver", lbStep, over = new DragEventArgs(data, 8, at.X, at.Y, DragDropEffects.All, DragDropEffects.None));
            Assert.Equal(DragDropEffects.Move, over.Effect);
            // Dropping with Shift inserts a copy of step 2 before step 1.
            Call("LbStep_DragDrop", lbStep, new DragEventArgs(data, 4, at.X, at.Y, DragDropEffects.All, DragDropEffects.Copy));
            Assert.Equal(new byte[] { 200, 100, 200 }, p.Step.Select(st => st.Device[0].Function[0].Value));
            // The inserted step is a new object, not the same step listed twice.
            Assert.NotSame(p.Step[0], p.Step[2]);
            // Five pixels below the last item no item is under the drop, so the step count stays
            // at 3.
            var below = lbStep.PointToScreen(new System.Drawing.Point(5, lbStep.GetItemRectangle(lbStep.Items.Count - 1).Bottom + 5));
            Call("LbStep_DragDrop", lbStep, new DragEventArgs(data, 4, below.X, below.Y, DragDropEffects.All, DragDropEffects.Copy));
            Assert.Equal(3, p.Step.Count);

            // Clearing the selected step, now step 1, deactivates all its values while the other
            // steps keep theirs.
            Answer(() => Click("tsButton_PGMStepClear_Click"), "Yes");
            Assert.All(p.Step[0].Device.SelectMany(d => d.Function), v => Assert.False(v.isActivated));
            Assert.Equal(200, p.Step[2].Device[0].Function[0].Value);
        }

        // A click on a menu item (Mono's PerformClick raises no ItemClicked).
        void Pick(ContextMenuStrip menu, Func<ToolStripItem, bool> item) => Call("cmsValue_ItemClicked", menu, new ToolStripItemClickedEventArgs(menu.Items.Cast<ToolStripItem>().First(item)));

        [Fact]
        public void ContextMenuSetsValuesAndCrossFadeFlags()
        {
            var dgv = Field<DataGridView>(editor, "dgvValueView");
            dgv.CurrentCell = dgv.Rows[2].Cells[1];   // color of device 2
            // Builds the cell's menu for row 2, column 1 and attaches it to the row, where the
            // next line reads it.
            Call("ShowCellContextMenu", 2, 1, false);
            var menu = dgv.Rows[2].ContextMenuStrip;
            // Menu items carry their value in Tag; the item tagged 255 sets that value.
            Pick(menu, i => i.Tag is int v && v == 255);
            var value = Program(TestModel.Pgm).Step[0].Device[1].Function[1];
            Assert.Equal(255, value.Value);
            Assert.True(value.isActivated);
            Assert.False(value.CanXFade);   // the color's default: no cross-fade

            Call("ShowCellContextMenu", 2, 1, false);
            Pick(menu, i => i.Text == "Enable X-Fade");
            Assert.True(Program(TestModel.Pgm).Step[0].Device[1].Function[1].CanXFade);
            // The grid's X key toggles CanXFade of the current cell.
            Call("dgvValueView_KeyDown", dgv, new KeyEventArgs(Keys.X));   // X toggles it back
            Assert.False(Program(TestModel.Pgm).Step[0].Device[1].Function[1].CanXFade);
            // Closes the menu that ShowCellContextMenu opened.
            menu.Close();
        }

        [Fact]
        public void InactiveCellsMirrorTheLiveDmxOutput()
        {
            // The output's private dmxOut array; the data field of its first line is the live
            // buffer.
            var line = Field<Array>(form.DMXOut, "dmxOut").GetValue(0);
            var live = (byte[])line.GetType().GetField("data").GetValue(line);
            live[2] = 77;   // pan of device 1 (address 3), inactive in step 1
            live[0] = 9;    // dimmer of device 1: programmed, stays
            // Both switches must be on for the timer tick to copy live values into the grid.
            form.EnableReadActualValuesToDGV = true;
            Field<CheckBox>(editor, "cb_ShowInactiveValues").Checked = true;
            // Runs one tick directly instead of waiting on the timer.
            Call("timerActualDMXValuesToDGV_Tick", editor, EventArgs.Empty);

            var dgv = Field<DataGridView>(editor, "dgvValueView");
            // Row 3 is function 2, pan, of device 1; the cell's Tag holds its value.
            var pan = (cGroupPrograms.cDefinedByteValue)dgv.Rows[3].Cells[0].Tag;
            Assert.Equal(77, pan.Value);
            // The value is shown from the live output but stays inactive, so the program itself is
            // unchanged.
            Assert.False(pan.isActivated);
            // The programmed dimmer keeps its 200 despite the live 9.
            Assert.Equal(200, ((cGroupPrograms.cDefinedByteValue)dgv.Rows[1].Cells[0].Tag).Value);
        }

        [Fact]
        public void JoystickButtonsSetTheSelectedValue()
        {
            var pad = new SharpDX.DirectInput.DeviceInstance();
            // Registers a pad in DirectInput.Attached so that Connect finds it; the lock guards
            // the list, which the poll thread also uses.
            lock (SharpDX.DirectInput.DirectInput.Attached) SharpDX.DirectInput.DirectInput.Attached.Add(pad);
            try
            {
                // Binds the editor's private JoystickUpdateCallback as the delegate the joystick
                // reports to.
                var callback = (JoystickDevice.JoystickDevice.JoystickUpdateCallback)Delegate.CreateDelegate(typeof(JoystickDevice.JoystickDevice.JoystickUpdateCallback), editor, "JoystickUpdateCallback");
                // Connect returns 0 when a device was connected.
                Assert.Equal(0, JoystickDevice.JoystickDevice.Connect(callback));
                var dgv = Field<DataGridView>(editor, "dgvValueView");
                // The selected cell, the dimmer of device 1 in step 1, is what the button sets.
                dgv.CurrentCell = dgv.Rows[1].Cells[0];
                // Pressing button 0 (value 128) is expected to set that value to 255.
                SharpDX.DirectInput.Joystick.Send(pad.InstanceGuid, new SharpDX.DirectInput.JoystickUpdate { Offset = SharpDX.DirectInput.JoystickOffset.Buttons0, Value = 128 });
                var value = Program(TestModel.Pgm).Step[0].Device[0];
                var clock = Stopwatch.StartNew();
                // The update comes in from the poll thread, so the loop pumps messages for up to
                // five seconds until the value shows.
                while (value.Function[0].Value != 255 && clock.ElapsedMilliseconds < 5000)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                Assert.Equal(255, value.Function[0].Value);
            }
            finally
            {
                lock (SharpDX.DirectInput.DirectInput.Attached) SharpDX.DirectInput.DirectInput.Attached.Remove(pad);   // its poll thread ends
            }
        }
    }
}
