/*
 * Covers the main form's shutdown and several runtime helpers. The closing handler asks whether to
 * save, then releases DMX outputs, DMX inputs and MIDI ports, and persists settings plus a
 * versioned backup copy of the settings file. A background worker runs the DMX loop (program
 * engine, DMX output, DMX input) until the form sets MainFormClosing or cancellation is requested.
 * MainFormClosing is set only after the DMX interfaces are disconnected, so the loop keeps running
 * during the disconnect wait. The hardware dialog is opened without blocking, and its result is
 * applied in its FormClosed handler. Helpers maintain the recent-file list, the title bar and the
 * Shazam detector state.
 */
#pragma warning disable CS0105 // "using static" ist in derselben Datei bereits unter "using TelteTro;" vorhanden
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using DMXOut;
using DMXIn;
using HardwareConfigData;
using DMXInterface;
using ralnoRia;

using EnigmaSoundToLight;
using normeRo;
using DMXSlave;
using ByteSizeLib;
using TelteTro;
using static TelteTro.iuClassUtils;
using ProgramEngine;
using MidiIO;
using Layers;
using System.Net;
using iuInternetUpdate;
using GoogleAnalyticsEventTracking;
using Shazam;
using evreVo;


namespace Enigma2Kxx
{
    public partial class MainForm : Form
    {
        #region Einstellungen (Voreinstellungen und der Benutzer haben sie geändert)

        /// <summary>
        /// Copies the sound-to-light settings into EnigmaSettings.Settings.Actual in memory only;
        /// nothing is written to disk here, which happens when Settings.Save runs, for example at
        /// application close.
        /// </summary>
        private void SaveS2LSettings(EnigmaSoundToLight.SoundToLight.Settings settings)
        {
            evreVo.DebugLog.WriteLogEntry("Saving S->L user settings...");
            // Any exception, including an index error if a per-channel array has fewer than 8
            // entries, is logged and shown. Fields assigned before the failing line keep their new
            // values.
            try
            {
                EnigmaSettings.Settings.Actual.S2L_AudioDeviceID = settings.SelectedAudioDeviceID;

                EnigmaSettings.Settings.Actual.S2L_VolumeGainCorrection = settings.VolumeM1View_GainCorrection_dB;
                EnigmaSettings.Settings.Actual.S2L_VolumeRiseTime = settings.VolumeM1View_RiseTime_s;
                EnigmaSettings.Settings.Actual.S2L_VolumeFallTime = settings.VolumeM1View_FallTime_s;
                EnigmaSettings.Settings.Actual.S2L_SpectrumFilterHoldMinVolumeDB = settings.SpectrumFilterHoldMinVolumeDB;
                
                EnigmaSettings.Settings.Actual.S2L_SpectrumBarActivationDeltaDB = settings.SpectrumBarActivationDeltaDB;
                EnigmaSettings.Settings.Actual.S2L_SpectrumBarDeactivationDeltaDB = settings.SpectrumBarDeactivationDeltaDB;

                EnigmaSettings.Settings.Actual.S2L_FilterFast_RampDown = settings.FilterFast_RampDown;
                EnigmaSettings.Settings.Actual.S2L_FilterFast_RampUp = settings.FilterFast_RampUp;

                EnigmaSettings.Settings.Actual.S2L_FilterSlow_RampUp = settings.FilterSlow_RampUp;
                EnigmaSettings.Settings.Actual.S2L_FilterSlow_RampDown = settings.FilterSlow_RampDown;
                EnigmaSettings.Settings.Actual.S2L_SlowMinCycleCount = settings.S2LSlowMinCycleCount;
                EnigmaSettings.Settings.Actual.S2L_PulseLowMidHighMinCycleCount = settings.PulseLowMidHighMinCycleCount;

                // Eight channels map one-to-one onto the numbered settings fields _0 to _7, for
                // the first and last frequency and the on and off thresholds.
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayFirst_0 = settings.S2LChannelSettings.SpectrumSelectionFirstFreq[0];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayFirst_1 = settings.S2LChannelSettings.SpectrumSelectionFirstFreq[1];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayFirst_2 = settings.S2LChannelSettings.SpectrumSelectionFirstFreq[2];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayFirst_3 = settings.S2LChannelSettings.SpectrumSelectionFirstFreq[3];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayFirst_4 = settings.S2LChannelSettings.SpectrumSelectionFirstFreq[4];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayFirst_5 = settings.S2LChannelSettings.SpectrumSelectionFirstFreq[5];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayFirst_6 = settings.S2LChannelSettings.SpectrumSelectionFirstFreq[6];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayFirst_7 = settings.S2LChannelSettings.SpectrumSelectionFirstFreq[7];

                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayLast_0 = settings.S2LChannelSettings.SpectrumSelectionLastFreq[0];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayLast_1 = settings.S2LChannelSettings.SpectrumSelectionLastFreq[1];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayLast_2 = settings.S2LChannelSettings.SpectrumSelectionLastFreq[2];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayLast_3 = settings.S2LChannelSettings.SpectrumSelectionLastFreq[3];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayLast_4 = settings.S2LChannelSettings.SpectrumSelectionLastFreq[4];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayLast_5 = settings.S2LChannelSettings.SpectrumSelectionLastFreq[5];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayLast_6 = settings.S2LChannelSettings.SpectrumSelectionLastFreq[6];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionArrayLast_7 = settings.S2LChannelSettings.SpectrumSelectionLastFreq[7];

                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOnPersentage_0 = settings.S2LChannelSettings.SelectionThresholdBarOnPercentage[0];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOnPersentage_1 = settings.S2LChannelSettings.SelectionThresholdBarOnPercentage[1];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOnPersentage_2 = settings.S2LChannelSettings.SelectionThresholdBarOnPercentage[2];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOnPersentage_3 = settings.S2LChannelSettings.SelectionThresholdBarOnPercentage[3];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOnPersentage_4 = settings.S2LChannelSettings.SelectionThresholdBarOnPercentage[4];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOnPersentage_5 = settings.S2LChannelSettings.SelectionThresholdBarOnPercentage[5];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOnPersentage_6 = settings.S2LChannelSettings.SelectionThresholdBarOnPercentage[6];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOnPersentage_7 = settings.S2LChannelSettings.SelectionThresholdBarOnPercentage[7];

                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOffPersentage_0 = settings.S2LChannelSettings.SelectionThresholdBarOffPercentage[0];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOffPersentage_1 = settings.S2LChannelSettings.SelectionThresholdBarOffPercentage[1];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOffPersentage_2 = settings.S2LChannelSettings.SelectionThresholdBarOffPercentage[2];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOffPersentage_3 = settings.S2LChannelSettings.SelectionThresholdBarOffPercentage[3];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOffPersentage_4 = settings.S2LChannelSettings.SelectionThresholdBarOffPercentage[4];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOffPersentage_5 = settings.S2LChannelSettings.SelectionThresholdBarOffPercentage[5];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOffPersentage_6 = settings.S2LChannelSettings.SelectionThresholdBarOffPercentage[6];
                EnigmaSettings.Settings.Actual.S2L_SpectrumSelectionThresholdBarOffPersentage_7 = settings.S2LChannelSettings.SelectionThresholdBarOffPercentage[7];

            }
            catch (Exception ex)
            {
                string text = "Error saving SettingsSoundToLight!";
                evreVo.DebugLog.WriteLogException(ex, text, evreVo.LogLevel.Error, true);
                FileUtils.FileHandling.ShowErrorMessageBox(ex, text, "Error");
            }
        }

        #endregion


        // Eigene Funktionen am DMX-Thread um die Visualisierung zu testen
        private void UpdateVolumeView(float left, float right)
        {
            // The offset is reset to 0 before the levels are set, so left and right are shown as
            // passed in.
            toolStripM1VolumeView1.LevelOffset = 0.0f;
            toolStripM1VolumeView1.LevelLeft = left;
            toolStripM1VolumeView1.LevelRight = right;
        }

        // Hardware Konfigurationsdialog aufrufen und anzuzeigen, wenn schon offen, auf vordergrund holen
        private void ShowHardwareConfigForm()
        {
            // Shows a wait cursor while the desk state is gathered and the dialog is built. The
            // dialog is modeless, and its result is applied in FormHardwareConfig_FormClosed.
            Cursor.Current = Cursors.WaitCursor;

            // Creates the config object on first use, so the dialog always receives a non-null
            // instance.
            if (HardwareConfigData == null)
            {
                HardwareConfigData = new cHardwareConfigData();
            }

            // Takes a snapshot of every desk into the config just before the dialog opens, so the
            // dialog works on the current desk state.
            HardwareConfigData.DeskSaveData = PrimaryDesk.SaveAllDesks();


            EnigmaHardwareConig.HardwareConfig form = new EnigmaHardwareConig.HardwareConfig(DMXout, DMXin, HardwareConfigData);
            form.FormClosed += FormHardwareConfig_FormClosed;
            iuFormPositionUtils.CenterFormToOtherForm(form, this);
            // Show(this) returns at once with the main form as owner, so this method does not wait
            // for a dialog result.
            form.Show(this);

            Cursor.Current = Cursors.Default;
        }

        

        // Hardware Konfigurationsdialog wurde geschlossen
        void FormHardwareConfig_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only an exact HardwareConfig sender is handled; any other sender is ignored.
            if (sender.GetType() == typeof(EnigmaHardwareConig.HardwareConfig))
            {
                // Hardwarekonfigurationsformular wurde geschlossen...
                EnigmaHardwareConig.HardwareConfig form = (EnigmaHardwareConig.HardwareConfig)sender;
                // Hides the closing dialog at once while the new configuration is applied, which
                // may take some time.
                form.Opacity = 0;
                switch (form.DialogResult)
                {
                    case DialogResult.OK:
                        // On OK, the dialog's edited config object is passed on; a false result
                        // triggers the error box below.
                        bool result = UseNewHardwareConfigData(form.HardwareConfigData, true);
                        if (!result)
                            MessageBox.Show("Fehler beim übernehmen der Daten.\nNeue HardwareConfigData konnte nicht übernommen werden (= null)", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        break;
                    case DialogResult.Cancel:
                        break;
                }
                // Button texts are refreshed for every dialog result, OK and Cancel alike.
                PrimaryDesk.UpdateAllButtonTexts();
            }
        }

        // DMX Daten Anzeige-Form öffnen
        private void dMXDatenAnzeigenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDMXDataViewForm();
        }

        // DMX Daten Anzeige-Form anzeigen
        private void ShowDMXDataViewForm()
        {
            // Reuses the single formDMXDataView instance: it is centred over the main form, made
            // visible and brought to the front.
            iuFormPositionUtils.CenterFormToOtherForm(formDMXDataView, this);
            formDMXDataView.Visible = true;
            formDMXDataView.Activate();
        }
        /// <summary>
        /// Runs on the background worker thread. It sets up the DMX threads and interfaces once,
        /// then loops one tick at a time until the form closes or the worker is cancelled.
        /// </summary>
        private void bwDMX_Task_DoWork(object sender, DoWorkEventArgs e)
        {
            bool firstRun = true;

            // Tick length is the reciprocal of the refresh rate, e.g. a rate of 40 gives 1/40 s =
            // 25 ms. A rate of 0 gives infinity, which TimeSpan.FromSeconds rejects with an
            // exception.
            TimeSpan VisuTimerTickTime = TimeSpan.FromSeconds(1.0d / EnigmaSettings.Settings.Actual.DMX_RefreshRate);

            DMXout.InitDMXThread();
            DMXin.InitDMXThread();

            // Binds each configured DMX line to its hardware interface before the loop starts.
            foreach (cConfigDMXLine DMXLine in HardwareConfigData.ConfigDMXLineList)
            {
                cDMXLineInfo tag = DMXLine.tag;
                enumInterfaceType hwType = tag.ParentInterface.Type;
                // Art-Net nodes are addressed by the port's Art-Net address and its fixed IP list.
                // Every other interface type gets the port number and a null IP list.
                if ((enumInterfaceType)hwType == enumInterfaceType.ART_NET_NODE)
                {
                    DMXout.SetInterface(tag.InternalDMXLine, tag.ParentInterface.Type, tag.ParentInterface.SerialNumber, (int)tag.ParentInterface.PortInfo[(int)tag.InterfacePortNo].ArtNetAddress.Value, tag.ParentInterface.PortInfo[(int)tag.InterfacePortNo].ArtNetAddress.FixedIPs);
                }
                else
                {
                    DMXout.SetInterface(tag.InternalDMXLine, tag.ParentInterface.Type, tag.ParentInterface.SerialNumber, (int)tag.InterfacePortNo, (List<IPAddress>)null);
                }
            }

            // MainFormClosing is set by MainForm_FormClosing after the DMX interfaces are
            // disconnected, which ends this loop without cancellation.
            while (!MainFormClosing)
            {
                // On a cancel request, e.Cancel is set, so RunWorkerCompleted sees Cancelled and
                // shows no error.
                if (((BackgroundWorker)sender).CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }

                int TimerTick;

                // Each tick first computes program output from the sound-to-light channels, then
                // processes DMX output, then DMX input.
                ProgramEngine.cProgramEngine.ProcessActivePrograms(S2LChanels, VisuTimerTickTime, out TimerTick);  //hier wird das eigentlich arbeitende Feuerwerk erzeugt
                DMXout.ProcessDMXThread();
                DMXin.ProcessDMXThread();


                // Waits out the rest of the tick. firstRun is true only on the first call, and the
                // flag is cleared right after it.
                DMXthreadInfoForm.ThreadWait(VisuTimerTickTime, firstRun);

                if (firstRun)
                {
                    firstRun = false;
                }
            }
        }
        /// <summary>
        /// An error is reported only when the worker finished without cancellation while the form
        /// is not closing, so a normal shutdown stays silent.
        /// </summary>
        private void bwDMX_Task_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled && !MainFormClosing)
            {
                evreVo.DebugLog.WriteLogEntry("DMX send task ended unexpected!", evreVo.LogLevel.Error);
                MessageBox.Show("DMX Sendetask wurde unerwartet beendet!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Returns false only when the user picks Cancel, which is also the default button. Yes and
        /// No both allow the update exit.
        /// </summary>
        private bool BeforeAppExitForInternetUpdate()
        {
            var result = MessageBox.Show("Die Anwendung muss zur Installation des Updates geschlossen werden.\nSoll die Konfiguration gespeichert werden?\nNicht gespeicherte Änderungen gehen sonst verloren!", "Mika! Speichern nicht vergessen!", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button3);
            switch (result)
            {
                case DialogResult.Yes:
                    // Uses plain Save when a file is already known, that is when the Save item is
                    // enabled; otherwise it opens Save As.
                    if (speichernToolStripMenuItem.Enabled)
                    {
                        speichernToolStripMenuItem_Click(this, EventArgs.Empty);
                    }
                    else
                    {
                        speichernUnterToolStripMenuItem_Click(this, EventArgs.Empty);
                    }
                    return true;

                case DialogResult.No:
                    return true;

                case DialogResult.Cancel:
                    return false;

                // Any other dialog result is treated like No.
                default:
                    return true;
            }
        }


        /// <summary>
        /// The order matters: the save prompt can still cancel the close, and teardown begins only
        /// after it. DMX outputs and inputs are disconnected, the DMX loop is stopped, MIDI is
        /// closed, then settings are saved and a backup is made.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The splash form is force-closed first so it cannot remain open once shutdown starts.
            if (splashForm != null)
            {
                splashForm.CloseForce();
            }

            // result starts as No, so without a prompt the switch below just continues the
            // shutdown.
            if (EnigmaSettings.Settings.Actual.GEN_AskForSaveAtApplicationClosing)
            {
                DialogResult result = DialogResult.No;
                // No prompt appears for an ApplicationExitCall unless it is an exit for update
                // installation. The update path never prompts, since
                // BeforeAppExitForInternetUpdate has already asked.
                if (e.CloseReason != CloseReason.ApplicationExitCall || InternetUpdate.AppExitForInstallation)
                {
                    bool dirty = true;
                    if (InternetUpdate.AppExitForInstallation)
                    {
                        dirty = false;
                        result = DialogResult.No;
                    }
                    else
                    {
                        // The hourglass is shown only while the dirty check runs, and the prompt
                        // appears only if saving is needed.
                        using (new TelteTro.iuClassUtils.HourGlass())
                        {
                            dirty = CheckHardwareConfigNeedsToBeSaved();
                        }

                        if (dirty)
                        {
                            result = MessageBox.Show("Soll die Konfiguration gespeichert werden?\nNicht gespeicherte Änderungen gehen sonst verloren!", "Mika! Speichern nicht vergessen!", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button3);
                        }
                    }


                }

                // Cancel aborts the close before any teardown, so DMX, MIDI and settings are left
                // untouched.
                switch (result)
                {
                    case DialogResult.No:
                        //Weitermachen
                        break;
                    case DialogResult.Yes:
                        //Speichern  ausführen, wenn eine Datei geladen bzw. gespeichert wurde
                        //dann  speichernToolStripMenuItem_Click(this, EventArgs.Empty); ausführen
                        //dann  Speichern unter Dateidialog anzeigen, wenn es noch keine Datei gibt
                        if (speichernToolStripMenuItem.Enabled)
                        {
                            speichernToolStripMenuItem_Click(this, EventArgs.Empty);
                        }
                        else
                        {
                            speichernUnterToolStripMenuItem_Click(this, EventArgs.Empty);
                        }

                        break;
                    case DialogResult.Cancel:
                        //Schließen/Abschalten abbrechen
                        e.Cancel = true;
                        return;
                }
            }

            if (InternetUpdate.AppExitForInstallation)
            {
                evreVo.DebugLog.WriteLogEntry("Closing Application for InternetUpdate Installation");
            }

            evreVo.DebugLog.WriteLogEntry("Closing Application. CloseReason: " + e.CloseReason.ToString());
            // Sends the exit event before the devices are released.
            GaEventTracking.SendApplicationExit();

            if (shazamAutoDetection != null)
            {
                shazamAutoDetection.Dispose();
            }

            evreVo.DebugLog.WriteLogEntry("Disconnecting DMX Outputs...");
            if (DMXout != null)
            {
                // Waits up to about 1000 ms in 10 ms steps for the outputs to report disconnected.
                // If they are still connected after that, only an error is logged and shutdown
                // goes on.
                DMXout.DisconnectInterfaces(true);

                var stopWatch = new Stopwatch();
                stopWatch.Restart();
                while (DMXout.isConnected && stopWatch.Elapsed.TotalMilliseconds < 1000)
                {
                    Thread.Sleep(10);
                    //Do NOT Call .Doevents here, because of deadlock while wase mode
                }

                if (DMXout.isConnected)
                {
                    evreVo.DebugLog.WriteLogEntry("Error Disconnecting DMX Outputs...", evreVo.LogLevel.Error);
                }
            }

            evreVo.DebugLog.WriteLogEntry("Disconnecting DMX Inputs...");
            if (DMXin != null)
            {
                // Same bounded wait for the inputs: about 1000 ms, polled every 10 ms, then only
                // an error is logged.
                DMXin.DisconnectInterfaces(true);

                var stopWatch = new Stopwatch();
                stopWatch.Restart();
                while (DMXin.isConnected && stopWatch.Elapsed.TotalMilliseconds < 1000)
                {
                    Thread.Sleep(10);
                    //Do NOT Call .Doevents here, because of deadlock while wase mode
                }

                if (DMXin.isConnected)
                {
                    evreVo.DebugLog.WriteLogEntry("Error Disconnecting DMX Inputs...", evreVo.LogLevel.Error);
                }
            }

            evreVo.DebugLog.WriteLogEntry("Terminating DMX Output Thread...");
            // Setting this flag ends the DMX worker loop. Because it is set before the worker
            // finishes, RunWorkerCompleted does not report an unexpected end.
            MainFormClosing = true;

            // Each non-null port is handled independently; null entries are skipped. The input is
            // closed first, then the output.
            if (MidiPorts != null)
            {
                for (int i = 0; i < MidiPorts.Count; i++)
                {
                    //Wenn in "MidiPorts" irgendwo ein Null Objekt steht, hat beim bearbeiten der Einstellungen, etwas nicht funktioniert!
                    if (MidiPorts[i] != null)
                    {
                        if (MidiPorts[i].Input != null && MidiPorts[i].Input.isOpen)
                        {
                            evreVo.DebugLog.WriteLogEntry("Closing MIDI Input of MidiDevice " + (i + 1).ToString() + " (" + MidiPorts[i].ActualDeviceName + ")");

                            // Auto-reconnect is turned off before the input is stopped and closed.
                            // Application.DoEvents runs between Stop and Close.
                            MidiPorts[i].Input.DisableAutoReconnect();
                            if (MidiPorts[i].Input.Stop())
                            {
                                evreVo.DebugLog.WriteLogEntry("Error stopping MIDI Input of MidiDevice " + (i + 1).ToString() + " (" + MidiPorts[i].ActualDeviceName + ")", evreVo.LogLevel.Error);
                            }

                            Application.DoEvents();

                            if (MidiPorts[i].Input.Close())
                            {
                                evreVo.DebugLog.WriteLogEntry("Error closing MIDI Input of MidiDevice " + (i + 1).ToString() + " (" + MidiPorts[i].ActualDeviceName + ")", evreVo.LogLevel.Error);
                            }
                        }

                        if (MidiPorts[i].Output != null && MidiPorts[i].Output.isOpen)
                        {
                            // LEDs are switched off only when a mapping exists and feedback is
                            // enabled. Further LED updates are blocked first, so nothing turns
                            // them back on before the all-off is sent.
                            if (MidiPorts[i].Mapping != null && !MidiPorts[i].Mapping.DisableFeedback)
                            {
                                evreVo.DebugLog.WriteLogEntry("Switching all MIDI LED's OFF for MidiDevice " + (i + 1).ToString() + " (" + MidiPorts[i].ActualDeviceName + ")");
                                MidiPorts[i].Mapping.DisableLEDUpdate = true;
                                MidiPorts[i].Mapping.LEDAllOff(true);
                                // Waits up to 1000 ms per port for the LED refresh. A result other
                                // than Refreshed only logs a warning, so each port can add up to
                                // about one second to shutdown.
                                if (MidiPorts[i].Mapping.WaitForLEDRefresh(1000) != MidiMapping.enumWaitForLEDRefreshResult.Refreshed)
                                {
                                    evreVo.DebugLog.WriteLogEntry("Timeout updating all LEDs for MidiDevice " + (i + 1).ToString() + " (" + MidiPorts[i].ActualDeviceName + ")", evreVo.LogLevel.Warning);
                                }
                            }

                            evreVo.DebugLog.WriteLogEntry("Closing MIDI Output of MidiDevice " + (i + 1).ToString() + " (" + MidiPorts[i].ActualDeviceName + ")");

                            MidiPorts[i].Output.DisableAutoReconnect();
                            Application.DoEvents();

                            if (MidiPorts[i].Output.Close())
                            {
                                evreVo.DebugLog.WriteLogEntry("Error closing MIDI Output of MidiDevice " + (i + 1).ToString() + " (" + MidiPorts[i].ActualDeviceName + ")", evreVo.LogLevel.Error);
                            }
                        }
                    }
                }
            }

            // The sound-to-light settings form is closed and disposed, if one was created.
            if (S2LSettingsForm != null)
            {
                evreVo.DebugLog.WriteLogEntry("Closing S->L Forms...");
                S2LSettingsForm.Close();
                S2LSettingsForm.Dispose();
            }

            // Moves the current configuration file to the top of the recent list; an empty name is
            // ignored there.
            UpdateRecentFileList(CurrentConfigurationFile);
            iuFormPositionUtils.SaveWindowPosition(this, EnigmaSettings.Settings.Actual.GEN_MainFormPositionPatameters);

            EnigmaSettings.Settings.Actual.GEN_LastRunCrashed = false;   //Normales ende...
            // Runs after the crash flag is cleared, so the next start reads it as false.
            EnigmaSettings.Settings.Save();

            //Create Backup copy of settings.dat
            try
            {
                // The backup is placed next to the settings file, e.g. X.dat becomes
                // X_Backup_V<version>.bak.
                var SourceFile = EnigmaSettings.Settings.Filename;
                var Directory = Path.GetDirectoryName(SourceFile);
                var Filename = Path.GetFileNameWithoutExtension(SourceFile);

                Filename += ("_Backup_V" + InternetUpdate.VersionToString(ApplicationVersion) + ".bak");



                var targetFullQualified = Path.Combine(Directory, Filename);

                evreVo.DebugLog.WriteLogEntry("Creating backup of " + Path.GetFileName(SourceFile) + " to " + Path.GetFileName(targetFullQualified));

                // Overwrites an existing backup, so there is one backup per application version,
                // refreshed on each exit.
                File.Copy(SourceFile, targetFullQualified, true);
            }
            catch (Exception ex)
            {
                // A failed backup is only logged; the close goes on without a message box.
                evreVo.DebugLog.WriteLogException(ex, "Error creating backup copy of settings.dat", evreVo.LogLevel.Error, true);
            }

            evreVo.DebugLog.WriteLogEntry("Close Application...");
        }

        /// <summary>
        /// Moves filename to the front of the recent list and caps the list at 10 entries. For
        /// example, with 10 entries and a new name, the insert makes 11 and the last one is
        /// dropped.
        /// </summary>
        private void UpdateRecentFileList(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                return;
            }

            // Removes every existing occurrence, not just the first, so the list holds no
            // duplicates of this name.
            int idx = EnigmaSettings.Settings.Actual.GEN_Recent_DMXHardwareConfigFile.IndexOf(filename);
            while (idx != -1)
            {
                EnigmaSettings.Settings.Actual.GEN_Recent_DMXHardwareConfigFile.RemoveAt(idx);
                idx = EnigmaSettings.Settings.Actual.GEN_Recent_DMXHardwareConfigFile.IndexOf(filename);
            }

            EnigmaSettings.Settings.Actual.GEN_Recent_DMXHardwareConfigFile.Insert(0, filename);
            // Trims from the end, so the oldest entries are dropped first.
            while (EnigmaSettings.Settings.Actual.GEN_Recent_DMXHardwareConfigFile.Count > 10)
            {
                EnigmaSettings.Settings.Actual.GEN_Recent_DMXHardwareConfigFile.RemoveAt(EnigmaSettings.Settings.Actual.GEN_Recent_DMXHardwareConfigFile.Count - 1);
            }

            UpdateRecentFileToolStripMenuItems();
        }

        /// <summary>
        /// Removes every occurrence of filename and rebuilds the menu items, without adding
        /// anything.
        /// </summary>
        private void DeleteRecentFileEntry(string filename)
        {
            int idx = EnigmaSettings.Settings.Actual.GEN_Recent_DMXHardwareConfigFile.IndexOf(filename);
            while (idx != -1)
            {
                EnigmaSettings.Settings.Actual.GEN_Recent_DMXHardwareConfigFile.RemoveAt(idx);
                idx = EnigmaSettings.Settings.Actual.GEN_Recent_DMXHardwareConfigFile.IndexOf(filename);
            }

            UpdateRecentFileToolStripMenuItems();
        }


        /// <summary>
        /// Builds the title as version, three spaces, "User: " and the user, three spaces, then the
        /// current file. An empty file name leaves only trailing spaces.
        /// </summary>
        private void SetTitelzeile()
        {
            Text = VersionString;

            Text += "   ";
            Text += "User: " + UserPermissions.Permissions.CurrentUser.ToString();

            Text += "   ";
            Text += CurrentConfigurationFile;
        }

        /// <summary>
        /// Does nothing if the detector was never created. It stops the detector first, so the new
        /// values take effect when EnableDisableShazam restarts it.
        /// </summary>
        private void RefreshShazamSettings()
        {
            if (shazamAutoDetection == null)
            {
                return;
            }

            try
            {

                shazamAutoDetection.Stop();
                shazamAutoDetection.SampleLength_s = EnigmaSettings.Settings.Actual.SHAZAM_SampleLength_s;
                shazamAutoDetection.WaitTime_s = EnigmaSettings.Settings.Actual.SHAZAM_WaitTime_s;
                shazamAutoDetection.DownloadImages = EnigmaSettings.Settings.Actual.SHAZAM_DownloadImages;
                shazamAutoDetection.DebugSaveSnippets = EnigmaSettings.Settings.Actual.SHAZAM_DebugSaveSamples;
                shazamAutoDetection.MP3UploadBitRate = EnigmaSettings.Settings.Actual.SHAZAM_MP3UploadBitrate;
                shazamAutoDetection.SaveTrackListOnClosing = EnigmaSettings.Settings.Actual.SHAZAM_SaveTrackListOnClosing;

                // Restart depends on the license check and on SHAZAM_EnableAutoDetection.
                EnableDisableShazam(isShazamAllowed());
            }
            catch (Exception ex)
            {
                evreVo.DebugLog.WriteLogException(ex, "Unexpected Error in RefreshShazamSettings(): ", evreVo.LogLevel.Error, true);
            }
        }

        /// <summary>
        /// Starts detection only when Enable is true and auto-detection is on in the settings.
        /// Every other case stops it and hides the track label and the Shazam menu item.
        /// </summary>
        private void EnableDisableShazam(bool Enable)
        {
            if (shazamAutoDetection == null)
            {
                return;
            }

            try
            {
                if (Enable)
                {
                    if (EnigmaSettings.Settings.Actual.SHAZAM_EnableAutoDetection)
                    {
                        shazamAutoDetection.Start(EnigmaSettings.Settings.Actual.SHAZAM_AudioInputIndex);
                        // The UI items are changed only when both exist, so the detector state can
                        // change before the controls are created.
                        if (tsLabelPlayingTrack != null && shazamToolStripMenuItem != null)
                        {
                            tsLabelPlayingTrack.Visible = true;
                            shazamToolStripMenuItem.Visible = true;
                        }
                    }
                    else
                    {
                        shazamAutoDetection.Stop();
                        if (tsLabelPlayingTrack != null && shazamToolStripMenuItem != null)
                        {
                            tsLabelPlayingTrack.Visible = false;
                            shazamToolStripMenuItem.Visible = false;
                        }
                    }
                }
                else
                {
                    shazamAutoDetection.Stop();
                    if (tsLabelPlayingTrack != null && shazamToolStripMenuItem != null)
                    {
                        tsLabelPlayingTrack.Visible = false;
                        shazamToolStripMenuItem.Visible = false;
                    }

                }
            }
            catch (Exception ex)
            {
                evreVo.DebugLog.WriteLogException(ex, "Unexpected Error in EnableDisableShazam(): ", evreVo.LogLevel.Error, true);
            }
        }

        /// <summary>
        /// Shazam is allowed whenever the license number is not zero.
        /// </summary>
        private bool isShazamAllowed()
        {
            return License.LicenseInfo.Number != 0;
        }



        /// <summary>
        /// Goes through Close(), so the full MainForm_FormClosing sequence runs, including the save
        /// prompt.
        /// </summary>
        private void beendenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void hardwareKonfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHardwareConfigForm();
        }
    }
}
