/*
 * Imports the winmm timer-resolution pair. ThreadWait requests 1 ms resolution around its Sleep(1)
 * loop and ends it with the same value.
 */
using System.Runtime.InteropServices;

namespace normeRo
{
    static class NativeMethods
    {
        [DllImport("winmm.dll", EntryPoint = "timeBeginPeriod", CallingConvention = System.Runtime.InteropServices.CallingConvention.Winapi)]
        public static extern uint TimeBeginPeriod(uint period);
        [DllImport("winmm.dll", EntryPoint = "timeEndPeriod", CallingConvention = System.Runtime.InteropServices.CallingConvention.Winapi)]
        public static extern uint TimeEndPeriod(uint period);
    }
}
