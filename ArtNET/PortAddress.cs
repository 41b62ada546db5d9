/*
 * Represents an Art-Net port address as a Net byte plus a SubUni byte, whose high nibble is the
 * sub-net and low nibble the universe, with properties that split or join these bits. A list of
 * fixed IP addresses is carried along but takes no part in equality or hashing, so two values with
 * the same bytes match in lists and dictionaries. For XML serialization, the list is exposed as a
 * single semicolon-separated string.
 */
using System;
using System.Net;
using System.Collections.Generic;
using HashTools;
using System.Xml.Serialization;
using evreVo;

namespace ArtNET
{
    #region PortAddress

    [Serializable]
    public struct PortAddress : IEquatable<PortAddress>
    {
        byte net;
        byte subUni;

        [XmlIgnore]
        public List<IPAddress> FixedIPs;

        public byte Net
        {
            get { return net; }

            set
            {
                net = value;
            }
        }

        public byte SubUni
        {
            get { return subUni; }

            set
            {
                subUni = value;
            }
        }

        /// <summary>
        /// Only the low four bits of an assigned value survive the shift into the byte, and the
        /// universe nibble is preserved.
        /// </summary>
        public byte SubNet
        {
            get { return (byte)((SubUni & 0xF0) >> 4); }

            set
            {
                SubUni &= 0x0F;
                SubUni |= (byte)(value << 4);
            }
        }

        public byte Universe
        {
            get { return (byte)(SubUni & 0x0F); }

            set
            {
                SubUni &= 0xF0;
                SubUni |= (byte)(value & 0x0F);
            }
        }

        /// <summary>
        /// Joins both bytes into 16 bits: Net 1 and SubUni 0x23 give 0x0123. Setting 0x0123 splits
        /// it back, and ToString shows the result as 001-02-03.
        /// </summary>
        public ushort Value
        {
            get { return (ushort)((Net << 8) | SubUni); }

            set
            {
                Net = (byte)((value & 0xFF00) >> 8);
                SubUni = (byte)(value & 0x00FF);
            }
        }

        /// <summary>
        /// The call to this() zero-initializes every field so the property setters may run.
        /// FixedIPs starts as a new empty list rather than a copy of padr's list.
        /// </summary>
        public PortAddress(PortAddress padr) : this()
        {
            FixedIPs = new List<IPAddress>();

            Net = padr.Net;
            SubUni = padr.SubUni;
        }
        public PortAddress(ushort value) : this()
        {
            FixedIPs = new List<IPAddress>();

            SubUni = 0;
            Net = 0;

            Value = value;
        }

        public PortAddress(byte net, byte subUni) : this()
        {
            FixedIPs = new List<IPAddress>();

            Net = net;
            SubUni = subUni;
        }

        /// <summary>
        /// When subNet is 0 and universe exceeds 15, universe is taken as a combined byte, so (0,
        /// 0, 0x25) yields sub-net 2 and universe 5. Otherwise universe is cut to its low nibble.
        /// </summary>
        public PortAddress(byte net, byte subNet, byte universe) : this()
        {
            FixedIPs = new List<IPAddress>();

            SubUni = 0;
            Net = net;

            if (subNet == 0 && (universe & 0xF0) != 0)
            {
                SubNet = (byte)((universe & 0xF0) >> 4);
                Universe = (byte)(universe & 0x0F);
                return;
            }

            SubNet = subNet;
            Universe = universe;
        }

        /// <summary>
        /// Applies the same split rule as the three-byte constructor but keeps the existing
        /// FixedIPs.
        /// </summary>
        public void SetPortAddress(byte net, byte subNet, byte universe)
        {
            Net = net;
            if (subNet == 0 && (universe & 0xF0) != 0)
            {
                SubNet = (byte)((universe & 0xF0) >> 4);
                Universe = (byte)(universe & 0x0F);
                return;
            }

            SubNet = subNet;
            Universe = universe;
        }

        /// <summary>
        /// The getter ends every address with a semicolon and returns an empty string for a null
        /// list. The setter always builds a new list and skips entries that TryParse rejects,
        /// including the empty piece after the last semicolon.
        /// </summary>
        [XmlElement("FixedIPs")]
        public string FixedIPsForXml
        {
            get
            {
                if (FixedIPs != null)
                {
                    string fIPs = string.Empty;
                    foreach (IPAddress fIP in FixedIPs)
                    {
                        fIPs += fIP.ToString() + ";";
                    }
                    return fIPs;
                }

                return string.Empty;
            }
            set
            {
                FixedIPs = new List<IPAddress>();

                if (!string.IsNullOrEmpty(value))
                {
                    foreach (string address in value.Split(new char[] { ';' }))
                    {
                        IPAddress addr;
                        if (IPAddress.TryParse(address, out addr))
                            FixedIPs.Add(addr);
                    }
                }
            }
        }

        public bool Equals(PortAddress other)
        {
            return (Net == other.Net) && (SubUni == other.SubUni);
        }

        /// <summary>
        /// Hashes the same two bytes that Equals compares, which keeps hashing consistent with
        /// equality.
        /// </summary>
        public override int GetHashCode()
        {
            return Hash.CalcCombinedHash(
                new int[]{Net.GetHashCode(), SubUni.GetHashCode()});
        }
        
        public override string ToString()
        {
            return Net.ToString("D3") + "-" + SubNet.ToString("D2") + "-" + Universe.ToString("D2");
        }
    }

    #endregion PortAddress

}
