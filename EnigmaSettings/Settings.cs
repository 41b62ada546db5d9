/*
 * Each value lives in a dictionary keyed by the calling property's name, and the getter supplies
 * the default. XmlSerializer writes and reads the public read/write properties. Lists are written
 * through array twins, and the list properties themselves are marked to be ignored. Load builds a
 * fresh instance, makes it Actual and announces "ALL", so a listener must be able to reread every
 * value. Init replaces Actual without any event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using evreVo;
using static TelteTro.iuFormPositionUtils;

namespace EnigmaSettings
{
    /// <summary>
    /// The application settings. Actual holds the values in use; Load and Save read and write them
    /// as XML in Filename. Every change of a value of Actual raises the static PropertyChanged with
    /// the property's name, and Load raises it with "ALL".
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// A relative name resolves against the current directory, for both Load and Save.
        /// </summary>
        public static string Filename = "Settings.dat";

        /// <summary>
        /// Replaced as a whole by Init and Load. Code that kept the old instance keeps its old
        /// values, and its setters raise no more events.
        /// </summary>
        public static Settings Actual { get; private set; } = new Settings();

        /// <summary>
        /// Static, so handlers stay attached when Actual is replaced. They run on whichever thread
        /// sets the value.
        /// </summary>
        public static event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sets every value to its default.
        /// </summary>
        public static void Init()
        {
            // No event is raised here, unlike in Load.
            Actual = new Settings();
        }

        /// <summary>
        /// Reads Filename. Values missing from the file keep their defaults; a missing or
        /// unreadable file gives the defaults for all.
        /// </summary>
        public static void Load()
        {
            // Starts from the defaults, so a missing file leaves them in place.
            Settings loaded = new Settings();
            try
            {
                if (File.Exists(Filename))
                    using (FileStream fs = File.OpenRead(Filename))
                        loaded = (Settings)new XmlSerializer(typeof(Settings)).Deserialize(fs);
            }
            catch (Exception ex)
            {
                DebugLog.WriteLogException(ex, "Settings could not be read from " + Filename + ", using defaults: ");
            }
            // Actual is replaced before the event, so handlers that read Actual see the loaded
            // values.
            Actual = loaded;
            PropertyChanged?.Invoke(Actual, new PropertyChangedEventArgs("ALL"));
        }

        public static void Save()
        {
            try
            {
                // GetFullPath comes first, so a bare file name such as Settings.dat still gives
                // the current directory as the folder to create.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Filename)));
                // File.Create overwrites an existing file.
                using (FileStream fs = File.Create(Filename))
                    new XmlSerializer(typeof(Settings)).Serialize(fs, Actual);
            }
            catch (Exception ex)
            {
                // Failures are only logged, and the caller is not told.
                DebugLog.WriteLogException(ex, "Settings could not be saved to " + Filename + ": ");
            }
        }

        // Values are kept by property name. Only the instance in Actual raises PropertyChanged, so
        // an instance being filled by Load stays silent.
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Settings()
        {
            // Every default is stored at once, so later reads from other threads never add keys
            // and a first Set equal to the default raises nothing.
            foreach (System.Reflection.PropertyInfo p in GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
                p.GetValue(this);
        }

        /// <summary>
        /// The first read stores the default object, and later reads return that same object. The
        /// default expression is still evaluated on every call. Changing a returned list or
        /// FormPositionParameters alters the stored value without Set, so no PropertyChanged is
        /// raised.
        /// </summary>
        private T Get<T>(T defaultValue, [CallerMemberName] string name = null)
        {
            if (!values.TryGetValue(name, out object v))
                values[name] = v = defaultValue;
            // T is inferred from the default argument, so it must be the property's own type.
            // Get(0) in a double property would store an int, and after a Set that stored a double
            // the cast here would fail.
            return (T)v;
        }

        private void Set<T>(T value, [CallerMemberName] string name = null)
        {
            // Equals compares value types by value. Lists and other class types compare by
            // reference unless they override Equals, so assigning the same list raises nothing and
            // a new list with the same items raises the event.
            if (values.TryGetValue(name, out object old) && Equals(old, value))
                return;
            values[name] = value;
            // The event is raised only when this instance is the one currently held in Actual.
            if (this == Actual)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        // General
        public bool GEN_AskForSaveAtApplicationClosing { get => Get(true); set => Set(value); }
        public bool GEN_AutoJumpTabsOnHardwareTest { get => Get(true); set => Set(value); }
        public belneVio.EBPMSource GEN_BPMDetectionMode { get => Get(belneVio.EBPMSource.Audio_FullRange); set => Set(value); }
        public lorleTix.Clock.EClockMode GEN_ClockStyle { get => Get(lorleTix.Clock.EClockMode.Digital); set => Set(value); }
        public int GEN_ColumnWidthModifyTable { get => Get(160); set => Set(value); }
        public DeskElements.EDeskButtonSizeMode GEN_DeskButtonSize { get => Get(DeskElements.EDeskButtonSizeMode.AUTO); set => Set(value); }
        public bool GEN_LastRunCrashed { get => Get(false); set => Set(value); }
        /// <summary>
        /// Each Settings instance gets its own FormPositionParameters object as the default.
        /// </summary>
        public FormPositionParameters GEN_MainFormPositionPatameters { get => Get(new FormPositionParameters()); set => Set(value); }
        public List<string> GEN_Recent_DMXHardwareConfigFile { get => Get(new List<string>()); set => Set(value); }
        public bool GEN_ShowChuckNorrisFactsButton { get => Get(true); set => Set(value); }
        public bool GEN_ShowClock { get => Get(true); set => Set(value); }
        public bool GEN_ShowDeskButtonToolTips { get => Get(true); set => Set(value); }
        public bool GEN_ShowDeskGridheaders { get => Get(true); set => Set(value); }
        public bool GEN_ShowMasterDimmerInToolbar { get => Get(true); set => Set(value); }
        public bool GEN_ShowTestDesks { get => Get(false); set => Set(value); }
        public bool GEN_ShowVLJDesks { get => Get(false); set => Set(value); }

        // Forms shown at startup and their positions
        public bool APV_ShowFormAtStartup { get => Get(false); set => Set(value); }
        public bool FAD_FaderOrientationVertical { get => Get(true); set => Set(value); }
        public FormPositionParameters FAD_FormPositionPatameters { get => Get(new FormPositionParameters()); set => Set(value); }
        public bool FAD_ShowAllFaders { get => Get(false); set => Set(value); }
        public bool FAD_ShowFormAtStartup { get => Get(false); set => Set(value); }
        public bool DBS_AutoShowAfterDragToDesk { get => Get(false); set => Set(value); }
        public FormPositionParameters DBS_FormPositionPatameters { get => Get(new FormPositionParameters()); set => Set(value); }
        public ProgramButtonSaveData.ProgramButtonSaveData DBS_LastProgramButtonSaveData { get => Get(new ProgramButtonSaveData.ProgramButtonSaveData()); set => Set(value); }

        // Art-Net
        public bool ART_Enable { get => Get(true); set => Set(value); }
        public int ART_ArtPoll_Interval_ms { get => Get(2500); set => Set(value); }
        public ArtNET.ArtNetCommunication.EArtPollBroadcastMode ART_ArtPoll_BroadcastMode { get => Get(ArtNET.ArtNetCommunication.EArtPollBroadcastMode.Both); set => Set(value); }
        public int ART_Max_Send_Interval_ms { get => Get(1000); set => Set(value); }
        public bool ART_Synchronize_Dmx { get => Get(false); set => Set(value); }
        /// <summary>
        /// The cast makes T ushort, which the cast in Get needs; 100u below does the same for uint.
        /// </summary>
        public ushort ART_Oem_Code { get => Get((ushort)0); set => Set(value); }
        public ushort ART_Esta_Man { get => Get((ushort)0); set => Set(value); }
        public bool ART_EnableRemoteControl { get => Get(false); set => Set(value); }
        public byte ART_RemoteControlNet { get => Get((byte)0); set => Set(value); }
        public byte ART_RemoteControlSubNet { get => Get((byte)0); set => Set(value); }
        public byte ART_RemoteControlUni { get => Get((byte)0); set => Set(value); }
        public int ART_RemoteControlStartAddress { get => Get(1); set => Set(value); }

        // DMX interfaces
        public bool DMX_AutoConnectAtApplicationStart { get => Get(true); set => Set(value); }
        public bool DMX_AutoConnectAtHardwareConfigLoad { get => Get(true); set => Set(value); }
        public int DMX_RefreshRate { get => Get(40); set => Set(value); }
        /// <summary>
        /// These defaults equal the DMXInterface.Settings.Global fields; the ENTTEC ones below
        /// equal the Enttec fields.
        /// </summary>
        public int DMX_BreakTime_us { get => Get(176); set => Set(value); }
        public int DMX_MarkAfterBreakTime_us { get => Get(12); set => Set(value); }
        public int DMX_InterfaceReconnectIntervall_ms { get => Get(1000); set => Set(value); }
        public uint DMX_ENTTEC_ReadTimeout { get => Get(100u); set => Set(value); }
        public uint DMX_ENTTEC_WriteTimeout { get => Get(100u); set => Set(value); }
        public uint DMX_ENTTEC_USBBufferSize { get => Get(4096u); set => Set(value); }

        // MIDI
        public int MIDI_GEN_OutSendTimeout_ms { get => Get(1000); set => Set(value); }
        // One mapping per MIDI port the main window opens (ConnectMidiPorts); stored as an array
        // like the lists below.
        [XmlIgnore]
        public List<MidiIO.MidiMappingData> MIDI_MAP_List { get => Get(Enumerable.Range(0, 4).Select(i => new MidiIO.MidiMappingData { DeviceName = "None" }).ToList()); set => Set(value); }
        [XmlArray("MIDI_MAP_List")]
        public MidiIO.MidiMappingData[] MIDI_MAP_ListXml { get => MIDI_MAP_List.ToArray(); set => MIDI_MAP_List = value.ToList(); }

        // Automatic program generation. XmlSerializer adds the read items to the list the getter
        // returns, so these lists go to the file as arrays, which it assigns whole.
        [XmlIgnore]
        public List<string> PGM_AUTO_OpenSearchStrings { get => Get(new List<string> { "open" }); set => Set(value); }
        [XmlIgnore]
        public List<string> PGM_AUTO_CloseSearchStrings { get => Get(new List<string> { "closed" }); set => Set(value); }
        /// <summary>
        /// The element takes the list property's name, so the file keeps that name while the list
        /// property itself is ignored.
        /// </summary>
        [XmlArray("PGM_AUTO_OpenSearchStrings")]
        public string[] PGM_AUTO_OpenSearchStringsXml { get => PGM_AUTO_OpenSearchStrings.ToArray(); set => PGM_AUTO_OpenSearchStrings = value.ToList(); }
        [XmlArray("PGM_AUTO_CloseSearchStrings")]
        public string[] PGM_AUTO_CloseSearchStringsXml { get => PGM_AUTO_CloseSearchStrings.ToArray(); set => PGM_AUTO_CloseSearchStrings = value.ToList(); }

        // Internet update and analytics
        public bool IU_UpdateAutoCheckAtStartup { get => Get(true); set => Set(value); }
        public bool IU_SearchForBetaVersions { get => Get(false); set => Set(value); }
        public string IU_VersionFileUrlRelease { get => Get("http://127.0.0.1/update/release.xml"); set => Set(value); }
        public string IU_VersionFileUrlBeta { get => Get("http://127.0.0.1/update/beta.xml"); set => Set(value); }
        public bool GA_UseGoogleAnalytics { get => Get(false); set => Set(value); }
        public string GA_GoogleAnalyticsAccount { get => Get(""); set => Set(value); }

        // Track detection
        public bool SHAZAM_EnableAutoDetection { get => Get(false); set => Set(value); }
        public bool SHAZAM_ShowFormAtStartup { get => Get(false); set => Set(value); }
        public FormPositionParameters SHAZAM_FormPositionPatameters { get => Get(new FormPositionParameters()); set => Set(value); }
        public int SHAZAM_AudioInputIndex { get => Get(-2); set => Set(value); }
        public int SHAZAM_SampleLength_s { get => Get(8); set => Set(value); }
        public int SHAZAM_WaitTime_s { get => Get(8); set => Set(value); }
        public bool SHAZAM_DownloadImages { get => Get(true); set => Set(value); }
        public bool SHAZAM_DebugSaveSamples { get => Get(true); set => Set(value); }
        public int SHAZAM_MP3UploadBitrate { get => Get(0); set => Set(value); }
        public bool SHAZAM_SaveTrackListOnClosing { get => Get(true); set => Set(value); }

        // Sound to light (defaults as SoundToLight.GetDefaultSettings)
        public string S2L_AudioDeviceID { get => Get<string>(null); set => Set(value); }
        /// <summary>
        /// The d and f suffixes make T double or float to match the property types, for the reason
        /// given at Get.
        /// </summary>
        public double S2L_AnalysisFrequency_Hz { get => Get(40d); set => Set(value); }
        public float S2L_VolumeGainCorrection { get => Get(0f); set => Set(value); }
        public double S2L_VolumeRiseTime { get => Get(0d); set => Set(value); }
        public double S2L_VolumeFallTime { get => Get(0.5); set => Set(value); }
        public float S2L_SpectrumFilterHoldMinVolumeDB { get => Get(-24f); set => Set(value); }
        public float S2L_SpectrumBarActivationDeltaDB { get => Get(0f); set => Set(value); }
        public float S2L_SpectrumBarDeactivationDeltaDB { get => Get(-6f); set => Set(value); }
        public double S2L_FilterFast_RampDown { get => Get(5d); set => Set(value); }
        public double S2L_FilterFast_RampUp { get => Get(0d); set => Set(value); }
        public double S2L_FilterSlow_RampUp { get => Get(30d); set => Set(value); }
        public double S2L_FilterSlow_RampDown { get => Get(120d); set => Set(value); }
        public int S2L_SlowMinCycleCount { get => Get(10); set => Set(value); }
        public int S2L_PulseLowMidHighMinCycleCount { get => Get(15); set => Set(value); }
        /// <summary>
        /// The suffixes _0 to _7 index eight bands. Each band has its own First, Last, bar-on and
        /// bar-off value, stored as separate properties.
        /// </summary>
        public int S2L_SpectrumSelectionArrayFirst_0 { get => Get(0); set => Set(value); }
        public int S2L_SpectrumSelectionArrayFirst_1 { get => Get(63); set => Set(value); }
        public int S2L_SpectrumSelectionArrayFirst_2 { get => Get(126); set => Set(value); }
        public int S2L_SpectrumSelectionArrayFirst_3 { get => Get(189); set => Set(value); }
        public int S2L_SpectrumSelectionArrayFirst_4 { get => Get(378); set => Set(value); }
        public int S2L_SpectrumSelectionArrayFirst_5 { get => Get(609); set => Set(value); }
        public int S2L_SpectrumSelectionArrayFirst_6 { get => Get(1890); set => Set(value); }
        public int S2L_SpectrumSelectionArrayFirst_7 { get => Get(6258); set => Set(value); }
        public int S2L_SpectrumSelectionArrayLast_0 { get => Get(63); set => Set(value); }
        public int S2L_SpectrumSelectionArrayLast_1 { get => Get(105); set => Set(value); }
        public int S2L_SpectrumSelectionArrayLast_2 { get => Get(168); set => Set(value); }
        public int S2L_SpectrumSelectionArrayLast_3 { get => Get(378); set => Set(value); }
        public int S2L_SpectrumSelectionArrayLast_4 { get => Get(588); set => Set(value); }
        public int S2L_SpectrumSelectionArrayLast_5 { get => Get(1974); set => Set(value); }
        public int S2L_SpectrumSelectionArrayLast_6 { get => Get(6279); set => Set(value); }
        public int S2L_SpectrumSelectionArrayLast_7 { get => Get(14322); set => Set(value); }
        /// <summary>
        /// All eight bar-on values start at 40 and all bar-off values at 10; each band can be
        /// changed on its own.
        /// </summary>
        public int S2L_SpectrumSelectionThresholdBarOnPersentage_0 { get => Get(40); set => Set(value); }
        public int S2L_SpectrumSelectionThresholdBarOnPersentage_1 { get => Get(40); set => Set(value); }
        public int S2L_SpectrumSelectionThresholdBarOnPersentage_2 { get => Get(40); set => Set(value); }
        public int S2L_SpectrumSelectionThresholdBarOnPersentage_3 { get => Get(40); set => Set(value); }
        public int S2L_SpectrumSelectionThresholdBarOnPersentage_4 { get => Get(40); set => Set(value); }
        public int S2L_SpectrumSelectionThresholdBarOnPersentage_5 { get => Get(40); set => Set(value); }
        public int S2L_SpectrumSelectionThresholdBarOnPersentage_6 { get => Get(40); set => Set(value); }
        public int S2L_SpectrumSelectionThresholdBarOnPersentage_7 { get => Get(40); set => Set(value); }
        public int S2L_SpectrumSelectionThresholdBarOffPersentage_0 { get => Get(10); set => Set(value); }
        public int S2L_SpectrumSelectionThresholdBarOffPersentage_1 { get => Get(10); set => Set(value); }
        public int S2L_SpectrumSelectionThresholdBarOffPersentage_2 { get => Get(10); set => Set(value); }
        public int S2L_SpectrumSelectionThresholdBarOffPersentage_3 { get => Get(10); set => Set(value); }
        public int S2L_SpectrumSelectionThresholdBarOffPersentage_4 { get => Get(10); set => Set(value); }
        public int S2L_SpectrumSelectionThresholdBarOffPersentage_5 { get => Get(10); set => Set(value); }
        public int S2L_SpectrumSelectionThresholdBarOffPersentage_6 { get => Get(10); set => Set(value); }
        public int S2L_SpectrumSelectionThresholdBarOffPersentage_7 { get => Get(10); set => Set(value); }
    }
}
