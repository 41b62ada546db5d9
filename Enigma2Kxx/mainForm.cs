/*
 * Holds the state of the application's main window: the DMX output and input objects, the child
 * edit forms created with it, the hardware configuration, the MIDI port list, the Sound-to-Light
 * channels and Shazam auto-detection, and the menu, tool strip and status bar controls. Two
 * properties, VersionString and CurrentConfigurationFile, wrap private backing fields so that
 * every assignment through them also calls SetTitelzeile. The configuration file setter also
 * switches the save menu item on or off. Other fields keep the last remote control bytes and MIDI
 * control details from one event to the next. Two public preview step fields expose the selected
 * steps on the form instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Compression;
using System.Management;
using System.Media;
using System.Threading;
using System.Windows.Forms;
using ArtNET;
using DMXInterface;
using DMXOut;
using ralnoRia;
using eucMasterEditForm;
using allaNixForm;
using ralriVia;
using Lang;
using MidiIO;
using ModelAssignements;
using ProgramEngine;
using shazam;
using EnigmaSoundToLight;
using Syroot.Windows.IO;
using FileUtils;

namespace Enigma2Kxx {
	public partial class MainForm : Form {
		/// <summary>
		/// Public, so any code holding the MainForm instance can reach the DMX output object
		/// directly.
		/// </summary>
		public DMXOut.cDMXout DMXout;
		public DMXIn.cDMXin DMXin;

		/// <summary>
		/// These three forms are constructed together with the main form and held in readonly
		/// fields, so each field refers to the same instance for the form's whole lifetime.
		/// </summary>
		private readonly allaNixForm.ProgramEditForm ProgramEditForm = new ProgramEditForm();
		private readonly eucMasterEditForm.MasterProgramEditForm MasterEditForm = new MasterProgramEditForm();
		private readonly eucFaderPanel.FaderPanel fp = new eucFaderPanel.FaderPanel();
		private DMXDataView formDMXDataView;

		private HardwareConfigData.cHardwareConfigData HardwareConfigData;

		private readonly normeRo.ThreadInfoForm DMXthreadInfoForm;
		/// <summary>
		/// Readonly and initialised to null, so it stays null unless the constructor assigns it.
		/// </summary>
		private readonly SoundToLightSettingsForm S2LSettingsForm = null;
		private readonly ActiveProgramsViewForm ActiveProgramsView;
		private readonly SplashScreen.SplashScreen splashForm;

		public List<MidiPort> MidiPorts = new List<MidiPort>();   // Liste aller aktuellen Midi eingänge bzw. ausgänge

		private readonly System.Version ApplicationVersion;
		/// <summary>
		/// Backing fields for the two properties below; writing them directly skips the side
		/// effects in the property setters.
		/// </summary>
		private string _versionStringNichtVerwenden;
		private string _currentConfigurationFileNichtVerwenden;

		/// <summary>
		/// The setter stores the value first and then calls SetTitelzeile, so the refresh sees the
		/// new version string.
		/// </summary>
		private string VersionString {
			get => _versionStringNichtVerwenden;
			set { _versionStringNichtVerwenden = value; SetTitelzeile(); }
		}

		/// <summary>
		/// Assigning null or an empty string disables speichernToolStripMenuItem, and any other
		/// value enables it. The field and the menu state are updated before SetTitelzeile runs.
		/// </summary>
		public string CurrentConfigurationFile {
			get => _currentConfigurationFileNichtVerwenden;
			set { _currentConfigurationFileNichtVerwenden = value; speichernToolStripMenuItem.Enabled = !string.IsNullOrEmpty(value); SetTitelzeile(); }
		}

		/// <summary>
		/// Computed once per form from the roaming AppData folder, the company name, the product
		/// name and "Backup". For example, company Foo and product Bar give
		/// &lt;RoamingAppData&gt;\Foo\Bar\Backup. Nothing here creates the folder.
		/// </summary>
		private readonly string BackupPath = System.IO.Path.Combine(KnownFolders.RoamingAppData.ExpandedPath, Application.CompanyName, Application.ProductName, "Backup");
		/// <summary>
		/// Defaults to false until set elsewhere in the class.
		/// </summary>
		private bool MainFormClosing;

		public SoundToLight.cS2LChanels S2LChanels = new EnigmaSoundToLight.SoundToLight.cS2LChanels();
		/// <summary>
		/// Created once with the form. Being readonly, the field always refers to this one
		/// AutoDetection instance.
		/// </summary>
		private readonly Shazam.AutoDetection shazamAutoDetection = new Shazam.AutoDetection(false, -2);
		private TrackListForm shazamTrackListForm = null;

		/// <summary>
		/// Fixed at 512 bytes, the size of one DMX512 universe. The array reference never changes,
		/// only its contents.
		/// </summary>
		private readonly byte[] lastRemoteControlData = new byte[512];
		/// <summary>
		/// These fields keep the time, function type and index of the most recent MIDI control
		/// between calls. They start at DateTime.MinValue, the enum's zero value and 0 until first
		/// assigned.
		/// </summary>
		private DateTime lastMidiControlKeyPressedTime;
		private EMidiFunctionType lastMidiFunctionType;
		/// <summary>
		/// Starts at 0. VirtualLJSelectedDesk below starts as null.
		/// </summary>
		private int VirtualLJTriggerCount;
		private uint lastMidiFunctionIndex;
		private HardwareConfigData.DeskInfo VirtualLJSelectedDesk;

		/// <summary>
		/// The currently selected preview step in the master edit window.
		/// </summary>
		public int MasterPreviewSelectedStep;
		/// <summary>
		/// The currently selected preview step in the bravarex window
		/// </summary>
		public int ProgramPreviewSelectedStep;
		/// <summary>
		/// Starts at 0.0 until first written.
		/// </summary>
		private double lastGAKeepAlive;

		/// <summary>
		/// Designer-generated container field. The fields from here to the end are the form's menu,
		/// tool strip, status bar, dialogs, timers and background worker controls.
		/// </summary>
		private IContainer components;
		private BackgroundWorker bwDMXOut_Task;
		private MenuStrip menuStrip;
		private PageSetupDialog pageSetupDialog1;
		private ToolStripMenuItem dateiToolStripMenuItem;
		private ToolStripMenuItem toolsToolStripMenuItem;
		private ToolStripMenuItem dMXDatenAnzeigenToolStripMenuItem;
		private ToolStripMenuItem beendenToolStripMenuItem;
		private ToolStripMenuItem hardwareKonfigurationToolStripMenuItem;
		private ToolStripMenuItem SpecialToolStripMenuItem;
		private ToolStripMenuItem öffnenToolStripMenuItem;
		private ToolStripMenuItem speichernUnterToolStripMenuItem;
		private ToolStripMenuItem speichernToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripSeparator toolStripSeparator2;
		private OpenFileDialog openFileDialog_DMXConfig;
		private SaveFileDialog saveFileDialog_DMXConfig;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripMenuItem showDMXThreadInfoToolStripMenuItem;
		private ToolStripMenuItem audioKonfigurationToolStripMenuItem;
		private StatusStrip statusStrip1;
		private ToolStripStatusLabel toolStripStatusLabel_Info;
		private ColorDialog colorDialog1;
		private ToolStripMenuItem internetUpdateToolStripMenuItem;
		private ToolStripMenuItem showLogfileToolStripMenuItem;
		private ToolStripMenuItem editSettingsToolStripMenuItem;
		private ToolStripMenuItem showActiveProgramsToolStripMenuItem;
		/// <summary>
		/// Separate from tmrRefreshStatusBar, so the BPM display and the status bar can refresh on
		/// independent intervals.
		/// </summary>
		private System.Windows.Forms.Timer tmrRefreshBPM;
		private eucDesk.Desk PrimaryDesk;
		private ToolStripMenuItem showBackupFilesToolStripMenuItem;
		private ToolStripMenuItem effectDesignerToolStripMenuItem;
		private ToolStripMenuItem zuletztGeöffneteDateienToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem exportAllProgramsToolStripMenuItem;
		private ToolStripButton tsbtnDMXDataView;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripDropDownButton toolStripDropDownButton1;
		private ToolStripMenuItem connectDMXToolStripMenuItem;
		private ToolStripMenuItem disconnectDMXToolStripMenuItem;
		private ToolStripDropDownButton tsbtnBlackoutMaster;
		private ToolStripDropDownButton toolStripButton1;
		private ToolStripMenuItem hardwareKonfigurationToolStripMenuItem1;
		private ToolStripMenuItem audioKonfigurationToolStripMenuItem1;
		/// <summary>
		/// Custom menu items that host a track bar, one for the master dimmer and one for the speed
		/// override.
		/// </summary>
		private torroRa.TrackBarMenuItem trackBarMasterDimmer;
		private ToolStripLabel toolStripLabelPlatzhalterEnde;
		private ralnoRia.ToolStripM1VolumeView toolStripM1VolumeView1;
		private belneVio.ToolStripBeatView toolStripBeatView1;
		private ToolStrip toolStrip;
		private ToolStripButton toolStripButtonShowHideProgramEdit;
		private ToolStripMenuItem showProgramEditToolStripMenuItem;
		private torroRa.TrackBarMenuItem trackbarSpeedOverride;
		private ToolStripMenuItem resetMIDITimeoutErrorToolStripMenuItem;
		private ToolStripMenuItem startAutostartProgramsToolStripMenuItem;
		private ToolStripMenuItem showLicenseInformationToolStripMenuItem;
		private ToolStripMenuItem languageToolStripMenuItem;
		private ToolStripMenuItem englishToolStripMenuItem;
		private ToolStripMenuItem germanToolStripMenuItem;
		private ToolStripMenuItem upgradeLicenseToolStripMenuItem;
		private ToolStripMenuItem shazamToolStripMenuItem;
		private ToolStripLabel tsLabelPlayingTrack;
		private ToolStripMenuItem openHelpfileToolStripMenuItem;
		private ToolStripMenuItem faderPanelToolStripMenuItem;
		private ToolStripMenuItem masterProgramEditToolStripMenuItem;
		private ToolStripButton toolStripButtonFaderPanel;
		private System.Windows.Forms.Timer tmrRefreshStatusBar;
		private ToolStripStatusLabel tsStatusLabel_CPU_Usage;
		private ToolStripStatusLabel tsStatusLabel_DMX_Usage;
		private ToolStripStatusLabel tsStatusLabel_S2L_Usage;
		private ToolStripMenuItem showChuckNorrisFactToolStripMenuItem;
		private ToolStripMenuItem startTeamViewerToolStripMenuItem;
		private ralriVia.ToolStripVLJView toolStripVLJView;
		private ToolStripStatusLabel tsStatusLabel_Memory;
		private ToolStripButton toolStripButtonChuckNorris;
		private ToolStripButton toolStripButtonActivePrograms;
		private ToolStripMenuItem userToolStripMenuItem;
		private ToolStripMenuItem noneToolStripMenuItem;
		private ToolStripMenuItem standardUserToolStripMenuItem;
		private ToolStripMenuItem programmerToolStripMenuItem;
		private ToolStripMenuItem administratorToolStripMenuItem;
		private ToolStripMenuItem FileNewtoolStripMenuItem;
		private ToolStripSeparator toolStripSeparator5;
		/// <summary>
		/// Custom clock item placed in the form's strips alongside the other custom views.
		/// </summary>
		private lorleTix.ClockMenuItem toolStripClock;
	}
}
