// Stand-in for CSCore.SoundIn (WASAPI capture, not served by any registry): a capture of the
// stand-in sound card. It plays the WAV file the device names (NAudio reads it) or silence, in
// 10 ms blocks of 32-bit float samples at the pace of the clock, and feeds the device's meter.
using System;
using System.Diagnostics;
using System.Threading;
using CSCore.CoreAudioAPI;

namespace CSCore.SoundIn
{
    public class DataAvailableEventArgs : EventArgs
    {
        public DataAvailableEventArgs(byte[] data, int offset, int byteCount, WaveFormat format)
        {
            Data = data; Offset = offset; ByteCount = byteCount; Format = format;
        }

        public byte[] Data { get; }
        public int Offset { get; }
        public int ByteCount { get; }
        public WaveFormat Format { get; }
    }

    public class WasapiCapture : IDisposable
    {
        NAudio.Wave.WaveFileReader _reader;
        NAudio.Wave.ISampleProvider _samples;
        Thread _thread;
        volatile bool _stop;

        public WasapiCapture(bool eventSync, AudioClientShareMode shareMode, int latency) { }

        public MMDevice Device { get; set; }
        public WaveFormat WaveFormat { get; private set; }
        public event EventHandler<DataAvailableEventArgs> DataAvailable;

        public void Initialize()
        {
            string file = MMDeviceEnumerator.InputFile;
            if (!string.IsNullOrEmpty(file))
            {
                _reader = new NAudio.Wave.WaveFileReader(file);
                _samples = NAudio.Wave.WaveExtensionMethods.ToSampleProvider(_reader);
            }
            WaveFormat device = Device.DeviceFormat;
            WaveFormat = new WaveFormat(device.SampleRate, 32, device.Channels);
        }

        public void Start()
        {
            _stop = false;
            _thread = new Thread(Run) { IsBackground = true, Name = "WAV capture" };
            _thread.Start();
        }

        void Run()
        {
            int channels = WaveFormat.Channels;
            var clock = Stopwatch.StartNew();
            long framesDone = 0;
            while (!_stop)
            {
                Thread.Sleep(10);
                long frames = clock.ElapsedTicks * WaveFormat.SampleRate / Stopwatch.Frequency - framesDone;
                if (frames <= 0)
                    continue;
                framesDone += frames;
                float[] block = new float[frames * channels];
                int read = _samples != null ? _samples.Read(block, 0, block.Length) : 0;
                Array.Clear(block, read, block.Length - read);

                float[] peaks = new float[channels];
                for (int i = 0; i < block.Length; i++)
                    peaks[i % channels] = Math.Max(peaks[i % channels], Math.Abs(block[i]));
                lock (Device.PeakLock)
                {
                    if (Device.Peaks.Length != channels)
                        Device.Peaks = new float[channels];
                    for (int c = 0; c < channels; c++)
                        Device.Peaks[c] = Math.Max(Device.Peaks[c], peaks[c]);
                }

                byte[] data = new byte[block.Length * 4];
                Buffer.BlockCopy(block, 0, data, 0, data.Length);
                DataAvailable?.Invoke(this, new DataAvailableEventArgs(data, 0, data.Length, WaveFormat));
            }
        }

        public void Stop()
        {
            _stop = true;
            if (_thread != null && _thread != Thread.CurrentThread)
                _thread.Join(1000);
            _thread = null;
        }

        public void Dispose()
        {
            Stop();
            _reader?.Dispose();
            _reader = null;
        }
    }

    /// <summary>Loopback of a render endpoint; the stand-in card has none to play back.</summary>
    public class WasapiLoopbackCapture : WasapiCapture
    {
        public WasapiLoopbackCapture(int latency) : base(true, AudioClientShareMode.Shared, latency) { }
    }
}
