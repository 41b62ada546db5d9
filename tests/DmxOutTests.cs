/*
 * Drives the DMX output and input classes through their public calls and checks the bytes that
 * reach the wire. For Art-Net, the test listens on a loopback UDP socket and picks out the ArtDmx
 * packet. For the Enttec widget, it reads the packets recorded in FTDI.Written or feeds input
 * through FTDI.DmxInput. Every test builds a line with InitDMXThread, SetInterface and
 * ConnectInterfaces. It then runs each output cycle by calling ProcessDMXThread itself, so nothing
 * is sent between those calls. Licence, reconnect and Art-Net settings are static and are set once
 * for the class.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using DMXIn;
using DMXInterface;
using DMXOut;
using FTD2XX_NET;
using Layers;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DMX output and input through the program's own classes; the Enttec widget is the FTD2XX_NET
    /// stand-in, Art-Net goes over loopback (port 6454 is shared with the Art-Net tests).
    /// </summary>
    [Collection("Art-Net")]
    public class DmxOutTests
    {
        /// <summary>
        /// Initializes the licence only while its start time is still DateTime.MinValue, so running
        /// this constructor again does not restart the run-time clock that output depends on.
        /// </summary>
        static DmxOutTests()
        {
            // Output is licensed by run time (FreePreview without a dongle): the clock starts here.
            if (LicenceTests.Field("AppStartDT").GetValue(null).Equals(DateTime.MinValue))
                License.LicenseInfo.Initialize();
            // With no reconnect delay, a lost widget can come back on the very next
            // ProcessDMXThread call, which LostEnttecInterfaceIsReconnected expects.
            DMXInterface.Settings.Global.ReconnectInterval_ms = 0;
            DMXInterface.Settings.ArtNet.EnableArtNetCommunication = true;
        }

        private static cDMXout Output(enumInterfaceType type, string id, int port, List<IPAddress> fixedIps = null)
        {
            cDMXout o = new cDMXout(1);
            o.InitDMXThread();
            o.SetInterface(0, type, id, port, fixedIps);
            o.ConnectInterfaces();
            return o;
        }

        // A flush writes every prepared value (unprepared ones are transparent).
        private static void SetChannels(cDMXout o, params int[] adrValue)
        {
            // Arguments come in address/value pairs, with addresses starting at 1, so (1, 200,
            // 512, 7) puts 200 in frame byte 0 and 7 in byte 511. An odd count would throw on
            // adrValue[i + 1].
            for (int i = 0; i < adrValue.Length; i += 2)
                o.dmxLayer[0].PrepareLayerValue(Layer.ELayers.LAY_MANUAL, adrValue[i], adrValue[i + 1]);
            o.dmxLayer[0].FlushPreparedLayerValues();
        }

        private static void Stop(cDMXout o)
        {
            // Disconnecting only requests the change. The extra cycle carries it out, which also
            // writes the blackout frame the Enttec test checks, before Dispose releases the line.
            o.DisconnectInterfaces(true);
            o.ProcessDMXThread();
            o.Dispose();
        }

        // The last DMX frame (label 6) the stand-in widget got: start code, then the channels.
        private static byte[] LastFrame()
        {
            // In the widget packet, byte 1 is the label and four header bytes come before the
            // data. Skip(4).Take(513) therefore leaves the start code plus 512 channels, and the
            // result is null if no DMX frame was written yet.
            lock (FTDI.Written)
                return FTDI.Written.LastOrDefault(p => p[1] == cEnttec.SEND_DMX_PORT1)?.Skip(4).Take(513).ToArray();
        }

        [Fact]
        public void ArtNetLineSendsItsLayerValuesOnTheWire()
        {
            using (UdpClient udp = new UdpClient())
            {
                // ReuseAddress lets this socket bind 6454 even when another Art-Net socket on the
                // machine holds the same port.
                udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                udp.Client.Bind(new IPEndPoint(IPAddress.Loopback, 6454));
                // The short timeout makes Receive throw SocketException when nothing arrives. The
                // loop swallows it and runs another output cycle, bounded to 5 s in total.
                udp.Client.ReceiveTimeout = 100;
                // Port 0x0103 selects Net 1, SubUni 3, which the filter below finds in packet
                // bytes 15 and 14. The fixed loopback address is where the node's packets go.
                cDMXout o = Output(enumInterfaceType.ART_NET_NODE, "127.0.0.1", 0x0103, new List<IPAddress> { IPAddress.Loopback });
                SetChannels(o, 1, 200, 512, 7);
                byte[] dmx = null;
                Stopwatch sw = Stopwatch.StartNew();
                while (dmx == null && sw.ElapsedMilliseconds < 5000)
                {
                    o.ProcessDMXThread();
                    try
                    {
                        IPEndPoint from = null;
                        byte[] p = udp.Receive(ref from);
                        // ArtDmx (OpCode 0x5000) for Net 1, SubUni 3.
                        if (p.Length == 18 + 512 && p[8] == 0x00 && p[9] == 0x50 && p[14] == 0x03 && p[15] == 0x01)
                            dmx = p.Skip(18).ToArray();
                    }
                    catch (SocketException) { }
                }
                // Stops the line before the asserts, so a failed assert does not leave the socket
                // sending.
                Stop(o);
                Assert.NotNull(dmx);
                Assert.Equal(200, dmx[0]);
                Assert.Equal(7, dmx[511]);
            }
        }

        /// <summary>
        /// Channel values come from the layer, and HardwareTestActivate replaces one channel on top
        /// of them until HardwareTestDeactivate.
        /// </summary>
        [Fact]
        public void EnttecLineWritesFramesAndTheHardwareTestOverridesOneChannel()
        {
            cDMXout o = Output(enumInterfaceType.ENTTEC_DMX_USB_PRO, FTDI.DeviceSerialNumber, 0);
            SetChannels(o, 1, 99);
            o.ProcessDMXThread();
            Assert.True(o.isConnected);
            // Byte 0 is the DMX start code and byte 1 is channel 1, so the frame reads 0, 99, then
            // channel 2 still at 0.
            Assert.Equal(new byte[] { 0, 99, 0 }, LastFrame().Take(3));
            Assert.Equal(513, LastFrame().Length);

            o.HardwareTestActivate(0, 2, 55);
            o.ProcessDMXThread();
            Assert.Equal(new byte[] { 0, 99, 55 }, LastFrame().Take(3));
            o.HardwareTestDeactivate(0);
            o.ProcessDMXThread();
            Assert.Equal(new byte[] { 0, 99, 0 }, LastFrame().Take(3));

            // Switching off sends one blackout frame.
            Stop(o);
            Assert.Equal(0, LastFrame()[1]);
        }

        [Fact]
        public void WidgetsSecondLineKeepsSendingWhenItsFirstLineIsSetAgain()
        {
            // Two lines share one widget serial number: port 0 sends with label SEND_DMX_PORT1 and
            // port 1 with SEND_DMX_PORT2.
            cDMXout o = new cDMXout(2);
            o.InitDMXThread();
            o.SetInterface(0, enumInterfaceType.ENTTEC_DMX_USB_PRO, FTDI.DeviceSerialNumber, 0);
            o.SetInterface(1, enumInterfaceType.ENTTEC_DMX_USB_PRO, FTDI.DeviceSerialNumber, 1);
            o.ConnectInterfaces();
            try
            {
                o.ProcessDMXThread();
                o.SetInterface(0, enumInterfaceType.Dummy, "", 0);
                o.dmxLayer[1].PrepareLayerValue(Layer.ELayers.LAY_MANUAL, 1, 77);
                o.dmxLayer[1].FlushPreparedLayerValues();
                o.ProcessDMXThread();
                o.ProcessDMXThread();
                lock (FTDI.Written)
                    Assert.Equal(77, FTDI.Written.Last(p => p[1] == cEnttec.SEND_DMX_PORT2)[5]);
            }
            finally
            {
                Stop(o);
            }
        }

        [Fact]
        public void LostEnttecInterfaceIsReconnected()
        {
            cDMXout o = Output(enumInterfaceType.ENTTEC_DMX_USB_PRO, FTDI.DeviceSerialNumber, 0);
            try
            {
                SetChannels(o, 1, 10);
                o.ProcessDMXThread();
                Assert.Equal(10, LastFrame()[1]);

                // With the device absent, the new value 20 must not reach the widget, so the last
                // written frame still holds 10.
                FTDI.DevicePresent = false;
                SetChannels(o, 1, 20);
                o.ProcessDMXThread();
                o.ProcessDMXThread();
                Assert.Equal(10, LastFrame()[1]);

                FTDI.DevicePresent = true;
                // A single cycle is enough to reconnect and send 20 because ReconnectInterval_ms
                // is 0.
                o.ProcessDMXThread();
                Assert.Equal(20, LastFrame()[1]);
            }
            finally
            {
                FTDI.DevicePresent = true;
                Stop(o);
            }
        }

        [Fact]
        public void DmxInputReadsTheWidgetsInput()
        {
            cDMXin i = new cDMXin(1);
            i.InitDMXThread();
            i.SetInterface(0, enumInterfaceType.ENTTEC_DMX_USB_PRO, FTDI.DeviceSerialNumber, 0);
            i.ConnectInterfaces();
            byte[] dmx = new byte[512];
            dmx[0] = 33;
            dmx[511] = 44;
            // 512 bytes reported by the widget as received DMX. Index 0 is channel 1, and
            // GetDMXBuffer hands them back in the same order.
            FTDI.DmxInput = dmx;
            try
            {
                i.ProcessDMXThread();
                byte[] values;
                i.GetDMXBuffer(0, out values);
                Assert.Equal(33, values[0]);
                Assert.Equal(44, values[511]);
            }
            finally
            {
                // Cleared first, so later tests do not read this input. Two cycles then complete
                // the disconnect before Dispose.
                FTDI.DmxInput = null;
                i.DisconnectInterfaces(true);
                i.ProcessDMXThread();
                i.ProcessDMXThread();
                i.Dispose();
            }
        }

        [Fact]
        public void InterfaceListHoldsTheVirtualLineTheManualArtNetNodeAndTheFoundWidget()
        {
            cInterfaceInfo info = new cInterfaceInfo();
            // An Art-Net connection already open spares the search its wait for answers.
            object pa = null;
            cArtNet.Connect(ref pa, -1);
            info.ListAllInterfaces();
            // Index 0 is the Dummy virtual line and index 1 the manual Art-Net node. The widget is
            // looked up by type, and Single also fails if it is listed twice.
            Assert.Equal(enumInterfaceType.Dummy, info.InterfaceList[0].Type);
            Assert.Equal("MANUAL", info.InterfaceList[1].WidgetBrand);
            cInterfaceInfo.cData widget = info.InterfaceList.Single(d => d.Type == enumInterfaceType.ENTTEC_DMX_USB_PRO);
            Assert.Equal(FTDI.DeviceSerialNumber, widget.SerialNumber);
            Assert.Equal("0001", widget.WidgetSN);
        }
    }
}
