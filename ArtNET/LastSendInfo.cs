using System;
using System.Collections.Generic;
using System.Linq;

namespace ArtNET
{
    /// <summary>
    /// Remembers, per port address, the last DMX frame sent, when it went out and its sequence
    /// number. A frame goes out when its data differ from the last one or when the last one went
    /// out SendInterval_ms or more ago, so unchanged universes are still refreshed.
    /// </summary>
    internal static class LastSendInfo
    {
        public static int SendInterval_ms { get; set; } = 1000;

        private class Entry
        {
            public byte[] Data;
            public DateTime SendTime;
            public byte Sequence;
        }

        private static readonly Dictionary<PortAddress, Entry> entries = new Dictionary<PortAddress, Entry>();

        public static void Clear()
        {
            lock (entries)
            {
                entries.Clear();
            }
        }

        /// <summary>
        /// The sequence counts 1 to 255 and then starts again at 1, as 0 in ArtDmx means that
        /// sequencing is off.
        /// </summary>
        public static bool NeedsToSend(PortAddress address, byte[] data, int length, out byte sequence)
        {
            byte[] frame = data.Take(length < 0 ? data.Length : length).ToArray();
            lock (entries)
            {
                if (!entries.TryGetValue(address, out Entry entry))
                {
                    entry = new Entry();
                    entries.Add(address, entry);
                }

                if (entry.Data != null && entry.Data.SequenceEqual(frame) && (DateTime.Now - entry.SendTime).TotalMilliseconds < SendInterval_ms)
                {
                    sequence = entry.Sequence;
                    return false;
                }

                entry.Data = frame;
                entry.SendTime = DateTime.Now;
                entry.Sequence = (byte)(entry.Sequence == 255 ? 1 : entry.Sequence + 1);
                sequence = entry.Sequence;
                return true;
            }
        }
    }
}
