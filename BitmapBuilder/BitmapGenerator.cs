/*
 * Draws a square bitmap of equal pie sectors, one per color, either on a circle inset one pixel or
 * on an enlarged circle clipped by the bitmap edges. The short overloads just fix the shape and
 * wrap one color in an array.
 */
using System.Drawing;

namespace BitmapBuilder
{
    public static class BitmapGenerator
    {        
        public enum EShape { Rectangle, Circle }

        public static Bitmap GenerateBitmapRect(int size, Color[] colors, int AngleOffset = 0)
        {
            return GenerateBitmap(EShape.Rectangle, size, colors, AngleOffset);
        }
        public static Bitmap GenerateBitmapRect(int size, Color clr)
        {
            return GenerateBitmap(EShape.Rectangle, size, new Color[] { clr }, 0);
        }
        public static Bitmap GenerateBitmapCircle(int size, Color[] colors, int AngleOffset = 0)
        {
            return GenerateBitmap(EShape.Circle, size, colors, AngleOffset);
        }
        public static Bitmap GenerateBitmapCircle(int size, Color clr)
        {
            return GenerateBitmap(EShape.Circle, size, new Color[] { clr }, 0);
        }

        public static Bitmap GenerateBitmap(EShape shape, int size, Color[] colors, int AngleOffset = 0)
        {
            // No colors gives null rather than a bitmap.
            if (colors == null || colors.Length == 0) return null;

            Bitmap img = new Bitmap(size, size);  // create a new bitmap      
            int rectsize = size - 2;
            int rectoffs = 1;
            switch (shape)
            {
                case EShape.Circle:
                    rectsize = size - 2;
                    rectoffs = 1;
                break;
                case EShape.Rectangle:
                    // Enlarges the diameter by 1.42 and centers it: size 32 gives rectsize 42 and
                    // rectoffs -5, so the circle overhangs and is clipped.
                    rectsize = (int)((size - 2)*1.42);
                    rectoffs = (size - rectsize) / 2;
                    break;
            }


            using (Graphics g = Graphics.FromImage(img))
            {
                // use a brush to draw over the image

                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                // Integer sweep per sector: 3 colors give 120 degrees each, while 7 give 51,
                // covering 357 degrees in total.
                int val = 360 / colors.Length;

                for (int i = 0; i < colors.Length; i++)
                {
                    // Angles run clockwise from the x axis, and AngleOffset rotates all sectors
                    // together.
                    g.FillPie(new SolidBrush(colors[i]), rectoffs, rectoffs, rectsize, rectsize, i * val+AngleOffset , val);
                }
            }

            return img;
        }
    }
}
