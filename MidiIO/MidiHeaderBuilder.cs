/*
 * Copies a MIDI message into unmanaged memory and wraps it in a MidiHeader, also allocated
 * unmanaged, whose pointer is exposed as Result. Callers pass bytes to InitializeBuffer, then call
 * Build; each Build frees the previous header and data before allocating new ones, and Dispose
 * frees the current pair.
 */
using System;
using System.Runtime.InteropServices;

namespace MidiIO
{
    /// <summary>
    /// Builds a MidiHeader with its data in unmanaged memory for midiOutLongMsg. Result points at
    /// the header; it stays valid until the next Build or Dispose.
    /// </summary>
    internal class MidiHeaderBuilder : IDisposable
    {
        private byte[] buffer = new byte[0];
        private IntPtr data = IntPtr.Zero;

        public IntPtr Result { get; private set; } = IntPtr.Zero;

        public void InitializeBuffer(byte[] message)
        {
            // Only the reference is stored; Build copies the bytes as they are when Build runs.
            buffer = message;
        }

        public void Build()
        {
            // Freeing first keeps repeated Build calls from leaking earlier allocations.
            Destroy();
            data = Marshal.AllocHGlobal(buffer.Length);
            Marshal.Copy(buffer, 0, data, buffer.Length);
            var header = new MidiHeader
            {
                data = data,
                bufferLength = buffer.Length,
                bytesRecorded = buffer.Length,
                reservedArray = new int[4]
            };
            Result = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MidiHeader)));
            Marshal.StructureToPtr(header, Result, false);
        }

        private void Destroy()
        {
            if (Result != IntPtr.Zero)
                Marshal.FreeHGlobal(Result);
            if (data != IntPtr.Zero)
                Marshal.FreeHGlobal(data);
            // Zeroing both pointers makes a later Destroy or Dispose free nothing twice.
            Result = IntPtr.Zero;
            data = IntPtr.Zero;
        }

        public void Dispose()
        {
            Destroy();
        }
    }
}
