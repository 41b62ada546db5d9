/*
 * Builds and parses raw Art-Net UDP payloads as byte arrays. Each builder sizes a buffer, lets
 * Header.Generate fill the bytes before offset 10 with the packet identity and opcode, writes the
 * protocol version at bytes 10–11 through ProtVer.Generate (ArtPollReply skips this), and then
 * writes opcode-specific fields. Most parsers check the length and, for some opcodes, the protocol
 * version, then read the same offsets back, returning null or an error status when a check fails.
 * GetArtDmxData keeps one ArtDmxPacket per port address in a list that the caller owns, and
 * updates that entry in place for each received frame.
 */
using System;
using System.Net;
using System.Linq;
using System.Collections.Generic;
using evreVo;

namespace ArtNET
{

    #region PacketBuilder

    internal static class PacketBuilder
    {
        /// <summary>
        /// Returns a 14-byte ArtPoll in which the TalkToMe flags at byte 12 and the priority code
        /// at byte 13 follow the version field.
        /// </summary>
        public static byte[] BuildArtPollPacket(TalkToMeFlags TalkToMe, EPriorityCode Priority)
        {
            byte[] packet = new byte[14];

            Header.Generate(ref packet, EOpCode.OpPoll);
            ProtVer.Generate(ref packet);

            packet[12] = (byte)TalkToMe;
            packet[13] = (byte)Priority;

            return packet;
        }

        /// <summary>
        /// Both outputs are null when the packet is shorter than 14 bytes or its version field
        /// fails ProtVer.Check. The opcode is not examined here, so the caller must already know
        /// the packet is an ArtPoll, and the packet must not be null.
        /// </summary>
        public static void GetArtPollParametersFromPacket(byte[] packet, out TalkToMeFlags? TalkToMe, out EPriorityCode? Priority)
        {

            if (packet.Length < 14)
            {
                DebugLog.WriteLogEntry("Packet too small to read packet!", LogLevel.DEBUG);
                TalkToMe = null;
                Priority = null;

                return;
            }

            if (ProtVer.Check(packet) != ProtVer.EArtProtVerState.ProtocolVersionOK)
            {
                DebugLog.WriteLogEntry("Art-Net Protcol Version mismatch. Value must be >= " + ProtVer.ART_PROTOCOL_VERSION + ".", LogLevel.DEBUG);
                TalkToMe = null;
                Priority = null;

                return;
            }

            TalkToMe = (TalkToMeFlags)packet[12];
            Priority = (EPriorityCode)packet[13];

        }

        /// <summary>
        /// No version field is written here; everything from offset 10 onward is left to
        /// PollReplyData.WriteToBuffer inside the 239-byte buffer.
        /// </summary>
        public static byte[] BuildArtPollReplyPacket(PollReplyData ni)
        {

            byte[] packet = new byte[239];

            Header.Generate(ref packet, EOpCode.OpPollReply);
            
            ni.WriteToBuffer(ref packet, 10);

            return packet;
        }

        public static PollReplyData GetPollReplyDataFromArtPollReply(byte[] packet)
        {
            PollReplyData pollInfo = new PollReplyData();

            pollInfo.ReadFromBuffer(packet, 10);

            // The port field is the only validity check: any value other than 0x1936 (6454, the
            // Art-Net UDP port) makes the method return null.
            return (pollInfo.PortNumber == 0x1936) ? pollInfo : null;
        }

        /// <summary>
        /// A negative length means all of data is used. The declared length is forced to be at
        /// least 2, at most 512 and even by appending zero bytes counted in idxAdd. For example,
        /// length 0 gives two pad bytes, and length 3 gives one pad byte, a declared length of 4
        /// and a 22-byte packet.
        /// </summary>
        public static byte[] BuildArtDmxPacket(PortAddress artNetAddress, byte[] data, int length, byte sequence = 0, byte physical = 0)
        {
            if (length < 0)
                length = data.Length;

            // adjust max and min DMX values to comply with Art-Net specifications
            int idxAdd = 0;
            if(length < 2)
                idxAdd = 2 - length;

            if (length > 512)
                length = 512;

            // length of DMX data must be a EVEN number of bytes
            if ((length + idxAdd) % 2 != 0)
                idxAdd++;

            int idx = 0;

            idx = 12; // (Length of Header + ProtVer)
            // Only bytes that data actually holds are copied; if length exceeds data.Length, the
            // remaining slots stay zero from allocation.
            int adrCnt = Math.Min(length, data.Length);
            byte[] packet = new byte[idx + 6 + length + idxAdd];   // Header //additional data, physical, universe, length (2 bytes), dmx values

            Header.Generate(ref packet, EOpCode.OpDmx);
            ProtVer.Generate(ref packet);

            packet[12] = sequence;
            packet[13] = physical;
            // SubUni goes at byte 14 and Net at byte 15, the same positions from which
            // GetArtDmxData reads them back.
            packet[14] = artNetAddress.SubUni;
            packet[15] = artNetAddress.Net;

            // The big-endian length field includes the padding, so receivers see the even count of
            // at least 2.
            Helpers.UInt16ToArray((ushort)(length + idxAdd), ref packet, 16, Helpers.EEndianess.BigEndian);
            
            idx = 18;

            int i = 0;

            while (i < adrCnt)
                packet[idx++] = data[i++];

            while (idxAdd > 0)
            {
                packet[idx++] = 0x00;
                idxAdd--;
            }

            return packet;
        }

      /// <summary>
      /// Result of GetArtDmxData. On DataNotForListenAddress, the output index stays -1 and no
      /// entry is updated.
      /// </summary>
      public enum E_GET_ARTDMXDATA_STATUS
      {
        Error = -1,
        DataReceived = 0,
        DataNotForListenAddress = 1
      }

        /// <summary>
        /// Merges one received ArtDmx frame into dmxPackets, which the caller keeps across calls.
        /// It finds or appends the entry for the frame's port address and returns that entry's
        /// index through dmxPacketsIndex. A null listenAdresses accepts every address; otherwise
        /// frames for unlisted addresses are dropped. The opcode and version field are not checked.
        /// </summary>
        public static E_GET_ARTDMXDATA_STATUS GetArtDmxData(byte[] packet, ref List<ArtDmxPacket> dmxPackets, out int dmxPacketsIndex, List<PortAddress> listenAdresses = null)
        {
            dmxPacketsIndex = -1;

            // sanity
            if (packet == null)
            {
                DebugLog.WriteLogException(new ArgumentNullException("packet"));
                return E_GET_ARTDMXDATA_STATUS.Error;
            }

            if (packet.Length < 18)
            {
                DebugLog.WriteLogEntry("Received ArtDMX Packet with invalid size (less than 18 bytes)", LogLevel.DEBUG);
                return E_GET_ARTDMXDATA_STATUS.Error;
            }

            // create collection if not yet existing
            if (dmxPackets == null)
                dmxPackets = new List<ArtDmxPacket>();

            // Byte 15 is read as Net and byte 14 as SubUni. The equality used by Contains and
            // FindIndex compares only these two bytes and ignores FixedIPs.
            PortAddress portAddress = new PortAddress(packet[15], packet[14]);

            // receive only data for listening adresses if defined
            if (listenAdresses != null && !listenAdresses.Contains(portAddress))
              return E_GET_ARTDMXDATA_STATUS.DataNotForListenAddress;

            // get packet index for current address data
            dmxPacketsIndex = dmxPackets.FindIndex(x => x.ArtNetAddress.Equals(portAddress));

            // create a new ArtNetDMXPacket if not found for that address
            if (dmxPacketsIndex == -1)
            {
                // The address is set right after the add, so a later FindIndex for the same
                // address finds this entry instead of appending another.
                dmxPackets.Add(new ArtDmxPacket());
                dmxPacketsIndex = dmxPackets.Count - 1;
                dmxPackets[dmxPacketsIndex].ArtNetAddress = portAddress;
            }

            // set common fields
            dmxPackets[dmxPacketsIndex].Sequence = packet[12];
            dmxPackets[dmxPacketsIndex].Physical = packet[13];

            // Data defines bytes actually sent
            UInt16 dataLength = Helpers.ArrayToUInt16(packet, 16, Helpers.EEndianess.BigEndian);

            // set DMX data
            if ((dataLength > 0) && (dataLength <= dmxPackets[dmxPacketsIndex].DmxBytes.Length) && (dataLength <= packet.Length - 18))
                Array.Copy(packet, 18, dmxPackets[dmxPacketsIndex].DmxBytes, 0, dataLength);

            // No DMX values are copied when the declared length is zero, larger than DmxBytes, or
            // larger than the bytes present after offset 18. Sequence, physical and timestamp are
            // still updated, DataReceived is returned, and the entry keeps its previous DMX
            // values.
            dmxPackets[dmxPacketsIndex].TimeStamp = DateTime.Now;

            return E_GET_ARTDMXDATA_STATUS.DataReceived;
        }

        /// <summary>
        /// Returns a 14-byte ArtSync with both aux bytes zero.
        /// </summary>
        public static byte[] BuildArtSyncPacket()
        {
            byte[] packet = new byte[14];

            Header.Generate(ref packet, EOpCode.OpSync);
            ProtVer.Generate(ref packet);
            packet[12] = 0x00;   // Aux1
            packet[13] = 0x00;   // Aux2

            return packet;
        }

        /// <summary>
        /// DiagText must not be null. It is cut to 511 characters so that, with the terminating
        /// zero, the length field stays at most 512. For example, "Hi" gives a 21-byte packet with
        /// length 3 at bytes 16–17.
        /// </summary>
        public static byte[] BuildArtDiagDataPacket(string DiagText, EPriorityCode priority)
        {
            if (DiagText.Length > 511)
                DiagText = DiagText.Substring(0, 511);

            byte[] packet = new byte[18 + DiagText.Length + 1];

            Header.Generate(ref packet, EOpCode.OpDiagData);
            ProtVer.Generate(ref packet);

            packet[12] = 0x00;   // filler
            packet[13] = (byte)priority;
            packet[14] = 0x00;   // Logical port
            packet[15] = 0x00;   // spare

            Helpers.UInt16ToArray((UInt16)(DiagText.Length + 1), ref packet,16, Helpers.EEndianess.BigEndian);
            Helpers.StringToCString(DiagText, ref packet, 18, DiagText.Length + 1);

            return packet;
        }

        /// <summary>
        /// InputDisables may be null, which gives zero ports. Otherwise it may hold at most four
        /// entries, because Disables has four slots and a fifth index throws. Each true entry sets
        /// bit 0 of its port's byte at offsets 16–19; unused slots stay 0.
        /// </summary>
        public static byte[] BuildArtInputPacket(byte BindIndex, bool[] InputDisables)
        {
            UInt16 NumPorts = 0;
            byte[] Disables = new byte[4];

            if (InputDisables != null)
            {
                NumPorts = (UInt16)InputDisables.Length;

                for (int index = 0; index < NumPorts; index++)
                {
                    if (InputDisables[index])
                        Disables[index] = 0x01;
                }
            }

            byte[] packet = new byte[20];

            Header.Generate(ref packet, EOpCode.OpInput);
            ProtVer.Generate(ref packet);
            packet[12] = 0x00;
            packet[13] = BindIndex;
            Helpers.UInt16ToArray(NumPorts, ref packet, 14, Helpers.EEndianess.BigEndian);
            packet[16] = Disables[0];
            packet[17] = Disables[1];
            packet[18] = Disables[2];
            packet[19] = Disables[3];

            return packet;
        }

        /// <summary>
        /// Returns null, with BindIndex 0, when the packet is under 20 bytes or the version check
        /// fails. The port count at bytes 14–15 is clamped to 4 because only four disable bytes
        /// exist. For example, a count of 2 with bytes 0x01 and 0x00 yields {true, false}.
        /// </summary>
        public static bool[] GetArtInputDisabledInputs(byte[] packet, out byte BindIndex)
        {
            List<Boolean> retVal = new List<bool>();
            BindIndex = 0;

            if (packet.Length < 20)
            {
                DebugLog.WriteLogEntry("Packet too small to read packet!", LogLevel.DEBUG);
                return null;
            }

            if (ProtVer.Check(packet) != ProtVer.EArtProtVerState.ProtocolVersionOK)
            {
                DebugLog.WriteLogEntry("Art-Net Protcol Version mismatch. Value must be >= " + ProtVer.ART_PROTOCOL_VERSION + ".", LogLevel.DEBUG);
                return null;
            }

            BindIndex = packet[13];
            UInt16 NumPorts = Helpers.ArrayToUInt16(packet, 14, Helpers.EEndianess.BigEndian);

            if (NumPorts > 4)
                NumPorts = 4;

            for (int index = 0; index < NumPorts; index++)
            {
                retVal.Add((packet[16 + index] & 0x01) != 0);
            }

            return retVal.ToArray();
        }

        /// <summary>
        /// ProgIP and ProgMask are written as four bytes each at offsets 16 and 20, so they are
        /// expected to be IPv4; null leaves zeros. The port field at 24 carries 0x1936 for any
        /// non-zero command and 0 for command 0. Bytes 26–33 are zero padding.
        /// </summary>
        public static byte[] BuildArtIpProgPacket(EArtIpProgCommand Command, IPAddress ProgIP = null, IPAddress ProgMask = null)
        {
            byte[] packet = new byte[34];

            Header.Generate(ref packet, EOpCode.OpIpProg);
            ProtVer.Generate(ref packet);

            packet[12] = 0x00;
            packet[13] = 0x00;
            packet[14] = (byte)Command;
            packet[15] = 0x00;

            if (ProgIP != null)
                ProgIP.GetAddressBytes().CopyTo(packet, 16);
            else
            {
                packet[16] = 0x00;
                packet[17] = 0x00;
                packet[18] = 0x00;
                packet[19] = 0x00;
            }

            if (ProgMask != null)
                ProgMask.GetAddressBytes().CopyTo(packet, 20);
            else
            {
                packet[20] = 0x00;
                packet[21] = 0x00;
                packet[22] = 0x00;
                packet[23] = 0x00;
            }

            if ((byte)Command == 0)
                Helpers.UInt16ToArray(0, ref packet, 24, Helpers.EEndianess.BigEndian);
            else
                Helpers.UInt16ToArray(0x1936, ref packet, 24, Helpers.EEndianess.BigEndian);

            packet[26] = 0x00;
            packet[27] = 0x00;
            packet[28] = 0x00;
            packet[29] = 0x00;
            packet[30] = 0x00;
            packet[31] = 0x00;
            packet[32] = 0x00;
            packet[33] = 0x00;

            return packet;
        }
    }

    #endregion PacketBuilder

}
