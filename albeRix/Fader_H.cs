/*
 * Implements a horizontal fader control: a track bar surrounded by a painted colored strip with
 * the fader number turned on its side, a caption, and the current value at the right. Every track
 * bar change goes through trackBar1_ValueChanged, which rebuilds the value text, repaints only the
 * value area and then raises ValueChanged. The value text depends on ValueDisplayMode and, in
 * speed mode, on a nonlinear mapping of 0..100 to a multiplier from 0.1 to 10. Right clicks on the
 * control or the track bar jump the value according to RightClickMode and take the same change
 * path.
 */
using JalnoVia;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing;


namespace albeRix
{

	public class Fader_H : UserControl
	{
		private System.Drawing.Rectangle valueRect;
		/// <summary>
		/// Color of the left strip; it starts as BackColor and repaints when set.
		/// </summary>
		private System.Drawing.Color feedbackColor;
		private EFaderRightClickMode rightClickMode;
		private int faderNo;
		private string _text;
		/// <summary>
		/// Cached value text that OnPaint draws; only updateValueLabel writes it.
		/// </summary>
		private string _valueText;
		private IContainer components;
		private System.Windows.Forms.TrackBar trackBar1;
		private EFaderValueDisplayMode valueDisplayMode = EFaderValueDisplayMode.DimmerPercent;

		public Fader_H()
		{
			this.InitializeComponent();
			this.feedbackColor = this.BackColor;
			// Set from the current size, so a width of 250 gives x 187. It must match the x
			// where OnPaint draws the value text.
			this.valueRect = new System.Drawing.Rectangle(base.Width - 60 - 3, 1, 62, base.Height - 2);
			// Builds the first value text, so the starting value of 0 shows as "0%" in the default
			// mode.
			this.updateValueLabel();
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			// Feedback strip, 20 px wide and inset 3 px from the left, top and bottom.
			e.Graphics.FillRectangle(new System.Drawing.SolidBrush(this.FeedbackColor), 3, 3, 20, base.Height - 6);
			string faderString = this.faderNo.ToString();
			using (System.Drawing.Font font = new System.Drawing.Font("Segoe UI", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point))
			{
				System.Drawing.Size size = System.Windows.Forms.TextRenderer.MeasureText(faderString, font);
				int dx = 1;
				if (dx < 0)
				{
					dx = 0;
				}
				// Turned -90 degrees, the text runs upward from (dx, dy), so its measured width
				// acts as its height; with Height 40 and a width of 14, dy is 40 - 13 - 2 = 25 and
				// the text spans y 11 to 25.
				int dy = base.Height - (base.Height - size.Width) / 2 - 2;
				if (dy < 0)
				{
					dy = 0;
				}
				this.DrawRotatedTextAt(e.Graphics, -90f, faderString, dx, dy, font, new System.Drawing.SolidBrush(JalnoVia.Themes.ContrastColor(this.FeedbackColor)));
			}
			faderString = this._text;
			using (System.Drawing.Font font2 = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point))
			{
				System.Drawing.Size size2 = System.Windows.Forms.TextRenderer.MeasureText(faderString, font2);
				int dx = 26;
				if (dx < 0)
				{
					dx = 0;
				}
				// The caption starts right of the strip at x 26 and is centered vertically by its
				// measured height.
				int dy2 = base.Height / 2 - size2.Height / 2;
				if (dy2 < 0)
				{
					dy2 = 0;
				}
				this.DrawRotatedTextAt(e.Graphics, 0f, faderString, dx, dy2, font2, new System.Drawing.SolidBrush(JalnoVia.Themes.ContrastColor(this.BackColor)));
			}
			faderString = this._valueText;
			using (System.Drawing.Font font3 = new System.Drawing.Font("Microsoft Sans Serif", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point))
			{
				System.Drawing.Size size3 = System.Windows.Forms.TextRenderer.MeasureText(faderString, font3);
				int dx = base.Width - 60 - 3;
				if (dx < 0)
				{
					dx = 0;
				}
				int dy3 = base.Height / 2 - size3.Height / 2;
				if (dy3 < 0)
				{
					dy3 = 0;
				}
				this.DrawRotatedTextAt(e.Graphics, 0f, faderString, dx, dy3, font3, new System.Drawing.SolidBrush(JalnoVia.Themes.ContrastColor(this.BackColor)));
			}
			// The border is drawn last so it lies over everything painted before it; the -1 keeps
			// the right and bottom edges inside the client area.
			e.Graphics.DrawRectangle(new System.Drawing.Pen(new System.Drawing.SolidBrush(this.ForeColor)), 0, 0, base.Width - 1, base.Height - 1);
		}

		private void DrawRotatedTextAt(System.Drawing.Graphics gr, float angle, string txt, int x, int y, System.Drawing.Font the_font, System.Drawing.Brush the_brush)
		{
			// Save and Restore keep the caller's transform, so each rotated draw leaves later
			// drawing unaffected.
			GraphicsState state = gr.Save();
			gr.ResetTransform();
			gr.RotateTransform(angle);
			// Append applies the move after the rotation, so the text turns about its own top-left
			// corner and then lands at (x, y).
			gr.TranslateTransform((float)x, (float)y, System.Drawing.Drawing2D.MatrixOrder.Append);
			gr.DrawString(txt, the_font, the_brush, 0f, 0f);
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
				// No repaint is needed, because the mode only changes what ProcessMouseDown does.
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
				// Rebuilds the text at once, so the new mode shows without waiting for a value
				// change.
				this.updateValueLabel();
			}
		}

		public int FaderNo
		{
			get
			{
				return this.faderNo;
			}
			set
			{
				this.faderNo = value;
				this.Invalidate();
			}
		}

		public string Text
		{
			get
			{
				return this._text;
			}
			set
			{
				// Skipping equal values avoids needless repaints.
				if (value != this._text)
				{
					this._text = value;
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
				// Equal or out-of-range values are dropped silently, so callers get no exception
				// from the track bar and no ValueChanged is raised for them.
				if (value != this.trackBar1.Value && value >= this.trackBar1.Minimum && value <= this.trackBar1.Maximum)
				{
					this.trackBar1.Value = value;
				}
			}
		}

		public event EventHandler ValueChanged;

		protected virtual void OnValueChanged()
		{
			if (this.ValueChanged != null)
			{
				this.ValueChanged(this, EventArgs.Empty);
			}
		}

		private void trackBar1_ValueChanged(object sender, EventArgs e)
		{
			// The label is refreshed before subscribers run, so they see matching display text.
			this.updateValueLabel();
			this.OnValueChanged();
		}

		private void updateValueLabel()
		{
			switch (this.valueDisplayMode)
			{
			case EFaderValueDisplayMode.NoValue:
				this._valueText = string.Empty;
				break;
			case EFaderValueDisplayMode.DimmerPercent:
				this._valueText = this.trackBar1.Value.ToString() + "%";
				break;
			case EFaderValueDisplayMode.speedFactor:
			{
				double num = this.getClockSpeedDisplayValue();
				// The rounded value picks the format, so 9.996 shows as "x10.0" rather than
				// "x10.00", and 3.158 shows as "x3.16".
				if (Math.Round(num, 2) < 10.0)
				{
					this._valueText = "x" + num.ToString("N2");
				}
				else
				{
					this._valueText = "x" + num.ToString("N1");
				}
				break;
			}
			}
			// Recomputed here because the control may have been resized since construction; only
			// this area is invalidated.
			this.valueRect = new System.Drawing.Rectangle(base.Width - 60 - 3, 1, 62, base.Height - 2);
			this.Invalidate(this.valueRect);
		}

		private double getClockSpeedDisplayValue()
		{
			// Maps track bar values 0..100 to -100..100, so 50 gives 0 and a result of 1.
			double num = this.trackBar1.Value * 2.0 - 100.0;
			if (num > 100.0)
			{
				num = 100.0;
			}
			if (num < -100.0)
			{
				num = -100.0;
			}
			double num2;
			// Both branches give exp(-0.023 * num), and the result is its inverse, exp(0.023 *
			// num); value 75 (num 50) gives about 3.16.
			if (num < 0.0)
			{
				num2 = 1.0 / Math.Exp(0.023 * num);
			}
			else
			{
				num2 = Math.Exp(-0.023 * num);
			}
			// The endpoints are pinned because exp(2.3) is only about 9.97, so value 0 yields
			// exactly 0.1 and value 100 exactly 10.
			if (num == -100.0)
			{
				num2 = 10.0;
			}
			if (num == 100.0)
			{
				num2 = 0.1;
			}
			double result = 1.0;
			if (num2 != 0.0)
			{
				result = 1.0 / num2;
			}
			return result;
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

		private void ProcessMouseDown(object sender, MouseEventArgs e)
		{
			// Only the right button acts; each assignment below passes through
			// trackBar1_ValueChanged when the value actually changes.
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				switch (this.rightClickMode)
				{
				case EFaderRightClickMode.SetToMax:
					this.trackBar1.Value = this.trackBar1.Maximum;
					return;
				case EFaderRightClickMode.SetToMin:
					this.trackBar1.Value = this.trackBar1.Minimum;
					return;
				case EFaderRightClickMode.SetToMiddle:
					// Integer midpoint: a range of 0 to 100 gives 50.
					this.trackBar1.Value = (this.trackBar1.Maximum + this.trackBar1.Minimum) / 2;
					return;
				case EFaderRightClickMode.ToggleMinMax:
					// Min goes to max and max goes to min; any value in between, for example 40,
					// goes to max.
					if (this.trackBar1.Value == this.trackBar1.Minimum)
					{
						this.trackBar1.Value = this.trackBar1.Maximum;
						return;
					}
					if (this.trackBar1.Value == this.trackBar1.Maximum)
					{
						this.trackBar1.Value = this.trackBar1.Minimum;
						return;
					}
					this.trackBar1.Value = this.trackBar1.Maximum;
					break;
				// NONE and any other mode do nothing.
				default:
					return;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Height is fixed at 40 by MinimumSize and MaximumSize, while width may range from 200 to
		/// 2000. The track bar is anchored on all sides, so in the default 250-wide control it
		/// spans x 90 to 186. As the width changes, it keeps 64 px clear on the right for the value
		/// area.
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
			this.trackBar1.Location = new System.Drawing.Point(90, 3);
			this.trackBar1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
			this.trackBar1.Maximum = 100;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(96, 34);
			this.trackBar1.TabIndex = 0;
			this.trackBar1.TickFrequency = 10;
			this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
			this.trackBar1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trackBar1_MouseDown);
			// 
			// Fader_H
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.trackBar1);
			this.MaximumSize = new System.Drawing.Size(2000, 40);
			this.MinimumSize = new System.Drawing.Size(200, 40);
			this.Name = "Fader_H";
			this.Size = new System.Drawing.Size(250, 40);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Fader_MouseDown);
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
