/*
 * Connects the main form to the settings store, user permissions, licensing and hardware events.
 * Settings_Actual_PropertyChanged cuts a changed property name down to its first segment with
 * GetStringLinksVomPunkt. It then pushes the matching values into the desk, toolbar, MIDI ports,
 * Art-Net interface and analytics tracking, or all of them for "ALL". ConnectMidiPorts pairs one
 * port with each MIDI map entry, and EnableMidiReconnect then switches on reconnection for those
 * ports. The desk's show toggles flow the other way, into the settings. LicenseChangedCallback
 * closes the splash, updates the licensed feature and reports the license, then runs the expiry
 * check.
 */
using EnigmaHardwareConig;

using DMXOut;

using System;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Diagnostics;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using System.Collections.Concurrent;
using System.Windows.Forms;

using MidiIO;
using DMXInterface;

using Microsoft.Win32;
using evreVo;

using GoogleAnalyticsEventTracking;


namespace Enigma2Kxx
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Runs when the logged-in user changes. It refreshes the title bar and the user menu, then
        /// locks the desk unless the new user holds the ModifyDesk right, so desk editing always
        /// follows the user who is now active.
        /// </summary>
        void Permissions_UserChanged(object sender, UserPermissions.UserChangedEventArgs e)
        {
            SetTitelzeile();
            SetUserMenuActiveUser(e.NewUser);

            //Set the desk editable state...
            PrimaryDesk.DeskLocked = !UserPermissions.Permissions.CurrentUserHasRightFlag(UserPermissions.UserRightFlags.ModifyDesk);
        }

        //Event Code found here:
        //https://stackoverflow.com/questions/9335316/event-for-device-change
        void deviceChangedEvent(object sender, EventArrivedEventArgs e)
        {

            // These are the two event type codes this handler reacts to. The switch converts the
            // event's EventType property to a 16-bit integer and compares it with them.
            const int EVENT_TYPE_ARRIVAL = 2;
            const int EVENT_TYPE_REMOVE = 3;


            // Any event type other than arrival or removal matches no case and produces no sound.
            switch (Convert.ToInt16(e.NewEvent.Properties["EventType"].Value))
            {
                case EVENT_TYPE_ARRIVAL:
                    // A short high tone (2000 Hz, 50 ms) marks a device being plugged in. Removal
                    // gets a lower 500 Hz tone, so the two can be told apart by ear.
                    Console.Beep(2000, 50);
                    break;
                case EVENT_TYPE_REMOVE:
                    Console.Beep(500, 50);
                    break;
            }
        }


        // Handler for changing show test desks event
        private void PrimaryDesk_ShowTestDesksChanged(object sender, System.EventArgs e)
        {
            // Copies the desk's toggle into the settings. The GEN_ShowTestDesks branch of
            // Settings_Actual_PropertyChanged assigns the setting back to the desk, so this value
            // travels in both directions.
            EnigmaSettings.Settings.Actual.GEN_ShowTestDesks = PrimaryDesk.ShowTestDesks;
        }

        // Handler for changing show VLJ desks event
        private void PrimaryDesk_ShowVLJDesksChanged(object sender, System.EventArgs e)
        {
            // This is the same round trip as the test-desk toggle, using GEN_ShowVLJDesks.
            EnigmaSettings.Settings.Actual.GEN_ShowVLJDesks = PrimaryDesk.ShowVLJDesks;
        }

        // Handler for changing show gridheaders event
        private void PrimaryDesk_ShowGridHeadersChanged(object sender, System.EventArgs e)
        {
            // This is the same round trip for grid headers; note that the setting is named
            // GEN_ShowDeskGridheaders.
            EnigmaSettings.Settings.Actual.GEN_ShowDeskGridheaders = PrimaryDesk.ShowGridHeaders;
        }



        /// <summary>
        /// Closes every existing non-null port first, so each connect attempt below starts from a
        /// closed port. Port zz is paired with map entry zz by index, and the MIDI general send
        /// timeout is passed to every connection.
        /// </summary>
        private void ConnectMidiPorts()
        {
            //first close ports
            for (int zz = 0; zz < MidiPorts.Count; zz++)
            {
                if (MidiPorts[zz] != null)
                {
                    MidiPorts[zz].Close();
                }
            }

            // Grows the port list until it has at least one port per map entry; this method only
            // adds ports and never removes them. Example: with 1 port and 3 map entries, two new
            // MidiPort objects are appended, giving indexes 0 to 2.
            while (MidiPorts.Count < EnigmaSettings.Settings.Actual.MIDI_MAP_List.Count)
            {
                MidiPorts.Add(new MidiPort());
            }
            for (int zz = 0; zz < MidiPorts.Count; zz++)
            {
                if (MidiPorts[zz] != null)
                {
                    //Connect to Midi
                    MidiPorts[zz].ConnectAdvanced(EnigmaSettings.Settings.Actual.MIDI_MAP_List[zz].DeviceName, EnigmaSettings.Settings.Actual.MIDI_GEN_OutSendTimeout_ms, true, true);


                    // Register Callback for Connection State Changed                
                    MidiPorts[zz].ConnectionStateChanged -= MidiPort_ConnectionStateChanged;
                    // The removal just above keeps exactly one subscription per port when
                    // ConnectMidiPorts runs again on ports that are already wired. Without it,
                    // each call would add another copy, and every state change, received message
                    // and mapping change would be handled repeatedly.
                    MidiPorts[zz].ConnectionStateChanged += MidiPort_ConnectionStateChanged;

                    // Register Callback for Midi Received Event
                    MidiPorts[zz].DataReceived -= MidiReceive;
                    MidiPorts[zz].DataReceived += MidiReceive;

                    // Register Callback for Midi Mapping Changed Event
                    MidiPorts[zz].MappingChanged -= MidiMappingChanged;
                    MidiPorts[zz].MappingChanged += MidiMappingChanged;

                    //Midi Feedback Settings:
                    MidiPorts[zz].DisableFeedback = EnigmaSettings.Settings.Actual.MIDI_MAP_List[zz].DisableFeedback;
                    // The feedback values are set on the port before its mapping is imported.
                    MidiPorts[zz].LEDDimFactorPercent = EnigmaSettings.Settings.Actual.MIDI_MAP_List[zz].FeedbackLEDDimFactorPercent;
                    MidiPorts[zz].LED_RGBMaxBrightnessPercent = EnigmaSettings.Settings.Actual.MIDI_MAP_List[zz].FeedbackLEDMaxBrightnessPercent;

                    // Loads the map entry into the port's mapping. Settings_Actual_PropertyChanged
                    // imports it again whenever MIDI_MAP_List changes.
                    MidiPorts[zz].Mapping.Import(EnigmaSettings.Settings.Actual.MIDI_MAP_List[zz]);

                }

            }
        }

        /// <summary>
        /// Turns on automatic reconnection for each non-null port, passing 1000. This is kept apart
        /// from ConnectMidiPorts, so reconnection is switched on only when the caller asks for it
        /// after the ports are connected.
        /// </summary>
        private void EnableMidiReconnect()
        {
            //and enable reconnect:
            for (int zz = 0; zz < MidiPorts.Count; zz++)
            {
                if (MidiPorts[zz] != null)
                {
                    MidiPorts[zz].EnableAutoReconnect(1000);
                }
            }

        }

        /// <summary>
        /// Applies one changed setting. The property name is cut at its first dot, so a nested name
        /// such as "MIDI_MAP_List.X" reaches the MIDI_MAP_List branch. The name "ALL" runs every
        /// branch in order, from top to bottom. Each branch reads its value from
        /// EnigmaSettings.Settings.Actual rather than from the event, so the stored value at the
        /// time of the call is what gets applied.
        /// </summary>
        private void Settings_Actual_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            string sname = GetStringLinksVomPunkt(e.PropertyName);
            bool ALL = GetStringLinksVomPunkt(e.PropertyName) == "ALL";

            if (ALL || sname == "MIDI_MAP_List")
            {
                for (int zz = 0; zz < MidiPorts.Count; zz++)
                {
                    if (MidiPorts[zz] != null)
                    {

                        // Reconnects only when the configured device name differs from the one the
                        // port has open, so editing other fields of a map entry doesn't interrupt
                        // a working connection. Example: renaming entry 0 from device A to device
                        // B closes port 0 and connects it to B.
                        if (EnigmaSettings.Settings.Actual.MIDI_MAP_List[zz].DeviceName != MidiPorts[zz].ActualDeviceName)
                        {
                            MidiPorts[zz].Close();
                            MidiPorts[zz].ConnectAdvanced(EnigmaSettings.Settings.Actual.MIDI_MAP_List[zz].DeviceName, EnigmaSettings.Settings.Actual.MIDI_GEN_OutSendTimeout_ms, true, true);
                        }


                        //Midi Feedback Settings:
                        if (EnigmaSettings.Settings.Actual.MIDI_MAP_List[zz].DisableFeedback != MidiPorts[zz].DisableFeedback)
                        {
                            // Each feedback value is written only when it differs from the port's
                            // current one. The mapping below is imported on every pass, changed or
                            // not.
                            MidiPorts[zz].DisableFeedback = EnigmaSettings.Settings.Actual.MIDI_MAP_List[zz].DisableFeedback;
                        }
                        if (EnigmaSettings.Settings.Actual.MIDI_MAP_List[zz].FeedbackLEDMaxBrightnessPercent != MidiPorts[zz].LED_RGBMaxBrightnessPercent)
                        {
                            MidiPorts[zz].LED_RGBMaxBrightnessPercent = EnigmaSettings.Settings.Actual.MIDI_MAP_List[zz].FeedbackLEDMaxBrightnessPercent;
                        }
                        if (EnigmaSettings.Settings.Actual.MIDI_MAP_List[zz].FeedbackLEDDimFactorPercent != MidiPorts[zz].LEDDimFactorPercent)
                        {
                            MidiPorts[zz].LEDDimFactorPercent = EnigmaSettings.Settings.Actual.MIDI_MAP_List[zz].FeedbackLEDDimFactorPercent;
                        }

                        // The edited mapping goes to the port, as in ConnectMidiPorts.
                        MidiPorts[zz].Mapping.Import(EnigmaSettings.Settings.Actual.MIDI_MAP_List[zz]);

                    }
                }
            }

            if (ALL || sname == "GEN_DeskButtonSize")
            {
                // Resizes the desk buttons to the stored size.
                this.PrimaryDesk.SetDeskButtonSize(EnigmaSettings.Settings.Actual.GEN_DeskButtonSize);
            }


            //SETTINGS FOR SOUND2LIGHT
            if (ALL || sname.StartsWith("S2L"))
            {
                // Any setting whose name starts with "S2L" refreshes the sound-to-light settings
                // form when one exists. When the form is null, nothing happens.
                if (S2LSettingsForm != null)
                {
                    S2LSettingsForm.RefreshSettings();
                }
            }

            if (ALL || sname == "GEN_ShowMasterDimmerInToolbar")
            {
                // Shows or hides the master dimmer trackbar in the toolbar.
                this.trackBarMasterDimmer.Visible = EnigmaSettings.Settings.Actual.GEN_ShowMasterDimmerInToolbar;
            }

            if (ALL || sname == "GEN_ShowDeskButtonToolTips")
            {
                // Passes the tooltip setting straight to the desk.
                PrimaryDesk.ShowButtonToolTips = EnigmaSettings.Settings.Actual.GEN_ShowDeskButtonToolTips;
            }

            if (ALL || sname == "GEN_ShowDeskGridheaders")
            {
                PrimaryDesk.ShowGridHeaders = EnigmaSettings.Settings.Actual.GEN_ShowDeskGridheaders;
            }

            if (ALL || sname == "GEN_ShowVLJDesks")
            {
                PrimaryDesk.ShowVLJDesks = EnigmaSettings.Settings.Actual.GEN_ShowVLJDesks;
            }

            if (ALL || sname == "GEN_ShowTestDesks")
            {
                PrimaryDesk.ShowTestDesks = EnigmaSettings.Settings.Actual.GEN_ShowTestDesks;
            }

            if (ALL || sname == "GEN_ShowChuckNorrisFactsButton")
            {
                // The menu entry and the toolbar button both follow the same setting, so they are
                // always shown or hidden together.
                this.showChuckNorrisFactToolStripMenuItem.Visible = EnigmaSettings.Settings.Actual.GEN_ShowChuckNorrisFactsButton;
                this.toolStripButtonChuckNorris.Visible = EnigmaSettings.Settings.Actual.GEN_ShowChuckNorrisFactsButton;
            }

            if (ALL || sname == "GEN_ShowClock")
            {
                // Visibility and clock mode are separate branches, so changing one leaves the
                // other alone.
                this.toolStripClock.Visible = EnigmaSettings.Settings.Actual.GEN_ShowClock;
            }

            if (ALL || sname == "GEN_ClockStyle")
            {
                this.toolStripClock.ClockMode = EnigmaSettings.Settings.Actual.GEN_ClockStyle;
            }

            if (ALL || sname == "GEN_ColumnWidthModifyTable")
            {
                // Applies the column width to the program edit form's table.
                this.ProgramEditForm.ColumnWidth = EnigmaSettings.Settings.Actual.GEN_ColumnWidthModifyTable;
            }

            if (ALL || sname == "GA_GoogleAnalyticsAccount")
            {
                // The tracking account and the tracking on/off switch are applied in separate
                // branches, so either can change alone.
                GoogleAnalyticsEventTracking.GaEventTracking.Account = EnigmaSettings.Settings.Actual.GA_GoogleAnalyticsAccount;
            }

            if (ALL || sname == "GA_UseGoogleAnalytics")
            {
                GoogleAnalyticsEventTracking.GaEventTracking.EnableTracking = EnigmaSettings.Settings.Actual.GA_UseGoogleAnalytics;
            }

            if (ALL || sname == "ART_Enable")
            {
                // The Art-Net branches share one pattern: assign the setting to the interface,
                // read it back, and if the interface holds a different value, store that value in
                // the settings. If the interface keeps its old value instead of the new one, the
                // old value replaces the new one in the settings, so the two sides agree.
                DMXInterface.Settings.ArtNet.EnableArtNetCommunication = EnigmaSettings.Settings.Actual.ART_Enable;
                if (DMXInterface.Settings.ArtNet.EnableArtNetCommunication != EnigmaSettings.Settings.Actual.ART_Enable)
                { EnigmaSettings.Settings.Actual.ART_Enable = DMXInterface.Settings.ArtNet.EnableArtNetCommunication; }
            }

            if (ALL || sname == "ART_ArtPoll_Interval_ms")
            {
                // This follows the same read-back pattern as above, for the poll interval.
                DMXInterface.Settings.ArtNet.ArtPollInterval_ms = EnigmaSettings.Settings.Actual.ART_ArtPoll_Interval_ms;
                if (DMXInterface.Settings.ArtNet.ArtPollInterval_ms != EnigmaSettings.Settings.Actual.ART_ArtPoll_Interval_ms)
                { EnigmaSettings.Settings.Actual.ART_ArtPoll_Interval_ms = DMXInterface.Settings.ArtNet.ArtPollInterval_ms; }
            }

            if (ALL || sname == "ART_ArtPoll_BroadcastMode")
            {
                // The broadcast mode is copied into a local of type EArtPollBroadcastMode before
                // it is applied. The read-back that follows compares the interface's value with
                // the stored one.
                ArtNET.ArtNetCommunication.EArtPollBroadcastMode flags = EnigmaSettings.Settings.Actual.ART_ArtPoll_BroadcastMode;
                DMXInterface.Settings.ArtNet.ArtPollBroadcastMode = flags;
                if (DMXInterface.Settings.ArtNet.ArtPollBroadcastMode != EnigmaSettings.Settings.Actual.ART_ArtPoll_BroadcastMode)
                { EnigmaSettings.Settings.Actual.ART_ArtPoll_BroadcastMode = DMXInterface.Settings.ArtNet.ArtPollBroadcastMode; }
            }

            if (ALL || sname == "ART_Max_Send_Interval_ms")
            {
                // This follows the same read-back pattern, for the maximum send interval.
                DMXInterface.Settings.ArtNet.MaxSendInterval_ms = EnigmaSettings.Settings.Actual.ART_Max_Send_Interval_ms;
                if (DMXInterface.Settings.ArtNet.MaxSendInterval_ms != EnigmaSettings.Settings.Actual.ART_Max_Send_Interval_ms)
                { EnigmaSettings.Settings.Actual.ART_Max_Send_Interval_ms = DMXInterface.Settings.ArtNet.MaxSendInterval_ms; }
            }

            if (ALL || sname == "ART_Synchronize_Dmx")
            {
                // This follows the same read-back pattern, for DMX synchronisation.
                DMXInterface.Settings.ArtNet.SynchronizeDmx = EnigmaSettings.Settings.Actual.ART_Synchronize_Dmx;
                if (DMXInterface.Settings.ArtNet.SynchronizeDmx != EnigmaSettings.Settings.Actual.ART_Synchronize_Dmx)
                { EnigmaSettings.Settings.Actual.ART_Synchronize_Dmx = DMXInterface.Settings.ArtNet.SynchronizeDmx; }
            }

            if (ALL || sname == "ART_RemoteControlNet")
            {
                // Builds a PortAddress from all three stored parts but checks only the net. If the
                // address holds a different net than the one stored, that net is written to the
                // settings. The subnet and universe branches below do the same for their own part.
                // Under "ALL", each of them builds its address from the values as already
                // corrected by the branch before it.
                ArtNET.PortAddress rcp = new ArtNET.PortAddress(EnigmaSettings.Settings.Actual.ART_RemoteControlNet, EnigmaSettings.Settings.Actual.ART_RemoteControlSubNet, EnigmaSettings.Settings.Actual.ART_RemoteControlUni);
                if (rcp.Net != EnigmaSettings.Settings.Actual.ART_RemoteControlNet)
                { EnigmaSettings.Settings.Actual.ART_RemoteControlNet = rcp.Net; }
            }
            if (ALL || sname == "ART_RemoteControlSubNet")
            {
                ArtNET.PortAddress rcp = new ArtNET.PortAddress(EnigmaSettings.Settings.Actual.ART_RemoteControlNet, EnigmaSettings.Settings.Actual.ART_RemoteControlSubNet, EnigmaSettings.Settings.Actual.ART_RemoteControlUni);
                if (rcp.SubNet != EnigmaSettings.Settings.Actual.ART_RemoteControlSubNet)
                { EnigmaSettings.Settings.Actual.ART_RemoteControlSubNet = rcp.SubNet; }
            }
            if (ALL || sname == "ART_RemoteControlUni")
            {
                ArtNET.PortAddress rcp = new ArtNET.PortAddress(EnigmaSettings.Settings.Actual.ART_RemoteControlNet, EnigmaSettings.Settings.Actual.ART_RemoteControlSubNet, EnigmaSettings.Settings.Actual.ART_RemoteControlUni);
                if (rcp.Universe != EnigmaSettings.Settings.Actual.ART_RemoteControlUni)
                { EnigmaSettings.Settings.Actual.ART_RemoteControlUni = rcp.Universe; }
            }


            if (ALL || sname == "ART_RemoteControlStartAddress")
            {
                // Keeps the start address within 1 to 512. Example: 0 becomes 1, 600 becomes 512,
                // and 100 stays 100.
                if (EnigmaSettings.Settings.Actual.ART_RemoteControlStartAddress < 1)
                {
                    EnigmaSettings.Settings.Actual.ART_RemoteControlStartAddress = 1;
                }
                if (EnigmaSettings.Settings.Actual.ART_RemoteControlStartAddress > 512)
                {
                    EnigmaSettings.Settings.Actual.ART_RemoteControlStartAddress = 512;
                }
            }
            if (ALL || sname == "ART_EnableRemoteControl")
            {
                // When enabled, the interface receives a remote-control address assembled from the
                // net, subnet and universe stored at this moment. When disabled, it receives null.
                // Under "ALL", this branch runs after the three corrections above, so it uses
                // their corrected values.
                if (EnigmaSettings.Settings.Actual.ART_EnableRemoteControl)
                {
                    DMXInterface.Settings.ArtNet.RemoteControlPortAddress = new ArtNET.PortAddress(EnigmaSettings.Settings.Actual.ART_RemoteControlNet, EnigmaSettings.Settings.Actual.ART_RemoteControlSubNet, EnigmaSettings.Settings.Actual.ART_RemoteControlUni);
                }
                else
                {
                    DMXInterface.Settings.ArtNet.RemoteControlPortAddress = null;
                }
            }


        }

        /// <summary>
        /// Gets the part of a string before the first existence of a '.' character.
        /// if '.' does not exist in string, then the return value is the imput string
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string GetStringLinksVomPunkt(string str)
        {
            // IndexOf returns -1 when there is no dot. Because the test is pos > 0, a dot at
            // position 0 also returns the whole string. Examples: "ART_Enable" returns
            // "ART_Enable", "MIDI_MAP_List.X" returns "MIDI_MAP_List", and ".X" returns ".X".
            int pos = str.IndexOf('.');
            if (pos > 0)
            {
                return str.Substring(0, pos);
            }
            else
            {
                return str;
            }
        }

        /// <summary>
        /// Logs a message to the trace listener and updates the splash Screen status text (if a splash screen is visiable)
        /// </summary>
        /// <param name="message"></param>
        void DebugToLogAndSetSplashText(string message, evreVo.LogLevel level, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            //if the splash screen is available, set the status text
            if (splashForm != null)
            {
                // The splash text is updated before logging. When no splash form exists, the
                // message goes only to the log.
                splashForm.SetStatusText(message);
            }

            // The caller-info parameters are filled in at each call site and passed on, so the log
            // entry names the caller's member, file and line rather than this helper.
            evreVo.DebugLog.WriteLogEntry(message, level, memberName, sourceFilePath, sourceLineNumber);
        }


        /// <summary>
        /// Each step that touches a form checks InvokeRequired, so the callback works whether it
        /// runs on the UI thread or on another thread. The expiry check runs last, after the splash
        /// has closed.
        /// </summary>
        void LicenseChangedCallback()
        {
            //close the splash form, we have a license...
            if (splashForm != null)
            {
                if (splashForm.InvokeRequired)
                {
                    splashForm.Invoke((Action)(() =>
                    {
                        // ShowSplash is called with 3000 and false just before the splash form is
                        // closed. Both run on the splash form's own thread.
                        splashForm.ShowSplash(3000, false);
                        splashForm.Close();
                    }));
                }
                else
                {
                    splashForm.ShowSplash(3000, false);
                    splashForm.Close();
                }
            }

            if (this.InvokeRequired)
            {
                this.Invoke((Action)(() =>
                {
                    // The licensed feature is enabled or disabled on the main form's thread,
                    // according to isShazamAllowed.
                    EnableDisableShazam(isShazamAllowed());
                }));
            }
            else
            {
                EnableDisableShazam(isShazamAllowed());
            }

            // A license number of 0 is reported as a "Removed" event. Otherwise the event carries
            // the product edition as its label, plus the number and name. Both events pass -1 as
            // the value.
            if (License.LicenseInfo.Number == 0x0)
            {
                GoogleAnalyticsEventTracking.GaEventTracking.SendEvent("License", "Removed", null, -1);
            }
            else
            {
                GoogleAnalyticsEventTracking.GaEventTracking.SendEvent("License", License.LicenseInfo.ProductEdition.ToString(), License.LicenseInfo.Number.ToString() + " " + License.LicenseInfo.Name, -1);
            }

            CheckLicenseForSoonExpiration();
        }


        /// <summary>
        /// Checks whether the license expires soon and shows a warning if so.
        /// </summary>
        void CheckLicenseForSoonExpiration()
        {
            // Starts from an empty string and appends one line for each limit that is close, so
            // the dialog appears only if at least one limit triggered.
            string licenseExpirationText = string.Empty;
            if (License.LicenseInfo.IsTimeLimited)
            {
                double daysToExpire = (License.LicenseInfo.ExpirationDate - DateTime.Now).TotalDays;
                // The cast truncates toward zero. Example: 5.7 days left gives "Only 5 days
                // left!", 31.9 days still warns, and exactly 32 does not. An expiry half a day ago
                // gives -0.5, which prints as 0.
                if (daysToExpire < 32)
                {
                    licenseExpirationText = licenseExpirationText + Environment.NewLine + "Only " + ((int)daysToExpire).ToString() + " days left!";
                }
            }
            if (License.LicenseInfo.IsStartCountLimited)
            {
                // Warns from 9 remaining starts downward. A license limited by both time and start
                // count can produce both lines.
                if (License.LicenseInfo.RemainingProgramStarts < 10)
                {
                    licenseExpirationText = licenseExpirationText + Environment.NewLine + "Only " + License.LicenseInfo.RemainingProgramStarts.ToString() + " program starts left!";
                }
            }

            //if something is in the warning message, then show a warning dialog...
            if (licenseExpirationText != string.Empty)
            {
                // The heading is put before the collected lines. The closing paragraph names the
                // fallback edition the license will turn into.
                licenseExpirationText = "Your License will expire soon!" + licenseExpirationText;
                licenseExpirationText = licenseExpirationText + Environment.NewLine + Environment.NewLine + "Please contact support@lightdesk.example to get a license update. Otherwise your license will turn into " + License.LicenseInfo.FallbackProductEdition.ToString() + "-Edition after expiration!";
                evreVo.DebugLog.WriteLogEntry(licenseExpirationText, evreVo.LogLevel.Warning);

                try
                {
                    // Invoke needs a window handle. Before the main form's handle exists, the box
                    // is shown without an owner.
                    if (this.IsHandleCreated)
                    {
                        this.Invoke((Action)(() =>
                        {
                            MessageBox.Show(this, licenseExpirationText, "Enigma 2Kxx License will expire soon...!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }));
                    }
                    else
                    {
                        MessageBox.Show(licenseExpirationText, "Enigma2Kxx License will expire soon...!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                catch (Exception e)
                {
                    // A failure to show the dialog is logged rather than thrown, so the license
                    // callback still completes.
                    evreVo.DebugLog.WriteLogException(e, "Error showing license expiration MessageBox!", evreVo.LogLevel.Error, true);
                }
            }
        }

        /// <summary>
        /// Copies the flat S2L_ settings into a new sound-to-light settings object. The nested
        /// initializers, such as S2LChannelSettings = { ... } and SpectrumSelectionFirstFreq = {
        /// [0] = ... }, create no objects; they set members and indexers on instances that the
        /// Settings constructor must already have created. Each of the four arrays therefore needs
        /// at least eight slots, indexes 0 to 7, one per spectrum selection.
        /// </summary>
        EnigmaSoundToLight.SoundToLight.Settings LoadS2LSettings()
        {
            // Reports progress to the splash screen as well as the log.
            DebugToLogAndSetSplashText("Loading S->L user settings...", evreVo.LogLevel.Debug);
            var s2lSettings = new EnigmaSoundToLight.SoundToLight.Settings()
            {
                SelectedAudioDeviceID = EnigmaSettings.Settings.Actual.S2L_AudioDeviceID,

                AnalysisFrequency_Hz = EnigmaSettings.Settings.Actual.S2L_AnalysisFrequency_Hz,

                 VolumeM1View_GainCorrection_dB = EnigmaSettings.Settings.Actual.S2L_VolumeGainCorrection,
                 VolumeM1View_RiseTime_s = EnigmaSettings.Settings.Actual.S2L_VolumeRiseTime,
                 VolumeM1View_FallTime_s = EnigmaSettings.Settings.Actual.S2L_VolumeFallTime,

                 SpectrumFilterHoldMinVolumeDB = EnigmaSettings.Settings.Actual.S2L_SpectrumFilterHoldMinVolumeDB,

                 SpectrumBarActivationDeltaDB = EnigmaSettings.Settings.Actual.S2L_SpectrumBarActivationDeltaDB,
                 SpectrumBarDeactivationDeltaDB = EnigmaSettings.Settings.Actual.S2L_SpectrumBarDeactivationDeltaDB,

                 FilterFast_RampDown = EnigmaSettings.Settings.Actual.S2L_FilterFast_RampDown,
                 FilterFast_RampUp = EnigmaSettings.Settings.Actual.S2L_FilterFast_RampUp,

                 FilterSlow_RampUp = EnigmaSettings.Settings.Actual.S2L_FilterSlow_RampUp,
                 FilterSlow_RampDown = EnigmaSettings.Settings.Actual.S2L_FilterSlow_RampDown,

                 S2LSlowMinCycleCount = EnigmaSettings.Settings.Actual.S2L_SlowMinCycleCount,

                 PulseLowMidHighMinCycleCount = EnigmaSettings.Settings.Actual.S2L_PulseLowMidHighMinCycleCount,

                 S2LChannelSettings =
                {

                    SpectrumSelectionFirstFreq =
                    {
                        [0] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayFirst_0,
                        [1] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayFirst_1,
                        [2] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayFirst_2,
                        [3] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayFirst_3,
                        [4] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayFirst_4,
                        [5] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayFirst_5,
                        [6] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayFirst_6,
                        [7] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayFirst_7,
                    },
                    SpectrumSelectionLastFreq =
                    {
                        [0] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayLast_0,
                        [1] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayLast_1,
                        [2] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayLast_2,
                        [3] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayLast_3,
                        [4] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayLast_4,
                        [5] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayLast_5,
                        [6] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayLast_6,
                        [7] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayLast_7,
                    },

                    SelectionThresholdBarOnPercentage =
                    {
                        [0] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOnPersentage_0,
                        [1] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOnPersentage_1,
                        [2] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOnPersentage_2,
                        [3] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOnPersentage_3,
                        [4] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOnPersentage_4,
                        [5] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOnPersentage_5,
                        [6] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOnPersentage_6,
                        [7] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOnPersentage_7,
                    },
                    SelectionThresholdBarOffPercentage =
                    {
                        [0] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOffPersentage_0,
                        [1] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOffPersentage_1,
                        [2] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOffPersentage_2,
                        [3] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOffPersentage_3,
                        [4] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOffPersentage_4,
                        [5] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOffPersentage_5,
                        [6] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOffPersentage_6,
                        [7] = EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOffPersentage_7,
                    }
                }
            };
            // Returns the new object without applying it anywhere; the caller decides where it
            // goes.
            return s2lSettings;
        }

    }
}
