/*
 * A vertical fader control built from a UserControl hosting a 0–100 vertical TrackBar. The
 * control's own OnPaint draws a coloured feedback strip along the bottom, the fader number, a
 * caption rotated to read upwards and a rotated value readout in the top strip. When the track bar
 * value changes, trackBar1_ValueChanged runs updateValueLabel, which formats _valueText per
 * ValueDisplayMode and repaints only valueRect, then raises ValueChanged. A right click on the
 * track bar or on the control body goes to ProcessMouseDown, which snaps the value per
 * RightClickMode and so runs that same value-change path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

using JalnoVia;

namespace eucFader_V
{
    public class Fader_V : UserControl
    {
        /// <summary>
        /// The strip repainted when the value text changes. Its top 63 pixels hold the value text,
        /// which is drawn upwards from y = 63.
        /// </summary>
        private Rectangle valueRect;
        private Color    feedbackColor;
        /// <summary>
        /// Zero-initialised to SetToMax, the first enum member, which matches the DefaultValue
        /// attribute on RightClickMode.
        /// </summary>
        private EFaderRightClickMode rightClickMode;
        private EFaderValueDisplayMode valueDisplayMode = EFaderValueDisplayMode.DimmerPercent;

        private int faderNo;
        private string _text;
        private string _valueText;

        public Fader_V()
        {
            // Must run first: updateValueLabel below reads trackBar1, which is created here.
            InitializeComponent();
            // The strip starts in the background colour, so it blends in until FeedbackColor is
            // set.
            this.feedbackColor = this.BackColor;
            // The width is taken once, from the 40-pixel designer size, and is not recomputed on
            // resize.
            this.valueRect = new Rectangle(1, 1, this.Width - 2, 63);
            // Builds the initial "0%" text, since DimmerPercent is the default mode and the track
            // bar starts at 0.
            this.updateValueLabel();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

            // draw the feedback box
            e.Graphics.FillRectangle(new SolidBrush(this.FeedbackColor)
                                   , 3
                                   , this.Height - 3 - 20
                                   , this.Width - 6
                                   , 20
                                   );

            // draw the Fader number
            string sTxt2Meas = this.faderNo.ToString();
            // The number is drawn unrotated, centred across the width and sitting 3 pixels above
            // the bottom over the feedback strip. That is why its brush contrasts with
            // FeedbackColor and not BackColor.
            using (Font font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point))
            {
                Size sz = TextRenderer.MeasureText(sTxt2Meas, font);
                int x = this.Width/2 - sz.Width/2;
                if(x<0)
                {
                    x = 0;
                }
                int y = this.Height - sz.Height - 3;
                if(y<0)
                {
                    y = 0;
                }

                DrawRotatedTextAt(e.Graphics, 0, sTxt2Meas, x, y, font, new SolidBrush(Themes.ContrastColor(this.FeedbackColor)));
            }

            // draw the Fader text
            sTxt2Meas = this._text;
            using (Font font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point))
            {
                Size sz = TextRenderer.MeasureText(sTxt2Meas, font);
                // After a -90 degree rotation the text's measured height becomes its horizontal
                // extent, so centring uses sz.Height. The caption starts just above the 20-pixel
                // strip and runs upwards.
                int x = (this.Width / 2 - sz.Height / 2);
                if (x < 0)
                {
                    x = 0;
                }
                int y = this.Height - 26;
                if (y < 0)
                {
                    y = 0;
                }

                DrawRotatedTextAt(e.Graphics, -90, sTxt2Meas, x, y, font, new SolidBrush(Themes.ContrastColor(this.BackColor)));
            }

            // draw the Fader value text
            sTxt2Meas = this._valueText;
            using (Font font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point))
            {
                Size sz = TextRenderer.MeasureText(sTxt2Meas, font);
                // The value text uses the same centring as the caption, shifted one pixel right.
                // It starts at the bottom edge of valueRect and grows upwards into it.
                int x = (this.Width / 2 - sz.Height / 2) + 1;
                if (x < 0)
                {
                    x = 0;
                }
                int y = 63;
                if (y < 0)
                {
                    y = 0;
                }

                DrawRotatedTextAt(e.Graphics, -90, sTxt2Meas, x, y, font, new SolidBrush(Themes.ContrastColor(this.BackColor)));
            }

            // draw a frame box around the user control itself
            e.Graphics.DrawRectangle(new Pen(new SolidBrush(this.ForeColor)), 0, 0, this.Width - 1, this.Height - 1);

        }

        /// <summary>
        /// Rotation is set first and translation is appended, so (x, y) is the screen position of
        /// the text origin. An angle of -90 makes the text read bottom to top. ResetTransform
        /// discards any caller transform, and Save/Restore puts it back afterwards.
        /// </summary>
        private void DrawRotatedTextAt(Graphics gr, float angle, string txt, int x, int y, Font the_font, Brush the_brush)
        {
            // Save the graphics state.
            GraphicsState state = gr.Save();
            gr.ResetTransform();

            // Rotate.
            gr.RotateTransform(angle);

            // Translate to desired position. Be sure to append 
            // the rotation so it occurs after the rotation.
            gr.TranslateTransform(x, y, MatrixOrder.Append);

            // Draw the text at the origin.
            gr.DrawString(txt, the_font, the_brush, 0, 0);

            // Restore the graphics state.
            gr.Restore(state);
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public Color FeedbackColor
        {
            get
            {
                return this.feedbackColor;
            }
            set
            {
                this.feedbackColor = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(EFaderRightClickMode.SetToMax)]
        public EFaderRightClickMode RightClickMode
        {
            get
            {
                return this.rightClickMode;
            }
            set
            {
                // No repaint is needed because this only affects right-click handling.
                this.rightClickMode = value;
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(EFaderValueDisplayMode.DimmerPercent)]
        public EFaderValueDisplayMode ValueDisplayMode
        {
            get
            {
                return this.valueDisplayMode;
            }
            set
            {
                this.valueDisplayMode = value;
                // Reformats at once so a mode change is shown without waiting for a value change.
                this.updateValueLabel();
            }
        }
        public int FaderNo
        {
            get
            {
                return faderNo;
            }
            set
            {
                faderNo = value;
                this.Invalidate();
            }
        }



        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                // Skips the repaint when the caption is unchanged.
                if (value != _text)
                {
                    _text = value;
                    this.Invalidate();
                }
            }
        }

        public int Value
        {
            get
            {
                return this.trackBar1.Value;
            }
            set
            {
                // Out-of-range values are ignored instead of reaching TrackBar, which would throw.
                // A changed value raises trackBar1's ValueChanged and therefore this control's
                // ValueChanged.
                if (value != this.trackBar1.Value &&
                    value >= this.trackBar1.Minimum && value <= this.trackBar1.Maximum)
                {
                    this.trackBar1.Value = value;
                }
            }
        }

        public event EventHandler ValueChanged;
        protected virtual void OnValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }
            
        /// <summary>
        /// Runs for every change: user dragging, the Value setter and right-click snapping. The
        /// label is refreshed before subscribers are notified.
        /// </summary>
        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
            this.updateValueLabel();
            this.OnValueChanged();
        }

        private void updateValueLabel()
        {
            switch (this.valueDisplayMode)
            {
                case EFaderValueDisplayMode.NoValue:
                    this._valueText = String.Empty;
                    break;
                case EFaderValueDisplayMode.DimmerPercent:
                    this._valueText = this.trackBar1.Value.ToString() + "%";
                    break;
                case EFaderValueDisplayMode.speedFactor:

                    double spd = this.getClockSpeedDisplayValue();
                    // Rounding before the comparison sends 9.996 to the N1 branch, showing "x10.0"
                    // instead of "x10.00". Value 100 gives 10.0 and "x10.0"; value 0 gives 0.1 and
                    // "x0.10".
                    if (Math.Round(spd, 2) < 10.0)
                    {
                        this._valueText = "x" + spd.ToString("N2");
                    }
                    else
                    {
                        this._valueText = "x" + spd.ToString("N1");
                    }
                    break;
                default:
                    break;
            }
            this.Invalidate(this.valueRect);
        }

        /// <summary>
        /// Maps the 0..100 position to -100..100 and returns exp(0.023 * set). Both branches
        /// compute dblSpd as exp(-0.023 * set), and the factor is its inverse. Example: value 50
        /// gives set 0 and factor 1, shown as "x1.00". Value 75 gives set 50 and factor about 3.16.
        /// The endpoints are forced to exactly 10 and 0.1 because exp(2.3) is about 9.97.
        /// </summary>
        private double getClockSpeedDisplayValue()
        {
            double dblSet  = this.trackBar1.Value * 2 - 100;
            // Keeps set within -100..100 even if the track bar range is changed.
            if (dblSet > 100)
            {
                dblSet = 100;
            }
            if (dblSet < -100)
            {
                dblSet = -100;
            }

            double dblSpd;
            if (dblSet < 0)
            {
                dblSpd = 1 / Math.Exp(0.023 * dblSet);
            }
            else
            {
                dblSpd = Math.Exp(-0.023 * dblSet);
            }
            if (dblSet == -100)
            {
                dblSpd = 10;
            }
            if (dblSet == 100)
            {
                dblSpd = 0.1;
            }

            double clockSpeedFactor = 1;
            if (dblSpd != 0)
            {
                clockSpeedFactor = 1 / dblSpd;
            }
            
            return clockSpeedFactor;
        }

        private void trackBar1_MouseDown(object sender, MouseEventArgs e)
        {
            this.ProcessMouseDown(sender, e);
        }

        private void Fader_MouseDown(object sender, MouseEventArgs e)
        {
            this.ProcessMouseDown(sender, e);
        }

        private void lblText_MouseDown(object sender, MouseEventArgs e)
        {
            this.ProcessMouseDown(sender, e);
        }

        private void lblValue_MouseDown(object sender, MouseEventArgs e)
        {
            this.ProcessMouseDown(sender, e);
        }

        /// <summary>
        /// Only the right button is handled; left clicks keep the TrackBar's default behaviour.
        /// Assigning an unchanged value raises no ValueChanged. With the 0..100 range, SetToMiddle
        /// gives 50. ToggleMinMax goes to Minimum only from Maximum and to Maximum from anywhere
        /// else. NONE has no case, so nothing happens.
        /// </summary>
        private void ProcessMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                switch (this.rightClickMode)
                {
                    case EFaderRightClickMode.SetToMax:
                        this.trackBar1.Value = this.trackBar1.Maximum;
                        break;
                    case EFaderRightClickMode.SetToMin:
                        this.trackBar1.Value = this.trackBar1.Minimum;
                        break;
                    case EFaderRightClickMode.SetToMiddle:
                        this.trackBar1.Value = (this.trackBar1.Maximum + this.trackBar1.Minimum) / 2;
                        break;
                    case EFaderRightClickMode.ToggleMinMax:
                        if (this.trackBar1.Value == this.trackBar1.Minimum)
                        {
                            this.trackBar1.Value = this.trackBar1.Maximum;
                            break;
                        }
                        if (this.trackBar1.Value == this.trackBar1.Maximum)
                        {
                            this.trackBar1.Value = this.trackBar1.Minimum;
                            break;
                        }
                        this.trackBar1.Value = this.trackBar1.Maximum;
                        break;
                }
            }
        }

        /// <summary>
        /// components holds designer-created components. trackBar1 is a child control and is
        /// disposed through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TrackBar trackBar1;

        /// <summary>
        /// The track bar is anchored on all four sides and stretches vertically with the control.
        /// It starts at y = 67, below the value strip, and at the default height of 250 it leaves
        /// 90 pixels at the bottom for the caption and feedback strip. The size limits fix the
        /// width at 40 pixels and allow heights from 200 to 2000.
        /// </summary>
        private void InitializeComponent()
        {
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // trackBar1
            // 
            this.trackBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBar1.AutoSize = false;
            this.trackBar1.Location = new System.Drawing.Point(3, 67);
            this.trackBar1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.trackBar1.Maximum = 100;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBar1.Size = new System.Drawing.Size(34, 93);
            this.trackBar1.TabIndex = 0;
            this.trackBar1.TickFrequency = 10;
            this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            this.trackBar1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trackBar1_MouseDown);
            // 
            // Fader_V
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.trackBar1);
            this.MaximumSize = new System.Drawing.Size(40, 2000);
            this.MinimumSize = new System.Drawing.Size(40, 200);
            this.Name = "Fader_V";
            this.Size = new System.Drawing.Size(40, 250);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Fader_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Chooses what ProcessMouseDown does with a right click.
    /// </summary>
    public enum EFaderRightClickMode
    {
        SetToMax,
        SetToMin,
        SetToMiddle,
        ToggleMinMax,
        /// <summary>
        /// Right click does nothing (the fader panel's inactive and dimmer faders).
        /// </summary>
        NONE
    }

    /// <summary>
    /// Chooses how updateValueLabel formats the readout: blank, the raw value followed by "%", or
    /// the speed factor prefixed with "x".
    /// </summary>
    public enum EFaderValueDisplayMode
    {
        NoValue,
        DimmerPercent,
        speedFactor
    }
}
