/*
 * Maps each Art-Net port address to the IP addresses that packets for it go to, built from
 * discovered devices and the local interface list. Two lists act as a double buffer: RefreshTable
 * rebuilds the one lookups are not reading and then flips tableInUse, while
 * GetIPsFromArtNetAddress reads the other. Both methods take the class lock, and the
 * allowTableSwitch and tableSwitchPending flags let a refresh hand its flip to a lookup instead of
 * making it itself. The machine's own addresses and crowded interfaces are collapsed to subnet
 * broadcasts, and each list is de-duplicated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using static Helpers;

namespace ArtNET
{
        internal static class AddressIpTable
        {
                /// <summary>
                /// Two buffers for the table: tableInUse says which one lookups read, and
                /// RefreshTable rebuilds the other.
                /// </summary>
                static List<AddressIPTableEntry> table1 = new List<AddressIPTableEntry>();
                static List<AddressIPTableEntry> table2 = new List<AddressIPTableEntry>();
                /// <summary>
                /// Takes only the values 1 and 2, since each flip swaps between them, so every
                /// switch on it assigns a table.
                /// </summary>
                static int tableInUse = 1;
                /// <summary>
                /// A lookup clears this at its start and sets it again before it returns; while it
                /// is false, a refresh records its flip in tableSwitchPending instead of making it.
                /// </summary>
                static bool allowTableSwitch = true;
                static bool tableSwitchPending = false;
                /// <summary>
                /// One row: a port address and its destination IPs, which after the refresh passes
                /// may be unicast node addresses or interface broadcast addresses.
                /// </summary>
                private class AddressIPTableEntry
                {
                        public PortAddress pa;
                        public List<IPAddress> ipList;
                }

                /// <summary>
                /// Rebuilds the table not in use from the device list, then switches to it. Refresh and
                /// lookup both hold the class's lock, so a refresh never writes or switches a table
                /// while a lookup reads it.
                /// </summary>
                [MethodImpl(MethodImplOptions.Synchronized)]
                public static void RefreshTable(List<ArtNetDeviceInfo> deviceList, List<LocalIPInfo> localIPInfoList)
                {
                        // Selects the buffer that lookups are not reading: with tableInUse 1 the
                        // rebuild goes into table2, and with 2 into table1.
                        List<AddressIPTableEntry> activeTable = null;
                        switch (tableInUse)
                        {
                                case 1: activeTable = table2; break;
                                case 2: activeTable = table1; break;
                        }

                        // Clearing is needed because this buffer still holds the rows from the
                        // refresh before last.
                        activeTable.Clear();

                        // First pass: one row per distinct port address, listing the node IP of
                        // every device that has a port with that address. A device with two ports
                        // on the same address adds its IP twice, and the Distinct below removes
                        // such repeats.
                        foreach (ArtNetDeviceInfo device in deviceList)
                        {
                                foreach (ArtNetPortInfoBase port in device.Ports)
                                {
                                        int portIndex = activeTable.FindIndex(s => s.pa.Equals(port.Address));
                                        if (portIndex == -1)
                                        {
                                                activeTable.Add(new AddressIPTableEntry
                                                {
                                                        pa = port.Address,
                                                        ipList = new List<IPAddress>()
                                                });

                                                // Last() is the row just added, since Add appends.
                                                activeTable.Last().ipList.Add(device.Node.Ip);
                                        }
                                        else
                                        {
                                                activeTable[portIndex].ipList.Add(device.Node.Ip);
                                        }
                                }
                        }

                        // Second pass, per row: walking the IP list from the end lets RemoveAt
                        // drop an entry without shifting the entries still to be visited.
                        for (int i = 0; i < activeTable.Count; i++)
                        {
                                for (int j = activeTable[i].ipList.Count - 1; j >= 0; j--)
                                {
                                        // IPs for which LocalIPInfo.IsReachable returns false
                                        // against the given interfaces are dropped from the row.
                                        if (!LocalIPInfo.IsReachable(localIPInfoList, activeTable[i].ipList[j]))
                                        {
                                                activeTable[i].ipList.RemoveAt(j);
                                        }
                                        else
                                        {
                                                // An IP equal to one of the local interface
                                                // addresses is this machine's own node, and it is
                                                // swapped for that interface's broadcast address.
                                                int localIPInfoIndex = localIPInfoList.FindIndex(ip => ip.IP.Equals(activeTable[i].ipList[j]));
                                                if (localIPInfoIndex != -1)
                                                {
                                                        activeTable[i].ipList[j] = localIPInfoList[localIPInfoIndex].Broadcast;
                                                        // Every other IP in the row that GetLocalIPInfoIndex
                                                        // maps to the same interface becomes that broadcast
                                                        // too. Example: if own address L and node N both map
                                                        // to interface 0 with broadcast B, the row [N, L]
                                                        // becomes [B, B], and Distinct reduces it to [B].
                                                        for (int k = 0; k < activeTable[i].ipList.Count; k++)
                                                        {
                                                                if (LocalIPInfo.GetLocalIPInfoIndex(localIPInfoList, activeTable[i].ipList[k]) == localIPInfoIndex)
                                                                {
                                                                        activeTable[i].ipList[k] = localIPInfoList[localIPInfoIndex].Broadcast;
                                                                }
                                                        }
                                                }
                                        }
                                }

                                // Distinct uses IPAddress value equality, so repeated nodes and
                                // repeated broadcasts collapse to one entry each.
                                activeTable[i].ipList = activeTable[i].ipList.Distinct().ToList();
                        }

                        // Third pass: only rows with more than 40 IPs are checked for
                        // per-interface collapse.
                        for (int i = 0; i < activeTable.Count; i++)
                        {
                                if (activeTable[i].ipList.Count > 40)
                                {
                                        var localIPInfoIndexs = new List<int>();

                                        // localIPInfoIndexs runs parallel to ipList: element n
                                        // holds the interface index that GetLocalIPInfoIndex gives
                                        // for ipList[n].
                                        for (int n = 0; n < activeTable[i].ipList.Count; n++)
                                        {
                                                localIPInfoIndexs.Add(LocalIPInfo.GetLocalIPInfoIndex(localIPInfoList, activeTable[i].ipList[n]));
                                        }

                                        // Counts, for each local interface, how many IPs in the
                                        // row map to it. A returned index outside 0..Count-1 is
                                        // never counted, so such IPs are left as they are.
                                        for (int lIPIndex = 0; lIPIndex < localIPInfoList.Count; lIPIndex++)
                                        {
                                                int indexCount = 0;
                                                for (int lIPIndexIndex = 0; lIPIndexIndex < localIPInfoIndexs.Count; lIPIndexIndex++)
                                                {
                                                        if (localIPInfoIndexs[lIPIndexIndex] == lIPIndex)
                                                        {
                                                                indexCount++;
                                                        }
                                                }

                                                // When more than 40 IPs fall on one interface, every
                                                // one of them becomes that interface's broadcast.
                                                // Example: 45 IPs on interface 0 and 5 on interface
                                                // 1 give 45 copies of broadcast 0 plus 5 unicast
                                                // IPs, and the Distinct below leaves 6 entries. A
                                                // row of 50 split 25/25 is left unchanged.
                                                if (indexCount > 40)
                                                {
                                                        for (int lIPIndexIndex = 0; lIPIndexIndex < localIPInfoIndexs.Count; lIPIndexIndex++)
                                                        {
                                                                if (localIPInfoIndexs[lIPIndexIndex] == lIPIndex)
                                                                {
                                                                        // A new IPAddress is built from the bytes, so the
                                                                        // row does not share the object held in
                                                                        // localIPInfoList.
                                                                        activeTable[i].ipList[lIPIndexIndex] = new IPAddress(localIPInfoList[lIPIndex].Broadcast.GetAddressBytes());
                                                                }
                                                        }
                                                }
                                        }

                                        activeTable[i].ipList = activeTable[i].ipList.Distinct().ToList();
                                }
                        }

                        // A lookup clears allowTableSwitch only while it holds the lock, so the
                        // switch is made here; tableSwitchPending would hand it to that lookup.
                        if (allowTableSwitch)
                        {
                                switch (tableInUse)
                                {
                                        case 1: tableInUse = 2; break;
                                        case 2: tableInUse = 1; break;
                                }
                        }
                        else
                        {
                                // The next lookup consumes this flag and flips tableInUse before
                                // it returns.
                                tableSwitchPending = true;
                        }
                }

                /// <summary>
                /// Returns the port address's own FixedIPs first, then copies of the matching row's
                /// IPs, de-duplicated. When no row matches it returns only the FixedIPs, or null if
                /// FixedIPs is null. A row whose IPs were all removed gives an empty list when
                /// there are no FixedIPs.
                /// </summary>
                [MethodImpl(MethodImplOptions.Synchronized)]
                public static List<IPAddress> GetIPsFromArtNetAddress(PortAddress adr)
                {
                        List<AddressIPTableEntry> activeTable = null;
                        // Marks a lookup as running. Every return path below sets this back to
                        // true, and first makes the flip if a refresh recorded one as pending.
                        allowTableSwitch = false;
                        switch (tableInUse)
                        {
                                case 1: activeTable = table1; break;
                                case 2: activeTable = table2; break;
                        }

                        // Linear search with PortAddress.Equals; the refresh keeps one row per
                        // distinct address, so the first match is the only one.
                        for (int i = 0; i < activeTable.Count; i++)
                        {
                                if (activeTable[i].pa.Equals(adr))
                                {
                                        var ips = new List<IPAddress>();
                                        if (adr.FixedIPs != null)
                                        {
                                                ips.AddRange(adr.FixedIPs);
                                        }

                                        for (int k = 0; k < activeTable[i].ipList.Count; k++)
                                        {
                                                // Each IP is copied into a new IPAddress, so the
                                                // returned list holds none of the objects stored in
                                                // the table.
                                                ips.Add(new IPAddress(activeTable[i].ipList[k].GetAddressBytes()));
                                        }

                                        // A FixedIP that also appears in the row is kept once, at
                                        // its first position.
                                        ips = ips.Distinct().ToList();

                                        // A refresh finished during this lookup, so the switch it
                                        // put off is done here.
                                        if (tableSwitchPending)
                                        {
                                                switch (tableInUse)
                                                {
                                                        case 1: tableInUse = 2; break;
                                                        case 2: tableInUse = 1; break;
                                                }
                                                tableSwitchPending = false;
                                                allowTableSwitch = true;
                                        }
                                        else
                                        {
                                                allowTableSwitch = true;
                                        }

                                        return ips;
                                }
                        }

                        // No row matched; any pending flip is handled the same way before
                        // returning.
                        if (tableSwitchPending)
                        {
                                switch (tableInUse)
                                {
                                        case 1: tableInUse = 2; break;
                                        case 2: tableInUse = 1; break;
                                }
                                tableSwitchPending = false;
                                allowTableSwitch = true;
                        }
                        else
                        {
                                allowTableSwitch = true;
                        }

                        // A new list is returned, so changes the caller makes to it do not reach
                        // adr.FixedIPs.
                        if (adr.FixedIPs != null)
                        {
                                var ips = new List<IPAddress>();
                                ips.AddRange(adr.FixedIPs);
                                return ips;
                        }
                        else
                        {
                                return null;
                        }
                }
        }
}
