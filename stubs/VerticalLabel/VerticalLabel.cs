// Stand-in for randz.CustomControls.VerticalLabel (an outside label control): the desk shows its
// product name upright along the right edge in one. Draws Text rotated by 270 degrees with the
// chosen text rendering, on a transparent background when asked.
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace randz.CustomControls
{
    public enum DrawMode { Default, GdiPlus }

    public class VerticalLabel : Control
    {
        public VerticalLabel()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
        }

        public TextRenderingHint RenderingMode { get; set; }
        public DrawMode TextDrawMode { get; set; }

        private bool transparentBackground;
        public bool TransparentBackground
        {
            get => transparentBackground;
            set { transparentBackground = value; BackColor = value ? Color.Transparent : SystemColors.Control; }
        }

        public override string Text { get => base.Text; set { base.Text = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = RenderingMode;
            e.Graphics.TranslateTransform(0, Height);
            e.Graphics.RotateTransform(270);
            using (Brush b = new SolidBrush(ForeColor))
                e.Graphics.DrawString(Text, Font, b, 0, 0);
        }
    }
}
