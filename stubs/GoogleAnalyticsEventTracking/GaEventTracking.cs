// Stand-in for the GoogleAnalyticsEventTracking library (an analytics service, not rebuilt): the
// members the main window calls; it sends nothing.
using System;

namespace GoogleAnalyticsEventTracking
{
    public static class GaEventTracking
    {
        public static Guid ClientGuid { get; } = Guid.NewGuid();
        public static string Account { get; set; }
        public static bool EnableTracking { get; set; }

        public static void SendEvent(string category, string action, string label = null, int value = -1) { }
        public static void SendSessionKeepAlive() { }
        public static void SendApplicationExit() { }
    }
}
