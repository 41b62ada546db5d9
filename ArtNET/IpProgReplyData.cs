/*
 * Reads the fields of an Art-Net IP-programming reply out of a received buffer into an object. The
 * object carries the address, subnet mask, port and DHCP flag, stamped with the local time of
 * parsing. Its setters are private, so ReadFromBuffer and Clone are the only ways to fill an
 * instance. Equality covers every field, including the timestamp.
 */
using System;
using System.Net;

namespace ArtNET
{
    public class IpProgReplyData
    {

        #region members

        public const int PACKET_SIZE = 24;

        public IPAddress IP { get; private set; } = new IPAddress(0);
        public IPAddress SubneMask { get; private set; } = new IPAddress(0);
        public ushort Port { get; private set; }
        public bool DHCP { get; private set; }
        public DateTime ReceiveTimestamp { get; private set; } = DateTime.MinValue;

        #endregion members

        #region init

        public static IpProgReplyData ReadFromBuffer(byte[] buffer, int Offset = 10)
        {
            // The last byte read is the status byte at Offset + 16, so at least Offset + 17 bytes
            // are needed. With the default Offset of 10 that is 24 + 10 - 7 = 27 bytes.
            if (buffer.Length < PACKET_SIZE + Offset - 7)
            {
                evreVo.DebugLog.WriteLogEntry("Buffer too small to read packet!");
                return null;
            }

            // Returns null on any version state other than OK, after logging, so callers must
            // handle a null result.
            if (ProtVer.Check(buffer) != ProtVer.EArtProtVerState.ProtocolVersionOK)
            {
                evreVo.DebugLog.WriteLogEntry("Art-Net Protcol Version mismatch. Value must be >= " + 14 + ".");
                return null;

            }

            var info = new IpProgReplyData();

            int index = Offset;

            // Six bytes are skipped, which puts the IP address at Offset + 6 (byte 16 with the
            // default offset).
            index++; //Filler1    
            index++; //Filler2
            index++; //Filler3
            index++; //Filler4
            index++; //ProVerHi
            index++; //ProtVerLo

            info.IP = new IPAddress(new byte[] { buffer[index], buffer[index + 1], buffer[index + 2], buffer[index + 3] });
            index += 4;

            info.SubneMask = new IPAddress(new byte[] { buffer[index], buffer[index + 1], buffer[index + 2], buffer[index + 3] });
            index += 4;

            // Two bytes, high byte first; for example 0x19, 0x36 gives 0x1936 = 6454.
            info.Port = Helpers.ArrayToUInt16(buffer, index, Helpers.EEndianess.BigEndian);
            index += 2;

            // Only bit 6 of the status byte counts: 0x40 or 0x43 give true, 0x80 gives false.
            info.DHCP = ((buffer[index] & 0b01000000) > 0);
            
            // Local time, not UTC.
            info.ReceiveTimestamp = DateTime.Now;

            return info;
        }

        public object Clone()
        {
            // Unlike the node clone, the addresses are rebuilt from their bytes, so the copy
            // shares no IPAddress instance with the source.
            var ipProgReplyData = new IpProgReplyData() { IP = new IPAddress(IP.GetAddressBytes()), SubneMask = new IPAddress(SubneMask.GetAddressBytes()), Port = Port, DHCP = DHCP, ReceiveTimestamp = ReceiveTimestamp };
            return ipProgReplyData;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IpProgReplyData);
        }

        public bool Equals(IpProgReplyData other)
        {
            if (other == null)
                return false;

            if (other == this)
                return true;

            // Because the timestamp is included, two replies with identical settings received at
            // different moments are not equal.
            return 
                other.IP.Equals(IP) &&
                other.SubneMask.Equals(SubneMask) &&
                other.Port.Equals(Port) &&
                other.DHCP.Equals(DHCP) &&
                other.ReceiveTimestamp.Equals(ReceiveTimestamp);
        }

        public override int GetHashCode()
        {
            return HashTools.Hash.CalcCombinedHash
                (
                    new[]
                    {
                        IP.GetHashCode(),
                        SubneMask.GetHashCode(),
                        Port.GetHashCode(),
                        DHCP.GetHashCode(),
                        ReceiveTimestamp.GetHashCode()
                    });
        }

        #endregion init

    }
}
