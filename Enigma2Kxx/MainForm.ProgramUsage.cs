/*
 * Connects the main window to the program engine, the hardware configuration and the desk for
 * several tasks: stopping one running program, looking up program texts, reporting where a program
 * is used, and handling menu items, the master dimmer and speed sliders, the BPM source and MIDI
 * control keys. CheckProgramUsage first calls GetProgramUsages, which gathers usages in master
 * programs and on desk buttons, then shows them to the user and may clear the direct buttons. A
 * BPM timer copies the engine's BPM and beat to the beat view and sends four MIDI feedback states,
 * one per beat index. HandleMidiControlKeys keeps the last key type, index and time in form
 * fields, so it can tell when the same VLJ key is pressed twice quickly. Settings in
 * EnigmaSettings.Settings.Actual are both read and written back here: the update check state, the
 * recent files and the BPM detection mode.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using Microsoft.VisualBasic;

using System.Diagnostics;
using System.IO.Ports;
using Syroot.Windows.IO;

using JalnoVia;

namespace Enigma2Kxx
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Stopt laufendes Programm in der Enginge
        /// </summary>
        /// <param name="SourceInfo"></param>
        /// <param name="Category"></param>
        /// <param name="Group"></param>
        /// <param name="PgmNo"></param>
        /// <param name="Layer"></param>
        /// <param name="Trigger"></param>
        /// <param name="StepTime"></param>
        /// <param name="FadeTime"></param>
        /// <param name="DimmingLevel"></param>
        /// <param name="IgnoreMasterDimmer"></param>
        public void StopProgram(ProgramEngine.cProgramEngine.ActivePgmSource SourceInfo, int Category, int Group, int PgmNo, int Layer, int Trigger, double StepTime, double FadeTime, double DimmingLevel, bool IgnoreMasterDimmer, bool IgnoreSpeedOverride, int Repetitions)
        {
            // The int layer and trigger numbers are cast straight to their enums, so values
            // outside the defined members pass through unchanged. All other parameters go to the
            // engine as given, so only the program entry matching this exact combination is
            // removed.
            ProgramEngine.cProgramEngine.RemoveExactSingleProgram((Layers.Layer.ELayers)Layer, Category, Group, PgmNo, (Triggers.Trigger.TriggerMode)Trigger, StepTime, FadeTime, DimmingLevel, IgnoreMasterDimmer, IgnoreSpeedOverride, Repetitions, SourceInfo, true, true);
        }

        /// <summary>
        /// Gibt Kategorie-, Gruppentext und Programmtext der Modelassignments zurück, entsprechend mit den übergebenen Indizes.
        /// </summary>
        /// <param name="CategoryNo">Kategorieindex</param>
        /// <param name="GroupNo">Gruppenindex</param>
        /// <param name="ProgramNo">Programmindex</param>
        /// <param name="CategoryText">[out] Kategorietext</param>
        /// <param name="GroupText">[out] Gruppentext</param>
        /// <param name="ProgramText">[out] Programmtext</param>
        public void GetModelAssignementsTexts(int CategoryNo, int GroupNo, int ProgramNo, int LayerNo, int TriggerNo, out string CategoryText, out string GroupText, out string ProgramText, out string LayerText, out string TriggerText)
        {
            // Category, group and program texts come from the model assignment definition. Trigger
            // and layer texts come from their own enums instead.
            CategoryText = HardwareConfigData.ModelAssignementDefinition.GetCategoryText(CategoryNo);
            GroupText = HardwareConfigData.ModelAssignementDefinition.GetGroupText(CategoryNo, GroupNo);
            ProgramText = HardwareConfigData.ModelAssignementDefinition.GetProgramText(CategoryNo, GroupNo, ProgramNo);
            TriggerText = Triggers.Trigger.GetShortNameFromTrigger((Triggers.Trigger.TriggerMode)TriggerNo);
            // The layer text is the enum member name. For a number that is not a defined member,
            // Enum.ToString gives the number itself, for example "7".
            LayerText = ((Layers.Layer.ELayers)LayerNo).ToString();
        }

        /// <summary>
        /// The lookup also reports whether the program is untitled, but that flag is thrown away.
        /// Only the existence result is returned.
        /// </summary>
        public bool isExistingProgram(int CategoryNo, int GroupNo, int ProgramNo)
        {
            bool IsUntitledProgram;
            return HardwareConfigData.ModelAssignementDefinition.IsExistingProgram(CategoryNo, GroupNo, ProgramNo, out IsUntitledProgram);
        }

        private void internetUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without the manual update right the handler returns before anything is logged or
            // shown.
            if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.InternetUpdateManual))
            {
                return;
            }
            evreVo.DebugLog.WriteLogEntry("Manual searching for Internet Update");

            evreVo.DebugLog.WriteLogEntry("VersionFileUrl: " + EnigmaSettings.Settings.Actual.IU_VersionFileUrlRelease, evreVo.LogLevel.Debug);
            // The dialog gets the startup check flag, the beta flag and the release and beta
            // version file URLs from the current settings. The product name comes from the entry
            // assembly's AssemblyProductAttribute, and BeforeAppExitForInternetUpdate is passed as
            // the callback for the app exit step.
            iuInternetUpdate.InternetUpdateResult res = iuInternetUpdate.InternetUpdate.ShowUpdateDialog(
                EnigmaSettings.Settings.Actual.IU_UpdateAutoCheckAtStartup,
                EnigmaSettings.Settings.Actual.IU_SearchForBetaVersions,
                EnigmaSettings.Settings.Actual.IU_VersionFileUrlRelease,
                EnigmaSettings.Settings.Actual.IU_VersionFileUrlBeta,
                null,
                null,
                null,
                ((AssemblyProductAttribute)Attribute.GetCustomAttribute(System.Reflection.Assembly.GetEntryAssembly(), typeof(AssemblyProductAttribute), false)).Product,
                null,
                new iuInternetUpdate.BeforeAppExit(BeforeAppExitForInternetUpdate)
            );

            evreVo.DebugLog.WriteLogEntry("Internet Update Status: " + res.UpdateStatus.ToString());
            if (res.Exception != null)
            {
                evreVo.DebugLog.WriteLogException(res.Exception, "Internet Update Error: ");
            }

            // The user may change the auto-check checkbox inside the dialog. Its final state is
            // written back to the settings whatever the update status turned out to be.
            EnigmaSettings.Settings.Actual.IU_UpdateAutoCheckAtStartup = res.NewAutoUpdateCheckboxState;
        }

        private void showLogfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            evreVo.DebugLog.ShowLogFile(true);
        }


        private void editSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showSettingsForm();
        }

        /// <summary>
        /// This is shared by the settings menu item. It checks the EditSettings right first, then
        /// opens a new, non-modal settings form centred over the main window.
        /// </summary>
        private void showSettingsForm()
        {
            if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.EditSettings))
            {
                return;
            }

            eucSettingsForm.SettingsForm frm = new eucSettingsForm.SettingsForm();
            TelteTro.iuFormPositionUtils.CenterFormToOtherForm(frm, this);
            frm.Show();
        }


        private void showActiveProgramsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showActiveProgramsView();
        }

        private void showActiveProgramsView()
        {
            // If the view has not been created, nothing happens. Show(this) makes the main form
            // its owner, and BringToFront raises it when it was already open.
            if (ActiveProgramsView != null)
            {
                ActiveProgramsView.Show(this);
                ActiveProgramsView.BringToFront();
            }
        }

        /// <summary>
        /// The timer can still tick after the form is disposed. Returning early stops it from
        /// touching disposed controls.
        /// </summary>
        private void tmrRefreshBPM_Tick(object sender, EventArgs e)
        {
            if (this.IsDisposed)
            {
                return;
            }

            // The sound-to-light BPM is handed to the engine, and the BPM shown is then read back
            // from the engine rather than taken from the input.
            ProgramEngine.cProgramEngine.SetMasterBPM(S2LChanels.ActualBPM);
            toolStripBeatView1.BPM = ProgramEngine.cProgramEngine.MasterBPM;
            toolStripBeatView1.Beat = ProgramEngine.cProgramEngine.MasterTakt;

            // All four feedback messages use the beat view's current beat colour. Only the message
            // whose index matches MasterTakt is bright and on; the other three are dimmed and off.
            // For example, MasterTakt 2 lights only MasterTrgLBN.
            Color col = toolStripBeatView1.ActualBeatForeColor;

            MidiIO.MidiFeedbackInfo fbInf = new MidiIO.MidiFeedbackInfo()
            {
                MidiFuntionType = MidiIO.EMidiFunctionType.MasterTapLBN,
                Color1 = col,
                Color1_Dimmed = ProgramEngine.cProgramEngine.MasterTakt != 0,
                IsOff = ProgramEngine.cProgramEngine.MasterTakt != 0
            };
            MidiFeedbackDesk(fbInf);

            fbInf = new MidiIO.MidiFeedbackInfo()
            {
                MidiFuntionType = MidiIO.EMidiFunctionType.MasterSyncLBN,
                Color1 = col,
                Color1_Dimmed = ProgramEngine.cProgramEngine.MasterTakt != 1,
                IsOff = ProgramEngine.cProgramEngine.MasterTakt != 1
            };
            MidiFeedbackDesk(fbInf);

            fbInf = new MidiIO.MidiFeedbackInfo()
            {
                MidiFuntionType = MidiIO.EMidiFunctionType.MasterTrgLBN,
                Color1 = col,
                Color1_Dimmed = ProgramEngine.cProgramEngine.MasterTakt != 2,
                IsOff = ProgramEngine.cProgramEngine.MasterTakt != 2
            };
            MidiFeedbackDesk(fbInf);

            fbInf = new MidiIO.MidiFeedbackInfo()
            {
                MidiFuntionType = MidiIO.EMidiFunctionType.MasterBPMSrcLBN,
                Color1 = col,
                Color1_Dimmed = ProgramEngine.cProgramEngine.MasterTakt != 3,
                IsOff = ProgramEngine.cProgramEngine.MasterTakt != 3
            };
            MidiFeedbackDesk(fbInf);
        }

        private void showBackupFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The folder is created first, so the shell always has an existing directory to open.
            if (System.IO.Directory.Exists(BackupPath) == false)
            {
                System.IO.Directory.CreateDirectory(BackupPath);
            }
            try
            {
                Process.Start(BackupPath);
            }
            catch (Exception ex)
            {
                // Where no shell opens folders (Mono), the start fails: the folder's path is shown.
                evreVo.DebugLog.WriteLogException(ex, "Error opening the backup folder...");
                MessageBox.Show(this, BackupPath, "Backup files", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Each click creates a new, non-modal designer window centred over the main form. Several
        /// can be open at the same time.
        /// </summary>
        private void effectDesignerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EffectDesigner.EffectDesignerForm frm;
            frm = new EffectDesigner.EffectDesignerForm();
            TelteTro.iuFormPositionUtils.CenterFormToOtherForm(frm, this);
            frm.Show();
        }

        /// <summary>
        /// The drop-down is rebuilt from the settings on every call. Empty entries are skipped, and
        /// numbering counts only the shown items, so a list of "a", "", "b" is labelled 1 and 2.
        /// </summary>
        private void UpdateRecentFileToolStripMenuItems()
        {
            zuletztGeöffneteDateienToolStripMenuItem.DropDownItems.Clear();
            int itemNo = 1;
            foreach (string f in EnigmaSettings.Settings.Actual.GEN_Recent_DMXHardwareConfigFile)
            {
                if (string.IsNullOrEmpty(f) == false)
                {
                    ToolStripItem t = zuletztGeöffneteDateienToolStripMenuItem.DropDownItems.Add(itemNo.ToString() + ": " + f);
                    t.Tag = f;
                    t.Click += RecentFileToolStripMenuItem_Click;
                    zuletztGeöffneteDateienToolStripMenuItem.DropDownItems.Add(t);
                    itemNo++;
                }
            }

            // With no recent files the parent menu item is disabled, so an empty drop-down never
            // opens.
            zuletztGeöffneteDateienToolStripMenuItem.Enabled = (zuletztGeöffneteDateienToolStripMenuItem.DropDownItems.Count > 0);
        }


        /// <summary>
        /// The Tag holds the full file path set in UpdateRecentFileToolStripMenuItems. Items
        /// without a Tag are ignored.
        /// </summary>
        private void RecentFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            if (((ToolStripItem)sender).Tag == null)
            {
                return;
            }

            string path = (string)((ToolStripItem)sender).Tag;
            LoadConfigFromFile(path, true);
        }

        /// <summary>
        /// The rename details are not used. Every desk button text is refreshed, which also picks
        /// up the new name.
        /// </summary>
        public void ProgramRenamedEvent(int CategoryNo, int GroupNo, int PgmNo, string oldName, string newName)
        {
            PrimaryDesk.UpdateAllButtonTexts();
        }

        /// <summary>
        /// Builds the full usage report in two parts. Master programs that contain the program come
        /// from the hardware configuration, and desk buttons come from the primary desk.
        /// </summary>
        public HardwareConfigData.cHardwareConfigData.ProgramUsageResult GetProgramUsages(int CategoryNo, int GroupNo, int PgmNo)
        {
            List<HardwareConfigData.cHardwareConfigData.ProgramUsageResult.MasterProgramUsageResultEntry> MasterUsages = HardwareConfigData.GetProgramUsagesInMasterPrograms(CategoryNo, GroupNo, PgmNo);

            List<HardwareConfigData.cHardwareConfigData.ProgramUsageResult.DeskProgramUsageResultEntry> DeskUsages = new List<HardwareConfigData.cHardwareConfigData.ProgramUsageResult.DeskProgramUsageResultEntry>();
            // These buttons call the program directly and are recorded as DirectButton, with their
            // desk index, desk name and grid position text.
            List<int> ButtonNos = PrimaryDesk.GetProgramAssignements(CategoryNo, GroupNo, PgmNo);
            for (int i = 0; i < ButtonNos.Count; i++)
            {
                DeskUsages.Add(new global::HardwareConfigData.cHardwareConfigData.ProgramUsageResult.DeskProgramUsageResultEntry(global::HardwareConfigData.cHardwareConfigData.ProgramUsageResult.DeskProgramUsageResultEntry.EUsageMode.DirectButton, ButtonNos[i], PrimaryDesk.GetDeskIndexFromButtonIndex(ButtonNos[i]), PrimaryDesk.GetDeskName(PrimaryDesk.GetDeskIndexFromButtonIndex(ButtonNos[i])), PrimaryDesk.GetButtonGridPositionText(PrimaryDesk.GetDeskButtonIndex(ButtonNos[i]))));
            }

            List<int> allMasterButNos = new List<int>();

            // Every button that starts a master program using this program is an indirect usage.
            // The buttons of all such master programs are collected here.
            for (int i = 0; i < MasterUsages.Count; i++)
            {
                allMasterButNos.AddRange(PrimaryDesk.GetProgramAssignements(MasterUsages[i].MasterCategoryNo, MasterUsages[i].MasterGroupNo, MasterUsages[i].MasterPgmNo));
            }

            // Several master programs, or several steps of one master, can sit on the same button.
            // Distinct keeps one entry per button: if masters A and B are both on button 7, button
            // 7 is listed once. A button can still appear both as DirectButton and as
            // UsedInMaster.
            allMasterButNos = allMasterButNos.Distinct().ToList();
            for (int i = 0; i < allMasterButNos.Count; i++)
            {
                DeskUsages.Add(new global::HardwareConfigData.cHardwareConfigData.ProgramUsageResult.DeskProgramUsageResultEntry(global::HardwareConfigData.cHardwareConfigData.ProgramUsageResult.DeskProgramUsageResultEntry.EUsageMode.UsedInMaster, allMasterButNos[i], PrimaryDesk.GetDeskIndexFromButtonIndex(allMasterButNos[i]), PrimaryDesk.GetDeskName(PrimaryDesk.GetDeskIndexFromButtonIndex(allMasterButNos[i])), PrimaryDesk.GetButtonGridPositionText(PrimaryDesk.GetDeskButtonIndex(allMasterButNos[i]))));
            }

            // The result carries short and long category and group texts, the program name, and
            // both usage lists. Its IsUsed, UsingCount and the other flags read by
            // CheckProgramUsage are derived from these lists.
            global::HardwareConfigData.cHardwareConfigData.ProgramUsageResult res = new global::HardwareConfigData.cHardwareConfigData.ProgramUsageResult(
                CategoryNo,
                GroupNo,
                PgmNo,
                ModelAssignements.cModelAssignementDefinitions.GetShortName(HardwareConfigData.ModelAssignementDefinition.GetCategoryText(CategoryNo)),
                ModelAssignements.cModelAssignementDefinitions.GetShortName(HardwareConfigData.ModelAssignementDefinition.GetGroupText(CategoryNo, GroupNo)),
                HardwareConfigData.ModelAssignementDefinition.GetCategoryText(CategoryNo),
                HardwareConfigData.ModelAssignementDefinition.GetGroupText(CategoryNo, GroupNo),
                HardwareConfigData.ModelAssignementDefinition.GetProgramText(CategoryNo, GroupNo, PgmNo),
                DeskUsages,
                MasterUsages);

            return res;
        }


        /// <summary>
        /// Ermittelt, ob das übergebene Programm verwendet wird und ggf. wie
        /// </summary>
        /// <param name="CategoryNo"></param>
        /// <param name="GroupNo"></param>
        /// <param name="PgmNo"></param>
        /// <param name="askForDelete">true falls Löschen angeboten werden soll</param>
        /// <returns>
        /// false = es wird nicht verwendet bzw. die direkten Desk-Buttons wurden gelöscht
        /// true  = es wird verwendet 
        /// </returns>
        public bool CheckProgramUsage(int CategoryNo, int GroupNo, int PgmNo, bool askForDelete = false)
        {

            //1. Benutzung anhand der Daten der Hardwarekonfiguration ermitteln
            HardwareConfigData.cHardwareConfigData.ProgramUsageResult res = GetProgramUsages(CategoryNo, GroupNo, PgmNo);
            // An unused program returns false at once, without any dialog.
            if (!res.IsUsed)
            {
                return false;
            }

            //2. Anzeige und evtl Direktlöschung der Desk-Buttons
            string Info = "Achtung!";
            Info += "\nFolgendes Programm wird insgesamt " + res.UsingCount.ToString() + " Mal verwendet:";

            Info += "\n";
            Info += "\nKategorie " + res.SearchedCategoryNo.ToString() + ": " + res.SearchedCategoryLongText;
            Info += "\nGruppe " + res.SearchedGroupNo.ToString() + ": " + res.SearchedGroupLongText;
            Info += "\nProgramm " + res.SearchedPgmNo.ToString() + ": " + res.SearchedPgmName;

            // One counter numbers master usages and desk usages together. Two master steps and
            // three buttons are listed as 1–2 and then 3–5.
            int i = 1;
            if (res.IsUsedInMaster)
            {
                Info += "\n";
                Info += "\nVerwendung innerhalb Master-Programmen:";
                for (int io = 0; io < res.MasterUsages.Count; io++)
                {
                    Info += "\n" + (i++).ToString() + ": " + res.MasterUsages[io].MasterCategoryLongText + " " + res.MasterUsages[io].MasterGroupLongText + " " + res.MasterUsages[io].MasterPgmName + " Schritt " + res.MasterUsages[io].MasterstepNo;
                }
            }

            if (res.IsUsedOnDesk)
            {
                Info += "\n";
                Info += "\nVerwendung auf Desk(s):";
                for (int io = 0; io < res.DeskUsages.Count; io++)
                {
                    Info += "\n" + (i++).ToString() + ": Desk " + res.DeskUsages[io].DeskNo.ToString() + ": " + res.DeskUsages[io].DeskName + " Position " + res.DeskUsages[io].ButtonGridPosText;
                    // Desk entries show whether the button calls the program directly or through a
                    // master step, matching the two modes set in GetProgramUsages.
                    if (res.DeskUsages[io].UsageMode == global::HardwareConfigData.cHardwareConfigData.ProgramUsageResult.DeskProgramUsageResultEntry.EUsageMode.UsedInMaster)
                    {
                        Info += " (in Master-Schritt)";
                    }
                    else
                    {
                        Info += " (direkt)";
                    }
                }
            }


            DialogResult dr;
            if (askForDelete)
            {
                Info += "\n";
                Info += "\nSollen die o.g. Buttons der direkten Verwendungsstellen auf dem Desk gelöscht werden?";
                // In the delete case the default button is the second one (No), so pressing Enter
                // keeps the buttons.
                dr = MessageBox.Show(Info, "Buttons löschen?", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2);
            }
            else
            {
                // The information dialog only has OK, so its result never equals Yes. This path
                // always returns true when the program is used.
                dr = MessageBox.Show(Info, "Verwendungsstellen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }

            if (dr == DialogResult.Yes)
            {
                // Only DirectButton entries are cleared. The program stays inside the master
                // programs, and the buttons of those masters are left as they are.
                for (int io = 0; io < res.DeskUsages.Count; io++)
                {
                    if (res.DeskUsages[io].UsageMode == global::HardwareConfigData.cHardwareConfigData.ProgramUsageResult.DeskProgramUsageResultEntry.EUsageMode.DirectButton)
                    {
                        PrimaryDesk.ClearButton(res.DeskUsages[io].ButtonPosIndex);
                    }
                }

                // After deletion the method returns false even though master usages may remain,
                // because the return value reports whether the direct buttons were kept.
                return false;
            }
            else
            {
                return true;
            }
        }

        private void trackBarMasterDimmer_ValueChanged(object sender, EventArgs e)
        {
            // The slider value goes to the engine as a percentage. The same value is also
            // forwarded to a second fader so both controls show the same level.
            ProgramEngine.cProgramEngine.SetMasterDimmerProz(trackBarMasterDimmer.Value);
            fp.SetMasterDimmerFaderValueExtern(trackBarMasterDimmer.Value);
        }

        private void trackbarSpeedOverride_ValueChanged(object sender, EventArgs e)
        {
            // The slider position in percent, from -100 to 100, becomes a clock multiplier. The
            // text after the slider shows its reciprocal with two decimals: position 0 gives 1 and
            // "1.00", position 50 gives about 0.317 and "3.16", and position -50 gives about 3.16
            // and "0.32".
            double ClockMultiplikator = CalcClockSpeedOverride(trackbarSpeedOverride.Value);

            double ClockMultiplikatorBPMAnzeige = 1;

            // The zero check guards the division. CalcClockSpeedOverride returns an exponential or
            // a fixed positive value, so the result is not zero.
            if (ClockMultiplikator != 0)
            {
                ClockMultiplikatorBPMAnzeige = 1D / ClockMultiplikator;
            }

            trackbarSpeedOverride.ValuePostText = ClockMultiplikatorBPMAnzeige.ToString("N2");

            ProgramEngine.cProgramEngine.SetClockSpeedOverrideNorm(ClockMultiplikator);

            fp.SetMasterSpeedFaderValueExtern(trackbarSpeedOverride.Value);
        }

        /// <summary>
        /// The input is clamped to ±100. Both branches compute exp(-0.023·v), so the curve is
        /// continuous through 1 at v = 0.
        /// </summary>
        private double CalcClockSpeedOverride(double valueProzPosNeg)
        {
            if (valueProzPosNeg > 100)
            {
                valueProzPosNeg = 100;
            }
            if (valueProzPosNeg < -100)
            {
                valueProzPosNeg = -100;
            }

            double retVal;

            if (valueProzPosNeg < 0)
            {
                retVal = 1D / Math.Exp(0.023 * valueProzPosNeg);
            }
            else
            {
                retVal = Math.Exp(-0.023 * valueProzPosNeg);
            }

            // At the ends exp(±2.3) is about 9.97 and 0.1003. These two lines round them to
            // exactly 10 and 0.1, so the range is a factor of ten either way.
            if (valueProzPosNeg == -100)
            {
                retVal = 10;
            }
            if (valueProzPosNeg == 100)
            {
                retVal = 0.1;
            }

            return retVal;
        }

        private void toolStripBeatView1_BPMSouceChanged(object sender, EventArgs e)
        {
            switch (toolStripBeatView1.Mode)
            {
                // The full-range and hip-hop (70–135) modes both follow the external BPM and differ only in
                // the detection range. Tap and any other mode use the DMX master BPM and leave the
                // range as it is.
                case belneVio.EBPMSource.Audio_FullRange:
                    ProgramEngine.cProgramEngine.SetMasterBPMSource(ProgramEngine.cProgramEngine.MasterBeatSource.external);
                    EnigmaSoundToLight.SoundToLight.SetBPMRange(60, 240);
                    break;
                case belneVio.EBPMSource.Audio_HipHop:
                    ProgramEngine.cProgramEngine.SetMasterBPMSource(ProgramEngine.cProgramEngine.MasterBeatSource.external);
                    EnigmaSoundToLight.SoundToLight.SetBPMRange(70, 135);
                    break;
                case belneVio.EBPMSource.Manual:
                    ProgramEngine.cProgramEngine.SetMasterBPMSource(ProgramEngine.cProgramEngine.MasterBeatSource.Tap);
                    break;
                default:
                    ProgramEngine.cProgramEngine.SetMasterBPMSource(ProgramEngine.cProgramEngine.MasterBeatSource.Tap);
                    break;
            }

            // The selected mode is stored in the settings after the engine source is switched.
            EnigmaSettings.Settings.Actual.GEN_BPMDetectionMode = toolStripBeatView1.Mode;
        }

        private void toolStripBeatView1_SyncMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Only the left mouse button acts. The MIDI MasterSyncLBN key makes the same call.
                ProgramEngine.cProgramEngine.SyncMasterBPM();
            }
        }

        private void toolStripBeatView1_TapMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A left-click tap gives one beat to the tap BPM and also sends a manual trigger
                // pulse, the same as the MIDI MasterTapLBN key.
                ProgramEngine.cProgramEngine.TapMasterBeat(ProgramEngine.cProgramEngine.TapMode.SingleBeat, 1);
                ProgramEngine.cProgramEngine.SetManualTriggerPulse();
            }
        }

        /// <summary>
        /// Key releases (IsOFF) and null input are ignored, so each action runs once per press. UI
        /// changes are marshalled through toolStrip.Invoke when the key arrives off the UI thread.
        /// Engine calls are made directly from the calling thread.
        /// </summary>
        private void HandleMidiControlKeys(MidiIO.MidiKeyInputInfo keyInfo)
        {
            if (keyInfo == null)
            {
                return;
            }
            if (keyInfo.IsOFF)
            {
                return;
            }

            switch (keyInfo.MidiFuntionType)
            {
                case MidiIO.EMidiFunctionType.VLJtemOnKey:
                    {
                        // Index 0 is the VLJ on/off key. Indices 1 and up select VLJ entries
                        // counted from 1.
                        if (keyInfo.MidiFunctionIndex == 0)
                        {
                            //VLJ an/aus
                            if (toolStrip.InvokeRequired)
                            {
                                toolStrip.Invoke(new Action(() =>
                                {
                                    toolStripVLJView.VLJOn = !toolStripVLJView.VLJOn;
                                }));
                            }
                            else
                            {
                                toolStripVLJView.VLJOn = !toolStripVLJView.VLJOn;
                            }

                            // The previous key's type, index and time are stored at the end of
                            // this method. Two presses of key 0 within 200 ms toggle VLJ twice,
                            // which leaves it as it was, and the second press also moves to the
                            // next entry.
                            if (lastMidiFunctionType == keyInfo.MidiFuntionType && lastMidiFunctionIndex == keyInfo.MidiFunctionIndex)
                            {
                                var timeSpan = DateTime.Now - lastMidiControlKeyPressedTime;
                                if (timeSpan.TotalMilliseconds < 200)
                                {
                                    //VLJ an/aus doppelt schnell hintereinander gedrückt --> nächsten VLJ-Eintrag wählen
                                    void Action() => toolStripVLJView.VLJView.SelectNextEntry();
                                    if (toolStrip.InvokeRequired)
                                    {
                                        toolStrip.Invoke(new Action(Action));
                                    }
                                    else
                                    {
                                        Action();
                                    }
                                }
                            }
                        }
                        else
                        {
                            //im VLJ auf Eintrag wählen
                            void Action() {
                                // Key n selects entry n-1 and switches VLJ on. If that entry is
                                // already selected, for example key 3 with entry 2 selected, the
                                // key toggles VLJ instead.
                                var selInd = toolStripVLJView.VLJView.GetSelectedEntry();
                                if ((selInd + 1) != keyInfo.MidiFunctionIndex)
                                {
                                    toolStripVLJView.VLJView.SelectEntry((int)keyInfo.MidiFunctionIndex - 1);
                                    toolStripVLJView.VLJOn = true;
                                }
                                else
                                {
                                    toolStripVLJView.VLJOn = !toolStripVLJView.VLJOn;
                                }
                            }

                            if (toolStrip.InvokeRequired)
                            {
                                toolStrip.Invoke(new Action(Action));
                            }
                            else
                            {
                                Action();
                            }
                        }

                        break;
                    }
                case MidiIO.EMidiFunctionType.MasterTapLBN:
                    {
                        ProgramEngine.cProgramEngine.TapMasterBeat(ProgramEngine.cProgramEngine.TapMode.SingleBeat, 1);
                        ProgramEngine.cProgramEngine.SetManualTriggerPulse();
                        break;
                    }
                case MidiIO.EMidiFunctionType.MasterSyncLBN:
                    {
                        ProgramEngine.cProgramEngine.SyncMasterBPM();
                        break;
                    }
                case MidiIO.EMidiFunctionType.MasterTrgLBN:
                    {
                        ProgramEngine.cProgramEngine.SetManualTriggerPulse();
                        break;
                    }
                case MidiIO.EMidiFunctionType.MasterBPMSrcLBN:
                    {
                        if (toolStrip.InvokeRequired)
                        {
                            toolStrip.Invoke(new Action(() =>
                            {
                                // The mode moves to the next enum value by adding one to its
                                // integer value.
                                toolStripBeatView1.Mode = (belneVio.EBPMSource)(((int)toolStripBeatView1.Mode) + 1);
                            }));
                        }
                        else
                        {
                            toolStripBeatView1.Mode = (belneVio.EBPMSource)(((int)toolStripBeatView1.Mode) + 1);
                        }
                        break;
                    }
            }

            // These fields are updated for every key that is not a release, including types the
            // switch does not handle. An unrelated key between two VLJ presses therefore stops the
            // double press from being detected.
            lastMidiFunctionType = keyInfo.MidiFuntionType;
            lastMidiFunctionIndex = keyInfo.MidiFunctionIndex;
            lastMidiControlKeyPressedTime = DateTime.Now;
        }
    }
}
