using System.Drawing;
using System.Windows.Forms;

namespace eucDIPSwitch
{
    /// <summary>
    /// Shows a device's DMX start address as the ten DIP switches that set it on the device,
    /// switch 1 being the lowest bit, with the address written above them.
    /// </summary>
    public class DIPSwitch : Control
    {
        const int SWITCH_COUNT = 10;
        int value;

        public DIPSwitch()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public int Value
        {
            get { return value; }
            set { this.value = value; Invalidate(); }
        }

        public string TextPrefix { get; set; } = "";

        /// <summary>Format of the value in the caption, as for int.ToString; empty writes it plainly.</summary>
        public string ValueFormatString { get; set; } = "";

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            string caption = TextPrefix + value.ToString(ValueFormatString);
            using (var fore = new SolidBrush(ForeColor))
            using (var pen = new Pen(ForeColor))
            {
                g.DrawString(caption, Font, fore, 2, 2);
                int top = Font.Height + 6;
                float w = (Width - 4f) / SWITCH_COUNT;
                float h = Height - top - Font.Height - 4;
                for (int i = 0; i < SWITCH_COUNT; i++)
                {
                    var slot = new RectangleF(2 + i * w + 2, top, w - 4, h);
                    g.DrawRectangle(pen, slot.X, slot.Y, slot.Width, slot.Height);
                    bool on = ((value >> i) & 1) != 0;
                    g.FillRectangle(fore, slot.X + 2, on ? slot.Y + 2 : slot.Y + slot.Height / 2, slot.Width - 3, slot.Height / 2 - 2);
                    g.DrawString((i + 1).ToString(), Font, fore, slot.X, top + h + 1);
                }
            }
        }
    }
}
