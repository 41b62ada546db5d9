  /*
   * Shows and edits the live settings of a SoundToLight engine, which the constructor creates from
   * a bundle of this form's views, with settings fetched and stored through caller-supplied
   * delegates. Every control handler writes its value straight into _soundToLight.ActualSettings,
   * so edits take effect at once and are persisted only when Save calls the save delegate.
   * InitialSettingsToUI pushes the settings into the controls, which fires those same handlers and
   * writes each value back. SetEnable keeps the Enable button and the device box in step with the
   * engine, and a two-second timer shows the detected BPM.
   */
  using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CSCore.SoundIn;
using System.Threading;
using System.Diagnostics;
using JalnoVia;
using CSCore;

namespace EnigmaSoundToLight
{
    public partial class SoundToLightSettingsForm : Form
    {
        /// <summary>
        /// Owned by this form and disposed in Dispose.
        /// </summary>
        private SoundToLight _soundToLight;
        /// <summary>
        /// Loading and saving are left to the caller; this form only calls these delegates and does
        /// no storage itself.
        /// </summary>
        public delegate SoundToLight.Settings LoadS2LSettings();
        public delegate void SaveS2LSettings(SoundToLight.Settings settings);
        private LoadS2LSettings loadSettings;
        private SaveS2LSettings saveSettings;

        /// <summary>
        /// Initialization order matters: settings must be loaded into the engine before
        /// InitialSettingsToUI reads them, and autostart runs last so the engine starts with the
        /// settings the UI shows.
        /// </summary>
        public SoundToLightSettingsForm(bool autostart, ref SoundToLight.cS2LChanels s2lChanels, LoadS2LSettings LoadSettings, SaveS2LSettings SaveSettings, SoundToLight.UpdateVolumeView UpdateVolumeView)
        {
            InitializeComponent();

            loadSettings = LoadSettings;
            saveSettings = SaveSettings;

            Themes.SetControlColor(this, true);

            // SoundToLight Init
            SoundToLight.UserInterface ui = new SoundToLight.UserInterface();
            // The engine gets direct references to these views and the thread-info button, so it
            // can draw the spectrum, channel and volume displays itself.
            ui.SettingsForm = this;
            ui.FullSpectrumView = cynerelFullSpectrumView1;
            ui.SoundToLightChannelsView = cynerelFullSpectrumView2;
            ui.Volume = cynerelM1VolumeView;
            ui.ThreadInfoBtn = btnShowThreadInfo;
                        
            _soundToLight = new SoundToLight(ui, ref s2lChanels);
            _soundToLight.ActualSettings = loadSettings();
            _soundToLight.updateVolumeView = UpdateVolumeView;
            // The caller's ref variable is overwritten with the engine's channel object, so caller
            // and engine share one instance after construction.
            s2lChanels = _soundToLight._s2lChanels;

            InitialSettingsToUI();

            if (autostart)
            {
                SetEnable(true);
            }
        }      

        /// <summary>
        /// Replaces the current settings with whatever the load delegate returns now, discarding
        /// unsaved edits, then refreshes every control.
        /// </summary>
        public void RefreshSettings()
        {
            _soundToLight.ActualSettings = loadSettings();
            InitialSettingsToUI();
        }

        public normeRo.ThreadInfoState ThreadState
        {
            get { return _soundToLight.ThreadState; }
        }

        /// <summary>
        /// The UI follows the value read back from Enable, not the requested one, so if the engine
        /// stays off the button still says Enable. The device box is locked while running because
        /// the capture device is chosen before starting.
        /// </summary>
        private void SetEnable(bool enable)
        {
            _soundToLight.Enable = enable;
            
            if ((_soundToLight.Enable))
            {
                btnEnable.Text = "Disable";
                cbAudioDeviceSelection.Enabled = false;
            }
            else
            {
                btnEnable.Text = "Enable";
                cbAudioDeviceSelection.Enabled = true;              
            }

            SetFFTBandIndexText();
        }

        private void ToggleEnable()
        {
            SetEnable(!_soundToLight.Enable);
        }

        private void btnEnable_Click(object sender, EventArgs e)
        {
            ToggleEnable();
        }

        /// <summary>
        /// Combo index 0 is always the default entry, so device i of AvailableAudioDevices sits at
        /// combo index i + 1, an offset the selection handler undoes. The engine is stopped while
        /// the list is rebuilt and its previous state restored afterwards.
        /// </summary>
        private void RefreshAudioDeviceList()
        {
            var wasEnabled = _soundToLight.Enable;
            SetEnable(false);
            cbAudioDeviceSelection.Items.Clear();
            cbAudioDeviceSelection.Items.Add("<DEFAULT>");
            for (int i = 0; i < _soundToLight.AvailableAudioDevices.Count; i++)
            {
                // For example, a 48000 Hz, 16-bit device named Line In gives the entry text Line
                // In (48000 Hz / 16 Bit.
                var tempString = _soundToLight.AvailableAudioDevices[i].FriendlyName + " (" + ((int)_soundToLight.AvailableAudioDevices[i].DeviceFormat.SampleRate).ToString() + " Hz / " + ((int)_soundToLight.AvailableAudioDevices[i].DeviceFormat.BitsPerSample).ToString() + " Bit";

                cbAudioDeviceSelection.Items.Add(tempString);
            }
            SetEnable(wasEnabled);
        }

        /// <summary>
        /// The engine is switched off while the controls are filled, because each assignment below
        /// triggers a handler that writes into ActualSettings; the previous state is restored at
        /// the end.
        /// </summary>
        private void InitialSettingsToUI()
        {
            var wasEnabled = _soundToLight.Enable;
            SetEnable(false);
            RefreshAudioDeviceList();

            // Stays 0, the default entry, when no listed device matches the stored ID, including
            // when that ID is null.
            int selectedAudioDevice = 0;

            for (int i = 0; i < _soundToLight.AvailableAudioDevices.Count; i++)
            {
                if (_soundToLight.AvailableAudioDevices[i].DeviceID == _soundToLight.ActualSettings.SelectedAudioDeviceID)
                {
                    selectedAudioDevice = i + 1;
                    break;
                }
            }

            if (selectedAudioDevice< cbAudioDeviceSelection.Items.Count)
            {
                cbAudioDeviceSelection.SelectedIndex = selectedAudioDevice;
            }
            else
            {
                cbAudioDeviceSelection.SelectedIndex = -1;
            }

            //Spectrum page
            nudSpectrumActivateDB.Value = (decimal)_soundToLight.ActualSettings.SpectrumBarActivationDeltaDB;
            nudSpectrumDeactivateDB.Value = (decimal)_soundToLight.ActualSettings.SpectrumBarDeactivationDeltaDB;
            // NumericUpDown throws ArgumentOutOfRangeException for values outside its range; this
            // box accepts only -100 to 0 dB, so stored or default values must stay within the
            // ranges set on these controls.
            nudSpectrumFilterHoldMinDB.Value = (decimal)_soundToLight.ActualSettings.SpectrumFilterHoldMinVolumeDB;

            // The channel handler loads that channel's From/To frequencies into the band controls
            // only when the index changes, so they are also set here for the same index.
            cbSelectS2LSettings.SelectedIndex = _soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionChannel;
            // Each assignment runs the band handler, which recalculates the FFT index range of the
            // current channel through CalcSpectrumIndices.
            nudS2LSettingsFirstBar.Value = (decimal)_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionFirstFreq[_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionChannel];
            nudS2LSettingsLastBar.Value = (decimal)_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionLastFreq[_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionChannel];
            cbS2LSettingsHighlightSelection.Checked = _soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionHighlight;
                       
            //Volume settings
            nudVolumeGainCorrection_dB.Value = (decimal)_soundToLight.ActualSettings.VolumeM1View_GainCorrection_dB;
            nudVolumeM1View_Rise_Time_s.Value = (decimal)_soundToLight.ActualSettings.VolumeM1View_RiseTime_s;
            nudVolumeM1View_Fall_Time_s.Value = (decimal)_soundToLight.ActualSettings.VolumeM1View_FallTime_s;

            // Shown before the percentages are loaded; the range label depends only on the indices
            // already computed by the band handlers.
            SetFFTBandIndexText();
            nudS2LSettingsPercentageON.Value = (decimal)_soundToLight.ActualSettings.S2LChannelSettings.SelectionThresholdBarOnPercentage[_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionChannel];
            nudS2LSettingsPercentageOFF.Value = (decimal)_soundToLight.ActualSettings.S2LChannelSettings.SelectionThresholdBarOffPercentage[_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionChannel];
           
            nudFastRampUp_s.Value = (decimal)_soundToLight.ActualSettings.FilterFast_RampUp;
            nudFastRampDown_s.Value = (decimal)_soundToLight.ActualSettings.FilterFast_RampDown;
            nudSlowRampUp_s.Value = (decimal)_soundToLight.ActualSettings.FilterSlow_RampUp;
            nudSlowRampDown_s.Value = (decimal)_soundToLight.ActualSettings.FilterSlow_RampDown;

            // The enum value is used as a combo index, so its order must match the six preview
            // entries in the designer list.
            cbSelectS2LBandView.SelectedIndex = (int)_soundToLight.ActualSettings.BandPreviewSelection;

            //Restore enable state
            SetEnable(wasEnabled);
        }

        private void nudSpectrumActivateDB_ValueChanged(object sender, EventArgs e)
        {
            _soundToLight.ActualSettings.SpectrumBarActivationDeltaDB = (float)((NumericUpDown)sender).Value;
        }

        private void nudSpectrumDeactivateDB_ValueChanged(object sender, EventArgs e)
        {
            _soundToLight.ActualSettings.SpectrumBarDeactivationDeltaDB = (float)((NumericUpDown)sender).Value;
        }

        private void nudSpectrumFilterHoldMinDB_ValueChanged(object sender, EventArgs e)
        {
            _soundToLight.ActualSettings.SpectrumFilterHoldMinVolumeDB = (float)((NumericUpDown)sender).Value;
        }

        private void cbS2LSettingsHighlightSelection_CheckedChanged(object sender, EventArgs e)
        {
            _soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionHighlight = cbS2LSettingsHighlightSelection.Checked;
        }

        /// <summary>
        /// The channel is stored first because the four band and threshold handlers write into the
        /// slot of the current channel. With the order reversed, loading channel 3 would overwrite
        /// the previously selected channel's values with channel 3's values.
        /// </summary>
        private void cbSelectS2LSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            _soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionChannel = cbSelectS2LSettings.SelectedIndex;

            nudS2LSettingsFirstBar.Value = (decimal)_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionFirstFreq[_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionChannel];
            nudS2LSettingsLastBar.Value = (decimal)_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionLastFreq[_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionChannel];

            nudS2LSettingsPercentageON.Value = (decimal)_soundToLight.ActualSettings.S2LChannelSettings.SelectionThresholdBarOnPercentage[_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionChannel];
            nudS2LSettingsPercentageOFF.Value = (decimal)_soundToLight.ActualSettings.S2LChannelSettings.SelectionThresholdBarOffPercentage[_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionChannel];
        }

        /// <summary>
        /// The decimal value is truncated to a whole number of Hz, and the FFT band indices are
        /// recomputed for all channel settings passed by reference.
        /// </summary>
        private void nudS2LSettingsFirstBar_ValueChanged(object sender, EventArgs e)
        {
            int val = (int)((NumericUpDown)sender).Value;
            _soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionFirstFreq[_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionChannel] = val;
            _soundToLight.CalcSpectrumIndices(ref _soundToLight.ActualSettings.S2LChannelSettings);
            
            SetFFTBandIndexText();
        }

        private void nudS2LSettingsLastBar_ValueChanged(object sender, EventArgs e)
        {
            int val = (int)((NumericUpDown)sender).Value;
            _soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionLastFreq[_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionChannel] = val;
            _soundToLight.CalcSpectrumIndices(ref _soundToLight.ActualSettings.S2LChannelSettings);

            SetFFTBandIndexText();
        }

        /// <summary>
        /// Reads the indices computed by CalcSpectrumIndices for the selected channel, giving text
        /// such as FFT Band Index: 5 - 12.
        /// </summary>
        private void SetFFTBandIndexText()
        {
            int first = _soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionFirstIndex[_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionChannel];
            int last = _soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionLastIndex[_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionChannel];
            lblFFTBandIndex.Text = "FFT Band Index: " + first.ToString() + " - " + last.ToString();
        }

        private void cbAudioDeviceSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the default entry and is stored as a null device ID. Index -1, meaning
            // nothing is selected, matches neither branch, so the stored ID stays unchanged.
            if (cbAudioDeviceSelection.SelectedIndex == 0)
            {
                _soundToLight.ActualSettings.SelectedAudioDeviceID = null;
            }
            else
            {
                if (cbAudioDeviceSelection.SelectedIndex > 0 && cbAudioDeviceSelection.SelectedIndex <= _soundToLight.AvailableAudioDevices.Count)
                {
                    _soundToLight.ActualSettings.SelectedAudioDeviceID = _soundToLight.AvailableAudioDevices[cbAudioDeviceSelection.SelectedIndex - 1].DeviceID;
                }
            }     

            //Determine Sample Rate
            int sampleRate = -1;
            // A null ID or an ID missing from the list leaves sampleRate at -1, which hides the
            // warning. For example, a 96000 Hz device shows it and a 44100 Hz device hides it.
            for (int i=0; i < _soundToLight.AvailableAudioDevices.Count; i++)
            {
                if (_soundToLight.AvailableAudioDevices[i].DeviceID == _soundToLight.ActualSettings.SelectedAudioDeviceID)
                {
                    sampleRate = (int)_soundToLight.AvailableAudioDevices[i].DeviceFormat.SampleRate;
                    break;
                }
            }

            if ((sampleRate == -1) || (sampleRate == 48000) || (sampleRate == 44100))
            {
                pictBoxAudioDeviceWarning.Visible = false;
                lblAudioSourceWarningText.Visible = false;
            }
            else
            {
                pictBoxAudioDeviceWarning.Visible = true;
                lblAudioSourceWarningText.Visible = true;
            }    
        }
        
        private void nudVolumeCorrection_dB_ValueChanged(object sender, EventArgs e)
        {
            _soundToLight.ActualSettings.VolumeM1View_GainCorrection_dB = (float)((NumericUpDown)sender).Value;
        }

        private void nudVolumeM1View_Rise_Time_s_ValueChanged(object sender, EventArgs e)
        {
            _soundToLight.ActualSettings.VolumeM1View_RiseTime_s = (double)((NumericUpDown)sender).Value;
        }

        private void nudVolumeM1View_Fall_Time_s_ValueChanged(object sender, EventArgs e)
        {
            _soundToLight.ActualSettings.VolumeM1View_FallTime_s = (double)((NumericUpDown)sender).Value;
        }

        /// <summary>
        /// When the form is owned, top-level and set to CenterParent, it is centered over the owner
        /// by hand. For example, an owner at (100,100) sized 1200x800 and a 1000x500 form give
        /// (100+600-500, 100+400-250) = (200, 250).
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            if (this.Owner != null && this.Parent == null && this.StartPosition == FormStartPosition.CenterParent)
            {
                this.Location = new Point(Owner.Location.X + Owner.Width / 2 - this.Width / 2, Owner.Location.Y + Owner.Height / 2 - this.Height / 2);
            }
            
        }

        private void nudS2LSettingsPercentageON_ValueChanged(object sender, EventArgs e)
        {
            // The value goes into the slot of the current channel, so the channel must be set
            // before this box is updated.
            _soundToLight.ActualSettings.S2LChannelSettings.SelectionThresholdBarOnPercentage[_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionChannel] = (int)((NumericUpDown)sender).Value;
         }

        private void nudS2LSettingsPercentageOFF_ValueChanged(object sender, EventArgs e)
        {
            _soundToLight.ActualSettings.S2LChannelSettings.SelectionThresholdBarOffPercentage[_soundToLight.ActualSettings.S2LChannelSettings.SpectrumSelectionChannel] = (int)((NumericUpDown)sender).Value;
        }

        private void nudFastRampUp_s_ValueChanged(object sender, EventArgs e)
        {
            _soundToLight.ActualSettings.FilterFast_RampUp = (double)((NumericUpDown)sender).Value;
        }

        private void nudFastRampDown_s_ValueChanged(object sender, EventArgs e)
        {
            _soundToLight.ActualSettings.FilterFast_RampDown = (double)((NumericUpDown)sender).Value;
        }

        private void nudSlowRampUp_s_ValueChanged(object sender, EventArgs e)
        {
            _soundToLight.ActualSettings.FilterSlow_RampUp = (double)((NumericUpDown)sender).Value;
        }

        private void nudSlowRampDown_s_ValueChanged(object sender, EventArgs e)
        {
            _soundToLight.ActualSettings.FilterSlow_RampDown = (double)((NumericUpDown)sender).Value;
        }

        /// <summary>
        /// Runs every 2000 ms as set in the designer; the null checks cover ticks that arrive
        /// before the engine or its channel object exists. N0 rounds to whole BPM, for example
        /// 127.6 shows as 128.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if ((_soundToLight != null) && (_soundToLight._s2lChanels != null))
            {
                lblBPM.Text = _soundToLight._s2lChanels.ActualBPM.ToString("N0") + " BPM (Band:" + _soundToLight._s2lChanels.ActualBPMSourceBandIndex.ToString() + ")";
            }
        }

        private void cbSelectS2LBandView_SelectedIndexChanged(object sender, EventArgs e)
        {
            _soundToLight.ActualSettings.BandPreviewSelection = cbSelectS2LBandView.SelectedIndex;
        }

        /// <summary>
        /// A user close hides the form and cancels the close, so the form and its running engine
        /// survive and can be shown again with the same state.
        /// </summary>
        private void SoundToLightSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
            {
                this.Hide();
                Owner.BringToFront();
                e.Cancel = true;
            }
            else
            {
            this.Close();
            }
        }      
        
        private void SoundToLightSettingsForm_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            _soundToLight.ActualSettings.SelectedAudioDeviceID = _soundToLight.ActualSettings.SelectedAudioDeviceID;
            // Passes the live settings object itself, the same instance the handlers keep editing
            // after the save.
            saveSettings(_soundToLight.ActualSettings);
        }

        /// <summary>
        /// Replacing the settings alone would leave the controls stale, so InitialSettingsToUI
        /// follows and pushes the defaults into every control.
        /// </summary>
        private void btnLoadDefault_Click(object sender, EventArgs e)
        {
            _soundToLight.ActualSettings = _soundToLight.GetDefaultSettings();
            InitialSettingsToUI();
        }

        /// <summary>
        /// Close raises FormClosing, whose handler decides between hiding and closing.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnEnable_EnabledChanged(object sender, EventArgs e)
        {           
        }

        private void btnAudioDeviceRefresh_Click(object sender, EventArgs e)
        {            
        }

        /// <summary>
        /// Rebuilds the entries from AvailableAudioDevices every time the box is clicked, stopping
        /// and restarting the engine around the rebuild.
        /// </summary>
        private void CbAudioDeviceSelection_Click(object sender, EventArgs e)
        {
             RefreshAudioDeviceList();
        }

        /// <summary>
        /// Spectrum updates are held for the whole drag and resumed in ResizeEnd; the two calls
        /// must stay paired.
        /// </summary>
        private void SoundToLightSettingsForm_ResizeBegin(object sender, EventArgs e)
        {
            cynerelFullSpectrumView1.BeginUpdate();
            cynerelFullSpectrumView2.BeginUpdate();
        }

        private void SoundToLightSettingsForm_ResizeEnd(object sender, EventArgs e)
        {
            cynerelFullSpectrumView1.EndUpdate();
            cynerelFullSpectrumView2.EndUpdate();
        }

        private void CynerelFullSpectrumView1_RequestToolTipText(object sender, torvaDor.FullSpectrumView.RequestToolTipTextEventArgs e)
        {
            // A negative result means the bar has no frequency, and the tooltip is suppressed.
            int iFFTFrequencyFromBandIndex = _soundToLight.GetFFTFrequencyFromBandIndex(e.BarIndex);
            if (iFFTFrequencyFromBandIndex >= 0)
            {
                string lsFreqText;
                if (iFFTFrequencyFromBandIndex < 1000)
                {
                    lsFreqText = iFFTFrequencyFromBandIndex.ToString() + " Hz";
                }
                else
                {
                    // Values from 1000 Hz up are shown in kHz with three decimals, for example
                    // 12345 gives 12.345 kHz, with the current culture's decimal separator.
                    lsFreqText = ((double)iFFTFrequencyFromBandIndex / 1000).ToString("F3") + " kHz";
                }

                e.ToolTipText = "Index = " + e.BarIndex.ToString() + Environment.NewLine +
                                "f = " + lsFreqText;
            }
            else
            {
                e.DoNotShowToolTip = true;
            }
        }

        /// <summary>
        /// Each bar in this view stands for one S-&gt;L channel, so the bar index is used as an
        /// index into the channel combo's entries: bar 3 shows Sound-&gt;Light 3, and indices
        /// outside the eight entries show no tooltip.
        /// </summary>
        private void CynerelFullSpectrumView2_RequestToolTipText(object sender, torvaDor.FullSpectrumView.RequestToolTipTextEventArgs e)
        {
            if (e.BarIndex < 0 || e.BarIndex >= this.cbSelectS2LSettings.Items.Count)
            {
                e.DoNotShowToolTip = true;
            }
            else
            {
                e.ToolTipText = this.cbSelectS2LSettings.Items[e.BarIndex].ToString();
            }        
        }

        /// <summary>
        /// Themes draws the form's border again on every paint.
        /// </summary>
        private void SoundToLightSettingsForm_Paint(object sender, PaintEventArgs e)
        {
            Themes.DrawFormBorder(sender, e.Graphics);
        }

        /// <summary>
        /// Disposes the designer components, such as the BPM timer, and the engine, setting both to
        /// null so a second Dispose call skips them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }

                if (_soundToLight != null)
                {
                    _soundToLight.Dispose();
                    _soundToLight = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
