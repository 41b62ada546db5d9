// Stand-in for CSCore.CoreAudioAPI (Windows Core Audio, not served by any registry): a plain
// sound card with one capture endpoint whose input is a WAV file that a run or a test names
// (MMDeviceEnumerator.InputFile, or the LIGHTDESK_AUDIO_IN environment variable); silence where
// none is named. Only the members the sound-to-light part calls.
using System;
using System.Collections.Generic;

namespace CSCore.CoreAudioAPI
{
    public enum DataFlow { Render, Capture, All }

    public enum Role { Multimedia }

    [Flags]
    public enum DeviceState { Active = 1 }

    public enum AudioClientShareMode { Shared }

    public class MMDevice
    {
        internal readonly object PeakLock = new object();
        internal float[] Peaks = new float[0];

        internal MMDevice() { }

        public string DeviceID => "{0.0.1.00000000}.{lightdesk-wav-in}";
        public string FriendlyName => "Line In (WAV input)";
        public DataFlow DataFlow => DataFlow.Capture;

        /// <summary>The format of the named WAV file; 44.1 kHz 16-bit stereo for silence.</summary>
        public WaveFormat DeviceFormat
        {
            get
            {
                string file = MMDeviceEnumerator.InputFile;
                if (!string.IsNullOrEmpty(file) && System.IO.File.Exists(file))
                    using (var reader = new NAudio.Wave.WaveFileReader(file))
                        return new WaveFormat(reader.WaveFormat.SampleRate, reader.WaveFormat.BitsPerSample, reader.WaveFormat.Channels);
                return new WaveFormat(44100, 16, 2);
            }
        }
    }

    public class MMDeviceEnumerator
    {
        static string _inputFile = Environment.GetEnvironmentVariable("LIGHTDESK_AUDIO_IN");
        internal static readonly List<MMNotificationClient> Clients = new List<MMNotificationClient>();

        /// <summary>The WAV file the capture endpoint plays; null for silence. A change is
        /// reported to the notification clients as a property change of the device.</summary>
        public static string InputFile
        {
            get { return _inputFile; }
            set
            {
                _inputFile = value;
                MMNotificationClient[] clients;
                lock (Clients) clients = Clients.ToArray();
                foreach (var client in clients)
                    client.RaisePropertyChanged();
            }
        }

        public static MMDevice TryGetDefaultAudioEndpoint(DataFlow dataFlow, Role role)
        {
            return dataFlow == DataFlow.Capture ? new MMDevice() : null;
        }

        public IEnumerable<MMDevice> EnumAudioEndpoints(DataFlow dataFlow, DeviceState stateMask)
        {
            if (dataFlow != DataFlow.Render && (stateMask & DeviceState.Active) != 0)
                yield return new MMDevice();
        }
    }

    public class MMNotificationClient
    {
        public MMNotificationClient(MMDeviceEnumerator enumerator)
        {
            lock (MMDeviceEnumerator.Clients) MMDeviceEnumerator.Clients.Add(this);
        }

        public event EventHandler DeviceAdded;
        public event EventHandler DeviceRemoved;
        public event EventHandler DevicePropertyChanged;

        internal void RaisePropertyChanged() => DevicePropertyChanged?.Invoke(this, EventArgs.Empty);
    }

    public class AudioMeterInformation
    {
        readonly MMDevice _device;

        AudioMeterInformation(MMDevice device) { _device = device; }

        public static AudioMeterInformation FromDevice(MMDevice device) => new AudioMeterInformation(device);

        /// <summary>The peak of each channel since the last call (0..1).</summary>
        public float[] GetChannelsPeakValues()
        {
            lock (_device.PeakLock)
            {
                float[] peaks = _device.Peaks;
                _device.Peaks = new float[peaks.Length];
                return peaks;
            }
        }
    }
}
