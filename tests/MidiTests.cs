using normeRo;
using Xunit;

namespace Tests
{
    public class MidiTests
    {
        [Fact]
        public void ThreadWaitTimerCallsReachTheWinmmStandIn()
        {
            // lorveLinInfoForm.ThreadWait calls these on the engine and DMX threads.
            var nativeMethods = typeof(lorveLinInfoForm).Assembly.GetType("normeRo.NativeMethods");
            Assert.Equal(0u, nativeMethods.GetMethod("TimeBeginPeriod").Invoke(null, new object[] { 1u }));
            Assert.Equal(0u, nativeMethods.GetMethod("TimeEndPeriod").Invoke(null, new object[] { 1u }));
        }
    }
}
