using System;
using System.Globalization;
using System.Linq;

namespace MidiIO
{
    /// <summary>
    /// MIDI bytes as the hex text the mapping editor shows, e.g. {0x90, 0x3C} is "90 3C".
    /// </summary>
    public static class Helpers
    {
        public static string ByteArrayToHexText(byte[] data)
        {
            return string.Join(" ", data.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// Reads hex bytes separated by blanks; empty text gives no bytes, other text throws a
        /// FormatException.
        /// </summary>
        public static byte[] HexTextToByteArray(string text)
        {
            return (text ?? string.Empty)
                .Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(t => byte.Parse(t, NumberStyles.HexNumber, CultureInfo.InvariantCulture))
                .ToArray();
        }
    }
}
