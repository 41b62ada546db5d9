/*
 * Drives the program's Art-Net code over loopback UDP port 6454. The helpers build raw Art-Net
 * packets: the "Art-Net" ID with its zero terminator, the OpCode low byte first at 8-9 and
 * protocol version 14 at 11. They send each packet from a throwaway socket and read replies on
 * sockets that share the port with the program's receiver. Each test connects an
 * ArtNetCommunication, waits for IsConnected, and disconnects in finally so the next test can bind
 * the port again. The "Art-Net" collection keeps xUnit from running these tests in parallel with
 * one another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ArtNET;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Art-Net over loopback (run inside a loopback-only network namespace). The program's receiver
    /// binds 0.0.0.0:6454; a test socket bound to one loopback address on 6454 gets the unicast
    /// packets for that address, and one bound to 127.255.255.255 gets the subnet broadcasts.
    /// </summary>
    [Collection("Art-Net")]
    public class ArtNetTests
    {
        /// <summary>
        /// Local is where the program's receiver answers, and NodeIP plays a second device on the
        /// same loopback net.
        /// </summary>
        static readonly IPAddress Local = IPAddress.Loopback;
        static readonly IPAddress NodeIP = IPAddress.Parse("127.0.0.2");

        /// <summary>
        /// Ports are added before Connect, and the test fails if IsConnected has not turned true
        /// within 5000 ms.
        /// </summary>
        static ArtNetCommunication Connect(EStyleCode style, params ArtNetPortInfoBase[] ports)
        {
            var com = new ArtNetCommunication(new ArtNetNodeInfo(0, 0, 0, "desk", "test desk", "", style, PhysicalAddress.None));
            foreach (var p in ports)
                com.AddPort(p);
            com.Connect();
            Assert.True(SpinWait.SpinUntil(() => com.IsConnected, 5000));
            return com;
        }

        internal static UdpClient Bind(IPAddress ip, int receiveTimeout_ms = 3000)
        {
            var u = new UdpClient();
            u.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            u.Client.Bind(new IPEndPoint(ip, 6454));
            u.Client.ReceiveTimeout = receiveTimeout_ms;
            return u;
        }

        /// <summary>Reads until a packet with the given OpCode (low byte first at 8-9) arrives.</summary>
        internal static byte[] Receive(UdpClient u, ushort opCode)
        {
            // Packets with other OpCodes, such as the program's own polls, are skipped; after 20
            // of them the search gives up. For 0x5000 the match is p[8] == 0x00 and p[9] == 0x50.
            var ep = new IPEndPoint(IPAddress.Any, 0);
            for (int i = 0; i < 20; i++)
            {
                byte[] p = u.Receive(ref ep);
                if (p.Length >= 10 && p[8] == (opCode & 0xFF) && p[9] == opCode >> 8)
                    return p;
            }
            throw new TimeoutException();
        }

        internal static byte[] Packet(int size, ushort opCode)
        {
            // The array is zero-filled, so byte 7 ends the ID and byte 10, the high byte of the
            // protocol version, stays 0.
            var p = new byte[size];
            Encoding.ASCII.GetBytes("Art-Net").CopyTo(p, 0);
            p[8] = (byte)opCode;
            p[9] = (byte)(opCode >> 8);
            p[11] = 14;
            return p;
        }

        static byte[] ArtDmx(byte net, byte subUni, params byte[] data)
        {
            // The data starts at 18, and only the low length byte (17) is set, so data is at most
            // 255 bytes. ArtDmx(0, 0x13, 1, 8, 9, 10) gives 22 bytes with p[17] = 4.
            var p = Packet(18 + data.Length, 0x5000);
            p[14] = subUni;
            p[15] = net;
            p[17] = (byte)data.Length;
            data.CopyTo(p, 18);
            return p;
        }

        static void SendTo(IPAddress ip, byte[] p)
        {
            // A fresh client sends from a fresh ephemeral source port each time.
            using (var u = new UdpClient())
                u.Send(p, p.Length, new IPEndPoint(ip, 6454));
        }

        [Fact]
        public void SendDmxReachesTheFixedIPOfThePort()
        {
            // With a fixed IP the frame goes straight to Local, where reader is bound, and no node
            // has to be discovered first.
            var pa = new PortAddress(1, 0x25);
            pa.FixedIPs.Add(Local);
            using (var reader = Bind(Local))
            {
                var com = Connect(EStyleCode.StController);
                try
                {
                    Assert.Equal(1, com.SendDMX(pa, new byte[] { 10, 20, 30 }, 3));
                    byte[] p = Receive(reader, 0x5000);
                    Assert.Equal("Art-Net\0", Encoding.ASCII.GetString(p, 0, 8));
                    // ProtVer 14, sequence 1, physical 0, SubUni, Net, length 4 (padded to even), data
                    Assert.Equal(new byte[] { 0, 14, 1, 0, 0x25, 1, 0, 4, 10, 20, 30, 0 }, p.Skip(10).ToArray());
                }
                finally
                {
                    com.Disconnect();
                }
            }
        }

        [Fact]
        public void ArtDmxForAnOwnOutputPortRaisesDmxDataReceived()
        {
            var received = new List<byte[]>();
            // The output port makes universe 0x13 one the receiver hands on through
            // DmxDataReceived.
            var com = Connect(EStyleCode.StController, new ArtNetOutputPort(new PortAddress(0, 0x13), PortType.EPortMode.DMX512));
            com.DmxDataReceived += (s, e) => { lock (received) received.Add(e.Data.DmxBytes.Take(3).ToArray()); };
            try
            {
                // Each frame comes from its own source port, so none may get lost to another
                // socket of the program on port 6454.
                for (byte i = 1; i <= 8; i++)
                    SendTo(Local, ArtDmx(0, 0x13, i, 8, 9, 10));
                Assert.True(SpinWait.SpinUntil(() => { lock (received) return received.Count == 8; }, 2000));
                // Arrival order is not guaranteed, so the first bytes are compared after sorting.
                Assert.Equal(Enumerable.Range(1, 8), received.Select(d => (int)d[0]).OrderBy(v => v));
                Assert.All(received, d => Assert.Equal(new byte[] { 8, 9 }, d.Skip(1)));
            }
            finally
            {
                com.Disconnect();
            }
        }

        [Fact]
        public void ArtPollIsAnsweredAndTheNodeLandsInTheDeviceListAndAddressTable()
        {
            // ArtPoll goes out as a subnet broadcast, which only a socket bound to the broadcast
            // address receives.
            using (var node = Bind(IPAddress.Parse("127.255.255.255")))
            {
                var com = Connect(EStyleCode.StController);
                // A 100 ms interval makes a poll arrive well within the 3000 ms receive timeout.
                com.ArtPollInterval_ms = 100;
                try
                {
                    byte[] poll = Receive(node, 0x2000);
                    // Byte 12 of ArtPoll carries the TalkToMe flags.
                    Assert.Equal((byte)(TalkToMeFlags.AutoArtPollReply | TalkToMeFlags.SendDiagnositcMessages), poll[12]);

                    // The ArtPollReply is 239 bytes long. The node's IP goes at 10-13, the port at
                    // 14-15, the short name at 26, the port count at 173, the port types from 174
                    // and the output universes from 190. SubSwitch 1 with universe 3 yields port
                    // address 0x13, as checked below.
                    byte[] reply = Packet(239, 0x2100);
                    NodeIP.GetAddressBytes().CopyTo(reply, 10);
                    reply[14] = 0x36; reply[15] = 0x19; // port 0x1936, low byte first
                    reply[19] = 1;                        // SubSwitch
                    Encoding.ASCII.GetBytes("node").CopyTo(reply, 26);
                    reply[173] = 1;                       // NumPorts
                    reply[174] = 0x80;                    // port 1: DMX output
                    reply[190] = 3;                       // its universe
                    // The reply goes to the program's receiver, but the IP written in it makes the
                    // device listed under NodeIP.
                    SendTo(Local, reply);

                    Assert.True(SpinWait.SpinUntil(() => com.GetDeviceList().Any(d => d.Node.Ip.Equals(NodeIP)), 2000));
                    ArtNetDeviceInfo dev = com.GetDeviceList().First(d => d.Node.Ip.Equals(NodeIP));
                    Assert.Equal("node", dev.Node.ShortName);
                    // its OEM code (0, the program's own) is listed in Art-NetOemCodes.h
                    Assert.Equal("lightdesk.example", dev.Node.GetOemCodeEntry().Manufacturer);
                    Assert.Equal(new PortAddress(0, 0x13), dev.Ports.Single().Address);
                    // SendDMX now goes to the node found for that port address.
                    Assert.Equal(1, com.SendDMX(new PortAddress(0, 0x13), new byte[] { 1, 2 }, 2));

                    // and finds it while the table is refreshed on another thread, as the receiving thread does
                    Type table = typeof(ArtNetCommunication).Assembly.GetType("ArtNET.AddressIpTable");
                    // Reflection binds the table's static methods as delegates so the test can
                    // call them without going through a connection.
                    var refresh = (Action<List<ArtNetDeviceInfo>, List<Helpers.LocalIPInfo>>)Delegate.CreateDelegate(typeof(Action<List<ArtNetDeviceInfo>, List<Helpers.LocalIPInfo>>), table.GetMethod("RefreshTable"));
                    var lookup = (Func<PortAddress, List<IPAddress>>)Delegate.CreateDelegate(typeof(Func<PortAddress, List<IPAddress>>), table.GetMethod("GetIPsFromArtNetAddress"));
                    var devices = com.GetDeviceList();
                    var local = new List<Helpers.LocalIPInfo> { new Helpers.LocalIPInfo(Local) };
                    // While 5000 refreshes run on another thread, every lookup of 0x13 must return
                    // exactly one IP. A null or a different count means a lookup saw the table
                    // half rebuilt.
                    var refreshing = new Thread(() => { for (int i = 0; i < 5000; i++) refresh(devices, local); });
                    refreshing.Start();
                    int missed = 0;
                    while (refreshing.IsAlive)
                        if (lookup(new PortAddress(0, 0x13))?.Count != 1) missed++;
                    Assert.Equal(0, missed);
                }
                finally
                {
                    com.Disconnect();
                }
            }
        }

        [Fact]
        public void ArtIpProgReachesTheNodeAndItsReplyIsReadBack()
        {
            using (var node = Bind(NodeIP))
            {
                var com = Connect(EStyleCode.StController);
                try
                {
                    // The command byte that these flags produce shows up at offset 14 of the
                    // packet.
                    com.SendArtIpProg(NodeIP, EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.PROGRAM_IP | EArtIpProgCommand.PROGRAM_SUBNET,
                        IPAddress.Parse("10.1.2.3"), IPAddress.Parse("255.0.0.0"));
                    byte[] p = Receive(node, 0xF800);
                    // Bytes 14-25 hold the command 0x86 and a zero byte, then the IP at 16-19 and
                    // the mask at 20-23. The port follows at 24-25, high byte first (0x19, 0x36),
                    // unlike the OpCode.
                    Assert.Equal(new byte[] { 0x86, 0, 10, 1, 2, 3, 255, 0, 0, 0, 0x19, 0x36 }, p.Skip(14).Take(12).ToArray());

                    byte[] reply = Packet(34, 0xF900);
                    // Copying bytes 16-25 makes the reply echo the programmed IP, mask and port,
                    // and status byte 26 then sets DHCP.
                    Array.Copy(p, 16, reply, 16, 10); // IP, mask, port
                    reply[26] = 0x40;                 // DHCP on
                    SendTo(Local, reply);

                    // The reply is handled on the receiving thread, so the test polls
                    // LastIpProgReplyData until the IP shows up.
                    Assert.True(SpinWait.SpinUntil(() => com.LastIpProgReplyData.IP.Equals(IPAddress.Parse("10.1.2.3")), 2000));
                    Assert.Equal(IPAddress.Parse("255.0.0.0"), com.LastIpProgReplyData.SubneMask);
                    Assert.Equal(0x1936, com.LastIpProgReplyData.Port);
                    Assert.True(com.LastIpProgReplyData.DHCP);
                }
                finally
                {
                    com.Disconnect();
                }
            }
        }

        [Fact]
        public void ReceiverDropsWrongIdWrongOpCodeOrderAndUnwatchedUniverses()
        {
            var received = new List<byte>();
            var com = Connect(EStyleCode.StController, new ArtNetOutputPort(new PortAddress(0, 0x14), PortType.EPortMode.DMX512));
            com.DmxDataReceived += (s, e) => { lock (received) received.Add(e.Data.DmxBytes[0]); };
            try
            {
                byte[] wrongId = ArtDmx(0, 0x14, 1, 0);
                // Changing byte 4 breaks the "Art-Net" ID.
                wrongId[4] = (byte)'n';
                byte[] wrongOrder = ArtDmx(0, 0x14, 2, 0);
                // This writes the OpCode high byte first, so it reads as 0x0050 rather than
                // 0x5000.
                wrongOrder[8] = 0x50;
                wrongOrder[9] = 0x00;
                SendTo(Local, wrongId);
                SendTo(Local, wrongOrder);
                // Universe 0x15 has no port here, so the receiver ignores it.
                SendTo(Local, ArtDmx(0, 0x15, 3, 0));
                // The pause lets the three bad packets arrive before the good one. The later pause
                // gives any wrongly accepted packet time to show up, and only the frame starting
                // with 4 may be seen.
                Thread.Sleep(100);
                SendTo(Local, ArtDmx(0, 0x14, 4, 0));
                Assert.True(SpinWait.SpinUntil(() => { lock (received) return received.Count > 0; }, 2000));
                Thread.Sleep(100);
                Assert.Equal(new byte[] { 4 }, received);
            }
            finally
            {
                com.Disconnect();
            }
        }

        [Fact]
        public void SendDmxSkipsUnchangedFramesWithinTheIntervalAndCountsTheSequence()
        {
            var pa = new PortAddress(1, 0x26);
            pa.FixedIPs.Add(Local);
            using (var reader = Bind(Local))
            {
                var com = Connect(EStyleCode.StController);
                // The interval is saved and restored in finally, so the test's value does not
                // outlast the test.
                int interval = com.MaxSendInterval_ms;
                try
                {
                    com.MaxSendInterval_ms = 1000;
                    Assert.Equal(1, com.SendDMX(pa, new byte[] { 5, 5 }, 2));
                    // An identical frame within the 1000 ms interval is not sent and returns 0. A
                    // changed frame is sent at once.
                    Assert.Equal(0, com.SendDMX(pa, new byte[] { 5, 5 }, 2));
                    Assert.Equal(1, com.SendDMX(pa, new byte[] { 5, 6 }, 2));
                    com.MaxSendInterval_ms = 20;
                    // After 40 ms, more than the new 20 ms interval, the unchanged frame is
                    // resent.
                    Thread.Sleep(40);
                    Assert.Equal(1, com.SendDMX(pa, new byte[] { 5, 6 }, 2));
                    // Byte 12 is the sequence. Reading 1, 2, 3 shows that the skipped frame used
                    // no number.
                    Assert.Equal(new byte[] { 1, 2, 3 }, Enumerable.Range(0, 3).Select(i => Receive(reader, 0x5000)[12]).ToArray());
                }
                finally
                {
                    com.MaxSendInterval_ms = interval;
                    com.Disconnect();
                }
            }
        }

        [Fact]
        public void PortAddressPacksNetSubNetAndUniverse()
        {
            var pa = new PortAddress(1, 2, 5);
            // The net fills bits 8-14, the subnet the high nibble and the universe the low nibble:
            // 1, 2, 5 gives 0x0125.
            Assert.Equal(0x0125, pa.Value);
            Assert.Equal("001-02-05", pa.ToString());
            // With subnet 0, a universe above 15 carries its subnet in its high nibble.
            pa = new PortAddress(0, 0, 0x25);
            Assert.Equal(2, pa.SubNet);
            Assert.Equal(5, pa.Universe);
            // Building from the raw value 0x0025 gives an equal address, so equality goes by the
            // packed value.
            Assert.Equal(new PortAddress(0x0025), pa);
        }
    }
}
