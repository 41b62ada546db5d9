/*
 * Draws an image to the left of the text in grid cells, both for ordinary text cells and for row
 * header cells. Setting Image widens the style's left padding by the image width, and painting
 * then puts the image inside that padding, so it stays clear of the text drawn after the padding.
 * Both cell types share one static drawing routine, and each Clone copies the image reference so
 * that copies made from a template or by the grid keep their image.
 */
using System.Drawing;
using System.Windows.Forms;

namespace allaNix
{
    /// <summary>
    /// A text column whose cells show an image in front of the text.
    /// </summary>
    public class TextAndImageColumn : DataGridViewTextBoxColumn
    {
        public TextAndImageColumn()
        {
            // Every new cell in this column is copied from this template, so cells added to the
            // grid can carry an image.
            CellTemplate = new TextAndImageCell();
        }
    }

    /// <summary>
    /// A text cell that draws its image left of the text; setting the image makes room for it in
    /// the left padding.
    /// </summary>
    public class TextAndImageCell : DataGridViewTextBoxCell
    {
        private Image image;

        /// <summary>
        /// The setter changes only the left padding and keeps top, right and bottom. For example, a
        /// 16-pixel-wide image gives a left padding of 16, and null sets it back to 0.
        /// </summary>
        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                Padding p = Style.Padding;
                Style.Padding = new Padding(value == null ? 0 : value.Width, p.Top, p.Right, p.Bottom);
            }
        }

        public override object Clone()
        {
            TextAndImageCell c = (TextAndImageCell)base.Clone();
            // The field is assigned on the clone directly, which leaves the clone's padding
            // exactly as the base copied it.
            c.image = image;
            return c;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The base draws the background, border and text, with the text already moved right by
            // the left padding; the image is drawn afterwards, over the empty padding.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            PaintImage(graphics, cellBounds, image, cellStyle.Padding.Left);
        }

        /// <summary>
        /// Places the image so its right edge sits at the padding edge, centred vertically. With
        /// cellBounds at X 10, Y 20 and height 30, a 16x16 image and padding 16, it lands at (10,
        /// 27). A null image draws nothing.
        /// </summary>
        internal static void PaintImage(Graphics graphics, Rectangle cellBounds, Image image, int paddingLeft)
        {
            if (image == null)
                return;
            // The clip is set inside a container, so EndContainer restores the caller's clip and
            // an image larger than the cell is cut off at its edge.
            var container = graphics.BeginContainer();
            graphics.SetClip(cellBounds);
            graphics.DrawImageUnscaled(image, cellBounds.X + paddingLeft - image.Width, cellBounds.Y + (cellBounds.Height - image.Height) / 2);
            graphics.EndContainer(container);
        }
    }

    /// <summary>
    /// A row header cell that draws an image left of its text.
    /// </summary>
    public class TextAndImageRowHeaderCell : DataGridViewRowHeaderCell
    {
        private Image image;

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                Padding p = Style.Padding;
                // Reserves 4 pixels beyond the image width; Paint adds another 2 before the text
                // starts.
                Style.Padding = new Padding(value == null ? 0 : value.Width + 4, p.Top, p.Right, p.Bottom);
            }
        }

        public override object Clone()
        {
            TextAndImageRowHeaderCell c = (TextAndImageRowHeaderCell)base.Clone();
            c.image = image;
            return c;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The text is drawn here, right of the image (the base cell ignores the padding).
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
            TextAndImageCell.PaintImage(graphics, cellBounds, image, cellStyle.Padding.Left);
            if ((paintParts & DataGridViewPaintParts.ContentForeground) != 0)
            {
                // The text starts 2 pixels past the padding. With padding 20 on a cell at X 0 that
                // is 100 wide, the rectangle starts at X 22 and is 78 wide.
                Rectangle text = new Rectangle(cellBounds.X + cellStyle.Padding.Left + 2, cellBounds.Y, cellBounds.Width - cellStyle.Padding.Left - 2, cellBounds.Height);
                TextRenderer.DrawText(graphics, formattedValue as string, cellStyle.Font, text, cellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.WordBreak);
            }
        }
    }
}
