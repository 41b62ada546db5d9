/*
 * Captures audio from a WASAPI device, using loopback for render endpoints and direct capture for
 * capture endpoints, and passes the samples into a 2048-point spectrum provider. A
 * BackgroundWorker then turns that spectrum, at a fixed analysis rate, into per-band light signals
 * (pulses, toggles, 0..255 intensities), low/mid/high trigger events and a BPM estimate. Setting
 * Enable to true picks a device, builds the CSCore chain, maps the configured band frequencies to
 * FFT bins and starts both capture and the worker. Each worker cycle runs DoAnalysis on state that
 * only the worker touches, clones that state and reports it to the UI thread.
 * worker_ProgressChanged draws the views and copies the channel outputs into the cS2LChanels
 * object handed to the constructor. The BPM range is static, so every instance shares it.
 */
using CSCore;
using CSCore.CoreAudioAPI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace EnigmaSoundToLight
{
    /// <summary>
    /// Owns the capture device, the FFT pipeline, the analysis worker and its info form; Dispose
    /// stops capture, asks the worker to stop and disposes the form.
    /// </summary>
    public class SoundToLight : IDisposable
    {
        /// <summary>
        /// Result of one analysis cycle per channel: Pulse flags are true for a single cycle on a
        /// rising edge, Switch flags toggle on every accepted pulse, and Fast/Slow are intensities
        /// from 0 to 255 derived from the peak dB of the band.
        /// </summary>
        [Serializable]
        public class cS2LChanels
        {
            /// <summary>
            /// Copies element by element into the destination's existing arrays instead of
            /// replacing them, so code that keeps a reference to those arrays sees the new values;
            /// the destination needs at least CHANEL_COUNT entries per array, and PulseFastTOF is
            /// not copied.
            /// </summary>
            public void CopyTo(ref cS2LChanels Destination)
            {
                for (int i = 0; i < CHANEL_COUNT; i++)
                {
                    Destination.SwitchFast[i] = this.SwitchFast[i];
                    Destination.SwitchSlow[i] = this.SwitchSlow[i];
                    Destination.PulseFast[i] = this.PulseFast[i];
                    Destination.PulseSlow[i] = this.PulseSlow[i];
                    Destination.Fast[i] = this.Fast[i];
                    Destination.Slow[i] = this.Slow[i];
                }

                Destination.SwitchAuto = this.SwitchAuto;
                Destination.PulseLow = this.PulseLow;
                Destination.PulseMid = this.PulseMid;
                Destination.PulseHigh = this.PulseHigh;
                Destination.PulseAuto = this.PulseAuto;
                Destination.ActualBPM = this.ActualBPM;
                Destination.ActualBPMSourceBandIndex = this.ActualBPMSourceBandIndex;
            }

            /// <summary>
            /// Gets its own arrays from the constructor and then fills them through CopyTo, so
            /// later changes to this instance do not reach the copy.
            /// </summary>
            public cS2LChanels Clone()
            {
                cS2LChanels copy = new cS2LChanels();
                CopyTo(ref copy);
                return (copy);
            }

            public bool[] SwitchFast;
            public bool[] SwitchSlow;
            public bool SwitchAuto;
            public bool[] PulseFast;
            public bool[] PulseSlow;
            public bool PulseAuto;
            public byte[] Fast;
            public byte[] Slow;
            public bool[] PulseFastTOF;
            public bool PulseLow;

            public bool PulseMid;
            public bool PulseHigh;
            /// <summary>
            /// Smoothed BPM; BPMCalculation writes it only when a corrected estimate falls inside
            /// the static BPM range, so otherwise the last accepted value stays.
            /// </summary>
            public double ActualBPM;
            /// <summary>
            /// -1 means no band has yet reached the quality needed for a BPM; DoAnalysis then takes
            /// the auto outputs from band 1.
            /// </summary>
            public int ActualBPMSourceBandIndex = -1;

            public cS2LChanels()
            {
                SwitchFast = new bool[CHANEL_COUNT];
                SwitchSlow = new bool[CHANEL_COUNT];
                SwitchAuto = false;
                PulseFast = new bool[CHANEL_COUNT];
                PulseSlow = new bool[CHANEL_COUNT];
                PulseAuto = false;
                Fast = new byte[CHANEL_COUNT];
                Slow = new byte[CHANEL_COUNT];
                PulseFastTOF = new bool[CHANEL_COUNT];
                PulseLow = false;
                PulseMid = false;
                PulseHigh = false;
            }
        }

        /// <summary>
        /// Sizes every per-channel array; DoAnalysis addresses bands 0 to 7 directly for the low,
        /// mid and high groups, so the value must be at least 8.
        /// </summary>
        public static readonly int CHANEL_COUNT = 8;
        /// <summary>
        /// Shared by all instances; Init sets it to 40..240 through SetBPMRange, and BPMCalculation
        /// receives it on every cycle.
        /// </summary>
        private static double MinimalBPM, MaximalBPM;

        /// <summary>
        /// Floor for all dB values: FFT bins, volumes and peak values are clamped to it, and the
        /// intensity mapping divides by it, so -80 dB gives 0 and 0 dB gives 255.
        /// </summary>
        private static readonly float MIN_DB_VALUE = -80f;
        /// <summary>
        /// Lowest level of the volume meter; meter values are clamped to one dB below it (-25) so
        /// silence shows as under range.
        /// </summary>
        private static readonly float MIN_M1VIEW_DB_VALUE = -24f;
        /// <summary>
        /// When the loudest channel is below this level, DoAnalysis freezes the filtered spectrum
        /// and clears every bin selection.
        /// </summary>
        private static readonly float MIN_DB_VALUE_S2L = -32f; // MIN_DB_VALUE * 0.4f; // 40%

        /// <summary>
        /// Seconds collected since the last BPM evaluation; BPMCalculation adds each thread period
        /// and resets it to 0 once 0.5 s is reached.
        /// </summary>
        double WaitTimeSave;

        bool _enable = false;

        /// <summary>
        /// One entry per FFT bin, created on the first DoAnalysis call; the first list is driven
        /// with the fast ramp times from the settings, the second with the slow ones.
        /// </summary>
        private List<TelteTro.iuRamp_Double> _filterList_FFT = null;
        private List<TelteTro.iuRamp_Double> _filterList2_FFT = null;

        /// <summary>
        /// One snapshot of the spectrum and the channel levels for a single cycle.
        /// </summary>
        [Serializable]
        private class cAudioData
        {
            public cAudioData()
            {
                fft = new List<float>();
            }

            /// <summary>
            /// Copies the list as well, so the snapshot that goes to the UI thread does not share
            /// it with the worker.
            /// </summary>
            public cAudioData Clone()
            {
                return new cAudioData()
                {
                    fft = new List<float>(fft),
                    Volume_Left_dB = Volume_Left_dB,
                    Volume_Right_dB = Volume_Right_dB,
                    Volume_Left_Norm = Volume_Left_Norm,
                    Volume_Right_Norm = Volume_Right_Norm,
                    VolumeM1View_Left_dB = VolumeM1View_Left_dB,
                    VolumeM1View_Right_dB = VolumeM1View_Right_dB
                };
            }

            /// <summary>
            /// dB per FFT bin, half the FFT size (1024 entries), each value at least MIN_DB_VALUE.
            /// </summary>
            public List<float> fft;

            public float Volume_Left_dB;
            public float Volume_Right_dB;
            public float Volume_Left_Norm;
            public float Volume_Right_Norm;

            public float VolumeM1View_Left_dB;
            public float VolumeM1View_Right_dB;
        }

        /// <summary>
        /// Detector state per channel that persists between cycles: the _LZ fields hold the
        /// previous cycle's value for edge detection, and the LastONCycle fields hold the cycle
        /// number of the last accepted pulse for debouncing.
        /// </summary>
        [Serializable]
        private class cS2LData
        {
            /// <summary>
            /// With initialize false the lists stay empty; Clone relies on this and then replaces
            /// every list.
            /// </summary>
            public cS2LData(bool initialize = true)
            {
                PeakPercentage = new List<double>();
                PeakPercentageFiltered = new List<double>();
                FilterPeakPercentage = new List<TelteTro.iuFilterPT1_Double>();
                PeakValue = new List<double>();
                PeakValueFiltered = new List<double>();
                FilterPeakValue = new List<TelteTro.iuFilterPT1_Double>();
                PeakFast = new List<bool>();
                PeakFast_LZ = new List<bool>();
                PeakSlow = new List<bool>();
                PeakSlow_LZ = new List<bool>();
                PeakSlowLastONCycle = new List<long>();
                PeakFastTOF = new List<bool>();
                PeakFastTOFLastONCycle = new List<long>();

                if (initialize)
                {
                    for (int i = 0; i < CHANEL_COUNT; i++)
                    {
                        PeakPercentage.Add(0);
                        PeakPercentageFiltered.Add(0);
                        FilterPeakPercentage.Add(new TelteTro.iuFilterPT1_Double(2, MIN_DB_VALUE));
                        PeakValue.Add(0);
                        PeakValueFiltered.Add(0);
                        FilterPeakValue.Add(new TelteTro.iuFilterPT1_Double(4, MIN_DB_VALUE));
                        PeakFast.Add(false);
                        PeakFast_LZ.Add(false);
                        PeakSlow.Add(false);
                        PeakSlow_LZ.Add(false);
                        PeakSlowLastONCycle.Add(0);
                        PeakFastTOF.Add(false);
                        PeakFastTOFLastONCycle.Add(0);
                    }
                }
            }

            /// <summary>
            /// Deep copy: the lists are copied and every filter is cloned, so the snapshot shares
            /// no filter state with the worker.
            /// </summary>
            public cS2LData Clone()
            {
                cS2LData copy = new cS2LData(false);

                copy.PeakPercentage = new List<double>(PeakPercentage);
                copy.PeakPercentageFiltered = new List<double>(PeakPercentageFiltered);
                copy.FilterPeakPercentage = new List<TelteTro.iuFilterPT1_Double>();
                for (int i = 0; i < FilterPeakPercentage.Count; i++)
                    copy.FilterPeakPercentage.Add(FilterPeakPercentage[i].Clone());

                copy.PeakValue = new List<double>(PeakValue);
                copy.PeakValueFiltered = new List<double>(PeakValueFiltered);
                copy.FilterPeakValue = new List<TelteTro.iuFilterPT1_Double>();
                for (int i = 0; i < FilterPeakValue.Count; i++)
                    copy.FilterPeakValue.Add(FilterPeakValue[i].Clone());

                copy.PeakFast = new List<bool>(PeakFast);
                copy.PeakFast_LZ = new List<bool>(PeakFast_LZ);
                copy.PeakSlow = new List<bool>(PeakSlow);
                copy.PeakSlow_LZ = new List<bool>(PeakSlow_LZ);
                copy.PeakSlowLastONCycle = new List<long>(PeakSlowLastONCycle);
                copy.PeakFastTOF = new List<bool>(PeakFastTOF);
                copy.PeakFastTOFLastONCycle = new List<long>(PeakFastTOFLastONCycle);

                copy.PeakAudioLow = PeakAudioLow;
                copy.PeakAudioLow_LZ = PeakAudioLow_LZ;
                copy.PeakAudioMid = PeakAudioMid;
                copy.PeakAudioMid_LZ = PeakAudioMid_LZ;
                copy.PeakAudioHigh = PeakAudioHigh;
                copy.PeakAudioHigh_LZ = PeakAudioHigh_LZ;

                copy.PulseLowLastONCycle = PulseLowLastONCycle;
                copy.PulseMidLastONCycle = PulseMidLastONCycle;
                copy.PulseHighLastONCycle = PulseHighLastONCycle;
                return (copy);
            }

            public List<double> PeakPercentage;
            public List<double> PeakPercentageFiltered;
            public List<TelteTro.iuFilterPT1_Double> FilterPeakPercentage;
            public List<double> PeakValue;
            public List<double> PeakValueFiltered;
            public List<TelteTro.iuFilterPT1_Double> FilterPeakValue;

            /// <summary>
            /// Hysteresis state from the raw selection percentage; PeakSlow below uses the filtered
            /// percentage.
            /// </summary>
            public List<bool> PeakFast;
            public List<bool> PeakFast_LZ;

            public List<bool> PeakSlow;
            public List<bool> PeakSlow_LZ;
            public List<long> PeakSlowLastONCycle;

            /// <summary>
            /// PeakFastTOF latches true on a fast rising edge and stays true until the cycle
            /// counter passes the edge cycle by more than 2, which widens short pulses so the bands
            /// of a group can coincide.
            /// </summary>
            public List<long> PeakFastTOFLastONCycle;
            public List<bool> PeakFastTOF;

            public bool PeakAudioLow;
            public bool PeakAudioLow_LZ;
            public bool PeakAudioMid;
            public bool PeakAudioMid_LZ;
            public bool PeakAudioHigh;
            public bool PeakAudioHigh_LZ;

            /// <summary>
            /// Cycle numbers of the last accepted low, mid and high pulses, used to enforce
            /// PulseLowMidHighMinCycleCount.
            /// </summary>
            public long PulseLowLastONCycle;
            public long PulseMidLastONCycle;
            public long PulseHighLastONCycle;
        }

        /// <summary>
        /// Bundles all state the worker mutates; it is cloned after each cycle and passed to the UI
        /// thread through ReportProgress.
        /// </summary>
        [Serializable]
        private class cThreadData
        {
            /// <summary>
            /// With initialize false every member stays null; Clone uses this and then assigns all
            /// four members.
            /// </summary>
            public cThreadData(bool initialize = true)
            {
                if (initialize)
                {
                    audioData = new cAudioData();
                    filteredAudioData = new cAudioData();
                    soundToLightData = new cS2LData(true);
                    soundToLightChanels = new cS2LChanels();
                }
            }

            /// <summary>
            /// Clones each part so the receiver gets a snapshot fully separate from the worker's
            /// copy.
            /// </summary>
            public cThreadData Clone()
            {
                return new cThreadData(false)
                {
                    audioData = audioData.Clone(),
                    filteredAudioData = filteredAudioData.Clone(),
                    soundToLightData = soundToLightData.Clone(),
                    soundToLightChanels = soundToLightChanels.Clone()
                };
            }

            public cAudioData audioData;
            public cAudioData filteredAudioData;
            public cS2LData soundToLightData;
            public cS2LChanels soundToLightChanels;
        }

        /// <summary>
        /// Controls of the host; the constructor and worker_ProgressChanged use all five members
        /// without null checks.
        /// </summary>
        public class UserInterface
        {
            public System.Windows.Forms.Form SettingsForm;
            public torvaDor.FullSpectrumView FullSpectrumView;
            public torvaDor.FullSpectrumView SoundToLightChannelsView;
            public ralnoRia.M1VolumeView Volume;
            public System.Windows.Forms.Button ThreadInfoBtn;
        }

        /// <summary>
        /// Raised from DoAnalysis, which runs on the worker thread, so handlers that touch controls
        /// have to marshal to the UI thread.
        /// </summary>
        public static event EventHandler OnAudioTriggerLow;
        public static event EventHandler OnAudioTriggerMid;
        public static event EventHandler OnAudioTriggerHigh;
        public static event EventHandler OnAudioTriggerAuto;

        private readonly UserInterface _ui;

        /// <summary>
        /// The caller's object from the constructor; worker_ProgressChanged copies the results into
        /// its arrays on the UI thread after each cycle.
        /// </summary>
        public cS2LChanels _s2lChanels;

        /// <summary>
        /// Meter of the active device; GetAudioData reads the linear peak of each channel from it.
        /// </summary>
        private CSCore.CoreAudioAPI.AudioMeterInformation audioMeterInformation;
        private BasicSpectrumProvider spectrumProvider;
        private CSCore.SoundIn.WasapiCapture _soundIn;
        private CSCore.IWaveSource _source;
        private MMDeviceEnumerator AudioDeviceEnumerator;
        private MMNotificationClient AudioDeviceNotificationClient;

        /// <summary>
        /// Gets the active audio device.
        /// </summary>
        /// <value>
        /// The active audio device.
        /// </value>
        public MMDevice ActiveAudioDevice { get; internal set; }
        /// <summary>
        /// Gets the available audio devices.
        /// </summary>
        /// <value>
        /// The available audio devices.
        /// </value>
        public System.ComponentModel.BindingList<MMDevice> AvailableAudioDevices { get; internal set; } = new System.ComponentModel.BindingList<MMDevice>();

        [NonSerialized]
        private readonly System.ComponentModel.BackgroundWorker _worker = new System.ComponentModel.BackgroundWorker();

        /// <summary>
        /// One flag per FFT bin, true while the bin stands above its filtered envelope; it is grown
        /// to the FFT size, feeds the band percentages and is drawn as the spectrum view's
        /// foreground selection.
        /// </summary>
        private readonly List<Boolean> selList = new List<Boolean>();

        /// <summary>
        /// Follows the louder channel's dB over time; the hold decision in DoAnalysis compares the
        /// current level against it.
        /// </summary>
        private readonly TelteTro.iuRamp_Double rampActualMaxVolume = new TelteTro.iuRamp_Double();
        private readonly TelteTro.iuRamp_Double _rampVolumeM1View_L_dB = new TelteTro.iuRamp_Double();
        private readonly TelteTro.iuRamp_Double _rampVolumeM1View_R_dB = new TelteTro.iuRamp_Double();

        /// <summary>
        /// One list per band with the cycle numbers of its recent fast pulses, capped at 32 entries
        /// in BPMCalculation.
        /// </summary>
        private readonly List<List<long>> BeatCylcle = new List<List<long>>();

        /// <summary>
        /// Besides showing statistics, the form times the worker loop through ThreadWait and
        /// supplies the cycle counter and period.
        /// </summary>
        private readonly normeRo.ThreadInfoForm threadInfoForm;
        public normeRo.ThreadInfoState ThreadState { get { return (threadInfoForm.ThreadState); } }

        /// <summary>
        /// Latest snapshot, replaced by a new clone after each cycle.
        /// </summary>
        private cThreadData CopyOfThreadData = new cThreadData(true);

        /// <summary>
        /// Swapping the settings object takes effect at the next cycle, except
        /// AnalysisFrequency_Hz, which worker_DoWork reads only once when it starts.
        /// </summary>
        public Settings ActualSettings
        {
            get { return _settings; }
            set { _settings = value; }
        }
        private Settings _settings = new Settings();

        /// <summary>
        /// The BPM estimate goes through the median filter first and then through the PT1 filter.
        /// </summary>
        private readonly TelteTro.iuFilterMedian_Double FilterMedian_BPM = new TelteTro.iuFilterMedian_Double(15);
        private readonly TelteTro.iuFilterPT1_Double FilterPT1_BPM = new TelteTro.iuFilterPT1_Double(7);

        /// <summary>
        /// Negative values and minBPM &gt;= maxBPM throw; zero is accepted as a minimum. Example:
        /// Init calls it with 40 and 240.
        /// </summary>
        public static void SetBPMRange(double minBPM, double maxBPM)
        {
            if (minBPM < 0)
            {
                throw new Exception("SetBPMRange: minBPM must be > 0.0");
            }
            if (maxBPM < 0)
            {
                throw new Exception("SetBPMRange: maxBPM must be > 0.0");
            }
            if (minBPM >= maxBPM)
            {
                throw new Exception("SetBPMRange: minBPM < maxBPM");
            }
            evreVo.DebugLog.WriteLogEntry("Setting S->L BPM Range to " + minBPM.ToString("N1") + "..." + maxBPM.ToString("N1"), evreVo.LogLevel.Info);
            MinimalBPM = minBPM;
            MaximalBPM = maxBPM;
        }

        /// <summary>
        /// Returns the static range as set by SetBPMRange.
        /// </summary>
        public static void GetBPMRange(out double minBPM, out double maxBPM)
        {
            minBPM = MinimalBPM;
            maxBPM = MaximalBPM;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SoundToLight"/> class.
        /// </summary>
        public SoundToLight(UserInterface userInterface, ref cS2LChanels s2lChanels)
        {
            // Only the reference is kept, so results end up in the caller's object and not in a
            // copy.
            _ui = userInterface;
            _s2lChanels = s2lChanels;

            // The same form later times the worker through ThreadWait.
            threadInfoForm = new normeRo.ThreadInfoForm("S->L Thread Info", 500, true);
            threadInfoForm.RefreshTimeText_ms = 400;
            threadInfoForm.RefreshTimeChart_ms = 100;

            // Centers the info form over the settings form each time it opens; e.g. settings form
            // at X=100 with width 800 and info width 400 gives X=100+(800-400)/2=300.
            _ui.ThreadInfoBtn.Click += (s, e) =>
               {
                   threadInfoForm.StartPosition = FormStartPosition.Manual;
                   threadInfoForm.Location = new Point(_ui.SettingsForm.Location.X + (_ui.SettingsForm.Width - threadInfoForm.Width) / 2, _ui.SettingsForm.Location.Y + (_ui.SettingsForm.Height - threadInfoForm.Height) / 2);
                   threadInfoForm.Show();
                   threadInfoForm.BringToFront();
               };

            // The spectrum view's lowest bar matches the dB floor used for the bins.
            _ui.FullSpectrumView.BarMinValue = MIN_DB_VALUE;
            rampActualMaxVolume.SetParameters(0, 1, 1, TelteTro.iuRamp_Double.Mode.NormalRamp);

            // Progress reporting is needed for ReportProgress in the loop, and cancellation
            // support for CancelAsync in Dispose.
            _worker.WorkerReportsProgress = true;
            _worker.WorkerSupportsCancellation = true;

            _worker.DoWork += worker_DoWork;
            _worker.ProgressChanged += worker_ProgressChanged;
            _worker.RunWorkerCompleted += worker_RunWorkerCompleted;

            // Init only sets the BPM range and lists the devices; capture and the worker start
            // when Enable is set to true.
            Init();
        }


        /// <summary>
        /// Gets the default settings.
        /// </summary>
        /// <returns></returns>
        public Settings GetDefaultSettings()
        {
            // Builds a new Settings object each call, so callers can change it freely.
            evreVo.DebugLog.WriteLogEntry("Loading S->L default settings...", evreVo.LogLevel.Info);
            Settings settings = new Settings
            {
                SelectedAudioDeviceID = null
            };


            // 40 Hz gives the worker a 25 ms period; the cycle-count settings below are counted in
            // these periods.
            settings.AnalysisFrequency_Hz = 40;

            settings.VolumeM1View_GainCorrection_dB = 0f;
            settings.VolumeM1View_RiseTime_s = 0;
            settings.VolumeM1View_FallTime_s = 0.5;

            // The spectrum filter is held when the loudest channel falls more than 24 dB below its
            // tracked level.
            settings.SpectrumFilterHoldMinVolumeDB = -24;
            // Hysteresis of a bin: active at or above its filtered value, inactive only at 6 dB or
            // more below it; between the two the bin keeps its state.
            settings.SpectrumBarActivationDeltaDB = 0;
            settings.SpectrumBarDeactivationDeltaDB = -6;
            // Times of the fast and slow per-bin ramps used by DoAnalysis.
            settings.FilterFast_RampDown = 5;
            settings.FilterFast_RampUp = 0;
            settings.FilterSlow_RampUp = 30;
            settings.FilterSlow_RampDown = 120;

            // At 40 Hz, 10 cycles are 250 ms between accepted slow pulses of one band.
            settings.S2LSlowMinCycleCount = 10; //Minimal 10, standard = 15, can be increased for big songs with high bpm
            // At 40 Hz, 15 cycles are 375 ms between accepted low, mid or high pulses.
            settings.PulseLowMidHighMinCycleCount = 15;
            settings.S2LChannelSettings.SpectrumSelectionHighlight = false;

            // Frequency bounds in Hz for each of the eight bands; CalcSpectrumIndices turns them
            // into FFT bin indices.
            settings.S2LChannelSettings.SpectrumSelectionFirstFreq[0] = 0;
            settings.S2LChannelSettings.SpectrumSelectionLastFreq[0] = 63;
            settings.S2LChannelSettings.SpectrumSelectionFirstFreq[1] = 63;
            settings.S2LChannelSettings.SpectrumSelectionLastFreq[1] = 105;
            settings.S2LChannelSettings.SpectrumSelectionFirstFreq[2] = 126;
            settings.S2LChannelSettings.SpectrumSelectionLastFreq[2] = 168;
            settings.S2LChannelSettings.SpectrumSelectionFirstFreq[3] = 189;
            settings.S2LChannelSettings.SpectrumSelectionLastFreq[3] = 378;
            settings.S2LChannelSettings.SpectrumSelectionFirstFreq[4] = 378;
            settings.S2LChannelSettings.SpectrumSelectionLastFreq[4] = 588;
            settings.S2LChannelSettings.SpectrumSelectionFirstFreq[5] = 609;
            settings.S2LChannelSettings.SpectrumSelectionLastFreq[5] = 1974;
            settings.S2LChannelSettings.SpectrumSelectionFirstFreq[6] = 1890;
            settings.S2LChannelSettings.SpectrumSelectionLastFreq[6] = 6279;
            settings.S2LChannelSettings.SpectrumSelectionFirstFreq[7] = 6258;
            settings.S2LChannelSettings.SpectrumSelectionLastFreq[7] = 14322;


            // If no device is active yet, CalcSpectrumIndices returns without writing and the
            // indices stay 0; Enable calculates them again once the spectrum provider exists.
            CalcSpectrumIndices(ref settings.S2LChannelSettings);
            for (int i = 0; i < SoundToLightChannelSettings.S2LChanelCount; i++)
            {
                // A band turns on above 40 % active bins and off at 10 % or less; between the two
                // it keeps its state.
                settings.S2LChannelSettings.SelectionThresholdBarOnPercentage[i] = 40;
                settings.S2LChannelSettings.SelectionThresholdBarOffPercentage[i] = 10;
            }

            return (settings);
        }

        /// <summary>
        /// Band layout and thresholds for all eight channels; every array has S2LChanelCount
        /// entries, indexed by channel.
        /// </summary>
        [Serializable]
        public class SoundToLightChannelSettings
        {
            public static int S2LChanelCount { get; } = CHANEL_COUNT;

            public bool SpectrumSelectionHighlight;
            public int SpectrumSelectionChannel;
            public int[] SpectrumSelectionFirstFreq = new int[S2LChanelCount];
            public int[] SpectrumSelectionLastFreq = new int[S2LChanelCount];
            /// <summary>
            /// Derived from the frequency arrays by CalcSpectrumIndices and clamped to 0..1023;
            /// DoAnalysis scans the bins from first to last inclusive.
            /// </summary>
            internal int[] SpectrumSelectionFirstIndex = new int[S2LChanelCount];
            internal int[] SpectrumSelectionLastIndex = new int[S2LChanelCount];
            public int[] SelectionThresholdBarOnPercentage = new int[S2LChanelCount];
            public int[] SelectionThresholdBarOffPercentage = new int[S2LChanelCount];
        }

        /// <summary>
        /// Analysis settings; DoAnalysis reads most of them on every cycle.
        /// </summary>
        [Serializable]
        public class Settings
        {
            /// <summary>
            /// Read once at worker start to compute the loop period.
            /// </summary>
            public double AnalysisFrequency_Hz;
            public float VolumeM1View_GainCorrection_dB;
            public double VolumeM1View_RiseTime_s;
            public double VolumeM1View_FallTime_s;
            public float SpectrumFilterHoldMinVolumeDB;
            public float SpectrumBarActivationDeltaDB;
            public float SpectrumBarDeactivationDeltaDB;
            public double FilterFast_RampUp;
            public double FilterFast_RampDown;
            public double FilterSlow_RampUp;
            public double FilterSlow_RampDown;

            /// <summary>
            /// Gets or sets the last selected capture device, the user has chosen.
            /// </summary>
            /// <value>
            /// The last selected capture device.
            /// </value>
            public String SelectedAudioDeviceID { get; set; }

            public SoundToLightChannelSettings S2LChannelSettings = new SoundToLightChannelSettings();

            /// <summary>
            /// 0 to 5 pick which channel output the preview draws (PulseFast, PulseSlow,
            /// SwitchFast, SwitchSlow, Fast, Slow); any other value draws an empty list.
            /// </summary>
            public int BandPreviewSelection;
            public int S2LSlowMinCycleCount;
            public int PulseLowMidHighMinCycleCount;
        }

        /// <summary>
        /// Maps each band's Hz bounds to FFT bin indices through the spectrum provider; it returns
        /// without change if no device is active, and logs and returns if the device format or the
        /// provider is missing.
        /// </summary>
        public void CalcSpectrumIndices(ref SoundToLightChannelSettings settings)
        {
            if (settings == null)
            {
                evreVo.DebugLog.WriteLogException(new ArgumentNullException("settings"), "Error calculating spectrum indices.", evreVo.LogLevel.Error, true);
                return;
            }

            if (ActiveAudioDevice == null)
                return;
            if (ActiveAudioDevice.DeviceFormat == null)
            {
                evreVo.DebugLog.WriteLogException(new ArgumentNullException("ActiveAudioDevice.DeviceFormat"), "Error calculating spectrum indices.", evreVo.LogLevel.Error, true);
                return;
            }
            if (spectrumProvider == null)
            {
                evreVo.DebugLog.WriteLogException(new ArgumentNullException("spectrumProvider"), "Error calculating spectrum indices.", evreVo.LogLevel.Error, true);
                return;
            }

            for (int i = 0; i < SoundToLightChannelSettings.S2LChanelCount; i++)
            {
                // Clamped to 0..1023 because the dB spectrum holds 1024 bins (2048/2); e.g. a
                // result of 1100 becomes 1023.
                int indexSave = spectrumProvider.GetFftBandIndex(settings.SpectrumSelectionFirstFreq[i]);
                if (indexSave < 0)
                    indexSave = 0;
                if (indexSave > 1023)
                    indexSave = 1023;
                settings.SpectrumSelectionFirstIndex[i] = indexSave;
                indexSave = spectrumProvider.GetFftBandIndex(settings.SpectrumSelectionLastFreq[i]);
                if (indexSave < 0)
                    indexSave = 0;
                if (indexSave > 1023)
                    indexSave = 1023;
                settings.SpectrumSelectionLastIndex[i] = indexSave;
            }
        }

        /// <summary>
        /// Returns -1 when there is no provider or the index lies outside 0..FftSize/2-1, i.e.
        /// 0..1023 for the 2048-point FFT used here.
        /// </summary>
        public int GetFFTFrequencyFromBandIndex(int bandIndex)
        {
            if (spectrumProvider != null && bandIndex >= 0 && bandIndex < (int)((uint)spectrumProvider.FftSize / 2u))
            {
                return (int)this.spectrumProvider.GetFftFrequency(bandIndex);
            }
            return (-1);
        }

        /// <summary>
        /// Prefers the default capture endpoint; without one it falls back to the default render
        /// endpoint, which Enable then records through loopback.
        /// </summary>
        private MMDevice GetDefaultAudioDevice()
        {
            return (MMDeviceEnumerator.TryGetDefaultAudioEndpoint(DataFlow.Capture, Role.Multimedia) ??
                    MMDeviceEnumerator.TryGetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia));
        }

        /// <summary>
        /// Worker loop: analyse, snapshot, wait for the next period, report; it repeats until
        /// cancellation is requested.
        /// </summary>
        private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            bool first = true;
            evreVo.DebugLog.WriteLogEntry("Starting S->L Background Thread...", evreVo.LogLevel.Progress);
            // Computed once, so a later change of AnalysisFrequency_Hz needs a worker restart; 40
            // Hz gives 25 ms.
            System.TimeSpan waitTime = System.TimeSpan.FromSeconds(1.0 / this.ActualSettings.AnalysisFrequency_Hz);
            normeRo.ThreadInfoState threadState = new normeRo.ThreadInfoState();
            // This state is touched only on the worker thread; other threads receive clones of it.
            cThreadData threadData = new cThreadData(true);

            while (!(sender as BackgroundWorker).CancellationPending)
            {
                // Cycle count and period come from the previous ThreadWait, so each analysis uses
                // the timing of the last wait.
                DoAnalysis(threadState.threadCycles, threadState.threadPeriod_s, ref threadData.audioData, ref threadData.filteredAudioData, ref threadData.soundToLightData, ref threadData.soundToLightChanels);
                // The clone goes to the UI thread while the worker keeps changing threadData in
                // the next cycle.
                CopyOfThreadData = threadData.Clone();
                // Waits out the rest of the period and returns the updated cycle counter and
                // period; first marks the first wait.
                threadState = threadInfoForm.ThreadWait(waitTime, first);
                first = false;

                try
                {
                    // Checking again after the wait avoids reporting once cancellation has been
                    // requested.
                    if (!(sender as BackgroundWorker).CancellationPending)
                        (sender as BackgroundWorker).ReportProgress(0, CopyOfThreadData);
                }
                catch (Exception ex)
                {
                    evreVo.DebugLog.WriteLogException(ex);
                }
            }
            (sender as BackgroundWorker).CancelAsync();
        }

        /// <summary>
        /// Runs on the UI thread with the snapshot from ReportProgress.
        /// </summary>
        private void worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            int progress = (e.ProgressPercentage * 4 / 1001);

            cThreadData data = (cThreadData)e.UserState;

            // Drawing happens only while the settings form is visible; the volume callback and the
            // copy into _s2lChanels below run every cycle.
            if (_ui.SettingsForm.Visible)
            {
                _ui.FullSpectrumView.SelectionForeFromList(selList);
                _ui.FullSpectrumView.SelectionBackClear();
                _ui.SoundToLightChannelsView.SelectionBackClear();

                // Highlights the bin range of the selected channel in the spectrum view and the
                // channel itself in the channel view.
                if (_settings.S2LChannelSettings.SpectrumSelectionHighlight)
                {
                    _ui.FullSpectrumView.SelectionBackSetRange(_settings.S2LChannelSettings.SpectrumSelectionFirstIndex[_settings.S2LChannelSettings.SpectrumSelectionChannel],
                                                                _settings.S2LChannelSettings.SpectrumSelectionLastIndex[_settings.S2LChannelSettings.SpectrumSelectionChannel]);
                    _ui.SoundToLightChannelsView.SelectionBackSetRange(_settings.S2LChannelSettings.SpectrumSelectionChannel, _settings.S2LChannelSettings.SpectrumSelectionChannel);
                }
                // Draws the raw dB spectrum next to the filtered one.
                _ui.FullSpectrumView.Draw(data.audioData.fft.ToArray(), data.filteredAudioData.fft.ToArray());

                // One value per channel for the preview: flags drawn as 255 or 0, intensities as
                // they are.
                List<double> data2 = new List<double>();

                for (int i = 0; i < SoundToLightChannelSettings.S2LChanelCount; i++)
                {
                    switch (_settings.BandPreviewSelection)
                    {
                        case 0:
                            if (data.soundToLightChanels.PulseFast[i]) { data2.Add(255); } else { data2.Add(0); };
                            break;
                        case 1:
                            if (data.soundToLightChanels.PulseSlow[i])
                            { data2.Add(255); }
                            else
                            { data2.Add(0); };
                            break;
                        case 2:
                            if (data.soundToLightChanels.SwitchFast[i]) { data2.Add(255); } else { data2.Add(0); };
                            break;
                        case 3:
                            if (data.soundToLightChanels.SwitchSlow[i])
                            { data2.Add(255); }
                            else
                            { data2.Add(0); };
                            break;
                        case 4:
                            data2.Add(data.soundToLightChanels.Fast[i]);
                            break;
                        case 5:
                            data2.Add(data.soundToLightChanels.Slow[i]);
                            break;
                        default:
                            break;
                    }
                }
                // No second series is drawn for the channel view.
                _ui.SoundToLightChannelsView.Draw(data2.ToArray(), null);

                _ui.Volume.LevelLeft = data.filteredAudioData.VolumeM1View_Left_dB;
                _ui.Volume.LevelRight = data.filteredAudioData.VolumeM1View_Right_dB;
            }

            // Sends the smoothed meter levels to the optional callback on every cycle.
            updateVolumeView?.Invoke(data.filteredAudioData.VolumeM1View_Left_dB, data.filteredAudioData.VolumeM1View_Right_dB);

            // Copies into the caller's arrays here, on the UI thread, once per reported cycle.
            data.soundToLightChanels.CopyTo(ref _s2lChanels);
        }

        /// <summary>
        /// Logs only when the worker ended without cancellation.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                evreVo.DebugLog.WriteLogEntry("Stopping S->L Background Thread...", evreVo.LogLevel.Progress);
            }
        }

        /// <summary>
        /// Enables this instance.
        /// </summary>
        public bool Enable
        {
            get
            {
                return (_enable);
            }
            set
            {
                // Assigning the current value does nothing; _enable is stored before the device
                // setup, so it stays true even when no device is found.
                if (value != this._enable)
                {
                    _enable = value;
                    if (value)
                    {
                        evreVo.DebugLog.WriteLogEntry("Trying to enable S->L Audio Analysis...", evreVo.LogLevel.Info);
                        // Stop current audio capturing
                        evreVo.DebugLog.WriteLogEntry("Initializing S->L Audio Device...", evreVo.LogLevel.Info);
                        // Releases any earlier capture before a new one is built.
                        StopAudio();
                        ActiveAudioDevice = null;
                        // A saved device ID wins; if no active device has that ID,
                        // ActiveAudioDevice stays null and the error branch below logs it.
                        if (_settings.SelectedAudioDeviceID != null)
                        {
                            ActiveAudioDevice = AvailableAudioDevices.ToList().Find(m => m.DeviceID == _settings.SelectedAudioDeviceID);
                        }//..or default audio device otherwise...
                        else
                        {
                            evreVo.DebugLog.WriteLogEntry("No S->L Audio Device selected. Trying to use default device...", evreVo.LogLevel.Info);
                            ActiveAudioDevice = GetDefaultAudioDevice();
                        }
                        if (ActiveAudioDevice != null)
                        {
                            evreVo.DebugLog.WriteLogEntry("Connecting to Audio Device: " + ActiveAudioDevice.FriendlyName + " (ID: " + ActiveAudioDevice.DeviceID + ")", evreVo.LogLevel.Info);
                            //Audio IN
                            switch (ActiveAudioDevice.DataFlow)
                            {
                                case DataFlow.Render:
                                    _soundIn = new CSCore.SoundIn.WasapiLoopbackCapture(0);
                                    break;
                                case DataFlow.Capture:
                                    _soundIn = new CSCore.SoundIn.WasapiCapture(false, AudioClientShareMode.Shared, 0);
                                    break;
                                default:
                                    break;
                            }
                            _soundIn.Device = ActiveAudioDevice;

                            // The meter is taken from the same device so the level readings match
                            // the analysed stream.
                            audioMeterInformation = CSCore.CoreAudioAPI.AudioMeterInformation.FromDevice(_soundIn.Device);
                            _soundIn.Initialize();
                            evreVo.DebugLog.WriteLogEntry("S->L Audio Device successfully initialized...", evreVo.LogLevel.Info);
                            CSCore.Streams.SoundInSource soundInSource = new CSCore.Streams.SoundInSource(_soundIn);

                            var Output = soundInSource.ToSampleSource();

                            SetupSampleSource(Output);

                            // We need to read from our source otherwise SingleBlockRead is never called and our
                            // spectrum provider is not populated
                            byte[] buffer = new byte[_source.WaveFormat.BytesPerSecond / 2];
                            // Each time data arrives, the source is read into a half-second buffer
                            // until nothing is left (96000 bytes for a 48 kHz stereo device at 16
                            // bits), which moves the samples through the notification stream into
                            // the spectrum provider.
                            soundInSource.DataAvailable += (s, aEvent) =>
                            {
                                while (_source.Read(buffer, 0, buffer.Length) > 0) ;
                            };

                            // Runs only after SetupSampleSource, because the mapping needs the new
                            // spectrum provider.
                            CalcSpectrumIndices(ref ActualSettings.S2LChannelSettings);


                            evreVo.DebugLog.WriteLogEntry("Starting S->L Audio Anaylsis...", evreVo.LogLevel.Info);

                            // Capture starts before the worker, so data can already arrive when
                            // the first analysis runs.
                            _soundIn.Start();

                            // Disabling does not cancel the worker, so on a later enable it may
                            // still be running; the IsBusy check prevents a second start.
                            if (!_worker.IsBusy)
                                _worker.RunWorkerAsync();
                        }
                        else
                        {
                            evreVo.DebugLog.WriteLogEntry("Error Enabling S->L. Audio Device not found...", evreVo.LogLevel.Error);
                        }
                    }
                    else
                    {
                        evreVo.DebugLog.WriteLogEntry("Trying to disable S->L Audio Analysis...", evreVo.LogLevel.Info);
                        StopAudio();
                        evreVo.DebugLog.WriteLogEntry("S->L Audio Analysis successfully disabled...", evreVo.LogLevel.Info);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a 2048-point spectrum provider with a Hanning window, hooks it to every sample
        /// block, and stores the 16-bit wave source the DataAvailable handler reads from.
        /// </summary>
        private void SetupSampleSource(CSCore.ISampleSource aSampleSource)
        {
            const CSCore.DSP.FftSize fftSize = CSCore.DSP.FftSize.Fft2048;
            //create a spectrum provider which provides fft data based on some input
            spectrumProvider = new BasicSpectrumProvider(aSampleSource.WaveFormat.Channels,
                aSampleSource.WaveFormat.SampleRate, fftSize);
            spectrumProvider.WindowFunction = CSCore.DSP.WindowFunctions.Hanning;
            //the SingleBlockNotificationStream is used to intercept the played samples
            var notificationSource = new CSCore.Streams.SingleBlockNotificationStream(aSampleSource);
            //pass fft data to the spectrum provider
            notificationSource.SingleBlockRead += (s, a) => spectrumProvider.Add(a.Left, a.Right);

            // Reading from this source is what makes SingleBlockRead fire.
            _source = notificationSource.ToWaveSource(16);
        }

        /// <summary>
        /// Stops and disposes the capture and the wave source and sets both fields to null, so a
        /// second call does nothing.
        /// </summary>
        private void StopAudio()
        {
            if (_soundIn != null)
            {
                // Capture is stopped before it is disposed.
                _soundIn.Stop();
                _soundIn.Dispose();
                _soundIn = null;
            }
            if (_source != null)
            {
                _source.Dispose();
                _source = null;
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Init()
        {
            // Sets the BPM range, creates the device enumerator with its notification client and
            // fills the device list once.
            evreVo.DebugLog.WriteLogEntry("Initialisation of S->L Engine...", evreVo.LogLevel.Progress);

            SetBPMRange(40, 240);

            AudioDeviceEnumerator = new MMDeviceEnumerator();
            AudioDeviceNotificationClient = new MMNotificationClient(AudioDeviceEnumerator);
            // Added, removed and changed endpoints all rebuild the whole list.
            AudioDeviceNotificationClient.DeviceAdded += (s, e) =>
            {
                UpdateAvailableAudioDevices();
            };
            AudioDeviceNotificationClient.DeviceRemoved += (s, e) =>
            {
                UpdateAvailableAudioDevices();
            };
            AudioDeviceNotificationClient.DevicePropertyChanged += (s, e) =>
            {
                UpdateAvailableAudioDevices();
            };
            UpdateAvailableAudioDevices();
        }

        private void UpdateAvailableAudioDevices()
        {
            // Rebuilds the list with every active endpoint in both directions, so render devices
            // for loopback appear next to capture devices.
            AvailableAudioDevices.Clear();
            foreach (var device in AudioDeviceEnumerator.EnumAudioEndpoints(DataFlow.All, DeviceState.Active))
            {
                AvailableAudioDevices.Add(device);
            }
        }

        private const int ScaleFactorLinear = 9;
        protected const int ScaleFactorSqr = 2;
        protected const double MinDbValue = -90;
        protected const double MaxDbValue = 0;
        protected const double DbScale = (MaxDbValue - MinDbValue);
        /// <summary>
        /// Called on the UI thread on each reported cycle with the smoothed meter levels in dB.
        /// </summary>
        public delegate void UpdateVolumeView(float Left, float Right);
        public UpdateVolumeView updateVolumeView;

        private bool disposedValue;

        /// <summary>
        /// 20*log10 of a linear level: 1.0 gives 0 dB, 0.1 gives -20 dB, and 0 gives negative
        /// infinity, which callers clamp.
        /// </summary>
        internal float LevelToDB(float level)
        {
            return (float)(20 * Math.Log10(level));
        }

        /// <summary>
        /// Without new FFT data it returns a silent frame (all bins at the floor, meters under
        /// range); otherwise it turns bins and meter peaks into dB, clamped to the floors.
        /// </summary>
        private cAudioData GetAudioData()
        {
            cAudioData result = new cAudioData();

            // 2048 values are requested, but only the first half is used.
            float[] fftBuffer = new float[(int)CSCore.DSP.FftSize.Fft2048];
            bool Result;

            Result = (bool)spectrumProvider.GetFftData(fftBuffer);

            if (!Result)
            {
                // 1024 bins at -80 dB, so the spectrum size is the same with and without data.
                for (int i = 0; i < fftBuffer.Length / 2; i++)
                {
                    result.fft.Add((float)MIN_DB_VALUE);
                }
                result.Volume_Left_dB = (float)MIN_DB_VALUE;
                result.Volume_Right_dB = (float)MIN_DB_VALUE;
                result.Volume_Left_Norm = (float)0;
                result.Volume_Right_Norm = (float)0;
                // -25 dB, one below the meter's range.
                result.VolumeM1View_Left_dB = (float)(MIN_M1VIEW_DB_VALUE - 1);
                result.VolumeM1View_Right_dB = (float)(MIN_M1VIEW_DB_VALUE - 1);
            }
            else
            {
                for (int i = 0; i < fftBuffer.Length / 2; i++)
                {
                    result.fft.Add((float)LevelToDB(fftBuffer[i]));

                    // Values under the floor, NaN or infinite become -80 dB; e.g. a level of
                    // 0.00001 gives -100 dB and is stored as -80.
                    if ((result.fft.Last() < MIN_DB_VALUE) || (float.IsNaN(result.fft.Last())) || (float.IsInfinity(result.fft.Last())))  //FFT: Ignoring invalid values
                        result.fft[result.fft.Count - 1] = MIN_DB_VALUE;
                }

                // Linear peaks per channel; with one channel the right side copies the left, and
                // with none both are 0.
                float[] peaks = audioMeterInformation.GetChannelsPeakValues();
                if (peaks.Length > 0)
                    result.Volume_Left_Norm = peaks[0];
                else
                    result.Volume_Left_Norm = 0;

                result.Volume_Left_dB = LevelToDB(result.Volume_Left_Norm);
                // A level of 0 gives negative infinity in dB, which is replaced by the floor.
                if (result.Volume_Left_dB < MIN_DB_VALUE || Double.IsInfinity(result.Volume_Left_dB))
                { result.Volume_Left_dB = MIN_DB_VALUE; }

                if (peaks.Length > 1)
                    result.Volume_Right_Norm = peaks[1];
                else
                    result.Volume_Right_Norm = result.Volume_Left_Norm;

                result.Volume_Right_dB = LevelToDB(result.Volume_Right_Norm);
                if (result.Volume_Right_dB < MIN_DB_VALUE || Double.IsInfinity(result.Volume_Right_dB))
                { result.Volume_Right_dB = MIN_DB_VALUE; }

                // Adds the gain correction and limits to -25 dB; e.g. -10 dB with +3 dB gives -7
                // dB.
                result.VolumeM1View_Left_dB = Math.Max(result.Volume_Left_dB + _settings.VolumeM1View_GainCorrection_dB, MIN_M1VIEW_DB_VALUE - 1);
                result.VolumeM1View_Right_dB = Math.Max(result.Volume_Right_dB + _settings.VolumeM1View_GainCorrection_dB, MIN_M1VIEW_DB_VALUE - 1);
            }

            return (result);
        }

        /// <summary>
        /// Sets the parameters on the first ramp, and passes them to the others only when that
        /// first call returns true, so every ramp in the list follows the first one's result.
        /// </summary>
        private void FilterListSetParameters(ref List<TelteTro.iuRamp_Double> List, double TimeUp, double TimeDown, double ReferenceValue, TelteTro.iuRamp_Double.Mode Mode)
        {
            if (List != null && List.Count > 0)
                if (List[0].SetParameters(TimeUp, TimeDown, ReferenceValue, Mode))
                    for (int i = 1; i < List.Count; i++)
                    {
                        List[i].SetParameters(TimeUp, TimeDown, ReferenceValue, Mode);
                    }
        }
        /// <summary>
        /// Called for every analysis cycle.
        /// font: http://www.harmony-central.com/Computer/Programming/dsp-in-c-sharp-divide-and-conquer.html
        /// </summary>
        private void DoAnalysis(long threadCycleCount, double threadPeriod_s, ref cAudioData audioData, ref cAudioData filteredAudioData, ref cS2LData s2lData, ref cS2LChanels s2lChanels)
        {
            // Steps of one cycle: take a new frame, update the filtered spectrum and the bin
            // selection, derive band percentages and peaks, set channel pulses, switches and
            // intensities, combine bands into low, mid and high triggers, update the BPM and auto
            // outputs, and smooth the meters.
            audioData = GetAudioData();

            //Spectrum - begin

            if (_filterList_FFT == null || _filterList2_FFT == null)
            {
                // Created once from the first frame's bin count, each ramp seeded with the
                // measured bin value.
                _filterList_FFT = new List<TelteTro.iuRamp_Double>();
                _filterList2_FFT = new List<TelteTro.iuRamp_Double>();
                for (int i = 0; i < audioData.fft.Count; i++)
                {
                    _filterList_FFT.Add(new TelteTro.iuRamp_Double());
                    _filterList_FFT.Last().Value= audioData.fft[i];

                    _filterList2_FFT.Add(new TelteTro.iuRamp_Double());
                    _filterList2_FFT.Last().Value = audioData.fft[i];
                }
            }

            // 80 is passed as the reference value, the span from MIN_DB_VALUE to 0 dB.
            FilterListSetParameters(ref _filterList_FFT, _settings.FilterFast_RampUp, _settings.FilterFast_RampDown, -MIN_DB_VALUE, TelteTro.iuRamp_Double.Mode.NormalRamp);
            FilterListSetParameters(ref _filterList2_FFT, _settings.FilterSlow_RampUp, _settings.FilterSlow_RampDown, -MIN_DB_VALUE, TelteTro.iuRamp_Double.Mode.NormalRamp);

            // The tracked maximum advances by one thread period towards the louder channel.
            rampActualMaxVolume.DoRamp(Math.Max(audioData.Volume_Left_dB, audioData.Volume_Right_dB), threadPeriod_s);

            float actualVolumeMax_dB = Math.Max(audioData.Volume_Left_dB, audioData.Volume_Right_dB);

            // Hold when the loudest channel is more than the hold margin below the tracked
            // maximum, or below -32 dB; e.g. tracked -10 dB and current -40 dB gives -40 < -34, so
            // the filter holds.
            bool holdFilter = (actualVolumeMax_dB < rampActualMaxVolume.Value + _settings.SpectrumFilterHoldMinVolumeDB) || actualVolumeMax_dB < MIN_DB_VALUE_S2L;

            // While held, the filtered spectrum keeps its last values; the Count check still fills
            // it on the very first cycle.
            if ((!holdFilter) || (filteredAudioData.fft.Count==0))
            {
                filteredAudioData.fft.Clear();
                for (int i = 0; i < audioData.fft.Count; i++)
                {
                    // The slow ramp follows the bin clamped to -80; the fast ramp's target is the
                    // higher of the raw bin and the slow value.
                    double HelpValue = _filterList2_FFT[i].DoRamp(Math.Max(audioData.fft[i], -80), threadPeriod_s);    //prepare jump to high value...
                    filteredAudioData.fft.Add((float)_filterList_FFT[i].DoRamp(Math.Max(audioData.fft[i], HelpValue), threadPeriod_s));
                }
            }
            // Grows the selection list to the bin count before it is indexed.
            while (selList.Count < audioData.fft.Count)
            {
                selList.Add(false);
            }

            // Example with the default deltas and a filtered bin of -30 dB: -30 dB or more
            // activates, -36 dB or less deactivates, and -33 dB keeps the previous state; a held
            // filter clears every flag.
            for (int i = 0; i < audioData.fft.Count; i++)
            {
                if (!holdFilter)
                {
                    if (audioData.fft[i] >= filteredAudioData.fft[i] + _settings.SpectrumBarActivationDeltaDB)
                        selList[i] = true;
                    else if (audioData.fft[i] <= filteredAudioData.fft[i] + _settings.SpectrumBarDeactivationDeltaDB || audioData.fft[i] == MIN_DB_VALUE)
                        selList[i] = false;
                }
                else
                    selList[i] = false;
            }

            //Spectrum End


            //Soundtolight Start

            for (int i = 0; i < s2lData.PeakPercentage.Count; i++)
            {
                // Bin range of the band; if the indices were never calculated both are 0 and only
                // bin 0 is scanned.
                int firstIndex = _settings.S2LChannelSettings.SpectrumSelectionFirstIndex[i];  //Start of Selection for Soundtolight
                int lastIndex = _settings.S2LChannelSettings.SpectrumSelectionLastIndex[i]; //End of these Selection for Soundtolight

                // Inclusive count; e.g. bins 10..19 give 10, and 4 active bins give 40 %.
                int count = lastIndex - firstIndex + 1;
                int selcount = 0;
                // Reset every cycle; only active bins can raise it, so a band with no active bin
                // reports -80 dB.
                s2lData.PeakValue[i] = MIN_DB_VALUE;

                for (int j = firstIndex; j <= lastIndex; j++)
                {
                    if (selList[j])
                    {
                        if (audioData.fft[j] > s2lData.PeakValue[i])
                            s2lData.PeakValue[i] = audioData.fft[j];
                        selcount++;
                    }
                }
                s2lData.PeakPercentage[i] = (((double)selcount / (double)count) * 100);
                // The filtered percentage drives the slow detector and the filtered peak drives
                // Slow.
                s2lData.PeakPercentageFiltered[i] = s2lData.FilterPeakPercentage[i].DoFilter(s2lData.PeakPercentage[i]);
                s2lData.PeakValueFiltered[i] = s2lData.FilterPeakValue[i].DoFilter(s2lData.PeakValue[i]);

                // Saves last cycle's state before the hysteresis update, so a rising edge can be
                // detected below.
                s2lData.PeakFast_LZ[i] = s2lData.PeakFast[i];
                if (s2lData.PeakPercentage[i] > _settings.S2LChannelSettings.SelectionThresholdBarOnPercentage[i])
                    s2lData.PeakFast[i] = true;
                else if (s2lData.PeakPercentage[i] <= _settings.S2LChannelSettings.SelectionThresholdBarOffPercentage[i])
                    s2lData.PeakFast[i] = false;

                s2lData.PeakSlow_LZ[i] = s2lData.PeakSlow[i];
                if (s2lData.PeakPercentageFiltered[i] > _settings.S2LChannelSettings.SelectionThresholdBarOnPercentage[i])
                    s2lData.PeakSlow[i] = true;
                else if (s2lData.PeakPercentageFiltered[i] <= _settings.S2LChannelSettings.SelectionThresholdBarOffPercentage[i])
                    s2lData.PeakSlow[i] = false;


                // Cleared every cycle, so PulseFast is true for exactly one cycle per rising edge,
                // and SwitchFast toggles on each of them.
                s2lChanels.PulseFast[i] = false;
                if (s2lData.PeakFast[i] && (!s2lData.PeakFast_LZ[i]))
                {
                    s2lChanels.PulseFast[i] = s2lData.PeakFast[i];
                    s2lChanels.SwitchFast[i] = !s2lChanels.SwitchFast[i];
                }

                s2lChanels.PulseSlow[i] = false;
                // A slow edge is also held back until S2LSlowMinCycleCount cycles have passed
                // since the last accepted one; e.g. last at cycle 100 with minimum 10 rejects an
                // edge at 105, and as PeakSlow stays true it needs to fall and rise again to
                // count.
                if (s2lData.PeakSlow[i] && (!s2lData.PeakSlow_LZ[i]) && threadCycleCount >= (s2lData.PeakSlowLastONCycle[i] + _settings.S2LSlowMinCycleCount))
                {
                    s2lData.PeakSlowLastONCycle[i] = threadCycleCount;
                    s2lChanels.PulseSlow[i] = s2lData.PeakSlow[i];
                    s2lChanels.SwitchSlow[i] = !s2lChanels.SwitchSlow[i];
                }

                // Uses the same rising edge as PulseFast to start the latch.
                if (s2lData.PeakFast[i] && (!s2lData.PeakFast_LZ[i]))
                {
                    s2lData.PeakFastTOFLastONCycle[i] = threadCycleCount;
                    s2lData.PeakFastTOF[i] = true;
                }

                // The latch lasts for the edge cycle and the two cycles after it (three cycles).
                if (threadCycleCount > s2lData.PeakFastTOFLastONCycle[i] + 2)
                    s2lData.PeakFastTOF[i] = false;

                // Maps dB to intensity; e.g. -80 dB gives 0, -40 dB gives 127 and 0 dB gives 255;
                // anything under 5 becomes 0.
                byte value = (byte)((1 - (s2lData.PeakValue[i] / MIN_DB_VALUE)) * 255);  //PeakValue
                if (value < 5)
                    value = 0;
                s2lChanels.Fast[i] = value;

                // Same mapping for the filtered peak.
                value = (byte)((1 - (s2lData.PeakValueFiltered[i] / MIN_DB_VALUE)) * 255);  //PeakValue
                if (value < 5)
                    value = 0;
                s2lChanels.Slow[i] = value;
            }

            //Sample & Low
            s2lData.PeakAudioLow_LZ = s2lData.PeakAudioLow;
            // Band 0 counts twice, bands 1 and 2 once: band 0 alone or bands 1 and 2 together
            // switch the group on, and only a count of 0 switches it off.
            Int32 PeakAudioLowCount = 0;
            if (s2lData.PeakFastTOF[0]) PeakAudioLowCount += 2;
            if (s2lData.PeakFastTOF[1]) PeakAudioLowCount++;
            if (s2lData.PeakFastTOF[2]) PeakAudioLowCount++;
            if (PeakAudioLowCount > 1)
                s2lData.PeakAudioLow = true;
            else if (PeakAudioLowCount == 0)
                s2lData.PeakAudioLow = false;

            s2lChanels.PulseLow = false;
            // Needs a rising edge and at least PulseLowMidHighMinCycleCount cycles since the last
            // low pulse; on acceptance the latches of bands 0..2 are cleared so they cannot build
            // the same trigger again.
            if (s2lData.PeakAudioLow && (!s2lData.PeakAudioLow_LZ) && (threadCycleCount >= (s2lData.PulseLowLastONCycle + _settings.PulseLowMidHighMinCycleCount)))
            {
                s2lData.PeakFastTOF[0] = false; s2lData.PeakFastTOF[1] = false; s2lData.PeakFastTOF[2] = false;
                s2lChanels.PulseLow = true;
                s2lData.PulseLowLastONCycle = threadCycleCount;
                OnAudioTriggerLow?.Invoke(this, EventArgs.Empty);
            }

            //Middle
            s2lData.PeakAudioMid_LZ = s2lData.PeakAudioMid;
            // Band 4 counts twice: above 2 needs band 4 plus one of bands 3, 5 or 6, or all three
            // of them together.
            Int32 PeakAudioMidCount = 0;
            if (s2lData.PeakFastTOF[3]) PeakAudioMidCount++;
            if (s2lData.PeakFastTOF[4]) PeakAudioMidCount += 2;
            if (s2lData.PeakFastTOF[5]) PeakAudioMidCount++;
            if (s2lData.PeakFastTOF[6]) PeakAudioMidCount++;
            if (PeakAudioMidCount > 2)
                s2lData.PeakAudioMid = true;
            else if (PeakAudioMidCount == 0)
                s2lData.PeakAudioMid = false;

            s2lChanels.PulseMid = false;
            if (s2lData.PeakAudioMid && (!s2lData.PeakAudioMid_LZ) && (threadCycleCount >= (s2lData.PulseMidLastONCycle + _settings.PulseLowMidHighMinCycleCount)))
            {
                s2lData.PeakFastTOF[3] = false; s2lData.PeakFastTOF[4] = false; s2lData.PeakFastTOF[5] = false; s2lData.PeakFastTOF[6] = false;
                s2lChanels.PulseMid = true;
                s2lData.PulseMidLastONCycle = threadCycleCount;
                OnAudioTriggerMid?.Invoke(this, EventArgs.Empty);
            }

            //High
            s2lData.PeakAudioHigh_LZ = s2lData.PeakAudioHigh;
            Int32 PeakAudioHighCount = 0;
            // Only band 7 feeds the high group, so its latch alone decides.
            if (s2lData.PeakFastTOF[7]) PeakAudioHighCount++;
            if (PeakAudioHighCount > 0)
                s2lData.PeakAudioHigh = true;
            else if (PeakAudioHighCount == 0)
                s2lData.PeakAudioHigh = false;

            s2lChanels.PulseHigh = false;
            if (s2lData.PeakAudioHigh && (!s2lData.PeakAudioHigh_LZ) && (threadCycleCount >= (s2lData.PulseHighLastONCycle + _settings.PulseLowMidHighMinCycleCount)))
            {
                s2lData.PeakFastTOF[7] = false;
                s2lChanels.PulseHigh = true;
                s2lData.PulseHighLastONCycle = threadCycleCount;
                OnAudioTriggerHigh?.Invoke(this, EventArgs.Empty);
            }

            // The BPM is estimated from the fast pulses of all bands.
            BPMCalculation(ref s2lChanels.ActualBPM, ref s2lChanels.ActualBPMSourceBandIndex, s2lChanels.PulseFast, threadCycleCount, threadPeriod_s, ref WaitTimeSave, MinimalBPM, MaximalBPM);
            // The auto outputs follow the slow outputs of the band that supplied the BPM, or band
            // 1 while there is none.
            if (s2lChanels.ActualBPMSourceBandIndex >= 0)
            {
                s2lChanels.PulseAuto = s2lChanels.PulseSlow[s2lChanels.ActualBPMSourceBandIndex];
                s2lChanels.SwitchAuto = s2lChanels.SwitchSlow[s2lChanels.ActualBPMSourceBandIndex];
            }
            else
            {
                s2lChanels.PulseAuto = s2lChanels.PulseSlow[1];

                s2lChanels.SwitchAuto = s2lChanels.SwitchSlow[1];
            }

            // Raised on the worker thread for each auto pulse.
            if (s2lChanels.PulseAuto) OnAudioTriggerAuto?.Invoke(this, EventArgs.Empty);

            // Set each cycle so that settings changes take effect; 24 is the size of the meter
            // range.
            _rampVolumeM1View_L_dB.SetParameters(_settings.VolumeM1View_RiseTime_s, _settings.VolumeM1View_FallTime_s, Math.Abs(MIN_M1VIEW_DB_VALUE), TelteTro.iuRamp_Double.Mode.NormalRamp);
            _rampVolumeM1View_R_dB.SetParameters(_settings.VolumeM1View_RiseTime_s, _settings.VolumeM1View_FallTime_s, Math.Abs(MIN_M1VIEW_DB_VALUE), TelteTro.iuRamp_Double.Mode.NormalRamp);

            // Smooths the meter levels; the UI draws these and not the raw ones.
            filteredAudioData.VolumeM1View_Left_dB = (float)_rampVolumeM1View_L_dB.DoRamp(audioData.VolumeM1View_Left_dB, threadPeriod_s);
            filteredAudioData.VolumeM1View_Right_dB = (float)_rampVolumeM1View_R_dB.DoRamp(audioData.VolumeM1View_Right_dB, threadPeriod_s);
        }

        /// <summary>
        /// Stores the cycle numbers of each band's pulses; every 0.5 s it finds per band the most
        /// common interval, the longest run of intervals close to it, and from that run a BPM with
        /// a quality, then merges the bands that agree.
        /// </summary>
        private void BPMCalculation(ref double actualBPM, ref int actualBPMSourceBandIndex, bool[] pulses, long threadCycleCount, double threadPeriod_s, ref double WaitTimeSave, double minBPM, double maxBPM)
        {
            double[] bpms = new double[pulses.Length];
            int[] quality = new int[pulses.Length];
            bool valueCalced = false;
            // 32 pulse times give up to 31 intervals per band.
            int numberOfRecords = 32;
            double bpm;

            // Creates the lists on first use, one per band.
            while (BeatCylcle.Count < pulses.Length)
                BeatCylcle.Add(new List<long>());
            for (int index = 0; index < pulses.Length; index++)
            {
                if (pulses[index])
                {
                    BeatCylcle[index].Add(threadCycleCount);
                    while (BeatCylcle[index].Count > numberOfRecords)
                    {
                        BeatCylcle[index].RemoveAt(0);
                    }
                }
            }

            // A zero period would divide by zero in the BPM formula, so the method returns after
            // recording the pulses.
            if (threadPeriod_s == 0)
                return;

            WaitTimeSave = WaitTimeSave + threadPeriod_s;

            // Evaluates only every 0.5 s (every 20 cycles at 40 Hz); in the other calls
            // valueCalced stays false and nothing changes.
            if (WaitTimeSave >= 0.5)
            {
                WaitTimeSave = 0;
                for (int band = 0; band < pulses.Length; band++)
                {
                    if (BeatCylcle[band].Count > 1)
                    {
                        // Intervals between neighbouring pulses, in cycles.
                        List<long> Distance = new List<long>();

                        for (int i = 1; i < BeatCylcle[band].Count; i++)
                        {
                            Distance.Add((long)(BeatCylcle[band][i] - BeatCylcle[band][i - 1]));
                        }

                        // Counts how often each distinct interval occurs.
                        List<long> UniqueKeys = Distance.Distinct().ToList();

                        List<int> counts = new List<int>();

                        for (int j = 0; j < UniqueKeys.Count; j++)
                        {
                            long searchDelta = UniqueKeys[j];
                            counts.Add(Distance.Count(c => c == searchDelta));
                        }

                        // Most frequent interval; with a tie the first one found is kept, because
                        // the comparison is strict.
                        int counter = 0;
                        long ausgeloest = 0;

                        for (int i = 0; i < UniqueKeys.Count; i++)
                        {
                            if (counts[i] > counter)
                            {
                                counter = (int)counts[i];
                                ausgeloest = UniqueKeys[i];
                            }
                        }

                        // Q is the length of the longest run and avg is the mean interval of that
                        // run.
                        double avg = 0;
                        bool reset = false;
                        int Q = 0;
                        int start = 0;
                        int end = 0;
                        long sum = 0;

                        // Scans from the newest interval back to the oldest, collecting runs of
                        // intervals within ±1 of the most common one; index 0 always closes a run.
                        for (int i = Distance.Count - 1; i >= 0; i--)
                        {
                            long ai = Distance[i];

                            // Example: intervals [20,10,10,11,10] with 10 most common: i=4..1
                            // collect 10+11+10+10=41, i=0 closes the run, so Q=4 and avg=10.25.
                            if (ai >= (ausgeloest - 1) && ai <= (ausgeloest + 1) && i != 0)
                            {
                                if (!reset)
                                {
                                    start = i;
                                    reset = true;
                                    sum = ai;
                                }
                                else
                                    sum = sum + ai;
                            }
                            else if (reset)
                            {
                                // The run covers the indices end..start, so its length is
                                // start-end+1.
                                end = i + 1;
                                reset = false;
                                if ((start - end + 1) > Q)
                                {
                                    Q = start - end + 1;
                                    avg = (double)sum / (double)Q;
                                }
                            }
                        }

                        // Cycles per second times 60 divided by the mean interval; e.g. 25 ms and
                        // 10.25 cycles give 40*60/10.25 ≈ 234.1 BPM; without a run avg stays 0 and
                        // the BPM is 0.
                        if (avg != 0)
                            bpms[band] = 1.0 / threadPeriod_s * 60.0 / avg;
                        else
                            bpms[band] = 0;
                        // The run length serves as the band's quality.
                        quality[band] = Q;
                        valueCalced = true;
                    }
                }
            }

            bpm = 0;
            if (valueCalced)
            {
                int maxQualityIndex = 0;

                // Picks the band with the longest run; on a tie the lower index wins.
                for (int index = 1; index < quality.Length; index++)
                {
                    if (quality[index] > quality[maxQualityIndex])
                        maxQualityIndex = index;
                }
                // At least three intervals in a row are needed before a band's BPM is used.
                if (quality[maxQualityIndex] >= 3)
                {
                    bpm = bpms[maxQualityIndex];
                    // The source band is set here, even if the corrected BPM is rejected further
                    // down.
                    actualBPMSourceBandIndex = maxQualityIndex;

                    double deltabpm = 0.5;  //0,5 BPM
                    List<double> bpmList = new List<double>();

                    // Averages the bands within 0.5 BPM of the best one, weighted by quality; e.g.
                    // 120 with quality 5 and 120.4 with quality 3 give (600+361.2)/8 ≈ 120.15.
                    for (int i = 0; i < bpms.Length; i++)
                    {
                        if (quality[i] >= 3 && bpms[i] >= bpm - deltabpm && bpms[i] <= bpm + deltabpm)
                        {
                            for (int j = 0; j < quality[i]; j++)
                            {
                                bpmList.Add(bpms[i]);
                            }
                        }
                    }
                    double newBPMSum = 0;
                    for (int i = 0; i < bpmList.Count; i++)
                    {
                        newBPMSum += bpmList[i];
                    }
                    // The best band itself always passes the test above, so the list holds at
                    // least three entries.
                    newBPMSum = newBPMSum / bpmList.Count;

                    double bpmCorrected = newBPMSum;

                    // Halves or doubles only once; e.g. 300 gives 150 and 30 gives 60, but 500
                    // gives 250, which lies outside the range and is dropped.
                    if (newBPMSum > maxBPM)
                        bpmCorrected = newBPMSum / 2;
                    else if (newBPMSum < minBPM)
                        bpmCorrected = newBPMSum * 2;

                    // Only values inside the range reach the filters; otherwise ActualBPM keeps
                    // its value.
                    if (bpmCorrected >= minBPM && bpmCorrected <= maxBPM)
                    {
                        // Median filter first, then PT1 filter.
                        actualBPM = FilterPT1_BPM.DoFilter(FilterMedian_BPM.DoFilter(bpmCorrected));  // really slow but the result are more contanted... Other possible Filters: PT1 DoubleExp
                    }
                }
            }
        }

        /// <summary>
        /// Frees resources once; calls after the first do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    evreVo.DebugLog.WriteLogEntry("Disposing S->L Engine...", evreVo.LogLevel.Progress);
                    // Capture is stopped before the worker, so no new audio arrives while the loop
                    // winds down.
                    StopAudio();

                    // Only requests cancellation; the loop ends at its next check of
                    // CancellationPending.
                    _worker.CancelAsync();
                    _worker.Dispose();
                    threadInfoForm.Dispose();

                    evreVo.DebugLog.WriteLogEntry("S->L Engine disposed...!", evreVo.LogLevel.Progress);
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// Public entry point that releases the managed resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
    }
}
