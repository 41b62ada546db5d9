using System.Drawing;

namespace ColorConstants
{
    /// <summary>
    /// The PC colours a desk button can give as its MIDI feedback colour; a MIDI mapping's colour
    /// table has one entry for each of them.
    /// </summary>
    public static class FeedbackColorConstants
    {
        public static readonly Color[] FeedbackColors =
        {
            Color.Black, Color.White, Color.Red, Color.Green, Color.Blue, Color.Yellow,
            Color.Cyan, Color.Magenta, Color.Orange, Color.Purple, Color.Pink, Color.Lime
        };
    }
}
