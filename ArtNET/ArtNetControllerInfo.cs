/*
 * Records a controller seen on the network, with its talk-to-me flags and priority, and derives
 * diagnostic settings from a list of such records. The constructor stamps LastSeen with the
 * current time and computes Hash from the address, flags and priority. Clone rebuilds the record
 * through the constructor and then restores the original LastSeen. GetGlobalDiagnosticSettings
 * scans a controller list and reports whether diagnostics should be sent or broadcast, whether
 * poll replies should go out automatically, and the lowest priority requested.
 */
using HashTools;
using System;
using System.Collections.Generic;
using System.Net;

namespace ArtNET
{
        internal class ArtNetControllerInfo : ICloneable
        {
                public IPAddress IPAddress { get; private set; }
                public TalkToMeFlags? TalkToMeFlags { get; private set; }
                public EPriorityCode? PriorityCode { get; private set; }
                public DateTime LastSeen { get; private set; }
                public int Hash { get; private set; }

                public ArtNetControllerInfo(IPAddress ip, TalkToMeFlags? talkToMeFlags, EPriorityCode? priorityCode)
                {
                        LastSeen = DateTime.Now;
                        // The address is copied from its bytes, so this record holds its own
                        // IPAddress instance.
                        IPAddress = new IPAddress(ip.GetAddressBytes());
                        TalkToMeFlags = talkToMeFlags;
                        PriorityCode = priorityCode;
                        // Hash covers only the address, flags and priority, not LastSeen, so
                        // records with the same values hash alike no matter when they were seen. A
                        // null flag or priority contributes the hash code of an empty nullable,
                        // which is 0.
                        Hash = HashTools.Hash.CalcCombinedHash(new int[] { IPAddress.GetHashCode(), TalkToMeFlags.GetHashCode(), PriorityCode.GetHashCode() });
                }

                public object Clone()
                {
                        // The constructor sets LastSeen to the current time, and the initializer
                        // then overwrites it with the original value.
                        return new ArtNetControllerInfo(IPAddress, TalkToMeFlags, PriorityCode)
                        {
                                LastSeen = LastSeen
                        };
                }

                /// <summary>
                /// Only controllers that are non-null, have both flags and priority set, and have
                /// SendDiagnositcMessages set take part. Example: with two such controllers,
                /// sendDiagnostics and broadcastDiagnostics are both true and minimumPriority is
                /// the lower of their two codes; with only one, broadcastDiagnostics stays false.
                /// </summary>
                public static void GetGlobalDiagnosticSettings(List<ArtNetControllerInfo> controllerList, out bool sendDiagnostics, out bool broadcastDiagnostics, out bool autoSendArtPollReply, out EPriorityCode minimumPriority)
                {
                        sendDiagnostics = false;
                        broadcastDiagnostics = false;
                        autoSendArtPollReply = false;

                        var diagCount = 0;
                        // Starts at DpVolatile and can only go lower, so with no qualifying
                        // controller minimumPriority is DpVolatile.
                        var minPriority = EPriorityCode.DpVolatile;

                        for (int i = 0; i < controllerList.Count; i++)
                        {
                                var taCEntry = controllerList[i];

                                if (taCEntry != null)
                                {
                                        if (taCEntry.TalkToMeFlags.HasValue)
                                        {
                                                if (taCEntry.PriorityCode.HasValue)
                                                {
                                                        if (taCEntry.TalkToMeFlags.Value.HasFlag(ArtNET.TalkToMeFlags.SendDiagnositcMessages))
                                                        {
                                                                sendDiagnostics = true;
                                                                diagCount++;

                                                                if (taCEntry.PriorityCode < minPriority)
                                                                {
                                                                        minPriority = taCEntry.PriorityCode.Value;
                                                                }

                                                                // AutoArtPollReply counts only from controllers that
                                                                // also asked for diagnostics, because this check
                                                                // sits inside that branch.
                                                                if (taCEntry.TalkToMeFlags.Value.HasFlag(ArtNET.TalkToMeFlags.AutoArtPollReply))
                                                                {
                                                                        autoSendArtPollReply = true;
                                                                }
                                                        }
                                                }
                                        }
                                }
                        }

                        minimumPriority = minPriority;

                        if (diagCount > 1)
                        {
                                broadcastDiagnostics = true; //Only broadcast if there are more than one wants to receive
                        }
                }
        }
}
