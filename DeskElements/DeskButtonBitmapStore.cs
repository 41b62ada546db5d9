using System.Drawing;

namespace DeskElements
{
  /// <summary>
  /// Define a set of bitmaps to draw a button with
  /// </summary>
  public class DeskButtonBitmapStore
  {
    /// <summary>
    /// Getter and setter for the On Bitmap
    /// </summary>
    public Bitmap OnBitmap { get; set; }

    /// <summary>
    /// Getter and setter for the Off Bitmap
    /// </summary>
    public Bitmap OffBitmap { get; set; }

  }

}
