// Stand-in for CSCore.DSP (not served by any registry): FFT sizes, window functions and the
// FftProvider that collects samples and transforms the latest FftSize of them. The window and
// the transform hand on to NAudio.Dsp.
using System;
using NAudio.Dsp;

namespace CSCore.DSP
{
    public enum FftSize
    {
        Fft2048 = 2048
    }

    public delegate float WindowFunction(int index, int width);

    public static class WindowFunctions
    {
        public static readonly WindowFunction Hanning = (index, width) => (float)FastFourierTransform.HannWindow(index, width);
    }

    public class FftProvider
    {
        readonly int _channels;
        readonly float[] _samples;
        int _position;
        bool _newData;

        public FftProvider(int channels, FftSize fftSize)
        {
            _channels = channels;
            FftSize = fftSize;
            _samples = new float[(int)fftSize];
        }

        public FftSize FftSize { get; }
        public WindowFunction WindowFunction { get; set; }

        /// <summary>Adds one sample frame (the mean of left and right for more than one channel).</summary>
        public virtual void Add(float left, float right)
        {
            lock (_samples)
            {
                _samples[_position] = _channels > 1 ? (left + right) / 2 : left;
                _position = (_position + 1) % _samples.Length;
                _newData = true;
            }
        }

        /// <summary>Magnitudes of the FFT of the latest FftSize samples; false when no sample has
        /// come since the last call.</summary>
        public bool GetFftData(float[] fftResultBuffer)
        {
            int n = _samples.Length;
            var data = new Complex[n];
            bool result;
            lock (_samples)
            {
                for (int i = 0; i < n; i++)
                {
                    float window = WindowFunction != null ? WindowFunction(i, n) : 1f;
                    data[i].X = _samples[(_position + i) % n] * window;
                }
                result = _newData;
                _newData = false;
            }
            int m = 0;
            while ((1 << m) < n) m++;
            FastFourierTransform.FFT(true, m, data);
            for (int i = 0; i < n && i < fftResultBuffer.Length; i++)
                fftResultBuffer[i] = (float)Math.Sqrt(data[i].X * data[i].X + data[i].Y * data[i].Y);
            return result;
        }
    }
}
