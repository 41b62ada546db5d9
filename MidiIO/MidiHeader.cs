using System;
using System.Runtime.InteropServices;

namespace MidiIO
{
    /// <summary>
    /// Managed layout of the winmm MIDIHDR; the field order and sizes must match the native struct
    /// for marshalling.
    /// </summary>
    internal struct MidiHeader : IDisposable
    {
        // pointer to locked data block
        public IntPtr data;
        // length of data in data block
        public int bufferLength;
        // used for input only
        public int bytesRecorded;
        // for client's use
        public IntPtr user;
        // assorted flags (see defines)
        public int flags;
        // reserved for driver
        public IntPtr next;
        // reserved for driver
        public IntPtr reserved;
        // Position in buffer where the data should be placed. (MIDIHDR_3.7)
        public int offset;
        
        /// <summary>
        /// Fixed at four ints so that the marshalled size matches the native header.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] reservedArray;

        public void Dispose()
        {
            // Only the managed copies of the pointers are cleared here; nothing is freed.
            data = IntPtr.Zero;
            next = IntPtr.Zero;
        }
    };
}
