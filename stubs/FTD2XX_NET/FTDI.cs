// Stand-in for FTD2XX_NET, FTDI's .NET wrapper around the FTD2XX driver (not served by any registry).
// It plays one Enttec DMX USB PRO widget: it reports that one device, keeps the packets written to
// it (Written, the last 256) where a run or a test can read them, answers the widget's serial number
// and parameter queries, sends DmxInput (when set) as received DMX, and can be unplugged
// (DevicePresent = false): handles opened before then stay dead, as after a real unplug.
using System;
using System.Collections.Generic;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK, FT_INVALID_HANDLE, FT_DEVICE_NOT_FOUND, FT_DEVICE_NOT_OPENED, FT_IO_ERROR
        }

        public enum FT_DEVICE
        {
            FT_DEVICE_232R = 5
        }

        public class FT_DEVICE_INFO_NODE
        {
            public uint Flags;
            public FT_DEVICE Type;
            public uint ID;
            public uint LocId;
            public string SerialNumber;
            public string Description;
        }

        public const string DeviceSerialNumber = "EN000001";
        public const string DeviceDescription = "DMX USB PRO";
        public static readonly byte[] WidgetSerialNumber = { 0x01, 0x00, 0x00, 0x00 };
        public static readonly byte[] WidgetParameters = { 44, 1, 9, 1, 40 };

        private static volatile bool present = true;
        private static volatile int plugCount;
        /// <summary>False while the widget is unplugged: open, read and write then fail.</summary>
        public static bool DevicePresent
        {
            get { return present; }
            set { if (!value) plugCount++; present = value; }
        }
        /// <summary>The DMX the widget receives on its input (512 channels), null for none.</summary>
        public static byte[] DmxInput;
        /// <summary>Packets written to the widget, oldest first (locked on itself).</summary>
        public static readonly List<byte[]> Written = new List<byte[]>();

        private readonly Queue<byte> replies = new Queue<byte>();
        private bool open;
        private int openedIn;

        public bool IsOpen { get { return open; } }

        private bool Alive { get { return open && present && openedIn == plugCount; } }

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = DevicePresent ? 1u : 0u;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            if (DevicePresent && devicelist.Length > 0)
                devicelist[0] = new FT_DEVICE_INFO_NODE { Type = FT_DEVICE.FT_DEVICE_232R, ID = 0x04036001, LocId = 0x11, SerialNumber = DeviceSerialNumber, Description = DeviceDescription };
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenBySerialNumber(string serialnumber)
        {
            if (!DevicePresent || serialnumber != DeviceSerialNumber)
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            open = true;
            openedIn = plugCount;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Close()
        {
            open = false;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDriverVersion(ref uint DriverVersion)
        {
            DriverVersion = 0x00021216;
            return Status();
        }

        public FT_STATUS GetLibraryVersion(ref uint LibraryVersion)
        {
            LibraryVersion = 0x00030216;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS SetTimeouts(uint ReadTimeout, uint WriteTimeout) { return Status(); }

        public FT_STATUS InTransferSize(uint InTransferSize) { return Status(); }

        public FT_STATUS SetBaudRate(uint BaudRate) { return Status(); }

        /// <summary>Mask 1 clears the receive buffer, 2 the transmit buffer (nothing waits there).</summary>
        public FT_STATUS Purge(uint purgemask)
        {
            if ((purgemask & 1) != 0)
                replies.Clear();
            return Status();
        }

        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            numBytesRead = 0;
            if (!Alive)
                return FT_STATUS.FT_IO_ERROR;
            byte[] dmx = DmxInput;
            if (replies.Count == 0 && dmx != null)
            {
                // Received DMX packet: status byte, start code, the channels.
                byte[] data = new byte[2 + dmx.Length];
                dmx.CopyTo(data, 2);
                Reply(5, data);
            }
            // Like the driver, never more than the buffer holds.
            numBytesToRead = Math.Min(numBytesToRead, (uint)dataBuffer.Length);
            while (numBytesRead < numBytesToRead && replies.Count > 0)
                dataBuffer[numBytesRead++] = replies.Dequeue();
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            numBytesWritten = 0;
            if (!Alive)
                return FT_STATUS.FT_IO_ERROR;
            byte[] packet = new byte[numBytesToWrite];
            Array.Copy(dataBuffer, packet, numBytesToWrite);
            lock (Written)
            {
                Written.Add(packet);
                if (Written.Count > 256)
                    Written.RemoveAt(0);
            }
            // The widget answers its queries (label 10: serial number, 3: parameters).
            if (packet.Length >= 5 && packet[0] == 0x7E)
            {
                if (packet[1] == 10)
                    Reply(10, WidgetSerialNumber);
                else if (packet[1] == 3)
                    Reply(3, WidgetParameters);
            }
            numBytesWritten = (uint)numBytesToWrite;
            return FT_STATUS.FT_OK;
        }

        private void Reply(byte label, byte[] data)
        {
            replies.Enqueue(0x7E);
            replies.Enqueue(label);
            replies.Enqueue((byte)(data.Length & 0xFF));
            replies.Enqueue((byte)(data.Length >> 8));
            foreach (byte b in data)
                replies.Enqueue(b);
            replies.Enqueue(0xE7);
        }

        private FT_STATUS Status()
        {
            return Alive ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;
        }
    }
}
