/*
 * Keeps a static list of active head entries, each naming a group or master program on a layer
 * with its trigger, timing, source and the sub entries that carry the running step.
 * ProcessActivePrograms runs once per tick: it advances steps from clock, preset, beat, manual and
 * sound-to-light triggers, writes channel values and movement effects into the per-line DMX layers
 * and flushes them. The Add and Remove methods change the list under a call lock and the list
 * lock, and they queue change events that a background thread raises. A beat clock thread sets
 * pulse flags that each tick reads and clears. InitializeProgramEngine must run first.
 */
using EnigmaSoundToLight;
using ModelAssignements;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Triggers;

namespace ProgramEngine
{
    /// <summary>
    /// All state is static, so there is one engine per process. The caller of
    /// ProcessActivePrograms, the beat thread, the event thread and every UI caller share the same
    /// list, tempo and overrides.
    /// </summary>
    public static class cProgramEngine
    {
        /// <summary>
        /// One row of the active list. For a plain group program the head has a single sub entry
        /// that mirrors it and holds the running step. For a master program each sub entry stands
        /// for one group program of the current master step, and the head's own step number is the
        /// master step. Sub entries derive from this class, so they carry the same fields.
        /// </summary>
        [Serializable]
        public class cActiveHeadPGM : IEquatable<cActiveHeadPGM>
        {
            /// <summary>
            /// Match filter for EqualsParameters. A field left null is not checked, and a set field
            /// must equal the entry's value. Lookups by identity set only category, group, program
            /// number and layer.
            /// </summary>
            public class EqualityParameters
            {
                public int? Category;
                public int? Group;
                public int? PgmNo;
                public Layers.Layer.ELayers? Layer;
                public Trigger.TriggerMode? TriggerMode;
                public int? ActualStepNo;
                public double? StepTime;
                public double? FadeTime;
                public double? DimmingLevel;
                public bool? IgnoreMasterDimmer;
                public bool? IgnoreSpeedOverride;
                public int? Repetitions;
                public ActivePgmSource.SourceType? SourceType;
                public int? SourceInfo1;
                public int? SourceInfo2;
                public int? SourceInfo3;
                public DateTime? SourceDateTime;
            }
            
            /// <summary>
            /// Counts passes through the last step. When Repetitions is above 0 and this count
            /// reaches it, the entry removes itself. AddProgram copies it from an existing entry of
            /// the same program, so the count keeps running across a re-add.
            /// </summary>
            public uint LoopCount = 0;
            /// <summary>
            /// Starts at enum value 0, and the Layer setter stores only values 0 to 99.
            /// </summary>
            private Layers.Layer.ELayers _Layer = 0;
            private int _Category;
            private int _Group;
            private int _PgmNo;
            /// <summary>
            /// A struct, so each assignment copies it. A new entry starts with the default source:
            /// Type Unknown, zero info values and DateTime.MinValue, because a struct created
            /// without arguments has every field at its default.
            /// </summary>
            public ActivePgmSource SourceInfo { get; internal set; } = new ActivePgmSource();
            /// <summary>
            /// Filled by ProcessActivePrograms, not by AddProgram. For a master program it can hold
            /// null entries after a sub program has run its repetitions, and they stay until the
            /// master step changes and the list is cleared.
            /// </summary>
            public List<cActiveSubPGM> SubPgmList = new List<cActiveSubPGM>();
            /// <summary>
            /// Null on a new instance until set. Sub entries of a plain program share the head's
            /// Trigger object, and sub entries of a master program get a new Trigger on every tick.
            /// </summary>
            public Trigger Trigger;
            /// <summary>
            /// The meaning depends on the trigger. For the clock trigger it is seconds. For the
            /// beat trigger it is a pulse length in units of four beats, so 0.25 is one beat. For
            /// the sound-to-light pulse triggers it is the hold time in seconds.
            /// </summary>
            public double StepTime = 0.0;
            /// <summary>
            /// Fade length in seconds for most triggers, scaled by the speed factor in several
            /// modes. For the beat trigger it is in units of four beats and is converted with the
            /// current tempo.
            /// </summary>
            public double FadeTime = 0.0;
            /// <summary>
            /// Scales only functions of type Dimmer. Other functions are written unscaled.
            /// </summary>
            public double DimmingLevel = 1.0;
            /// <summary>
            /// When set, the master, category and group dimmers are skipped for this entry, and
            /// only its own level and the master step's level apply.
            /// </summary>
            public bool IgnoreMasterDimmer = false;
            /// <summary>
            /// When set, the speed factor is 1.0 for this entry, so step and fade times run as
            /// stored.
            /// </summary>
            public bool IgnoreSpeedOverride = false;
            /// <summary>
            /// 0 means the program runs until it is removed. A positive value is the number of
            /// loops after which the entry removes itself.
            /// </summary>
            public int Repetitions = 0;
            /// <summary>
            /// Index of the step being shown. On a plain program's head it is reset to 0 every
            /// tick, and the running value lives on the sub entry.
            /// </summary>
            public int ActualStepNo = 0;
            /// <summary>
            /// ProgramEngineTick at the last step change. The value 0 stands for not started, and
            /// ProcessTrigger replaces it with the current tick on first use.
            /// </summary>
            public uint LastStepCycle = 0;
            /// <summary>
            /// For each sound-to-light channel, the tick when that channel last fired. A pulse
            /// trigger holds the channel's step while fewer than StepTime / tick length ticks have
            /// passed since then.
            /// </summary>
            public uint[] LastS2LStepCycle = new uint[SoundToLight.CHANEL_COUNT];
            /// <summary>
            /// Copied along with the step state when an entry is replaced or its first sub entry is
            /// made.
            /// </summary>
            public bool[] LastS2LPulseTriggers = new bool[SoundToLight.CHANEL_COUNT];

            public override bool Equals(object obj)
            {
               // Exact type matching keeps a head and a sub program from comparing equal even when
               // their fields match.
               if (obj == null || GetType() != obj.GetType())
               {
                  return false;
               }

               return Equals((cActiveHeadPGM)obj);
            }

            /// <summary>
            /// Compares the other entry's identity, trigger mode, timing, dimming, flags,
            /// repetitions and full source, time stamp included. LoopCount, LastStepCycle and the
            /// sub list are left out, so two entries of the same program at different positions are
            /// equal. When the other entry has no trigger, its mode stays unset and is not
            /// compared.
            /// </summary>
            public virtual bool Equals(cActiveHeadPGM other)
            {
               if (other == null)
               {
                   return false;
               }

               if (ReferenceEquals(this, other))
               {
                   return true;
               }
                        
                // The layer is not compared here, so the same program on two layers counts as
                // equal. The hash does include the layer.
                return EqualsParameters(new EqualityParameters()
                {
                    Category = other.Category,
                    Group = other.Group,
                    PgmNo = other.PgmNo,
                    TriggerMode = other.Trigger?.Mode,
                    ActualStepNo = other.ActualStepNo,
                    StepTime = other.StepTime,
                    FadeTime = other.FadeTime,
                    DimmingLevel = other.DimmingLevel,
                    Repetitions = other.Repetitions,
                    IgnoreMasterDimmer = other.IgnoreMasterDimmer,
                    IgnoreSpeedOverride = other.IgnoreSpeedOverride,
                    SourceType = other.SourceInfo.Type,
                    SourceInfo1 = other.SourceInfo.Info1,
                    SourceInfo2 = other.SourceInfo.Info2,
                    SourceInfo3 = other.SourceInfo.Info3,
                    SourceDateTime = other.SourceInfo.DateTime,
                });
            }

            /// <summary>
            /// Combines source, identity, layer, running state and every sub entry's hash, so the
            /// value changes while the program runs. The arrays add their object hash, not their
            /// contents.
            /// </summary>
            public override int GetHashCode()
            {
                return HashTools.Hash.CalcCombinedHash(new int[]{
                    SourceInfo.GetHashCode(),
                    PgmNo.GetHashCode(),
                    Group.GetHashCode(),
                    Category.GetHashCode(),
                    Layer.GetHashCode(),
                    ActualStepNo.GetHashCode(),
                    Trigger.GetHashCode(),
                    StepTime.GetHashCode(),
                    FadeTime.GetHashCode(),
                    DimmingLevel.GetHashCode(),
                    IgnoreMasterDimmer.GetHashCode(),
                    IgnoreSpeedOverride.GetHashCode(),
                    Repetitions.GetHashCode(),
                    LastStepCycle.GetHashCode(),
                    LastS2LStepCycle.GetHashCode(),
                    LastS2LPulseTriggers.GetHashCode(),
                    GetSubListHash()});
            }

            private int GetSubListHash()
            {
                // One hash per sub entry, collected in list order and then combined the same way
                // as the head's fields.
                var lst = new List<int>();
                foreach (var item in SubPgmList)
                {
                    lst.Add(item.GetHashCode());
                }

                return HashTools.Hash.CalcCombinedHash(lst.ToArray());
            }

            /// <summary>
            /// Only the fields that are set are compared. An empty parameter set matches every
            /// program.
            /// </summary>
            public bool EqualsParameters(EqualityParameters equalityParameters)
            {
                // Source time stamps are compared exactly. Every constructed source carries the
                // moment it was made, so two sources built from the same type and info values at
                // different moments do not match.
                if (equalityParameters.SourceDateTime.HasValue && equalityParameters.SourceDateTime != SourceInfo.DateTime)
                {
                    return false;
                }

                if (equalityParameters.SourceInfo1.HasValue && equalityParameters.SourceInfo1 != SourceInfo.Info1)
                {
                    return false;
                }

                if (equalityParameters.SourceInfo2.HasValue && equalityParameters.SourceInfo2 != SourceInfo.Info2)
                {
                    return false;
                }

                if(equalityParameters.SourceInfo3.HasValue && equalityParameters.SourceInfo3 != SourceInfo.Info3)
                {
                    return false;
                }

                if (equalityParameters.PgmNo.HasValue && equalityParameters.PgmNo != PgmNo)
                {
                    return false;
                }

                if (equalityParameters.Group.HasValue && equalityParameters.Group != Group)
                {
                    return false;
                }

                if (equalityParameters.Category.HasValue && equalityParameters.Category != Category)
                {
                    return false;
                }

                // Identity lookups include the layer, so the same program can run once per layer
                // as separate entries.
                if (equalityParameters.Layer.HasValue && equalityParameters.Layer != Layer)
                {
                    return false;
                }

                if (equalityParameters.ActualStepNo.HasValue && equalityParameters.ActualStepNo != ActualStepNo)
                {
                    return false;
                }

                // A null Trigger throws here whenever TriggerMode is set.
                if (equalityParameters.TriggerMode.HasValue && equalityParameters.TriggerMode != Trigger.Mode)
                {
                    return false;
                }

                // Times and levels are compared as exact doubles, so a value reached by
                // arithmetic, such as 0.1 + 0.2, does not match a stored 0.3.
                if (equalityParameters.StepTime.HasValue && equalityParameters.StepTime != StepTime)
                {
                    return false;
                }

                if (equalityParameters.FadeTime.HasValue && equalityParameters.FadeTime != FadeTime)
                {
                    return false;
                }

                if (equalityParameters.DimmingLevel.HasValue && equalityParameters.DimmingLevel != DimmingLevel)
                {
                    return false;
                }

                if (equalityParameters.IgnoreMasterDimmer.HasValue && equalityParameters.IgnoreMasterDimmer != IgnoreMasterDimmer)
                {
                    return false;
                }

                if (equalityParameters.IgnoreSpeedOverride.HasValue && equalityParameters.IgnoreSpeedOverride != IgnoreSpeedOverride)
                {
                    return false;
                }

                if (equalityParameters.Repetitions.HasValue && equalityParameters.Repetitions != Repetitions)
                {
                    return false;
                }

                if (equalityParameters.SourceType.HasValue && equalityParameters.SourceType != SourceInfo.Type)
                {
                    return false;
                }

                // Reached only when every set field matched. An empty filter reaches it for any
                // entry.
                return true;
            }

            public Layers.Layer.ELayers Layer
            {
                get
                {
                    return _Layer;
                }
                set
                {
                    // Values outside the accepted range are ignored, and the previous value is
                    // kept.
                    if ((int)value >= 0 && (int)value <= 99)
                    {
                        _Layer = value;
                    }
                }
            }

            public int Category
            {
                get
                {
                    return _Category;
                }
                set
                {
                    // 0 to 99 or the master category is accepted. Anything else is ignored.
                    if ((value >= 0 && value <= 99) ||
                        value == MasterPrograms.cMasterPrograms.MASTER_CATEGORY)
                    {
                        _Category = value;
                    }
                }
            }

            public int Group
            {
                get
                {
                    return _Group;
                }
                set
                {
                    // 0 to 99 or the master group is accepted. Anything else leaves the previous
                    // group, which is 0 on a new entry.
                    if ((value >= 0 && value <= 99) ||
                        value == MasterPrograms.cMasterPrograms.MASTER_GROUP)
                    {
                        _Group = value;
                    }
                }
            }

            public int PgmNo
            {
                get
                {
                    return _PgmNo;
                }
                set
                {
                    // Program numbers 0 to 9999 are accepted. Anything else is ignored.
                    if (value >= 0 && value <= 9999)
                    {
                        _PgmNo = value;
                    }
                }
            }
        }

        /// <summary>
        /// A sub entry: the fields of a head plus per-device movement effect state. Its Equals and
        /// hash follow the head's rules, and the hash also covers the effect list.
        /// </summary>
        [Serializable]
        public class cActiveSubPGM : cActiveHeadPGM, IEquatable<cActiveSubPGM>
        {
            public override bool Equals(object obj)
            {
               if (obj == null || GetType() != obj.GetType())
               {
                  return false;
               }

               return Equals((cActiveSubPGM)obj);
            }

            /// <summary>
            /// Builds the same filter as the head version. Two sub entries therefore match on
            /// identity, trigger mode, timing, dimming, flags, repetitions and source, not on layer
            /// or running state.
            /// </summary>
            public bool Equals(cActiveSubPGM other)
            {
               if (other == null)
               {
                   return false;
               }

               if (ReferenceEquals(this, other))
               {
                   return true;
               }
                        
                return EqualsParameters(new EqualityParameters()
                {
                    Category = other.Category,
                    Group = other.Group,
                    PgmNo = other.PgmNo,
                    TriggerMode = other.Trigger?.Mode,
                    ActualStepNo = other.ActualStepNo,
                    StepTime = other.StepTime,
                    FadeTime = other.FadeTime,
                    DimmingLevel = other.DimmingLevel,
                    Repetitions = other.Repetitions,
                    IgnoreMasterDimmer = other.IgnoreMasterDimmer,
                    IgnoreSpeedOverride = other.IgnoreSpeedOverride,
                    SourceType = other.SourceInfo.Type,
                    SourceInfo1 = other.SourceInfo.Info1,
                    SourceInfo2 = other.SourceInfo.Info2,
                    SourceInfo3 = other.SourceInfo.Info3,
                    SourceDateTime = other.SourceInfo.DateTime,
                });
            }

            public override int GetHashCode()
            {
                // The effect list adds its object hash, not the hash of its items.
                return HashTools.Hash.CalcCombinedHash(new int[] { base.GetHashCode(), DeviceEffectDataList.GetHashCode() });
            }

            /// <summary>
            /// One item per device and movement index, grown by ProcessActivePrograms. Effect state
            /// lasts as long as this sub entry object does. Sub entries of a master program are
            /// rebuilt when the master step changes, and AddProgram puts a new head in place with
            /// no sub entries, so in both cases the effects start from fresh data.
            /// </summary>
            public List<EffectData.ProgramEffectData> DeviceEffectDataList { get; set; } = new List<EffectData.ProgramEffectData>();
        }

        /// <summary>
        /// Records who started an entry. Info1 to Info3 are stored as given. The Desk rules in
        /// AddProgram and RemoveExactSingleProgram compare Info3 to keep separate desk sources
        /// apart.
        /// </summary>
        [Serializable]
        public struct ActivePgmSource
        {
            public enum SourceType
            {
                /// <summary>
                /// Value 0, so a default-constructed source has this type.
                /// </summary>
                Unknown,
                System,
                ProgramPreview,
                Desk,
                DMX_INPUT
            }

            public ActivePgmSource(SourceType source, int Info1, int Info2, int Info3)
            {
                Type = source;
                this.Info1 = Info1;
                this.Info2 = Info2;
                this.Info3 = Info3;
                // Every constructed source is stamped with the current time. Clone keeps the
                // original stamp instead.
                DateTime = DateTime.Now;
            }

            public ActivePgmSource Clone()
            {
                return new ActivePgmSource(Type, Info1, Info2, Info3) { DateTime = DateTime };
            }

            /// <summary>
            /// The setters are private, so a source cannot be changed after it is built. Entries
            /// take new sources by assignment.
            /// </summary>
            public SourceType Type { get; private set; }
            public int Info1 { get; private set; }
            public int Info2 { get; private set; }
            public int Info3 { get; private set; }
            public DateTime DateTime { get; private set; }

            /// <summary>
            /// DateTime is not part of the hash but is used when comparing sources.
            /// </summary>
            public override int GetHashCode()
            {
                // Combines the type and the three info values only.
                return HashTools.Hash.CalcCombinedHash(new int[] { Type.GetHashCode(), Info1.GetHashCode(), Info2.GetHashCode(), Info3.GetHashCode() });
            }
        }

        /// <summary>
        /// One bit per pulse length, counted in steps of the beat clock. The clock sets every bit
        /// whose divisor divides its counter, and the tick reads and clears the whole set.
        /// Pulse_1_4 comes every 8 counts, which is once per beat, and Pulse_32 every 1024 counts,
        /// which is once per 128 beats.
        /// </summary>
        [FlagsAttribute]
        public enum EBeatPulses : int
        {
            Pulse_1_32 = 1 << 0,
            Pulse_1_16 = 1 << 1,
            Pulse_1_8 = 1 << 2,
            Pulse_1_4 = 1 << 3,
            Pulse_1_2 = 1 << 4,
            Pulse_1 = 1 << 5,
            Pulse_2 = 1 << 6,
            Pulse_4 = 1 << 7,
            Pulse_8 = 1 << 8,
            Pulse_16 = 1 << 9,
            Pulse_32 = 1 << 10,
        }

        /// <summary>
        /// Group programs accept every trigger mode. Master mode makes ProcessTrigger return its
        /// defaults for triggers that are not flagged as master triggers.
        /// </summary>
        private enum EProcessTriggerMode
        {
            GroupProgramTrigger,
            MasterTrigger,
        }

        /// <summary>
        /// Tap lets only TapMasterBeat change the tempo, and external lets only SetMasterBPM change
        /// it.
        /// </summary>
        public enum MasterBeatSource
        {
            Tap,
            external
        }

        /// <summary>
        /// SingleBeat treats each tap as one beat, and Takt treats each tap as a bar of four beats.
        /// </summary>
        public enum TapMode
        {
            SingleBeat, Takt
        }

        /// <summary>
        /// Null until InitializeProgramEngine runs. The list object is also the lock taken by the
        /// tick, by the Add and Remove methods and by the queries, so every reader and writer goes
        /// through it.
        /// </summary>
        private static List<cActiveHeadPGM> _ActivePgmList;

        /// <summary>
        /// Model of categories, groups, programs and master programs. It is locked around every
        /// read, and when both locks are held it is taken after the list lock.
        /// </summary>
        private static ModelAssignements.cModelAssignementDefinitions _mad;
        /// <summary>
        /// One layer stack per DMX line, indexed by a slave's DMXLine.
        /// </summary>
        private static Layers.Layer[] _dmxLayer;
        /// <summary>
        /// Set to true by the beat thread when it starts and never set back, so once the first
        /// thread has run, InitializeProgramEngine starts no second one.
        /// </summary>
        private static bool BeatClockThreadIsRunning = false;
        /// <summary>
        /// Provides the timed wait of the beat thread and CancelWait, which SyncMasterBPM uses to
        /// end a wait early.
        /// </summary>
        private static readonly normeRo.ThreadInfoForm BeatClockThreadInfoForm = new normeRo.ThreadInfoForm("Beat Clock Thread", 500);
        /// <summary>
        /// Outer lock for the public Add, Remove and query calls, taken before the list lock.
        /// Monitor locks are re-entrant, so these methods can call each other while holding it.
        /// </summary>
        private static readonly object lockObjectAddRemoveProgram = new object();
        /// <summary>
        /// Advanced once per ProcessActivePrograms call and used as the time base for step timing.
        /// Elapsed ticks are found by uint subtraction, which in unchecked arithmetic stays correct
        /// when the counter wraps.
        /// </summary>
        private static uint ProgramEngineTick = 0;

        /// <summary>
        /// Global dimmer as a factor. It is stored as given and clamped to 0 to 1 when read.
        /// </summary>
        private static double masterDimmer = 1.0;
        /// <summary>
        /// Global time factor, the inverse of speed. 1.0 is normal, 2.0 makes steps twice as long
        /// and 0.5 half as long. The setters keep it between 0.1 and 10.
        /// </summary>
        private static double clockSpeedOverride = 1.0;
        /// <summary>
        /// Step chosen by hand for preview triggers of group programs, set through AddProgram's
        /// ManualSelectedPreviewStep.
        /// </summary>
        private static int manualSelectedPreviewSubStep = 0;
        /// <summary>
        /// Step chosen by hand for preview triggers of master programs.
        /// </summary>
        private static int manualSelectedPreviewHeadStep = 0;
        /// <summary>
        /// Set by SetManualTriggerPulse and cleared at the end of each tick, so every
        /// manual-trigger program steps once per press.
        /// </summary>
        private static bool ManualTriggerPulse = false;
        /// <summary>
        /// Tempo limits for MasterBPM and tap tempo. MIN_VALID_BPM also serves as the 60 in the
        /// tick's seconds-per-beat calculation.
        /// </summary>
        private const double MAX_VALID_BPM = 240.0;
        private const double MIN_VALID_BPM = 60.0;
        /// <summary>
        /// Master tempo in beats per minute. The beat thread reads it without a lock before every
        /// wait, and so does each tick.
        /// </summary>
        private static double _masterBPM = 120;
        /// <summary>
        /// Starts as external, so tapping has no effect until SetMasterBPMSource selects Tap.
        /// </summary>
        private static MasterBeatSource masterBpmSource = MasterBeatSource.external;
        /// <summary>
        /// Position within the bar, 0 to 3, derived from the 1/32 counter.
        /// </summary>
        private static int _masterTakt = 0;
        private static int _masterTakt_1_32_Counter = 0;
        /// <summary>
        /// Pulses collected since the last tick. The beat thread writes them and the tick reads and
        /// clears them, both under BeatPulsesLockObj.
        /// </summary>
        private static EBeatPulses BeatPulses;
        private static readonly object BeatPulsesLockObj = new object();

        /// <summary>
        /// Must run before any other call. The ref parameters are only read, and the engine keeps
        /// the caller's objects, so later changes made to them are seen here.
        /// </summary>
        public static void InitializeProgramEngine(ref cModelAssignementDefinitions mad, ref Layers.Layer[] dmxLayer)
        {
            // The event thread is handed to the queue, which wakes it when data arrives.
            ProgramChangeQueue.PollingThread = FireQueuedEventsThread;

            // The flag is set only inside the thread, so two calls made close together can start
            // two beat threads.
            if (!BeatClockThreadIsRunning)
            {
                new Thread(() => BeatClockThreadMethod(null)) { Name = "BeatClock Thread", IsBackground = true }.Start();
            }

            // Re-initialising replaces the list without any removal events.
            _ActivePgmList = new List<cActiveHeadPGM>();

            // From here on _mad is set, so the Add methods no longer return early.
            _mad = mad;
            _dmxLayer = dmxLayer;
        }

        /// <summary>
        /// Converts percent to a factor with a double division, where integer division would turn
        /// 50 / 100 into 0. An input of 150 stores 1.5, which GetMasterDimmerProz then reports as
        /// 100.
        /// </summary>
        public static void SetMasterDimmerProz(int MasterDimmerProz)
        {
            // The value is not clamped when it is set. The getters clamp it to 0 to 1.
            masterDimmer = MasterDimmerProz / 100.0;
        }

        /// <summary>
        /// Stores the factor as given. A value of -0.2 is kept and read back as 0.
        /// </summary>
        public static void SetMasterDimmerNorm(double MasterDimmerNorm)
        {
            masterDimmer = MasterDimmerNorm;
        }

        /// <summary>
        /// Truncates, so a factor of 0.555 reads as 55.
        /// </summary>
        public static int GetMasterDimmerProz()
        {
            if (masterDimmer <= 0.0)
            {
                return 0;
            }
            else if (masterDimmer >= 1.0)
            {
                return 100;
            }
            else
            {
                return (int)(masterDimmer * 100.0);
            }
        }

        /// <summary>
        /// The clamped factor that the tick multiplies into every Dimmer value.
        /// </summary>
        public static double GetMasterDimmerNorm()
        {
            if (masterDimmer <= 0.0)
            {
                return 0;
            }
            else if (masterDimmer >= 1.0)
            {
                return 1.0;
            }
            else
            {
                return masterDimmer;
            }
        }

        /// <summary>
        /// Takes a speed in percent and stores the time factor. Example: 50 % gives 100 / 50 = 2.0,
        /// so steps take twice as long. 5 % is below the minimum and gives 10.
        /// </summary>
        public static void SetClockSpeedOverrideProz(int ClockSpeedOverrideProz)
        {
            // Below 10 % the factor is 10, which is ten times slower. Above 1000 % it is 0.1.
            if (ClockSpeedOverrideProz < 10)
            {
                //Minimum 10%
                clockSpeedOverride = 10.0;
            }
            else if (ClockSpeedOverrideProz > 1000)
            {
                //Maximum 1000%
                clockSpeedOverride = 0.1;
            }
            else
            {
                // The override is stored as a time factor, the inverse of the speed. 200 % gives
                // 0.5, so steps take half as long.
                clockSpeedOverride = 100.0 / ClockSpeedOverrideProz;
            }
        }

        /// <summary>
        /// Takes the time factor itself, not a speed, so the limits point the other way from the
        /// percent setter. Values below 0.1 become 0.1, the fastest, and values above 10 become 10,
        /// the slowest.
        /// </summary>
        public static void SetClockSpeedOverrideNorm(double ClockSpeedOverrideNorm)
        {
            if (ClockSpeedOverrideNorm < 0.1)
            {
                clockSpeedOverride = 0.1;
            }
            else if (ClockSpeedOverrideNorm > 10.0)
            {
                clockSpeedOverride = 10.0;
            }
            else
            {
                clockSpeedOverride = ClockSpeedOverrideNorm;
            }
        }

        /// <summary>
        /// Truncates the reciprocal, so a factor of 3.0 reads as 33 %.
        /// </summary>
        public static int GetClockSpeedOverrideProz()
        {
            if (clockSpeedOverride == 0)
            {
                return 100;
            }
            else
            {
                // This turns the time factor back into a speed percentage. A factor of 0.5 gives
                // 200.
                return (int)(100.0 / clockSpeedOverride);
            }
        }

        /// <summary>
        /// Returns the stored time factor, which the setters keep within 0.1 to 10.
        /// </summary>
        public static double GetClockSpeedOverrideNorm()
        {
            return clockSpeedOverride;
        }

        /// <summary>
        /// Marked obsolete with the error flag, so any call fails to compile. The body adds a
        /// manual-layer program for every group of every category.
        /// </summary>
        [Obsolete("Funktion sollte nicht benutzt werden, da die manuellen Programme automatisch hinzugefügt werden wenn im Program Edit eine Funktion darin definiert wird!", true)]
        public static void AddAllManualPrograms(ActivePgmSource SourceInfo)
        {
            lock (lockObjectAddRemoveProgram)
            {
                if (_mad == null)
                {
                    return;
                }

                lock (_ActivePgmList)
                {
                    lock (_mad)
                    {
                        for (int j = 0; j < _mad.Category.Count; j++)
                        {
                            for (int i = 0; i < _mad.Category[j].Group.Count; i++)
                            {
                                AddManualProgram(SourceInfo, j, i);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds program 0 of the group on the manual layer with the manual trigger, replacing that
        /// group's manual-layer entries. An invalid category or group number, or a group without
        /// programs, returns with no change and no event.
        /// </summary>
        public static void AddManualProgram(ActivePgmSource SourceInfo, int Category, int Group)
        {
            lock (lockObjectAddRemoveProgram)
            {
                if (_mad == null)
                {
                    return;
                }

                lock (_ActivePgmList)
                {
                    lock (_mad)
                    {
                        if (Category < 0 || Category >= _mad.Category.Count)
                        {
                            return;
                        }

                        if (Group < 0 || Group >= _mad.Category[Category].Group.Count)
                        {
                            return;
                        }

                        if (_mad.Category[Category].Group[Group].ProgramList.PGM.Count <= 0)
                        {
                            return;
                        }

                        AddProgram(Layers.Layer.ELayers.LAY_MANUAL, Category, Group, 0, Trigger.TriggerMode.TRIG_STEP_MANUAL_MAN, 0.0, 0.0, 1.0, false, false, 0, ProgramButtonSaveData.EKillOtherPrograms.KILL_LAYER, SourceInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Removes every entry of the group on the manual layer, whatever its source or program
        /// number.
        /// </summary>
        public static void RemoveManualProgram(ActivePgmSource SourceInfo, int Category, int Group)
        {
            lock (lockObjectAddRemoveProgram)
            {
                RemovePrograms(Layers.Layer.ELayers.LAY_MANUAL, Category, Group);
            }
        }

        /// <summary>
        /// Also obsolete with the error flag. The body adds program 1 with the preset trigger on
        /// the top layer for each group that has more than one program.
        /// </summary>
        [Obsolete("Funktion sollte nicht benutzt werden, da OFF-Programme nicht nötig sind!", true)]
        public static void AddAllOFFPrograms(ActivePgmSource SourceInfo)
        {
            lock (lockObjectAddRemoveProgram)
            {
                if (_mad == null)
                {
                    return;
                }

                lock (_ActivePgmList)
                {
                    lock (_mad)
                    {
                        for (int j = 0; j < _mad.Category.Count; j++)
                        {
                            for (int i = 0; i < _mad.Category[j].Group.Count; i++)
                            {
                                if (_mad.Category[j].Group[i].ProgramList.PGM.Count > 1)
                                {
                                    AddProgram(Layers.Layer.ELayers.LAY_PGM_TOP, j, i, 1, Trigger.TriggerMode.TRIG_STEP_PRESET_PSE, 0.0, 0.0, 1.0, false, false, 0, ProgramButtonSaveData.EKillOtherPrograms.KILL_LAYER, SourceInfo);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a program or updates a running one. It checks that the program exists, builds a
        /// new entry and records a preview step if one is given. It then looks for the same program
        /// on the same layer, carries over that entry's running position and removes entries
        /// according to the kill mode. Finally it either appends the new entry with PGM_ADDED or
        /// puts it in place of the found one with PGM_MODIFIED. Kill modes other than KILL_LAYER
        /// and KILL_ALL remove nothing.
        /// </summary>
        public static void AddProgram(Layers.Layer.ELayers Layer, int categoryNo, int groupNo, int PgmNo, Trigger.TriggerMode Trigger, double StepTime, double FadeTime, double DimmingLevel, bool IgnoreMasterDimmer, bool IgnoreSpeedOverride, int Repetitions, ProgramButtonSaveData.EKillOtherPrograms KillOtherProgramsMode, ActivePgmSource SourceInfo, int ManualSelectedPreviewStep = -1)
        {
            lock (lockObjectAddRemoveProgram)
            {
                // Before InitializeProgramEngine there is no model, and the call does nothing.
                if (_mad == null)
                {
                    return;
                }

                bool isExistingProgram;
                bool IsMasterProgram;

                lock (_ActivePgmList)
                {
                    lock (_mad)
                    {
                        // Fills IsMasterProgram, which later decides where the running position is
                        // copied from and which preview step variable is set.
                        isExistingProgram = _mad.IsExistingProgram(categoryNo, groupNo, PgmNo, out IsMasterProgram);
                    }
                }

                if (!isExistingProgram)
                {
                    return;
                }

                // The property setters drop out-of-range values without an error, so an invalid
                // layer, category, group or number leaves that field at 0. Each entry gets its own
                // Trigger object.
                cActiveHeadPGM NewActivePGM = new cActiveHeadPGM()
                {
                    Layer = Layer,
                    Category = categoryNo,
                    Group = groupNo,
                    PgmNo = PgmNo,
                    Trigger = new Trigger(Trigger),
                    StepTime = StepTime,
                    FadeTime = FadeTime,
                    DimmingLevel = DimmingLevel,
                    IgnoreMasterDimmer = IgnoreMasterDimmer,
                    IgnoreSpeedOverride = IgnoreSpeedOverride,
                    Repetitions = Repetitions,
                    ActualStepNo = 0,
                    LastStepCycle = 0,
                    SourceInfo = SourceInfo
                };

                // Only identity and layer, so an existing entry with a different trigger or timing
                // still counts as the same program and is replaced.
                var eqParameters = new cActiveHeadPGM.EqualityParameters()
                {
                    Category = NewActivePGM.Category,
                    Group = NewActivePGM.Group,
                    PgmNo = NewActivePGM.PgmNo,
                    Layer = NewActivePGM.Layer
                };

                // Every change to the list happens inside this one list lock, so the tick never
                // sees a half-done replacement.
                lock (_ActivePgmList)
                {
                    // The default of -1 leaves the preview selections as they are.
                    if (ManualSelectedPreviewStep >= 0)
                    {
                        if (IsMasterProgram)
                        {
                            manualSelectedPreviewHeadStep = ManualSelectedPreviewStep;
                        }
                        else
                        {
                            manualSelectedPreviewSubStep = ManualSelectedPreviewStep;
                        }
                    }

                    // Only category, group, program number and layer are matched here, so an
                    // existing entry keeps its source unless the Desk rule below creates a new
                    // one.
                    int _index = _isActiveProgram(eqParameters);

                    // Without a match the new entry starts at step 0 with LastStepCycle 0, which
                    // ProcessTrigger turns into the current tick.
                    if (_index >= 0)
                    {
                        // The new entry takes over the step position, loop count and timing from
                        // the existing one, so re-adding a running program continues where it was
                        // instead of restarting.
                        if (IsMasterProgram)
                        {
                            // A master head holds the master step itself, so the position is
                            // copied straight from it.
                            NewActivePGM.ActualStepNo = _ActivePgmList[_index].ActualStepNo;
                            NewActivePGM.LoopCount = _ActivePgmList[_index].LoopCount;
                            NewActivePGM.LastStepCycle = _ActivePgmList[_index].LastStepCycle;
                            _ActivePgmList[_index].LastS2LStepCycle.CopyTo(NewActivePGM.LastS2LStepCycle, 0);
                            _ActivePgmList[_index].LastS2LPulseTriggers.CopyTo(NewActivePGM.LastS2LPulseTriggers, 0);
                        }
                        else if (_ActivePgmList[_index].SubPgmList.Count > 0)
                        {
                            // A plain program keeps its running step on its sub entry, because
                            // each tick resets the head's ActualStepNo to 0. The new entry has no
                            // sub entries yet, so the next tick creates one from these copied head
                            // values and the program continues at the same step.
                            NewActivePGM.ActualStepNo = _ActivePgmList[_index].SubPgmList[0].ActualStepNo;
                            NewActivePGM.LoopCount = _ActivePgmList[_index].SubPgmList[0].LoopCount;
                            NewActivePGM.LastStepCycle = _ActivePgmList[_index].SubPgmList[0].LastStepCycle;
                            _ActivePgmList[_index].SubPgmList[0].LastS2LStepCycle.CopyTo(NewActivePGM.LastS2LStepCycle, 0);
                            _ActivePgmList[_index].SubPgmList[0].LastS2LPulseTriggers.CopyTo(NewActivePGM.LastS2LPulseTriggers, 0);
                        }
                    }

                    // Layer mode removes every program of this category and group on the target
                    // layer, including the entry found above, so the new entry is always appended.
                    if (KillOtherProgramsMode == ProgramButtonSaveData.EKillOtherPrograms.KILL_LAYER)
                    {
                        // Removes each matching entry and clears its channels, with a PGM_REMOVED
                        // event for each. A replacement in this mode therefore shows up as removed
                        // and then added, not as modified.
                        RemovePrograms(Layer, categoryNo, groupNo);
                        _index = -1;
                    }
                    else if (KillOtherProgramsMode == ProgramButtonSaveData.EKillOtherPrograms.KILL_ALL)
                    {
                        // These three layers are cleared for the group whatever the target layer
                        // is, so starting a program with KILL_ALL on another layer still stops the
                        // group on all three.
                        List<Layers.Layer.ELayers> LayerList = new List<Layers.Layer.ELayers>() { Layers.Layer.ELayers.LAY_PGM_TOP, Layers.Layer.ELayers.LAY_PGM_NORMAL, Layers.Layer.ELayers.LAY_PGM_BOTTOM };

                        RemovePrograms(LayerList, categoryNo, groupNo);
                        // Searched again because the removal above shifts the indices and may have
                        // removed the match.
                        _index = _isActiveProgram(eqParameters);

                        // The fade-kill layers are cleared for this category and group. The found
                        // entry is kept only if the target layer is not one of them.
                        if (LayerList.Contains(Layer))
                        {
                            _index = -1;
                        }
                    }

                    // Queued while the list lock is held, so events reach the event thread in the
                    // order the list changed.
                    if (_index < 0)
                    {
                        _ActivePgmList.Add(NewActivePGM);
                        ProgramChangeQueue.Enqueue(ProgramChangeMode.PGM_ADDED, new ProgramChangeEventArgs(afterChangeProgram: NewActivePGM));
                    }
                    else
                    {
                        //Wenn von Desk und SourceInfo3 ungleich, dann behandle als eigenes Programm, bestehende Quelle nicht überschreiben
                        if (NewActivePGM.SourceInfo.Type == ActivePgmSource.SourceType.Desk)
                        {
                            if (_ActivePgmList[_index].SourceInfo.Type == NewActivePGM.SourceInfo.Type)
                            {
                                if (_ActivePgmList[_index].SourceInfo.Info3 != NewActivePGM.SourceInfo.Info3)
                                {
                                    // Example: an entry started from a desk with Info3 1 is
                                    // running. The same program started from a desk with Info3 2
                                    // is appended as a second entry instead of taking over the
                                    // first, and RemoveExactSingleProgram later removes only the
                                    // one with the matching Info3. This applies only when the kill
                                    // mode left the found entry in place.
                                    _ActivePgmList.Add(NewActivePGM);
                                    ProgramChangeQueue.Enqueue(ProgramChangeMode.PGM_ADDED, new ProgramChangeEventArgs(afterChangeProgram: NewActivePGM));
                                    return;
                                }
                            }
                        }

                        // The event is queued before the replacement, so oldPgm still refers to
                        // the entry being replaced.
                        ProgramChangeQueue.Enqueue(ProgramChangeMode.PGM_MODIFIED, new ProgramChangeEventArgs(afterChangeProgram: NewActivePGM, beforeChangeProgram: _ActivePgmList[_index]));
                        // Replaces the object at the same index, so the entry keeps its place in
                        // the processing order.
                        _ActivePgmList[_index] = NewActivePGM;
                    }
                }
            }
        }

        /// <summary>
        /// Removes at most one entry of the program on that layer: the first match, or the last one
        /// when searching backwards. The event is queued before the channels are cleared and the
        /// entry is dropped. If nothing matches, nothing happens.
        /// </summary>
        public static void RemoveSingleProgram(Layers.Layer.ELayers Layer, int categoryNo, int groupNo, int PgmNo, bool SearchDirectionBackwards = false)
        {
            lock (lockObjectAddRemoveProgram)
            {
                var eqParameters = new cActiveHeadPGM.EqualityParameters()
                {
                    Category = categoryNo,
                    Group = groupNo,
                    PgmNo = PgmNo,
                    Layer = Layer
                };

                lock (_ActivePgmList)
                {
                    int _index = _isActiveProgram(eqParameters, SearchDirectionBackwards);

                    if (_index >= 0)
                    {
                        ProgramChangeQueue.Enqueue(ProgramChangeMode.PGM_REMOVED, new ProgramChangeEventArgs(beforeChangeProgram: _ActivePgmList[_index]));
                        ClearProgram(_ActivePgmList[_index]);
                        _ActivePgmList.RemoveAt(_index);
                    }
                }
            }
        }

        /// <summary>
        /// Removes entries that match the program, the layer and every given setting. The source is
        /// not part of the filter and only decides between two desk entries. With removeAll false a
        /// single match is removed: the last one when searching backwards, the first one otherwise.
        /// </summary>
        public static void RemoveExactSingleProgram(Layers.Layer.ELayers Layer, int categoryNo, int groupNo, int PgmNo, Trigger.TriggerMode triggerMode, double stepTime, double fadeTime, double dimmingLevel, bool ignoreMasterDimmer, bool ignoreSpeedOverride, int repetitions, ActivePgmSource sourceInfo, bool SearchDirectionBackwards = false, bool removeAll = true)
        {
            lock (lockObjectAddRemoveProgram)
            {
                var eqParameters = new cActiveHeadPGM.EqualityParameters()
                {
                    Category = categoryNo,
                    Group = groupNo,
                    PgmNo = PgmNo,
                    Layer = Layer,
                    TriggerMode = triggerMode,
                    StepTime = stepTime,
                    FadeTime = fadeTime,
                    DimmingLevel = dimmingLevel,
                    IgnoreMasterDimmer = ignoreMasterDimmer,
                    IgnoreSpeedOverride = ignoreSpeedOverride,
                    Repetitions = repetitions
                };

                // Holds the matching indices from high to low, in the order the backward search
                // finds them.
                List<int> _indexList = new List<int>();

                int _startIndex = -1;

                lock (_ActivePgmList)
                {
                    // Each pass searches backwards from _startIndex and then moves one below the
                    // match. Example: a list of five with matches at 1 and 3. The first pass
                    // starts at 4 and finds 3, the next starts at 2 and finds 1, and the next
                    // starts at 0, finds nothing and returns -1, which ends the loop.
                    do
                    {
                        // The search runs backwards from the end, so matching indices are
                        // collected from high to low.
                        _startIndex = _isActiveProgram(eqParameters, true, _startIndex);

                        if (_startIndex >= 0)
                        {
                            _indexList.Add(_startIndex);
                        }
                        _startIndex--;

                    }
                    while (_startIndex >= 0);

                    // With exactly two Desk matches that have different Info3, only the match with
                    // the caller's Info3 is removed.
                    if (_indexList.Count == 2 && sourceInfo.Type == ActivePgmSource.SourceType.Desk)
                    {
                        //_indexList hat jetzt 2 Programme gefunden
                        //Wenn request von Desk und SourceInfo3 ungleich, dann behandle als eigenes Programm, bestehende Quelle nicht überschreiben
                        if (_ActivePgmList[_indexList[0]].SourceInfo.Type == ActivePgmSource.SourceType.Desk)
                        {
                            if (_ActivePgmList[_indexList[0]].SourceInfo.Type == _ActivePgmList[_indexList[1]].SourceInfo.Type)
                            {
                                if (_ActivePgmList[_indexList[0]].SourceInfo.Info3 != _ActivePgmList[_indexList[1]].SourceInfo.Info3)
                                {
                                    for (int i = 0; i < _indexList.Count; i++)
                                    {
                                        if (sourceInfo.Info3 != _ActivePgmList[_indexList[i]].SourceInfo.Info3)
                                        {
                                            // finde und entferne den zu sourc nicht passenden programm-identifier aus der _indexList
                                            _indexList.RemoveAt(i);
                                            // Stepping back keeps the loop on the index that moved
                                            // into position i.
                                            i--;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Backwards order removes the higher indices first, so the lower indices stay
                    // valid. Without removeAll, only the last match is removed.
                    if (SearchDirectionBackwards)
                    {
                        for (int i = 0; i < _indexList.Count; i++)
                        {
                            ProgramChangeQueue.Enqueue(ProgramChangeMode.PGM_REMOVED, new ProgramChangeEventArgs(beforeChangeProgram: _ActivePgmList[_indexList[i]]));
                            ClearProgram(_ActivePgmList[_indexList[i]]);
                            _ActivePgmList.RemoveAt(_indexList[i]);

                            if (!removeAll)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        int removedCount = 0;

                        // This walks from the lowest index up and corrects each index by the
                        // number already removed. Without removeAll, only the first match is
                        // removed.
                        for (int i = _indexList.Count - 1; i >= 0; i--)
                        {
                            // Example: collected indices 3 and 1. The loop takes 1 first and
                            // removes it. The entry that was at 3 is now at 2, and 3 minus one
                            // removal gives 2.
                            int index = _indexList[i] - removedCount;

                            ProgramChangeQueue.Enqueue(ProgramChangeMode.PGM_REMOVED, new ProgramChangeEventArgs(beforeChangeProgram: _ActivePgmList[index]));
                            ClearProgram(_ActivePgmList[index]);
                            _ActivePgmList.RemoveAt(index);
                            removedCount++;

                            if (!removeAll)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes every entry, whatever its source, with a PGM_REMOVED event for each. Instead of
        /// clearing each program's channels, it resets every layer of every DMX line.
        /// </summary>
        public static void RemovePrograms(ActivePgmSource SourceInfo)
        {
            lock (lockObjectAddRemoveProgram)
            {
                lock (_ActivePgmList)
                {
                    foreach (var item in _ActivePgmList)
                    {
                        ProgramChangeQueue.Enqueue(ProgramChangeMode.PGM_REMOVED, new ProgramChangeEventArgs(beforeChangeProgram: item));
                    }

                    // Cleared only after all events are queued. The queued events keep their
                    // references to the removed entries.
                    _ActivePgmList.Clear();
                }

                ClearAllUniversums();
            }
        }

        /// <summary>
        /// Resets all layers of every line without taking the list lock, and needs _dmxLayer to
        /// have been set by InitializeProgramEngine.
        /// </summary>
        public static void ClearAllUniversums()
        {
            for (int i = 0; i < _dmxLayer.Length; i++)
            {
                _dmxLayer[i].ClearAllLayers();
            }
        }

        /// <summary>
        /// Removes all entries on one layer. The i-- after each RemoveAt keeps the loop on the
        /// entry that moved into the freed index.
        /// </summary>
        public static void RemovePrograms(Layers.Layer.ELayers Layer)
        {
            lock (lockObjectAddRemoveProgram)
            {
                lock (_ActivePgmList)
                {
                    for (int i = 0; i < _ActivePgmList.Count; i++)
                    {
                        if (_ActivePgmList[i].Layer == Layer)
                        {
                            ProgramChangeQueue.Enqueue(ProgramChangeMode.PGM_REMOVED, new ProgramChangeEventArgs(beforeChangeProgram: _ActivePgmList[i]));
                            ClearProgram(_ActivePgmList[i]);
                            _ActivePgmList.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the group's entries on any of the given layers, with an event and channel
        /// clearing for each.
        /// </summary>
        public static void RemovePrograms(List<Layers.Layer.ELayers> LayerList, int category, int group)
        {
            lock (lockObjectAddRemoveProgram)
            {
                lock (_ActivePgmList)
                {
                    for (int i = 0; i < _ActivePgmList.Count; i++)
                    {
                        if (_ActivePgmList[i].Category == category && _ActivePgmList[i].Group == group && LayerList.Contains(_ActivePgmList[i].Layer))
                        {
                            ProgramChangeQueue.Enqueue(ProgramChangeMode.PGM_REMOVED, new ProgramChangeEventArgs(beforeChangeProgram: _ActivePgmList[i]));
                            ClearProgram(_ActivePgmList[i]);
                            _ActivePgmList.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }
        }

        public static void RemovePrograms(Layers.Layer.ELayers Layer, int category, int group)
        {
            RemovePrograms(new List<Layers.Layer.ELayers>() { Layer }, category, group);
        }

        /// <summary>
        /// Removes the group's entries on every layer.
        /// </summary>
        public static void RemovePrograms(int category, int group)
        {
            lock (lockObjectAddRemoveProgram)
            {
                lock (_ActivePgmList)
                {
                    for (int i = 0; i < _ActivePgmList.Count; i++)
                    {
                        if (_ActivePgmList[i].Category == category && _ActivePgmList[i].Group == group)
                        {
                            ProgramChangeQueue.Enqueue(ProgramChangeMode.PGM_REMOVED, new ProgramChangeEventArgs(beforeChangeProgram: _ActivePgmList[i]));
                            ClearProgram(_ActivePgmList[i]);
                            _ActivePgmList.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new list, but its items are the live entries that the tick keeps changing, so
        /// reading them later gives no consistent snapshot.
        /// </summary>
        public static List<cActiveHeadPGM> GetAllActivePrograms()
        {
            List<cActiveHeadPGM> _r = new List<cActiveHeadPGM>();

            lock (lockObjectAddRemoveProgram)
            {
                lock (_ActivePgmList)
                {
                    for (int i = 0; i < _ActivePgmList.Count; i++)
                    {
                        _r.Add(_ActivePgmList[i]);
                    }
                }
            }

            return _r;
        }

        /// <summary>
        /// Returns the Trigger object of the first preview entry for the program, so changes made
        /// to it affect the running preview.
        /// </summary>
        public static Trigger getActivePreviewProgramTrigger(int categoryNo, int groupNo, int PgmNo)
        {
            lock (lockObjectAddRemoveProgram)
            {
                lock (_ActivePgmList)
                {
                    for (int i = 0; i < _ActivePgmList.Count; i++)
                    {
                        // If there is no preview entry, a new preview trigger is returned that is
                        // not linked to any program.
                        if (_ActivePgmList[i].Layer == Layers.Layer.ELayers.LAY_PGM_PREVIEW &&
                            _ActivePgmList[i].Category == categoryNo &&
                            _ActivePgmList[i].Group == groupNo &&
                            _ActivePgmList[i].PgmNo == PgmNo)
                        {
                            return _ActivePgmList[i].Trigger;
                        }
                    }
                }

                return new Trigger(Trigger.TriggerMode._TRIG_PGM_PREVIEW_PREV);
            }
        }

        public static bool isActivePreviewProgram(int categoryNo, int groupNo, int PgmNo, bool SearchDirectionBackwards = false)
        {
            lock (lockObjectAddRemoveProgram)
            {
                return isActiveProgram(Layers.Layer.ELayers.LAY_PGM_PREVIEW, categoryNo, groupNo, PgmNo, SearchDirectionBackwards);
            }
        }

        /// <summary>
        /// True if the program is active on that layer, whatever its settings or source.
        /// </summary>
        public static bool isActiveProgram(Layers.Layer.ELayers layer, int categoryNo, int groupNo, int PgmNo, bool SearchDirectionBackwards = false)
        {
            lock (lockObjectAddRemoveProgram)
            {
                var eqParameters = new cActiveHeadPGM.EqualityParameters()
                {
                    Category = categoryNo,
                    Group = groupNo,
                    PgmNo = PgmNo,
                    Layer = layer
                };

                return _isActiveProgram(eqParameters, SearchDirectionBackwards) >= 0;
            }
        }

        /// <summary>
        /// Returns the index of the first match in the chosen direction, or -1. A start index
        /// outside the list means the whole list: from the end when searching backwards, from 0
        /// otherwise. Example: entries A, B, A give 0 forwards and 2 backwards.
        /// </summary>
        private static int _isActiveProgram(cActiveHeadPGM.EqualityParameters equalityParameters, bool SearchDirectionBackwards = false, int startIndex = -1)
        {
            lock (lockObjectAddRemoveProgram)
            {
                lock (_ActivePgmList)
                {
                    if (SearchDirectionBackwards)
                    {
                        if (startIndex < 0 || startIndex >= _ActivePgmList.Count)
                        {
                            startIndex = _ActivePgmList.Count - 1;
                        }

                        for (int i = startIndex; i >= 0; i--)
                        {
                            if (_ActivePgmList[i].EqualsParameters(equalityParameters))
                            {
                                return i;
                            }
                        }
                    }
                    else
                    {
                        if (startIndex < 0 || startIndex >= _ActivePgmList.Count)
                        {
                            startIndex = 0;
                        }

                        for (int i = startIndex; i < _ActivePgmList.Count; i++)
                        {
                            if (_ActivePgmList[i].EqualsParameters(equalityParameters))
                            {
                                return i;
                            }
                        }
                    }
                }

                return -1;
            }
        }

        /// <summary>
        /// Takes the list lock and the model lock once per sub entry and indexes the model without
        /// range checks, so each sub entry's category and group must exist.
        /// </summary>
        private static void ClearProgram(cActiveHeadPGM _pgm)
        {
            foreach (var item in _pgm.SubPgmList)
            {
                int categoryNo = item.Category;
                int groupNo = item.Group;

                lock (_ActivePgmList)
                {
                    lock (_mad)
                    {
                        // ClearProgram resets every channel of each sub program on the program's
                        // layer using -1 with no fade. Channels written directly by a head with no
                        // sub entries are not reset.
                        int DeviceCount = _mad.Category[categoryNo].Group[groupNo].GetDeviceCount();

                        for (int device = 0; device < DeviceCount; device++)
                        {
                            // The function count comes from the group's slave definition and is
                            // used for every device.
                            int FunctionCount = _mad.Category[categoryNo].Group[groupNo].GetGroupSlave().FunctionList.Count;
                            for (int function = 0; function < FunctionCount; function++) // die Function aus der Liste!
                            {
                                // The device count and the slave count can differ, so devices
                                // without a slave are skipped.
                                if (_mad.Category[categoryNo].Group[groupNo].Slave.Count > device)
                                {
                                    if (_mad.Category[categoryNo].Group[groupNo].Slave[device] != null)
                                    {
                                        int StartAdress = _mad.Category[categoryNo].Group[groupNo].Slave[device].StartAdress;
                                        int DMXLine = _mad.Category[categoryNo].Group[groupNo].Slave[device].DMXLine;

                                        _dmxLayer[DMXLine].PrepareLayerValue(_pgm.Layer, StartAdress + function, -1, 0.0, 1.0);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raised on the caller's thread after the lock is released.
        /// </summary>
        public static event EventHandler OnManualTrigger;
        public static void SetManualTriggerPulse()
        {
            // The pulse is cleared at the end of ProcessActivePrograms under this same lock. This
            // lock makes sure it is not cleared before the programs have seen it.
            lock (_ActivePgmList)
            {
                ManualTriggerPulse = true;
            }

            OnManualTrigger?.Invoke(null, EventArgs.Empty);
        }

        public static event EventHandler OnBeatTrigger;
        /// <summary>
        /// Written only through the private setter, by SetMasterBPM or by tap tempo.
        /// </summary>
        public static double MasterBPM
        {
            get
            {
                return _masterBPM;
            }
            private set
            {
                // The BPM is rounded to one decimal place. Values outside 60 to 240 are ignored,
                // and the old value is kept.
                double _newValue = Math.Round(value, 1);

                // Example: 128.46 is stored as 128.5, while 250 or 59.9 leave the old tempo in
                // place.
                if (_newValue >= MIN_VALID_BPM && _newValue <= MAX_VALID_BPM)
                {
                    if (_newValue != _masterBPM)
                    {
                        _masterBPM = _newValue;
                    }
                }
            }
        }
        /// <summary>
        /// Switching does not reset the tap counter or the stopwatch.
        /// </summary>
        public static void SetMasterBPMSource(MasterBeatSource mbs)
        {
            masterBpmSource = mbs;
        }
        /// <summary>
        /// Ignored while the source is Tap.
        /// </summary>
        public static void SetMasterBPM(double masterBPM)
        {
            if (masterBpmSource == MasterBeatSource.external)
            {
                MasterBPM = masterBPM;
            }
        }
        /// <summary>
        /// The setter keeps the remainder modulo 4, and C# keeps the sign of the dividend, so -1
        /// stays -1. The beat thread overwrites the value on its next count.
        /// </summary>
        public static int MasterTakt
        {
            get
            {
                return _masterTakt;
            }
            set
            {
                _masterTakt = value % 4;
            }
        }
        private static int MasterTakt_1_32_Counter // Counts from 0 to 1023
        {
            get
            {
                return _masterTakt_1_32_Counter;
            }
            set
            {
                // The counter wraps at 1024. MasterTakt is counter / 8 modulo 4, so it changes
                // every 8 counts and runs from 0 to 3.
                _masterTakt_1_32_Counter = value % 1024;
                // Example: counter 27 gives 27 / 8 = 3, so the bar position is 3.
                MasterTakt = _masterTakt_1_32_Counter / 8;
            }
        }
        /// <summary>
        /// Restarts the bar. The beat thread's next count is 1, so the next quarter pulse comes 8
        /// counts later and the next Pulse_1 32 counts later.
        /// </summary>
        public static void SyncMasterBPM()
        {
            // Setting the counter to 1024 wraps it to 0 and sets MasterTakt to 0. Cancelling the
            // wait makes the next count start right away.
            MasterTakt_1_32_Counter = 1024;
            BeatClockThreadInfoForm.CancelWait();
        }

        /// <summary>
        /// Runs forever on a background thread: count, set the pulse flags, raise OnBeatTrigger,
        /// then wait one count.
        /// </summary>
        private static void BeatClockThreadMethod(object status)
        {
            BeatClockThreadIsRunning = true;
            bool isFirstStartCycle = true;

            while (true)
            {
                // The counter steps in 1/32-beat units at eight per beat. Pulse_1 fires every 32
                // counts, which is four beats.
                MasterTakt_1_32_Counter++;

                // Each divisor is twice the last, so a count sets every flag whose divisor divides
                // it. Example: 48 is divisible by 1, 2, 4, 8 and 16, so the flags from Pulse_1_32
                // to Pulse_1_2 are set, but not Pulse_1, since 48 % 32 is 16. Flags only
                // accumulate until the tick clears them, so several counts between two ticks merge
                // into one set.
                lock (BeatPulsesLockObj)
                {
                    if (MasterTakt_1_32_Counter % (1) == 0)
                    {
                        BeatPulses |= EBeatPulses.Pulse_1_32;
                    }
                    if (MasterTakt_1_32_Counter % (2) == 0)
                    {
                        BeatPulses |= EBeatPulses.Pulse_1_16;
                    }
                    if (MasterTakt_1_32_Counter % (4) == 0)
                    {
                        BeatPulses |= EBeatPulses.Pulse_1_8;
                    }
                    if (MasterTakt_1_32_Counter % (8) == 0)
                    {
                        BeatPulses |= EBeatPulses.Pulse_1_4;
                    }
                    if (MasterTakt_1_32_Counter % (16) == 0)
                    {
                        BeatPulses |= EBeatPulses.Pulse_1_2;
                    }
                    if (MasterTakt_1_32_Counter % (32) == 0)
                    {
                        BeatPulses |= EBeatPulses.Pulse_1;
                    }
                    if (MasterTakt_1_32_Counter % (64) == 0)
                    {
                        BeatPulses |= EBeatPulses.Pulse_2;
                    }
                    if (MasterTakt_1_32_Counter % (128) == 0)
                    {
                        BeatPulses |= EBeatPulses.Pulse_4;
                    }
                    if (MasterTakt_1_32_Counter % (256) == 0)
                    {
                        BeatPulses |= EBeatPulses.Pulse_8;
                    }
                    if (MasterTakt_1_32_Counter % (512) == 0)
                    {
                        BeatPulses |= EBeatPulses.Pulse_16;
                    }
                    // The counter wraps at 1024, so this holds only at 0, right after a wrap.
                    if (MasterTakt_1_32_Counter % (1024) == 0)
                    {
                        BeatPulses |= EBeatPulses.Pulse_32;
                    }
                }

                // Raised on the beat thread for every count. The following wait starts only after
                // the handlers return.
                OnBeatTrigger?.Invoke(null, EventArgs.Empty);

                // Each wait lasts one eighth of a beat. At 120 BPM that is 60000 / 120 / 8 = 62.5
                // ms.
                BeatClockThreadInfoForm.ThreadWait(TimeSpan.FromMilliseconds(60.0 * 1000.0 / MasterBPM / 8.0), isFirstStartCycle);

                // Only the first wait gets true.
                isFirstStartCycle = false;
            }
        }
        /// <summary>
        /// Measures the time since the last reset of the tap sequence. All tap intervals are read
        /// from it.
        /// </summary>
        private static System.Diagnostics.Stopwatch tappingStopwatch = new Stopwatch();
        /// <summary>
        /// Taps since the last reset, used for the average and for the resync on every fourth tap.
        /// </summary>
        private static int TapCount = 0;
        /// <summary>
        /// Stopwatch reading at the previous tap.
        /// </summary>
        private static double LastTapTotalMilliseconds = 0;

        /// <summary>
        /// Updates the master tempo from a tap. Each tap gives an interval tempo, which must lie in
        /// range or the sequence restarts. It also gives an average tempo over all taps since the
        /// restart, which is blended into MasterBPM. Example in SingleBeat mode with weight 0:
        /// after a reset, taps at 500, 1000, 1500 and 2000 ms each give 120 BPM, and the fourth tap
        /// also resyncs the bar.
        /// </summary>
        public static void TapMasterBeat(TapMode Mode, int OldValueWeight = 0)
        {
            // A negative weight would make the divisor of the blend zero or negative, so it is
            // rejected.
            if (OldValueWeight < 0)
            {
                throw new Exception("OldValueWeight muss >= 0 sein!");
            }

            if (masterBpmSource != MasterBeatSource.Tap)
            {
                return;
            }

            // Counted before the average is taken, so the first tap after a reset divides the
            // elapsed time by 1.
            TapCount++;

            // The stopwatch is only started by Restart on a rejected tap. Until then it reads
            // zero, so the first taps produce out-of-range values and reset it.
            double currentTappingDiff = tappingStopwatch.Elapsed.TotalMilliseconds - LastTapTotalMilliseconds;

            LastTapTotalMilliseconds = tappingStopwatch.Elapsed.TotalMilliseconds;

            // A zero interval, as with a tap while the stopwatch is stopped, divides by zero in
            // double arithmetic and gives positive infinity. That fails the range check and resets
            // the sequence without a resync.
            double d_currentTap_BPM = 60.0 * 1000.0 / (currentTappingDiff * 1.0);
            // The average BPM uses the whole time since the restart divided by the number of taps.
            // Example: 4 taps over 2000 ms give 120 BPM.
            double d_currentAverageTap_BPM = 60.0 * 1000.0 / ((tappingStopwatch.Elapsed.TotalMilliseconds * 1.0) / TapCount);
            switch (Mode)
            {
                case TapMode.SingleBeat:
                    // Example: taps 400 ms apart give 150 BPM and pass. Taps 1.5 s apart give 40
                    // BPM, which restarts the sequence and, because the tap was too slow rather
                    // than too fast, also resyncs the bar.
                    if (d_currentTap_BPM < MIN_VALID_BPM || d_currentTap_BPM > MAX_VALID_BPM)
                    {
                        tappingStopwatch.Restart();
                        TapCount = 0;
                        LastTapTotalMilliseconds = 0.0;

                        if (d_currentTap_BPM < MIN_VALID_BPM)
                        {
                            //Zu langsam, wieder synchronisieren!
                            SyncMasterBPM();
                        }

                        return;
                    }
                    break;
                case TapMode.Takt:
                    // In bar mode each tap stands for four beats, so the tempo is multiplied by 4
                    // before the range check. Taps 2 s apart give 30 * 4 = 120 BPM.
                    if ((d_currentTap_BPM * 4.0) < MIN_VALID_BPM || (d_currentTap_BPM * 4.0) > MAX_VALID_BPM)
                    {
                        tappingStopwatch.Restart();
                        TapCount = 0;
                        LastTapTotalMilliseconds = 0.0;

                        if ((d_currentTap_BPM * 4.0) < MIN_VALID_BPM)
                        {
                            //Zu langsam, wieder synchronisieren!
                            SyncMasterBPM();
                        }

                        return;
                    }
                    // The average is scaled the same way, so taps 2 s apart average 120 BPM.
                    d_currentAverageTap_BPM *= 4.0;
                    break;

            }


            // Example with weight 3: a tempo of 120 and a tapped average of 128 give (3 * 120 +
            // 128) / 4 = 122, which the setter rounds to one decimal place.
            if (d_currentAverageTap_BPM >= MIN_VALID_BPM && d_currentAverageTap_BPM <= MAX_VALID_BPM)
            {
                // OldValueWeight smooths the tempo. With weight 3, the new BPM is (3 * old + tap)
                // / 4. Weight 0 takes the tap value alone.
                MasterBPM = ((MasterBPM * OldValueWeight) + d_currentAverageTap_BPM) / (OldValueWeight + 1);

                // In single-beat mode the clock is resynced every fourth tap, which is once per
                // bar of four beats.
                if (Mode == TapMode.Takt || (TapCount % 4) == 0)
                {
                    // Takt mode resyncs on every accepted tap, because each tap marks the start of
                    // a bar.
                    SyncMasterBPM();
                }
            }
            else
            {
                // An average out of range starts a new sequence without a resync.
                tappingStopwatch.Restart();
                TapCount = 0;
                LastTapTotalMilliseconds = 0.0;
            }
        }

        /// <summary>
        /// Works out, for one entry and one tick, which step is shown, the step and fade times in
        /// seconds and whether the step advances. Sound-to-light modes instead return which channel
        /// arrays apply and which channels are held. StepTime -1 marks modes driven by events
        /// rather than by time. The method writes back only through pgmActualStepNo, in preview
        /// mode, and through pgmLastStepCycle. pgmLastS2LStepCycle is only read here, and the tick
        /// records channel firings in it.
        /// </summary>
        private static void ProcessTrigger(EProcessTriggerMode mode, double tickduration, int _PGMPreviewSelectedStep, SoundToLight.cS2LChanels s2lChanels, double masterBPM_s, EBeatPulses beatPulses, Trigger pgmTrigger, double pgmStepTime, double pgmFadeTime, double[] pgmStepPresetStepTimes, double[] pgmStepPresetFadeTimes, double actualClockSpeedOverride, ref int pgmActualStepNo, ref uint pgmLastStepCycle, ref uint[] pgmLastS2LStepCycle, out bool stepTrigger, out int ActualStepNo, out double StepTime, out double FadeTime, out bool isS2LBool, out bool[] s2lTriggers, out bool isS2LValue, out byte[] s2lValues, out bool[] s2lStepHold)
        {
            ActualStepNo = 0;
            StepTime = 0.0;
            FadeTime = 0.0;
            stepTrigger = false;
            // A new array on every call, all false, so holds never carry over between calls.
            s2lStepHold = new bool[SoundToLight.CHANEL_COUNT];
            isS2LBool = false;
            isS2LValue = false;
            // These defaults are the live arrays of s2lChanels, not copies. Callers must treat
            // them as read-only.
            s2lTriggers = s2lChanels.PulseFast;
            s2lValues = s2lChanels.Fast;

            // LastStepCycle 0 means "not started yet". The first call stamps the current tick, so
            // time-based triggers measure from when the program was added rather than from tick
            // zero.
            if (pgmLastStepCycle == 0)
            {
                pgmLastStepCycle = ProgramEngineTick;
            }

            // In master mode, a trigger that is not a master trigger returns with the defaults:
            // step 0 and no trigger. The master therefore never advances.
            if (mode == EProcessTriggerMode.MasterTrigger)
            {
                if (!pgmTrigger.isMasterTrigger)
                {
                    return;
                }
            }

            // Each case sets only the outputs it uses, and the rest keep the defaults set at the
            // top.
            switch (pgmTrigger.Mode)
            {
                case Trigger.TriggerMode._TRIG_PGM_PREVIEW_PREV:
                    {
                        // Preview mode shows the step chosen by hand. The step is also written
                        // back to the program, so leaving preview continues from that step.
                        ActualStepNo = _PGMPreviewSelectedStep;
                        pgmActualStepNo = ActualStepNo;
                        StepTime = -1;
                        if (pgmFadeTime < 0.0)
                        {
                            FadeTime = 0;
                        }
                        else
                        {
                            if (pgmStepPresetFadeTimes != null)
                            {
                                if (ActualStepNo >= 0 && ActualStepNo < pgmStepPresetFadeTimes.Length)
                                {
                                    FadeTime = pgmStepPresetFadeTimes[ActualStepNo];
                                }
                                else
                                {
                                    FadeTime = 0;
                                }
                            }
                            else
                            {
                                FadeTime = 0;
                            }
                        }

                        stepTrigger = false;
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_1_SLOW_AU1S:
                    {
                        // Audio channel triggers step on the channel's slow or fast pulse and pass
                        // the fade time unscaled. Of the audio range triggers, only the high one
                        // applies the speed factor to the fade.
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseSlow[0];
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_2_SLOW_AU2S:
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseSlow[1];
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_3_SLOW_AU3S:
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseSlow[2];
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_4_SLOW_AU4S:
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseSlow[3];
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_5_SLOW_AU5S:
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseSlow[4];
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_6_SLOW_AU6S:
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseSlow[5];
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_7_SLOW_AU7S:
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseSlow[6];
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_8_SLOW_AU8S:
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseSlow[7];
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_1_FAST_AU1F:
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseFast[0];
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_2_FAST_AU2F:
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseFast[1];
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_3_FAST_AU3F:
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseFast[2];
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_4_FAST_AU4F:
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseFast[3];
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_5_FAST_AU5F:
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseFast[4];
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_6_FAST_AU6F:
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseFast[5];
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_7_FAST_AU7F:
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseFast[6];
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_8_FAST_AU8F:
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseFast[7];
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_AUTO_AUTO:
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        // Steps on the automatic pulse supplied by the sound-to-light channels.
                        stepTrigger = s2lChanels.PulseAuto;
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_LOW_AULO: //controlArea Low
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseLow;
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_MID_AUMI: //controlArea Mid
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime;
                        stepTrigger = s2lChanels.PulseMid;
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_AUDIO_HIGH_AUHI:    //controlArea High
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime * actualClockSpeedOverride;
                        stepTrigger = s2lChanels.PulseHigh;
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_CLOCK_CLK:
                    {
                        // Both times are multiplied by the speed factor, so with a factor of 2.0 a
                        // 0.5 s step takes 1 s. A StepTime of 0 fires on every tick.
                        ActualStepNo = pgmActualStepNo;
                        StepTime = pgmStepTime * actualClockSpeedOverride;
                        FadeTime = pgmFadeTime * actualClockSpeedOverride;
                        stepTrigger = false;

                        // The step fires when elapsed ticks times the tick length reaches the
                        // scaled step time. Example: with 25 ms ticks and StepTime 0.5 s, it fires
                        // after 20 ticks.
                        if ((ProgramEngineTick - pgmLastStepCycle) * tickduration >= StepTime)
                        {
                            stepTrigger = true;
                            pgmLastStepCycle = ProgramEngineTick;
                        }
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_MANUAL_MAN:
                    {
                        // Steps once per manual pulse, since the pulse is cleared at the end of
                        // the tick that saw it.
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = pgmFadeTime * actualClockSpeedOverride;
                        stepTrigger = ManualTriggerPulse;
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_PRESET_PSE:
                    {
                        // Example: a preset step time of 2.0 s with a speed factor of 0.5 gives
                        // 1.0 s, and with 25 ms ticks the step moves after 40 ticks.
                        ActualStepNo = pgmActualStepNo;
                        StepTime = 0;
                        if (pgmStepPresetStepTimes != null)
                        {
                            if (ActualStepNo >= 0 && ActualStepNo < pgmStepPresetStepTimes.Length)
                            {
                                StepTime = pgmStepPresetStepTimes[ActualStepNo] * actualClockSpeedOverride;
                            }
                        }
                        FadeTime = 0;
                        if (pgmStepPresetFadeTimes != null)
                        {
                            if (ActualStepNo >= 0 && ActualStepNo < pgmStepPresetFadeTimes.Length)
                            {
                                FadeTime = pgmStepPresetFadeTimes[ActualStepNo] * actualClockSpeedOverride;
                            }
                        }
                        stepTrigger = false;

                        // This compares elapsed ticks with StepTime divided by tickduration. A
                        // step with no preset time gives StepTime 0, so it fires on every tick.
                        if (ProgramEngineTick - pgmLastStepCycle >= StepTime / tickduration)
                        {
                            stepTrigger = true;
                            pgmLastStepCycle = ProgramEngineTick;
                        }
                    }
                    break;
                case Trigger.TriggerMode.TRIG_STEP_BEAT_BEAT:
                    {
                        // Beat steps come from the pulse flags gathered since the last tick, not
                        // from elapsed ticks.
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;

                        EBeatPulses _beatPulse;

                        // The step time is matched exactly after conversion to decimal, so only
                        // the listed powers of two pick a pulse. Any other value falls back to the
                        // quarter pulse.
                        switch (Convert.ToDecimal((double)pgmStepTime))
                        {
                            case 0.03125M:
                                _beatPulse = EBeatPulses.Pulse_1_32;
                                break;
                            case 0.0625M:
                                _beatPulse = EBeatPulses.Pulse_1_16;
                                break;
                            case 0.125M:
                                _beatPulse = EBeatPulses.Pulse_1_8;
                                break;
                            case 0.25M:
                                _beatPulse = EBeatPulses.Pulse_1_4;
                                break;
                            case 0.5M:
                                _beatPulse = EBeatPulses.Pulse_1_2;
                                break;
                            case 1.0M:
                                _beatPulse = EBeatPulses.Pulse_1;
                                break;
                            case 2.0M:
                                _beatPulse = EBeatPulses.Pulse_2;
                                break;
                            case 4.0M:
                                _beatPulse = EBeatPulses.Pulse_4;
                                break;
                            case 8.0M:
                                _beatPulse = EBeatPulses.Pulse_8;
                                break;
                            case 16.0M:
                                _beatPulse = EBeatPulses.Pulse_16;
                                break;
                            case 32.0M:
                                _beatPulse = EBeatPulses.Pulse_32;
                                break;
                            default:
                                _beatPulse = EBeatPulses.Pulse_1_4;
                                break;
                        }

                        // masterBPM_s is 60 divided by the master BPM. At 120 BPM, a pgmFadeTime
                        // of 0.5 gives 0.5 * 4 * 0.5 = 1.0 s of fade.
                        FadeTime =  (pgmFadeTime * 4) * masterBPM_s;
                        stepTrigger = false;

                        // HasFlag tests a single bit here. The step moves in any tick whose
                        // snapshot holds that pulse, once per pulse period as long as ticks run
                        // more often than the pulse.
                        if (beatPulses.HasFlag(_beatPulse))
                        {
                            stepTrigger = true;
                            pgmLastStepCycle = ProgramEngineTick;
                        }

                    }
                    break;
                case Trigger.TriggerMode.TRIG_S2L_PULSE_FAST_SLPF:
                    {
                        isS2LBool = true;
                        StepTime = pgmStepTime;
                        FadeTime = pgmFadeTime;
                        s2lTriggers = s2lChanels.PulseFast;
                        s2lStepHold.Initialize();

                        // Example: StepTime 0.2 s with 25 ms ticks holds each channel for 8 ticks
                        // after it fired.
                        for (int i = 0; i < SoundToLight.CHANEL_COUNT; i++)
                        {
                            // A channel is held while fewer ticks than StepTime / tickduration
                            // have passed since that channel last fired. This keeps its step
                            // output on for at least StepTime after a pulse.
                            if (ProgramEngineTick - pgmLastS2LStepCycle[i] < StepTime / tickduration)
                            {
                                s2lStepHold[i] = true;
                            }
                        }
                    }
                    break;
                case Trigger.TriggerMode.TRIG_S2L_PULSE_SLOW_SLPS:
                    {
                        isS2LBool = true;
                        StepTime = pgmStepTime;
                        FadeTime = pgmFadeTime;
                        s2lTriggers = s2lChanels.PulseSlow;
                        s2lStepHold.Initialize();

                        for (int i = 0; i < SoundToLight.CHANEL_COUNT; i++)
                        {
                            // Same hold rule as the fast pulse, applied to the slow pulses.
                            if (ProgramEngineTick - pgmLastS2LStepCycle[i] < StepTime / tickduration)
                            {
                                s2lStepHold[i] = true;
                            }
                        }

                    }
                    break;
                case Trigger.TriggerMode.TRIG_S2L_SWITCH_FAST_SLSF:
                    {
                        // Switch modes pass the channel states through as they are, with no hold.
                        isS2LBool = true;
                        StepTime = pgmStepTime;
                        FadeTime = pgmFadeTime;
                        s2lTriggers = s2lChanels.SwitchFast;
                        s2lStepHold.Initialize();
                    }
                    break;
                case Trigger.TriggerMode.TRIG_S2L_SWITCH_SLOW_SLSS:
                    {
                        isS2LBool = true;
                        StepTime = pgmStepTime;
                        FadeTime = pgmFadeTime;
                        s2lTriggers = s2lChanels.SwitchSlow;
                        s2lStepHold.Initialize();
                    }
                    break;
                case Trigger.TriggerMode.TRIG_S2L_VALUE_FAST_SLVF:
                    {
                        // Value modes hand back the channel levels, and StepTime and the step
                        // number stay at 0.
                        isS2LValue = true;
                        FadeTime = pgmFadeTime * actualClockSpeedOverride;
                        s2lValues = s2lChanels.Fast;
                    }
                    break;
                case Trigger.TriggerMode.TRIG_S2L_VALUE_SLOW_SLVS:
                    {
                        isS2LValue = true;
                        FadeTime = pgmFadeTime * actualClockSpeedOverride;
                        s2lValues = s2lChanels.Slow;
                    }
                    break;
                // An unknown mode keeps the current step, logs an error and shows a modal message
                // box. The call returns only after the box is closed.
                default:
                    {
                        ActualStepNo = pgmActualStepNo;
                        StepTime = -1;
                        FadeTime = 0;
                        stepTrigger = false;
                        evreVo.DebugLog.WriteLogEntry("Unbekannter Trigger!",
                            evreVo.LogLevel.Error);
                        MessageBox.Show("Fehler in ProgramEngine.ProccessActivePrograms():\nUnbekannter Trigger!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
            }
        }

        /// <summary>
        /// One engine tick. It snapshots and clears the beat pulses, then walks every head entry
        /// under the list lock. For each entry it builds or refreshes the sub entries, runs each
        /// sub entry's trigger, writes its step values or sound-to-light values into the layers and
        /// advances its step, and for a master program it advances the master step. Finally it
        /// clears the manual pulse, flushes all layers in parallel and reports the elapsed time.
        /// threadPeriod must be the real interval between calls, since every step time is turned
        /// into ticks with it.
        /// </summary>
        public static void ProcessActivePrograms(SoundToLight.cS2LChanels s2lChanels, TimeSpan threadPeriod, out int runtime_us)
        {
            Stopwatch st = new Stopwatch();
            st.Reset();
            st.Start();

            // Tick length in seconds, so a 25 ms period gives 0.025.
            var tickduration = threadPeriod.TotalSeconds;
            ProgramEngineTick++;
            // masterBPM_s is the length of one beat relative to 60 BPM. At 120 BPM it is 0.5.
            double masterBPM_s = (double)MIN_VALID_BPM / MasterBPM;

            EBeatPulses _BeatPulses;

            lock (BeatPulsesLockObj)
            {
                _BeatPulses = BeatPulses;
                // The beat pulses are read and reset under the lock, so each pulse is handled in
                // exactly one tick, even if the beat thread sets it again during processing.
                BeatPulses = 0;
            }

            lock (_ActivePgmList)
            {
                // Count is read on every pass because entries are removed inside the loop.
                for (int i = 0; i < _ActivePgmList.Count; i++)
                {
                    var currentActivePGM = _ActivePgmList[i];

                    // Stays 1.0 unless a master step assigns the head's level below.
                    double masterDimmingLevel = 1.0;
                    bool isMasterProgram;
                    bool MasterStepTrigger = false;
                    int MasterActualStepNo = 0;
                    // Stays 0 for plain programs, whose MasterStepTrigger also stays false.
                    int MasterMaxStepNo = 0;

                    MasterPrograms.cMasterPrograms.cMasterProgram MasterPGM = null;

                    lock (_mad)
                    {
                        // A program deleted from the model after it was started takes the removal
                        // branch below.
                        if (_mad.IsExistingProgram(currentActivePGM.Category, currentActivePGM.Group, currentActivePGM.PgmNo, out isMasterProgram))
                        {
                            if (isMasterProgram)
                            {
                                //Master Programm

                                double speedOverride = 1.0;
                                // The master trigger gets only the global speed factor. The
                                // category and group factors apply to group programs alone.
                                if (!currentActivePGM.IgnoreSpeedOverride)
                                {
                                    speedOverride = GetClockSpeedOverrideNorm();
                                }

                                if (speedOverride < 0.1)
                                {
                                    speedOverride = 0.1;
                                }

                                if (speedOverride > 10.0)
                                {
                                    speedOverride = 10.0;
                                }

                                // The step time arrays are read using PgmNo before the range check
                                // below, so a master program number outside the list throws here.
                                ProcessTrigger(EProcessTriggerMode.MasterTrigger, tickduration, manualSelectedPreviewHeadStep, s2lChanels, masterBPM_s, _BeatPulses, currentActivePGM.Trigger, currentActivePGM.StepTime, currentActivePGM.FadeTime,
                                    _mad.MasterPrograms.MasterProgramsList[currentActivePGM.PgmNo].Steps.Select(x => x.PresetStepTime).ToArray(),
                                    _mad.MasterPrograms.MasterProgramsList[currentActivePGM.PgmNo].Steps.Select(x => x.PresetFadeTime).ToArray(),
                                    speedOverride, ref currentActivePGM.ActualStepNo, ref currentActivePGM.LastStepCycle, ref currentActivePGM.LastS2LStepCycle,
                                    out MasterStepTrigger,
                                    out MasterActualStepNo,
                                    out double MasterStepTime,
                                    out double MasterFadeTime, out bool isS2LBool, out bool[] s2lTriggers, out bool isS2LValue, out byte[] s2lValues, out bool[] s2lStepHold);

                                // An out-of-range master program number leaves MasterPGM null and
                                // the sub list unchanged.
                                if (currentActivePGM.PgmNo >= 0 && currentActivePGM.PgmNo < _mad.MasterPrograms.MasterProgramsList.Count)
                                {
                                    // MasterPGM is also used after the sub loop to move the master
                                    // step.
                                    MasterPGM = _mad.MasterPrograms.MasterProgramsList[currentActivePGM.PgmNo];

                                    MasterMaxStepNo = MasterPGM.Steps.Count;
                                    if (MasterActualStepNo >= 0 && MasterActualStepNo < MasterMaxStepNo)
                                    {
                                        var MasterStep = MasterPGM.Steps[MasterActualStepNo];
                                        for (int program = 0; program < MasterStep.GroupPrograms.Count; program++)
                                        {
                                            var MasterPGMData = MasterStep.GroupPrograms[program];
                                            cActiveSubPGM ActiveSubPGMData;
                                            // A step with more group programs than sub entries
                                            // gets new sub entries at the end. They start at step
                                            // 0 with LastStepCycle 0.
                                            if (program >= currentActivePGM.SubPgmList.Count)
                                            {
                                                ActiveSubPGMData = new cActiveSubPGM();
                                                currentActivePGM.SubPgmList.Add(ActiveSubPGMData);
                                            }
                                            else
                                            {
                                                // A finished sub program stays null, so it does not
                                                // restart before the master step changes.
                                                if (currentActivePGM.SubPgmList[program] == null)
                                                {
                                                    continue;
                                                }
                                                ActiveSubPGMData = currentActivePGM.SubPgmList[program];
                                            }

                                            // The settings are refreshed from the master step on
                                            // every tick, so edits to the master program take
                                            // effect at once. The sub entry's running step,
                                            // LoopCount and LastStepCycle are kept.
                                            ActiveSubPGMData.Category = MasterPGMData.CategoryNo;
                                            ActiveSubPGMData.Group = MasterPGMData.GroupNo;
                                            ActiveSubPGMData.PgmNo = MasterPGMData.PgmNo;
                                            ActiveSubPGMData.DimmingLevel = MasterPGMData.DimmingLevel;
                                            ActiveSubPGMData.FadeTime = MasterPGMData.FadeTime;
                                            ActiveSubPGMData.StepTime = MasterPGMData.StepTime;
                                            ActiveSubPGMData.IgnoreMasterDimmer = currentActivePGM.IgnoreMasterDimmer;
                                            ActiveSubPGMData.IgnoreSpeedOverride = currentActivePGM.IgnoreSpeedOverride;
                                            ActiveSubPGMData.Layer = currentActivePGM.Layer;
                                            ActiveSubPGMData.Repetitions = MasterPGMData.Repetitions;
                                            // A new Trigger is made on every tick from the stored
                                            // trigger number.
                                            ActiveSubPGMData.Trigger = new Trigger((Trigger.TriggerMode)MasterPGMData.TriggerNo);
                                            // A struct copy of the head's source.
                                            ActiveSubPGMData.SourceInfo = currentActivePGM.SourceInfo;

                                            // masterDimmingLevel only takes the head's
                                            // DimmingLevel if the master step has at least one
                                            // group program. Otherwise it stays at 1.0.
                                            masterDimmingLevel = currentActivePGM.DimmingLevel;
                                        }
                                        // Sub entries beyond the current step's GroupPrograms are
                                        // trimmed from the end. If the step has fewer group
                                        // programs than the previous one, the extra entries would
                                        // otherwise keep running.
                                        while (currentActivePGM.SubPgmList.Count > MasterStep.GroupPrograms.Count)
                                        {
                                            currentActivePGM.SubPgmList.RemoveAt(currentActivePGM.SubPgmList.Count - 1);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                //Nicht Master Programm

                                cActiveSubPGM ActiveSubPGMData;
                                // The first tick after a plain program is added creates its one
                                // sub entry. It starts from the head's position, which AddProgram
                                // may have carried over from a replaced entry.
                                if (currentActivePGM.SubPgmList.Count == 0)
                                {
                                    ActiveSubPGMData = new cActiveSubPGM();
                                    currentActivePGM.SubPgmList.Add(ActiveSubPGMData);
                                    ActiveSubPGMData.ActualStepNo = currentActivePGM.ActualStepNo;
                                    ActiveSubPGMData.LoopCount = currentActivePGM.LoopCount;
                                    ActiveSubPGMData.LastStepCycle = currentActivePGM.LastStepCycle;
                                    currentActivePGM.LastS2LStepCycle.CopyTo(ActiveSubPGMData.LastS2LStepCycle, 0);
                                    currentActivePGM.LastS2LPulseTriggers.CopyTo(ActiveSubPGMData.LastS2LPulseTriggers, 0);
                                }
                                else
                                {
                                    ActiveSubPGMData = currentActivePGM.SubPgmList[0];
                                }

                                // Settings are copied from the head on every tick, so a head that
                                // AddProgram replaced with new settings takes effect on the next
                                // tick. The property setters drop out-of-range values here too.
                                ActiveSubPGMData.Category = currentActivePGM.Category;
                                ActiveSubPGMData.Group = currentActivePGM.Group;
                                ActiveSubPGMData.PgmNo = currentActivePGM.PgmNo;
                                ActiveSubPGMData.DimmingLevel = currentActivePGM.DimmingLevel;
                                ActiveSubPGMData.FadeTime = currentActivePGM.FadeTime;
                                ActiveSubPGMData.StepTime = currentActivePGM.StepTime;
                                ActiveSubPGMData.IgnoreMasterDimmer = currentActivePGM.IgnoreMasterDimmer;
                                ActiveSubPGMData.IgnoreSpeedOverride = currentActivePGM.IgnoreSpeedOverride;
                                ActiveSubPGMData.Layer = currentActivePGM.Layer;
                                ActiveSubPGMData.Repetitions = currentActivePGM.Repetitions;
                                // The sub entry shares the head's Trigger object.
                                ActiveSubPGMData.Trigger = currentActivePGM.Trigger;
                                ActiveSubPGMData.SourceInfo = currentActivePGM.SourceInfo;
                                // Plain programs have no master level.
                                masterDimmingLevel = 1.0;
                            }
                        }
                        else
                        {
                            // A program that is no longer defined in _mad is dropped without
                            // ClearProgram, so any values it has already put on its layer are not
                            // reset here. The continue skips the sub loop for index i, which now
                            // points to the next program, so that program is processed on the next
                            // tick.
                            ProgramChangeQueue.Enqueue(ProgramChangeMode.PGM_REMOVED, new ProgramChangeEventArgs(beforeChangeProgram: _ActivePgmList[i]));
                            _ActivePgmList.RemoveAt(i);

                            continue;
                        }
                    }

                    // The loop re-reads _ActivePgmList[i] on every pass because a sub program that
                    // reaches its repetition count can remove the head at i and move i back by
                    // one. The guards on i and Count stop the loop once that has happened.
                    for (int s = 0; i >= 0 && _ActivePgmList.Count > i && s < _ActivePgmList[i].SubPgmList.Count; s++)
                    {
                        // Skips sub programs that finished their repetitions inside a master
                        // program.
                        if (_ActivePgmList[i].SubPgmList[s] != null)
                        {
                            cActiveSubPGM _ActivePGM = _ActivePgmList[i].SubPgmList[s];
                            int categoryNo = _ActivePGM.Category;
                            int groupNo = _ActivePGM.Group;
                            int PgmNo = _ActivePGM.PgmNo;

                            lock (_mad)
                            {
                                // A missing program is skipped for this tick but not removed. A
                                // master program named as a sub program is skipped as well, so
                                // master programs do not nest.
                                if (!_mad.IsExistingProgram(categoryNo, groupNo, PgmNo, out bool isSubMasterProgram))
                                {
                                    continue;
                                }
                                else if (isSubMasterProgram)
                                {
                                    continue;
                                }

                                // These indexes are not range-checked here. This point is reached
                                // only after IsExistingProgram returned true for them.
                                var currentCategory = _mad.Category[categoryNo];
                                var currentGroup = currentCategory.Group[groupNo];
                                var currentPGM = currentGroup.ProgramList.PGM[PgmNo];
                                var layer = _ActivePGM.Layer;
                                var trigger = _ActivePGM.Trigger;

                                double TempDimmingLevel;
                                // Example: master step level 0.5 and program level 0.8 give 0.4,
                                // whatever the master, category and group dimmers are set to.
                                if (_ActivePGM.IgnoreMasterDimmer)
                                {
                                    TempDimmingLevel = masterDimmingLevel;
                                    TempDimmingLevel *= _ActivePGM.DimmingLevel;
                                }
                                else
                                {
                                    TempDimmingLevel = GetMasterDimmerNorm();
                                    // Dimming multiplies the master, category, group, master step
                                    // and program levels. For example, 0.8 * 1 * 0.5 * 1 * 1 =
                                    // 0.4. Ignoring the master dimmer skips all three global
                                    // levels.
                                    TempDimmingLevel *= currentCategory.GetDimmerLevelNorm();
                                    TempDimmingLevel *= currentCategory.Group[groupNo].GetDimmerLevelNorm();
                                    TempDimmingLevel *= masterDimmingLevel;
                                    TempDimmingLevel *= _ActivePGM.DimmingLevel;
                                }

                                // Example: a global factor of 2.0, category 1.0 and group 0.5 give
                                // 1.0. A global 4.0 with category 3.0 gives 12, which is clamped
                                // to 10.
                                double TempClockSpeedOverride = 1.0;

                                if (!_ActivePGM.IgnoreSpeedOverride)
                                {
                                    TempClockSpeedOverride = GetClockSpeedOverrideNorm();
                                    TempClockSpeedOverride *= _mad.Category[categoryNo].GetSpeedOverrideNorm();
                                    TempClockSpeedOverride *= _mad.Category[categoryNo].Group[groupNo].GetSpeedOverrideNorm();
                                }

                                // The combined speed factor is clamped to 0.1 to 10 after the
                                // three overrides are multiplied together.
                                if (TempClockSpeedOverride < 0.1)
                                {
                                    TempClockSpeedOverride = 0.1;
                                }

                                if (TempClockSpeedOverride > 10.0)
                                {
                                    TempClockSpeedOverride = 10.0;
                                }

                                // The preset step and fade times are read from the program's steps
                                // on every call, so edits take effect on the next tick.
                                ProcessTrigger(EProcessTriggerMode.GroupProgramTrigger, tickduration, manualSelectedPreviewSubStep, s2lChanels, masterBPM_s, _BeatPulses, _ActivePGM.Trigger, _ActivePGM.StepTime, _ActivePGM.FadeTime,
                                    currentPGM.Step.Select(x => x.PresetStepTime).ToArray(),
                                    currentPGM.Step.Select(x => x.PresetFadeTime).ToArray(),
                                    TempClockSpeedOverride, ref _ActivePGM.ActualStepNo, ref _ActivePGM.LastStepCycle, ref _ActivePGM.LastS2LStepCycle,
                                    out bool stepTrigger, out int ActualStepNo,
                                    out double StepTime,
                                    out double FadeTime, out bool isS2LBool, out bool[] s2lTriggers, out bool isS2LValue, out byte[] s2lValues, out bool[] s2lStepHold);

                                // The step number is clamped to the last step before any step is
                                // indexed. A program with no steps still fails at Step[-1].
                                if (ActualStepNo >= currentPGM.Step.Count)
                                {
                                    ActualStepNo = currentPGM.Step.Count - 1;
                                }

                                if (isS2LBool)
                                {
                                    // The number of steps limits how many channels can drive a
                                    // step.
                                    int MaxStep = currentPGM.Step.Count;

                                    // Sound-to-light modes always write step 0 as the base. Then
                                    // channel n drives step n+1, so a program uses at most Count -
                                    // 1 channels.
                                    ActualStepNo = 0;

                                    // The device count is taken from step 0 and used for every
                                    // step the channels drive.
                                    int MaxDevices = currentPGM.Step[0].Device.Count;
                                    // The function count is taken from device 0 and used for every
                                    // device, so all devices in a step need at least that many
                                    // functions.
                                    int MaxFunctions = currentPGM.Step[0].Device[0].Function.Count;
                                    //Zero Step
                                    for (int device = 0; device < MaxDevices; device++)
                                    {
                                        for (int function = 0; function < MaxFunctions; function++)
                                        {
                                            // Devices with no configured slave, or with a null
                                            // slave, are skipped.
                                            if (currentGroup.Slave.Count > device)
                                            {
                                                var Slave = currentGroup.Slave[device];

                                                if (Slave != null)
                                                {
                                                    int StartAdress = Slave.StartAdress;
                                                    int DMXLine = Slave.DMXLine;

                                                    // Disabled functions and dummy channels are not
                                                    // written.
                                                    if (currentPGM.Step[0].Device[device].Function[function].isActivated && currentGroup.Slave[device].GetFunctionType(function) != DMX_Slave.cDMXSlave.enumDMXSlaveFunction.Dummy)
                                                    {
                                                        var _Value = currentPGM.Step[0].Device[device].Function[function].Value;

                                                        double tempFadeTime = FadeTime;

                                                        // A function that may not crossfade jumps straight
                                                        // to its value.
                                                        if (currentPGM.Step[0].Device[device].Function[function].CanXFade == false)
                                                        {
                                                            tempFadeTime = 0.0;
                                                        }

                                                        // Only Dimmer functions are scaled by the combined
                                                        // dimming level. Every other function gets 1.0, so
                                                        // colours and positions are not dimmed.
                                                        if (currentGroup.Slave[device].GetFunctionType(function) == DMX_Slave.cDMXSlave.enumDMXSlaveFunction.Dimmer)
                                                        {
                                                            _dmxLayer[DMXLine].PrepareLayerValue(layer, StartAdress + function, _Value, tempFadeTime, TempDimmingLevel);
                                                        }
                                                        else
                                                        {
                                                            _dmxLayer[DMXLine].PrepareLayerValue(layer, StartAdress + function, _Value, tempFadeTime, 1.0);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    //Static condition positive evaluated
                                    for (int AUChanel = 0; AUChanel < s2lTriggers.Length; AUChanel++)
                                    {
                                        // Example: a program with four steps lets channels 0, 1
                                        // and 2 drive steps 1, 2 and 3. Channel 3 would need step
                                        // 4, so it ends the loop.
                                        ActualStepNo = AUChanel + 1;

                                        if (ActualStepNo >= MaxStep)
                                        {
                                            break;
                                        }

                                        for (int device = 0; device < MaxDevices; device++)
                                        {
                                            for (int function = 0; function < MaxFunctions; function++)
                                            {
                                                if (currentGroup.Slave.Count > device)
                                                {
                                                    var Slave = currentGroup.Slave[device];

                                                    if (Slave != null)
                                                    {
                                                        int StartAdress = Slave.StartAdress;
                                                        int DMXLine = Slave.DMXLine;

                                                        // A channel that fires, or is still held, writes its
                                                        // step's values over the step-0 values on the same
                                                        // layer in this tick.
                                                        if ((s2lStepHold[AUChanel] || s2lTriggers[AUChanel]) && currentPGM.Step[ActualStepNo].Device[device].Function[function].isActivated)
                                                        {
                                                            //S2L chanel value pulse

                                                            if (currentGroup.Slave[device].GetFunctionType(function) != DMX_Slave.cDMXSlave.enumDMXSlaveFunction.Dummy)
                                                            {
                                                                var _Value = currentPGM.Step[ActualStepNo].Device[device].Function[function].Value;

                                                                double tempFadeTime = FadeTime;

                                                                if (currentPGM.Step[ActualStepNo].Device[device].Function[function].CanXFade == false)
                                                                {
                                                                    tempFadeTime = 0.0;
                                                                }

                                                                if (currentGroup.Slave[device].GetFunctionType(function) == DMX_Slave.cDMXSlave.enumDMXSlaveFunction.Dimmer)
                                                                {
                                                                    _dmxLayer[DMXLine].PrepareLayerValue(layer, StartAdress + function, _Value, tempFadeTime, TempDimmingLevel);
                                                                }
                                                                else
                                                                {
                                                                    _dmxLayer[DMXLine].PrepareLayerValue(layer, StartAdress + function, _Value, tempFadeTime, 1.0);
                                                                }
                                                            }

                                                            if (!s2lStepHold[AUChanel])
                                                            {
                                                                // The firing tick is recorded only on a real
                                                                // trigger, not while a hold is running. Otherwise a
                                                                // hold would keep renewing itself.
                                                                _ActivePGM.LastS2LStepCycle[AUChanel] = ProgramEngineTick;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (isS2LValue)
                                {
                                    // Value mode writes step 0 as the base, then scales each
                                    // channel's step by that channel's level.
                                    int MaxStep = currentPGM.Step.Count;

                                    ActualStepNo = 0;

                                    int MaxDevices = currentPGM.Step[ActualStepNo].Device.Count;
                                    int MaxFunctions = currentPGM.Step[ActualStepNo].Device[0].Function.Count;

                                    //Zero Step
                                    for (int device = 0; device < MaxDevices; device++)
                                    {
                                        for (int function = 0; function < MaxFunctions; function++)
                                        {
                                            if (currentGroup.Slave.Count > device)
                                            {
                                                var Slave = currentGroup.Slave[device];

                                                if (Slave != null)
                                                {
                                                    int StartAdress = Slave.StartAdress;
                                                    int DMXLine = Slave.DMXLine;

                                                    if (currentPGM.Step[0].Device[device].Function[function].isActivated && currentGroup.Slave[device].GetFunctionType(function) != DMX_Slave.cDMXSlave.enumDMXSlaveFunction.Dummy)
                                                    {
                                                        var _Value = currentPGM.Step[0].Device[device].Function[function].Value;

                                                        double tempFadeTime = FadeTime;

                                                        if (currentPGM.Step[0].Device[device].Function[function].CanXFade == false)
                                                        {
                                                            tempFadeTime = 0.0;
                                                        }

                                                        if (currentGroup.Slave[device].GetFunctionType(function) == DMX_Slave.cDMXSlave.enumDMXSlaveFunction.Dimmer)
                                                        {
                                                            _dmxLayer[DMXLine].PrepareLayerValue(layer, StartAdress + function, _Value, tempFadeTime, TempDimmingLevel);
                                                        }
                                                        else
                                                        {
                                                            _dmxLayer[DMXLine].PrepareLayerValue(layer, StartAdress + function, _Value, tempFadeTime, 1.0);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    //Static condition positive evaluated
                                    for (int AUChanel = 0; AUChanel < s2lValues.Length; AUChanel++)
                                    {
                                        // Same mapping as above: channel n drives step n + 1 until
                                        // the steps run out.
                                        ActualStepNo = AUChanel + 1;

                                        if (ActualStepNo >= MaxStep)
                                        {
                                            break;
                                        }

                                        for (int device = 0; device < MaxDevices; device++)
                                        {
                                            for (int function = 0; function < MaxFunctions; function++)
                                            {
                                                if (currentGroup.Slave.Count > device)
                                                {
                                                    var Slave = currentGroup.Slave[device];

                                                    if (Slave != null)
                                                    {
                                                        int StartAdress = Slave.StartAdress;
                                                        int DMXLine = Slave.DMXLine;

                                                        // Dummy or disabled functions keep their step-0
                                                        // value.
                                                        if (currentPGM.Step[ActualStepNo].Device[device].Function[function].isActivated && currentGroup.Slave[device].GetFunctionType(function) != DMX_Slave.cDMXSlave.enumDMXSlaveFunction.Dummy)
                                                        {
                                                            //S2L chanel value pulse

                                                            byte _newValue = s2lValues[AUChanel];

                                                            // A channel value of 0 writes nothing, so the base
                                                            // step-0 value stays. Other values scale the step
                                                            // value: a channel value of 128 with a step value of
                                                            // 200 gives 100.
                                                            if (_newValue > 0)
                                                            {
                                                                double tempFadeTime = FadeTime;

                                                                if (currentPGM.Step[ActualStepNo].Device[device].Function[function].CanXFade == false)
                                                                {
                                                                    tempFadeTime = 0.0;
                                                                }

                                                                var _Value = (int)(_newValue / 255.0 * currentPGM.Step[ActualStepNo].Device[device].Function[function].Value);

                                                                if (currentGroup.Slave[device].GetFunctionType(function) == DMX_Slave.cDMXSlave.enumDMXSlaveFunction.Dimmer)
                                                                {
                                                                    _dmxLayer[DMXLine].PrepareLayerValue(layer, StartAdress + function, _Value, tempFadeTime, TempDimmingLevel);
                                                                }
                                                                else
                                                                {
                                                                    _dmxLayer[DMXLine].PrepareLayerValue(layer, StartAdress + function, _Value, tempFadeTime, 1.0);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Normal mode writes the sub entry's current step and then, on
                                    // a trigger, moves to the next step.
                                    int maxSteps = currentPGM.Step.Count;

                                    //Normal Step Mode
                                    for (int device = 0, deviceCount = currentPGM.Step[ActualStepNo].Device.Count; device < deviceCount; device++)
                                    {
                                        // Devices are taken from the current step. A device beyond
                                        // the group's slave list has no address and is skipped.
                                        GroupPrograms.cGroupPrograms.cProgram.cStep.cDevice Device = currentPGM.Step[ActualStepNo].Device[device];

                                        if (currentGroup.Slave.Count <= device)
                                        {
                                            continue;
                                        }

                                        var slave = currentGroup.Slave[device];

                                        if (slave == null)
                                        {
                                            continue;
                                        }

                                        int StartAdress = slave.StartAdress;
                                        int DMXLine = slave.DMXLine;

                                        for (int function = 0, functionCount = Device.Function.Count; function < functionCount; function++)
                                        {
                                            // Disabled functions leave whatever the layer already
                                            // holds.
                                            GroupPrograms.cGroupPrograms.cDefinedByteValue fn = Device.Function[function];
                                            if (!fn.isActivated)
                                            {
                                                continue;
                                            }

                                            // The function's type is looked up by its index in the
                                            // slave definition.
                                            DMX_Slave.cDMXSlave.enumDMXSlaveFunction SlaveFunction = slave.GetFunctionType(function);

                                            if (SlaveFunction == DMX_Slave.cDMXSlave.enumDMXSlaveFunction.Dummy)
                                            {
                                                continue;
                                            }

                                            double PreparedFadeTime = FadeTime;

                                            if (!fn.CanXFade)
                                            {
                                                PreparedFadeTime = 0.0;
                                            }

                                            // Held as an int so the inversions below can work on
                                            // it.
                                            int _SlaveReturnValue = fn.Value;

                                            //InvertPan/Tilt
                                            if (slave.ReversePan)
                                            {
                                                if (SlaveFunction == DMX_Slave.cDMXSlave.enumDMXSlaveFunction.Pan8Bit || SlaveFunction == DMX_Slave.cDMXSlave.enumDMXSlaveFunction.PanFine8Bit)
                                                {
                                                    // Inversion mirrors the coarse or fine channel
                                                    // within 0 to 255, so a value of 40 becomes 215.
                                                    _SlaveReturnValue = (byte)(255 - _SlaveReturnValue);
                                                }
                                            }

                                            // InvertTilt
                                            if (slave.ReverseTilt)
                                            {
                                                if (SlaveFunction == DMX_Slave.cDMXSlave.enumDMXSlaveFunction.Tilt8Bit || SlaveFunction == DMX_Slave.cDMXSlave.enumDMXSlaveFunction.TiltFine8Bit)
                                                {
                                                    // Example: a tilt value of 0 becomes 255.
                                                    _SlaveReturnValue = (byte)(255 - _SlaveReturnValue);
                                                }
                                            }

                                            if (SlaveFunction == DMX_Slave.cDMXSlave.enumDMXSlaveFunction.Dimmer)
                                            {
                                                _dmxLayer[DMXLine].PrepareLayerValue(layer, StartAdress + function, _SlaveReturnValue, PreparedFadeTime, TempDimmingLevel);
                                            }
                                            else
                                            {
                                                _dmxLayer[DMXLine].PrepareLayerValue(layer, StartAdress + function, _SlaveReturnValue, PreparedFadeTime, 1.0);
                                            }
                                        }

                                        // Each movement index tells where one pan and tilt set
                                        // lies among the slave's channels.
                                        var _SlaveMovementIndexes = slave.GetMovementIndices();

                                        // Each movement index uses four virtual functions: effect
                                        // number, a value mapped to -1..1, and two further
                                        // parameters. A device with too few of them gets no
                                        // effect.
                                        if (Device.VirtualFunction.Count >= 4 * _SlaveMovementIndexes.Count)
                                        {
                                            // The list belongs to the sub entry, so the effect
                                            // state lasts across ticks.
                                            var tempEffectDataList = _ActivePGM.DeviceEffectDataList;

                                            // The effect list holds one entry per device and
                                            // movement index, at device * movements + effectIndex.
                                            // It only grows, so effect state survives from tick to
                                            // tick.
                                            while ((deviceCount * _SlaveMovementIndexes.Count) > tempEffectDataList.Count)
                                            {
                                                // Example: 3 devices with 2 movement indices need 6
                                                // items. The list grows on the first tick and is
                                                // reused afterwards.
                                                tempEffectDataList.Add(new EffectData.ProgramEffectData());
                                            }

                                            // An effect is applied only if any of its four virtual
                                            // functions is activated.
                                            for (int effectIndex = 0; effectIndex < _SlaveMovementIndexes.Count; effectIndex++)
                                            {
                                                //alle 0-3.
                                                if (Device.VirtualFunction[(effectIndex * 4) + 0].isActivated ||
                                                    Device.VirtualFunction[(effectIndex * 4) + 1].isActivated ||
                                                    Device.VirtualFunction[(effectIndex * 4) + 2].isActivated ||
                                                    Device.VirtualFunction[(effectIndex * 4) + 3].isActivated)
                                                {
                                                    // A new wrapper on every tick, but the EffectData it
                                                    // carries is the stored item, so effect progress
                                                    // continues.
                                                    Layers.Layer.LayerProgramEffectData tempLayerEffectData = new Layers.Layer.LayerProgramEffectData();

                                                    // Example: with 2 movement indices, device 1 and
                                                    // effect 1 use item 1 * 2 + 1 = 3.
                                                    tempLayerEffectData.EffectData = tempEffectDataList[((device * _SlaveMovementIndexes.Count) + effectIndex)];

                                                    var _EffectStart = Device.VirtualFunction[(effectIndex * 4) + 0].Value;

                                                    // An effect number outside the list falls back to
                                                    // effect 0.
                                                    var EffectValue = EffectData.EffectList.Effects[0];

                                                    if (_EffectStart >= 0 && _EffectStart < EffectData.EffectList.Effects.Count)
                                                    {
                                                        EffectValue = EffectData.EffectList.Effects[_EffectStart];
                                                    }

                                                    // The second parameter maps 0..254 to -1..1, with
                                                    // 127 as the centre. A value of 255 gives slightly
                                                    // more than 1.
                                                    tempLayerEffectData.EffectData.SetParameters(EffectValue, slave.PanTiltRatio,
                                                        (Device.VirtualFunction[(effectIndex * 4) + 1].Value - 127.0) / 127.0,
                                                        Device.VirtualFunction[(effectIndex * 4) + 2].Value,
                                                        Device.VirtualFunction[(effectIndex * 4) + 3].Value,
                                                        slave.ReversePan,
                                                        slave.ReverseTilt);

                                                    // Only valid channels get an address. The other
                                                    // address fields keep their default value.
                                                    if (_SlaveMovementIndexes[effectIndex].isPanValid)
                                                    {
                                                        tempLayerEffectData.PanAdress = StartAdress + _SlaveMovementIndexes[effectIndex].PanIndex;
                                                    }
                                                    if (_SlaveMovementIndexes[effectIndex].isTiltValid)
                                                    {
                                                        tempLayerEffectData.TiltAdress = StartAdress + _SlaveMovementIndexes[effectIndex].TiltIndex;
                                                    }
                                                    if (_SlaveMovementIndexes[effectIndex].isPanFineValid)
                                                    {
                                                        tempLayerEffectData.PanFineAdress = StartAdress + _SlaveMovementIndexes[effectIndex].PanFineIndex;
                                                    }
                                                    if (_SlaveMovementIndexes[effectIndex].isTiltFineValid)
                                                    {
                                                        tempLayerEffectData.TiltFineAdress = StartAdress + _SlaveMovementIndexes[effectIndex].TiltFineIndex;
                                                    }

                                                    // The effect is handed to the layer of the slave's
                                                    // DMX line for this program's layer.
                                                    _dmxLayer[DMXLine].PrepareLayerEffect(layer, tempLayerEffectData);
                                                }
                                            }
                                        }
                                    }

                                    // A trigger on the last step counts one loop. Example: with 4
                                    // steps and Repetitions 2, the second trigger on step 3 brings
                                    // LoopCount to 2 and removes the sub program before it moves
                                    // on.
                                    if (stepTrigger)
                                    {
                                        //stepTrigger pulses

                                        if (ActualStepNo >= maxSteps - 1)
                                        {
                                            //Loop Counter

                                            _ActivePGM.LoopCount++;
                                        }

                                        // With Repetitions 0 the program never ends this way.
                                        if (_ActivePGM.Repetitions > 0 && _ActivePGM.LoopCount >= _ActivePGM.Repetitions)
                                        {
                                            //RepCount overflow

                                            ProgramChangeQueue.Enqueue(ProgramChangeMode.PGM_REMOVED, new ProgramChangeEventArgs(beforeChangeProgram: _ActivePGM));
                                            // ClearProgram walks the sub list of the head it is
                                            // given, so wrapping this sub entry in a temporary
                                            // head clears just its channels on its layer.
                                            ClearProgram(new cActiveHeadPGM() { Layer = _ActivePGM.Layer, SubPgmList = { _ActivePGM } });
                                            if (isMasterProgram)
                                            {
                                                // A finished sub program of a master program is set
                                                // to null instead of being removed, so the other
                                                // entries keep their positions and still match the
                                                // master step's GroupPrograms. Null entries are
                                                // skipped, and the list is rebuilt when the master
                                                // step changes.
                                                _ActivePgmList[i].SubPgmList[s] = null;
                                                continue;
                                            }
                                            else
                                            {
                                                // A plain program owns just one sub entry, so when
                                                // that entry finishes the whole head entry is
                                                // removed. Decrementing i keeps the outer loop from
                                                // skipping the next program.
                                                _ActivePgmList.RemoveAt(i);
                                                i--;
                                                break;
                                            }
                                            continue;
                                        }

                                        // An activated NextStep overrides the normal order.
                                        if (currentPGM.Step[ActualStepNo].NextStep.isActivated)
                                        {
                                            //get next Step
                                            int _NextStepNo = currentPGM.Step[ActualStepNo].NextStep.Value;

                                            // NextStep -1 means the following step. Any other
                                            // value is a jump target, and an out-of-range target
                                            // wraps through the checks below.
                                            if (_NextStepNo == -1)
                                            {
                                                //normaler nächster step
                                                ActualStepNo++;
                                            }
                                            else
                                            {
                                                // Example with 4 steps: a target of 7 is past the
                                                // end and becomes 0, not 3, and a target of -5
                                                // becomes step 3.
                                                ActualStepNo = _NextStepNo;
                                            }
                                        }
                                        else
                                        {
                                            ActualStepNo++;
                                        }

                                        // A negative step goes to the last step, and one past the
                                        // end goes back to step 0.
                                        if (ActualStepNo < 0)
                                        {
                                            ActualStepNo = maxSteps - 1;
                                        }

                                        if (ActualStepNo >= maxSteps)
                                        {
                                            ActualStepNo = 0;
                                        }
                                    }
                                    // Written back on every tick. In sound-to-light modes this is
                                    // the step number at which the channel loop stopped.
                                    _ActivePGM.ActualStepNo = ActualStepNo;
                                }
                            }
                        }
                    }

                    // The master step follows the same loop, repetition and next-step rules as a
                    // group program's step.
                    if (MasterStepTrigger)
                    {
                        // Remembered so that a step change can be detected below.
                        int _LastMasterStepNo = MasterActualStepNo;

                        if (MasterActualStepNo >= MasterMaxStepNo - 1)
                        {
                            //Loop Counter
                            currentActivePGM.LoopCount++;
                        }

                        // When the master runs out of repetitions, ClearProgram resets the
                        // channels of all its current sub entries and the head is removed. The i--
                        // keeps the next entry from being skipped.
                        if (currentActivePGM.Repetitions > 0 && currentActivePGM.LoopCount >= currentActivePGM.Repetitions)
                        {
                            //RepCount overflow
                            ProgramChangeQueue.Enqueue(ProgramChangeMode.PGM_REMOVED, new ProgramChangeEventArgs(beforeChangeProgram: currentActivePGM));
                            ClearProgram(currentActivePGM);
                            _ActivePgmList.RemoveAt(i);
                            i--;
                            continue;
                        }

                        lock (_mad)
                        {
                            // Without a valid master program the step does not move, and the
                            // checks below then keep it in range.
                            if (MasterPGM != null && MasterActualStepNo >= 0 && MasterActualStepNo < MasterPGM.Steps.Count)
                            {
                                if (MasterPGM.Steps[MasterActualStepNo].NextStep.isActivated)
                                {
                                    //get next Step
                                    int _NextStepNo = MasterPGM.Steps[MasterActualStepNo].NextStep.Value;

                                    if (_NextStepNo == -1)
                                    {
                                        //normaler nächster step
                                        MasterActualStepNo++;
                                    }
                                    else
                                    {
                                        MasterActualStepNo = _NextStepNo;
                                    }
                                }
                                else
                                {
                                    MasterActualStepNo++;
                                }
                            }
                        }

                        // Example with 3 master steps: step 2 moving on to 3 wraps to 0.
                        if (MasterActualStepNo < 0)
                        {
                            MasterActualStepNo = MasterMaxStepNo - 1;
                        }
                        if (MasterActualStepNo >= MasterMaxStepNo)
                        {
                            MasterActualStepNo = 0;
                        }
                        if (MasterActualStepNo != _LastMasterStepNo)
                        {
                            // When the master step changes, the sub list is cleared so that the
                            // next tick rebuilds it from the new step's GroupPrograms. This also
                            // drops the null entries left by finished sub programs.
                            currentActivePGM.SubPgmList.Clear();
                        }
                    }
                    // For a non-master program MasterActualStepNo stays at 0, so the head's
                    // ActualStepNo is always set to 0 here. The step position that advances is the
                    // one held on the sub entry.
                    currentActivePGM.ActualStepNo = MasterActualStepNo;
                }
                // The manual pulse is reset only after every program has seen it in this tick, so
                // all ON-trigger programs advance together.
                ManualTriggerPulse = false;
            }

            // Layers are flushed in parallel after the lock is released. Each universe writes only
            // to itself.
            Parallel.For(0, _dmxLayer.Length, (i) =>
            {
                // Runs after the list lock is released, with one task per DMX line.
                _dmxLayer[i].FlushPreparedLayerValues();
            });

            st.Stop();

            // Stopwatch ticks here are 100 ns, so dividing by 10 gives microseconds.
            runtime_us = (int)(st.Elapsed.Ticks / 10);
        }

        /// <summary>
        /// Raised on the event thread, not on the tick thread or the caller's thread, with a null
        /// sender. Handlers that touch Windows Forms controls need to marshal to the UI thread.
        /// </summary>
        static public event ProgramChangeEventHandler OnProgramAdd;
        static public event ProgramChangeEventHandler OnProgramRemove;
        static public event ProgramChangeEventHandler OnProgramChange;

        //Interner Thread der das Senden der Events übernimmt
        private static readonly Thread FireQueuedEventsThread = new Thread(new ThreadStart(FireAllQueuedEvents))
        { Name = "ProgramEngine ProgramChangeEventThread", IsBackground = true };
        /// <summary>
        /// Starts at DateTime.MinValue, so the first warning is logged at once.
        /// </summary>
        private static DateTime FireThreadLastreportDT = new DateTime();
        /// <summary>
        /// Body of the event thread. It drains the queue, raising one event per queued item in
        /// queue order, then sleeps until the producer interrupts it.
        /// </summary>
        public static void FireAllQueuedEvents()
        {
            while (true)
            {
                // Drains everything queued, including items added while earlier events were being
                // raised.
                while (ProgramChangeQueue.isDataAvailable)
                {
                    // A warning is logged when more than 50 events are waiting, at most once every
                    // 30 seconds.
                    if (ProgramChangeQueue.getQueueDataCount > 50)
                    {
                        //Some logging

                        if (FireThreadLastreportDT < DateTime.Now.AddSeconds(-30))
                        {
                            evreVo.DebugLog.WriteLogEntry("Many Events waiting in queue! Check CPU usage! EventCount = " +
                                ProgramChangeQueue.getQueueDataCount.ToString(),
                                             evreVo.LogLevel.Warning);
                            FireThreadLastreportDT = DateTime.Now;
                        }
                    }

                    // mode can be null when the queue is empty between the check and the dequeue.
                    // That entry is skipped.
                    ProgramChangeQueue.Dequeue(out var mode, out var iARGS);

                    if (mode != null)
                    {
                        switch (mode)
                        {
                            case ProgramChangeMode.PGM_ADDED:
                                OnProgramAdd?.Invoke(null, iARGS);
                                break;
                            case ProgramChangeMode.PGM_REMOVED:
                                OnProgramRemove?.Invoke(null, iARGS);
                                break;
                            case ProgramChangeMode.PGM_MODIFIED:
                                OnProgramChange?.Invoke(null, iARGS);
                                break;
                            default:
                                throw new Exception("Unsupported ProgramChangeMode");
                        }
                    }
                }

                // An interrupt that arrives while the thread is still raising events stays pending
                // and ends the next Sleep at once, so the loop drains again and the queued item is
                // not left waiting.
                try
                {
                    // The sleep flag is set under the queue lock, so the producer knows to
                    // interrupt the thread. The interrupt ends Sleep(Infinite), and the exception
                    // restarts the loop.
                    if (!ProgramChangeQueue.isDataAvailable)
                    {
                        bool sleep;
                        // Checked again under the lock: an Enqueue after the check above finds no
                        // sleeping thread to wake, and its entry would wait for the next one.
                        lock (ProgramChangeQueue.ThreadIsInSleepLockObject)
                        {
                            sleep = ProgramChangeQueue.ThreadIsInSleep = !ProgramChangeQueue.isDataAvailable;
                        }
                        // Sleeps until interrupted, with no time limit.
                        if (sleep)
                            Thread.Sleep(Timeout.Infinite);
                    }
                }
                catch (ThreadInterruptedException)
                {
                }
            }
        }
    }
}
