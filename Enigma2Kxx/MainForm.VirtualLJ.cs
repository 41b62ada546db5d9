/*
 * Handles the main window's menu and toolbar events. It exports every program and master program
 * to text files, clears the output for a blackout, and drives the VirtualLJ feature. For
 * VirtualLJ, sound-to-light, beat and manual triggers are counted against the selected desk's
 * threshold, and the primary desk is then told to start its next program. The VirtualLJ view's
 * on/off and selection changes keep the selected desk, the primary desk and the MIDI button
 * feedback in step, and they share VirtualLJSelectedDesk, VirtualLJTriggerCount and
 * toolStripVLJView.VLJOn. Shazam track and status updates, fader panel moves and the program
 * editors are handled here as well; handlers raised off the GUI thread re-enter themselves through
 * Invoke.
 */
using DMXIn;
using DMXInterface;
using DMXOut;
using EnigmaHelp_HelpNDoc;
using EnigmaSettings;
using lorleTix;
using eucDesk;
using eucFaderPanel;
using ralnoRia;
using eucMasterEditForm;
using allaNixForm;
using eucSettingsForm;
using GoogleAnalyticsEventTracking;
using HardwareConfigData;
using static TelteTro.iuClassUtils;
using evreVo;
using License;
using MidiIO;
using ProgramEngine;
using Shazam;
using EnigmaSoundToLight;
using SplashScreen;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Management.Instrumentation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Triggers;
using UserPermissions;
using USBNotification;

namespace Enigma2Kxx
{
	public partial class MainForm : Form
	{
		#region EVENTS AND EVENT HANDLERS


		#region TOOLSTRIPS

		/// <summary>
		/// Writes one text file per exportable program into a folder the user picks: first every
		/// category/group program, then every master program. A failed write asks
		/// Abort/Retry/Ignore, and the default button is Retry.
		/// </summary>
		private void exportAllProgramsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog fbd = new FolderBrowserDialog
			{
				Description = "Ordner für Export auswählen...",
				ShowNewFolderButton = true
			};

			// The using block disposes the dialog however the method leaves, including the early
			// return on Abort.
			using (FolderBrowserDialog f = fbd)
			{
				if (f.ShowDialog() == DialogResult.OK)
				{
					// The HourGlass object lives for the whole export and is disposed at the end
					// of this block, also when Abort returns early.
					using (new HourGlass())
					{
						DebugLog.WriteLogEntry("Starting export of all programs to: " + f.SelectedPath, LogLevel.Trace);
						for (int cat = 0; cat < HardwareConfigData.ModelAssignementDefinition.Category.Count; cat++)
						{
							for (int group = 0; group < HardwareConfigData.ModelAssignementDefinition.Category[cat].Group.Count; group++)
							{
								for (int pgm = 0; pgm < HardwareConfigData.ModelAssignementDefinition.Category[cat].Group[group].ProgramList.PGM.Count; pgm++)
								{
									if (pgm == 0)   //No program at Pgm 0! (AUTO Program)
									{
									}
									else
									{
										// Only built-in programs named "<Reserved>" are skipped; a
										// user program with that name is still exported.
										if (HardwareConfigData.ModelAssignementDefinition.Category[cat].Group[group].ProgramList.PGM[pgm].isBuildinProgram && HardwareConfigData.ModelAssignementDefinition.Category[cat].Group[group].ProgramList.PGM[pgm].Name == "<Reserved>")
										{
											//not exported...
										}
										else
										{
											// The name is built as number-name triples, then
											// spaces are removed before CleanFilename runs.
											// Example: category 2 "Moving Heads", group 1 "Front",
											// program 5 "Chase A" gives
											// "2-MovingHeads_1-Front_5-ChaseA.txt".
											string file = string.Empty;
											file += cat.ToString() + "-" + HardwareConfigData.ModelAssignementDefinition.Category[cat].Name;
											file += "_" + group.ToString() + "-" + HardwareConfigData.ModelAssignementDefinition.Category[cat].Group[group].Name;
											file += "_" + pgm.ToString() + "-" + HardwareConfigData.ModelAssignementDefinition.Category[cat].Group[group].ProgramList.PGM[pgm].Name;
											file += ".txt";
											file = file.Replace(" ", "");
											file = FileUtils.FileHandling.CleanFilename(file);
											string fullfile = Path.Combine(f.SelectedPath, file);

											// The group's slave is passed to the export together
											// with the program index, so each program is
											// serialized against its own group.
											DMX_Slave.cDMXSlave dMX_Slave = HardwareConfigData.ModelAssignementDefinition.Category[cat].Group[group].GetGroupSlave();

											string sexp = HardwareConfigData.ModelAssignementDefinition.Category[cat].Group[group].ProgramList.PGM[pgm].ExportToString(dMX_Slave, pgm);

											DebugLog.WriteLogEntry("Export: " + fullfile, LogLevel.Info);

											try
											{
												// WriteAllText overwrites a file of the same name,
												// so two programs whose cleaned names collide leave
												// only the last one.
												File.WriteAllText(fullfile, sexp);
											}
											catch (Exception ex)
											{
												DebugLog.WriteLogException(ex, "File could not be written: " + fullfile, LogLevel.Errors, true);
												DialogResult res = MessageBox.Show("Datei konnte nicht geschrieben werden:" + '\n' + fullfile + '\n' + '\n' + "Grund:" + '\n' + ex.Message,
													"Export fehlgeschlagen!",
													MessageBoxButtons.AbortRetryIgnore,
													MessageBoxIcon.Error,
													MessageBoxDefaultButton.Button2);
												if (res == DialogResult.Abort)
												{
													DebugLog.WriteLogEntry("Export aborted by user...", LogLevel.Trace);
													// Abort leaves the whole handler, so the master
													// programs after this loop are not exported and the
													// finish entry is not logged.
													return;
												}

												if (res == DialogResult.Retry)
												{
													DebugLog.WriteLogEntry("Retry same file...", LogLevel.Trace);
													// Stepping pgm back and then continuing lets the
													// loop's pgm++ land on the same index again, so the
													// same program is rewritten. The user can retry as
													// often as they like.
													pgm--;
													if (pgm < 0)
													{
														pgm = 0;
													}
													continue;
												}

												// Ignore just falls through to the end of the loop
												// body, so the loop moves on to the next program.
												if (res == DialogResult.Ignore)
												{
													DebugLog.WriteLogEntry("Ignore error an continue with next file...", LogLevel.Trace);
													//continue...
												}
											}
										}
									}
								}
							}
						}

						// Master programs have no category/group of their own, so the fixed master
						// category and group numbers and names fill those parts of the file name.
						int MasterGroup = MasterPrograms.cMasterPrograms.MASTER_CATEGORY;
						int MasterSubGroup = MasterPrograms.cMasterPrograms.MASTER_GROUP;
						// Unlike the category loop, index 0 is exported here as well.
						for (int pgm = 0; pgm < HardwareConfigData.ModelAssignementDefinition.MasterPrograms.MasterProgramsList.Count; pgm++)
						{
							string file = string.Empty;
							file += MasterGroup.ToString() + "-" + MasterPrograms.cMasterPrograms.MASTER_CATEGORY_NAME;
							file += "_" + MasterSubGroup.ToString() + "-" + MasterPrograms.cMasterPrograms.MASTER_GROUP_NAME;
							file += "_" + pgm.ToString() + "-" + HardwareConfigData.ModelAssignementDefinition.MasterPrograms.MasterProgramsList[pgm].Name;
							file += ".txt";
							file = file.Replace(" ", "");
							file = FileUtils.FileHandling.CleanFilename(file);
							string fullfile = Path.Combine(f.SelectedPath, file);

							string sexp = HardwareConfigData.ModelAssignementDefinition.MasterPrograms.MasterProgramsList[pgm].ExportToString(pgm);

							DebugLog.WriteLogEntry("Export: " + fullfile, LogLevel.Info);

							try
							{
								File.WriteAllText(fullfile, sexp);
							}
							catch (Exception ex)
							{
								DebugLog.WriteLogException(ex, "File could not be written: " + fullfile, LogLevel.Errors, true);
								DialogResult res = MessageBox.Show("Datei konnte nicht geschrieben werden:" + '\n' + fullfile + '\n' + '\n' + "Grund:" + '\n' + ex.Message,
									"Export fehlgeschlagen!",
									MessageBoxButtons.AbortRetryIgnore,
									MessageBoxIcon.Error,
									MessageBoxDefaultButton.Button2);
								if (res == DialogResult.Abort)
								{
									DebugLog.WriteLogEntry("Export aborted by user...", LogLevel.Trace);
									return;
								}

								if (res == DialogResult.Retry)
								{
									DebugLog.WriteLogEntry("Retry same file...", LogLevel.Trace);
									// Same retry mechanism: pgm-- followed by the loop's pgm++
									// repeats the same master program. At pgm 0 the value briefly
									// becomes -1 and is incremented back to 0.
									pgm--;
									continue;
								}

								if (res == DialogResult.Ignore)
								{
									DebugLog.WriteLogEntry("Ignore error an continue with next file...", LogLevel.Trace);
									//continue...
								}
							}
						}

						DebugLog.WriteLogEntry("Export of all programs finished.", LogLevel.Trace);
					}
				}
			}
		}

		/// <summary>
		/// Blackout first switches the VirtualLJ view off, then removes the programs of the System
		/// source (0, 0, 0). Finally it writes every assignment's initial values into the DMX
		/// output layer.
		/// </summary>
		private void tsbtnBlackoutMaster_Click(object sender, EventArgs e)
		{
			toolStripVLJView.VLJOn = false;
			cProgramEngine.RemovePrograms(new cProgramEngine.ActivePgmSource(cProgramEngine.ActivePgmSource.SourceType.System, 0, 0, 0));
			HardwareConfigData.ModelAssignementDefinition.WriteAllInitialValuesToDMXLayer(DMXout.dmxLayer);
		}

		private void showProgramEditToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowProgramEdit();
		}

		#endregion

		#region SoundToLight Handlers

		/// <summary>
		/// Each of these trigger handlers follows the same pattern: it re-enters itself on the GUI
		/// thread via Invoke, then forwards to VirtualLJTigger only if a VirtualLJ desk is
		/// selected, the view is on, and the desk's trigger mode matches this handler's source. All
		/// exceptions are swallowed.
		/// </summary>
		private void SoundToLightTrigger_LOW(object sender, EventArgs e)
		{
			try
			{
				//Only used for VirtualLJ Programs!
				if (InvokeRequired)
				{
					Invoke((MethodInvoker)delegate ()
					{
						SoundToLightTrigger_LOW(sender, e);
					});
				}
				else
				{
					// With no VirtualLJ desk selected, any trigger forces the view off instead of
					// counting.
					if (this.VirtualLJSelectedDesk == null || this.VirtualLJSelectedDesk.isVLJDesk == false)
					{
						//Deactivate all VLJ's if no VLJ program is selected
						toolStripVLJView.VLJOn = false;
						return;
					}

					if (toolStripVLJView.VLJOn == false) { return; }

					// Only the low-band audio trigger counts for a desk set to
					// TRIG_STEP_AUDIO_LOW_AULO.
					if (this.VirtualLJSelectedDesk.VLJTriggerMode != Trigger.TriggerMode.TRIG_STEP_AUDIO_LOW_AULO) { return; }

					VirtualLJTigger(this.VirtualLJSelectedDesk);
				}
			}
			catch { }
		}

		/// <summary>
		/// Same filter as the low-band handler, but for desks set to TRIG_STEP_AUDIO_MID_AUMI.
		/// </summary>
		private void SoundToLightTrigger_MID(object sender, EventArgs e)
		{
			try
			{
				if (InvokeRequired)
				{
					Invoke((MethodInvoker)delegate ()
					{
						SoundToLightTrigger_MID(sender, e);
					});
				}
				else
				{
					if (this.VirtualLJSelectedDesk == null || this.VirtualLJSelectedDesk.isVLJDesk == false)
					{
						//Deactivate all VLJ's if no VLJ program is selected
						toolStripVLJView.VLJOn = false;
						return;
					}

					if (toolStripVLJView.VLJOn == false) { return; }

					if (this.VirtualLJSelectedDesk.VLJTriggerMode != Trigger.TriggerMode.TRIG_STEP_AUDIO_MID_AUMI) { return; }

					VirtualLJTigger(this.VirtualLJSelectedDesk);
				}
			}
			catch { }
		}

		/// <summary>
		/// Same filter as the low-band handler, but for desks set to TRIG_STEP_AUDIO_HIGH_AUHI.
		/// </summary>
		private void SoundToLightTrigger_HIGH(object sender, EventArgs e)
		{
			try
			{
				if (InvokeRequired)
				{
					Invoke((MethodInvoker)delegate ()
					{
						SoundToLightTrigger_HIGH(sender, e);
					});
				}
				else
				{
					if (this.VirtualLJSelectedDesk == null || this.VirtualLJSelectedDesk.isVLJDesk == false)
					{
						//Deactivate all VLJ's if no VLJ program is selected
						toolStripVLJView.VLJOn = false;
						return;
					}

					if (toolStripVLJView.VLJOn == false) { return; }

					if (this.VirtualLJSelectedDesk.VLJTriggerMode != Trigger.TriggerMode.TRIG_STEP_AUDIO_HIGH_AUHI) { return; }

					VirtualLJTigger(this.VirtualLJSelectedDesk);
				}
			}
			catch { }
		}

		/// <summary>
		/// Same filter as the low-band handler, but for desks set to TRIG_STEP_AUDIO_AUTO_AUTO.
		/// </summary>
		private void SoundToLightTrigger_AUTO(object sender, EventArgs e)
		{
			try
			{
				if (InvokeRequired)
				{
					Invoke((MethodInvoker)delegate ()
					{
						SoundToLightTrigger_AUTO(sender, e);
					});
				}
				else
				{
					if (this.VirtualLJSelectedDesk == null || this.VirtualLJSelectedDesk.isVLJDesk == false)
					{
						//Deactivate all VLJ's if no VLJ program is selected
						toolStripVLJView.VLJOn = false;
						return;
					}

					if (toolStripVLJView.VLJOn == false) { return; }

					if (this.VirtualLJSelectedDesk.VLJTriggerMode != Trigger.TriggerMode.TRIG_STEP_AUDIO_AUTO_AUTO) { return; }

					VirtualLJTigger(this.VirtualLJSelectedDesk);
				}
			}
			catch { }
		}

		/// <summary>
		/// Same filter as the audio handlers, but only desks set to TRIG_STEP_MANUAL_MAN react to
		/// manual triggers.
		/// </summary>
		private void ManualTriggered(object sender, EventArgs e)
		{
			try
			{
				if (InvokeRequired)
				{
					Invoke((MethodInvoker)delegate ()
					{
						ManualTriggered(sender, e);
					});
				}
				else
				{
					if (this.VirtualLJSelectedDesk == null || this.VirtualLJSelectedDesk.isVLJDesk == false)
					{
						//Deactivate all VLJ's if no VLJ program is selected
						toolStripVLJView.VLJOn = false;
						return;
					}

					if (toolStripVLJView.VLJOn == false) { return; }

					if (this.VirtualLJSelectedDesk.VLJTriggerMode != Trigger.TriggerMode.TRIG_STEP_MANUAL_MAN) { return; }

					VirtualLJTigger(this.VirtualLJSelectedDesk);
				}
			}
			catch { }
		}

		/// <summary>
		/// Same filter as the audio handlers, but only desks set to TRIG_STEP_BEAT_BEAT react to
		/// beats.
		/// </summary>
		private void BeatTriggered(object sender, EventArgs e)
		{
			try
			{
				if (InvokeRequired)
				{
					Invoke((MethodInvoker)delegate ()
					{
						BeatTriggered(sender, e);
					});
				}
				else
				{
					if (this.VirtualLJSelectedDesk == null || this.VirtualLJSelectedDesk.isVLJDesk == false)
					{
						//Deactivate all VLJ's if no VLJ program is selected
						toolStripVLJView.VLJOn = false;
						return;
					}

					if (toolStripVLJView.VLJOn == false) { return; }

					if (this.VirtualLJSelectedDesk.VLJTriggerMode != Trigger.TriggerMode.TRIG_STEP_BEAT_BEAT) { return; }

					VirtualLJTigger(this.VirtualLJSelectedDesk);
				}
			}
			catch { }
		}

		/// <summary>
		/// Counts triggers in VirtualLJTriggerCount, a single counter shared by every trigger
		/// source. It increments first and compares afterwards, so the program advances on the
		/// trigger that brings the count up to the threshold. The counter resets only when the next
		/// program is started.
		/// </summary>
		private void VirtualLJTigger(DeskInfo deskInfo)
		{
			if (deskInfo == null) { return; }

			this.VirtualLJTriggerCount++;
			if (deskInfo.VLJTriggerMode == Trigger.TriggerMode.TRIG_STEP_BEAT_BEAT)
			{
				// In beat mode the threshold is scaled by 8. A positive count of 2 needs 16 beats.
				// A negative count inverts first: -2 gives 1/2 × 8 = 4 beats, and -4 gives 2
				// beats. From -9 on, the result truncates to 0, so every beat advances.
				int VLJBeatCount = (int)deskInfo.VLJBeatCount;
				if (VLJBeatCount < 0)
				{
					var x = (double)-1 / VLJBeatCount;
					VLJBeatCount = (int)(x * 8);
				}
				else
				{
					VLJBeatCount *= 8;
				}
				if (this.VirtualLJTriggerCount < VLJBeatCount)
				{
					return;
				}
			}
			else
			{
				// Other modes use VLJBeatCount directly. A value of 1 or less advances on every
				// trigger, because the counter is already at least 1 when it is compared.
				if (this.VirtualLJTriggerCount < (int)deskInfo.VLJBeatCount)
				{
					return;
				}
			}

			this.VirtualLJTriggerCount = 0;

			// The next program is started on the primary desk's thread. It uses the
			// VirtualLJSelectedDesk field, which is the desk every caller passes in.
			if (this.PrimaryDesk.InvokeRequired)
			{
				this.PrimaryDesk.Invoke((Action)(() =>
				{
					this.PrimaryDesk.VirtualLJStartNextProgram(this.VirtualLJSelectedDesk);
				}));
			}
			else
			{
				this.PrimaryDesk.VirtualLJStartNextProgram(this.VirtualLJSelectedDesk);
			}
		}
		#endregion

		/// <summary>
		/// Clears the timeout error flag on each port's output. Null entries and a null port list
		/// are skipped.
		/// </summary>
		private void resetMIDITimeoutErrorToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (MidiPorts == null)
			{
				return;
			}

			for (int i = 0; i < MidiPorts.Count; i++)
			{
				if (MidiPorts[i] != null)
				{
					MidiPorts[i].Output.ResetTimeoutError();
				}
			}
		}

		/// <summary>
		/// Turning the view on adopts its selected desk and initializes VirtualLJ on the primary
		/// desk, but only when a desk is selected. Turning it off stops the currently selected
		/// desk, which may be null. Either way the MIDI feedback is refreshed afterwards.
		/// </summary>
		private void toolStripVLJView_OnOffChanged(object sender, EventArgs e)
		{
			ralriVia.VLJView vljv = (ralriVia.VLJView)(sender);
			if (vljv.VLJOn == true)
			{
				this.VirtualLJSelectedDesk = vljv.SelectedDesk;
				if (VirtualLJSelectedDesk != null)
				{
					DebugLog.WriteLogEntry("Starting VLJ. Desk: " + VirtualLJSelectedDesk.Name, LogLevel.Info);
					if (this.PrimaryDesk.InvokeRequired)
					{
						this.PrimaryDesk.Invoke((Action)(() =>
						{
							PrimaryDesk.VirtualLJInit();
						}));
					}
					else
					{
						PrimaryDesk.VirtualLJInit();
					}
				}
			}
			if (vljv.VLJOn == false)
			{
				DebugLog.WriteLogEntry("Stopping VLJ", LogLevel.Info);

				if (this.PrimaryDesk.InvokeRequired)
				{
					this.PrimaryDesk.Invoke((Action)(() =>
					{
						this.PrimaryDesk.VirtualLJStop(this.VirtualLJSelectedDesk);
					}));
				}
				else
				{
					this.PrimaryDesk.VirtualLJStop(this.VirtualLJSelectedDesk);
				}
			}
			this.setVirtualLJMidiFeedback();
		}

		/// <summary>
		/// Master button 0 shows the selected desk's colour, or black when none is selected.
		/// Buttons 1..n stand for the VirtualLJ desks in list order (index i + 1).
		/// </summary>
		private void setVirtualLJMidiFeedback()
		{
			Color color = Color.Black;
			if (VirtualLJSelectedDesk != null)
			{
				color = VirtualLJSelectedDesk.FeedbackColor;
			}

			MidiIO.MidiFeedbackInfo MFbi = new MidiIO.MidiFeedbackInfo
			{
				MidiFuntionType = EMidiFunctionType.MasterButton,
				MidiFunctionIndex = 0,
				Color1 = color,
				Color1_Dimmed = !toolStripVLJView.VLJOn,
				IsOff = !toolStripVLJView.VLJOn
			};

			this.MidiFeedbackDesk(MFbi);

			// This relies on the view's selected entry indexing the same list that
			// setVLJDesksToVLJView fed it.
			int selectedVLJEntry = this.toolStripVLJView.VLJView.GetSelectedEntry();
			List<HardwareConfigData.DeskInfo> vljDeskInfoList = this.PrimaryDesk.GetVirtualLJDesks();
			for (int i = 0; i < vljDeskInfoList.Count; i++)
			{
				HardwareConfigData.DeskInfo di = vljDeskInfoList[i];
				MidiIO.MidiFeedbackInfo MFbi2;
				// Only the selected entry follows the on state; every other desk button is sent
				// off and dimmed. Example: three desks, entry 1 selected, VirtualLJ on: button 2
				// is lit, and buttons 1 and 3 are off.
				if (i == selectedVLJEntry)
				{
					MFbi2 = new MidiIO.MidiFeedbackInfo
					{
						MidiFuntionType = EMidiFunctionType.MasterButton,
						MidiFunctionIndex = (uint)i + 1,
						Color1 = di.FeedbackColor,
						Color1_Dimmed = !toolStripVLJView.VLJOn,
						IsOff = !toolStripVLJView.VLJOn
					};
				}
				else
				{
					MFbi2 = new MidiIO.MidiFeedbackInfo
					{
						MidiFuntionType = EMidiFunctionType.MasterButton,
						MidiFunctionIndex = (uint)i + 1,
						Color1 = di.FeedbackColor,
						Color1_Dimmed = true,
						IsOff = true
					};
				}
				this.MidiFeedbackDesk(MFbi2);
			}

		}

		private void startAutostartProgramsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			PrimaryDesk.StartAutoStartPrograms();
		}

		private void PrimaryDesk_DeskSettingsChanged(object sender, EventArgs e)
		{
			setVLJDesksToVLJView();
		}

		private void setVLJDesksToVLJView()
		{
			// Reloads the desk list from the primary desk whenever its desk settings change.
			List<DeskInfo> deskInfoList = this.PrimaryDesk.GetVirtualLJDesks();
			toolStripVLJView.SetDeskEntries(deskInfoList);

			// The view is hidden when no VirtualLJ desks exist and shown again as soon as at least
			// one does.
			toolStripVLJView.Visible = deskInfoList.Count > 0;
		}

		private void toolStripVLJView_SelectionChanged(object sender, EventArgs e)
		{
			ralriVia.VLJView vljv = (ralriVia.VLJView)(sender);

			// The old desk is stopped before VirtualLJSelectedDesk is replaced, so the stop
			// reaches the desk that was running. The new desk is not started here.
			if (this.PrimaryDesk.InvokeRequired)
			{
				this.PrimaryDesk.Invoke((Action)(() =>
				{
					this.PrimaryDesk.VirtualLJStop(this.VirtualLJSelectedDesk);
				}));
			}
			else
			{
				this.PrimaryDesk.VirtualLJStop(this.VirtualLJSelectedDesk);
			}
			this.VirtualLJSelectedDesk = vljv.SelectedDesk;

			this.setVirtualLJMidiFeedback();
		}

		private void showLicenseInformationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			splashForm.ShowSplashPermanent();
		}

		private void englishToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Switches the language first and only then reapplies it, so the form's texts are
			// refreshed in the new language.
			Lang.LanguageChange.ChangeLanguage("en");
			Lang.LanguageChange.ApplyLanguageToForm(this);
		}

		private void germanToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Lang.LanguageChange.ChangeLanguage("de");
			Lang.LanguageChange.ApplyLanguageToForm(this);
		}

		private void upgradeLicenseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			LicenseInfo.LicenseUpgrade();
		}

		private void shazamToolStripMenuItem_Click(object sender, EventArgs e)
		{
			showShazamTrackList();
		}

		private void tsLabelPlayingTrack_Click(object sender, EventArgs e)
		{
			showShazamTrackList();
		}

		/// <summary>
		/// Needs the Shazam permission. A null or disposed list form is replaced with a new one,
		/// because a closed form cannot be shown again. It is then shown owned by this window, with
		/// the shared auto-detection.
		/// </summary>
		private void showShazamTrackList()
		{
			if (!isShazamAllowed())
			{
				return;
			}

			if (this.shazamTrackListForm == null || this.shazamTrackListForm.IsDisposed)
			{
				//Create a new instance
				this.shazamTrackListForm = new shazam.TrackListForm();
			}

			this.shazamTrackListForm.Show(this, this.shazamAutoDetection);
			this.shazamTrackListForm.BringToFront();
		}

		private void ShazamTrackChanged(object source, Shazam.AutoDetection.TrackEventArgs e)
		{
			this.UpdateShazamTrackLabel(e);
		}

		/// <summary>
		/// Runs on the GUI thread, re-entering itself through Invoke when needed. Exceptions, for
		/// example from a bad index, are swallowed.
		/// </summary>
		private void UpdateShazamTrackLabel(Shazam.AutoDetection.TrackEventArgs e)
		{
			try
			{
				if (this.InvokeRequired)
				{
					//We're not in GUI thread so access GUI needs to be invoked
					this.Invoke((MethodInvoker)delegate ()
					{
						this.UpdateShazamTrackLabel(e);
					});
				}
				else
				{
					//Now we are in GUI thread so we can update GUI
					if (e.TrackList != null)
					{
						int changedIndex = e.ChangedIndex;
						// ChangedIndex is used directly as the index into TrackList.
						Shazam.TrackInfo t = e.TrackList[e.ChangedIndex];
						string artist = t.Artist;
						string track = t.Title;

						// Artist and title are each cut to 20 characters plus "...". A
						// 25-character title becomes 23 characters, while one of 20 or fewer is
						// kept as is.
						if (artist.Length > 20)
						{
							artist = artist.Substring(0, 20) + "...";
						}
						if (track.Length > 20)
						{
							track = track.Substring(0, 20) + "...";
						}

						this.tsLabelPlayingTrack.Text = artist + Environment.NewLine + track;
						this.tsLabelPlayingTrack.DisplayStyle = ToolStripItemDisplayStyle.Text;
					}
					else if (e.SignalTooLow == true)
					{
						this.tsLabelPlayingTrack.Text = "<low signal>" + Environment.NewLine + "<low signal>";
						this.tsLabelPlayingTrack.DisplayStyle = ToolStripItemDisplayStyle.Text;
					}
					else
					{
						this.tsLabelPlayingTrack.Text = string.Empty;
						this.tsLabelPlayingTrack.DisplayStyle = ToolStripItemDisplayStyle.Image;
					}
				}
			}
			catch
			{
			}
		}

		private void ShazamStatusChanged(object source, Shazam.AutoDetection.StatusEventArgs e)
		{
			this.UpdateShazamStatus(e);
		}

		/// <summary>
		/// Runs on the GUI thread, re-entering itself through Invoke when needed, and swallows
		/// exceptions.
		/// </summary>
		private void UpdateShazamStatus(Shazam.AutoDetection.StatusEventArgs e)
		{
			try
			{
				if (this.InvokeRequired)
				{
					//We're not in GUI thread so access GUI needs to be invoked
					this.Invoke((MethodInvoker)delegate ()
					{
						this.UpdateShazamStatus(e);
					});
				}
				else
				{
					//Now we are in GUI thread so we can update GUI
					AutoDetection.EStatus status = e.Status;
					// Error clears the text and shows only the error image. Any other status just
					// restores the logo image, leaving the text and display style as they were.
					if (status == AutoDetection.EStatus.Error)
					{
						this.tsLabelPlayingTrack.Text = string.Empty;
						this.tsLabelPlayingTrack.Image = global::Enigma2Kxx.Properties.Resources.ShazamError_48;
						this.tsLabelPlayingTrack.DisplayStyle = ToolStripItemDisplayStyle.Image;
					}
					else
					{
						this.tsLabelPlayingTrack.Image = global::Enigma2Kxx.Properties.Resources.shazam_logo_48x48;
					}
				}
			}
			catch
			{
			}
		}

		private void openHelpfileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			EnigmaHelp.Show(this, EHelpIndex.WelcometoEnigma2Kxx);
		}
		#endregion

		private void masterEditFormToolStripMenuItem_Click(object sender, EventArgs e)
		{

		}


		#region FADER PANEL

		private void showFaderPanel()
		{
			fp.Show(this);
			fp.BringToFront();
		}

		/// <summary>
		/// Routes a fader panel value to its target. Nothing happens while the configuration or its
		/// model assignment definition is null.
		/// </summary>
		private void Fp_FaderValueChanged(object sender, FaderPanel.FaderEventArgs e)
		{
			FaderInfo fi = e.Fi;
			cHardwareConfigData hardwareConfigData = this.HardwareConfigData;
			if (hardwareConfigData == null)
			{
				return;
			}
			if (hardwareConfigData.ModelAssignementDefinition == null)
			{
				return;
			}
			switch (fi.FaderMode)
			{
				// Both dimmer modes are routed by GroupNo, not by mode: GroupNo > 0 dims that
				// group, otherwise the whole category. Category 0 or below, and out-of-range
				// numbers, are ignored.
				case FaderInfo.EFaderMode.CategoryDimmer:
				case FaderInfo.EFaderMode.GroupDimmer:
					{
						if (fi.CategoryNo <= 0)
						{
							break;
						}
						if (fi.GroupNo > 0)
						{
							if (fi.CategoryNo >= hardwareConfigData.ModelAssignementDefinition.Category.Count || fi.GroupNo >= hardwareConfigData.ModelAssignementDefinition.Category[fi.CategoryNo].Group.Count)
							{
								break;
							}
							hardwareConfigData.ModelAssignementDefinition.Category[fi.CategoryNo].Group[fi.GroupNo].SetDimmerLevelProz(fi.Value);
							break;
						}
						if (fi.CategoryNo >= hardwareConfigData.ModelAssignementDefinition.Category.Count)
						{
							break;
						}
						hardwareConfigData.ModelAssignementDefinition.Category[fi.CategoryNo].SetDimmerLevelProz(fi.Value);
						break;
					}
				case FaderInfo.EFaderMode.MasterDimmer:
					{
						// The master dimmer goes through the trackbar on the GUI thread, so the
						// fader acts like the on-screen control.
						this.Invoke((MethodInvoker)delegate ()
						{
							this.trackBarMasterDimmer.Value = fi.Value;
						});
						break;
					}
				case FaderInfo.EFaderMode.CategorySpeed:
				case FaderInfo.EFaderMode.GroupSpeed:
					{
						if (fi.CategoryNo <= 0)
						{
							break;
						}
						double speedoverride;
						if (fi.GroupNo > 0)
						{
							if (fi.CategoryNo >= hardwareConfigData.ModelAssignementDefinition.Category.Count || fi.GroupNo >= hardwareConfigData.ModelAssignementDefinition.Category[fi.CategoryNo].Group.Count)
							{
								break;
							}
							// The fader value maps linearly as value × 2 − 100: 0 gives -100, 50
							// gives 0, and 100 gives 100. That result goes to
							// CalcClockSpeedOverride before being applied.
							speedoverride = CalcClockSpeedOverride(fi.Value * 2 - 100);
							hardwareConfigData.ModelAssignementDefinition.Category[fi.CategoryNo].Group[fi.GroupNo].SetSpeedOverrideNorm(speedoverride);
							break;
						}
						// Without a group number the speed override applies to the whole category,
						// after the same range check as the dimmer.
						if (fi.CategoryNo >= hardwareConfigData.ModelAssignementDefinition.Category.Count)
						{
							break;
						}
						speedoverride = CalcClockSpeedOverride(fi.Value * 2 - 100);
						hardwareConfigData.ModelAssignementDefinition.Category[fi.CategoryNo].SetSpeedOverrideNorm(speedoverride);
						break;
					}
				case FaderInfo.EFaderMode.MasterSpeed:
					{
						this.Invoke((MethodInvoker)delegate ()
						{
							// Master speed uses the same value × 2 − 100 mapping, written straight
							// to the speed trackbar on the GUI thread.
							this.trackbarSpeedOverride.Value = fi.Value * 2 - 100;
						});
						break;
					}
			}
		}

		private void faderPanelToolStripMenuItem_Click(object sender, EventArgs e)
		{
			showFaderPanel();
		}

		private void toolStripButtonFaderPanel_Click(object sender, EventArgs e)
		{
			showFaderPanel();
		}
		#endregion

		#region Active Program View

		private void ToolStripButtonActivePrograms_Click(object sender, EventArgs e)
		{
			this.showActiveProgramsView();
		}

		#endregion

		#region MASTER BRAVAREX

		private void masterProgramEditToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowMasterProgramEdit();
		}

		/// <summary>
		/// Needs the BRAVAREX right. A program is preselected only when both the master group and
		/// the program number are non-zero; the step may be 0.
		/// </summary>
		private void ShowMasterProgramEdit(int MasterGroup = 0, int MasterPgmNo = 0, int MasterStepNo = 0)
		{
			if (!Permissions.RequestUserRight(UserRightFlags.BRAVAREX))
			{
				return;
			}

			MasterEditForm.Show(this);
			MasterEditForm.BringToFront();

			//Preselect Program if group and program are given
			if ((MasterGroup != 0) && (MasterPgmNo != 0))
			{
				MasterEditForm.SelectProgram(MasterGroup, MasterPgmNo, MasterStepNo);
			}
		}
		#endregion

		#region BRAVAREX

		private void toolStripButtonShowHideProgramEdit_Click(object sender, EventArgs e)
		{
			ShowProgramEdit();
		}


		/// <summary>
		/// Needs the BRAVAREX right. Preselection happens only when category, group and program are
		/// all non-zero.
		/// </summary>
		private void ShowProgramEdit(int Category = 0, int Group = 0, int Pgm = 0, int Step = 0)
		{
			if (!Permissions.RequestUserRight(UserRightFlags.BRAVAREX))
			{
				return;
			}

			ProgramEditForm.Show(this);
			ProgramEditForm.BringToFront();

			//Preselect Program if category, group and program are given
			if ((Category != 0) && (Group != 0) && (Pgm != 0))
			{
				ProgramEditForm.SelectProgram(Category, Group, Pgm, Step);
			}
		}

		/// <summary>
		/// Opens the editor on the program, then passes the preview values. The integer trigger
		/// number is cast to Trigger.TriggerMode to build the Trigger.
		/// </summary>
		private void ShowProgramEditWithPresetData(int Category, int Group, int Pgm, int Step, int TriggerNo, double StepTime, double FadeTime, int Repetitions, double DimmingLevel)
		{
			ShowProgramEdit(Category, Group, Pgm, Step);
			ProgramEditForm.SetPreviewData(new Trigger((Trigger.TriggerMode)TriggerNo), StepTime, FadeTime, Repetitions, DimmingLevel);
		}

		/// <summary>
		/// Category and group decide whether this is a master program. Master programs open at step
		/// 0 with GroupNo as the master group and get no preview data. Regular programs carry their
		/// trigger, times, repetitions and dimming into the editor.
		/// </summary>
		private void PrimaryDesk_EditProgramClick(object sender, EditProgramEventArgs e)
		{
			if (ModelAssignements.cModelAssignementDefinitions.IsMasterProgram(e.Pbsd.CategoryNo, e.Pbsd.GroupNo))
			{
				ShowMasterProgramEdit(e.Pbsd.GroupNo, e.Pbsd.PgmNo, 0);
			}
			else
			{
				ShowProgramEditWithPresetData(e.Pbsd.CategoryNo, e.Pbsd.GroupNo, e.Pbsd.PgmNo, 0,
				 e.Pbsd.TriggerNo, e.Pbsd.StepTime, e.Pbsd.FadeTime, e.Pbsd.Repetitions, e.Pbsd.DimmingLevel);
			}
		}


		#endregion
	}
}
