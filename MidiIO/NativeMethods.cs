/*
 * Declares the winmm calls for MIDI ports: device count and capability queries, open, start, stop,
 * reset and close, short messages, and long (SysEx) messages sent through a MIDIHDR. Open yields
 * the handle every other call takes. Input reaches the callback only between midiInStart and
 * midiInStop. A long message's header is prepared before midiOutLongMsg and unprepared once winmm
 * is done with it. Each capability struct mirrors the ANSI layout that the GetDevCaps call fills.
 */
using System;
using System.Runtime.InteropServices;

namespace MidiIO
{
    /// <summary>
    /// The winmm MIDI calls the ports use. Every call returns an MMRESULT; handles are the ones
    /// midiInOpen and midiOutOpen give.
    /// </summary>
    internal static class NativeMethods
    {
        internal enum CallbackFunction
        {
            /// <summary>
            /// Passed in dwFlags of midiInOpen: dwCallback is a function pointer, not a window,
            /// thread or event.
            /// </summary>
            CALLBACK_FUNCTION = 0x30000
        }

        /// <summary>
        /// Called by winmm on its own thread with the MIM_* message; for MIM_DATA dwParam1 holds
        /// the short message and dwParam2 the time in ms since midiInStart.
        /// </summary>
        internal delegate void MidiInProc(IntPtr hMidiIn, uint wMsg, IntPtr dwInstance, int dwParam1, int dwParam2);

        /// <summary>
        /// Valid device IDs run from 0 to this count minus one.
        /// </summary>
        [DllImport("winmm.dll")]
        internal static extern uint midiInGetNumDevs();

        /// <summary>
        /// The device ID is pointer-sized (UINT_PTR). cbMidiInCaps must be the marshalled size of
        /// MidiInCaps.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        internal static extern MMRESULT midiInGetDevCaps(IntPtr uDeviceID, ref MidiInCaps caps, int cbMidiInCaps);

        /// <summary>
        /// The delegate given here must stay referenced while the handle is open, because winmm
        /// keeps calling it.
        /// </summary>
        [DllImport("winmm.dll")]
        internal static extern MMRESULT midiInOpen(out IntPtr lphMidiIn, int uDeviceID, MidiInProc dwCallback, IntPtr dwCallbackInstance, int dwFlags);

        [DllImport("winmm.dll")]
        internal static extern MMRESULT midiInStart(IntPtr hMidiIn);

        [DllImport("winmm.dll")]
        internal static extern MMRESULT midiInStop(IntPtr hMidiIn);

        [DllImport("winmm.dll")]
        internal static extern MMRESULT midiInReset(IntPtr hMidiIn);

        [DllImport("winmm.dll")]
        internal static extern MMRESULT midiInClose(IntPtr hMidiIn);

        [DllImport("winmm.dll")]
        internal static extern uint midiOutGetNumDevs();

        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        internal static extern MMRESULT midiOutGetDevCaps(IntPtr uDeviceID, ref MidiOutCaps caps, int cbMidiOutCaps);

        [DllImport("winmm.dll")]
        internal static extern MMRESULT midiOutOpen(out IntPtr lphMidiOut, int uDeviceID, IntPtr dwCallback, IntPtr dwCallbackInstance, int dwFlags);

        [DllImport("winmm.dll")]
        internal static extern MMRESULT midiOutReset(IntPtr hMidiOut);

        [DllImport("winmm.dll")]
        internal static extern MMRESULT midiOutClose(IntPtr hMidiOut);

        /// <summary>
        /// dwMsg packs the status byte into the low byte, the first data byte into the next and the
        /// second data byte into the third.
        /// </summary>
        [DllImport("winmm.dll")]
        internal static extern MMRESULT midiOutShortMsg(IntPtr hMidiOut, uint dwMsg);

        [DllImport("winmm.dll")]
        internal static extern MMRESULT midiOutPrepareHeader(IntPtr hMidiOut, IntPtr lpMidiOutHdr, int cbMidiOutHdr);

        [DllImport("winmm.dll")]
        internal static extern MMRESULT midiOutUnprepareHeader(IntPtr hMidiOut, IntPtr lpMidiOutHdr, int cbMidiOutHdr);

        [DllImport("winmm.dll")]
        internal static extern MMRESULT midiOutLongMsg(IntPtr hMidiOut, IntPtr lpMidiOutHdr, int cbMidiOutHdr);
    }

    /// <summary>
    /// winmm MIDIINCAPS (ANSI).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct MidiInCaps
    {
        public ushort mid;
        public ushort pid;
        public uint driverVersion;
        /// <summary>
        /// A fixed 32-character, null-terminated name held inline in the struct, as in the native
        /// layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string name;
        public uint support;
    }

    /// <summary>
    /// winmm MIDIOUTCAPS (ANSI).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct MidiOutCaps
    {
        public ushort mid;
        public ushort pid;
        public uint driverVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string name;
        public ushort technology;
        public ushort voices;
        public ushort notes;
        public ushort channelMask;
        public uint support;
    }
}
