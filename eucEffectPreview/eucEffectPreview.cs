/*
 * Animates a preview of an effect path held as parallel X and Y position arrays. A 20 ms timer
 * redraws the whole control on every tick: background, center cross, every position as a small
 * dot, and the current frame as a larger dot in the spot color. CalcConstants computes the dot
 * size, scale and center, and the drawing Graphics. It runs once at construction before the timer
 * starts, and again on every resize, so each tick reads those shared fields. The shown frame
 * advances on each tick and wraps at the end of the data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace eucEffectPreview
{
    public class eucEffectPreview : UserControl
    {
        /// <summary>
        /// While this is null, each tick only shows the no-data label and draws nothing.
        /// </summary>
        public EffectData.EffectValueTable EffectValues;
        /// <summary>
        /// Index into X and Y of the highlighted entry; the label shows it divided by
        /// STEPS_PER_GRAD with integer division, so it reads whole degrees.
        /// </summary>
        int ActualFrame = 0;
        Graphics gfxExtern;
        /// <summary>
        /// Full diameter of the current spot; the other entries are drawn at half of it.
        /// </summary>
        int gfxDotSize;

        /// <summary>
        /// Half of the drawable extent, used as the scale for a position of 1 on each axis.
        /// </summary>
        int AreaWidth_2;
        int AreaHeight_2;
        int MiddleX;
        int MiddleY;

        public bool UseFade = false;

        public Color SpotColor { get { return spotColor; } set { spotColor = value; } }
        public Color PreviewColor { get { return previewColor; } set { previewColor = value; } }
        Color spotColor = Color.White;
        Color previewColor = Color.DimGray;

        private IContainer components;
        private Timer tmrRedraw;
        private Label lblNoData;
        private Label lblFrame;

        public eucEffectPreview()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();
            CalcConstants();
            // The timer starts only after the sizes are computed.
            tmrRedraw.Enabled = true;
        }
        private void tmrRedraw_Tick(object sender, EventArgs e)
        {
            if (EffectValues == null)
            {
                lblNoData.Visible = true;
                return;
            }
            lblNoData.Visible = false;
            lblFrame.Text = "Angle: " +
                (ActualFrame / EffectData.GlobalConstants.STEPS_PER_GRAD).ToString() + "°";
            // Each frame is drawn off-screen first and then copied in one step.
            Bitmap MirrorBitmap = new Bitmap(Width, Height);
            Graphics tempGfx = Graphics.FromImage(MirrorBitmap);
            DrawBackground(ref tempGfx);
            DrawCenterCross(ref tempGfx);
            // Y must hold at least as many entries as X.
            for (int i = 0; i < EffectValues.X.Length; i++)
            {
                DrawPosition(ref tempGfx, EffectValues.X[i], EffectValues.Y[i], previewColor, gfxDotSize / 2);
            }
            // Catches an index left past the end, for example after a shorter table is assigned,
            // before it is used.
            if (ActualFrame >= EffectValues.X.Length)
                ActualFrame = 0;
            // After the reset this is false only when X is empty, and then no spot is drawn.
            if (ActualFrame < EffectValues.X.Length)
                DrawPosition(ref tempGfx, EffectValues.X[ActualFrame], EffectValues.Y[ActualFrame], spotColor, gfxDotSize);
            // Mono draws through a CreateGraphics Graphics only when it is flushed.
            try { gfxExtern.DrawImage(MirrorBitmap, 0, 0); gfxExtern.Flush(); } catch { }
            // The bitmap is made again on every tick, so both objects are released here.
            MirrorBitmap.Dispose();
            tempGfx.Dispose();

            // Each tick moves one degree of STEPS_PER_GRAD entries ahead, then wraps to the start.
            ActualFrame += EffectData.GlobalConstants.STEPS_PER_GRAD;
            if (ActualFrame >= EffectValues.X.Length)
                ActualFrame = 0;
        }

        /// <summary>
        /// Maps a position to pixels around the center and fills a circle of DotSize centered on
        /// it.
        /// </summary>
        private void DrawPosition(ref Graphics gfx, double x, double y, Color clr, int DotSize)
        {
            int ActX, ActY;
            // Positions run from -1 to 1 on each axis. With a 200x200 control the dot is 10, so x
            // = 1 gives 95 + 100 - 5 = 190, and the dot just reaches the right edge.
            ActX = (int)(AreaWidth_2 * x) + MiddleX - DotSize / 2;
            // Y is negated because screen coordinates grow downward.
            ActY = (int)(AreaHeight_2 * -y) + MiddleY - DotSize / 2;
            using (SolidBrush brush = new SolidBrush(clr))
                gfx.FillEllipse(brush, ActX, ActY, DotSize, DotSize);
        }
        /// <summary>
        /// Both lines span twice gfxDotSize through the center, so they scale with the control.
        /// </summary>
        private void DrawCenterCross(ref Graphics gfx)
        {
            using (Pen pen = new Pen(spotColor))
            {
                gfx.DrawLine(pen, MiddleX - gfxDotSize, MiddleY, MiddleX + gfxDotSize, MiddleY);
                gfx.DrawLine(pen, MiddleX, MiddleY - gfxDotSize, MiddleX, MiddleY + gfxDotSize);
            }
        }
        /// <summary>
        /// Painting the full bitmap hides the previous frame, since each tick starts from a new,
        /// blank bitmap.
        /// </summary>
        private void DrawBackground(ref Graphics gfx)
        {
            using (SolidBrush brush = new SolidBrush(BackColor))
                gfx.FillRectangle(brush, 0, 0, Width, Height);
        }
        private void CalcConstants()
        {
            // The dot is a twentieth of the smaller side. A half-dot margin keeps the outermost
            // dots inside the control.
            gfxDotSize = Math.Min(Width, Height) / 20;
            AreaWidth_2 = (Width - gfxDotSize) / 2;
            // Odd remainders are dropped, so for a height of 201 with a dot of 10 this gives 95.
            AreaHeight_2 = (Height - gfxDotSize) / 2;
            MiddleX = Width / 2;
            MiddleY = Height / 2;
            // This is re-created on every resize so that drawing covers the new size.
            gfxExtern = CreateGraphics();
            gfxExtern.Clear(BackColor);
        }

        /// <summary>
        /// The next tick uses the recomputed values; no redraw is forced here.
        /// </summary>
        private void eucEffectPreview_SizeChanged(object sender, EventArgs e)
        {
            CalcConstants();
        }
        /// <summary>
        /// The timer was created inside components, so disposing it here also stops the ticks.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The no-data label is anchored on all four sides, so it stretches with the control and
        /// keeps its text centered.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrRedraw = new System.Windows.Forms.Timer(this.components);
            this.lblNoData = new System.Windows.Forms.Label();
            this.lblFrame = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tmrRedraw
            // 
            this.tmrRedraw.Interval = 20;
            this.tmrRedraw.Tick += new System.EventHandler(this.tmrRedraw_Tick);
            // 
            // lblNoData
            // 
            this.lblNoData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNoData.BackColor = System.Drawing.Color.Transparent;
            this.lblNoData.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoData.Location = new System.Drawing.Point(0, 0);
            this.lblNoData.Name = "lblNoData";
            this.lblNoData.Size = new System.Drawing.Size(150, 150);
            this.lblNoData.TabIndex = 0;
            this.lblNoData.Text = "NO\r\nDATA";
            this.lblNoData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFrame
            // 
            this.lblFrame.AutoSize = true;
            this.lblFrame.BackColor = System.Drawing.Color.Transparent;
            this.lblFrame.Location = new System.Drawing.Point(3, 0);
            this.lblFrame.Name = "lblFrame";
            this.lblFrame.Size = new System.Drawing.Size(57, 13);
            this.lblFrame.TabIndex = 1;
            this.lblFrame.Text = "Frame: xxx";
            // 
            // eucEffectPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.lblFrame);
            this.Controls.Add(this.lblNoData);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "eucEffectPreview";
            this.SizeChanged += new System.EventHandler(this.eucEffectPreview_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
