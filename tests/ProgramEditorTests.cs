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
        readonly SynchronizationContext previous = SynchronizationContext.Current;
        cModelAssignementDefinitions mad = TestModel.Build();
        Layer[] layers = { new Layer() };
        readonly cHardwareConfigData hcd;
        readonly ProgramEditForm form = new ProgramEditForm();
        readonly ProgramEdit editor;
        readonly List<string> renamed = new List<string>();

        public ProgramEditorTests()
        {
            InitializeProgramEngine(ref mad, ref layers);
            hcd = new cHardwareConfigData { ModelAssignementDefinition = mad };
            var line = new cConfigDMXLine { name = "Line 1" };
            line.slave.Add(new cConfigDMXSlave { name = "Head 1", tag = mad.Category[1].Group[1].Slave[0] });
            hcd.ConfigDMXLineList.Add(line);
            editor = Field<ProgramEdit>(form, "programEdit1");
            form.DMXOut = new DMXOut.cDMXout(1);
            form.SetHCD(hcd, (c, g, p, o, n) => renamed.Add(c + "/" + g + "/" + p + ": " + o + " -> " + n), (c, g, p, a) => false, null);
            form.Show();
            Application.DoEvents();
            form.SelectProgram(1, 1, TestModel.Pgm, 0);
        }

        public void Dispose()
        {
            RemovePrograms(Layer.ELayers.LAY_PGM_PREVIEW);
            form.Dispose();
            SynchronizationContext.SetSynchronizationContext(previous);
        }

        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);

        void Call(string handler, params object[] args) => typeof(ProgramEdit).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, args);

        void Click(string handler) => Call(handler, editor, EventArgs.Empty);

        cGroupPrograms.cProgram Program(int pgm) => mad.Category[1].Group[1].ProgramList.PGM[pgm];

        int SelectedPgm => Field<int>(editor, "ManualSelectedPgmNo");

        // Runs the handler; the modal dialog it opens gets the text (if any) in its text box and
        // its button is clicked.
        static void Answer(Action handler, string button, string text = null)
        {
            bool answered = false;
            var timer = new System.Windows.Forms.Timer { Interval = 30 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null)
                    return;
                timer.Stop();
                answered = true;
                var controls = All(dialog).ToList();
                if (text != null)
                    controls.OfType<TextBox>().First().Text = text;
                controls.OfType<Button>().First(b => b.Text == button).PerformClick();
            };
            timer.Start();
            try { handler(); }
            finally { timer.Dispose(); }
            Assert.True(answered, "no dialog");
        }

        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        // Selects a cell of the value grid (row 1 + function, column = device) and presses a key.
        void Key(int function, int device, Keys key)
        {
            var dgv = Field<DataGridView>(editor, "dgvValueView");
            dgv.CurrentCell = dgv.Rows[function + 1].Cells[device];
            Call("dgvValueView_KeyDown", dgv, new KeyEventArgs(key));
        }

        [Fact]
        public void ProgramCreatedWithTwoStepsAndKeyedValuesIsInTheModelAndPlaysOnThePreviewLayer()
        {
            int pgm = mad.Category[1].Group[1].ProgramList.PGM.Count;
            Answer(() => Click("tsButton_PGMNew_Click"), "OK", "Chase");
            Assert.Equal(pgm, SelectedPgm);
            Assert.Equal("Chase", Program(pgm).Name);

            Key(0, 0, Keys.D1);   // dimmer of device 1: 255
            Key(0, 1, Keys.D5);   // dimmer of device 2: 128
            Click("tsButton_PGMStepNew_Click");
            Key(0, 0, Keys.D2);   // step 2, dimmer of device 1: 64
            Key(1, 1, Keys.D7);   // step 2, color of device 2: 192

            var p = Program(pgm);
            Assert.Equal(2, p.Step.Count);
            Assert.Equal(new byte[] { 255, 128 }, p.Step[0].Device.Select(d => d.Function[0].Value));
            Assert.True(p.Step[0].Device[0].Function[0].isActivated);
            Assert.Equal(new byte[] { 64, 128 }, p.Step[1].Device.Select(d => d.Function[0].Value));
            Assert.Equal(192, p.Step[1].Device[1].Function[1].Value);

            Field<CheckBox>(editor, "cbButton_PGM_PreviewOutput").Checked = true;
            Assert.True(isActiveProgram(Layer.ELayers.LAY_PGM_PREVIEW, 1, 1, pgm));
            byte[] dmx = new byte[512];
            ProcessActivePrograms(new EnigmaSoundToLight.SoundToLight.cS2LChanels(), TimeSpan.FromMilliseconds(100), out _);
            layers[0].ProccessLayer(ref dmx, 0.1);
            Assert.Equal(new byte[] { 64, 0, 128, 128, 128, 192 }, dmx.Take(6));   // the shown step 2

            Field<CheckBox>(editor, "cbButton_PGM_PreviewOutput").Checked = false;
            Assert.False(isActiveProgram(Layer.ELayers.LAY_PGM_PREVIEW, 1, 1, pgm));
        }

        [Fact]
        public void RenamedProgramKeepsItsStepsAndTheRenameReachesTheMainWindow()
        {
            Answer(() => Click("tsButton_PGMRename_Click"), "OK", "Renamed");
            var p = Program(TestModel.Pgm);
            Assert.Equal("Renamed", p.Name);
            Assert.Equal(2, p.Step.Count);
            Assert.Equal(100, p.Step[1].Device[1].Function[0].Value);
            Assert.Equal(new[] { "1/1/" + TestModel.Pgm + ": Two steps -> Renamed" }, renamed);
            Assert.Contains("Renamed", Field<ListBox>(editor, "lbPgm").Text);
        }

        [Fact]
        public void ExportedScriptImportsBackEqual()
        {
            string dir = Path.Combine(Path.GetTempPath(), "editor-test-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            try
            {
                editor.ExportProgramToScript(dir);
                string file = Directory.GetFiles(dir).Single();
                int pgm = mad.Category[1].Group[1].ProgramList.PGM.Count;
                Answer(() => editor.ImportProgramFromScript(new[] { file }), "OK");

                var slave = mad.Category[1].Group[1].GetGroupSlave();
                Assert.Equal(pgm, SelectedPgm);
                Assert.Equal(Program(TestModel.Pgm).ExportToString(slave, TestModel.Pgm), Program(pgm).ExportToString(slave, TestModel.Pgm));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void DeletedStepIsGone()
        {
            Field<ListBox>(editor, "lbStep").SelectedIndex = 0;
            Answer(() => Click("tsButton_PGMStepDelete_Click"), "Yes");
            var p = Program(TestModel.Pgm);
            Assert.Single(p.Step);
            Assert.Equal(100, p.Step[0].Device[0].Function[0].Value);   // the former step 2
            Assert.Equal(1, Field<ListBox>(editor, "lbStep").Items.Count);
        }
    }
}
