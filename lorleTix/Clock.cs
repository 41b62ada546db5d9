/*
 * Shows the current local time in a UserControl, either as an analog dial drawn over a bitmap
 * plate or as digital text scaled to fill the control. A 250 ms timer set up in the designer polls
 * the clock and requests a repaint only when the second has changed. Clock_Paint then reads
 * DateTime.Now itself and picks its drawing path from ClockMode, using the two analog properties
 * for the plate image and the seconds-hand color. Double-clicking the control steps ClockMode
 * through the enum values and raises ClockModeChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace lorleTix {
    public partial class Clock: UserControl {
        private Clock.EClockMode clockMode = Clock.EClockMode.Digital;
        private Color analogSecondsColor = Color.Red;
        private EAnalogClockPlateColor analogClockPlateColor = EAnalogClockPlateColor.Black;
        /// <summary>
        /// Starts at -1, which no DateTime.Second value (0–59) can match, so the first timer tick
        /// always forces a repaint.
        /// </summary>
        private int displaySecond_LZ = -1;


        public Clock() {
            InitializeComponent();
        }


        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(Clock.EClockMode.Digital)]
        public Clock.EClockMode ClockMode {
            get => this.clockMode;
            set {
                if (value != this.clockMode) {
                    this.clockMode = value;
                    this.Invalidate();
                }
            }
        }


        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(typeof(Color), "Red")]
        public Color AnalogSecondsColor {
            get => this.analogSecondsColor;
            set {
                if (value != this.analogSecondsColor) {
                    this.analogSecondsColor = value;
                    this.Invalidate();
                }
            }
        }


        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(EAnalogClockPlateColor.Black)]
        public EAnalogClockPlateColor AnalogClockPlateColor {
            get => this.analogClockPlateColor;
            set {
                if (value != this.analogClockPlateColor) {
                    this.analogClockPlateColor = value;
                    this.Invalidate();
                }
            }
        }


        /// <summary>
        /// With a 250 ms interval, each new second is detected within about a quarter second, while
        /// the other three ticks cause no repaint.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e) {
            if (this.displaySecond_LZ != DateTime.Now.Second) {
                this.displaySecond_LZ = DateTime.Now.Second;
                this.Invalidate();
            }
        }


        private void Clock_Paint(object sender, PaintEventArgs e) {
            Graphics graph = e.Graphics;
            graph.SmoothingMode = SmoothingMode.AntiAlias;
            graph.InterpolationMode = InterpolationMode.HighQualityBicubic;

            var center = new PointF(this.Width / 2f, this.Height / 2f);
            // The radius is half the smaller side, rounded down, and clamped to 1 so pen widths
            // and bitmap sizes stay positive on a zero-size control; for example, 200x120 gives
            // center (100, 60) and radius 60.
            int radius = Math.Min(this.Width, this.Height) / 2;
            if (radius < 1) radius = 1;

            switch (this.ClockMode) {
                case EClockMode.Analog:
                case EClockMode.AnalogWithSeconds:
                    // The default branch serves Black and any undeclared value; None skips the
                    // plate but still draws the hands.
                    switch (this.AnalogClockPlateColor) {
                        default:
                            using (var bmp = Properties.Resources.Uhr_Schwarz) {
                                graph.DrawImage(bmp, center.X - radius, center.Y - radius, radius * 2, radius * 2);
                            }
                            break;
                        case EAnalogClockPlateColor.White:
                            using (var bmp = Properties.Resources.Uhr_Weiss) {
                                graph.DrawImage(bmp, center.X - radius, center.Y - radius, radius * 2, radius * 2);
                            }
                            break;
                        case EAnalogClockPlateColor.DodgerBlue:
                            using (var bmp = Properties.Resources.Uhr_DodgerBlue) {
                                graph.DrawImage(bmp, center.X - radius, center.Y - radius, radius * 2, radius * 2);
                            }
                            break;
                        case EAnalogClockPlateColor.None:
                            break;
                    }

                    // calcVectorEndpoint measures angles counterclockwise from the positive X
                    // axis, so adding 90 puts zero at twelve o'clock and subtracting the time's
                    // share of 360 turns the hands clockwise; at 3:00, 90 - 3/12*360 = 0, pointing
                    // right.
                    const double ANGLE_OFFSET = +90;

                    //Draw the Hours
                    using (var brush = new SolidBrush(this.ForeColor))
                    using (var pen = new Pen(brush, radius * 0.07f)) {
                        pen.Alignment = PenAlignment.Center;
                        pen.StartCap = LineCap.Round;
                        pen.EndCap = LineCap.Round;
                        // The hour hand includes the minute fraction, and hours 13–23 simply wrap
                        // past a full turn; 15:30 gives 90 - 15.5/12*360 = -375, the same as -15,
                        // just below three o'clock.
                        PointF cente2 = this.calcVectorEndpoint(center, radius * 0.6, ANGLE_OFFSET - (DateTime.Now.Hour + DateTime.Now.Minute / 60d) / 12 * 360);
                        graph.DrawLine(pen, center, cente2);
                    }

                    //Draw the Minutes
                    using (var brush = new SolidBrush(this.ForeColor))
                    using (var pen = new Pen(brush, radius * 0.04f)) {
                        pen.Alignment = PenAlignment.Center;
                        pen.StartCap = LineCap.Round;
                        pen.EndCap = LineCap.Round;
                        // Whole minutes only, so the minute hand jumps once per minute instead of
                        // sweeping.
                        PointF cente2 = this.calcVectorEndpoint(center, radius * 0.85, ANGLE_OFFSET - DateTime.Now.Minute / 60d * 360);
                        graph.DrawLine(pen, center, cente2);
                    }

                    //Draw the seconds, if indicated
                    if (this.ClockMode == EClockMode.AnalogWithSeconds) {
                        using (var brush = new SolidBrush(this.AnalogSecondsColor))
                        using (var pen = new Pen(brush, radius * 0.01f)) {
                            pen.Alignment = PenAlignment.Center;
                            pen.StartCap = LineCap.Round;
                            pen.EndCap = LineCap.Round;
                            PointF cente2 = this.calcVectorEndpoint(center, radius * 0.9, ANGLE_OFFSET - DateTime.Now.Second / 60d * 360);
                            graph.DrawLine(pen, center, cente2);
                        }
                    }

                    break;
                // Serves Digital and DigitalWithSeconds; "T" and "t" are the current culture's
                // long and short time patterns.
                default:   //Digital
                    //Determine the most appropriate String and font

                    var text = this.ClockMode == EClockMode.DigitalWithSeconds
                        ? DateTime.Now.ToString("T")
                        : DateTime.Now.ToString("t");

                    // create new font and measure the output height and characters
                    var fontFamily = new FontFamily(this.Font.Name); // the FontFamily

                    // get the Line and Em Height for the 'Pt to Pixel' conversion calculation
                    var pointheightLine = fontFamily.GetCellAscent(this.Font.Style);
                    var pointheightEm = fontFamily.GetEmHeight(this.Font.Style);

                    // get the font's physical size, emSize ...
                    float pointFontSize = pointheightEm * radius * 2 / pointheightLine;
                    //..and cap it to the minimal allowed size from .Net
                    if (pointFontSize < 1) pointFontSize = 1;

                    var tFont = new Font(fontFamily, pointFontSize, this.Font.Style);

                    // how big will this string be
                    var textSize = graph.MeasureString(text, tFont);

                    //Produce the image to draw
                    using (var centBmp = new Bitmap((int)textSize.Width, radius * 2)) {
                        using (Graphics centGraph = Graphics.FromImage(centBmp)) {
                            var centFormat = new StringFormat();
                            centFormat.Alignment = StringAlignment.Center;
                            centFormat.LineAlignment = StringAlignment.Center;

                            centGraph.DrawString(text, tFont, new SolidBrush(this.ForeColor), new RectangleF(0, 0, centBmp.Width * 1.05f, centBmp.Height * 1.05f), centFormat);
                        }

                        //Draw the image onto the graphics object,
                        //scaled to the correct dimensions

                        //Produce the bounding size
                        double fY = (double)this.Width / (double)centBmp.Width; //Fy von Faktor Y
                        double fX = (double)this.Height / (double)centBmp.Height; //Fx von Faktor X

                        int width = (int)((double)centBmp.Width * Math.Min(fY, fX));
                        int height = (int)((double)centBmp.Height * Math.Min(fY, fX));

                        // Centers the scaled bitmap; a 200x60 control with a 150x60 bitmap gives
                        // factors 1.33 and 1.0, so the bitmap is drawn at 150x60 at x = 25, y = 0.
                        graph.DrawImage(centBmp, (this.Width - width) / 2, (this.Height - height) / 2, width, height);
                    }
                    break;

            }
            return;
        }


        /// <summary>
        /// Converts degrees to radians and polar coordinates to an offset; dY is subtracted because
        /// screen Y grows downward, so start (100, 60), length 50 and angle 90 give (100, 10),
        /// straight up.
        /// </summary>
        private PointF calcVectorEndpoint(PointF start, double betrag, double winkel) {
            double angle = winkel * Math.PI / 180; //sets the angle
            float dX = (float)(betrag * Math.Cos(angle));
            float dY = (float)(betrag * Math.Sin(angle));

            return new PointF(start.X + dX, start.Y - dY);
        }


        /// <summary>
        /// The declaration order is the order in which a double-click cycles the modes.
        /// </summary>
        public enum EClockMode {
            Analog,
            AnalogWithSeconds,
            Digital,
            DigitalWithSeconds
        }

        /// <summary>
        /// None draws no plate image at all.
        /// </summary>
        public enum EAnalogClockPlateColor {
            None,
            Black,
            White,
            DodgerBlue
        }

        private void Clock_DoubleClick(object sender, EventArgs e) {
            // Enum.GetValues returns the values sorted by their underlying value, which here is
            // the declaration order.
            var currMode = (Clock.EClockMode[])Enum.GetValues(typeof(Clock.EClockMode));
            int currModeID = Array.IndexOf(currMode, this.ClockMode) + 1; // get the index of the item and add 1
            // Wraps around: DigitalWithSeconds sits at index 3, so the next index, 4, equals the
            // length and the mode returns to Analog.
            this.ClockMode = currMode.Length == currModeID
                ? currMode[0]
                : currMode[currModeID];

            this.Invalidate();
            // Raised only after a double-click, with empty event data.
            OnClockModeChanged(EventArgs.Empty);
        }


        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler ClockModeChanged;
        /// <summary>
        /// Protected and virtual so derived controls can hook the change; the null-conditional call
        /// makes a missing subscriber harmless.
        /// </summary>
        protected virtual void OnClockModeChanged(EventArgs e) {
            ClockModeChanged?.Invoke(this, e);
        }
    }
}
