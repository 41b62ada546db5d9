/*
 * Runs one Art-Net node or controller on top of a receiver and a sender. Received packets are
 * dispatched by op code: they keep lists of controllers and devices, switch own input ports on or
 * off, and raise DmxDataReceived with decoded DMX. Connect refreshes the local IP list, opens both
 * transports, starts an ArtPoll timer only for a controller, and starts a 500 ms timer that
 * expires stale controllers and devices. Local IPs, own node info, ports, input universes, devices
 * and controllers each have their own lock. These locks are shared by the receive callback, both
 * timer callbacks and the public send methods. Wherever they nest, the local-IP lock is taken
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;

using evreVo;

using Timer = System.Timers.Timer;

namespace ArtNET
{
    public class ArtNetCommunication
    {
        /// <summary>
        /// Carries one decoded universe to DmxDataReceived subscribers. The value passed in is the
        /// element stored in the input-universe list at the index that GetArtDmxData reported.
        /// </summary>
        public class DmxDataReceivedEventArgs : EventArgs
        {
            public ArtDmxPacket Data { get; private set; }

            public DmxDataReceivedEventArgs(ArtDmxPacket data)
            {
                Data = data;
            }
        }

        public delegate void DmxDataReceivedEventHandler(object sender, DmxDataReceivedEventArgs e);
        public event DmxDataReceivedEventHandler DmxDataReceived;
        /// <summary>
        /// Called from the OpDmx branch while the input-universe lock is held, so subscribers run
        /// inside that lock on the thread that delivered the packet.
        /// </summary>
        protected virtual void OnDmxDataReceived(DmxDataReceivedEventArgs e)
        {
            DmxDataReceived?.Invoke(this, e);
        }

        private readonly ArtNetReceiver artReceive = new ArtNetReceiver();
        private readonly ArtNetSender artSend = new ArtNetSender();

        /// <summary>
        /// True only when both transports report connected. _connect returns at once in that case,
        /// so calling it twice does not open a second set of timers.
        /// </summary>
        public bool IsConnected { get { return artReceive.isConnected && artSend.isConnected; } }

        /// <summary>
        /// Both handlers are created once and kept in fields, so Disconnect can unsubscribe the
        /// same delegate instances that _connect added.
        /// </summary>
        private NetworkAddressChangedEventHandler NetworkAddressChangedHandler;
        private NetworkAvailabilityChangedEventHandler NetworkAvailabilityChangedHandler;

        private readonly object localIPInfoListLockObject = new object();
        /// <summary>
        /// Rebuilt by RefreshLLocalIPInfoList. It supplies the source IP and broadcast address for
        /// replies, polls, sync and diagnostics, and it decides device reachability.
        /// </summary>
        private List<Helpers.LocalIPInfo> localIPInfoList = new List<Helpers.LocalIPInfo>();

        private Timer artPollTimer;
        private Timer checkDeviceListTimer;

        /// <summary>
        /// Set from the node's style code in initialize. It gates the ArtPoll timer, the
        /// input-disabled check in SendDMX, and whether OpInput, OpSync and OpAddress packets are
        /// ignored.
        /// </summary>
        private bool isController;

        /// <summary>
        /// Replaced only when a received OpIpProgReply parses to a non-null value, so a failed
        /// parse keeps the previous reply.
        /// </summary>
        public IpProgReplyData LastIpProgReplyData { get; internal set; } = new IpProgReplyData();

        private readonly object OwnNodeInfoLockObject = new object();
        private ArtNetNodeInfo OwnNodeInfo;

        private readonly List<ArtNetPortInfoBase> OwnDMXPorts = new List<ArtNetPortInfoBase>();
        private readonly object OwnDMXPortsLockObject = new object();

        /// <summary>
        /// Stays null until GetArtDmxData allocates it through its ref parameter, which is why
        /// removals use the null-conditional operator.
        /// </summary>
        private List<ArtDmxPacket> DmxInputUniverses;
        private readonly object DmxInputUniversesLockObject = new object();

        private readonly List<ArtNetDeviceInfo> DeviceList = new List<ArtNetDeviceInfo>();
        private readonly object DeviceListLockObject = new object();

        private readonly List<ArtNetControllerInfo> ControllerList = new List<ArtNetControllerInfo>();
        private readonly object ControllerListLockObject = new object();

        /// <summary>
        /// These four values are aggregated over all known controllers by
        /// GetGlobalDiagnosticSettings. They are recomputed under the controller lock whenever a
        /// controller is added, updated or expired, and SendArtDiagData reads them.
        /// </summary>
        private bool GlobalSendDiagnostics;
        private bool GlobalBroadcastDiagnostics;
        private bool GlobalAutoSendDiagnosticArtPollReply;
        private EPriorityCode GlobalMinimumPriority;

        public ArtNetCommunication(ArtNetNodeInfo ni)
        {
            initialize(ni);
        }

        /// <summary>
        /// The handler is detached from any previous node info before the swap. On the new one and
        /// on the receiver, -= comes before +=, so calling initialize again never doubles a
        /// subscription.
        /// </summary>
        private void initialize(ArtNetNodeInfo ni)
        {
            lock (OwnNodeInfoLockObject)
            {
                if (OwnNodeInfo != null)
                {
                    OwnNodeInfo.PropertyChanged -= OwnNodeInfo_PropertyChanged;
                }
                OwnNodeInfo = ni;
                OwnNodeInfo.PropertyChanged -= OwnNodeInfo_PropertyChanged;
                OwnNodeInfo.PropertyChanged += OwnNodeInfo_PropertyChanged;
                // With change events on, every raised PropertyChanged of the node info leads to
                // OwnNodeInfo_PropertyChanged, which pushes fresh ArtPollReplies.
                OwnNodeInfo.RaisePropertyChangedEvents = true;
            }

            artReceive.PacketReceived -= ArtReceive_PacketReceived;
            artReceive.PacketReceived += ArtReceive_PacketReceived;

            // Only the StController style makes this instance act as a controller; every other
            // style behaves as a node.
            isController = ni.StyleCode == EStyleCode.StController;
        }

        private DateTime LastArtPoll_DT;

        /// <summary>
        /// Flags, so Both sends to both destinations. SendArtPoll treats a value with neither bit
        /// set as Both.
        /// </summary>
        [Flags]
        public enum EArtPollBroadcastMode : byte
        {
            DirectedBroadcast = 1 << 0,
            LimitedBroadcast = 1 << 1,
            Both = DirectedBroadcast | LimitedBroadcast
        }

        public EArtPollBroadcastMode ArtPollBroadcastMode { get; set; } = EArtPollBroadcastMode.Both;

        /// <summary>
        /// Sends an ArtPollReply to every controller that asked for automatic replies. The
        /// addresses are copied into new IPAddress objects under the controller lock, and the
        /// replies are sent after that lock is released. The endpoint port is 0 because
        /// SendArtPollReply matches only the address and replies to a broadcast address.
        /// </summary>
        private void OwnNodeInfo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            List<IPAddress> SendToIP = new List<IPAddress>();
            lock (ControllerListLockObject)
            {
                for (int i = 0; i < ControllerList.Count; i++)
                {
                    // TalkToMeFlags is nullable, but the OpPoll branch adds a controller only when
                    // the flags were parsed, so Value is present for every stored entry.
                    if (ControllerList[i].TalkToMeFlags.Value.HasFlag(TalkToMeFlags.AutoArtPollReply))
                    {
                        SendToIP.Add(new IPAddress(ControllerList[i].IPAddress.GetAddressBytes()));
                    }
                }
            }
            foreach (IPAddress i in SendToIP)
            {
                SendArtPollReply(new IPEndPoint(i, 0));
            }
        }

        public void SetOwnStatus(string statusText)
        {
            // Takes the local-IP lock before the node-info lock, the same order SendArtPollReply
            // uses, so the two cannot wait on each other.
            lock (localIPInfoListLockObject)
            lock (OwnNodeInfoLockObject)
            {
                if (OwnNodeInfo != null)
                {
                    OwnNodeInfo.NodeReport = statusText;
                }
            }
        }

        /// <summary>
        /// A port that FindPort matches is replaced in place; otherwise the port is appended. List
        /// order matters, because SendArtPollReply numbers bind indexes by position. A null port is
        /// ignored.
        /// </summary>
        public void AddPort(ArtNetPortInfoBase ioPort)
        {
            if (ioPort == null)
            {
                return;
            }
            lock (OwnDMXPortsLockObject)
            {
                int i = ArtNetPortInfoBase.FindPort(OwnDMXPorts, ioPort);
                if (i == -1)
                {
                    OwnDMXPorts.Add(ioPort);
                }
                else
                {
                    OwnDMXPorts[i] = ioPort;
                }
            }
        }

        /// <summary>
        /// The address is captured before removal so the universe filter still has it. When the
        /// port's type can output, stored input universes with the same port address are dropped as
        /// well. An index out of range throws from the list indexer.
        /// </summary>
        public void RemovePort(int index)
        {
            PortAddress artNetAddress = new PortAddress(OwnDMXPorts[index].Address);
            bool IsInput = false;
            lock (OwnDMXPortsLockObject)
            {
                if (OwnDMXPorts[index].Type.CanOutput)
                {
                    IsInput = true;
                }
                OwnDMXPorts.RemoveAt(index);
            }
            if (IsInput)
            {
                lock (DmxInputUniversesLockObject)
                {
                    DmxInputUniverses?.RemoveAll(x => x.ArtNetAddress.Equals(artNetAddress));
                }
            }
        }

        /// <summary>
        /// FindPort is repeated until it returns -1, so every matching entry is removed, not only
        /// the first. A null port is ignored.
        /// </summary>
        public void RemovePort(ArtNetPortInfoBase ioPort)
        {
            if (ioPort == null)
            {
                return;
            }
            lock (OwnDMXPortsLockObject)
            {
                int i;
                do
                {
                    i = ArtNetPortInfoBase.FindPort(OwnDMXPorts, ioPort);
                    if (i >= 0 && i < OwnDMXPorts.Count)
                    {
                        OwnDMXPorts.RemoveAt(i);
                    }
                }
                while (i != -1);
            }
        }

        /// <summary>
        /// Clears the ports and any stored input universes. The universe list keeps its allocation,
        /// or stays null if nothing was ever received.
        /// </summary>
        public void RemoveAllPorts()
        {
            lock (OwnDMXPortsLockObject)
            {
                OwnDMXPorts.Clear();
            }
            lock (DmxInputUniversesLockObject)
            {
                DmxInputUniverses?.Clear();
            }
        }

        /// <summary>
        /// Default poll interval. The property setter keeps it within 100 to 3000 ms.
        /// </summary>
        private int artPollInterval_ms = 2500;

        private bool enableCommunication = true;

        /// <summary>
        /// Acts only on a real change: true calls Connect and false calls Disconnect. Connect
        /// checks this flag, so calling Connect while disabled does nothing.
        /// </summary>
        public bool EnableCommunication
        {
            get { return enableCommunication; }
            set
            {
                if (value != enableCommunication)
                {
                    enableCommunication = value;
                    if (enableCommunication)
                    {
                        DebugLog.WriteLogEntry("Enabling Art-Net Communication...", LogLevel.Information, "EnableCommunication");
                        Connect();
                    }
                    else
                    {
                        DebugLog.WriteLogEntry("Disabling Art-Net Communication...", LogLevel.Information, "EnableCommunication");
                        Disconnect();
                    }
                }
            }
        }

        public int ArtPollInterval_ms
        {
            get { return artPollInterval_ms; }
            // Compares before clamping, then clamps and pushes the value to a running poll timer.
            // For example, 5000 is stored as 3000 and 50 as 100. With no timer running, the value
            // is only stored and is used by the next _connect.
            set
            {
                if (artPollInterval_ms != value)
                {
                    artPollInterval_ms = value;
                    if (artPollInterval_ms > 3000)
                    {
                        artPollInterval_ms = 3000;
                    }
                    if (artPollInterval_ms < 100)
                    {
                        artPollInterval_ms = 100;
                    }
                    if (artPollTimer != null)
                    {
                        artPollTimer.Interval = artPollInterval_ms;
                    }
                }
            }
        }

        /// <summary>
        /// Stored on LastSendInfo, the same object SendDMX asks through NeedsToSend whether a frame
        /// is due.
        /// </summary>
        public int MaxSendInterval_ms { get { return LastSendInfo.SendInterval_ms; } set { LastSendInfo.SendInterval_ms = value; } }
        /// <summary>
        /// Read only by SendArtSync; when false, no ArtSync is sent.
        /// </summary>
        public bool SynchronizeDMX { get; set; } = false;

        /// <summary>
        /// Holds the last logged IP text, so a refresh writes a log entry only when the set of
        /// local addresses changes.
        /// </summary>
        private string lastLocalIPsMessageText = string.Empty;

        /// <summary>
        /// With no list passed, the addresses come from Helpers.GetLocalIPAddresses. The list is
        /// cleared and refilled under its lock, so other threads see either the old set or the new
        /// one. For example, two addresses give two lines of the form "ip:6454 (UDP)". No addresses
        /// give the not-found text instead.
        /// </summary>
        private void RefreshLLocalIPInfoList(List<IPAddress> ips = null)
        {
            string localIPsMessageText;
            lock (localIPInfoListLockObject)
            {
                localIPInfoList.Clear();
                if (ips == null)
                {
                    ips = Helpers.GetLocalIPAddresses();
                }
                if (ips != null && ips.Count > 0)
                {
                    localIPsMessageText = string.Empty;
                    for (int i = 0; i < ips.Count; i++)
                    {
                        localIPInfoList.Add(new Helpers.LocalIPInfo(ips[i]));
                        // Index i of localIPInfoList matches ips[i] here because the list was
                        // cleared just before the loop.
                        localIPsMessageText += Environment.NewLine + localIPInfoList[i].IP.ToString() + ":" + 6454.ToString() + " (UDP)";
                    }
                }
                else
                {
                    localIPsMessageText = Environment.NewLine + "No local IP's found...!";
                }
            }
            if (localIPsMessageText != lastLocalIPsMessageText)
            {
                DebugLog.WriteLogEntry("Art-Net local IP:" + localIPsMessageText, LogLevel.Information, "RefreshLLocalIPInfoList");
                lastLocalIPsMessageText = localIPsMessageText;
            }
        }

        /// <summary>
        /// The local IP list is refreshed first, because polls, replies and reachability checks
        /// read it as soon as traffic flows. LastSendInfo.Clear resets the per-address send state
        /// that SendDMX consults.
        /// </summary>
        private void _connect(List<IPAddress> LocalIPs = null)
        {
            if (IsConnected)
            {
                return;
            }

            RefreshLLocalIPInfoList(LocalIPs);
            LastSendInfo.Clear();

            artReceive.Connect();
            artSend.Connect();

            if (isController)
            {
                // Only a controller polls. The interval comes from artPollInterval_ms, and later
                // property changes reach this timer through the ArtPollInterval_ms setter.
                artPollTimer = new Timer(artPollInterval_ms)
                {
                    AutoReset = true,
                    Enabled = true
                };
                artPollTimer.Elapsed -= ArtPollTimer_Elapsed;
                artPollTimer.Elapsed += ArtPollTimer_Elapsed;
                artPollTimer.Start();
            }

            // This timer expires controllers and devices. Both timers raise Elapsed on thread-pool
            // threads, so their callbacks can overlap with packet handling, which is why every
            // shared list is read under its lock.
            checkDeviceListTimer = new Timer(500)
            {
                AutoReset = true,
                Enabled = true
            };
            checkDeviceListTimer.Elapsed -= CheckDeviceListTimer_Elapsed;
            checkDeviceListTimer.Elapsed += CheckDeviceListTimer_Elapsed;
            checkDeviceListTimer.Start();

            if (NetworkAddressChangedHandler == null)
            {
                NetworkAddressChangedHandler = new NetworkAddressChangedEventHandler(NetworkAddressChangedCallback);
            }
            if (NetworkAvailabilityChangedHandler == null)
            {
                NetworkAvailabilityChangedHandler = new NetworkAvailabilityChangedEventHandler(NetowrkAvailabilityChangedCallback);
            }

            // Removing before adding keeps a single subscription across repeated connects.
            if (NetworkAddressChangedHandler != null)
            {
                NetworkChange.NetworkAddressChanged -= NetworkAddressChangedHandler;
                NetworkChange.NetworkAddressChanged += NetworkAddressChangedHandler;
            }
            if (NetworkAvailabilityChangedHandler != null)
            {
                NetworkChange.NetworkAvailabilityChanged -= NetworkAvailabilityChangedHandler;
                NetworkChange.NetworkAvailabilityChanged += NetworkAvailabilityChangedHandler;
            }
        }

        /// <summary>
        /// A network change only rebuilds the local IP list; the transports are not reopened.
        /// </summary>
        private void NetowrkAvailabilityChangedCallback(object sender, NetworkAvailabilityEventArgs e)
        {
            RefreshLLocalIPInfoList(null);
        }

        private void NetworkAddressChangedCallback(object sender, EventArgs e)
        {
            RefreshLLocalIPInfoList(null);
        }

        /// <summary>
        /// Logs a warning and leaves the transports closed when no local address is found.
        /// Otherwise _connect is called without the list, so it queries the addresses again itself.
        /// </summary>
        public void Connect()
        {
            if (EnableCommunication)
            {
                List<IPAddress> ips = Helpers.GetLocalIPAddresses();
                if (ips == null || ips.Count == 0)
                {
                    DebugLog.WriteLogEntry("Error connecting Art-Net! No network adapters with IPv4 address in the system!", LogLevel.Warning, "Connect");
                }
                else
                {
                    _connect();
                }
            }
        }

        public void Disconnect()
        {
            // The device-check timer is stopped too, so a reconnect, which makes a new one, leaves
            // no second timer running.
            checkDeviceListTimer?.Stop();
            // The poll timer is dropped entirely. Until the next _connect, ArtPollInterval_ms only
            // stores its value.
            if (artPollTimer != null)
            {
                artPollTimer.Enabled = false;
                artPollTimer.Stop();
                artPollTimer = null;
            }
            artReceive.Disconnect();
            artSend.Disconnect();
            if (NetworkAddressChangedHandler != null)
            {
                NetworkChange.NetworkAddressChanged -= NetworkAddressChangedHandler;
            }
            if (NetworkAvailabilityChangedHandler != null)
            {
                NetworkChange.NetworkAvailabilityChanged -= NetworkAvailabilityChangedHandler;
            }
        }

        /// <summary>
        /// Dispatches each received packet by op code. For a controller, OpInput, OpSync and
        /// OpAddress return early without any reply.
        /// </summary>
        private void ArtReceive_PacketReceived(object sender, ArtNetReceiver.PacketReceivedEventArgs e)
        {
            switch (e.OpCode)
            {
                case EOpCode.OpPoll:
                    PacketBuilder.GetArtPollParametersFromPacket(e.PacketData, out TalkToMeFlags? tm, out EPriorityCode? ep);
                    // A controller is recorded only when both its TalkToMe flags and its priority
                    // were parsed. The reply to the sender is sent in every case.
                    if (tm != null)
                    {
                        if (ep != null)
                        {
                            ArtNetControllerInfo aci = new ArtNetControllerInfo(e.SenderEndPoint.Address, tm, ep);
                            lock (ControllerListLockObject)
                            {
                                // Controllers are matched by Hash. An existing entry is replaced
                                // by the object built from this packet.
                                int index = ControllerList.FindIndex(i => i.Hash == aci.Hash);
                                if (index == -1)
                                {
                                    DebugLog.WriteLogEntry("New Art-Net Controller found: " + aci.IPAddress.ToString(), LogLevel.Information, "ArtReceive_PacketReceived");
                                    ControllerList.Add(aci);
                                }
                                else
                                {
                                    ControllerList[index] = aci;
                                }
                                // Recomputed after every poll, so the diagnostic settings follow
                                // the newest request from each controller.
                                ArtNetControllerInfo.GetGlobalDiagnosticSettings(ControllerList, out GlobalSendDiagnostics, out GlobalBroadcastDiagnostics, out GlobalAutoSendDiagnosticArtPollReply, out GlobalMinimumPriority);
                            }
                        }
                    }
                    SendArtPollReply(e.SenderEndPoint);
                    break;
                case EOpCode.OpPollReply:
                    // The local-IP lock is held across parsing, the reachability check and the
                    // table rebuild, so all three see the same interface list. The break on a
                    // failed parse leaves the switch and releases the lock.
                    lock (localIPInfoListLockObject)
                    {
                        PollReplyData apr = PacketBuilder.GetPollReplyDataFromArtPollReply(e.PacketData);
                        if (apr == null)
                        {
                            break;
                        }

                        ArtNetDeviceInfo adi = new ArtNetDeviceInfo(apr);
                        adi.IsReachable = Helpers.LocalIPInfo.IsReachable(localIPInfoList, adi.Node.Ip);

                        lock (DeviceListLockObject)
                        {
                            int index = DeviceList.FindIndex(i => i.Hash == adi.Hash);
                            if (index == -1)
                            {
                                DebugLog.WriteLogEntry("New Art-Net Device found: " + adi.Node.GetOemCodeEntry().Manufacturer + " " + adi.Node.GetOemCodeEntry().ProductName + " " + adi.Node.ShortName + " IP: " + adi.Node.Ip.ToString(), LogLevel.Information, "ArtReceive_PacketReceived");
                                DeviceList.Add(adi);
                            }
                            else
                            {
                                DeviceList[index] = adi;
                            }
                            // Rebuilt after every reply, so SendDMX destination lookups follow the
                            // current device list.
                            AddressIpTable.RefreshTable(DeviceList, localIPInfoList);
                        }
                    }
                    break;
                case EOpCode.OpInput:
                    if (isController)
                    {
                        return;
                    }
                    // Num is a 1-based port number mapped onto OwnDMXPorts positions: Num 1
                    // selects index 0, and Num 0 gives -1, which is rejected. Only the first
                    // disabled flag is used, and only ports whose exact type is ArtNetInputPort
                    // are affected.
                    bool[] bi = PacketBuilder.GetArtInputDisabledInputs(e.PacketData, out byte Num);
                    if (bi != null && bi.Length > 0)
                    {
                        int Index = Num - 1;
                        lock (OwnDMXPortsLockObject)
                        {
                            if (Index >= 0 && Index < OwnDMXPorts.Count && OwnDMXPorts[Index].GetType() == typeof(ArtNetInputPort))
                            {
                                ArtNetInputPort inp = (ArtNetInputPort)OwnDMXPorts[Index];
                                // The flag is changed and logged only when the requested state
                                // differs from the current one.
                                if (inp.State.HasFlag(EGoodInputFlags.InputDisabled) != bi[0])
                                {
                                    if (bi[0])
                                    {
                                        DebugLog.WriteLogEntry("Disabling Art-Net Input Port " + inp.Address.ToString() + " due to ArtInput packet from " + e.SenderEndPoint.ToString(), LogLevel.Warning, "ArtReceive_PacketReceived");
                                        inp.SetStateFlag(EGoodInputFlags.InputDisabled);
                                    }
                                    else
                                    {
                                        DebugLog.WriteLogEntry("Enabling Art-Net Input Port " + inp.Address.ToString() + " due to ArtInput packet from " + e.SenderEndPoint.ToString(), LogLevel.Warning, "ArtReceive_PacketReceived");
                                        inp.ClearStateFlag(EGoodInputFlags.InputDisabled);
                                    }
                                }
                            }
                        }
                    }
                    // The node answers every ArtInput with a poll reply, whether or not a port
                    // changed.
                    SendArtPollReply(e.SenderEndPoint);
                    break;
                case EOpCode.OpDmx:
                    // Output-port addresses are passed as the filter for GetArtDmxData. The event
                    // fires only when it returns DataReceived, using the universe index it
                    // reports.
                    List<PortAddress> OutAndBoth = ArtNetPortInfoBase.GetPortAddresses<ArtNetOutputPort>(ArtNetPortInfoBase.GetOutputPorts(OwnDMXPorts));
                    lock (DmxInputUniversesLockObject)
                    {
                        if (PacketBuilder.GetArtDmxData(e.PacketData, ref DmxInputUniverses, out int uni, OutAndBoth) == PacketBuilder.E_GET_ARTDMXDATA_STATUS.DataReceived)
                        {
                            OnDmxDataReceived(new DmxDataReceivedEventArgs(DmxInputUniverses[uni]));
                        }
                    }
                    break;
                // Recognised so that it does not reach the unhandled-op-code log. A node takes no
                // further action here.
                case EOpCode.OpSync:
                    if (isController)
                    {
                        return;
                    }
                    break;
                case EOpCode.OpIpProgReply:
                    // A packet that fails to parse leaves LastIpProgReplyData unchanged.
                    IpProgReplyData ipd = IpProgReplyData.ReadFromBuffer(e.PacketData, 10);
                    if (ipd != null)
                    {
                        LastIpProgReplyData = ipd;
                    }
                    break;
                // A node answers ArtAddress with a poll reply; no address change is applied here.
                case EOpCode.OpAddress:
                    if (isController)
                    {
                        return;
                    }
                    SendArtPollReply(e.SenderEndPoint);
                    break;
                // DiagData and IpProg are consumed silently so they are not logged as errors.
                case EOpCode.OpDiagData: break;
                case EOpCode.OpIpProg: break;
                default:
                    // Logs the op code as four hex digits plus its enum name.
                    DebugLog.WriteLogEntry("Received unhandled Art-Net OpCode from " + e.SenderEndPoint.Address.ToString() + ". OpCode: 0x" + ((ushort)e.OpCode).ToString("X4") + " (" + e.OpCode.ToString() + ")", LogLevel.Error, "ArtReceive_PacketReceived");
                    break;
            }
        }

        /// <summary>
        /// A controller expires after 10 s unseen, or when its LastSeen lies in the future, as
        /// after a clock change. Removing one recomputes the global diagnostic settings.
        /// </summary>
        private void CheckDeviceListTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            int LastSeenDiviceLimiter = 10000;
            bool refreshControllers = false;

            lock (ControllerListLockObject)
            {
                // The loop runs backwards so RemoveAt does not shift entries that have not been
                // visited yet.
                for (int i = ControllerList.Count - 1; i >= 0; i--)
                {
                    if ((DateTime.Now - ControllerList[i].LastSeen).TotalMilliseconds > LastSeenDiviceLimiter || ControllerList[i].LastSeen > DateTime.Now)
                    {
                        DebugLog.WriteLogEntry("Art-Net Controller lost: " + ControllerList[i].IPAddress?.ToString(), LogLevel.Warning, "CheckDeviceListTimer_Elapsed");
                        ControllerList.RemoveAt(i);
                        refreshControllers = true;
                    }
                }
                if (refreshControllers)
                {
                    ArtNetControllerInfo.GetGlobalDiagnosticSettings(ControllerList, out GlobalSendDiagnostics, out GlobalBroadcastDiagnostics, out GlobalAutoSendDiagnosticArtPollReply, out GlobalMinimumPriority);
                }
            }

            int LastSeenDeviceLimiter = 3000;
            // Devices normally expire after 3000 ms. A controller polling slower than 2000 ms
            // waits one interval plus 1000 ms instead. For example, 2500 gives 3500, and 1500
            // keeps 3000, so a device that answers every poll is not dropped between polls.
            if (isController && LastSeenDeviceLimiter < artPollInterval_ms + 1000)
            {
                LastSeenDeviceLimiter = Math.Max(artPollInterval_ms + 1000, 3000);
            }

            bool refreshDevices = false;
            lock (localIPInfoListLockObject)
            {
                lock (DeviceListLockObject)
                {
                    for (int i = DeviceList.Count - 1; i >= 0; i--)
                    {
                        if ((DateTime.Now - DeviceList[i].LastSeen).TotalMilliseconds > LastSeenDeviceLimiter || DeviceList[i].LastSeen > DateTime.Now)
                        {
                            DebugLog.WriteLogEntry("Art-Net Device lost: " + DeviceList[i].Node.GetOemCodeEntry().Manufacturer + " " + DeviceList[i].Node.GetOemCodeEntry().ProductName + " " + DeviceList[i].Node.ShortName + " IP: " + DeviceList[i].Node.Ip.ToString(), LogLevel.Warning, "CheckDeviceListTimer_Elapsed");
                            DeviceList.RemoveAt(i);
                            refreshDevices = true;
                        }
                    }
                    // The address table is rebuilt only when a device was removed.
                    if (refreshDevices)
                    {
                        AddressIpTable.RefreshTable(DeviceList, localIPInfoList);
                    }
                }
            }
        }

        private void ArtPollTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Polls ask for automatic replies and diagnostic messages at low priority, using the
            // configured broadcast mode.
            if (isController)
            {
                SendArtPoll(TalkToMeFlags.AutoArtPollReply | TalkToMeFlags.SendDiagnositcMessages, EPriorityCode.DpLow, ArtPollBroadcastMode);
            }
        }

        /// <summary>
        /// Directed mode sends once to each local interface's broadcast address, and limited mode
        /// sends once to 255.255.255.255. For example, Both with two local IPs gives three sends.
        /// </summary>
        private void SendArtPoll(TalkToMeFlags TalkToMe, EPriorityCode Priority, EArtPollBroadcastMode broadcastMode)
        {
            LastArtPoll_DT = DateTime.Now;
            byte[] Buffer = PacketBuilder.BuildArtPollPacket(TalkToMe, Priority);

            EArtPollBroadcastMode useMode = broadcastMode;
            if (!useMode.HasFlag(EArtPollBroadcastMode.DirectedBroadcast) && !useMode.HasFlag(EArtPollBroadcastMode.LimitedBroadcast))
            {
                useMode = EArtPollBroadcastMode.Both;
            }

            if (useMode.HasFlag(EArtPollBroadcastMode.DirectedBroadcast))
            {
                lock (localIPInfoListLockObject)
                {
                    for (int i = 0; i < localIPInfoList.Count; i++)
                    {
                        artSend.Send(Buffer, localIPInfoList[i].Broadcast);
                    }
                }
            }
            if (useMode.HasFlag(EArtPollBroadcastMode.LimitedBroadcast))
            {
                artSend.Send(Buffer, IPAddress.Broadcast);
            }
        }

        /// <summary>
        /// Uses the first local IP whose subnet contains the requester. Replies go to that
        /// interface's broadcast address, not to the requester's endpoint. With no matching
        /// interface, nothing is sent and an error is logged.
        /// </summary>
        private void SendArtPollReply(IPEndPoint ep)
        {
            const int UHOH = -1;

            // Find local ip.
            int locIPIndex = UHOH; // We need to keep track of what index in LocalIPs, we will be needing, for later usage.

            lock (localIPInfoListLockObject)
            {
                for (int i = 0; i < localIPInfoList.Count; i++)
                {
                    if (localIPInfoList[i].isInSameSubnet(ep.Address))
                    {
                        locIPIndex = i; // Save index
                        break; // We found the correct local ip, now lets get out of here!!
                    }
                }
            }
            if (locIPIndex == UHOH)
            {
                DebugLog.WriteLogEntry("Error sending ArtPollReply to " + ep.ToString() + ". None of the local IP's share the same subnet.", LogLevel.Error, "SendArtPollReply");
                return; // There are no local IP's that shares the same subnet. We can not send anything...
            }

            lock (localIPInfoListLockObject)
            {
                lock (OwnNodeInfoLockObject)
                {
                    lock (OwnDMXPortsLockObject)
                    {
                        // Sends one reply per own port, with bind indexes counting from 1 in list
                        // order. For example, three ports give replies with bind indexes 1, 2 and
                        // 3.
                        if (OwnDMXPorts.Count > 0)
                        {
                            byte bindIndex = 1;
                            foreach (ArtNetPortInfoBase i in OwnDMXPorts)
                            {
                                PollReplyData prd = new PollReplyData();
                                if (i.GetType() == typeof(ArtNetInputPort))
                                {
                                    prd.Generate(OwnNodeInfo, i as ArtNetInputPort, localIPInfoList[locIPIndex].IP, bindIndex);
                                }
                                if (i.GetType() == typeof(ArtNetOutputPort))
                                {
                                    prd.Generate(OwnNodeInfo, i as ArtNetOutputPort, localIPInfoList[locIPIndex].IP, bindIndex);
                                }
                                if (locIPIndex < localIPInfoList.Count)
                                {
                                    artSend.Send(PacketBuilder.BuildArtPollReplyPacket(prd), localIPInfoList[locIPIndex].Broadcast);
                                }
                                bindIndex++;
                            }
                        }
                        else
                        {
                            // With no ports, a single reply without port data is sent with bind
                            // index 0.
                            byte bindIndex = 0;
                            PollReplyData prd = new PollReplyData();
                            prd.Generate(OwnNodeInfo, null, localIPInfoList[locIPIndex].IP, bindIndex);
                            if (locIPIndex < localIPInfoList.Count)
                            {
                                artSend.Send(PacketBuilder.BuildArtPollReplyPacket(prd), localIPInfoList[locIPIndex].Broadcast);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the number of datagrams sent. A node returns 0 when any of its input ports with
        /// this address is disabled. Destinations come from AddressIpTable. Nothing is sent when
        /// there are none or when NeedsToSend reports no frame due. One packet, stamped with the
        /// returned sequence, is unicast to each IP, so three IPs return 3.
        /// </summary>
        public int SendDMX(PortAddress artNetAddress, byte[] data, int length)
        {
            int count = 0;
            if (!isController)
            {
                lock (OwnDMXPortsLockObject)
                {
                    foreach (ArtNetPortInfoBase i in OwnDMXPorts)
                    {
                        if (i.GetType() == typeof(ArtNetInputPort))
                        {
                            PortAddress PortAddressIns = i.Address;
                            if (PortAddressIns.Equals(artNetAddress) && ((ArtNetInputPort)i).State.HasFlag(EGoodInputFlags.InputDisabled))
                            {
                                return count;
                            }
                        }
                    }
                }
            }

            List<IPAddress> ipListSend = AddressIpTable.GetIPsFromArtNetAddress(artNetAddress);
            if (ipListSend != null)
            {
                if (ipListSend.Count > 0)
                {
                    if (LastSendInfo.NeedsToSend(artNetAddress, data, length, out byte sequence))
                    {
                        byte[] packetData = PacketBuilder.BuildArtDmxPacket(artNetAddress, data, length, sequence, 0);
                        for (int i = 0; i < ipListSend.Count; i++)
                        {
                            artSend.Send(packetData, ipListSend[i]);
                            count++;
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Does nothing unless SynchronizeDMX is set. Otherwise one ArtSync goes to every local
        /// broadcast address.
        /// </summary>
        public void SendArtSync()
        {
            if (SynchronizeDMX)
            {
                byte[] Buffer = PacketBuilder.BuildArtSyncPacket();
                lock (localIPInfoListLockObject)
                {
                    for (int i = 0; i < localIPInfoList.Count; i++)
                    {
                        artSend.Send(Buffer, localIPInfoList[i].Broadcast);
                    }
                }
            }
        }

        /// <summary>
        /// Skips sending when no controller wants diagnostics or when the priority is below the
        /// aggregated minimum.
        /// </summary>
        public void SendArtDiagData(string DiagText, EPriorityCode Priority)
        {
            if (!GlobalSendDiagnostics)
            {
                return;
            }

            if (Priority < GlobalMinimumPriority)
            {
                return;
            }

            List<IPAddress> ipListSend = new List<IPAddress>();
            // In broadcast mode, every local interface that shares a subnet with any known
            // controller gets a broadcast, without checking each controller's flag. Otherwise only
            // controllers flagged for diagnostics receive a unicast.
            if (GlobalBroadcastDiagnostics)
            {
                lock (localIPInfoListLockObject)
                {
                    lock (ControllerListLockObject)
                    {
                        for (int i = 0; i < ControllerList.Count; i++)
                        {
                            for (int j = 0; j < localIPInfoList.Count; j++)
                            {
                                if (localIPInfoList[j].isInSameSubnet(ControllerList[i].IPAddress))
                                {
                                    ipListSend.Add(new IPAddress(localIPInfoList[j].Broadcast.GetAddressBytes()));
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                lock (ControllerListLockObject)
                {
                    for (int i = 0; i < ControllerList.Count; i++)
                    {
                        if (ControllerList[i].TalkToMeFlags.Value.HasFlag(TalkToMeFlags.SendDiagnositcMessages))
                        {
                            ipListSend.Add(new IPAddress(ControllerList[i].IPAddress.GetAddressBytes()));
                        }
                    }
                }
            }
            if (ipListSend.Count > 0)
            {
                // Duplicates are removed by address value. For example, two controllers on one
                // subnet produce a single broadcast.
                ipListSend = ipListSend.Distinct().ToList();
                byte[] Buffer = PacketBuilder.BuildArtDiagDataPacket(DiagText, Priority);
                for (int i = 0; i < ipListSend.Count; i++)
                {
                    artSend.Send(Buffer, ipListSend[i]);
                }
            }
        }

        public void SendArtIpProg(IPAddress destinationIP, EArtIpProgCommand Command, IPAddress ProgIP = null, IPAddress ProgSubnetMask = null)
        {
            // Programming IP and mask needs both ProgIP and ProgSubnetMask, while the single-value
            // commands need only their own value.
            if (Command == (EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.PROGRAM_IP | EArtIpProgCommand.PROGRAM_SUBNET) || Command == (EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.PROGRAM_IP))
            {
                if (ProgIP == null)
                {
                    DebugLog.WriteLogEntry("Error sending ArtIpProg to " + destinationIP.ToString() + " with Command = " + Command.ToString() + ": ProgIP is null!", LogLevel.Error, "SendArtIpProg");
                    return;
                }
            }
            if (Command == (EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.PROGRAM_IP | EArtIpProgCommand.PROGRAM_SUBNET) || Command == (EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.PROGRAM_SUBNET))
            {
                if (ProgSubnetMask == null)
                {
                    DebugLog.WriteLogEntry("Error sending ArtIpProg to " + destinationIP.ToString() + " with Command = " + Command.ToString() + ": ProgSubnetMask is null!", LogLevel.Error, "SendArtIpProg");
                    return;
                }
            }

            // The matching local IP only confirms that the target shares a subnet with this host.
            // The packet itself is unicast to destinationIP, and any answer arrives later as
            // OpIpProgReply in LastIpProgReplyData.
            int locIPIndex = -1;
            lock (localIPInfoListLockObject)
            {
                for (int i = 0; i < localIPInfoList.Count; i++)
                {
                    if (localIPInfoList[i].isInSameSubnet(destinationIP))
                    {
                        locIPIndex = i;
                        break;
                    }
                }
            }
            if (locIPIndex == -1)
            {
                DebugLog.WriteLogEntry("Error sending ArtIpProg to " + destinationIP.ToString() + ". None of the local IP's share the same subnet.", LogLevel.Error, "SendArtIpProg");
                return; // There are no local IP's that shares the same subnet. We can not send anything...
            }

            byte[] Buffer = PacketBuilder.BuildArtIpProgPacket(Command, ProgIP: ProgIP, ProgMask: ProgSubnetMask);
            artSend.Send(Buffer, destinationIP);
        }

        /// <summary>
        /// Each entry is cloned under the lock, so callers get snapshots that later replies and
        /// expiries do not alter. The copies are ordered by Node using the default comparer.
        /// </summary>
        public List<ArtNetDeviceInfo> GetDeviceList()
        {
            List<ArtNetDeviceInfo> LiveCopy = new List<ArtNetDeviceInfo>();
            lock (DeviceListLockObject)
            {
                for (int i = 0; i < DeviceList.Count; i++)
                {
                    LiveCopy.Add((ArtNetDeviceInfo)DeviceList[i].Clone());
                }
            }
            return LiveCopy.OrderBy(o => o.Node).ToList();
        }
    }
}
