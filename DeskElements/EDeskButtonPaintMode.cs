namespace DeskElements
{
  /// <summary>
  /// Defines what a SelvaNex can paint on the screen as
  /// </summary>
  public enum EDeskButtonPaintMode
  {
    /// <summary>
    /// DirectDraw is value 0, so it is the default for an unset field.
    /// </summary>
    DirectDraw,
    BitmapStandalone,
    BitmapSender,
    BitmapReceiver
  }
}
