/*
 * Describes one discovered device: its node information, its ports, a reachability flag, when it
 * was seen and an identifying hash. The internal constructor fills these from poll-reply data, and
 * Clone makes a deep copy by cloning the node and each port.
 */
using HashTools;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace ArtNET
{
        public class ArtNetDeviceInfo : ICloneable
        {
                public ArtNetNodeInfo Node { get; private set; }
                public bool IsReachable { get; set; }
                internal DateTime LastSeen { get; private set; }
                internal int Hash { get; private set; }
                public List<ArtNetPortInfoBase> Ports { get; private set; } = new List<ArtNetPortInfoBase>();

                internal ArtNetDeviceInfo(PollReplyData prd)
                {
                        Node = prd.GetNodeInfo();
                        Ports = prd.GetPortList();
                        LastSeen = DateTime.Now;
                        // Hash combines OEM, ESTA manufacturer, IP, bind index and bind IP, so two
                        // replies that report the same values for these produce the same hash.
                        Hash = HashTools.Hash.CalcCombinedHash(new int[] { prd.Oem.GetHashCode(), prd.EstaMan.GetHashCode(), prd.IPAddress.GetHashCode(), prd.BindIndex.GetHashCode(),
                        prd.BindIP.GetHashCode() });
                }

                /// <summary>
                /// Leaves Node null and Ports empty; Clone uses this constructor and then fills
                /// every member.
                /// </summary>
                public ArtNetDeviceInfo()
                {
                }

                public object Clone()
                {
                        var np = new ArtNetDeviceInfo();
                        np.Node = (ArtNetNodeInfo)Node.Clone();

                        for (int i = 0; i < Ports.Count; i++)
                        {
                                np.Ports.Add((ArtNetPortInfoBase)Ports[i].Clone());
                        }

                        np.LastSeen = LastSeen;
                        np.IsReachable = IsReachable;
                        np.Hash = Hash;

                        return np;
                }
        }
}
