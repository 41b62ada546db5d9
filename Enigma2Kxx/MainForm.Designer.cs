using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using SystemTimer = System.Windows.Forms.Timer;
using System.Media;
using System.Threading;

namespace Enigma2Kxx
{
    public partial class MainForm : Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.PrimaryDesk = new eucDesk.Desk();
            this.bwDMXOut_Task = new System.ComponentModel.BackgroundWorker();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.dateiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FileNewtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.öffnenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.speichernToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.speichernUnterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.zuletztGeöffneteDateienToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.beendenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dMXDatenAnzeigenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hardwareKonfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.audioKonfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showActiveProgramsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.effectDesignerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showProgramEditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.faderPanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.masterProgramEditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.standardUserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.programmerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.administratorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SpecialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportAllProgramsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetMIDITimeoutErrorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startAutostartProgramsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.shazamToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showChuckNorrisFactToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showDMXThreadInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.internetUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showLogfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showBackupFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showLicenseInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.upgradeLicenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startTeamViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openHelpfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.germanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.openFileDialog_DMXConfig = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog_DMXConfig = new System.Windows.Forms.SaveFileDialog();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_Info = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsStatusLabel_CPU_Usage = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsStatusLabel_Memory = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsStatusLabel_DMX_Usage = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsStatusLabel_S2L_Usage = new System.Windows.Forms.ToolStripStatusLabel();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.tmrRefreshBPM = new System.Windows.Forms.Timer(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.trackBarMasterDimmer = new torroRa.TrackBarMenuItem();
            this.toolStripLabelPlatzhalterEnde = new System.Windows.Forms.ToolStripLabel();
            this.toolStripM1VolumeView1 = new ralnoRia.ToolStripM1VolumeView();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbtnDMXDataView = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.connectDMXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectDMXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbtnBlackoutMaster = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.hardwareKonfigurationToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.audioKonfigurationToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonFaderPanel = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonActivePrograms = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonShowHideProgramEdit = new System.Windows.Forms.ToolStripButton();
            this.trackbarSpeedOverride = new torroRa.TrackBarMenuItem();
            this.toolStripVLJView = new ralriVia.ToolStripVLJView();
            this.toolStripButtonChuckNorris = new System.Windows.Forms.ToolStripButton();
            this.toolStripClock = new lorleTix.ClockMenuItem();
            this.toolStripBeatView1 = new belneVio.ToolStripBeatView();
            this.tsLabelPlayingTrack = new System.Windows.Forms.ToolStripLabel();
            this.tmrRefreshStatusBar = new System.Windows.Forms.Timer(this.components);
            this.menuStrip.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // PrimaryDesk
            // 
            this.PrimaryDesk.ActualDeskIndex = 0;
            this.PrimaryDesk.AllowDrop = true;
            this.PrimaryDesk.AllowUserChanges = false;
            resources.ApplyResources(this.PrimaryDesk, "PrimaryDesk");
            this.PrimaryDesk.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PrimaryDesk.delegateMidiFeedback = null;
            this.PrimaryDesk.DeskLocked = false;
            this.PrimaryDesk.EnableDeskPreloading = true;
            this.PrimaryDesk.Name = "PrimaryDesk";
            this.PrimaryDesk.ShowButtonToolTips = false;
            this.PrimaryDesk.ShowGridHeaders = true;
            this.PrimaryDesk.ShowTestDesks = false;
            this.PrimaryDesk.ShowVLJDesks = false;
            this.PrimaryDesk.EditProgramClick += new eucDesk.EditProgramEventHandler(this.PrimaryDesk_EditProgramClick);
            // 
            // bwDMXOut_Task
            // 
            this.bwDMXOut_Task.WorkerReportsProgress = true;
            this.bwDMXOut_Task.WorkerSupportsCancellation = true;
            this.bwDMXOut_Task.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwDMX_Task_DoWork);
            this.bwDMXOut_Task.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwDMX_Task_RunWorkerCompleted);
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dateiToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.userToolStripMenuItem,
            this.SpecialToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.languageToolStripMenuItem});
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.Name = "menuStrip";
            // 
            // dateiToolStripMenuItem
            // 
            this.dateiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileNewtoolStripMenuItem,
            this.toolStripSeparator5,
            this.öffnenToolStripMenuItem,
            this.toolStripSeparator3,
            this.speichernToolStripMenuItem,
            this.speichernUnterToolStripMenuItem,
            this.toolStripSeparator2,
            this.zuletztGeöffneteDateienToolStripMenuItem,
            this.toolStripSeparator4,
            this.beendenToolStripMenuItem});
            this.dateiToolStripMenuItem.Name = "dateiToolStripMenuItem";
            resources.ApplyResources(this.dateiToolStripMenuItem, "dateiToolStripMenuItem");
            // 
            // FileNewtoolStripMenuItem
            // 
            this.FileNewtoolStripMenuItem.Name = "FileNewtoolStripMenuItem";
            resources.ApplyResources(this.FileNewtoolStripMenuItem, "FileNewtoolStripMenuItem");
            this.FileNewtoolStripMenuItem.Click += new System.EventHandler(this.FileNewtoolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // öffnenToolStripMenuItem
            // 
            this.öffnenToolStripMenuItem.Name = "öffnenToolStripMenuItem";
            resources.ApplyResources(this.öffnenToolStripMenuItem, "öffnenToolStripMenuItem");
            this.öffnenToolStripMenuItem.Click += new System.EventHandler(this.öffnenToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // speichernToolStripMenuItem
            // 
            resources.ApplyResources(this.speichernToolStripMenuItem, "speichernToolStripMenuItem");
            this.speichernToolStripMenuItem.Name = "speichernToolStripMenuItem";
            this.speichernToolStripMenuItem.Click += new System.EventHandler(this.speichernToolStripMenuItem_Click);
            // 
            // speichernUnterToolStripMenuItem
            // 
            this.speichernUnterToolStripMenuItem.Name = "speichernUnterToolStripMenuItem";
            resources.ApplyResources(this.speichernUnterToolStripMenuItem, "speichernUnterToolStripMenuItem");
            this.speichernUnterToolStripMenuItem.Click += new System.EventHandler(this.speichernUnterToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // zuletztGeöffneteDateienToolStripMenuItem
            // 
            this.zuletztGeöffneteDateienToolStripMenuItem.Name = "zuletztGeöffneteDateienToolStripMenuItem";
            resources.ApplyResources(this.zuletztGeöffneteDateienToolStripMenuItem, "zuletztGeöffneteDateienToolStripMenuItem");
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // beendenToolStripMenuItem
            // 
            this.beendenToolStripMenuItem.Name = "beendenToolStripMenuItem";
            resources.ApplyResources(this.beendenToolStripMenuItem, "beendenToolStripMenuItem");
            this.beendenToolStripMenuItem.Click += new System.EventHandler(this.beendenToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dMXDatenAnzeigenToolStripMenuItem,
            this.hardwareKonfigurationToolStripMenuItem,
            this.audioKonfigurationToolStripMenuItem,
            this.showActiveProgramsToolStripMenuItem,
            this.effectDesignerToolStripMenuItem,
            this.showProgramEditToolStripMenuItem,
            this.faderPanelToolStripMenuItem,
            this.masterProgramEditToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            resources.ApplyResources(this.toolsToolStripMenuItem, "toolsToolStripMenuItem");
            // 
            // dMXDatenAnzeigenToolStripMenuItem
            // 
            this.dMXDatenAnzeigenToolStripMenuItem.Name = "dMXDatenAnzeigenToolStripMenuItem";
            resources.ApplyResources(this.dMXDatenAnzeigenToolStripMenuItem, "dMXDatenAnzeigenToolStripMenuItem");
            this.dMXDatenAnzeigenToolStripMenuItem.Click += new System.EventHandler(this.dMXDatenAnzeigenToolStripMenuItem_Click);
            // 
            // hardwareKonfigurationToolStripMenuItem
            // 
            this.hardwareKonfigurationToolStripMenuItem.Name = "hardwareKonfigurationToolStripMenuItem";
            resources.ApplyResources(this.hardwareKonfigurationToolStripMenuItem, "hardwareKonfigurationToolStripMenuItem");
            this.hardwareKonfigurationToolStripMenuItem.Click += new System.EventHandler(this.hardwareKonfigurationToolStripMenuItem_Click);
            // 
            // audioKonfigurationToolStripMenuItem
            // 
            this.audioKonfigurationToolStripMenuItem.Name = "audioKonfigurationToolStripMenuItem";
            resources.ApplyResources(this.audioKonfigurationToolStripMenuItem, "audioKonfigurationToolStripMenuItem");
            this.audioKonfigurationToolStripMenuItem.Click += new System.EventHandler(this.audioKonfigurationToolStripMenuItem_Click);
            // 
            // showActiveProgramsToolStripMenuItem
            // 
            this.showActiveProgramsToolStripMenuItem.Name = "showActiveProgramsToolStripMenuItem";
            resources.ApplyResources(this.showActiveProgramsToolStripMenuItem, "showActiveProgramsToolStripMenuItem");
            this.showActiveProgramsToolStripMenuItem.Click += new System.EventHandler(this.showActiveProgramsToolStripMenuItem_Click);
            // 
            // effectDesignerToolStripMenuItem
            // 
            this.effectDesignerToolStripMenuItem.Name = "effectDesignerToolStripMenuItem";
            resources.ApplyResources(this.effectDesignerToolStripMenuItem, "effectDesignerToolStripMenuItem");
            this.effectDesignerToolStripMenuItem.Click += new System.EventHandler(this.effectDesignerToolStripMenuItem_Click);
            // 
            // showProgramEditToolStripMenuItem
            // 
            this.showProgramEditToolStripMenuItem.Name = "showProgramEditToolStripMenuItem";
            resources.ApplyResources(this.showProgramEditToolStripMenuItem, "showProgramEditToolStripMenuItem");
            this.showProgramEditToolStripMenuItem.Click += new System.EventHandler(this.showProgramEditToolStripMenuItem_Click);
            // 
            // faderPanelToolStripMenuItem
            // 
            this.faderPanelToolStripMenuItem.Name = "faderPanelToolStripMenuItem";
            resources.ApplyResources(this.faderPanelToolStripMenuItem, "faderPanelToolStripMenuItem");
            this.faderPanelToolStripMenuItem.Click += new System.EventHandler(this.faderPanelToolStripMenuItem_Click);
            // 
            // masterProgramEditToolStripMenuItem
            // 
            this.masterProgramEditToolStripMenuItem.Name = "masterProgramEditToolStripMenuItem";
            resources.ApplyResources(this.masterProgramEditToolStripMenuItem, "masterProgramEditToolStripMenuItem");
            this.masterProgramEditToolStripMenuItem.Click += new System.EventHandler(this.masterProgramEditToolStripMenuItem_Click);
            // 
            // userToolStripMenuItem
            // 
            this.userToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noneToolStripMenuItem,
            this.standardUserToolStripMenuItem,
            this.programmerToolStripMenuItem,
            this.administratorToolStripMenuItem});
            this.userToolStripMenuItem.Name = "userToolStripMenuItem";
            resources.ApplyResources(this.userToolStripMenuItem, "userToolStripMenuItem");
            // 
            // noneToolStripMenuItem
            // 
            this.noneToolStripMenuItem.Name = "noneToolStripMenuItem";
            resources.ApplyResources(this.noneToolStripMenuItem, "noneToolStripMenuItem");
            this.noneToolStripMenuItem.Click += new System.EventHandler(this.NoneToolStripMenuItem_Click);
            // 
            // standardUserToolStripMenuItem
            // 
            this.standardUserToolStripMenuItem.Name = "standardUserToolStripMenuItem";
            resources.ApplyResources(this.standardUserToolStripMenuItem, "standardUserToolStripMenuItem");
            this.standardUserToolStripMenuItem.Click += new System.EventHandler(this.StandardUserToolStripMenuItem_Click);
            // 
            // programmerToolStripMenuItem
            // 
            this.programmerToolStripMenuItem.Name = "programmerToolStripMenuItem";
            resources.ApplyResources(this.programmerToolStripMenuItem, "programmerToolStripMenuItem");
            this.programmerToolStripMenuItem.Click += new System.EventHandler(this.ProgrammerToolStripMenuItem_Click);
            // 
            // administratorToolStripMenuItem
            // 
            this.administratorToolStripMenuItem.Name = "administratorToolStripMenuItem";
            resources.ApplyResources(this.administratorToolStripMenuItem, "administratorToolStripMenuItem");
            this.administratorToolStripMenuItem.Click += new System.EventHandler(this.AdministratorToolStripMenuItem_Click);
            // 
            // SpecialToolStripMenuItem
            // 
            this.SpecialToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editSettingsToolStripMenuItem,
            this.exportAllProgramsToolStripMenuItem,
            this.resetMIDITimeoutErrorToolStripMenuItem,
            this.startAutostartProgramsToolStripMenuItem,
            this.shazamToolStripMenuItem,
            this.showChuckNorrisFactToolStripMenuItem});
            this.SpecialToolStripMenuItem.Name = "SpecialToolStripMenuItem";
            resources.ApplyResources(this.SpecialToolStripMenuItem, "SpecialToolStripMenuItem");
            // 
            // editSettingsToolStripMenuItem
            // 
            this.editSettingsToolStripMenuItem.Name = "editSettingsToolStripMenuItem";
            resources.ApplyResources(this.editSettingsToolStripMenuItem, "editSettingsToolStripMenuItem");
            this.editSettingsToolStripMenuItem.Click += new System.EventHandler(this.editSettingsToolStripMenuItem_Click);
            // 
            // exportAllProgramsToolStripMenuItem
            // 
            this.exportAllProgramsToolStripMenuItem.Name = "exportAllProgramsToolStripMenuItem";
            resources.ApplyResources(this.exportAllProgramsToolStripMenuItem, "exportAllProgramsToolStripMenuItem");
            this.exportAllProgramsToolStripMenuItem.Click += new System.EventHandler(this.exportAllProgramsToolStripMenuItem_Click);
            // 
            // resetMIDITimeoutErrorToolStripMenuItem
            // 
            this.resetMIDITimeoutErrorToolStripMenuItem.Name = "resetMIDITimeoutErrorToolStripMenuItem";
            resources.ApplyResources(this.resetMIDITimeoutErrorToolStripMenuItem, "resetMIDITimeoutErrorToolStripMenuItem");
            this.resetMIDITimeoutErrorToolStripMenuItem.Click += new System.EventHandler(this.resetMIDITimeoutErrorToolStripMenuItem_Click);
            // 
            // startAutostartProgramsToolStripMenuItem
            // 
            this.startAutostartProgramsToolStripMenuItem.Name = "startAutostartProgramsToolStripMenuItem";
            resources.ApplyResources(this.startAutostartProgramsToolStripMenuItem, "startAutostartProgramsToolStripMenuItem");
            this.startAutostartProgramsToolStripMenuItem.Click += new System.EventHandler(this.startAutostartProgramsToolStripMenuItem_Click);
            // 
            // shazamToolStripMenuItem
            // 
            this.shazamToolStripMenuItem.Name = "shazamToolStripMenuItem";
            resources.ApplyResources(this.shazamToolStripMenuItem, "shazamToolStripMenuItem");
            this.shazamToolStripMenuItem.Click += new System.EventHandler(this.shazamToolStripMenuItem_Click);
            // 
            // showChuckNorrisFactToolStripMenuItem
            // 
            this.showChuckNorrisFactToolStripMenuItem.Name = "showChuckNorrisFactToolStripMenuItem";
            resources.ApplyResources(this.showChuckNorrisFactToolStripMenuItem, "showChuckNorrisFactToolStripMenuItem");
            this.showChuckNorrisFactToolStripMenuItem.Click += new System.EventHandler(this.showChuckNorrisFactToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showDMXThreadInfoToolStripMenuItem,
            this.internetUpdateToolStripMenuItem,
            this.showLogfileToolStripMenuItem,
            this.showBackupFilesToolStripMenuItem,
            this.showLicenseInformationToolStripMenuItem,
            this.upgradeLicenseToolStripMenuItem,
            this.startTeamViewerToolStripMenuItem,
            this.openHelpfileToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // showDMXThreadInfoToolStripMenuItem
            // 
            this.showDMXThreadInfoToolStripMenuItem.Name = "showDMXThreadInfoToolStripMenuItem";
            resources.ApplyResources(this.showDMXThreadInfoToolStripMenuItem, "showDMXThreadInfoToolStripMenuItem");
            this.showDMXThreadInfoToolStripMenuItem.Click += new System.EventHandler(this.showDMXThreadInfoToolStripMenuItem_Click);
            // 
            // internetUpdateToolStripMenuItem
            // 
            this.internetUpdateToolStripMenuItem.Name = "internetUpdateToolStripMenuItem";
            resources.ApplyResources(this.internetUpdateToolStripMenuItem, "internetUpdateToolStripMenuItem");
            this.internetUpdateToolStripMenuItem.Click += new System.EventHandler(this.internetUpdateToolStripMenuItem_Click);
            // 
            // showLogfileToolStripMenuItem
            // 
            this.showLogfileToolStripMenuItem.Name = "showLogfileToolStripMenuItem";
            resources.ApplyResources(this.showLogfileToolStripMenuItem, "showLogfileToolStripMenuItem");
            this.showLogfileToolStripMenuItem.Click += new System.EventHandler(this.showLogfileToolStripMenuItem_Click);
            // 
            // showBackupFilesToolStripMenuItem
            // 
            this.showBackupFilesToolStripMenuItem.Name = "showBackupFilesToolStripMenuItem";
            resources.ApplyResources(this.showBackupFilesToolStripMenuItem, "showBackupFilesToolStripMenuItem");
            this.showBackupFilesToolStripMenuItem.Click += new System.EventHandler(this.showBackupFilesToolStripMenuItem_Click);
            // 
            // showLicenseInformationToolStripMenuItem
            // 
            this.showLicenseInformationToolStripMenuItem.Name = "showLicenseInformationToolStripMenuItem";
            resources.ApplyResources(this.showLicenseInformationToolStripMenuItem, "showLicenseInformationToolStripMenuItem");
            this.showLicenseInformationToolStripMenuItem.Click += new System.EventHandler(this.showLicenseInformationToolStripMenuItem_Click);
            // 
            // upgradeLicenseToolStripMenuItem
            // 
            this.upgradeLicenseToolStripMenuItem.Name = "upgradeLicenseToolStripMenuItem";
            resources.ApplyResources(this.upgradeLicenseToolStripMenuItem, "upgradeLicenseToolStripMenuItem");
            this.upgradeLicenseToolStripMenuItem.Click += new System.EventHandler(this.upgradeLicenseToolStripMenuItem_Click);
            // 
            // startTeamViewerToolStripMenuItem
            // 
            this.startTeamViewerToolStripMenuItem.Name = "startTeamViewerToolStripMenuItem";
            resources.ApplyResources(this.startTeamViewerToolStripMenuItem, "startTeamViewerToolStripMenuItem");
            this.startTeamViewerToolStripMenuItem.Click += new System.EventHandler(this.startTeamViewerToolStripMenuItem_Click);
            // 
            // openHelpfileToolStripMenuItem
            // 
            this.openHelpfileToolStripMenuItem.Name = "openHelpfileToolStripMenuItem";
            resources.ApplyResources(this.openHelpfileToolStripMenuItem, "openHelpfileToolStripMenuItem");
            this.openHelpfileToolStripMenuItem.Click += new System.EventHandler(this.openHelpfileToolStripMenuItem_Click);
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.germanToolStripMenuItem});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // germanToolStripMenuItem
            // 
            this.germanToolStripMenuItem.Name = "germanToolStripMenuItem";
            resources.ApplyResources(this.germanToolStripMenuItem, "germanToolStripMenuItem");
            this.germanToolStripMenuItem.Click += new System.EventHandler(this.germanToolStripMenuItem_Click);
            // 
            // openFileDialog_DMXConfig
            // 
            this.openFileDialog_DMXConfig.DefaultExt = "hcdz";
            resources.ApplyResources(this.openFileDialog_DMXConfig, "openFileDialog_DMXConfig");
            // 
            // saveFileDialog_DMXConfig
            // 
            this.saveFileDialog_DMXConfig.DefaultExt = "hcdz";
            resources.ApplyResources(this.saveFileDialog_DMXConfig, "saveFileDialog_DMXConfig");
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_Info,
            this.tsStatusLabel_CPU_Usage,
            this.tsStatusLabel_Memory,
            this.tsStatusLabel_DMX_Usage,
            this.tsStatusLabel_S2L_Usage});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel_Info
            // 
            this.toolStripStatusLabel_Info.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_Info.Name = "toolStripStatusLabel_Info";
            resources.ApplyResources(this.toolStripStatusLabel_Info, "toolStripStatusLabel_Info");
            this.toolStripStatusLabel_Info.Spring = true;
            // 
            // tsStatusLabel_CPU_Usage
            // 
            resources.ApplyResources(this.tsStatusLabel_CPU_Usage, "tsStatusLabel_CPU_Usage");
            this.tsStatusLabel_CPU_Usage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsStatusLabel_CPU_Usage.Name = "tsStatusLabel_CPU_Usage";
            // 
            // tsStatusLabel_Memory
            // 
            resources.ApplyResources(this.tsStatusLabel_Memory, "tsStatusLabel_Memory");
            this.tsStatusLabel_Memory.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsStatusLabel_Memory.Name = "tsStatusLabel_Memory";
            // 
            // tsStatusLabel_DMX_Usage
            // 
            resources.ApplyResources(this.tsStatusLabel_DMX_Usage, "tsStatusLabel_DMX_Usage");
            this.tsStatusLabel_DMX_Usage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsStatusLabel_DMX_Usage.Name = "tsStatusLabel_DMX_Usage";
            // 
            // tsStatusLabel_S2L_Usage
            // 
            resources.ApplyResources(this.tsStatusLabel_S2L_Usage, "tsStatusLabel_S2L_Usage");
            this.tsStatusLabel_S2L_Usage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsStatusLabel_S2L_Usage.Name = "tsStatusLabel_S2L_Usage";
            // 
            // tmrRefreshBPM
            // 
            this.tmrRefreshBPM.Enabled = true;
            this.tmrRefreshBPM.Tick += new System.EventHandler(this.tmrRefreshBPM_Tick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // trackBarMasterDimmer
            // 
            this.trackBarMasterDimmer.EnableRightClick = true;
            resources.ApplyResources(this.trackBarMasterDimmer, "trackBarMasterDimmer");
            this.trackBarMasterDimmer.LargeChange = 5;
            this.trackBarMasterDimmer.Maximum = 100;
            this.trackBarMasterDimmer.Name = "trackBarMasterDimmer";
            this.trackBarMasterDimmer.SmallChange = 1;
            this.trackBarMasterDimmer.TickFrequency = 10;
            this.trackBarMasterDimmer.TickStyle = System.Windows.Forms.TickStyle.BottomRight;
            this.trackBarMasterDimmer.Value = 100;
            this.trackBarMasterDimmer.ValueFont = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trackBarMasterDimmer.ValueFontColor = System.Drawing.SystemColors.ControlText;
            this.trackBarMasterDimmer.ValuePostText = "%";
            this.trackBarMasterDimmer.ValueRightClick = 100;
            this.trackBarMasterDimmer.ValueChanged += new System.EventHandler(this.trackBarMasterDimmer_ValueChanged);
            // 
            // toolStripLabelPlatzhalterEnde
            // 
            this.toolStripLabelPlatzhalterEnde.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.toolStripLabelPlatzhalterEnde, "toolStripLabelPlatzhalterEnde");
            this.toolStripLabelPlatzhalterEnde.Name = "toolStripLabelPlatzhalterEnde";
            // 
            // toolStripM1VolumeView1
            // 
            this.toolStripM1VolumeView1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripM1VolumeView1.LedSize = new System.Drawing.Size(10, 20);
            this.toolStripM1VolumeView1.LevelLeft = -100F;
            this.toolStripM1VolumeView1.LevelOffset = 0F;
            this.toolStripM1VolumeView1.LevelRight = -100F;
            this.toolStripM1VolumeView1.Name = "toolStripM1VolumeView1";
            this.toolStripM1VolumeView1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            resources.ApplyResources(this.toolStripM1VolumeView1, "toolStripM1VolumeView1");
            this.toolStripM1VolumeView1.Space = 8;
            // 
            // toolStrip
            // 
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(48, 48);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnDMXDataView,
            this.toolStripSeparator1,
            this.toolStripDropDownButton1,
            this.tsbtnBlackoutMaster,
            this.toolStripButton1,
            this.toolStripButtonFaderPanel,
            this.toolStripButtonActivePrograms,
            this.toolStripButtonShowHideProgramEdit,
            this.trackBarMasterDimmer,
            this.trackbarSpeedOverride,
            this.toolStripVLJView,
            this.toolStripButtonChuckNorris,
            this.toolStripClock,
            this.toolStripLabelPlatzhalterEnde,
            this.toolStripM1VolumeView1,
            this.toolStripBeatView1,
            this.tsLabelPlayingTrack});
            this.toolStrip.Name = "toolStrip";
            // 
            // tsbtnDMXDataView
            // 
            this.tsbtnDMXDataView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbtnDMXDataView, "tsbtnDMXDataView");
            this.tsbtnDMXDataView.Name = "tsbtnDMXDataView";
            this.tsbtnDMXDataView.Click += new System.EventHandler(this.dMXDatenAnzeigenToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectDMXToolStripMenuItem,
            this.disconnectDMXToolStripMenuItem});
            resources.ApplyResources(this.toolStripDropDownButton1, "toolStripDropDownButton1");
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            // 
            // connectDMXToolStripMenuItem
            // 
            this.connectDMXToolStripMenuItem.Name = "connectDMXToolStripMenuItem";
            resources.ApplyResources(this.connectDMXToolStripMenuItem, "connectDMXToolStripMenuItem");
            this.connectDMXToolStripMenuItem.Click += new System.EventHandler(this.connectDMXToolStripMenuItem_Click);
            // 
            // disconnectDMXToolStripMenuItem
            // 
            this.disconnectDMXToolStripMenuItem.Name = "disconnectDMXToolStripMenuItem";
            resources.ApplyResources(this.disconnectDMXToolStripMenuItem, "disconnectDMXToolStripMenuItem");
            this.disconnectDMXToolStripMenuItem.Click += new System.EventHandler(this.disconnectDMXToolStripMenuItem_Click);
            // 
            // tsbtnBlackoutMaster
            // 
            this.tsbtnBlackoutMaster.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbtnBlackoutMaster, "tsbtnBlackoutMaster");
            this.tsbtnBlackoutMaster.Name = "tsbtnBlackoutMaster";
            this.tsbtnBlackoutMaster.Click += new System.EventHandler(this.tsbtnBlackoutMaster_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hardwareKonfigurationToolStripMenuItem1,
            this.audioKonfigurationToolStripMenuItem1});
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // hardwareKonfigurationToolStripMenuItem1
            // 
            this.hardwareKonfigurationToolStripMenuItem1.Name = "hardwareKonfigurationToolStripMenuItem1";
            resources.ApplyResources(this.hardwareKonfigurationToolStripMenuItem1, "hardwareKonfigurationToolStripMenuItem1");
            this.hardwareKonfigurationToolStripMenuItem1.Click += new System.EventHandler(this.hardwareKonfigurationToolStripMenuItem_Click);
            // 
            // audioKonfigurationToolStripMenuItem1
            // 
            this.audioKonfigurationToolStripMenuItem1.Name = "audioKonfigurationToolStripMenuItem1";
            resources.ApplyResources(this.audioKonfigurationToolStripMenuItem1, "audioKonfigurationToolStripMenuItem1");
            this.audioKonfigurationToolStripMenuItem1.Click += new System.EventHandler(this.audioKonfigurationToolStripMenuItem_Click);
            // 
            // toolStripButtonFaderPanel
            // 
            this.toolStripButtonFaderPanel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFaderPanel.Image = global::Enigma2Kxx.Properties.Resources.icons8_vertikale_einstellungen_mixer_48;
            resources.ApplyResources(this.toolStripButtonFaderPanel, "toolStripButtonFaderPanel");
            this.toolStripButtonFaderPanel.Name = "toolStripButtonFaderPanel";
            this.toolStripButtonFaderPanel.Click += new System.EventHandler(this.toolStripButtonFaderPanel_Click);
            // 
            // toolStripButtonActivePrograms
            // 
            this.toolStripButtonActivePrograms.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonActivePrograms, "toolStripButtonActivePrograms");
            this.toolStripButtonActivePrograms.Name = "toolStripButtonActivePrograms";
            this.toolStripButtonActivePrograms.Click += new System.EventHandler(this.ToolStripButtonActivePrograms_Click);
            // 
            // toolStripButtonShowHideProgramEdit
            // 
            this.toolStripButtonShowHideProgramEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonShowHideProgramEdit, "toolStripButtonShowHideProgramEdit");
            this.toolStripButtonShowHideProgramEdit.Name = "toolStripButtonShowHideProgramEdit";
            this.toolStripButtonShowHideProgramEdit.Click += new System.EventHandler(this.toolStripButtonShowHideProgramEdit_Click);
            // 
            // trackbarSpeedOverride
            // 
            this.trackbarSpeedOverride.EnableRightClick = true;
            resources.ApplyResources(this.trackbarSpeedOverride, "trackbarSpeedOverride");
            this.trackbarSpeedOverride.LargeChange = 10;
            this.trackbarSpeedOverride.Maximum = 100;
            this.trackbarSpeedOverride.Minimum = -100;
            this.trackbarSpeedOverride.Name = "trackbarSpeedOverride";
            this.trackbarSpeedOverride.ShowValue = false;
            this.trackbarSpeedOverride.SmallChange = 1;
            this.trackbarSpeedOverride.TickFrequency = 10;
            this.trackbarSpeedOverride.TickStyle = System.Windows.Forms.TickStyle.BottomRight;
            this.trackbarSpeedOverride.ValueFont = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.trackbarSpeedOverride.ValueFontColor = System.Drawing.SystemColors.ControlText;
            this.trackbarSpeedOverride.ValuePostText = "1.0";
            this.trackbarSpeedOverride.ValuePreText = "x";
            this.trackbarSpeedOverride.ValueChanged += new System.EventHandler(this.trackbarSpeedOverride_ValueChanged);
            // 
            // toolStripVLJView
            // 
            this.toolStripVLJView.Name = "toolStripVLJView";
            this.toolStripVLJView.OnColor = System.Drawing.Color.DodgerBlue;
            resources.ApplyResources(this.toolStripVLJView, "toolStripVLJView");
            this.toolStripVLJView.VLJOn = false;
            this.toolStripVLJView.SelectionChanged += new System.EventHandler(this.toolStripVLJView_SelectionChanged);
            this.toolStripVLJView.OnOffChanged += new System.EventHandler(this.toolStripVLJView_OnOffChanged);
            // 
            // toolStripButtonChuckNorris
            // 
            this.toolStripButtonChuckNorris.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonChuckNorris, "toolStripButtonChuckNorris");
            this.toolStripButtonChuckNorris.Name = "toolStripButtonChuckNorris";
            this.toolStripButtonChuckNorris.Click += new System.EventHandler(this.showChuckNorrisFactToolStripMenuItem_Click);
            // 
            // toolStripClock
            // 
            this.toolStripClock.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.toolStripClock, "toolStripClock");
            this.toolStripClock.Name = "toolStripClock";
            this.toolStripClock.ClockModeChanged += new System.EventHandler(this.toolStripClock_ClockModeChanged);
            // 
            // toolStripBeatView1
            // 
            this.toolStripBeatView1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripBeatView1.Beat = -1;
            this.toolStripBeatView1.BeatBackColor = System.Drawing.Color.Transparent;
            this.toolStripBeatView1.BeatForeColorAutoFullRange = System.Drawing.Color.DodgerBlue;
            this.toolStripBeatView1.BeatForeColorAutoHipHop = System.Drawing.Color.Lime;
            this.toolStripBeatView1.BeatForeColorManual = System.Drawing.Color.OrangeRed;
            this.toolStripBeatView1.BPM = 120D;
            this.toolStripBeatView1.Mode = belneVio.EBPMSource.Audio_FullRange;
            this.toolStripBeatView1.Name = "toolStripBeatView1";
            resources.ApplyResources(this.toolStripBeatView1, "toolStripBeatView1");
            this.toolStripBeatView1.TapMouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripBeatView1_TapMouseDown);
            this.toolStripBeatView1.SyncMouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripBeatView1_SyncMouseDown);
            this.toolStripBeatView1.BPMSouceChanged += new System.EventHandler(this.toolStripBeatView1_BPMSouceChanged);
            // 
            // tsLabelPlayingTrack
            // 
            this.tsLabelPlayingTrack.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.tsLabelPlayingTrack, "tsLabelPlayingTrack");
            this.tsLabelPlayingTrack.Image = global::Enigma2Kxx.Properties.Resources.shazam_logo_48x48;
            this.tsLabelPlayingTrack.Name = "tsLabelPlayingTrack";
            this.tsLabelPlayingTrack.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tsLabelPlayingTrack.Click += new System.EventHandler(this.tsLabelPlayingTrack_Click);
            // 
            // tmrRefreshStatusBar
            // 
            this.tmrRefreshStatusBar.Enabled = true;
            this.tmrRefreshStatusBar.Interval = 300;
            this.tmrRefreshStatusBar.Tick += new System.EventHandler(this.tmrRefreshStatusBar_Tick);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.PrimaryDesk);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            if (Type.GetType("Mono.Runtime") == null) AddDpiChangedHandler();
            this.ResizeBegin += new System.EventHandler(this.MainForm_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.MainForm_ResizeEnd);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        // Mono's Form has no DpiChanged (.NET 4.7): kept apart so InitializeComponent compiles there.
        private void AddDpiChangedHandler()
        {
            this.DpiChanged += new System.Windows.Forms.DpiChangedEventHandler(this.MainForm_DpiChanged);
        }
    }
}
