/*
 * Static values read by the DMX interface code. Global and Enttec are plain fields whose defaults
 * equal the matching DMX_* defaults of the application settings. The ArtNet properties store
 * nothing themselves; each one reads and writes the matching static member of cArtNet.
 */
using ArtNET;

namespace DMXInterface
{
    /// <summary>
    /// Interface settings, set from the application settings at start and on change.
    /// </summary>
    public static class Settings
    {
        public static class Global
        {
            /// <summary>
            /// These defaults are the same as DMX_BreakTime_us, DMX_MarkAfterBreakTime_us and
            /// DMX_InterfaceReconnectIntervall_ms.
            /// </summary>
            public static int BreakTime_us = 176;
            public static int MarkAfterBreak_us = 12;
            public static int ReconnectInterval_ms = 1000;
        }

        /// <summary>
        /// The node info fields are read once by cArtNet's static constructor; the rest is
        /// handed on to cArtNet.
        /// </summary>
        public static class ArtNet
        {
            /// <summary>
            /// Set these before touching any forwarding property below. Those properties access
            /// cArtNet, and the first access runs its static constructor.
            /// </summary>
            public static ushort VersionInfo;
            public static ushort OEMCode;
            public static ushort EstaMan;
            public static string NodeShortName = "";
            public static string NodeLongName = "";

            /// <summary>
            /// Reading or writing this acts directly on cArtNet, so a change takes effect at once.
            /// </summary>
            public static bool EnableArtNetCommunication
            {
                get { return cArtNet.EnableArtNetCommunication; }
                set { cArtNet.EnableArtNetCommunication = value; }
            }

            public static int ArtPollInterval_ms
            {
                get { return cArtNet.ArtPollInterval_ms; }
                set { cArtNet.ArtPollInterval_ms = value; }
            }

            public static ArtNetCommunication.EArtPollBroadcastMode ArtPollBroadcastMode
            {
                get { return cArtNet.ArtPollBroadcastMode; }
                set { cArtNet.ArtPollBroadcastMode = value; }
            }

            public static int MaxSendInterval_ms
            {
                get { return cArtNet.MaxSendInterval_ms; }
                set { cArtNet.MaxSendInterval_ms = value; }
            }

            public static bool SynchronizeDmx
            {
                get { return cArtNet.SynchronizeDMX; }
                set { cArtNet.SynchronizeDMX = value; }
            }

            /// <summary>
            /// The nullable value is passed to and from cArtNet unchanged.
            /// </summary>
            public static PortAddress? RemoteControlPortAddress
            {
                get { return cArtNet.RemoteControlPortAddress; }
                set { cArtNet.RemoteControlPortAddress = value; }
            }
        }

        public static class Enttec
        {
            /// <summary>
            /// These defaults are the same as DMX_ENTTEC_ReadTimeout, DMX_ENTTEC_WriteTimeout and
            /// DMX_ENTTEC_USBBufferSize.
            /// </summary>
            public static uint ReadTimeout = 100;
            public static uint WriteTimeout = 100;
            public static uint USBBufferSize = 4096;
        }
    }
}
