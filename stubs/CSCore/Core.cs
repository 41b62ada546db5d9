// Stand-in for CSCore (the audio library, not served by any registry): the core audio types
// (CSCore.WaveFormat, IWaveSource, ISampleSource and the ToSampleSource/ToWaveSource conversions),
// with only the members the sound-to-light part calls. Samples travel as 32-bit float.
using System;

namespace CSCore
{
    public class WaveFormat
    {
        public WaveFormat(int sampleRate, int bits, int channels)
        {
            SampleRate = sampleRate;
            BitsPerSample = bits;
            Channels = channels;
        }

        public int SampleRate { get; }
        public int BitsPerSample { get; }
        public int Channels { get; }
        public int BlockAlign => Channels * BitsPerSample / 8;
        public int BytesPerSecond => SampleRate * BlockAlign;
    }

    public interface IWaveSource : IDisposable
    {
        WaveFormat WaveFormat { get; }
        int Read(byte[] buffer, int offset, int count);
    }

    public interface ISampleSource : IDisposable
    {
        WaveFormat WaveFormat { get; }
        int Read(float[] buffer, int offset, int count);
    }

    public static class Extensions
    {
        /// <summary>32-bit float bytes to samples.</summary>
        public static ISampleSource ToSampleSource(this IWaveSource source) => new WaveToSampleSource(source);

        /// <summary>Samples to PCM bytes of the given bit depth (16 here).</summary>
        public static IWaveSource ToWaveSource(this ISampleSource source, int bits) => new SampleToPcm16Source(source);

        class WaveToSampleSource : ISampleSource
        {
            readonly IWaveSource _source;
            byte[] _bytes = new byte[0];
            public WaveToSampleSource(IWaveSource source) { _source = source; }
            public WaveFormat WaveFormat => new WaveFormat(_source.WaveFormat.SampleRate, 32, _source.WaveFormat.Channels);
            public int Read(float[] buffer, int offset, int count)
            {
                if (_bytes.Length < count * 4) _bytes = new byte[count * 4];
                int read = _source.Read(_bytes, 0, count * 4) / 4;
                Buffer.BlockCopy(_bytes, 0, buffer, offset * 4, read * 4);
                return read;
            }
            public void Dispose() => _source.Dispose();
        }

        class SampleToPcm16Source : IWaveSource
        {
            readonly ISampleSource _source;
            float[] _samples = new float[0];
            public SampleToPcm16Source(ISampleSource source) { _source = source; }
            public WaveFormat WaveFormat => new WaveFormat(_source.WaveFormat.SampleRate, 16, _source.WaveFormat.Channels);
            public int Read(byte[] buffer, int offset, int count)
            {
                int n = count / 2;
                if (_samples.Length < n) _samples = new float[n];
                int read = _source.Read(_samples, 0, n);
                for (int i = 0; i < read; i++)
                {
                    short v = (short)(Math.Max(-1f, Math.Min(1f, _samples[i])) * short.MaxValue);
                    buffer[offset + 2 * i] = (byte)v;
                    buffer[offset + 2 * i + 1] = (byte)(v >> 8);
                }
                return read * 2;
            }
            public void Dispose() => _source.Dispose();
        }
    }
}
