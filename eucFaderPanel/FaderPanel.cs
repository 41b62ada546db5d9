/*
 * Shows faders built from the hardware configuration's fader list, keeps their values in sync with
 * that list, and mirrors each fader's state as MIDI feedback messages. Assigning
 * HardwareConfigData resets each fader to its startup value and calls BuildFaders, which recreates
 * vertical or horizontal fader controls in the flow panel and sends feedback for every configured
 * fader. When the user moves a fader control, its value is written back into the matching
 * FaderInfo, FaderValueChanged is raised and feedback is sent again. The SetFader...Extern methods
 * drive the same controls from other threads by marshalling onto the UI thread. The orientation
 * and show-all checkboxes and the settings dialog each persist or replace data and then rebuild,
 * and a user close only hides the window so the instance can be shown again with Show(owner).
 */
using EnigmaGUI;
using EnigmaSettings;
using JalnoVia;
using HardwareConfigData;
using TelteTro;
using MidiIO;
using System;
using System.Drawing;
using System.Windows.Forms;
using UserPermissions;
using static HardwareConfigData.FaderInfo;

namespace eucFaderPanel
{
    public partial class FaderPanel : Form
    {
        #region User-Eventhandler

        /// <summary>
        /// Event data for FaderValueChanged, carrying the FaderInfo taken from FaderInfoList after
        /// its Value was updated from the control.
        /// </summary>
        public class FaderEventArgs : EventArgs
        {
            public FaderEventArgs(FaderInfo fi)
            {
                Fi = fi;
            }

            public FaderInfo Fi { get; }
        }

        /// <summary>
        /// Raised from OnFaderValueChanged after a user change has been written into the fader
        /// list; handlers run before the MIDI feedback for the same fader is sent.
        /// </summary>
        public event FaderValueChangedEventHandler FaderValueChanged;
        public delegate void FaderValueChangedEventHandler(object sender, FaderEventArgs e);

        /// <summary>
        /// Receives one MidiFeedbackInfo per message; giveMidiFeedback calls it five times per
        /// fader.
        /// </summary>
        public delegate void MidiFeedback(MidiFeedbackInfo info);

        #endregion

        /// <summary>
        /// Chooses which fader control type BuildFaders creates; it is loaded from settings in Show
        /// and changed by the Vertical checkbox.
        /// </summary>
        private bool vertical;
        private cHardwareConfigData _hcd;
        /// <summary>
        /// Number of entries in FaderInfoList at the last build that passed its null checks, used
        /// to send inactive feedback for channels that no longer exist.
        /// </summary>
        private int lastFaderCount;
        private MidiFeedback _delegateMidiFeedback;
        private readonly bool disableMidiFeedback;

        public FaderPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Because this method and the overload below are declared with new rather than override, a
        /// call made through a Form or Control reference still reaches the base Show and skips the
        /// theme and settings setup.
        /// </summary>
        public new void Show()
        {
            throw new Exception("Please use Show(IWin32Window owner) !");
        }

        /// <summary>
        /// Calling this again on a visible panel only reapplies the theme and checkbox values from
        /// settings. Setting a checkbox to a different value fires its CheckedChanged handler,
        /// which rebuilds the faders.
        /// </summary>
        public new void Show(IWin32Window owner)
        {
            Themes.SetControlColor(this, true);

            vertical = EnigmaSettings.Settings.Actual.FAD_FaderOrientationVertical;

            chkBoxVertical.Checked = vertical;

            chkBoxShowAll.Checked = EnigmaSettings.Settings.Actual.FAD_ShowAllFaders;

            if (!Visible)
            {
                // Need "Visible" to know...
                base.Show(owner);

                // MUST be done _after_ "base.Show()", else the form restores to standard parameters...
                iuFormPositionUtils.RestoreWindowPosition(this, Settings.Actual.FAD_FormPositionPatameters);
            }
        }
        
        /// <summary>
        /// Write-only. Every fader's Value is reset to its StartupValue before rebuilding, so live
        /// values are replaced each time a configuration is assigned. Assigning null stores null,
        /// and BuildFaders then returns at once, leaving the previously built controls on screen.
        /// </summary>
        public cHardwareConfigData HardwareConfigData
        {
            set
            {
                // Re-init Values!
                _hcd = value;
                if (_hcd != null)
                {
                    if (_hcd.FaderSaveData != null)
                    {
                        if (_hcd.FaderSaveData.FaderInfoList != null)
                        {
                            for (int i = 0; i < _hcd.FaderSaveData.FaderInfoList.Count; i++)
                            {
                                _hcd.FaderSaveData.FaderInfoList[i].Value = _hcd.FaderSaveData.FaderInfoList[i].StartupValue;
                            }
                        }
                    }
                }

                // Rebuild...
                BuildFaders();
            }
        }

        /// <summary>
        /// Needs _hcd, its fader data, the fader list and ModelAssignementDefinition; if any is
        /// null nothing changes, including lastFaderCount. Otherwise it discards the old controls
        /// and creates one control for each fader that is active, or for every fader when Show All
        /// is checked. MIDI feedback is sent for every list entry, whether or not it is shown.
        /// </summary>
        public void BuildFaders()
        {
            if (_hcd == null) return;
            if (_hcd.FaderSaveData == null) return;
            if (_hcd.FaderSaveData.FaderInfoList == null) return;
            if (_hcd.ModelAssignementDefinition == null) return;

            bool showAll = chkBoxShowAll.Checked;

            // Remove Old Faders
            flp.Controls.Clear();

            // Create New Faders
            for (int i = 0; i < _hcd.FaderSaveData.FaderInfoList.Count; i++)
            {
                FaderInfo fi = _hcd.FaderSaveData.FaderInfoList[i];

                if (fi.IsActive | showAll)
                {
                    if (vertical)
                    {
                        eucFader_V.Fader_V fader = new eucFader_V.Fader_V();

                        // faderValueChangedIntern uses FaderNo as an index into FaderInfoList, so
                        // a user move updates this entry only when FaderNo equals its position i.
                        fader.FaderNo = fi.FaderNo;
                        fader.FeedbackColor = fi.FeedbackColor;
                        fader.Value = _hcd.FaderSaveData.FaderInfoList[i].Value;
                        fader.ValueChanged += faderValueChangedIntern;

                        // Dimmer modes show a percentage; speed modes show a speed factor and
                        // reset to the middle on right click; any other mode shows no value.
                        switch (fi.FaderMode)
                        {
                            case EFaderMode.CategoryDimmer:
                            case EFaderMode.GroupDimmer:
                            case EFaderMode.MasterDimmer:
                            {
                                fader.ValueDisplayMode = eucFader_V.EFaderValueDisplayMode.DimmerPercent;
                                fader.RightClickMode = eucFader_V.EFaderRightClickMode.NONE;
                                break;
                            }
                            case EFaderMode.CategorySpeed:
                            case EFaderMode.GroupSpeed:
                            case EFaderMode.MasterSpeed:
                            {
                                fader.ValueDisplayMode = eucFader_V.EFaderValueDisplayMode.speedFactor;
                                fader.RightClickMode = eucFader_V.EFaderRightClickMode.SetToMiddle;
                                break;
                            }
                            default:
                            {
                                fader.ValueDisplayMode = eucFader_V.EFaderValueDisplayMode.NoValue;
                                fader.RightClickMode = eucFader_V.EFaderRightClickMode.NONE;
                                break;
                            }
                        }

                        // Active faders are labelled MASTER in master modes, or with the short
                        // category name plus the short group name on a second line when present.
                        // "???" marks a category whose short name is null or empty, and a shown
                        // inactive fader gets no label.
                        if (fi.IsActive)
                        {
                            if (fi.FaderMode == EFaderMode.MasterDimmer || fi.FaderMode == EFaderMode.MasterSpeed)
                            {
                                fader.Text = "MASTER";
                            }
                            else
                            {
                                string category = GetShortName(_hcd.ModelAssignementDefinition.GetCategoryText(fi.CategoryNo));
                                string group = GetShortName(_hcd.ModelAssignementDefinition.GetGroupText(fi.CategoryNo, fi.GroupNo));

                                if (!string.IsNullOrEmpty(category))
                                {
                                    fader.Text = category;
                                    if (!string.IsNullOrEmpty(group))
                                    {
                                        fader.Text += Environment.NewLine;
                                        fader.Text += group;
                                    }
                                }
                                else
                                {
                                    fader.Text = "???";
                                }
                            }
                        }
                        else
                        {
                            // Disabled text
                            fader.Text = string.Empty;
                        }

                        flp.Controls.Add(fader);
                    }
                    else
                    {
                        // Same setup as the vertical branch, using the horizontal control and its
                        // own enums.
                        albeRix.Fader_H fader = new albeRix.Fader_H();

                        fader.FaderNo = fi.FaderNo;
                        fader.FeedbackColor = fi.FeedbackColor;
                        fader.Value = _hcd.FaderSaveData.FaderInfoList[i].Value;
                        fader.ValueChanged += faderValueChangedIntern;

                        switch (fi.FaderMode)
                        {
                            case EFaderMode.CategoryDimmer:
                            case EFaderMode.GroupDimmer:
                            case EFaderMode.MasterDimmer:
                            {
                                fader.ValueDisplayMode = albeRix.EFaderValueDisplayMode.DimmerPercent;
                                fader.RightClickMode = albeRix.EFaderRightClickMode.NONE;
                                break;
                            }
                            case EFaderMode.CategorySpeed:
                            case EFaderMode.GroupSpeed:
                            case EFaderMode.MasterSpeed:
                            {
                                fader.ValueDisplayMode = albeRix.EFaderValueDisplayMode.speedFactor;
                                fader.RightClickMode = albeRix.EFaderRightClickMode.SetToMiddle;
                                break;
                            }
                            default:
                            {
                                fader.ValueDisplayMode = albeRix.EFaderValueDisplayMode.NoValue;
                                fader.RightClickMode = albeRix.EFaderRightClickMode.NONE;
                                break;
                            }
                        }

                        if (fi.IsActive)
                        {
                            if (fi.FaderMode == EFaderMode.MasterDimmer || fi.FaderMode == EFaderMode.MasterSpeed)
                            {
                                fader.Text = "MASTER";
                            }
                            else
                            {
                                string category = GetShortName(_hcd.ModelAssignementDefinition.GetCategoryText(fi.CategoryNo));
                                string group = GetShortName(_hcd.ModelAssignementDefinition.GetGroupText(fi.CategoryNo, fi.GroupNo));

                                if (!string.IsNullOrEmpty(category))
                                {
                                    fader.Text = category;
                                    if (!string.IsNullOrEmpty(group))
                                    {
                                        fader.Text += Environment.NewLine;
                                        fader.Text += group;
                                    }
                                }
                                else
                                {
                                    fader.Text = "???";
                                }
                            }
                        }
                        else
                        {
                            // Disabled text
                            fader.Text = string.Empty;
                        }

                        flp.Controls.Add(fader);
                    }
                }

                // Sent for each list entry, including faders hidden because they are inactive and
                // Show All is off, so the MIDI side reflects the full list.
                giveMidiFeedback(fi);
            }

            // If fader count is smaller than before, delete old ones on MIDI (Behringer Wing...)
            if (lastFaderCount > _hcd.FaderSaveData.FaderInfoList.Count)
            {
                // One FaderInfo is reused for every removed channel; each giveMidiFeedback call
                // reads its fields at once into new messages. Example: 8 faders before and 5 now
                // sends feedback with FaderMode Inactive, Value 0 and a transparent colour for
                // numbers 5, 6 and 7.
                FaderInfo fi = new FaderInfo();

                for (int i = _hcd.FaderSaveData.FaderInfoList.Count; i < lastFaderCount; i++)
                {
                    fi.FaderNo = i;
                    fi.FaderMode = EFaderMode.Inactive;
                    fi.Value = 0;
                    fi.FeedbackColor = Color.Transparent;

                    giveMidiFeedback(fi);
                }
            }

            // Remember
            lastFaderCount = _hcd.FaderSaveData.FaderInfoList.Count;
        }

        /// <summary>
        /// Keeps the part before the first colon, trimmed, so "Dimmer: Front" gives "Dimmer". A
        /// name without a colon is returned untrimmed, and a name starting with a colon gives an
        /// empty string, which BuildFaders shows as "???" for a category.
        /// </summary>
        static string GetShortName(string name)
        {
            if (name == null) return null;

            int index = name.IndexOf(':');
            if (index >= 0) return name.Substring(0, index).Trim();

            return name;
        }

        /// <summary>
        /// Setting the delegate immediately resends feedback for all faders, so a receiver attached
        /// after BuildFaders still gets the current state.
        /// </summary>
        public MidiFeedback delegateMidiFeedback
        {
            get
            {
                return _delegateMidiFeedback; 
            }
            set
            {
                _delegateMidiFeedback = value;

                // Some time the MIDI feedback is "too early"...
                RefreshMidiFeedback();
            }
        }

        /// <summary>
        /// Sends the five feedback messages for every entry in FaderInfoList; it requires
        /// ModelAssignementDefinition like BuildFaders does, even though the feedback does not use
        /// it.
        /// </summary>
        public void RefreshMidiFeedback()
        {
            if (disableMidiFeedback) return;

            if (_hcd == null) return;
            if (_hcd.FaderSaveData == null) return;
            if (_hcd.FaderSaveData.FaderInfoList == null) return;
            if (_hcd.ModelAssignementDefinition == null) return;

            // Refresh MIDI feedback for all faders
            for (int i = 0; i < _hcd.FaderSaveData.FaderInfoList.Count; i++)
            {
                FaderInfo fi = _hcd.FaderSaveData.FaderInfoList[i];
                giveMidiFeedback(fi);
            }
        }

        /// <summary>
        /// Builds five messages per fader, each indexed by FaderNo cast to byte, with Value
        /// multiplied by 1.27 and truncated: 100 gives 127, 50 gives 63 (from 63.5), 0 gives 0.
        /// Only the dimmed and off flags differ between the message types.
        /// </summary>
        private void giveMidiFeedback(FaderInfo fi)
        {
            if (disableMidiFeedback) return;
            if (delegateMidiFeedback == null) return;

            MidiFeedbackInfo info;

            info = new MidiFeedbackInfo
            {
                MidiFuntionType = EMidiFunctionType.FADER_ON_OFF,
                MidiFunctionIndex = (byte)fi.FaderNo,
                Value = (byte)(fi.Value * 1.27),
                Color1 = fi.FeedbackColor,
                Color1_Dimmed = false,
                IsOff = false
            };
            delegateMidiFeedback?.Invoke(info);

            // Lit only at a Value of 100 or more; anything below is dimmed and off.
            info = new MidiFeedbackInfo
            {
                MidiFuntionType = EMidiFunctionType.TOUCH_DOWN_UP,
                MidiFunctionIndex = (byte)fi.FaderNo,
                Value = (byte)(fi.Value * 1.27),
                Color1 = fi.FeedbackColor,
                Color1_Dimmed = (fi.Value < 100) ? true : false,
                IsOff = (fi.Value < 100) ? true : false
            };
            delegateMidiFeedback?.Invoke(info);

            // Lit only when Value is exactly 50; any other value, such as 49 or 51, is dimmed and
            // off.
            info = new MidiFeedbackInfo
            {
                MidiFuntionType = EMidiFunctionType.ON_OFF,
                MidiFunctionIndex = (byte)fi.FaderNo,
                Value = (byte)(fi.Value * 1.27),
                Color1 = fi.FeedbackColor,
                Color1_Dimmed = (fi.Value == 50) ? false : true,
                IsOff = (fi.Value == 50) ? false : true
            };
            delegateMidiFeedback?.Invoke(info);

            // Lit only at a Value of 0 or below; any positive value is dimmed and off.
            info = new MidiFeedbackInfo
            {
                MidiFuntionType = EMidiFunctionType.TOGGLE,
                MidiFunctionIndex = (byte)fi.FaderNo,
                Value = (byte)(fi.Value * 1.27),
                Color1 = fi.FeedbackColor,
                Color1_Dimmed = (fi.Value > 0) ? true : false,
                IsOff = (fi.Value > 0) ? true : false
            };
            delegateMidiFeedback?.Invoke(info);

            // Lit when the fader is active and dimmed and off otherwise, independent of Value.
            info = new MidiFeedbackInfo
            {
                MidiFuntionType = EMidiFunctionType.SOLO_TOGGLE,
                MidiFunctionIndex = (byte)fi.FaderNo,
                Value = (byte)(fi.Value * 1.27),
                Color1 = fi.FeedbackColor,
                Color1_Dimmed = (fi.IsActive==true) ? false : true,
                IsOff = (fi.IsActive == true) ? false : true
            };
            delegateMidiFeedback?.Invoke(info);
        }

        /// <summary>
        /// Maps a moved control back to its FaderInfo by using FaderNo as the list index, ignores
        /// numbers outside the list, stores the new value and raises FaderValueChanged. The exact
        /// type comparison means a subclass of either fader control would be ignored.
        /// </summary>
        private void faderValueChangedIntern(object sender, EventArgs e)
        {
            if (_hcd == null) return;
            if (_hcd.FaderSaveData == null) return;
            if (_hcd.FaderSaveData.FaderInfoList == null) return;

            if (sender.GetType() == typeof(eucFader_V.Fader_V))
            {
                // Vertical layout

                eucFader_V.Fader_V fader = (eucFader_V.Fader_V)sender;

                if (fader.FaderNo < 0 || fader.FaderNo >= _hcd.FaderSaveData.FaderInfoList.Count)
                {
                    return;
                }

                FaderInfo fi = _hcd.FaderSaveData.FaderInfoList[(int)fader.FaderNo];
                fi.Value = fader.Value;

                // Raise event...
                OnFaderValueChanged(new FaderEventArgs(fi));
            }
            else if (sender.GetType() == typeof(albeRix.Fader_H))
            {
                // Horizontal layout

                albeRix.Fader_H fader = (albeRix.Fader_H)sender;

                if (fader.FaderNo < 0 || fader.FaderNo >= _hcd.FaderSaveData.FaderInfoList.Count)
                {
                    return;
                }

                FaderInfo fi = _hcd.FaderSaveData.FaderInfoList[(int)fader.FaderNo];
                fi.Value = fader.Value;

                // Raise event...
                OnFaderValueChanged(new FaderEventArgs(fi));
            }
        }

        /// <summary>
        /// Subscribers run first, then MIDI feedback is sent for the changed fader, so each change
        /// produces the same five messages that a rebuild sends.
        /// </summary>
        protected virtual void OnFaderValueChanged(FaderEventArgs e)
        {
            FaderValueChanged?.Invoke(this, e);
            giveMidiFeedback(e.Fi);
        }

        /// <summary>
        /// Can be called from any thread: off the UI thread it re-enters itself through Invoke,
        /// which blocks until the UI thread has run it. Only the first control with a matching
        /// FaderNo is changed. If that fader is not shown because it is inactive and Show All is
        /// off, nothing is updated here, not even FaderInfoList.
        /// </summary>
        public void SetFaderValueExtern(int FaderNo, int Value)
        {
            if (flp.InvokeRequired)
            {
                flp.Invoke(new MethodInvoker(() => SetFaderValueExtern(FaderNo, Value)));
            }
            else
            {
                foreach (Control ctl in flp.Controls)
                {
                    if (ctl.GetType() == typeof(albeRix.Fader_H))
                    {
                        albeRix.Fader_H fader = (albeRix.Fader_H)ctl;
                        if (fader.FaderNo == FaderNo)
                        {
                            fader.Value = Value;
                            break;
                        }
                    }
                    else if (ctl.GetType() == typeof(eucFader_V.Fader_V))
                    {
                        eucFader_V.Fader_V fader = (eucFader_V.Fader_V)ctl;
                        if (fader.FaderNo == FaderNo)
                        {
                            fader.Value = Value;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same lookup and threading as SetFaderValueExtern, but it adds delta to the control's
        /// current value; no clamping is done here, so range handling is left to the fader control.
        /// </summary>
        public void SetFaderValueExternRelative(int FaderNo, int delta)
        {
            if (flp.InvokeRequired)
            {
                flp.Invoke(new MethodInvoker(() => SetFaderValueExternRelative(FaderNo, delta)));
            }
            else
            {
                foreach (Control ctl in flp.Controls)
                {
                    if (ctl.GetType() == typeof(albeRix.Fader_H))
                    {
                        albeRix.Fader_H fader = (albeRix.Fader_H)ctl;
                        if (fader.FaderNo == FaderNo)
                        {
                            fader.Value = fader.Value + delta;
                            break;
                        }
                    }
                    else if (ctl.GetType() == typeof(eucFader_V.Fader_V))
                    {
                        eucFader_V.Fader_V fader = (eucFader_V.Fader_V)ctl;
                        if (fader.FaderNo == FaderNo)
                        {
                            fader.Value = fader.Value + delta;
                            break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Applies Value unchanged to every fader in MasterDimmer mode; several such faders all get
        /// the same value, and with none nothing happens.
        /// </summary>
        public void SetMasterDimmerFaderValueExtern(int Value)
        {
            if (_hcd == null) return;
            if (_hcd.FaderSaveData == null) return;
            if (_hcd.FaderSaveData.FaderInfoList == null) return;

            // Find dimmer Master Faders...
            foreach (FaderInfo fi in _hcd.FaderSaveData.FaderInfoList)
            {
                if (fi.FaderMode == EFaderMode.MasterDimmer)
                {
                    SetFaderValueExtern(fi.FaderNo, Value);
                }
            }
        }

        /// <summary>
        /// Converts Value with (Value + 100) / 2 before passing it to every MasterSpeed fader: -100
        /// gives 0, 0 gives 50, 100 gives 100, and 25 gives 62 through integer division.
        /// </summary>
        public void SetMasterSpeedFaderValueExtern(int Value)
        {
            if (_hcd == null) return;
            if (_hcd.FaderSaveData == null) return;
            if (_hcd.FaderSaveData.FaderInfoList == null) return;

            // Find speed Master Faders...
            foreach (FaderInfo fi in _hcd.FaderSaveData.FaderInfoList)
            {
                if (fi.FaderMode == EFaderMode.MasterSpeed)
                {
                    SetFaderValueExtern(fi.FaderNo, ((Value + 100) / 2));
                }
            }
        }

        /// <summary>
        /// Does nothing unless the user has the fader settings right. On OK the dialog's data
        /// replaces FaderSaveData and the faders are rebuilt; unlike the HardwareConfigData setter,
        /// no reset to startup values happens here.
        /// </summary>
        private void btnSettings_Click(object sender, EventArgs e)
        {
            if (!Permissions.RequestUserRight(UserRightFlags.FADER_SETTINGS_ENABLED)) return;

            FaderPanelSettings sf = new FaderPanelSettings(_hcd);
            if (sf.ShowDialog(this) == DialogResult.OK)
            {
                _hcd.FaderSaveData = sf.GetData();

                // Rebuild form...
                BuildFaders();
            }
        }

        /// <summary>
        /// Persists the choice and rebuilds, so hidden inactive faders appear or disappear
        /// immediately.
        /// </summary>
        private void chkBoxShowAll_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Actual.FAD_ShowAllFaders = chkBoxShowAll.Checked;
            BuildFaders();
        }

        /// <summary>
        /// The window position is saved on every close attempt. A user close is cancelled and the
        /// form hidden, so the same instance and its faders remain for the next Show(owner). On
        /// shutdown, owner, MDI or application exit the current visibility is stored as the startup
        /// flag and the close proceeds; other reasons close without touching that flag.
        /// </summary>
        private void FaderPanel_FormClosing(object sender, FormClosingEventArgs e)
        {
            iuFormPositionUtils.SaveWindowPosition(this, Settings.Actual.FAD_FormPositionPatameters);

            switch (e.CloseReason)
            {
                case CloseReason.UserClosing:
                    {
                        e.Cancel = true;
                        this.Hide();
                        break;
                    }
                case CloseReason.WindowsShutDown:
                case CloseReason.MdiFormClosing:
                case CloseReason.FormOwnerClosing:
                case CloseReason.ApplicationExitCall:
                    {
                        Settings.Actual.FAD_ShowFormAtStartup = Visible;
                    }
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Persists the orientation and rebuilds, because each orientation uses a different fader
        /// control type.
        /// </summary>
        private void chkBoxVertical_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chkBox = (CheckBox)sender;
            vertical = chkBox.Checked;
            Settings.Actual.FAD_FaderOrientationVertical = vertical;
            BuildFaders();
        }

        /// <summary>
        /// Draws the theme's form border on every repaint.
        /// </summary>
        private void FaderPanel_Paint(object sender, PaintEventArgs e)
        {
            Themes.DrawFormBorder(sender, e.Graphics);
        }
    }
}
