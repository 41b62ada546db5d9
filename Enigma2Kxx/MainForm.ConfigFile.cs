/*
 * Loads, saves, backs up and change-checks the main form's hardware configuration, and routes MIDI
 * and Art-Net remote input and MIDI LED feedback. Opening or creating a configuration goes through
 * LoadConfigFromFile, which always passes its result on to UseNewHardwareConfigData. That method
 * stops DMX output and its background worker, swaps the shared HardwareConfigData, and rebuilds
 * DMX output, DMX input, the views and the program engine. It then restarts output and reloads the
 * desks. Saving first zips a backup of the file on disk and then writes the live data with a fresh
 * desk snapshot; the File menu handlers call CheckHardwareConfigNeedsToBeSaved before discarding
 * anything. Art-Net and MIDI input both end in ProcessExternalInput.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using static ArtNET.ArtNetCommunication;
using static DeskElements.DeskButton;
using DMXIn;
using DMXOut;
using eucDesk;
using eucFaderPanel;
using eucMasterEditForm;
using allaNix;
using allaNixForm;
using FileUtils;
using HardwareConfigData;
using TelteTro;
using static TelteTro.iuClassUtils;
using evreVo;
using normeRo;
using EnigmaHardwareConig;
using Layers;
using MidiIO;
using ModelAssignements;
using ProgramEngine;
using DeskElements;
using ProgramButtonSaveData;
using EnigmaSettings;
using EnigmaSoundToLight;
using Triggers;
using UserPermissions;

namespace Enigma2Kxx {
    public partial class MainForm : Form {
        /// <summary>
        /// Returns whatever UseNewHardwareConfigData returns, so the result reports whether the
        /// data could be put in use, not whether the file was read. ClearManualPrograms controls
        /// whether manual values stored in the file are wiped before use.
        /// </summary>
        private bool LoadConfigFromFile(string Filename, bool ClearManualPrograms = true) {
            using (new HourGlass()) {
                Stopwatch st = new Stopwatch();
                st.Start();

                // A null or empty name is not rejected. It is logged and still handed to the
                // loader, which is how File->New gets an empty configuration.
                if (string.IsNullOrEmpty(Filename)) {
                    DebugLog.WriteLogEntry("Trying to open Hardware Configuration File, but no Filename specified! Creating new, empty configuration...",
                                           LogLevel.Warning);
                } else {
                    DebugLog.WriteLogEntry("Trying to open Hardware Configuration File: " + Filename, LogLevel.Information);
                }

                using (HardwareConfig hwc = new HardwareConfig(null, null, null)) {
                    cHardwareConfigData tmp = hwc.LoadConfigDMXFromFile(Filename);

                    st.Stop();

                    // A failed load still continues below and installs the empty result. The
                    // current file name is cleared, the name is dropped from the recent list, and
                    // Save is disabled, because there is no longer a file to write back to.
                    if (tmp.IsEmpty) {
                        DebugLog.WriteLogEntry("Error loading Hardware Configuration File.", LogLevel.Error);
                        CurrentConfigurationFile = string.Empty;
                        DeleteRecentFileEntry(Filename);
                        speichernToolStripMenuItem.Enabled = false;
                    } else {
                        DebugLog.WriteLogEntry("Hardware Configuration File successfully loaded.", LogLevel.Information);
                        DebugLog.WriteLogEntry("Hardware Configuration loading time: " + st.Elapsed.TotalSeconds.ToString("N3") + "sec.", LogLevel.Information);

                        CurrentConfigurationFile = Filename;
                        UpdateRecentFileList(Filename);

                        speichernToolStripMenuItem.Enabled = true;

                        // CheckHardwareConfigNeedsToBeSaved clears manual values the same way
                        // before it compares, so the two methods must stay in step.
                        if (ClearManualPrograms) {
                            if (tmp.ModelAssignementDefinition != null) {
                                tmp.ModelAssignementDefinition.ClearAllManualValues();
                            }
                        }
                    }

                    DebugLog.WriteLogEntry("Trying to use new Hardware Config File...", LogLevel.Information);
                    st.Restart();
                    // false means the configuration is swapped without restoring the programs that
                    // were running, so auto-start programs are started instead.
                    bool tmpV = UseNewHardwareConfigData(tmp, false);
                    st.Stop();
                    DebugLog.WriteLogEntryIf(tmpV, "Succeed! New Hardware Config File is in use now... (" + st.Elapsed.TotalSeconds.ToString("N3") + " sec.)", LogLevel.Information);
                    DebugLog.WriteLogEntryIf(!tmpV, "FAILED! New Hardware Config File can not be used!", LogLevel.Error);

                    return tmpV;
                }
            }
        }

        /// <summary>
        /// Replaces the live configuration. Returns false only for a null hcd; otherwise it returns
        /// true once every step has run. The order matters: output is stopped before the data it
        /// reads is swapped, and the engine is initialised only after the new DMX layer exists and
        /// has its initial values.
        /// </summary>
        private bool UseNewHardwareConfigData(cHardwareConfigData hcd, bool restoreActivePrograms) {
            Boolean oldConnectedState = false;

            if (hcd == null) {
                return false;
            }

            using (new HourGlass()) {
                // Stops the edit form from reading live values while the DMX objects are being
                // replaced; it is switched back on at the end, after the form has the new data.
                ProgramEditForm.EnableReadActualValuesToDGV = false;

                ProgramEditForm.ClearAll(true);

                List<cProgramEngine.cActiveHeadPGM> tmpActivePrograms = new List<cProgramEngine.cActiveHeadPGM>();

                // The running programs must be captured here, before InitializeProgramEngine
                // resets the engine further down.
                if (restoreActivePrograms) {
                    tmpActivePrograms = cProgramEngine.GetAllActivePrograms();
                }

                if (DMXout != null) {
                    // The connection state is remembered so that a connected rig is reconnected
                    // after the swap.
                    oldConnectedState = DMXout.isConnected;
                    DMXout.DisconnectInterfaces(true);

                    // The busy-wait only runs while the output worker is alive, since the
                    // disconnect is only seen to finish while that worker runs.
                    // Application.DoEvents keeps the UI thread pumping messages meanwhile.
                    if (bwDMXOut_Task.IsBusy) {
                        while (DMXout.isConnected) {
                            Application.DoEvents();
                        }
                    }
                }

                // The worker must be fully stopped before DMXout is replaced, because it works on
                // the current DMXout instance.
                bwDMXOut_Task.CancelAsync();
                while (bwDMXOut_Task.IsBusy) {
                    Application.DoEvents();
                }

                HardwareConfigData = hcd;
                HardwareConfigData.ModelAssignementDefinition.GenerateAllStandardPrograms();
                HardwareConfigData.ModelAssignementDefinition.CheckAllPrograms();

                // Both DMX objects are sized by the number of configured DMX lines. For example,
                // three lines give three-line output and input objects.
                DMXout = new cDMXout(HardwareConfigData.ConfigDMXLineList.Count);
                DMXin = new cDMXin(HardwareConfigData.ConfigDMXLineList.Count);

                // Generiere das DMXDataView Fenster neu
                string[] tmpStringArray = new string[HardwareConfigData.ConfigDMXLineList.Count];
                // Builds one display name per DMX line. Lines that are null or carry no tag get an
                // empty name, so the array always has one entry per line.
                for (int i = 0; i < HardwareConfigData.ConfigDMXLineList.Count; i++) {
                    if ((HardwareConfigData.ConfigDMXLineList[i] != null) && (HardwareConfigData.ConfigDMXLineList[i].tag != null)) {
                        DMXInterface.cDMXLineInfo tmp = (DMXInterface.cDMXLineInfo) HardwareConfigData.ConfigDMXLineList[i].tag;
                        tmpStringArray[i] = tmp.InternalDMXLineName;
                    } else {
                        tmpStringArray[i] = string.Empty;
                    }
                }

                // The data view window is created once and rebuilt in place afterwards, so it
                // keeps its owner and is not duplicated.
                if (formDMXDataView == null) {
                    formDMXDataView = new DMXDataView(DMXout, tmpStringArray)
                    {
                        Owner = this
                    };
                } else {
                    formDMXDataView.DMXDataView_Rebuild(DMXout, tmpStringArray);
                }

                // Initial values go into the new layer before the engine starts running programs
                // on it.
                HardwareConfigData.ModelAssignementDefinition.WriteAllInitialValuesToDMXLayer(DMXout.dmxLayer);

                // Passed by ref, so the engine works on the same definition and layer objects that
                // the rest of the form holds.
                cProgramEngine.InitializeProgramEngine(ref HardwareConfigData.ModelAssignementDefinition, ref DMXout.dmxLayer);

                if (ActiveProgramsView != null) {
                    if (!ActiveProgramsView.IsDisposed) {
                        ActiveProgramsView.SetActiveProgramsData(HardwareConfigData.ModelAssignementDefinition);
                    }
                }

                if (ProgramEditForm != null) {
                    ProgramEditForm.ClearAll(true);

                    ProgramEditForm.ColumnWidth = EnigmaSettings.Settings.Actual.GEN_ColumnWidthModifyTable;
                    ProgramEditForm.SetHCD(HardwareConfigData, ProgramRenamedEvent, CheckProgramUsage, GetProgramUsages);
                    ProgramEditForm.DMXOut = DMXout;
                    ProgramEditForm.EnableReadActualValuesToDGV = true;
                }

                if(MasterEditForm != null) {
                    MasterEditForm.SetHCD(HardwareConfigData, ProgramRenamedEvent, CheckProgramUsage, GetProgramUsages);
                }

                fp.HardwareConfigData = HardwareConfigData;

                // Output restarts only after every consumer has the new DMXout and configuration.
                bwDMXOut_Task.RunWorkerAsync();

                // Reconnects if the interfaces were connected before the swap, or if the settings
                // ask for a connection on every load.
                if (oldConnectedState || Settings.Actual.DMX_AutoConnectAtHardwareConfigLoad)
                    DMXout.ConnectInterfaces();

                if (HardwareConfigData != null && HardwareConfigData.DeskSaveData != null) {
                    // The selected desk index is kept across LoadAllDesks, so the user stays on
                    // the same desk page after a reload.
                    int actualDeskIndex = PrimaryDesk.ActualDeskIndex;

                    // The desk's delegates are re-pointed to the new model definition before the
                    // desks are loaded, because the loading may already call them.
                    PrimaryDesk.GetSlaveBitmap = HardwareConfigData.ModelAssignementDefinition.GetSlaveBitmap;
                    PrimaryDesk.IsBuildinProgram = HardwareConfigData.ModelAssignementDefinition.IsBuildinProgram;

                    PrimaryDesk.LoadAllDesks(HardwareConfigData.DeskSaveData);

                    PrimaryDesk.ActualDeskIndex = actualDeskIndex;
                    setVLJDesksToVLJView();
                }

                // Each captured program is restarted only if its category, group and number still
                // exist in the new configuration. Programs that no longer exist are dropped.
                if (restoreActivePrograms) {
                    // Restore Laufende Programme.
                    for (int i = 0; i < tmpActivePrograms.Count; i++) {
                        if (HardwareConfigData.ModelAssignementDefinition.IsExistingProgram(tmpActivePrograms[i].Category,
                                                                                            tmpActivePrograms[i].Group,
                                                                                            tmpActivePrograms[i].PgmNo,
                                                                                            out _)) {
                            // KILL_NONE keeps restored programs from stopping each other while
                            // they are re-added one after another.
                            cProgramEngine.AddProgram(tmpActivePrograms[i].Layer, tmpActivePrograms[i].Category,
                                                      tmpActivePrograms[i].Group, tmpActivePrograms[i].PgmNo,
                                                      tmpActivePrograms[i].Trigger.Mode, tmpActivePrograms[i].StepTime,
                                                      tmpActivePrograms[i].FadeTime, tmpActivePrograms[i].DimmingLevel,
                                                      tmpActivePrograms[i].IgnoreMasterDimmer,
                                                      tmpActivePrograms[i].IgnoreSpeedOverride,
                                                      tmpActivePrograms[i].Repetitions, EKillOtherPrograms.KILL_NONE,
                                                      tmpActivePrograms[i].SourceInfo);
                        }
                    }
                } else {
                    PrimaryDesk.StartAutoStartPrograms();
                }

                // The desk is locked for editing unless the current user holds the right to accept
                // desk program edits. This is re-evaluated after every configuration swap.
                PrimaryDesk.DeskLocked = !Permissions.CurrentUserHasRightFlag(UserRightFlags.EditDeskProgramsAccept);
                PrimaryDesk.RefreshDesk();
            }

            return true;
        }

        private void connectDMXToolStripMenuItem_Click(object sender, EventArgs e) {
            DMXout.ConnectInterfaces();
        }

        private void disconnectDMXToolStripMenuItem_Click(object sender, EventArgs e) {
            DMXout.DisconnectInterfaces(false);
        }

        /// <summary>
        /// dlgResult starts as No, so when nothing needs saving the handler goes straight to the No
        /// branch and only the permission check and the new configuration remain. The message box
        /// defaults to its third button, Cancel.
        /// </summary>
        private void FileNewtoolStripMenuItem_Click(object sender, EventArgs e) {
            bool chkNeedSave;
            using (new HourGlass()) {
                chkNeedSave = CheckHardwareConfigNeedsToBeSaved();
            }
            DialogResult dlgResult = DialogResult.No;

            if (chkNeedSave) {
                dlgResult = MessageBox.Show("Soll die Konfiguration gespeichert werden?\nNicht gespeicherte Änderungen gehen sonst verloren!",
                                            "Lotte! Speichern nicht vergessen!", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button3);
            }

            switch (dlgResult) {
                case DialogResult.Yes:
                    bool cancelOperation = false;

                    // Returning here abandons the whole New operation, not only the save.
                    if (!Permissions.RequestUserRight(UserRightFlags.SaveHardwareConfig)) {
                        MessageBox.Show("Keine Berechtigung zum speichern der Konfiguration!\n\rDatei wurde NICHT gespeichert!\n\rBitte erneut versuchen...!", "Keine Berechtigung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Without a current file the user must pick a path. A cancelled dialog or a
                    // failed save sets cancelOperation, which keeps the old configuration in
                    // place.
                    if (string.IsNullOrEmpty(CurrentConfigurationFile)) {
                        if (saveFileDialog_DMXConfig.ShowDialog() == DialogResult.OK) {
                            try {
                                SaveHardwareConfig(saveFileDialog_DMXConfig.FileName);
                                CurrentConfigurationFile = saveFileDialog_DMXConfig.FileName;

                                UpdateRecentFileList(CurrentConfigurationFile);

                                speichernToolStripMenuItem.Enabled = true;
                            } catch (Exception ex) {
                                cancelOperation = true;
                                speichernToolStripMenuItem.Enabled = false;
                                MessageBox.Show("Datei konnte nicht gespeichert werden:\n\n" + ex.Message,
                                        "Fehler beim speichern...",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        } else {
                            cancelOperation = true;
                        }
                    } else {
                        // With a known file, an exception from the save is not caught here and
                        // leaves this handler.
                        SaveHardwareConfig(CurrentConfigurationFile);
                    }

                    if (cancelOperation) {
                        break;
                    }

                    if (!Permissions.RequestUserRight(UserRightFlags.LoadHardwareConfig)) {
                        MessageBox.Show("Keine Berechtigung zum anlegen einer neuen Konfiguration!\n\rBitte erneut versuchen...!", "Keine Berechtigung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    DebugLog.WriteLogEntry("Generating new, empty configuration (File->New)", LogLevel.Information);
                    // A null file name makes LoadConfigFromFile install an empty configuration.
                    // The manual value flag has no effect on an empty load.
                    LoadConfigFromFile(null, true);
                    break;
                case DialogResult.No:
                    if (!Permissions.RequestUserRight(UserRightFlags.LoadHardwareConfig)) {
                        MessageBox.Show("Keine Berechtigung zum anlegen einer neuen Konfiguration!\n\rBitte erneut versuchen...!", "Keine Berechtigung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    DebugLog.WriteLogEntry("Generating new, empty configuration (File->New)", LogLevel.Information);
                    LoadConfigFromFile(null, true);
                    break;
                case DialogResult.Cancel:
                    break;
            }
        }

        /// <summary>
        /// Same save prompt as File-&gt;New. In the Yes branch, however, a cancelled save dialog or
        /// a failed save does not stop the open dialog that follows.
        /// </summary>
        private void öffnenToolStripMenuItem_Click(object sender, EventArgs e) {
            bool chkNeedSave;
            using (new HourGlass()) {
                chkNeedSave = CheckHardwareConfigNeedsToBeSaved();
            }
            DialogResult dlgResult = DialogResult.No;

            if (chkNeedSave) {
                dlgResult = MessageBox.Show("Soll die Konfiguration gespeichert werden?\nNicht gespeicherte Änderungen gehen sonst verloren!",
                                            "Lotte! Speichern nicht vergessen!", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button3);
            }

            switch (dlgResult) {
                case DialogResult.Yes:

                    if (!Permissions.RequestUserRight(UserRightFlags.SaveHardwareConfig)) {
                        MessageBox.Show("Keine Berechtigung zum speichern der Konfiguration!\n\rDatei wurde NICHT gespeichert!\n\rBitte erneut versuchen...!", "Keine Berechtigung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // This path sets the current file but does not add it to the recent list,
                    // unlike the File->New handler.
                    if (string.IsNullOrEmpty(CurrentConfigurationFile)) {
                        if (saveFileDialog_DMXConfig.ShowDialog() == DialogResult.OK) {
                            try {
                                SaveHardwareConfig(saveFileDialog_DMXConfig.FileName);
                                CurrentConfigurationFile = saveFileDialog_DMXConfig.FileName;
                                speichernToolStripMenuItem.Enabled = true;
                            } catch (Exception ex) {
                                speichernToolStripMenuItem.Enabled = false;
                                MessageBox.Show("Datei konnte nicht gespeichert werden:\n\n" + ex.Message,
                                        "Fehler beim speichern...",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    } else {
                        SaveHardwareConfig(CurrentConfigurationFile);
                    }

                    // Cancelling the open dialog keeps the current configuration, which may just
                    // have been saved.
                    if (openFileDialog_DMXConfig.ShowDialog() != DialogResult.OK) {
                        break;
                    }

                    LoadConfigFromFile(openFileDialog_DMXConfig.FileName, true);
                    break;
                case DialogResult.No:
                    if (openFileDialog_DMXConfig.ShowDialog() == DialogResult.OK) {
                        LoadConfigFromFile(openFileDialog_DMXConfig.FileName, true);
                    }
                    break;
                case DialogResult.Cancel:
                    break;
            }
        }

        /// <summary>
        /// Erstellt eine Sicherungsdatei von der geöffneten Konfig-Datei
        /// </summary>
        private void BackupCurrentHardwareConfig() {
            // Without a current file there is nothing on disk to copy, so neither a backup nor the
            // cleanup runs.
            if (string.IsNullOrEmpty(CurrentConfigurationFile)) {
                return;
            }
            DebugLog.WriteLogEntry("Creating backup copy of configuration file...", LogLevel.Information);
            try {
                DebugLog.WriteLogEntry("Backup Path = " + BackupPath, LogLevel.Information);
                if (!Directory.Exists(BackupPath)) {
                    Directory.CreateDirectory(BackupPath);
                }
                // The timestamp in the name keeps backups unique to the second and makes them sort
                // by time; each archive holds one entry under the file's own name.
                string tmpFilename = "Backup_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + "_" +
                                     Path.GetFileNameWithoutExtension(CurrentConfigurationFile) + ".zip";
                string tmpFullname = Path.Combine(BackupPath, tmpFilename);
                using (ZipArchive targetArchive = ZipFile.Open(tmpFullname, ZipArchiveMode.Create)) {
                    targetArchive.CreateEntryFromFile(CurrentConfigurationFile, Path.GetFileName(CurrentConfigurationFile));
                }
                DebugLog.WriteLogEntry(tmpFilename + " successully created", LogLevel.Information);
            } catch (Exception ex) {
                DebugLog.WriteLogException(ex, "Error creating backup copy of configuration file!", LogLevel.Error, true);
            }

            //Cleaning:
            int MONTH = 6;      // Laenge des Zeitraums in Monate, Sicherungsdateien, die älter als dieser Zeitraum sind, werden gelöscht
            int KEEP = 10;      // Anzahl an Sicherungsdateien, die auf jeden Fall so erhalten bleiben

            // Backups are sorted newest first. Entries from index KEEP onward are deleted, but
            // only if created more than MONTH months ago. For example, with 15 backups the 5
            // oldest are candidates, and of those only the ones older than six months are removed.
            var dir = new DirectoryInfo(BackupPath);
            var files = dir.GetFileSystemInfos();
            var query = from f in files
                        orderby f.CreationTime descending
                        select f;
            FileSystemInfo[] filesToDelete = query.ToArray();
            for (int i = KEEP; i < filesToDelete.Length; i++) {
                if (filesToDelete[i].CreationTime < DateTime.Now.AddMonths(-MONTH)) {
                    filesToDelete[i].Delete();
                }
            }
        }

        /// <summary>
        /// Returns the code from FileHandling.WriteObjectToFile. It stays -9999 only if that write
        /// never returns. The backup runs before the write, so it copies the previous contents of
        /// the file on disk.
        /// </summary>
        private int SaveHardwareConfig(string filename) {
            Stopwatch st = new Stopwatch();
            st.Start();

            int tmp = -9999;
            using (new HourGlass()) {
                //erstmal Sicherungsdatei anlegen
                BackupCurrentHardwareConfig();

                // The desks are snapshotted into the configuration object first, so the saved file
                // holds the current desk state.
                HardwareConfigData.DeskSaveData = PrimaryDesk.SaveAllDesks();
                // Only the exact lower-case extension ".hcdz" selects zipped output, since the
                // comparison is case-sensitive; any other extension is written unpacked.
                bool packToZip = Path.GetExtension(filename) == ".hcdz";
                tmp = FileHandling.WriteObjectToFile(HardwareConfigData, filename, packToZip);
            }

            st.Stop();
            // The timing is logged only for a result of 0, treated here as success.
            DebugLog.WriteLogEntryIf(tmp == 0, "HardwareConfig saving time: " + st.Elapsed.TotalSeconds.ToString("N3") + "sec.", LogLevel.Information);
            return tmp;
        }

        /// <summary>
        /// The return code of SaveHardwareConfig is not checked here. Only an exception disables
        /// Save and leaves the current file name unchanged.
        /// </summary>
        private void speichernUnterToolStripMenuItem_Click(object sender, EventArgs e) {
            if (!Permissions.RequestUserRight(UserRightFlags.SaveHardwareConfig)) {
                MessageBox.Show("Datei wurde NICHT gespeichert!\n\rBitte erneut versuchen...!", "Keine Berechtigung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (saveFileDialog_DMXConfig.ShowDialog() == DialogResult.OK) {
                try {
                    SaveHardwareConfig(saveFileDialog_DMXConfig.FileName);
                    CurrentConfigurationFile = saveFileDialog_DMXConfig.FileName;
                    speichernToolStripMenuItem.Enabled = true;
                } catch (Exception ex) {
                    speichernToolStripMenuItem.Enabled = false;
                    MessageBox.Show("Datei konnte nicht gespeichert werden:\n\n" + ex.Message,
                                    "Fehler beim speichern...",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Saves to CurrentConfigurationFile. This menu item is enabled only by the paths that set
        /// a current file.
        /// </summary>
        private void speichernToolStripMenuItem_Click(object sender, EventArgs e) {
            if (!Permissions.RequestUserRight(UserRightFlags.SaveHardwareConfig)) {
                MessageBox.Show("Datei wurde NICHT gespeichert!\n\rBitte erneut versuchen...!", "Keine Berechtigung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            SaveHardwareConfig(CurrentConfigurationFile);
        }

        /// <summary>
        /// Returns true when the file on disk differs from the live configuration, when the file
        /// cannot be loaded, or when any step throws. Returns false only if the two serialized
        /// forms match byte for byte.
        /// </summary>
        private bool CheckHardwareConfigNeedsToBeSaved() {
            try {
                HardwareConfig tmpHWC = new HardwareConfig(null, null, null);

                cHardwareConfigData tmpHCD = tmpHWC.LoadConfigDMXFromFile(CurrentConfigurationFile);

                // Side effect: the live configuration receives a fresh desk snapshot, so unsaved
                // desk changes count as differences.
                HardwareConfigData.DeskSaveData = PrimaryDesk.SaveAllDesks();

                if (!tmpHCD.IsEmpty) {
                    if (tmpHCD.ModelAssignementDefinition != null) {
                        // Manual values are cleared on the disk copy just as LoadConfigFromFile
                        // clears them, so they do not show up as a difference.
                        tmpHCD.ModelAssignementDefinition.ClearAllManualValues();
                    }

                    // Both objects are serialized to memory in parallel with one XmlSerializer.
                    // Exceptions inside the tasks are only logged, and the streams are compared
                    // afterwards.
                    Task[] HCDSaveTask = new Task[2];

                    var stream1 = new MemoryStream();
                    var stream2 = new MemoryStream();

                    XmlSerializer mySerializer = new XmlSerializer(typeof(cHardwareConfigData));
                    StreamWriter myWriter1 = new StreamWriter(stream1);
                    StreamWriter myWriter2 = new StreamWriter(stream2);

                    HCDSaveTask[0] = new Task(() => {
                        try {
                            mySerializer.Serialize(myWriter1, tmpHCD);
                        } catch (Exception e) {
                            DebugLog.WriteLogException(e, "Error CheckHardwareConfigNeedtsToBeSaved Task 0", LogLevel.Error);
                        }
                    });

                    HCDSaveTask[1] = new Task(() => {
                        try {
                            mySerializer.Serialize(myWriter2, HardwareConfigData);
                        } catch (Exception e) {
                            DebugLog.WriteLogException(e, "Error CheckHardwareConfigNeedtsToBeSaved Task 1", LogLevel.Error);
                        }
                    });

                    HCDSaveTask[0].Start();
                    HCDSaveTask[1].Start();
                    Task.WaitAll(HCDSaveTask);

                    // Unequal lengths already prove a difference, so the byte loop is skipped.
                    if (stream1.Length != stream2.Length) {
                        myWriter1.Close();
                        myWriter2.Close();
                        return true;
                    }

                    stream1.Position = 0;
                    stream2.Position = 0;

                    // Walks both streams in step. The lengths are equal here, so both end
                    // together, and the first unequal byte returns true.
                    while (true) {
                        int tmp1 = stream1.ReadByte();
                        int tmp2 = stream2.ReadByte();

                        if (tmp1 < 0) {
                            break;
                        }

                        if (tmp2 < 0) {
                            break;
                        }

                        if (tmp1 != tmp2) {
                            myWriter1.Close();
                            myWriter2.Close();
                            return true;
                        }
                    }

                    myWriter1.Close();
                    myWriter2.Close();

                    return false;
                } else {
                    return true;
                }
            }
            catch (Exception e) {
                DebugLog.WriteLogException(e, null, LogLevel.Error);
                //falls bei der prüfung ein Fehler auftritt, lieber das vorhandene Arbeilsergebnis speichern
                return true;
            }
        }

        private void showDMXThreadInfoToolStripMenuItem_Click(object sender, EventArgs e) {
            iuFormPositionUtils.CenterFormToOtherForm(DMXthreadInfoForm, this);
            DMXthreadInfoForm.Show();
            DMXthreadInfoForm.BringToFront();
        }

        private void audioKonfigurationToolStripMenuItem_Click(object sender, EventArgs e) {
            iuFormPositionUtils.CenterFormToOtherForm(S2LSettingsForm, this);

            if (!S2LSettingsForm.Visible) {
                S2LSettingsForm.Show(this);
            }

            S2LSettingsForm.BringToFront();
        }

        /// <summary>
        /// Maps 64 consecutive Art-Net DMX channels, starting at the configured 1-based address, to
        /// 64 on/off functions. A start below 1 is clamped to 1. For example, start 100 maps
        /// function 0 to byte index 99 and function 63 to index 162.
        /// </summary>
        private void CArtNet_DmxDataReceived(object sender, DmxDataReceivedEventArgs e) {
            int addr = Settings.Actual.ART_RemoteControlStartAddress;

            if (addr < 1) {
                addr = 1;
            }

            for (int channel = 0; channel < 64; channel++) {
                int ndx = addr + channel - 1;

                // Stops once the start address runs past the bytes received in this packet, so a
                // short packet only updates the channels it carries.
                if (ndx >= e.Data.DmxBytes.Length) {
                    break;
                }

                byte value = e.Data.DmxBytes[ndx];

                // Only changed channels are forwarded. The last value is stored per byte index, so
                // a steady input fires once.
                if (value != (lastRemoteControlData[ndx])) {
                    // The DMX value 0 to 255 is halved into the MIDI range 0 to 127; for example,
                    // 255 becomes 127 and 1 becomes 0.
                    MidiKeyInputInfo keyInfo = new MidiKeyInputInfo
                    {
                        MidiFunctionIndex = (uint)channel,
                        MidiFuntionType = EMidiFunctionType.MIDI_ON_OFF,
                        Value = (byte)(value / 2)
                    };

                    ProcessExternalInput(keyInfo, DeskButtonLastCheckDevice.Dmx);

                    lastRemoteControlData[ndx] = value;
                }
            }
        }

        private void MidiReceive(object sender, MidiDataReceivedEventArgs e) {
            ProcessExternalInput(e.MidiKeyInputInfo, DeskButtonLastCheckDevice.Midi);
        }

        /// <summary>
        /// Art-Net and MIDI input share this path. The desk gets the input first, then the control
        /// keys, then pitch-bend messages are applied to the fader panel.
        /// </summary>
        private void ProcessExternalInput(MidiKeyInputInfo keyInfo, DeskButtonLastCheckDevice device) {
            if (PrimaryDesk != null) {
                PrimaryDesk.ProcessMidiInput(keyInfo, device);
            }

            HandleMidiControlKeys(keyInfo);

            if (keyInfo != null) {
                switch (keyInfo.MidiFuntionType) {
                    case EMidiFunctionType.PitchBend:
                        // Scales a 7-bit value to the fader: 127 / 1.27 gives 100, and 64 gives
                        // 50.39, which the cast truncates to 50.
                        fp.SetFaderValueExtern((int)keyInfo.MidiFunctionIndex, (int)(keyInfo.Value / 1.27));
                        break;
                }
            }
        }

        /// <summary>
        /// Sends one feedback state to every MIDI port that has a mapping. A null feedbackInfo
        /// switches all LEDs off, an enabled LED is set to blink in toggle mode at normal speed,
        /// and otherwise the single LED is switched off.
        /// </summary>
        public void MidiFeedbackDesk(MidiFeedbackInfo feedbackInfo) {
            if (MidiPorts == null) {
                return;
            }

            for (int i = 0; i < MidiPorts.Count;i++) {
                if (MidiPorts[i] != null && MidiPorts[i].Mapping != null) {
                    if (feedbackInfo != null) {
                        if (feedbackInfo.EnableLED) {
                            MidiPorts[i].Mapping.LEDBlink(feedbackInfo, EBlinkMode.Toggle,
                                                          ESpeedMode.NormalSpeed);
                        } else {
                            MidiPorts[i].Mapping.LEDOff(feedbackInfo);
                        }
                    } else {
                        MidiPorts[i].Mapping.LEDAllOff(false);
                    }
                }
            }
        }

        /// <summary>
        /// Only an output port that reaches Connected triggers a resend, so a newly connected
        /// controller receives the current LED state of the desk, the fader panel and the virtual
        /// view.
        /// </summary>
        private void MidiPort_ConnectionStateChanged(object sender, MidiConnectionStateChangedEventArgs e) {
            if (e.isMidiOUT) {
                if (e.State == MidiConnectionState.Connected) {
                    PrimaryDesk.RefreshMidiFeedback(false);
                    fp.RefreshMidiFeedback();
                    setVirtualLJMidiFeedback();
                }
            }
        }

        private void MidiMappingChanged(object sender, EventArgs e) {
            PrimaryDesk.RefreshMidiFeedback(false);
            fp.RefreshMidiFeedback();
            setVirtualLJMidiFeedback();
        }

        /// <summary>
        /// Converts the plain integer layer and trigger into the engine's enum types and passes
        /// everything to the engine in its own argument order, with the layer first and the source
        /// last.
        /// </summary>
        public void StartProgram(cProgramEngine.ActivePgmSource SourceInfo, int Category, int Group, int PgmNo, int Layer, int Trigger, double StepTime, double FadeTime, double DimmingLevel, bool IgnoreMasterDimmer, bool IgnoreSpeedOverride, int Repetitions, EKillOtherPrograms KillOtherProgramsMode) {
            cProgramEngine.AddProgram((Layers.Layer.ELayers)Layer, Category, Group, PgmNo, (Triggers.Trigger.TriggerMode)Trigger, StepTime, FadeTime, DimmingLevel, IgnoreMasterDimmer, IgnoreSpeedOverride, Repetitions, KillOtherProgramsMode, SourceInfo);
        }
    }
}
