// Stand-in for CSCore.Streams (not served by any registry): SoundInSource buffers what a capture
// delivers; SingleBlockNotificationStream reports every sample frame that passes through it.
using System;
using System.Collections.Generic;
using CSCore.SoundIn;

namespace CSCore.Streams
{
    public class SoundInSource : IWaveSource
    {
        readonly Queue<byte> _buffer = new Queue<byte>();

        public SoundInSource(WasapiCapture soundIn)
        {
            WaveFormat = soundIn.WaveFormat;
            soundIn.DataAvailable += (s, e) =>
            {
                lock (_buffer)
                    for (int i = 0; i < e.ByteCount; i++)
                        _buffer.Enqueue(e.Data[e.Offset + i]);
                DataAvailable?.Invoke(this, e);
            };
        }

        public WaveFormat WaveFormat { get; }
        public event EventHandler<DataAvailableEventArgs> DataAvailable;

        /// <summary>Whole frames of what is buffered; 0 when nothing is.</summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            lock (_buffer)
            {
                int n = Math.Min(count, _buffer.Count);
                n -= n % WaveFormat.BlockAlign;
                for (int i = 0; i < n; i++)
                    buffer[offset + i] = _buffer.Dequeue();
                return n;
            }
        }

        public void Dispose() { }
    }

    public class SingleBlockReadEventArgs : EventArgs
    {
        public SingleBlockReadEventArgs(float left, float right)
        {
            Left = left; Right = right;
        }

        public float Left { get; }
        public float Right { get; }
    }

    public class SingleBlockNotificationStream : ISampleSource
    {
        readonly ISampleSource _source;

        public SingleBlockNotificationStream(ISampleSource source) { _source = source; }

        public WaveFormat WaveFormat => _source.WaveFormat;
        public event EventHandler<SingleBlockReadEventArgs> SingleBlockRead;

        public int Read(float[] buffer, int offset, int count)
        {
            int channels = WaveFormat.Channels;
            count -= count % channels;
            int read = _source.Read(buffer, offset, count);
            for (int i = offset; i + channels <= offset + read; i += channels)
                SingleBlockRead?.Invoke(this, new SingleBlockReadEventArgs(buffer[i], channels > 1 ? buffer[i + 1] : buffer[i]));
            return read;
        }

        public void Dispose() => _source.Dispose();
    }
}
