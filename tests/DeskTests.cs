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
        cModelAssignementDefinitions mad = TestModel.Build();
        Layer[] layers = { new Layer() };
        readonly Form form = new Form { ClientSize = new Size(900, 700) };
        readonly Desk desk = new Desk { Dock = DockStyle.Fill };

        public DeskTests()
        {
            InitializeProgramEngine(ref mad, ref layers);
            mad.WriteAllInitialValuesToDMXLayer(layers);
            SetMasterDimmerProz(100);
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
            OnProgramAdd += desk.ActiveProgramAdded;
            OnProgramRemove += desk.ActiveProgramRemoved;
            OnProgramChange += desk.ActiveProgramChanged;
            form.Controls.Add(desk);
            desk.DeskLayout = Desk.eDeskLayout.GRID_4x4;
            form.Show();
            desk.DeskAdd(new DeskInfo { Name = "Test", FeedbackColor = Color.White });
            Run(() => false, 100);
        }

        public void Dispose()
        {
            OnProgramAdd -= desk.ActiveProgramAdded;
            OnProgramRemove -= desk.ActiveProgramRemoved;
            OnProgramChange -= desk.ActiveProgramChanged;
            form.Dispose();
        }

        // Pumps the form's messages until done() holds or ms have passed.
        static bool Run(Func<bool> done, int ms = 3000)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        static ProgramButtonSaveData.ProgramButtonSaveData Button(DeskButtonMode mode) => new ProgramButtonSaveData.ProgramButtonSaveData
        {
            CategoryNo = 1, GroupNo = 1, PgmNo = TestModel.Pgm, LayerNo = (int)Layer.ELayers.LAY_PGM_NORMAL,
            TriggerNo = (int)Trigger.TriggerMode.TRIG_STEP_PRESET_PSE, DimmingLevel = 1.0, Mode = mode,
            KillOtherProgramsMode = EKillOtherPrograms.KILL_LAYER, FeedbackColor = Color.Red
        };

        DeskButton ButtonOnDesk(int index) =>
            Controls(desk).OfType<DeskButton>().First(b => b.ButtonIndex == index && b.Visible);

        static System.Collections.Generic.IEnumerable<Control> Controls(Control c) =>
            c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));

        // The mouse on a desk button: left button down, then up.
        static void Mouse(DeskButton b, string what)
        {
            typeof(Control).GetMethod("On" + what, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(b, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
        }

        static bool Running() => isActiveProgram(Layer.ELayers.LAY_PGM_NORMAL, 1, 1, TestModel.Pgm);

        [Fact]
        public void ToggleButtonStartsItsProgramOnTheEngineAndThePressAfterStopsIt()
        {
            desk.AssignButtonProgram(0, 0, Button(DeskButtonMode.Toggle));
            var b = ButtonOnDesk(0);
            Mouse(b, "MouseDown"); Mouse(b, "MouseUp");
            Assert.True(Run(Running));
            Assert.True(b.Checked);
            Mouse(b, "MouseDown"); Mouse(b, "MouseUp");
            Assert.True(Run(() => !Running()));
            Assert.False(b.Checked);
        }

        [Fact]
        public void MomentaryButtonRunsItsProgramWhileHeldAndStopsOnRelease()
        {
            desk.AssignButtonProgram(0, 1, Button(DeskButtonMode.Temporary));
            var b = ButtonOnDesk(1);
            Mouse(b, "MouseDown");
            Assert.True(Run(Running));
            Mouse(b, "MouseUp");
            Assert.True(Run(() => !Running()));
            Assert.False(b.Checked);
        }

        [Fact]
        public void ProgramStartedElsewhereChecksTheButtonAndItsStopUnchecksIt()
        {
            desk.AssignButtonProgram(0, 2, Button(DeskButtonMode.Toggle));
            var b = ButtonOnDesk(2);
            var pbsd = Button(DeskButtonMode.Toggle);
            var source = new ActivePgmSource(ActivePgmSource.SourceType.Desk, 0, 2, (int)DeskButtonMode.Toggle);
            AddProgram(Layer.ELayers.LAY_PGM_NORMAL, 1, 1, TestModel.Pgm, Trigger.TriggerMode.TRIG_STEP_PRESET_PSE, 0, 0, 1.0, false, false, 0, EKillOtherPrograms.KILL_LAYER, source);
            Assert.True(Run(() => b.Checked));
            RemoveExactSingleProgram(Layer.ELayers.LAY_PGM_NORMAL, 1, 1, TestModel.Pgm, Trigger.TriggerMode.TRIG_STEP_PRESET_PSE, 0, 0, 1.0, false, false, 0, source, true, true);
            Assert.True(Run(() => !b.Checked));
        }
    }
}
