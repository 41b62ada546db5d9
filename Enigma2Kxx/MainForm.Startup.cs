/*
 * Builds and starts the main window in a fixed order. It sets up logging, the license and a splash
 * screen, then loads the settings file and writes startup values back to it. It picks the active
 * user, builds a version string and sets help and analytics. If the settings ask for it, it runs
 * an update check while a background thread polls the license. It then copies settings into the
 * DMX, program engine, MIDI, desk, sound-to-light, song detection and fader modules and loads a
 * hardware configuration. Each step depends on state set by an earlier one, and the splash screen
 * reports progress until it is closed at the end.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Management;
using System.Reflection;
using System.IO;

using System.Windows.Forms;

using System.ComponentModel;
using MidiIO;
using evreVo;
using iuInternetUpdate;
using eucDesk;
using allaNixForm;
using eucMasterEditForm;
using Microsoft.Win32;
using eucFaderPanel;
using System.Linq;
using ArtNET;
using static USBNotification.UsbNotification;
using USBNotification;
using HardwareConfigData;
using DMXInterface;
using TelteTro;
using ProgramEngine;
using ralriVia;
using Shazam;
using ModelAssignements;
using SplashScreen;
using belneVio;
using UserPermissions;
using EnigmaSoundToLight.Properties;
using EnigmaSoundToLight;
using Syroot.Windows.IO;
using GoogleAnalyticsEventTracking;
using System.Diagnostics;
using JalnoVia;
using ByteSizeLib;
using EnigmaSettings;
using Enigma2Kxx.Properties;
using FileUtils;
using License;
using lorleTix;
using normeRo;
using Settings = EnigmaSettings.Settings;

namespace Enigma2Kxx
   {
   public partial class MainForm : Form
      {

      #region Fields and Properties
      /// <summary>
      /// Both flags start false, and nothing in this constructor sets either of them.
      /// </summary>
      internal bool showShazamTrackListAfterloading = false;
      internal bool showShazamSoundToLightSettingsFormAfterloading = false;

      #endregion fields and propetys

      #region Main Form Constructor
      public MainForm()
         {
         // The using block ties the HourGlass object to this logging and license section, so it is
         // disposed at the closing brace even if a step throws.
         using (new TelteTro.iuClassUtils.HourGlass())
            {
            // The log goes to RoamingAppData\<company>\<product>\Enigma.log at Debug level. The
            // two delegates let the log component use the same theme colouring and form border as
            // the rest of the UI.
            DebugLog.Initialize(
             System.IO.Path.Combine(KnownFolders.RoamingAppData.ExpandedPath,
             Application.CompanyName, Application.ProductName, "Enigma.log"), LogLevel.Debug,
             false, new DebugLog.SetTheme(Themes.SetControlColor), new DebugLog.DrawFormBorder(Themes.DrawFormBorder));
            // 20000000 bytes, about 20 MB.
            DebugLog.MaxLogFileSize = 20000000;
            DebugLog.WriteSeperatorLine('-');
            DebugLog.WriteLogEntry("Application Startup...");
            DebugLog.WriteLogEntry("Logging to: " + DebugLog.LogFileName);
            DebugLog.WriteLogEntry("MaxLogSize: " + DebugLog.MaxLogFileSize.ToString() + " Bytes");
            DebugLog.WriteLogEntry("Machine:    " + Environment.MachineName);
            DebugLog.WriteLogEntry("User:       " + Environment.UserDomainName + @"\" + Environment.UserName);
            DebugLog.WriteLogEntry("Processors: " + Environment.ProcessorCount.ToString());
            DebugLog.WriteLogEntry("OS:         " + Environment.OSVersion.VersionString + " (" + Environment.OSVersion.Version.ToString() + ")");
            DebugLog.WriteLogEntry("CLR:        " + Environment.Version.ToString());
            DebugLog.WriteLogEntry("VirtualScreen: " + SystemInformation.VirtualScreen.ToString());
            // One line per monitor with its index, bounds and working area. The primary monitor is
            // marked so that multi-screen position problems can be read from the log.
            for (int i = 0; i < Screen.AllScreens.Length; i++)
               {
               string PrimaryText = Screen.AllScreens[i].Primary ? " <<== IsPrimary" : string.Empty;
               DebugLog.WriteLogEntry("Screen " + i.ToString() + " Bounds: " + Screen.AllScreens[i].Bounds.ToString() + " WorkingArea: " + Screen.AllScreens[i].WorkingArea.ToString() + PrimaryText, LogLevel.Information);
               }
            // The callback is assigned before Initialize, so a license change raised during
            // initialization already reaches it.
            LicenseInfo.LicenseChangedCallback = LicenseChangedCallback;
            LicenseInfo.Initialize();
            Themes.SelectedTheme = Theme.WindowsStandard;
            }

         // The splash is shown and pumped with DoEvents before InitializeComponent, so it can
         // paint while the form builds its controls.
         splashForm = new SplashScreen.SplashScreen();
         splashForm.VersionString = "V" + InternetUpdate.VersionToString(InternetUpdate.GetApplicationVersion());
         splashForm.ShowSplash(3000);
         Application.DoEvents();
         DebugToLogAndSetSplashText("Initializing Components", LogLevel.Debug);
         InitializeComponent();
         using (TelteTro.iuClassUtils.HourGlass hg = new TelteTro.iuClassUtils.HourGlass())
            {
            // The handler is subscribed and Filename is set before Init and Load, so the load uses
            // the right file and any change notifications from loading or from the assignments
            // below reach the handler.
            Settings.PropertyChanged += Settings_Actual_PropertyChanged;
            Settings.Filename = System.IO.Path.Combine(KnownFolders.RoamingAppData.ExpandedPath, Application.CompanyName, Application.ProductName, "Settings.dat");
            DebugToLogAndSetSplashText("Loading application settings from " + Settings.Filename, LogLevel.Information);
            Settings.Init();
            Settings.Load();
            // check if last run crashed
            if (Settings.Actual.GEN_LastRunCrashed)
               {
               // The flag read here is the value saved by the previous run. This run overwrites it
               // just below.
               DebugToLogAndSetSplashText("App crashed at last run!", LogLevel.Error);
               }
            // set initial settings here, before they are used
            Settings.Actual.SHAZAM_EnableAutoDetection = false;
            // These assignments override whatever was loaded, so every start begins with song
            // auto-detection off and its form hidden.
            Settings.Actual.SHAZAM_ShowFormAtStartup = false;
            // Saved as true at once, so a later start sees true unless something sets it back to
            // false before this process ends.
            Settings.Actual.GEN_LastRunCrashed = true;
            Settings.Save();
            // Logs in the highest user that needs no password. UserChanged is subscribed only
            // after this first SetUser call.
            Permissions.SetUser(Permissions.GetHighestUserWithoutPass());
            SetUserMenuActiveUser(Permissions.CurrentUser);
            Permissions.UserChanged += Permissions_UserChanged;

            // The saved position is restored before the splash is tied to this form through
            // MasterForm.
            iuFormPositionUtils.RestoreWindowPosition(this, Settings.Actual.GEN_MainFormPositionPatameters);
            splashForm.MasterForm = this;

            DebugToLogAndSetSplashText("Setting Theme", LogLevel.Debug);
            Themes.SetControlColor(this);
            ApplicationVersion = InternetUpdate.GetApplicationVersion();
            // The build number counts days since 2000-01-01, and 864000000000 ticks make one day.
            // The revision counts two-second steps, at 20000000 ticks each. For example, Build 100
            // and Revision 1800 give 100 days plus 3600 seconds after the base.
            DateTime dt = new DateTime(2000, 1, 1).Add(new TimeSpan(
                                864000000000 * ApplicationVersion.Build // days in ticks
                                + 20000000 * ApplicationVersion.Revision)); // 2*seconds in ticks
            string BuildDateString = dt.ToString();
            VersionString = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute((Assembly.GetEntryAssembly()), typeof(AssemblyCompanyAttribute), false)).Company + " " +
                            ((AssemblyProductAttribute)Attribute.GetCustomAttribute((Assembly.GetEntryAssembly()), typeof(AssemblyProductAttribute), false)).Product +
                            "   V" + InternetUpdate.VersionToString(ApplicationVersion) + "   Build: " + BuildDateString + "   " +
                            ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute((Assembly.GetEntryAssembly()), typeof(AssemblyCopyrightAttribute), false)).Copyright;
            DebugToLogAndSetSplashText("Application Version = " + VersionString, LogLevel.Information);
            }
         // Two help file locations are set: one under the parent of the startup folder and one
         // under the startup folder itself.
         EnigmaHelp_HelpNDoc.EnigmaHelp.HelpFile = System.IO.Path.Combine(Directory.GetParent(Application.StartupPath).FullName, "Help", "Enigma2Kxx.chm");
         EnigmaHelp_HelpNDoc.EnigmaHelp.HelpFile2 = System.IO.Path.Combine(Application.StartupPath, "Help", "Enigma2Kxx.chm");

         // Start GA
         DebugToLogAndSetSplashText("ClientID: " + GaEventTracking.ClientGuid.ToString(), LogLevel.Debug);
         // The account and the enable flag are set before the first event is sent, so the startup
         // event follows the loaded settings.
         GaEventTracking.Account = Settings.Actual.GA_GoogleAnalyticsAccount;
         GaEventTracking.EnableTracking = Settings.Actual.GA_UseGoogleAnalytics;
         GaEventTracking.SendEvent("Status", "Application Startup");
         // Check Internet Update
         if (Settings.Actual.IU_UpdateAutoCheckAtStartup)
            {
            DebugToLogAndSetSplashText("Searching for Internet Update...", LogLevel.Information);
            DebugLog.WriteLogEntry("VersionFileUrl: " + Settings.Actual.IU_VersionFileUrlRelease, LogLevel.Debug);
            DebugToLogAndSetSplashText("Creating License Poll Thread for Internet Update", LogLevel.Debug);
            // While the update dialog runs on this thread, this background thread reads
            // AllowedOutputAdresses once a second. IsBackground means it cannot keep the process
            // alive.
            Thread licThread = new Thread(() =>
               {
               try
                  {
                  DebugLog.WriteLogEntry("Entering License Poll Thread for Internet Update", LogLevel.Debug);
                  while (true)
                     {
                     int allowedOutputAdresses = LicenseInfo.AllowedOutputAdresses;
                     Thread.Sleep(1000);     // adjust to best performance and tightest security
                     }
                  }
               catch (System.Threading.ThreadAbortException)
                  {
                  // Reached when the Abort call below stops the loop.
                  DebugLog.WriteLogEntry("Exiting License Poll Thread for Internet Update", LogLevel.Debug);
                  }
               return;
               })
               { IsBackground = true, Name = "iuLicThread" };
            DebugToLogAndSetSplashText("Starting License Poll Thread for Internet Update", LogLevel.Debug);
            licThread.Start();
            DebugToLogAndSetSplashText("Starting Internet Update", LogLevel.Information);
            // The result carries the update status, any exception and the user's new auto-check
            // choice. All three are used after the poll thread is stopped.
            InternetUpdateResult result = InternetUpdate.ShowUpdateDialogIfUpdateAvailable(
                    Settings.Actual.IU_UpdateAutoCheckAtStartup, 
                    false, 
                    false, 
                    false, 
                    Settings.Actual.IU_VersionFileUrlRelease, 
                    null, 
                    null, 
                    null,
                    null,
                    ((AssemblyProductAttribute)Attribute.GetCustomAttribute((Assembly.GetEntryAssembly()), typeof(AssemblyProductAttribute), false)).Product,
                    null, null);
            
            ((Form)splashForm).Update();
            DebugToLogAndSetSplashText("Aborting License Poll Thread for Internet Update", LogLevel.Debug);
            // The license poll thread is stopped once the update call has returned.
            licThread.Abort();
            licThread = null;
            
            DebugToLogAndSetSplashText("Internet Update Status: " + result.UpdateStatus.ToString(), LogLevel.Information);
            if (result.Exception != null)
               {
               DebugLog.WriteLogException(result.Exception, "Internet Update Error: ");
               }
            // Writes the dialog's checkbox state back into the settings, so turning auto-check off
            // in the dialog skips this block on later starts.
            Settings.Actual.IU_UpdateAutoCheckAtStartup = result.NewAutoUpdateCheckboxState;
            }
         else
            {
            DebugLog.WriteLogEntry("Searching for internet update at startup is disabled! Please use manual internet update an set checkbox for searching at startup...", LogLevel.Warning);
            }

         using (TelteTro.iuClassUtils.HourGlass hg = new TelteTro.iuClassUtils.HourGlass())
            {
            // Created here because the program engine handlers below subscribe its methods.
            ActiveProgramsView = new ActiveProgramsViewForm();
            DebugToLogAndSetSplashText("Copying settings to modules", LogLevel.Debug);
            // Settings are copied into the DMX module before the hardware configuration is loaded
            // and the interfaces are connected below.
            DMXInterface.Settings.Global.BreakTime_us = Settings.Actual.DMX_BreakTime_us;
            DMXInterface.Settings.Global.MarkAfterBreak_us = Settings.Actual.DMX_MarkAfterBreakTime_us;
            DMXInterface.Settings.Global.ReconnectInterval_ms = Settings.Actual.DMX_InterfaceReconnectIntervall_ms;
            DMXInterface.Settings.ArtNet.OEMCode = Settings.Actual.ART_Oem_Code;
            DMXInterface.Settings.ArtNet.EstaMan = Settings.Actual.ART_Esta_Man;
            // The major version goes in the high byte and the minor version in the low byte. For
            // example, 2.5 gives 0x0205. A major version above 255 loses its upper bits in the
            // UInt16 cast.
            DMXInterface.Settings.ArtNet.VersionInfo = (UInt16)(((UInt16)ApplicationVersion.Major << 8) | ((UInt16)ApplicationVersion.Minor & 0xFF));
            DMXInterface.Settings.ArtNet.NodeShortName = ((AssemblyProductAttribute)Attribute.GetCustomAttribute((Assembly.GetEntryAssembly()), typeof(AssemblyProductAttribute), false)).Product;
            DMXInterface.Settings.ArtNet.NodeLongName = ((AssemblyProductAttribute)Attribute.GetCustomAttribute((Assembly.GetEntryAssembly()), typeof(AssemblyProductAttribute), false)).Product + " of " + Environment.MachineName;
            DMXInterface.Settings.ArtNet.ArtPollInterval_ms = Settings.Actual.ART_ArtPoll_Interval_ms;
            DMXInterface.Settings.ArtNet.ArtPollBroadcastMode = Settings.Actual.ART_ArtPoll_BroadcastMode;
            DMXInterface.Settings.ArtNet.MaxSendInterval_ms = Settings.Actual.ART_Max_Send_Interval_ms;
            DMXInterface.Settings.ArtNet.SynchronizeDmx = Settings.Actual.ART_Synchronize_Dmx;
            
            // With remote control off, the port address is null. Otherwise it is built from the
            // saved net, subnet and universe.
            if (Settings.Actual.ART_EnableRemoteControl)
               {
               DMXInterface.Settings.ArtNet.RemoteControlPortAddress = new PortAddress(Settings.Actual.ART_RemoteControlNet, Settings.Actual.ART_RemoteControlSubNet, Settings.Actual.ART_RemoteControlUni);
               }
            else
               {
               DMXInterface.Settings.ArtNet.RemoteControlPortAddress = null;
               }
            DMXInterface.Settings.ArtNet.EnableArtNetCommunication = Settings.Actual.ART_Enable;
            DMXInterface.Settings.Enttec.ReadTimeout = Settings.Actual.DMX_ENTTEC_ReadTimeout;
            DMXInterface.Settings.Enttec.WriteTimeout = Settings.Actual.DMX_ENTTEC_WriteTimeout;
            DMXInterface.Settings.Enttec.USBBufferSize = Settings.Actual.DMX_ENTTEC_USBBufferSize;

            // Subscribes to DMX data received over Art-Net.
            DMXInterface.cArtNet.DmxDataReceived += CArtNet_DmxDataReceived;

            SearchStrings.SetStrings(Settings.Actual.PGM_AUTO_OpenSearchStrings, Settings.Actual.PGM_AUTO_CloseSearchStrings);
            DebugToLogAndSetSplashText("Adding ProgramChanged Event Handlers", LogLevel.Debug);
            // Add and remove events go to the desk, the edit form and the active programs view.
            // Change events go only to the desk and the view.
            cProgramEngine.OnProgramAdd += PrimaryDesk.ActiveProgramAdded;
            cProgramEngine.OnProgramAdd += ProgramEditForm.ActiveProgramAdded;
            cProgramEngine.OnProgramAdd += ActiveProgramsView.ActiveProgramAdded;
            cProgramEngine.OnProgramRemove += PrimaryDesk.ActiveProgramRemoved;
            cProgramEngine.OnProgramRemove += ProgramEditForm.ActiveProgramRemoved;
            cProgramEngine.OnProgramRemove += ActiveProgramsView.ActiveProgramRemoved;
            cProgramEngine.OnProgramChange += PrimaryDesk.ActiveProgramChanged;
            cProgramEngine.OnProgramChange += ActiveProgramsView.ActiveProgramChanged;
            cProgramEngine.OnManualTrigger += ManualTriggered;
            cProgramEngine.OnBeatTrigger += BeatTriggered;
            DebugToLogAndSetSplashText("Creating DMX Thread Info Form", LogLevel.Debug);
            // The form keeps 500 samples and refreshes its text every 400 ms and its chart every
            // 100 ms.
            DMXthreadInfoForm = new ThreadInfoForm("DMX Thread Info", 500)
               {
               RefreshTimeText_ms = 400,
               RefreshTimeChart_ms = 100
               };
            DebugToLogAndSetSplashText("Getting MIDI-IN Device List", LogLevel.Debug);
            string MidiInputPortInfoText = "Available MIDI-IN Devices:";
            // The input and output device lists are read only to log them with their indexes. An
            // empty list logs a not-found line instead.
            List<string> MidiInputPortList = MidiInputPort.GetDeviceNames();
            if (MidiInputPortList.Count > 0)
               {
               for (int i = 0; i < MidiInputPortList.Count; i++)
                  {
                  MidiInputPortInfoText += "\n" + i.ToString() + ": " + MidiInputPortList[i];
                  }
               }
            else
               {
               MidiInputPortInfoText += "\nNo MIDI-IN Devices found...!";
               }
            DebugLog.WriteLogEntry(MidiInputPortInfoText, LogLevel.Information);
            DebugToLogAndSetSplashText("Getting MIDI-OUT Device List", LogLevel.Debug);
            MidiInputPortInfoText = "Available MIDI-OUT Devices:";
            List<string> MidiOutputPortList = MidiOutputPort.GetDeviceNames();
            if (MidiOutputPortList.Count > 0)
               {
               for (int i = 0; i < MidiOutputPortList.Count; i++)
                  {
                  MidiInputPortInfoText += "\n" + i.ToString() + ": " + MidiOutputPortList[i];
                  }
               }
            else
               {
               MidiInputPortInfoText += "\nNo MIDI-OUT Devices found...!";
               }
            DebugLog.WriteLogEntry(MidiInputPortInfoText, LogLevel.Information);
            DebugToLogAndSetSplashText("Connecting MIDI Devices...", LogLevel.Information);
            // Connects the MIDI ports after the device lists have been logged.
            ConnectMidiPorts();

            // Uses this.Handle, which creates the window handle if needed, so the form can receive
            // USB device change notifications.
            UsbNotification.RegisterUsbDeviceNotification(this.Handle);
            DebugToLogAndSetSplashText("Generating Primary Desk...", LogLevel.Information);
            PrimaryDesk.GetText += GetModelAssignementsTexts;
            PrimaryDesk.isExistingProgram += isExistingProgram;
            PrimaryDesk.ShowButtonToolTips = Settings.Actual.GEN_ShowDeskButtonToolTips;
            PrimaryDesk.ShowGridHeaders = Settings.Actual.GEN_ShowDeskGridheaders;
            PrimaryDesk.ShowGridHeadersChanged += PrimaryDesk_ShowGridHeadersChanged;
            PrimaryDesk.ShowVLJDesks = Settings.Actual.GEN_ShowVLJDesks;
            PrimaryDesk.ShowVLJDesksChanged += PrimaryDesk_ShowVLJDesksChanged;
            PrimaryDesk.ShowTestDesks = Settings.Actual.GEN_ShowTestDesks;
            PrimaryDesk.ShowTestDesksChanged += PrimaryDesk_ShowTestDesksChanged;
            PrimaryDesk.DeskSettingsChanged += PrimaryDesk_DeskSettingsChanged;
            // The desk uses a fixed 16x4 grid.
            PrimaryDesk.DeskLayout = Desk.eDeskLayout.GRID_16x4;
            PrimaryDesk.delegateMidiFeedback += MidiFeedbackDesk;
            PrimaryDesk.delegateStartProgram += StartProgram;
            PrimaryDesk.delegateStopProgram += StopProgram;
            PrimaryDesk.AllowUserChanges = true;
            PrimaryDesk.SetDeskButtonSize(Settings.Actual.GEN_DeskButtonSize);
            PrimaryDesk.GetProgramUsages = GetProgramUsages;
            // The desk stays locked unless the current user has the Programming right.
            PrimaryDesk.DeskLocked = !Permissions.CurrentUserHasRightFlag(UserRightFlags.Programming);

            DebugToLogAndSetSplashText("Loading Hardware Configuration / Patch", LogLevel.Information);
            // An older or empty settings file may hold no list, so an empty one is created before
            // Count and indexing below.
            if (Settings.Actual.GEN_Recent_DMXHardwareConfigFile == null)
               {
               Settings.Actual.GEN_Recent_DMXHardwareConfigFile = new List<string>();
               }
            string HardwareConfigFileName = string.Empty;
            // Filename as parameter?
            if (Environment.GetCommandLineArgs().Length > 1 && File.Exists(Environment.GetCommandLineArgs()[1]))
               {
               HardwareConfigFileName = Environment.GetCommandLineArgs()[1];
               }
            else
               {
               if (Settings.Actual.GEN_Recent_DMXHardwareConfigFile.Count > 0)
                  HardwareConfigFileName = Settings.Actual.GEN_Recent_DMXHardwareConfigFile[0];
               }
            bool ConfigFileLoaded = LoadConfigFromFile(HardwareConfigFileName, true);
            // Connect to DMX interface device
            if (Settings.Actual.DMX_AutoConnectAtApplicationStart && DMXout != null)
               {
               DebugToLogAndSetSplashText("Enabling DMX output", LogLevel.Information);
               DMXout.ConnectInterfaces();
               }
            DebugToLogAndSetSplashText("Setting VLJ Feedback", LogLevel.Debug);
            setVirtualLJMidiFeedback();
            DebugToLogAndSetSplashText("Creating S2L Settings Form", LogLevel.Debug);
            // The channel set is passed by reference. The form calls back into this class to load
            // and save settings and to update the volume view.
            S2LSettingsForm = new EnigmaSoundToLight.SoundToLightSettingsForm
               (true, ref S2LChanels, LoadS2LSettings, SaveS2LSettings, UpdateVolumeView);
            EnigmaSoundToLight.SoundToLight.OnAudioTriggerLow += SoundToLightTrigger_LOW;
            EnigmaSoundToLight.SoundToLight.OnAudioTriggerMid += SoundToLightTrigger_MID;
            EnigmaSoundToLight.SoundToLight.OnAudioTriggerHigh += SoundToLightTrigger_HIGH;
            EnigmaSoundToLight.SoundToLight.OnAudioTriggerAuto += SoundToLightTrigger_AUTO;
            DebugToLogAndSetSplashText("Setting BeatView BPM Mode", LogLevel.Debug);
            toolStripBeatView1.Mode = Settings.Actual.GEN_BPMDetectionMode;
            Thread.Sleep(200);
            // The song detection handlers are attached and RefreshShazamSettings runs whether or
            // not auto-detection is enabled.
            shazamAutoDetection.OnTrackChanged += ShazamTrackChanged;
            shazamAutoDetection.OnStatusChanged += ShazamStatusChanged;
            if (Settings.Actual.SHAZAM_EnableAutoDetection)
               {
               DebugToLogAndSetSplashText("Starting Shazam Song Detection", LogLevel.Debug);
               if (Settings.Actual.SHAZAM_ShowFormAtStartup)
                  {
                  showShazamTrackList();
                  }
               }
            RefreshShazamSettings();
            // The fader panel gets the hardware configuration loaded above and shares
            // MidiFeedbackDesk with the desk.
            fp.HardwareConfigData = HardwareConfigData;
            fp.FaderValueChanged += Fp_FaderValueChanged;
            fp.delegateMidiFeedback += MidiFeedbackDesk;
            // Each extra form opens at startup only if its setting asks for it.
            if (Settings.Actual.FAD_ShowFormAtStartup)
               showFaderPanel();
            if (Settings.Actual.APV_ShowFormAtStartup)
               showActiveProgramsView();
            showChuckNorrisFactToolStripMenuItem.Visible = Settings.Actual.GEN_ShowChuckNorrisFactsButton;
            toolStripButtonChuckNorris.Visible = Settings.Actual.GEN_ShowChuckNorrisFactsButton;
            toolStripClock.Visible = Settings.Actual.GEN_ShowClock;
            toolStripClock.ClockMode = Settings.Actual.GEN_ClockStyle;
            // The theme is set to WindowsStandard earlier in the constructor, so the white
            // clock plate applies unless that assignment changes.
            if (Themes.SelectedTheme == Theme.WindowsStandard)
               {
               toolStripClock.AnalogClockPlateColor = Clock.EAnalogClockPlateColor.White;
               }
            }


         DebugToLogAndSetSplashText("Closing Splash-Screen...", LogLevel.Debug);
         // Clears the status text before the splash closes, after all startup steps have run.
         splashForm.SetStatusText("");
         splashForm.Close();

         }

      #endregion  Main Form Constructor
      }
   }
