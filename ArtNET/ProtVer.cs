/*
 * Writes and checks the big-endian Art-Net protocol version field, which sits at bytes 10–11
 * unless another offset is given.
 */
using System;

namespace ArtNET
{

    #region ProtVer

    internal static class ProtVer
    {
        internal const ushort ART_PROTOCOL_VERSION = 14;

        internal static void Generate(ref byte[] packet, int Offset = 10)
        {
            Helpers.UInt16ToArray(ART_PROTOCOL_VERSION, ref packet, Offset, Helpers.EEndianess.BigEndian);
        }

        internal enum EArtProtVerState { ProtocolVersionOK = 0, ProtocolVersionTooLow = -1 }

        internal static EArtProtVerState Check(byte[] packet, int Offset = 10)
        {
            UInt16 Protocol_Version = Helpers.ArrayToUInt16(packet, Offset, Helpers.EEndianess.BigEndian);

            // A version of zero is accepted like any value of 14 or more; only versions 1 through
            // 13 count as too low.
            if (Protocol_Version == 0)
                return EArtProtVerState.ProtocolVersionOK;

            return (Protocol_Version >= ART_PROTOCOL_VERSION) ? EArtProtVerState.ProtocolVersionOK : EArtProtVerState.ProtocolVersionTooLow;
        }
    }

    #endregion ProtVer

}
