// Stand-in for the Nicolaudie USB DMX interface library (the vendor's native DHDK SDK, not served by
// any registry). No such device is attached here: it finds no device, and calls on a handle fail.
using System;

namespace FenvoVia
{
    [Flags]
    public enum WorkingMode
    {
        NONE = 0,
        DMX_OUT = 1 << 0,
        DMX_IN = 1 << 1
    }

    public static class NativeMethods
    {
        public static int DHDK_enumerateDevices() { return 0; }
        public static UIntPtr DHDK_getDevice(int index) { return UIntPtr.Zero; }
        public static string DHDK_getSerialNumber(UIntPtr device) { return string.Empty; }
        public static string DHDK_getDeviceName(UIntPtr device) { return string.Empty; }
        public static bool DHDK_openDevice(UIntPtr device) { return false; }
        public static bool DHDK_closeDevice(UIntPtr device) { return false; }
        public static int DHDK_getDmxUniverseCount(UIntPtr device) { return 0; }
        public static UIntPtr DHDK_getDmxUniverse(UIntPtr device, int index) { return UIntPtr.Zero; }
        public static uint DHDK_getDmxUniverseFeatures(UIntPtr universe) { return 0; }
        public static bool DHDK_configureDmxUniverse(UIntPtr universe, WorkingMode mode) { return false; }
        public static bool DHDK_sendDmx(UIntPtr universe, byte[] buffer, UIntPtr size) { return false; }
        public static bool DHDK_receiveDmx(UIntPtr universe, IntPtr buffer, UIntPtr size) { return false; }
    }
}
