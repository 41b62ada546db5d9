/*
 * A compact tempo display: a label shows the BPM with one decimal, four small panels mark the
 * current beat, and TAP and SYNC buttons report presses with a timestamp through events. A context
 * menu picks the BPM source, and the Mode setter keeps the menu check marks, the TAP button's
 * visibility and the highlight colour in step with it. The highlight colour is cached in
 * _actualBeatForeColor, which GetActualBeatForeColor recomputes from Mode and the three per-source
 * colours and which displayBeat uses. The host drives the display by setting BPM and Beat and
 * reacts to the raised events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace belneVio
{
    public partial class BeatView : UserControl
    {
        /// <summary>
        /// Beat index: 0 to 3 lights one panel, and any other value hides all four.
        /// </summary>
        private double _bpm;
        private int _beat;
        private EBPMSource _mode;

        private Color _beatForeColorAutoFullRange = Color.DodgerBlue;
        private Color _beatForeColorAutoHipHop = Color.Lime;
        private Color _beatForeColorManual = Color.OrangeRed;
        /// <summary>
        /// Cached highlight colour for the current Mode; it must be recomputed whenever Mode or any
        /// per-source colour changes, or the panels keep the old colour.
        /// </summary>
        private Color _actualBeatForeColor = Color.Transparent;
        private Color _beatBackColor = Color.Transparent;

        public BeatView()
        {
            InitializeComponent();
            this.Mode = EBPMSource.Audio_FullRange;
            this.BPM = 120;
            // -1 differs from the default 0, so the setter runs displayBeat and the panels start
            // hidden.
            this.Beat = -1;

            JalnoVia.Themes.SetControlColor(this, true);
        }

        [Browsable(true)]
        public event MouseEventHandler TapMouseDown;
        [Browsable(true)]
        public event MouseEventHandler SyncMouseDown;
        /// <summary>
        /// Raised by the menu handlers whenever an item becomes checked, including when Mode is set
        /// from code and changes which item is checked.
        /// </summary>
        [Browsable(true)]
        public event EventHandler BPMSouceChanged;

        [Browsable(true)]
        public double BPM
        {
            get
            {
                return this._bpm;
            }

            set
            {
                this._bpm = value;
                displayBPM();
            }
        }
        private void displayBPM()
        {
            // "F1" always gives one decimal, so 120 shows as 120.0, with the decimal separator of
            // the current culture.
            string text = this._bpm.ToString("F1");
            // The label is only assigned when the text actually changes, so repeated equal values
            // cause no label updates.
            if (this.lblBPM.Text != text)
                this.lblBPM.Text = text;
        }

        [Browsable(true)]
        public int Beat
        {
            get
            {
                return this._beat;
            }

            set
            {
                // Setting the same beat again does no redraw; colour changes redraw through their
                // own setters instead.
                if (this._beat != value)
                {

                    this._beat = value;
                    displayBeat();
                }
            }
        }

        [Browsable(true)]
        public Color BeatForeColorAutoFullRange
        {
            get
            {
                return _beatForeColorAutoFullRange;
            }

            set
            {
                _beatForeColorAutoFullRange = value;
                // The cached colour is refreshed before redrawing so the lit panel shows the new
                // colour at once if this source is active.
                _actualBeatForeColor = GetActualBeatForeColor();
                displayBeat();
            }
        }

        [Browsable(true)]
        public Color BeatForeColorAutoHipHop
        {
            get
            {
                return _beatForeColorAutoHipHop;
            }

            set
            {
                _beatForeColorAutoHipHop = value;
                _actualBeatForeColor = GetActualBeatForeColor();
                displayBeat();
            }
        }

        [Browsable(true)]
        public Color BeatForeColorManual
        {
            get
            {
                return _beatForeColorManual;
            }

            set
            {
                _beatForeColorManual = value;
                _actualBeatForeColor = GetActualBeatForeColor();
                displayBeat();
            }
        }

        [Browsable(true)]
        public Color ActualBeatForeColor
        {
            get
            {
                return _actualBeatForeColor;
            }
        }

        [Browsable(true)]
        public Color BeatBackColor
        {
            get
            {
                return _beatBackColor;
            }

            // Only the unlit panels use this colour, so no recomputation of the highlight is
            // needed.
            set
            {
                _beatBackColor = value;
                displayBeat();
            }
        }

        private Color GetActualBeatForeColor()
        {
            // Besides choosing the colour, this tints each menu item with its source's colour, so
            // the menu works as a colour legend.
            audioFullRangeToolStripMenuItem.BackColor = _beatForeColorAutoFullRange;
            audioHipHopToolStripMenuItem.BackColor = _beatForeColorAutoHipHop;
            manualTapToolStripMenuItem.BackColor = _beatForeColorManual;

            switch (Mode)
            {
                case EBPMSource.Audio_FullRange:
                    return _beatForeColorAutoFullRange;
                case EBPMSource.Audio_HipHop:
                    return _beatForeColorAutoHipHop;
                case EBPMSource.Manual:
                    return _beatForeColorManual;
                default:
                    // A Mode that matches none of the three cases gets white.
                    return Color.White;
            }
        }

        private void displayBeat()
        {
            switch (_beat)
            {
                case 0:
                    setBeatPanelsVisible(true);
                    this.panelBeat1.BackColor = this._actualBeatForeColor;
                    this.panelBeat2.BackColor = this._beatBackColor;
                    this.panelBeat3.BackColor = this._beatBackColor;
                    this.panelBeat4.BackColor = this._beatBackColor;
                    return;
                case 1:
                    setBeatPanelsVisible(true);
                    this.panelBeat1.BackColor = this._beatBackColor;
                    this.panelBeat2.BackColor = this._actualBeatForeColor;
                    this.panelBeat3.BackColor = this._beatBackColor;
                    this.panelBeat4.BackColor = this._beatBackColor;
                    return;
                case 2:
                    setBeatPanelsVisible(true);
                    this.panelBeat1.BackColor = this._beatBackColor;
                    this.panelBeat2.BackColor = this._beatBackColor;
                    this.panelBeat3.BackColor = this._actualBeatForeColor;
                    this.panelBeat4.BackColor = this._beatBackColor;
                    return;
                case 3:
                    setBeatPanelsVisible(true);
                    this.panelBeat1.BackColor = this._beatBackColor;
                    this.panelBeat2.BackColor = this._beatBackColor;
                    this.panelBeat3.BackColor = this._beatBackColor;
                    this.panelBeat4.BackColor = this._actualBeatForeColor;
                    return;
                // Negative values, the -1 set by the constructor, and 4 or more all end here.
                default:
                    setBeatPanelsVisible(false);
                    return;
            }
        }

        private void setBeatPanelsVisible(bool value)
        {
            this.panelBeat1.Visible = value;
            this.panelBeat2.Visible = value;
            this.panelBeat3.Visible = value;
            this.panelBeat4.Visible = value;
        }

        public DateTime TapDateTime { get; private set; }

        private void btnTap_MouseDown(object sender, MouseEventArgs e)
        {
            // The timestamp is stored before the event is raised, so handlers can read TapDateTime
            // for this press.
            this.TapDateTime = DateTime.Now;
            TapMouseDown?.Invoke(this, e);
            TelteTro.iuFormPositionUtils.SetMouseToControlCenter(this.btnTap);
        }

        public DateTime SyncDateTime { get; private set; }

        private void btnSync_MouseDown(object sender, MouseEventArgs e)
        {
            this.SyncDateTime = DateTime.Now;
            SyncMouseDown?.Invoke(this, e);
            TelteTro.iuFormPositionUtils.SetMouseToControlCenter(this.btnSync);
        }

        /// <summary>
        /// Presses on the labels, the beat panels and the control's background are wired here and
        /// count as a tap, but unlike the TAP button they do not call the positioning helper.
        /// </summary>
        private void BeatView_MouseDown(object sender, MouseEventArgs e)
        {
            this.TapDateTime = DateTime.Now;
            TapMouseDown?.Invoke(this, e);
        }

        private void audioFullRangeToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking an item by clicking it raises CheckedChanged too; only a newly checked
            // item changes Mode.
            if (audioFullRangeToolStripMenuItem.Checked == true)
            {
                this.Mode = EBPMSource.Audio_FullRange;
                BPMSouceChanged?.Invoke(this, new System.EventArgs());
            }
        }

        private void audioHipHopToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (audioHipHopToolStripMenuItem.Checked == true)
            {
                // Setting Mode re-enters through the Checked assignments in its setter, but the
                // item that is already checked does not fire again, so the recursion stops.
                this.Mode = EBPMSource.Audio_HipHop;
                BPMSouceChanged?.Invoke(this, new System.EventArgs());
            }
        }

        private void manualTapToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (manualTapToolStripMenuItem.Checked == true)
            {
                this.Mode = EBPMSource.Manual;
                BPMSouceChanged?.Invoke(this, new System.EventArgs());
            }

            // Runs whether the item was checked or unchecked, so the TAP button follows this
            // item's check mark.
            btnTap.Visible = manualTapToolStripMenuItem.Checked;
        }

        [Browsable(true)]
        public EBPMSource Mode
        {
            get
            {
                return this._mode;
            }

            set
            {
                // The smallest and largest members of EBPMSource set the valid range, so adding a
                // member to the enum extends it without changes here.
                EBPMSource maxValue = Enum.GetValues(typeof(EBPMSource)).Cast<EBPMSource>().Max();
                EBPMSource minValue = Enum.GetValues(typeof(EBPMSource)).Cast<EBPMSource>().Min();

                // Out-of-range values wrap: one below the smallest member becomes the largest, and
                // one above the largest becomes the smallest, so callers can step through sources
                // by adding or subtracting 1.
                if (value < minValue)
                    this._mode = maxValue;
                else if (value > maxValue)
                    this._mode = minValue;
                else
                    this._mode = value;

                // Changing these Checked values fires the menu handlers, which set Mode again and
                // raise BPMSouceChanged for the newly checked item.
                manualTapToolStripMenuItem.Checked = this._mode == EBPMSource.Manual;
                audioFullRangeToolStripMenuItem.Checked = this._mode == EBPMSource.Audio_FullRange;
                audioHipHopToolStripMenuItem.Checked = this._mode == EBPMSource.Audio_HipHop;
                btnTap.Visible = this._mode == EBPMSource.Manual;

                // The colour must be recomputed after _mode is stored, since
                // GetActualBeatForeColor reads Mode.
                _actualBeatForeColor = GetActualBeatForeColor();

                displayBeat();
            }
        }
    }
}
