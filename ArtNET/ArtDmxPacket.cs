/*
 * Carries one DMX frame: port address, sequence, physical byte, 512 channel bytes, timestamp.
 */
using System;

namespace ArtNET
{
    public class ArtDmxPacket
    {
        public PortAddress ArtNetAddress;
        public byte Sequence;
        public byte Physical;
        public byte[] DmxBytes = new byte[512];
        public DateTime TimeStamp;
    }
}
