using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CSCore.CoreAudioAPI;
using EnigmaSoundToLight;
using Xunit;

// The engine's trigger events and the stand-in sound card's input are static: these tests run
// one after another.
[CollectionDefinition("SoundToLight", DisableParallelization = true)]
public class SoundToLightCollection { }

[Collection("SoundToLight")]
public class SoundToLightTests
{
    // A 45 Hz kick (decaying sine) every 500 ms from 0.1 s on, for pulseSeconds, then silence.
    static string Wav(double pulseSeconds, double seconds)
    {
        string path = Path.Combine(Path.GetTempPath(), "s2l-" + Guid.NewGuid().ToString("N") + ".wav");
        using (var writer = new NAudio.Wave.WaveFileWriter(path, new NAudio.Wave.WaveFormat(44100, 16, 1)))
            for (int i = 0; i < seconds * 44100; i++)
            {
                double t = i / 44100.0, inPulse = (t - 0.1) % 0.5;
                bool on = t >= 0.1 && t < 0.1 + pulseSeconds && inPulse < 0.3;
                writer.WriteSample(on ? (float)(0.9 * Math.Exp(-inPulse / 0.1) * Math.Sin(2 * Math.PI * 45 * inPulse)) : 0f);
            }
        return path;
    }

    // The settings form as the main window opens it, on the given input, with the engine's
    // defaults (its "load default" button); saved collects what its "save" button hands on.
    static SoundToLightSettingsForm Open(string wav, out SoundToLight.cS2LChanels chanels, List<SoundToLight.Settings> saved)
    {
        MMDeviceEnumerator.InputFile = wav;
        chanels = new SoundToLight.cS2LChanels();
        var form = new SoundToLightSettingsForm(false, ref chanels, () => new SoundToLight.Settings(), s => saved.Add(s), null);
        Click(form, "btnLoadDefault");
        return form;
    }

    static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

    // A button clicks only while its form is shown; the form stays hidden otherwise.
    static void Click(Form form, string name)
    {
        form.Show();
        Find<Button>(form, name).PerformClick();
        form.Hide();
    }

    // Runs the form's messages for ms milliseconds.
    static void Run(int ms, Action eachCycle = null)
    {
        var clock = Stopwatch.StartNew();
        while (clock.ElapsedMilliseconds < ms)
        {
            Application.DoEvents();
            eachCycle?.Invoke();
            Thread.Sleep(15);
        }
    }

    // Runs the form for ms milliseconds and returns the times (ms) of the low triggers.
    static List<long> LowTriggers(int ms, Action eachCycle = null)
    {
        var triggers = new List<long>();
        var clock = Stopwatch.StartNew();
        EventHandler onLow = (s, e) => { lock (triggers) triggers.Add(clock.ElapsedMilliseconds); };
        SoundToLight.OnAudioTriggerLow += onLow;
        try
        {
            Run(ms, eachCycle);
        }
        finally
        {
            SoundToLight.OnAudioTriggerLow -= onLow;
        }
        lock (triggers) return new List<long>(triggers);
    }

    [Fact]
    public void BassPulsesRaiseTheLowTriggerOnTheBeatAndTheChannelOutputsFollowTheSignal()
    {
        // ten kicks: the tempo needs a run of three like distances (in engine cycles), which a
        // stalled cycle breaks
        string wav = Wav(5.0, 5.5);
        var form = Open(wav, out var chanels, new List<SoundToLight.Settings>());
        try
        {
            Click(form, "btnEnable");
            byte maxFast = 0, maxSlow = 0;
            var times = LowTriggers(5800, () => { maxFast = Math.Max(maxFast, chanels.Fast[0]); maxSlow = Math.Max(maxSlow, chanels.Slow[0]); });

            // the first may fall in the engine's first cycles
            Assert.InRange(times.Count, 9, 10);
            foreach (long gap in times.Zip(times.Skip(1), (a, b) => b - a))
                Assert.InRange(gap, 430, 570);   // 500 ms: 120 BPM
            Assert.True(chanels.ActualBPMSourceBandIndex >= 0 && chanels.ActualBPMSourceBandIndex <= 2, "BPM band " + chanels.ActualBPMSourceBandIndex + " at " + string.Join(",", times));   // the beat comes from the low bands
            Assert.True(maxFast > 150 && maxSlow > 100, "outputs " + maxFast + "/" + maxSlow);
            Assert.Equal(0, chanels.Fast[0]);   // and fall back in the silence after them
            Assert.Equal(0, chanels.Slow[0]);
        }
        finally
        {
            form.Dispose();
            File.Delete(wav);
        }
    }

    [Fact]
    public void SilenceRaisesNoTrigger()
    {
        var form = Open(null, out var chanels, new List<SoundToLight.Settings>());
        try
        {
            Click(form, "btnEnable");
            byte max = 0;
            var times = LowTriggers(1200, () => max = Math.Max(max, chanels.Fast.Concat(chanels.Slow).Max()));
            Assert.Empty(times);
            Assert.Equal(0, max);
        }
        finally
        {
            form.Dispose();
        }
    }

    [Fact]
    public void TheFormChoosesTheDeviceSetsThresholdsThatGateTheTriggersAndSavesThem()
    {
        string wav = Wav(1.5, 1.6);
        var saved = new List<SoundToLight.Settings>();
        var form = Open(wav, out var chanels, saved);
        try
        {
            // "load default" on the same channel shows the default band again
            var from = Find<NumericUpDown>(form, "nudS2LSettingsFirstBar");
            decimal defaultFrom = from.Value;
            from.Value = defaultFrom + 1;
            Click(form, "btnLoadDefault");
            Assert.Equal(defaultFrom, from.Value);

            var device = Find<ComboBox>(form, "cbAudioDeviceSelection");
            Assert.Equal(2, device.Items.Count);   // <DEFAULT> and the sound card
            device.SelectedIndex = 1;
            // An ON threshold of 100 % on the three low channels: a band can't be more than full.
            for (int ch = 0; ch < 3; ch++)
            {
                Find<ComboBox>(form, "cbSelectS2LSettings").SelectedIndex = ch;
                Find<NumericUpDown>(form, "nudS2LSettingsPercentageON").Value = 100;
            }
            Click(form, "btnEnable");
            Assert.Equal("Disable", Find<Button>(form, "btnEnable").Text);
            Assert.False(device.Enabled);

            Assert.Empty(LowTriggers(1500));

            Click(form, "btnSave");
            Click(form, "btnEnable");
            Assert.Equal("Enable", Find<Button>(form, "btnEnable").Text);
            Assert.True(device.Enabled);
            var settings = Assert.Single(saved);
            Assert.Equal(MMDeviceEnumerator.TryGetDefaultAudioEndpoint(DataFlow.Capture, Role.Multimedia).DeviceID, settings.SelectedAudioDeviceID);
            Assert.Equal(new[] { 100, 100, 100, 40 }, settings.S2LChannelSettings.SelectionThresholdBarOnPercentage.Take(4));
        }
        finally
        {
            form.Dispose();
            File.Delete(wav);
        }
    }

    [Fact]
    public void SteppingTheBeatSourcePastTheLastWrapsAroundAndReportsTheChange()
    {
        using (var strip = new ToolStrip())
        {
            var view = new belneVio.ToolStripBeatView();
            strip.Items.Add(view);
            int changes = 0;
            view.BPMSouceChanged += (s, e) => changes++;
            view.Mode = belneVio.EBPMSource.Manual;
            changes = 0;
            // As the main window's MIDI key does it.
            view.Mode = (belneVio.EBPMSource)(((int)view.Mode) + 1);
            Assert.Equal(belneVio.EBPMSource.Audio_FullRange, view.Mode);
            Assert.True(changes > 0);
        }
    }
}
