/*
 * Wraps a native DMX universe handle and forwards the feature query, configuration, sending and
 * receiving to NativeMethods calls on that handle. Receiving goes through a temporary unmanaged
 * buffer that is sized to the caller's array.
 */
using System;

namespace FenvoVia
{
    public class DmxUniverse
    {
        private UIntPtr _hDmxUniverse;

        public DmxUniverse(UIntPtr aDmxUniverseHandle) {
            _hDmxUniverse = aDmxUniverseHandle;
        }

        public WorkingMode getSuportedFeatures() {
            return (WorkingMode)(int)(uint)NativeMethods.DHDK_getDmxUniverseFeatures(_hDmxUniverse);
        }

        public bool configureAs(WorkingMode aWorkingMode) {
            return NativeMethods.DHDK_configureDmxUniverse(_hDmxUniverse, aWorkingMode);
        }

        public bool sendDmx(byte[] dmxBuffer) {
            // The byte count passed is the array length, so the whole array is sent.
            return NativeMethods.DHDK_sendDmx(_hDmxUniverse, dmxBuffer, new UIntPtr((uint)dmxBuffer.Length));
        }

        public bool receveivDmx(ref byte[] dmxBuffer) {
            // The native call fills unmanaged memory of the same size. Its contents are then
            // copied into the caller's array even when the call returns false. The finally block
            // frees the buffer if the call or the copy throws.
            IntPtr unmanaged = System.Runtime.InteropServices.Marshal.AllocHGlobal(dmxBuffer.Length);
            try {
                bool r = NativeMethods.DHDK_receiveDmx(_hDmxUniverse, unmanaged, new UIntPtr((uint)dmxBuffer.Length));
                System.Runtime.InteropServices.Marshal.Copy(unmanaged, dmxBuffer, 0, dmxBuffer.Length);
                return r;
            }
            finally {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(unmanaged);
            }
        }
    }
}
