/*
 * Supplies FFT results of captured audio to several readers and converts between frequencies and
 * FFT bin indices using the sample rate. Each reader passes its own context object, and GetFftData
 * hands out the current data once per context. Add clears that record whenever new samples arrive,
 * so every reader may fetch again.
 */
using System;
using System.Collections.Generic;
using CSCore.DSP;

namespace EnigmaSoundToLight
{
    /// <summary>
    /// Provides the FFT data of the captured samples and maps frequencies to FFT band indices.
    /// </summary>
    public class BasicSpectrumProvider : FftProvider, ISpectrumProvider
    {
        private readonly int _sampleRate;
        private readonly List<object> _contexts = new List<object>();

        public BasicSpectrumProvider(int channels, int sampleRate, FftSize fftSize)
            : base(channels, fftSize)
        {
            if (sampleRate <= 0)
                throw new ArgumentOutOfRangeException("sampleRate");
            _sampleRate = sampleRate;
        }

        public int GetFftBandIndex(float frequency)
        {
            int fftSize = (int)FftSize;
            double f = _sampleRate / 2.0;
            // Maps 0 Hz up to half the sample rate linearly onto bins 0 to fftSize / 2,
            // truncating. Example: at 44100 Hz with 1024 points, 1000 Hz gives 1000 / 22050 * 512
            // = 23.2, which is bin 23.
            return (int)((frequency / f) * (fftSize / 2));
        }

        public double GetFftFrequency(int bandIndex)
        {
            return bandIndex * (_sampleRate / (double)(int)FftSize);
        }

        public bool GetFftData(float[] fftResultBuffer, object context)
        {
            // Each context gets the data of a block once.
            if (_contexts.Contains(context))
                return false;

            _contexts.Add(context);
            GetFftData(fftResultBuffer);
            return true;
        }

        public override void Add(float left, float right)
        {
            base.Add(left, right);
            _contexts.Clear();
        }
    }
}
