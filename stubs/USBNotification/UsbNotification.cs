// Stand-in for USBNotification (registers a window for Windows' USB device arrival messages,
// WM_DEVICECHANGE, through user32's RegisterDeviceNotification). Mono sends no such message: the
// registration does nothing.
using System;

namespace USBNotification
{
    public static class UsbNotification
    {
        public static void RegisterUsbDeviceNotification(IntPtr windowHandle) { }
    }
}
