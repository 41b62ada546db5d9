// Stand-in for USBClassLibrary (USB device enumeration by vendor/product id, not served by any
// registry). It lists the matching devices from Linux sysfs, with the tty of a USB serial bridge
// as the COM port; where there is no sysfs it finds none.
using System;
using System.Collections.Generic;
using System.IO;

namespace USBClassLibrary
{
    public class USBClass
    {
        public class DeviceProperties
        {
            public string DeviceDescription;
            public string DeviceManufacturer;
            public string DeviceType;
            public string Serial;
            public string COMPort;
        }

        private const string UsbDevices = "/sys/bus/usb/devices";

        public static bool GetUSBDevice(uint VID, uint PID, ref List<DeviceProperties> DPList, bool GetCOMPort, bool MI)
        {
            DPList.Clear();
            if (!Directory.Exists(UsbDevices))
                return false;
            foreach (string dev in Directory.GetDirectories(UsbDevices))
            {
                if (Read(dev, "idVendor") != VID.ToString("x4") || Read(dev, "idProduct") != PID.ToString("x4"))
                    continue;
                DeviceProperties dp = new DeviceProperties
                {
                    DeviceDescription = Read(dev, "product"),
                    DeviceManufacturer = Read(dev, "manufacturer"),
                    DeviceType = "USB",
                    Serial = Read(dev, "serial"),
                    COMPort = string.Empty
                };
                if (GetCOMPort)
                    foreach (string intf in Directory.GetDirectories(dev, "*:*"))
                        foreach (string tty in Directory.GetDirectories(intf, "tty*"))
                            if (Path.GetFileName(tty) != "tty")
                                dp.COMPort = "/dev/" + Path.GetFileName(tty);
                DPList.Add(dp);
            }
            return DPList.Count > 0;
        }

        private static string Read(string dir, string name)
        {
            string f = Path.Combine(dir, name);
            return File.Exists(f) ? File.ReadAllText(f).Trim() : string.Empty;
        }
    }
}
