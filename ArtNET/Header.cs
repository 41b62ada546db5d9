namespace ArtNET
{
    #region Header

    /// <summary>
    /// Every Art-Net packet starts with the ID "Art-Net" and a terminating zero in bytes 0-7,
    /// followed by the OpCode, low byte first, in bytes 8-9.
    /// </summary>
    internal static class Header
    {
        private static readonly byte[] ID = { (byte)'A', (byte)'r', (byte)'t', (byte)'-', (byte)'N', (byte)'e', (byte)'t', 0x00 };

        internal enum EArtHeaderState { VALID = 0, PACKET_TOO_SHORT = -1, INVALID_ID = -2 }

        internal static void Generate(ref byte[] packet, EOpCode opCode)
        {
            ID.CopyTo(packet, 0);
            Helpers.UInt16ToArray((ushort)opCode, ref packet, 8, Helpers.EEndianess.LittleEndian);
        }

        /// <summary>
        /// The OpCode is read but not checked here; the receiver drops OpCodes EOpCode lacks.
        /// </summary>
        internal static EArtHeaderState Check(byte[] packet, out EOpCode opCode)
        {
            opCode = 0;
            if (packet.Length < 10)
                return EArtHeaderState.PACKET_TOO_SHORT;

            for (int i = 0; i < ID.Length; i++)
            {
                if (packet[i] != ID[i])
                    return EArtHeaderState.INVALID_ID;
            }

            opCode = (EOpCode)Helpers.ArrayToUInt16(packet, 8, Helpers.EEndianess.LittleEndian);
            return EArtHeaderState.VALID;
        }
    }

    internal static class ArtNetSocket
    {
        internal const ushort ArtNetPort = 0x1936;
    }

    #endregion Header

}
