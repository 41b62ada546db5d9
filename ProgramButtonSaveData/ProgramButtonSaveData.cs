using System;
using System.Globalization;
using System.Xml.Serialization;
using System.Drawing;
using System.Xml;

namespace ProgramButtonSaveData
{
    [Serializable]
    public class ProgramButtonSaveData
    {
        /// <summary>
        /// The name of the buttons. Editable by the user
        /// </summary>
        public string ButtonText;
        public int CategoryNo; //catgegory No
        public int GroupNo;
        public int PgmNo;
        public int LayerNo;
        public int TriggerNo;
        /// <summary>
        /// The time in seconds that it should take to execute one step. If =0 program default values are used or auto fade is activated
        /// </summary>
        public double StepTime;
        /// <summary>
        /// The time in seconds that it should take to fade the program. If =0 program default values are used or auto fade is activated
        /// </summary>
        public double FadeTime;
        /// <summary>
        /// The desk button mode that should be used (Toggle or Temporary)
        /// </summary>
        public DeskButtonMode Mode;
        /// <summary>
        /// The feedback led color which was set after database is updated
        /// </summary>
        [XmlIgnore]
        public System.Drawing.Color FeedbackColor
        {
            get
            {
                try
                {
                    // FromHtml accepts names and "#RRGGBB" strings; anything it cannot parse falls
                    // through to the hex ARGB form, e.g. "FF00FF00" gives opaque green.
                    return System.Drawing.ColorTranslator.FromHtml(_htmlFeedbackColor);
                }
                catch
                {
                    int feedbackColorArgb;
                    if (int.TryParse(_htmlFeedbackColor, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out feedbackColorArgb))
                    {
                        try
                        {
                            return System.Drawing.Color.FromArgb(feedbackColorArgb);
                        }
                        catch
                        {
                            // Any value that cannot be read as a colour gives Color.Empty instead
                            // of an exception, so a bad saved string never stops the settings from
                            // loading.
                            return System.Drawing.Color.Empty;
                        }
                    }
                    return System.Drawing.Color.Empty;
                }
            }
            set
            {
                // Assigning Color.Empty leaves the stored colour unchanged rather than clearing
                // it.
                if (value != System.Drawing.Color.Empty)
                {
                    try
                    {
                        _htmlFeedbackColor = System.Drawing.ColorTranslator.ToHtml(value);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Public so XmlSerializer writes the colour as a string, since Color itself is skipped by
        /// [XmlIgnore].
        /// </summary>
        public string _htmlFeedbackColor;
        /// <summary>
        /// Defines if the program should run on top layer or not
        /// </summary>
        public bool TopLayer;
        /// <summary>
        /// Defines if the program should ignore the master dimmer or not
        /// </summary>
        public bool IgnoreMasterDimmer;
        public bool IgnoreSpeedOverride;

        /// <summary>
        /// Dimming level between 0 and 1
        /// </summary>
        public double DimmingLevel = 1;
        public int Repetitions = 0;

        /// <summary>
        /// The "killall" mode of the program which is called by the deskbutton
        /// KILL_NONE  --> The other programs are running
        /// KILL_LAYER --> The other programs on the same layer are killed
        /// KILL_ALL   --> All other programs are killed
        /// </summary>
        [XmlIgnore]
        public EKillOtherPrograms KillOtherProgramsMode
        {
            get
            {
                // Once a mode is stored or derived it wins over the legacy KillOtherPrograms
                // element, so the older field is only read while KillOtherProgramsMode is absent.
                if (_killOtherProgramsMode.HasValue)
                {
                    return _killOtherProgramsMode.Value;
                }
                else
                {
                    // value of KillOtherPrograms is outdated or its not set
                    // all other cases default behavior should return here...
                    // only case left is outdated and value is true.
                    if (_killOtherPrograms_Outdated.HasValue && _killOtherPrograms_Outdated == false)
                    {
                        _killOtherProgramsMode = EKillOtherPrograms.KILL_NONE;
                    }
                    else
                    {
                        _killOtherProgramsMode = EKillOtherPrograms.KILL_ALL;
                    }

                    return _killOtherProgramsMode.Value;
                }
            }
            set
            {
                _killOtherProgramsMode = value;
                // Keeps the legacy bool in step so older readers still see it: KILL_LAYER and
                // KILL_ALL both save as true, which those readers treat as kill-all.
                _killOtherPrograms_Outdated = _killOtherProgramsMode != EKillOtherPrograms.KILL_NONE;
                return;
            }
        }

        /// <summary>
        /// This element is used for future use. E.g. when a new version of this class is developed
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] FutureElements; //leave the property like this for future use

        /// <summary>
        /// The element names keep the saved XML tags stable, whatever these fields are called.
        /// </summary>
        [XmlElement("KillOtherPrograms")]
        public bool? _killOtherPrograms_Outdated = null;

        [XmlElement("KillOtherProgramsMode")]
        public EKillOtherPrograms? _killOtherProgramsMode = null;

        public bool IsEmpty
        {
            get
            {
                // A button counts as empty when none of category, group or program number is
                // positive; layer and trigger are not checked.
                return this.CategoryNo <= 0 && this.GroupNo <= 0 && this.PgmNo <= 0;
            }
        }
    }



    /// <summary>
    /// The "killall" mode of the program which is called by the deskbutton
    /// KILL_NONE  --> The other programs are running
    /// KILL_LAYER --> The other programs on the same layer are killed
    /// KILL_ALL   --> All other programs are killed
    /// </summary>
    [Serializable]
    public enum EKillOtherPrograms
    {
        /// <summary>
        /// Values are serialized by name, so renaming a member breaks loading of saved data.
        /// </summary>
        KILL_NONE,
        KILL_LAYER,
        KILL_ALL,
    }


    [Serializable]
    public enum DeskButtonMode
    {
        Temporary,
        Toggle
    }

}
