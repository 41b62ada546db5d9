/*
 * Runs the program engine end to end on a small fixed model. TestModel.Build assembles a category,
 * a group, two four-channel heads and a two-step user program through the model classes, and each
 * EngineTests instance hands that model and one layer to the static engine before its test runs.
 * The engine tests queue programs with AddProgram, then advance time in 100 ms slices with Tick,
 * which runs ProcessActivePrograms and flushes the layer into a 512-byte DMX buffer whose first
 * bytes are asserted. The engine state is static, so a test that changes a handler or the master
 * dimmer undoes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DMX_Slave;
using EnigmaSoundToLight;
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
    /// A model built through the program's own classes: category 1 "Wash", group 1 "Front" with
    /// two moving heads (dimmer, color, pan, tilt) at DMX addresses 1 and 5 of line 0, the
    /// built-in programs, and user program 21 with two steps (dimmer 200 then 100).
    /// </summary>
    internal static class TestModel
    {
        /// <summary>
        /// Program number of the two-step user program; the effect test builds its own program as
        /// number 22.
        /// </summary>
        public const int Pgm = 21;

        /// <summary>
        /// Channels follow FunctionList order (dimmer, color, pan, tilt), so the head at start
        /// address 1 fills dmx[0..3] and the one at 5 fills dmx[4..7]. Pan and tilt have ZeroValue
        /// 128, the value the tests read once no program drives them. Both heads carry the same
        /// GUID, and their AssignementID differs only by the device number.
        /// </summary>
        public static cDMXSlave NewSlave(int device, int startAdress)
        {
            var s = new cDMXSlave { Brand = "Test", Model = "Head", AdressCount = 4, StartAdress = startAdress };
            s.GUID = new Guid("0f2a1c3e-0000-4000-8000-000000000001");
            s.FunctionList.Add(new cDMXSlave.cFunction { Name = "Dimmer", Type = cDMXSlave.enumDMXSlaveFunction.Dimmer, NumberType = cDMXSlave.enumDMXSlaveFunctionNumerType.Percent, XFadeType = cDMXSlave.enumDMXSlaveFunctionXFadeType.XFadeDefaultON });
            s.FunctionList.Add(new cDMXSlave.cFunction { Name = "Color", Type = cDMXSlave.enumDMXSlaveFunction.Color, NumberType = cDMXSlave.enumDMXSlaveFunctionNumerType.Raw });
            s.FunctionList.Add(new cDMXSlave.cFunction { Name = "Pan", Type = cDMXSlave.enumDMXSlaveFunction.Pan8Bit, NumberType = cDMXSlave.enumDMXSlaveFunctionNumerType.Raw, ZeroValue = 128 });
            s.FunctionList.Add(new cDMXSlave.cFunction { Name = "Tilt", Type = cDMXSlave.enumDMXSlaveFunction.Tilt8Bit, NumberType = cDMXSlave.enumDMXSlaveFunctionNumerType.Raw, ZeroValue = 128 });
            s.AssignementID = 1010000 + device;
            return s;
        }

        public static cModelAssignementDefinitions Build()
        {
            // The search strings are set here, as the main window sets them at start, before any
            // model is built.
            ModelAssignements.SearchStrings.SetStrings(new List<string> { "open" }, new List<string> { "closed" });
            var mad = new cModelAssignementDefinitions();
            // Category 0 and group 0 of each category are the placeholders, so the real group is
            // category 1, group 1, which the tests address as Add(1, 1, ...).
            var none = new cModelAssignementDefinitions.cCategory { Name = "<keine Kategorie>" };
            none.Group.Add(new cModelAssignementDefinitions.cGroup { Name = "<keine Gruppe>" });
            var wash = new cModelAssignementDefinitions.cCategory { Name = "Wash: moving heads" };
            wash.Group.Add(new cModelAssignementDefinitions.cGroup { Name = "<keine Gruppe>" });
            wash.Group.Add(new cModelAssignementDefinitions.cGroup { Name = "Front" });
            mad.Category.Add(none);
            mad.Category.Add(wash);
            // Two heads in one group make the group slave hold devices 0 and 1, which the loop
            // below fills.
            mad.UpdateSlave(NewSlave(1, 1));
            mad.UpdateSlave(NewSlave(2, 5));
            mad.GenerateAllStandardPrograms();

            var group = wash.Group[1];
            var slave = group.GetGroupSlave();
            var pl = group.ProgramList;
            // GenerateNewProgram creates program 21 for the group slave, and AddNewStep adds the
            // second step that the loop fills with values.
            pl.GenerateNewProgram(slave, 2, Pgm, "Two steps");
            pl.AddNewStep(slave, Pgm);
            // For each step and device, function 0 (dimmer) and function 1 (color) are set: step 0
            // gives 200/10 and step 1 gives 100/20. The dimmer calls end with true and the color
            // calls end with 0, which selects different SetProgramValue overloads.
            for (int dev = 0; dev < 2; dev++)
            {
                pl.SetProgramValue(slave, Pgm, 0, dev, 0, 200, true);
                pl.SetProgramValue(slave, Pgm, 0, dev, 1, 10, 0);
                pl.SetProgramValue(slave, Pgm, 1, dev, 0, 100, true);
                pl.SetProgramValue(slave, Pgm, 1, dev, 1, 20, 0);
            }
            // Each step lasts 0.25 s and only step 1 fades, over 0.2 s. That fade is why the first
            // test sees an intermediate dimmer value one tick after the step changes.
            pl.PGM[Pgm].Step[0].PresetStepTime = 0.25;
            pl.PGM[Pgm].Step[1].PresetStepTime = 0.25;
            pl.PGM[Pgm].Step[1].PresetFadeTime = 0.2;
            return mad;
        }
    }

    public class EngineTests
    {
        /// <summary>
        /// One system source for every program the tests start, so RemovePrograms(Source) reaches
        /// all of them.
        /// </summary>
        static readonly ActivePgmSource Source = new ActivePgmSource(ActivePgmSource.SourceType.System, 0, 0, 0);
        readonly SoundToLight.cS2LChanels s2l = new SoundToLight.cS2LChanels();
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a fresh model, layer and
        /// buffer; the static engine is bound to them again in the constructor.
        /// </summary>
        cModelAssignementDefinitions mad = TestModel.Build();
        Layer[] layers = { new Layer() };
        byte[] dmx = new byte[512];

        public EngineTests()
        {
            // The model and layers are passed by ref into the static engine. Every channel then
            // receives its initial value, so channels no program touches, such as pan and tilt at
            // 128, read correctly from the first tick. Master dimmer 100 leaves program values
            // unscaled.
            InitializeProgramEngine(ref mad, ref layers);
            mad.WriteAllInitialValuesToDMXLayer(layers);
            SetMasterDimmerProz(100);
        }

        /// <summary>
        /// Starts a program on the normal program layer with the step-preset trigger, speed 1.0 and
        /// KILL_LAYER. The 0 before the kill mode is the argument the repetition test sets to 1,
        /// where it expects the program to end by itself.
        /// </summary>
        void Add(int category, int group, int pgm)
        {
            AddProgram(Layer.ELayers.LAY_PGM_NORMAL, category, group, pgm, Trigger.TriggerMode.TRIG_STEP_PRESET_PSE, 0, 0, 1.0, false, false, 0, ProgramButtonSaveData.EKillOtherPrograms.KILL_LAYER, Source);
        }

        /// <summary>
        /// One 100 ms engine step, then layer 0 is flushed into dmx with the same 0.1 s. Four ticks
        /// therefore pass a 0.25 s step time: step 0 shows on ticks 1 to 3 and step 1 starts on
        /// tick 4.
        /// </summary>
        void Tick()
        {
            ProcessActivePrograms(s2l, TimeSpan.FromMilliseconds(100), out _);
            layers[0].ProccessLayer(ref dmx, 0.1);
        }

        [Fact]
        public void GroupProgramStepsByItsTriggerWithFadeAndStopReleasesTheChannels()
        {
            // The add and remove events are awaited with a 5 s timeout instead of being assumed to
            // have fired already; each handler reacts only to program 21.
            var added = new ManualResetEventSlim();
            var removed = new ManualResetEventSlim();
            ProgramChangeEventHandler onAdd = (s, e) => { if (e.AfterChangeProgram.PgmNo == TestModel.Pgm) added.Set(); };
            ProgramChangeEventHandler onRemove = (s, e) => { if (e.BeforeChangeProgram.PgmNo == TestModel.Pgm) removed.Set(); };
            OnProgramAdd += onAdd;
            OnProgramRemove += onRemove;
            try
            {
                Add(1, 1, TestModel.Pgm);
                Tick();
                // The first tick shows head 1 as dimmer 200, color 10 and pan/tilt at rest 128,
                // followed by head 2 at dmx[4..5] with the same step values.
                Assert.Equal(new byte[] { 200, 10, 128, 128, 200, 10 }, dmx.Take(6));
                Tick(); Tick();
                Tick(); // the step time of 0.25 s is over: next step
                Assert.Equal(200, dmx[0]);
                Tick(); // step 2 fades 0.2 s from 200 to 100
                // One tick (0.1 s) into the 0.2 s fade the dimmer lies strictly between 200 and
                // 100, while color already shows step 1's 20.
                Assert.InRange(dmx[0], 101, 199);
                Assert.Equal(20, dmx[1]);
                Tick();
                Assert.Equal(100, dmx[0]);
                Assert.True(isActiveProgram(Layer.ELayers.LAY_PGM_NORMAL, 1, 1, TestModel.Pgm));

                // The removal gets the same layer, category, group, program and trigger arguments
                // that Add used.
                RemoveExactSingleProgram(Layer.ELayers.LAY_PGM_NORMAL, 1, 1, TestModel.Pgm, Trigger.TriggerMode.TRIG_STEP_PRESET_PSE, 0, 0, 1.0, false, false, 0, Source);
                Tick();
                // With the program gone, dimmer and color drop to 0 and pan/tilt return to their
                // rest value 128.
                Assert.Equal(new byte[] { 0, 0, 128, 128 }, dmx.Take(4));
                Assert.Empty(GetAllActivePrograms());
                Assert.True(added.Wait(5000) && removed.Wait(5000));

                // the light jockey's stop clears every layer (RemovePrograms of its source) while the DMX thread flushes them
                var ticks = new Thread(() => { for (int i = 0; i < 3000; i++) Tick(); }) { IsBackground = true };
                // 3000 ticks and 3000 RemovePrograms calls run at the same time. Each thread is
                // joined for up to 10 s, one after the other, and either failing to finish fails
                // the test.
                var stops = new Thread(() => { for (int i = 0; i < 3000; i++) RemovePrograms(Source); }) { IsBackground = true };
                ticks.Start();
                stops.Start();
                Assert.True(ticks.Join(10000) && stops.Join(10000), "deadlock");
            }
            finally
            {
                // The events are static and outlive this instance, so the handlers are removed
                // even when an assertion fails.
                OnProgramAdd -= onAdd;
                OnProgramRemove -= onRemove;
            }
        }

        [Fact]
        public void ProgramWithARepetitionReleasesItsChannelsWhenDoneAndAKillAllPreviewReplacesThePreview()
        {
            // Repetition argument 1 lets the program finish. The loop ticks at most 20 times (2 s)
            // until the engine drops it, and one more tick flushes the released channels into dmx.
            AddProgram(Layer.ELayers.LAY_PGM_NORMAL, 1, 1, TestModel.Pgm, Trigger.TriggerMode.TRIG_STEP_PRESET_PSE, 0, 0, 1.0, false, false, 1, ProgramButtonSaveData.EKillOtherPrograms.KILL_LAYER, Source);
            for (int i = 0; i < 20 && GetAllActivePrograms().Count > 0; i++)
                Tick();
            Tick();
            Assert.Empty(GetAllActivePrograms());
            Assert.Equal(new byte[] { 0, 0, 128, 128 }, dmx.Take(4));

            // An earlier program of the same group, killed by the second preview, comes before the preview in the list.
            var preview = new ActivePgmSource(ActivePgmSource.SourceType.ProgramPreview, 0, 0, 0);
            Add(1, 1, TestModel.Pgm);
            // The first preview uses KILL_LAYER and the second KILL_ALL; Single then requires
            // exactly one active program, and it must be on the preview layer.
            foreach (var kill in new[] { ProgramButtonSaveData.EKillOtherPrograms.KILL_LAYER, ProgramButtonSaveData.EKillOtherPrograms.KILL_ALL })
                AddProgram(Layer.ELayers.LAY_PGM_PREVIEW, 1, 1, TestModel.Pgm, Trigger.TriggerMode.TRIG_STEP_PRESET_PSE, 0, 0, 1.0, false, false, 0, kill, preview);
            Assert.Equal(Layer.ELayers.LAY_PGM_PREVIEW, GetAllActivePrograms().Single().Layer);
        }

        [Fact]
        public void MasterAndGroupDimmerScaleOnlyTheDimmerChannel()
        {
            // Master 50% and group 50% scale the dimmer as 200 × 0.5 × 0.5 = 50, while color keeps
            // its 10. The master is reset at the end because it is static engine state.
            SetMasterDimmerProz(50);
            mad.Category[1].Group[1].SetDimmerLevelProz(50);
            Add(1, 1, TestModel.Pgm);
            Tick();
            Assert.Equal(50, dmx[0]);
            Assert.Equal(10, dmx[1]);
            SetMasterDimmerProz(100);
        }

        [Fact]
        public void MasterProgramRunsItsGroupPrograms()
        {
            // One master step of 10 s, longer than the checked span, starts program 21 of category
            // 1, group 1 with the step-preset trigger.
            var master = new cMasterPrograms.cMasterProgram("Show");
            var step = new cMasterPrograms.cMasterStep("Step 1") { PresetStepTime = 10 };
            step.GroupPrograms.Add(new cMasterPrograms.cMasterStepPGM { CategoryNo = 1, GroupNo = 1, PgmNo = TestModel.Pgm, TriggerNo = (int)Trigger.TriggerMode.TRIG_STEP_PRESET_PSE });
            master.Steps.Add(step);
            mad.MasterPrograms.MasterProgramsList.Add(master);

            // The master program is started through the same Add, using the MASTER_CATEGORY and
            // MASTER_GROUP constants and program 0.
            Add(cMasterPrograms.MASTER_CATEGORY, cMasterPrograms.MASTER_GROUP, 0);
            Tick();
            // dmx[4] is the second head's dimmer, which shows step 0's 200 after the first tick.
            Assert.Equal(200, dmx[4]);
            var steps = new List<byte>();
            for (int i = 0; i < 5; i++) { Tick(); steps.Add(dmx[4]); }
            // Ticks 2 to 4 stay at 200, and the step changes at tick 4 as in the first test. Tick
            // 5 is halfway through the 0.2 s fade (150) and tick 6 reaches 100.
            Assert.Equal(new byte[] { 200, 200, 200, 150, 100 }, steps);
            Assert.Equal(100, dmx[4]);
        }

        [Fact]
        public void EffectMovesPanAndTilt()
        {
            var group = mad.Category[1].Group[1];
            var slave = group.GetGroupSlave();
            // fx is the first function index past the head's four channels; the four values after
            // it are the effect parameters described below.
            int fx = slave.FunctionList.Count;
            group.ProgramList.GenerateNewProgram(slave, 2, 22, "Circle");
            // Program 22 centres pan (function 2) and tilt (function 3) of device 0 only, at 128.
            group.ProgramList.SetProgramValue(slave, 22, 0, 0, 2, 128);
            group.ProgramList.SetProgramValue(slave, 22, 0, 0, 3, 128);
            byte[] fxValues = { 0, 254, 64, 0 }; // circle, full size, speed, no phase offset
            for (int i = 0; i < fxValues.Length; i++)
                group.ProgramList.SetProgramValue(slave, 22, 0, 0, fx + i, fxValues[i]);

            Add(1, 1, 22);
            // Eight ticks collect distinct (pan, tilt) pairs, and at least six must differ for the
            // head to count as moving.
            var positions = new HashSet<(byte, byte)>();
            for (int i = 0; i < 8; i++)
            {
                Tick();
                positions.Add((dmx[2], dmx[3]));
            }
            Assert.True(positions.Count >= 6, string.Join(" ", positions));
            Assert.All(positions, p => Assert.InRange(p.Item1, 96, 160)); // pan swings half as far (pan/tilt angle 540/270)
            // At least one tilt value leaves 96..160, so tilt swings wider than pan does.
            Assert.Contains(positions, p => p.Item2 < 96 || p.Item2 > 160);
            // dmx[6] is the second head's pan, which stays at its rest value.
            Assert.Equal(128, dmx[6]); // the second head has no effect
        }
        [Fact]
        public void ThreadWaitPacesACycleAndCancelEndsItEarly()
        {
            using (var info = new normeRo.ThreadInfoForm("Test Thread", 10))
            {
                // The first call, with the extra true, is not timed. The second call must take at
                // least 25 ms of its 30 ms, and it leaves threadCycles at 2.
                info.ThreadWait(TimeSpan.FromMilliseconds(30), true);
                var watch = System.Diagnostics.Stopwatch.StartNew();
                var state = info.ThreadWait(TimeSpan.FromMilliseconds(30));
                Assert.InRange(watch.ElapsedMilliseconds, 25, 1000);
                Assert.Equal(2, (int)state.threadCycles);

                watch.Restart();
                // A one-shot timer calls CancelWait after 50 ms, so the 10 s wait must return
                // after 40 ms and well before 5 s.
                var cancel = new Timer(_ => info.CancelWait(), null, 50, Timeout.Infinite);
                info.ThreadWait(TimeSpan.FromSeconds(10));
                cancel.Dispose();
                Assert.InRange(watch.ElapsedMilliseconds, 40, 5000);
            }
        }
    }
}
