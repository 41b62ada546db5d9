namespace DeskElements
{
  /// <summary>
  /// Defines a set of standard sizes for a SelvaNex
  /// </summary>
  public enum EDeskButtonSizeMode
  {
    /// <summary>
    /// AUTO is -1, so the enum's default value is Size80x80, not AUTO.
    /// </summary>
    AUTO = -1,
    Size80x80 = 0,
    Size100x100 = 1,
    Size100x80 = 2,
  }

}
