/*
 * Wraps one TriggerMode value and derives everything else from it: setting Mode runs a switch that
 * recomputes six boolean flags, which read-only properties then expose. Display and short names
 * are cut out of the enum identifiers by string slicing, and a display name maps back to a mode
 * through its two-digit numeric prefix. Static helpers build bindable lists of modes by creating a
 * throwaway Trigger per enum value and reading its flags, and fill caller-owned decimal lists with
 * the allowed beat step and fade times.
 */
using iuValueTextPair;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace Triggers
{
    [Serializable]
    public class Trigger
    {
        /// <summary>
        /// Names and order both carry meaning: values run from 0 upward in declaration order, so
        /// MAN is 0, AU1S is 5, SLPS is 21, _PREV is 27 and AUHI is 30. The display-name number and
        /// its parsing depend on that order. A leading underscore hides a mode from the name lists,
        /// and the part after the last underscore becomes the short name.
        /// </summary>
        public enum TriggerMode : int
        {
            TRIG_STEP_MANUAL_MAN = 0,
            TRIG_STEP_PRESET_PSE,
            TRIG_STEP_CLOCK_CLK,
            TRIG_STEP_BEAT_BEAT,
            TRIG_STEP_AUDIO_AUTO_AUTO,
            TRIG_STEP_AUDIO_1_SLOW_AU1S,
            TRIG_STEP_AUDIO_2_SLOW_AU2S,
            TRIG_STEP_AUDIO_3_SLOW_AU3S,
            TRIG_STEP_AUDIO_4_SLOW_AU4S,
            TRIG_STEP_AUDIO_5_SLOW_AU5S,
            TRIG_STEP_AUDIO_6_SLOW_AU6S,
            TRIG_STEP_AUDIO_7_SLOW_AU7S,
            TRIG_STEP_AUDIO_8_SLOW_AU8S,
            TRIG_STEP_AUDIO_1_FAST_AU1F,
            TRIG_STEP_AUDIO_2_FAST_AU2F,
            TRIG_STEP_AUDIO_3_FAST_AU3F,
            TRIG_STEP_AUDIO_4_FAST_AU4F,
            TRIG_STEP_AUDIO_5_FAST_AU5F,
            TRIG_STEP_AUDIO_6_FAST_AU6F,
            TRIG_STEP_AUDIO_7_FAST_AU7F,
            TRIG_STEP_AUDIO_8_FAST_AU8F,
            TRIG_S2L_PULSE_SLOW_SLPS,
            TRIG_S2L_PULSE_FAST_SLPF,
            TRIG_S2L_SWITCH_SLOW_SLSS,
            TRIG_S2L_SWITCH_FAST_SLSF,
            TRIG_S2L_VALUE_SLOW_SLVS,
            TRIG_S2L_VALUE_FAST_SLVF,
            _TRIG_PGM_PREVIEW_PREV,
            TRIG_STEP_AUDIO_LOW_AULO,
            TRIG_STEP_AUDIO_MID_AUMI,
            TRIG_STEP_AUDIO_HIGH_AUHI
        };

        /// <summary>
        /// XmlAnyElement collects XML elements that match no member when deserializing and writes
        /// them back out when serializing.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] FutureElements;

        /// <summary>
        /// All six flags below are derived from _mode; assign through Mode so they stay in step
        /// with it.
        /// </summary>
        private TriggerMode _mode;
        private bool _usesGlobalStepTime;
        private bool _usesGlobalFadeTime;
        private bool _usesStepStepTime;
        private bool _usesStepFadeTime;
        private bool _isVLJTrigger;
        private bool _isMasterTrigger;

        /// <summary>
        /// The hash depends only on the mode, so any two Triggers with the same mode hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return _mode.GetHashCode();
        }

		/// <summary>
		/// Expects the numbered form made by GetDisplayNameFromTrigger, e.g. "05: STEP AUDIO 1
		/// SLOW" selects value 5.
		/// </summary>
		public Trigger(String DisplayName)
		{
			this.FromDisplayName(DisplayName);
		}

		public Trigger(TriggerMode TriggerMode)
		{
			this.Mode = TriggerMode;
		}

        /// <summary>
        /// With no argument the mode is PSE, which makes the trigger use per-step step and fade
        /// times.
        /// </summary>
        public Trigger()
        {
            this.Mode = TriggerMode.TRIG_STEP_PRESET_PSE;
        }

        public Trigger Clone()
        {
            // Building through the mode constructor recomputes the flags for the copy, so only the
            // mode and FutureElements need carrying over.
            Trigger clone = new Trigger(this.Mode);
            
            FileUtils.FileHandling.CloneFutureElements(this, clone);

            return clone;
        }

        public TriggerMode Mode
		{
			get
            {
                return this._mode;
            }
            set
            {
                // The field is stored before the flags are rebuilt; for a value outside the enum
                // the switch throws after clearing every flag, leaving _mode set to that value.
                this._mode = value;
                this._generateGlobalTimeUsages();
            }
		}

        private void _generateGlobalTimeUsages()
        {
            // Every case only sets flags to true, so all six are cleared first; without this a
            // mode change would keep flags from the previous mode.
            _usesGlobalStepTime = false;
            _usesGlobalFadeTime = false;
            _usesStepStepTime = false;
            _usesStepFadeTime = false;
            _isVLJTrigger = false;
            _isMasterTrigger = false;

            switch (this._mode)
            {
                // The hidden preview mode is flagged exactly like PSE: per-step times and
                // master-capable.
                case TriggerMode._TRIG_PGM_PREVIEW_PREV:
                    _usesStepStepTime = true;
                    _usesStepFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                // Manual stepping needs no step time, only the global fade time.
                case TriggerMode.TRIG_STEP_MANUAL_MAN:
                    this._usesGlobalFadeTime = true;
                    _isVLJTrigger = true; 
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_PRESET_PSE:
                    _usesStepStepTime = true;
                    _usesStepFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_CLOCK_CLK:
                    _usesGlobalStepTime = true;
                    _usesGlobalFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_BEAT_BEAT:
                    _usesGlobalStepTime = true;
                    _usesGlobalFadeTime = true;
                    _isVLJTrigger = true;
                    _isMasterTrigger = true;
                    break;

                // The automatic and low/mid/high band audio modes share one flag set, and together
                // with MAN and BEAT they are the only VLJ modes.
                case TriggerMode.TRIG_STEP_AUDIO_AUTO_AUTO:
                case TriggerMode.TRIG_STEP_AUDIO_LOW_AULO:
                case TriggerMode.TRIG_STEP_AUDIO_MID_AUMI:
                case TriggerMode.TRIG_STEP_AUDIO_HIGH_AUHI:

                    this._usesGlobalFadeTime = true;
                    _isVLJTrigger = true;
                    _isMasterTrigger = true;
                    break;


                // Each numbered audio mode, fast or slow, uses only the global fade time and can
                // be a master trigger, but is not a VLJ trigger.
                case TriggerMode.TRIG_STEP_AUDIO_1_FAST_AU1F:
                    _usesGlobalFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_AUDIO_2_FAST_AU2F:
                    _usesGlobalFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_AUDIO_3_FAST_AU3F:
                    _usesGlobalFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_AUDIO_4_FAST_AU4F:
                    _usesGlobalFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_AUDIO_5_FAST_AU5F:
                    _usesGlobalFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_AUDIO_6_FAST_AU6F:
                    _usesGlobalFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_AUDIO_7_FAST_AU7F:
                    _usesGlobalFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_AUDIO_8_FAST_AU8F:
                    _usesGlobalFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_AUDIO_1_SLOW_AU1S:
                    _usesGlobalFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_AUDIO_2_SLOW_AU2S:
                    _usesGlobalFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_AUDIO_3_SLOW_AU3S:
                    _usesGlobalFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_AUDIO_4_SLOW_AU4S:
                    _usesGlobalFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_AUDIO_5_SLOW_AU5S:
                    _usesGlobalFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_AUDIO_6_SLOW_AU6S:
                    _usesGlobalFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_AUDIO_7_SLOW_AU7S:
                    _usesGlobalFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                case TriggerMode.TRIG_STEP_AUDIO_8_SLOW_AU8S:
                    _usesGlobalFadeTime = true;
                    _isMasterTrigger = true;
                    break;

                // None of the S2L modes is master-capable; the pulse modes use both global times,
                // the switch and value modes only the global fade time.
                case TriggerMode.TRIG_S2L_PULSE_FAST_SLPF:
                    _usesGlobalStepTime = true;
                    _usesGlobalFadeTime = true;
                    break;

                case TriggerMode.TRIG_S2L_PULSE_SLOW_SLPS:
                    _usesGlobalStepTime = true;
                    _usesGlobalFadeTime = true;
                    break;

                case TriggerMode.TRIG_S2L_SWITCH_FAST_SLSF:
                    _usesGlobalFadeTime = true;
                    break;

                case TriggerMode.TRIG_S2L_SWITCH_SLOW_SLSS:
                    _usesGlobalFadeTime = true;
                    break;

                case TriggerMode.TRIG_S2L_VALUE_FAST_SLVF:
                    _usesGlobalFadeTime = true;
                    break;

                case TriggerMode.TRIG_S2L_VALUE_SLOW_SLVS:
                    _usesGlobalFadeTime = true;
                    break;

                // Reached only for an integer cast to TriggerMode that matches no declared member.
                default:
                    throw new System.Exception("Unbekannter Tigger Mode!");
            }
        }

        public bool UsesGlobalStepTime
        {
            get { return _usesGlobalStepTime; }
        }

        public bool UsesGlobalFadeTime
        {
            get { return _usesGlobalFadeTime; }
        }

        public bool UsesStepStepTime
        {
            get { return _usesStepStepTime; }
        }

        public bool UsesStepFadeTime
        {
            get { return _usesStepFadeTime; }
        }

        public bool isVLJTrigger
        {
            get { return this._isVLJTrigger; }
        }

        public bool isMasterTrigger
        {
            get { return this._isMasterTrigger; }
        }

        /// <summary>
        /// Returns the DisplayName of the object
        /// </summary>
        public String DisplayName
        {
            // Null for hidden modes such as _TRIG_PGM_PREVIEW_PREV.
            get { return GetDisplayNameFromTrigger(_mode); }
        }

        /// <summary>
        /// Returns the ShortName of the object
        /// </summary>
        public String ShortName
        {
            get { return GetShortNameFromTrigger(_mode); }
        }

        /// <summary>
        /// Sets the trigger mode, based on the DisplayName given
        /// </summary>
        public void FromDisplayName(String displayName)
        {
            Mode = GetTriggerFromDisplayName(displayName);
        }

        /// <summary>
        /// Example: "TRIG_STEP_AUDIO_1_SLOW_AU1S" loses everything up to the first underscore after
        /// index 0, giving "STEP_AUDIO_1_SLOW_AU1S", then the part from the last underscore on,
        /// giving "STEP_AUDIO_1_SLOW", then underscores become spaces and the number is prefixed:
        /// "05: STEP AUDIO 1 SLOW". An identifier starting with '_', or the text "-1" that ToString
        /// gives for an undefined value of -1, yields null.
        /// </summary>
        public static String GetDisplayNameFromTrigger(TriggerMode trigger)
        {
            String TriggerString = trigger.ToString();

            //exclude hidden triggers ...
            if (TriggerString[0] == '_' || TriggerString == "-1") return null;

            //strip start and end from Trigger Element
            TriggerString = TriggerString.Substring(TriggerString.IndexOf('_', 1) + 1);
            TriggerString = TriggerString.Substring(0, TriggerString.LastIndexOf('_'));

            TriggerString = TriggerString.Replace('_', ' ');
            // D2 pads to two digits so GetTriggerFromDisplayName can read the first two
            // characters; this holds while values stay within 0 to 99.
            TriggerString = ((int)trigger).ToString("D2") + ": " + TriggerString;

            return TriggerString;
        }

        /// <summary>
        /// Returns the segment after the last underscore, e.g. "TRIG_S2L_PULSE_SLOW_SLPS" gives
        /// "SLPS"; hidden modes give null.
        /// </summary>
        public static String GetShortNameFromTrigger(TriggerMode trigger)
        {
            String TriggerString = trigger.ToString();

            //exclude hidden triggers ...
            if (TriggerString[0] == '_') return null;

            //strip start from Trigger Element
            TriggerString = TriggerString.Substring(TriggerString.LastIndexOf('_') + 1);

            return TriggerString;
        }

        private static TriggerMode GetTriggerFromDisplayName(String displayName)
        {
            // Only the first two characters are read, so "21: S2L PULSE SLOW" yields 21; a shorter
            // string makes Substring throw and non-digit characters make Convert.ToInt32 throw.
            // The result is cast without checking that it names a declared mode, so the Mode
            // setter then throws for it.
            return (TriggerMode)Convert.ToInt32(displayName.Substring(0, 2));
        }

        /// <summary>
        /// Returns a list of Trigger modes which are flagged as VLJ triggers
        /// </summary>
        public static BindingList<TriggerMode> GetVLJTriggerModes()
        {
            BindingList<TriggerMode> List = new BindingList<TriggerMode>();

            // A throwaway Trigger per enum value reuses the flag switch instead of keeping a
            // second mode table; with the current switch this returns MAN, BEAT, AUTO, AULO, AUMI
            // and AUHI.
            foreach (TriggerMode i in Enum.GetValues(typeof(TriggerMode)))
            {
                Trigger dummy = new Trigger(i);
                if (dummy.isVLJTrigger) List.Add(i);
            }

            return List;
        }

        /// <summary>
        /// Returns a list of Trigger modes for all functions which are triggers
        /// </summary>
        [XmlIgnore]
        public static BindingList<ValueTextPair> TriggerListAll
        {
            get
            {
                // A new list is built on every read; each entry pairs the enum's integer value
                // with its display name, and hidden modes are skipped because their name is null.
                BindingList<ValueTextPair> List = new BindingList<ValueTextPair>();

                foreach (TriggerMode i in Enum.GetValues(typeof(TriggerMode)))
                {
                    String text = GetDisplayNameFromTrigger(i);
                    if (text != null) List.Add(new ValueTextPair((int)i, text, null));
                }

                return List;
            }
        }

        /// <summary>
        /// Returns a list of Trigger modes for Triggers which are suitable for master triggers
        /// </summary>
        [XmlIgnore]
        public static BindingList<ValueTextPair> TriggerListMaster
        {
            get
            {
                BindingList<ValueTextPair> List = new BindingList<ValueTextPair>();

                foreach (TriggerMode i in Enum.GetValues(typeof(TriggerMode)))
                {
                    // _PREV passes the master check but is still dropped, because its display name
                    // is null.
                    Trigger dummy = new Trigger(i);
                    if (dummy._isMasterTrigger)
                    {
                        String text = GetDisplayNameFromTrigger(i);
                        if (text != null) List.Add(new ValueTextPair((int)i, text, null));
                    }
                }

                return List;
            }
        }

        /// <summary>
        /// Refills the caller's list with powers of two from 1/32 to 32. Notifications are off
        /// while clearing and adding the first ten values and are switched back on before the last
        /// Add, so bound listeners get one change notification, from adding 32, instead of one per
        /// change.
        /// </summary>
        public static void SetAllowedBeatStepTimes(BindingList<Decimal> list)
        {
            list.RaiseListChangedEvents = false;
            list.Clear();

            list.Add(0.03125m);
            list.Add(0.0625m);
            list.Add(0.125m);
            list.Add(0.25m);
            list.Add(0.5m);
            list.Add(1);
            list.Add(2);
            list.Add(4);
            list.Add(8);
            list.Add(16);
			list.RaiseListChangedEvents = true;
			list.Add(32);
        }

        /// <summary>
        /// Same list as the step times plus a leading 0, so a zero fade time can be chosen; the
        /// notification handling is the same.
        /// </summary>
        public static void SetAllowedBeatFadeTimes(BindingList<Decimal> list)
        {
            list.RaiseListChangedEvents = false;
            list.Clear();

            list.Add(0);
            list.Add(0.03125m);
            list.Add(0.0625m);
            list.Add(0.125m);
            list.Add(0.25m);
            list.Add(0.5m);
            list.Add(1);
            list.Add(2);
            list.Add(4);
            list.Add(8);
            list.Add(16);
			list.RaiseListChangedEvents = true;
			list.Add(32);
        }

        /// <summary>
        /// 0.25 is one of the values SetAllowedBeatStepTimes offers, so the default can be selected
        /// from that list.
        /// </summary>
        public static Decimal GetDefaultBeatStepTime()
        {
            return .25m;
        }
    }
}
