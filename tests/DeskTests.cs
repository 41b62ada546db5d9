/*
 * Integration tests that drive the desk control, its dialogs and the fader panel the way a user
 * would, then check the result on the program engine. The engine's members are imported
 * statically, so all tests share them. Each test gets a fresh instance: its constructor builds the
 * model, starts the engine and opens the desk on a shown form, and Dispose drains the engine's
 * event queue before unhooking and disposing. Input is simulated by calling the controls'
 * protected handlers and WndProc through reflection. Results are awaited with Run, which pumps
 * Windows messages until a condition holds or a timeout passes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DeskElements;
using eucDesk;
using HardwareConfigData;
using Layers;
using ModelAssignements;
using ProgramButtonSaveData;
using Triggers;
using Xunit;
using EnigmaGUI;
using static ProgramEngine.cProgramEngine;

namespace Tests
{
    /// <summary>
    /// The desk as the main window wires it: its start/stop delegates run the engine's AddProgram
    /// and RemoveExactSingleProgram, the engine's change events come back to the desk. The model
    /// is the engine tests' (category 1, group 1, program 21).
    /// </summary>
    public class DeskTests : IDisposable
    {
        /// <summary>
        /// A fresh model for each test; InitializeProgramEngine takes it and the layer array by
        /// ref.
        /// </summary>
        cModelAssignementDefinitions mad = TestModel.Build();
        Layer[] layers = { new Layer() };
        readonly Form form = new Form { ClientSize = new Size(900, 700) };
        readonly Desk desk = new Desk { Dock = DockStyle.Fill };

        public DeskTests()
        {
            UserPermissions.Permissions.SetUser(UserPermissions.EnigmaUsers.Administrator);
            InitializeProgramEngine(ref mad, ref layers);
            // Once the engine holds the model, its initial channel values are written into the
            // single layer.
            mad.WriteAllInitialValuesToDMXLayer(layers);
            // With the master at 100 %, the output checked in the fader test is scaled only by the
            // group dimming.
            SetMasterDimmerProz(100);
            // Turns a button's numbers into its texts: category, group and program from the model,
            // the layer from its enum name, the trigger from its short name.
            desk.GetText = (int c, int g, int p, int l, int t, out string ct, out string gt, out string pt, out string lt, out string tt) =>
            {
                ct = mad.GetCategoryText(c); gt = mad.GetGroupText(c, g); pt = mad.GetProgramText(c, g, p);
                lt = ((Layer.ELayers)l).ToString(); tt = Trigger.GetShortNameFromTrigger((Trigger.TriggerMode)t);
            };
            desk.isExistingProgram = (c, g, p) => mad.IsExistingProgram(c, g, p, out _);
            desk.delegateStartProgram = (src, c, g, p, l, t, st, ft, dl, imd, iso, rep, kill) =>
                AddProgram((Layer.ELayers)l, c, g, p, (Trigger.TriggerMode)t, st, ft, dl, imd, iso, rep, kill, src);
            desk.delegateStopProgram = (src, c, g, p, l, t, st, ft, dl, imd, iso, rep) =>
                RemoveExactSingleProgram((Layer.ELayers)l, c, g, p, (Trigger.TriggerMode)t, st, ft, dl, imd, iso, rep, src, true, true);
            // These are static engine events, so Dispose unhooks them; otherwise a later test's
            // engine changes would reach this disposed desk.
            OnProgramAdd += desk.ActiveProgramAdded;
            OnProgramRemove += desk.ActiveProgramRemoved;
            OnProgramChange += desk.ActiveProgramChanged;
            form.Controls.Add(desk);
            // A 4x4 grid gives 16 buttons per page, indices 0 to 15.
            desk.DeskLayout = Desk.eDeskLayout.GRID_4x4;
            form.Show();
            // The first page; pages added by tests take index 1 and up.
            desk.DeskAdd(new DeskInfo { Name = "Test", FeedbackColor = Color.White });
            // The condition never holds, so this just pumps messages for 100 ms to let the form
            // lay itself out.
            Run(() => false, 100);
        }

        public void Dispose()
        {
            // Draining first lets pending engine events reach the desk while it still exists.
            Drain();
            OnProgramAdd -= desk.ActiveProgramAdded;
            OnProgramRemove -= desk.ActiveProgramRemoved;
            OnProgramChange -= desk.ActiveProgramChanged;
            form.Dispose();
        }

        // The engine hands its events to the desk and the dialogs on this thread: they run out
        // before a form leaves, so the engine's event thread is not left waiting on it.
        static void Drain() =>
            Run(() => !ProgramEngine.ProgramChangeQueue.isDataAvailable && (ProgramEngine.ProgramChangeQueue.ThreadIsInSleep
                || (ProgramEngine.ProgramChangeQueue.PollingThread.ThreadState & System.Threading.ThreadState.Unstarted) != 0));

        // Pumps the form's messages until done() holds or ms have passed.
        static bool Run(Func<bool> done, int ms = 3000)
        {
            var clock = Stopwatch.StartNew();
            // The condition is checked before each pump, so one that already holds returns at
            // once; each pass sleeps 10 ms.
            while (!done() && clock.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Returns the condition's final state, false on a timeout, so callers can assert on
            // the result.
            return done();
        }

        /// <summary>
        /// Each button built here points at the test program on the normal layer, with the preset
        /// step trigger at full dimming; only the mode differs.
        /// </summary>
        static ProgramButtonSaveData.ProgramButtonSaveData Button(DeskButtonMode mode) => new ProgramButtonSaveData.ProgramButtonSaveData
        {
            CategoryNo = 1, GroupNo = 1, PgmNo = TestModel.Pgm, LayerNo = (int)Layer.ELayers.LAY_PGM_NORMAL,
            TriggerNo = (int)Trigger.TriggerMode.TRIG_STEP_PRESET_PSE, DimmingLevel = 1.0, Mode = mode,
            KillOtherProgramsMode = EKillOtherPrograms.KILL_LAYER, FeedbackColor = Color.Red
        };

        /// <summary>
        /// Only a visible button with that index counts, so it is the one on the page now shown.
        /// </summary>
        DeskButton ButtonOnDesk(int index) =>
            Controls(desk).OfType<DeskButton>().First(b => b.ButtonIndex == index && b.Visible);

        /// <summary>
        /// Lists all descendants depth-first, each control before its children.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> Controls(Control c) =>
            c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));

        // The mouse on a desk button: left button down, then up.
        static void Mouse(DeskButton b, string what)
        {
            // OnMouseDown and OnMouseUp are protected virtual methods on Control; invoking them
            // through reflection still reaches DeskButton's overrides, here with a left click at
            // (10, 10).
            typeof(Control).GetMethod("On" + what, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(b, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
        }

        /// <summary>
        /// True while the test program is active on the normal layer, where the desk's start
        /// delegate puts it.
        /// </summary>
        static bool Running() => isActiveProgram(Layer.ELayers.LAY_PGM_NORMAL, 1, 1, TestModel.Pgm);

        [Fact]
        public void ToggleButtonStartsItsProgramOnTheEngineAndThePressAfterStopsIt()
        {
            desk.AssignButtonProgram(0, 0, Button(DeskButtonMode.Toggle));
            var b = ButtonOnDesk(0);
            Mouse(b, "MouseDown"); Mouse(b, "MouseUp");
            // The start goes through the engine, and the engine's add event checks the button, so
            // both are awaited.
            Assert.True(Run(() => Running() && b.Checked));
            Mouse(b, "MouseDown"); Mouse(b, "MouseUp");
            // The second press stops the program, and the remove event unchecks the button.
            Assert.True(Run(() => !Running() && !b.Checked));
        }

        [Fact]
        public void MomentaryButtonRunsItsProgramWhileHeldAndStopsOnRelease()
        {
            desk.AssignButtonProgram(0, 1, Button(DeskButtonMode.Temporary));
            var b = ButtonOnDesk(1);
            Mouse(b, "MouseDown");
            // A temporary button starts on the press alone, before any release.
            Assert.True(Run(Running));
            Mouse(b, "MouseUp");
            Assert.True(Run(() => !Running() && !b.Checked));
        }

        [Fact]
        public void ProgramStartedElsewhereChecksTheButtonAndItsStopUnchecksIt()
        {
            desk.AssignButtonProgram(0, 2, Button(DeskButtonMode.Toggle));
            var b = ButtonOnDesk(2);
            var pbsd = Button(DeskButtonMode.Toggle);
            // The engine is called directly, but with a source naming desk 0, button 2, toggle
            // mode, so the desk matches the add event to that button.
            var source = new ActivePgmSource(ActivePgmSource.SourceType.Desk, 0, 2, (int)DeskButtonMode.Toggle);
            AddProgram(Layer.ELayers.LAY_PGM_NORMAL, 1, 1, TestModel.Pgm, Trigger.TriggerMode.TRIG_STEP_PRESET_PSE, 0, 0, 1.0, false, false, 0, EKillOtherPrograms.KILL_LAYER, source);
            Assert.True(Run(() => b.Checked));
            // Passing the same source on removal lets the desk uncheck that button.
            RemoveExactSingleProgram(Layer.ELayers.LAY_PGM_NORMAL, 1, 1, TestModel.Pgm, Trigger.TriggerMode.TRIG_STEP_PRESET_PSE, 0, 0, 1.0, false, false, 0, source, true, true);
            Assert.True(Run(() => !b.Checked));
        }
        /// <summary>
        /// Searches all descendants and takes the first control with that name; a missing name
        /// throws.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true)[0];

        // A dialog as its owner shows it, but not modal: shown, its messages run, then the
        // controls are checked for a place and a size inside it.
        static void Open(Form dialog)
        {
            // Shown without a modal loop, so the test keeps control; the 200 ms pump lets layout
            // finish.
            dialog.Show();
            Run(() => false, 200);
            // Checks only controls placed directly on a form or group box, and only against the
            // right and bottom edges of the parent's client area.
            foreach (Control c in Controls(dialog).Where(c => c.Visible && (c.Parent is Form || c.Parent is GroupBox)))
            {
                Assert.True(c.Width > 0 && c.Height > 0, c.Name + " has no size");
                Assert.True(c.Right <= c.Parent.ClientSize.Width && c.Bottom <= c.Parent.ClientSize.Height, c.Name + " lies outside " + c.Parent.Name);
            }
        }

        [Fact]
        public void FaderSetsItsGroupsDimmingAndTheEngineOutputFollows()
        {
            var hcd = new cHardwareConfigData { ModelAssignementDefinition = mad };
            // One group dimmer fader for category 1, group 1, starting at 100.
            hcd.FaderSaveData.FaderInfoList.Add(new FaderInfo { FaderNo = 0, FaderMode = FaderInfo.EFaderMode.GroupDimmer, CategoryNo = 1, GroupNo = 1, StartupValue = 100 });
            using (var panel = new eucFaderPanel.FaderPanel())
            {
                // the main window's handler: a group dimmer fader sets its group's dimming
                panel.FaderValueChanged += (s, e) => mad.Category[e.Fi.CategoryNo].Group[e.Fi.GroupNo].SetDimmerLevelProz(e.Fi.Value);
                // Setting the config builds the faders from its fader list.
                panel.HardwareConfigData = hcd;
                panel.Show(form);
                Open(panel);
                AddProgram(Layer.ELayers.LAY_PGM_NORMAL, 1, 1, TestModel.Pgm, Trigger.TriggerMode.TRIG_STEP_PRESET_PSE, 0, 0, 1.0, false, false, 0, EKillOtherPrograms.KILL_LAYER, new ActivePgmSource(ActivePgmSource.SourceType.System, 0, 0, 0));
                var fader = Controls(panel).OfType<eucFader_V.Fader_V>().Single();
                // A group dimmer fader shows its category and group texts on two lines.
                Assert.Equal("Wash" + Environment.NewLine + "Front", fader.Text);
                byte[] dmx = new byte[512];
                // One 100 ms engine step, then the layer renders into a 512-channel buffer.
                ProcessActivePrograms(new EnigmaSoundToLight.SoundToLight.cS2LChanels(), TimeSpan.FromMilliseconds(100), out _);
                layers[0].ProccessLayer(ref dmx, 0.1);
                Assert.Equal(200, dmx[0]);
                // Moving the fader stores 50 in its FaderInfo and fires FaderValueChanged, whose
                // handler sets the group to 50 %.
                fader.Value = 50;
                Assert.Equal(50, hcd.FaderSaveData.FaderInfoList[0].Value);
                ProcessActivePrograms(new EnigmaSoundToLight.SoundToLight.cS2LChanels(), TimeSpan.FromMilliseconds(100), out _);
                layers[0].ProccessLayer(ref dmx, 0.1);
                // Traced: channel 0 was 200 at 100 % and becomes 100 at 50 %.
                Assert.Equal(100, dmx[0]);
                Assert.Equal(10, dmx[1]);
                // The group goes back to full dimming before the panel is disposed.
                mad.Category[1].Group[1].SetDimmerLevelProz(100);
            }
        }

        [Fact]
        public void FaderPanelSettingsAddsAFaderForAGroup()
        {
            var hcd = new cHardwareConfigData { ModelAssignementDefinition = mad };
            using (var dialog = new FaderPanelSettings(hcd))
            {
                Open(dialog);
                // Adds a new fader entry, which the controls below then edit.
                Find<Button>(dialog, "btnAdd").PerformClick();
                Find<ComboBox>(dialog, "cbFaderMode").SelectedValue = FaderInfo.EFaderMode.GroupSpeed;
                // Index 0 in each list is its first entry: category 1, then group 1.
                Find<ListBox>(dialog, "lbCategory").SelectedIndex = 0; // "1: Wash"
                Find<ListBox>(dialog, "lbGroup").SelectedIndex = 0; // "1: Front"
                Find<Button>(dialog, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                var fi = dialog.GetData().FaderInfoList.Single();
                // The start value was never set, so 50 is what a new fader gets.
                Assert.Equal((FaderInfo.EFaderMode.GroupSpeed, 1, 1, 50), (fi.FaderMode, fi.CategoryNo, fi.GroupNo, fi.StartupValue));
            }
        }

        [Fact]
        public void DeskSettingsReturnsTheEditedNameAndVirtualLightJockey()
        {
            var di = new DeskInfo { Name = "Old" };
            using (var dialog = new DeskSettings(di))
            {
                Open(dialog);
                Find<TextBox>(dialog, "tbName").Text = "Show";
                Find<CheckBox>(dialog, "cbVLJDesk").Checked = true;
                Find<NumericUpDown>(dialog, "nudVLJSelectCount").Value = 2;
                Find<Button>(dialog, "btnOK").PerformClick();
                // OK writes the edits back into the DeskInfo that was passed in.
                Assert.Equal(("Show", true, 2), (di.Name, di.isVLJDesk, di.VLJSelectCount));
            }
        }

        [Fact]
        public void DeskButtonSettingsPreviewsOnThePreviewLayerAndReturnsTheEdits()
        {
            desk.AssignButtonProgram(0, 3, Button(DeskButtonMode.Toggle));
            // The dialog gets its own ProgramButtonSaveData, built apart from the one assigned to
            // button 3, together with the desk's text delegate and that button.
            using (var dialog = new DeskButtonSettings(Button(DeskButtonMode.Toggle), desk.GetText, ButtonOnDesk(3)))
            {
                Open(dialog);
                var preview = Find<DeskButton>(dialog, "deskButton1");
                Mouse(preview, "MouseDown"); Mouse(preview, "MouseUp");
                // The dialog's preview button starts the program on the preview layer, and the
                // normal layer stays empty.
                Assert.True(Run(() => isActiveProgram(Layer.ELayers.LAY_PGM_PREVIEW, 1, 1, TestModel.Pgm)));
                Assert.False(Running());
                // Pending engine events run through before the edits and again before OK.
                Drain();
                Find<CheckBox>(dialog, "chkBoxToggle").Checked = false;
                Find<NumericUpDown>(dialog, "nudDimmingLevel").Value = 40;
                Find<ComboBox>(dialog, "cbLayer").SelectedIndex = 0;
                Drain();
                Find<Button>(dialog, "btnOK").PerformClick();
                Assert.True(dialog.DataChanged);
                var pbsd = dialog.GetData();
                // Traced: unchecking Toggle gives Temporary, 40 gives 0.4, and layer entry 0 is
                // the top layer.
                Assert.Equal((DeskButtonMode.Temporary, 0.4, (int)Layer.ELayers.LAY_PGM_TOP, TestModel.Pgm), (pbsd.Mode, pbsd.DimmingLevel, pbsd.LayerNo, pbsd.PgmNo));
                // The preview program is gone at once; no message pumping is needed before the
                // check.
                dialog.killPreviewProgram();
                Assert.False(isActiveProgram(Layer.ELayers.LAY_PGM_PREVIEW, 1, 1, TestModel.Pgm));
            }
        }

        // The button's context menu (the one its right click shows): shown, the item clicked
        // if it is enabled; returns whether it was.
        bool Menu(int button, string text)
        {
            var b = ButtonOnDesk(button);
            // Builds the same menu a right click shows, through the desk's non-public method, and
            // disposes it at the end.
            using (var cms = (ContextMenuStrip)typeof(Desk).GetMethod("generateButtonContextMenuStrip", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(desk, new object[] { b }))
            {
                cms.Show(b, 5, 5);
                // Items are found by their German texts for copy, paste, cut and delete.
                var item = cms.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
                if (item.Enabled)
                    item.PerformClick();
                cms.Close();
                // A disabled item is not clicked, so false means the action was not offered.
                return item.Enabled;
            }
        }

        // A right-click's context menu request as the window system sends it, with the pointer
        // there: a control without a menu of its own hands it on to its parent.
        static void ContextMenuRequest(Control c, Point p)
        {
            // The pointer moves first, so the cursor and the request agree.
            Cursor.Position = c.PointToScreen(p);
            // wParam is the window handle; lParam packs the screen position with Y in the high
            // word and X in the low word.
            var m = Message.Create(c.Handle, 0x7B /* WM_CONTEXTMENU */, c.Handle, (IntPtr)((Cursor.Position.Y << 16) | Cursor.Position.X));
            // WndProc is called directly, not posted, so the handling runs before this returns.
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { m });
        }

        [Fact]
        public void LayoutMenuOpensOnTheFreeDeskButNotOnAButton()
        {
            var b = ButtonOnDesk(0);
            // The layout menu belongs to the button's parent, the desk surface.
            ContextMenuStrip layouts = b.Parent.ContextMenuStrip;
            ContextMenuRequest(b, new Point(10, 10));
            // For a request on the button itself, the menu must stay hidden for a full second.
            Assert.False(Run(() => layouts.Visible, 1000));
            ContextMenuRequest(b.Parent, new Point(b.Right + 1, b.Top + b.Height / 2)); // between two buttons
            Assert.True(Run(() => layouts.Visible));
            layouts.Close();
        }

        [Fact]
        public void CutCopyPasteAndDeleteMoveTheProgramBetweenButtons()
        {
            desk.AssignButtonProgram(0, 0, Button(DeskButtonMode.Toggle));
            Assert.True(Menu(0, "Kopieren"));
            Assert.True(Menu(5, "Einfügen"));
            Assert.Equal(TestModel.Pgm, Desk.GetButtonSaveData(5).PgmNo);
            // Cut empties button 0, so Delete on it is then no longer offered.
            Assert.True(Menu(0, "Ausschneiden"));
            Assert.False(Menu(0, "Löschen"));
            Assert.True(Menu(6, "Einfügen"));
            Assert.Equal(TestModel.Pgm, Desk.GetButtonSaveData(6).PgmNo);
            Assert.True(Menu(5, "Löschen"));
            // Button 5 was deleted, so the program remains only on button 6.
            Assert.Equal(new[] { 6 }, desk.GetProgramAssignements(1, 1, TestModel.Pgm));

            // The last empty button gets a programming of its own; a button deleted after is empty.
            for (int i = 0; i < 15; i++)
                desk.AssignButtonProgram(0, i, Button(DeskButtonMode.Toggle));
            // All 16 buttons are now programmed, the last one as temporary.
            desk.AssignButtonProgram(0, 15, Button(DeskButtonMode.Temporary));
            Assert.True(Menu(3, "Löschen"));
            // Button 3 is empty after the delete, so a second delete is disabled, and button 15
            // keeps its own mode.
            Assert.False(Menu(3, "Löschen"));
            Assert.Equal(DeskButtonMode.Temporary, Desk.GetButtonSaveData(15).Mode);
        }

        [Fact]
        public void ProgramDraggedOntoAnEmptyButtonProgramsIt()
        {
            var b = ButtonOnDesk(4);
            var data = new DeskButton.DeskButtonDragDropData { ButtonIsProgrammed = true, Pbsd = Button(DeskButtonMode.Toggle) }; // as the program editor drags it
            // The drag offers Link or Copy, with no keys held and the pointer at (10, 10).
            var args = new DragEventArgs(new DataObject(data), 0, 10, 10, DragDropEffects.Link | DragDropEffects.Copy, DragDropEffects.None);
            typeof(Control).GetMethod("OnDragOver", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(b, new object[] { args });
            // A programmed drag over an empty button gets Link.
            Assert.Equal(DragDropEffects.Link, args.Effect);
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(b, new object[] { args });
            Assert.Equal(new[] { 4 }, desk.GetProgramAssignements(1, 1, TestModel.Pgm));
            // Looked up again by index after the drop; pressing it shows the new assignment starts
            // the program.
            var programmed = ButtonOnDesk(4);
            Mouse(programmed, "MouseDown"); Mouse(programmed, "MouseUp");
            Assert.True(Run(Running));
        }

        /// <summary>
        /// A MIDI event with the given function, index and value.
        /// </summary>
        static MidiIO.MidiKeyInputInfo Key(MidiIO.EMidiFunctionType type, uint index, byte value) =>
            new MidiIO.MidiKeyInputInfo { MidiFuntionType = type, MidiFunctionIndex = index, Value = value };

        /// <summary>
        /// Always function index 0, fed to the desk with Midi as the device.
        /// </summary>
        void Midi(MidiIO.EMidiFunctionType type, byte value) => desk.ProcessMidiInput(Key(type, 0, value), DeskButton.DeskButtonLastCheckDevice.Midi);

        [Fact]
        public void MidiKeysPressButtonsOfTheShownPageExceptOnALockedDesk()
        {
            desk.DeskAdd(new DeskInfo { Name = "Page 2", FeedbackColor = Color.White });
            desk.AssignButtonProgram(1, 0, Button(DeskButtonMode.Temporary));
            // Go-to-desk with index 0 shows the first page.
            Midi(MidiIO.EMidiFunctionType.GO_TO_DESK, 127);
            Assert.Equal(0, desk.ActualDeskIndex);
            // Value 127 presses button 0 of the shown page and 0 releases it; page 0 has nothing
            // programmed.
            Midi(MidiIO.EMidiFunctionType.MIDI_ON_OFF, 127);
            Assert.False(Run(Running, 300)); // no program on page 1
            Midi(MidiIO.EMidiFunctionType.MIDI_ON_OFF, 0);
            Midi(MidiIO.EMidiFunctionType.GO_TO_NEXT_DESK, 127);
            Assert.Equal(1, desk.ActualDeskIndex);
            // A locked desk ignores the key, even on the page holding the program.
            desk.DeskLocked = true;
            Midi(MidiIO.EMidiFunctionType.MIDI_ON_OFF, 127);
            Assert.False(Run(Running, 300));
            Midi(MidiIO.EMidiFunctionType.MIDI_ON_OFF, 0);
            desk.DeskLocked = false;
            Midi(MidiIO.EMidiFunctionType.MIDI_ON_OFF, 127);
            Assert.True(Run(Running));
            Midi(MidiIO.EMidiFunctionType.MIDI_ON_OFF, 0);
            // The button is temporary, so the release stops the program.
            Assert.True(Run(() => !Running()));
        }

        [Fact]
        public void AutostartDeskStartsItsProgramsAndALayoutChangeKeepsThem()
        {
            // This name marks page 0 as an autostart page.
            desk.DeskRename(0, "[autostart]");
            desk.AssignButtonProgram(0, 2, Button(DeskButtonMode.Toggle));
            desk.DeskLayout = Desk.eDeskLayout.GRID_8x8;
            // 8x8 gives 64 buttons per page, and button 2 keeps its program across the change.
            Assert.Equal(64, desk.deskButtonCount);
            Assert.Equal(new[] { 2 }, desk.GetProgramAssignements(1, 1, TestModel.Pgm));
            desk.StartAutoStartPrograms();
            Assert.True(Run(Running));
        }

        [Fact]
        public void VirtualLightJockeyStepsThroughTheDesksProgramsInItsSelectMode()
        {
            // Page 1 steps forward one program at a time.
            desk.DeskAdd(new DeskInfo { Name = "VLJ", isVLJDesk = true, VLJSelectMode = DeskInfo.E_VLJSelectMode.SM_Forward, VLJSelectCount = 1 });
            for (int i = 0; i < 3; i++)
            {
                var pbsd = Button(DeskButtonMode.Toggle);
                pbsd.PgmNo = 19 + i; // 19 and 20 are built in, 21 the test program
                desk.AssignButtonProgram(1, i, pbsd);
            }
            var vlj = desk.GetVirtualLJDesks().Single();
            desk.VirtualLJInit();
            // Three programs forward, then the fourth step wraps back to 19; each time exactly one
            // button is checked.
            foreach (int pgm in new[] { 19, 20, 21, 19 })
            {
                Drain(); // a step per beat: the last step's engine events are through
                desk.VirtualLJStartNextProgram(vlj);
                Assert.True(Run(() => isActiveProgram(Layer.ELayers.LAY_PGM_NORMAL, 1, 1, pgm) && desk.GetCheckedButtons().Count == 1), "program " + pgm);
            }

            // a VLJ desk without programmed buttons steps through nothing
            desk.DeskAdd(new DeskInfo { Name = "Empty", isVLJDesk = true, VLJSelectMode = DeskInfo.E_VLJSelectMode.SM_Backward, VLJSelectCount = 1 });
            // Re-initialised so the new empty page is included.
            desk.VirtualLJInit();
            desk.VirtualLJStartNextProgram(desk.GetVirtualLJDesks().Last());
            // The step changes nothing: the one checked button left from the loop stays checked.
            Assert.Single(desk.GetCheckedButtons());
        }

        [Fact]
        public void EffectPreviewDrawsTheEffectsFigureAndRunsItsSpotRound()
        {
            using (var f = new Form { ClientSize = new Size(200, 200) })
            {
                var preview = new eucEffectPreview.eucEffectPreview { Dock = DockStyle.Fill };
                f.Controls.Add(preview);
                f.Show();
                Run(() => false, 100);
                // Before any effect is set, the no-data label shows.
                Assert.True(Find<Label>(preview, "lblNoData").Visible);
                preview.EffectValues = EffectData.EffectList.Effects[0]; // the circle
                var frame = Find<Label>(preview, "lblFrame");
                // The label reads like "Angle: 10°"; Substring(7) skips "Angle: " and the degree
                // sign is trimmed, so an angle of at least 10 shows the animation has moved.
                Assert.True(Run(() => frame.Text.StartsWith("Angle: ") && int.Parse(frame.Text.Substring(7).TrimEnd('°')) >= 10), frame.Text);
                Assert.False(Find<Label>(preview, "lblNoData").Visible);
                using (var screen = new Bitmap(200, 200))
                {
                    // The preview draws on screen, so its pixels are copied from the screen at the
                    // control's position.
                    using (var g = Graphics.FromImage(screen))
                        g.CopyFromScreen(preview.PointToScreen(Point.Empty), Point.Empty, screen.Size);
                    // the circle's leftmost point in the figure's grey, the middle black
                    Assert.Equal(Color.DimGray.ToArgb(), screen.GetPixel(7, 100).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), screen.GetPixel(60, 60).ToArgb());
                }
            }
        }

        [Fact]
        public void EnterTextDialogReturnsTheTypedText()
        {
            using (var dialog = new EnterTextDialog("Desk umbenennen", "Neuer Desk Name:", "Old", false, false))
            {
                Open(dialog);
                // The dialog holds one TextBox and one button labelled OK.
                Controls(dialog).OfType<TextBox>().Single().Text = "Show";
                Controls(dialog).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                Assert.Equal((DialogResult.OK, "Show"), (dialog.DialogResult, dialog.NewText));
            }
        }

        [Fact]
        public void UsagesFormListsTheDesksAndMastersUsingAProgram()
        {
            var desks = new System.Collections.Generic.List<cHardwareConfigData.ProgramUsageResult.DeskProgramUsageResultEntry>
            {
                new cHardwareConfigData.ProgramUsageResult.DeskProgramUsageResultEntry(cHardwareConfigData.ProgramUsageResult.DeskProgramUsageResultEntry.EUsageMode.DirectButton, 3, 0, "Test", "A4")
            };
            var usages = new cHardwareConfigData.ProgramUsageResult(1, 1, TestModel.Pgm, "Wash", "Front", "Wash: moving heads", "Front", "Two steps", desks, null);
            using (var dialog = new eucUsagesForm.UsagesForm())
            {
                ListView list = null;
                // ShowDialog blocks, so a timer on the dialog's message loop reads the list and
                // closes the dialog after 300 ms; it disposes itself, so it fires only once.
                var close = new System.Windows.Forms.Timer { Interval = 300 };
                close.Tick += (s, e) => { close.Dispose(); list = Controls(dialog).OfType<ListView>().Single(); dialog.Close(); };
                dialog.Shown += (s, e) => close.Start();
                dialog.ShowDialog(form, usages);
                // The first row is the desk entry: its kind, desk name and button name.
                Assert.Equal(new[] { "Desk", "Test", "A4" }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void BeatTriggerLimitsTheStepTimeToBeatFractions()
        {
            using (var dialog = new DeskButtonSettings(Button(DeskButtonMode.Toggle), desk.GetText, ButtonOnDesk(3)))
            {
                Open(dialog);
                Find<ComboBox>(dialog, "cbTriggerSelect").SelectedValue = (int)Trigger.TriggerMode.TRIG_STEP_BEAT_BEAT;
                var step = Find<FractionalUpDown>(dialog, "fudStepTime");
                Assert.True(step.Visible);
                // With the beat trigger, the step time is a beat fraction starting at a quarter
                // beat, and Up moves it to a half.
                Assert.Equal(0.25m, step.Value);
                step.UpButton();
                Assert.Equal(0.5m, step.Value);
                step.Value = 0.3m; // typed: the nearest beat fraction
                Assert.Equal(0.25m, step.Value);
                Drain();
                Find<Button>(dialog, "btnOK").PerformClick();
                // The dialog returns the beat trigger with a step time of 0.25.
                Assert.Equal(((int)Trigger.TriggerMode.TRIG_STEP_BEAT_BEAT, 0.25), (dialog.GetData().TriggerNo, dialog.GetData().StepTime));
            }
        }

        [Fact]
        public void SavedDesksLoadBackAndABeatButtonWithoutStepTimeGetsAQuarterBeat()
        {
            desk.DeskAdd(new DeskInfo { Name = "Page 2", FeedbackColor = Color.White });
            var beat = Button(DeskButtonMode.Toggle);
            beat.TriggerNo = (int)Trigger.TriggerMode.TRIG_STEP_BEAT_BEAT;
            // A beat button built without a step time, on page 1, button 5.
            desk.AssignButtonProgram(1, 5, beat);
            var saved = desk.SaveAllDesks();
            // Deleting everything clears the assignments, so only the reload can bring them back.
            desk.DeskDeleteAll(true);
            Assert.Empty(desk.GetProgramAssignements(1, 1, TestModel.Pgm));
            desk.LoadAllDesks(saved);
            Assert.Equal("Page 2", desk.GetDeskName(1));
            int index = desk.GetProgramAssignements(1, 1, TestModel.Pgm).Single();
            // The single overall index maps back to page 1, button 5, and the missing step time
            // came back as a quarter beat.
            Assert.Equal((1, 5, 0.25), (desk.GetDeskIndexFromButtonIndex(index), desk.GetDeskButtonIndex(index), Desk.GetButtonSaveData(index).StepTime));
        }

        [Fact]
        public void HorizontalMasterFaderSetsTheMasterDimmer()
        {
            var hcd = new cHardwareConfigData { ModelAssignementDefinition = mad };
            hcd.FaderSaveData.FaderInfoList.Add(new FaderInfo { FaderNo = 0, FaderMode = FaderInfo.EFaderMode.MasterDimmer, StartupValue = 100 });
            using (var panel = new eucFaderPanel.FaderPanel())
            {
                // the main window's handler: the master fader moves the master dimmer
                panel.FaderValueChanged += (s, e) => SetMasterDimmerProz(e.Fi.Value);
                panel.HardwareConfigData = hcd;
                panel.Show(form);
                // Unchecking Vertical swaps the panel to horizontal faders.
                Find<CheckBox>(panel, "chkBoxVertical").Checked = false;
                var fader = Controls(panel).OfType<albeRix.Fader_H>().Single();
                Assert.Equal("MASTER", fader.Text);
                // Traced: the fader at 30 fires the handler, and the engine's master dimmer then
                // reads 30.
                fader.Value = 30;
                Assert.Equal(30, GetMasterDimmerProz());
                // The vertical layout and full master are restored, since the master dimmer is
                // shared engine state.
                Find<CheckBox>(panel, "chkBoxVertical").Checked = true;
                SetMasterDimmerProz(100);
            }
        }
    }
}
