/*
 * Holds one snapshot of a paced loop's timing, filled by ThreadWait. Clone makes a shallow copy,
 * which copies everything since every field is a value type.
 */
using System;

namespace normeRo
{
    [Serializable]
    public class ThreadInfoState
    {
        public double threadFrequency_act_hz;
        public double threadFrequency_act_hz_slow;
        public double threadPeriod_s;
        public double threadSPFrequency_sp_hz;
        public long threadCycles;
        public double threadLoad_proz;
        public double threadLoad_proz_slow;
        public long threadTime_µs;
        public long threadSleep1Runtime_LZ;
        public long threadSleep1Runtime;
        public long threadSleep1RuntimeLastChange;

        public ThreadInfoState Clone()
        {
            return (ThreadInfoState)MemberwiseClone();
        }
    }
}
