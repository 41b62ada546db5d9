/*
 * Builds and drives a grid that shows one group's devices as columns and their functions, followed
 * by per-movement effect rows, as rows, for a chosen category, group, program and step.
 * SelectCategoryGroup checks the indices, stores them in the ManualSelected* fields that every
 * other method here reads, rebuilds the grid with a checkbox selection row on top, and then
 * refreshes the lists and trigger dropdown. Cell edits pass through _setDeviceValue, which writes
 * into the hardware config data before updating the cell's text, tag, image and colour. The
 * preview controls all funnel into AddRemovePreviewProgram, which adds or removes the program on
 * the engine's preview layer. ActiveProgramRemoved reacts when the engine drops a program.
 */
using System;
using System.Windows.Forms;

using evreVo;

using System.Drawing;
using Triggers;
using HardwareConfigData;
using DMX_Slave;
using ModelAssignements;
using GroupPrograms;

namespace allaNix
{
	public partial class ProgramEdit : UserControl
	{
		/// <summary>
		/// Select a Program and Group from the selection in the parameters
		/// </summary>
		/// <param name="CategoryNo">Category that is to be selected</param>
		/// <param name="GroupNo">Group that is selected</param>
		/// <param name="PgmNo">Program that is to be selected</param>
		/// <param name="StepNo">If the program is a chase, controls also the step (program step) that is controlled </param>
		/// <returns></returns>
		public int SelectCategoryGroup(int CategoryNo, int GroupNo, int PgmNo = 0, int StepNo = 0)
		{
			// The checks run in order, and each later check indexes with values the earlier ones
			// have already proven valid. A failure logs the exception without throwing it, empties
			// the grid, and returns its own code: -1 for category, -2 for group, -3 for program,
			// -4 for step.
			if (CategoryNo < 0 || CategoryNo >= hcd.ModelAssignementDefinition.Category.Count)
			{
				DebugLog.WriteLogException(new ArgumentOutOfRangeException(nameof(CategoryNo), CategoryNo, "Category does not exist"));

				//Clear the table
				dgvValueView.Rows.Clear();
				dgvValueView.Columns.Clear();

				return -1;
			}
			if (GroupNo < 0 || GroupNo >= hcd.ModelAssignementDefinition.Category[CategoryNo].Group.Count)
			{
				DebugLog.WriteLogException(new ArgumentOutOfRangeException(nameof(GroupNo), GroupNo, "Group does not exist in Category " + CategoryNo));
				//Clear the table
				dgvValueView.Rows.Clear();
				dgvValueView.Columns.Clear();

				return -2;
			}
			if (PgmNo < 0 || PgmNo >= hcd.ModelAssignementDefinition.Category[CategoryNo].Group[GroupNo].ProgramList.PGM.Count)
			{
				DebugLog.WriteLogException(new ArgumentOutOfRangeException(nameof(PgmNo), PgmNo, "Program does not exist in Category " + CategoryNo + ", Group " + GroupNo));
				//Clear the table
				dgvValueView.Rows.Clear();
				dgvValueView.Columns.Clear();

				return -3;
			}
			if (StepNo < 0 || StepNo >= hcd.ModelAssignementDefinition.Category[CategoryNo].Group[GroupNo].ProgramList.PGM[PgmNo].Step.Count)
			{
				DebugLog.WriteLogException(new ArgumentOutOfRangeException(nameof(StepNo), StepNo, "Step does not exist in Category " + CategoryNo + ", Group " + GroupNo + ", Program " + PgmNo));
				//Clear the table
				dgvValueView.Rows.Clear();
				dgvValueView.Columns.Clear();

				return -4;
			}

			// This point is reached only when all four indices are valid; the early returns above
			// leave Enabled as it was.
			this.Enabled = true;

			// These fields are stored before the grid is built, so the -10 and -100 returns below
			// still leave them pointing at the new selection.
			ManualSelectedCategory = CategoryNo;
			ManualSelectedGroup = GroupNo;
			ManualSelectedPgmNo = PgmNo;
			ManualSelectedStep = StepNo;

			// Size counts every slave slot in the group, including null ones, and each slot gets
			// one column. The grid is cleared before the check, so a group with no slots ends with
			// an empty grid and a return of -100.
			int Size = hcd.ModelAssignementDefinition.Category[CategoryNo].Group[GroupNo].Slave.Count;
			dgvValueView.Rows.Clear();
			dgvValueView.Columns.Clear();

			if (Size > 0)
			{
				// The group's slave is the template whose FunctionList defines the function rows.
				// When it is null, a message is shown and -10 is returned before SuspendLayout, so
				// no ResumeLayout is owed.
				cDMXSlave Slave = hcd.ModelAssignementDefinition.Category[CategoryNo].Group[GroupNo].GetGroupSlave();
				if (Slave == null)
				{
					System.Windows.Forms.MessageBox.Show(	"Gerät kann nicht angezeigt werden, da keine Geräte mehr in der Gruppe vorhanden sind." + "\n" +
																"\n" + "Abhilfe:" +
																"\n" + "In der HardwareConfig einen Slave anlegen (ggf. auf Virtuellem DMX) und der Gruppe zuordnen.");
					return -10;
				}
				dgvValueView.SuspendLayout();
				// The loop counts from 1 so that column names and headers read "Device 1", "Device
				// 2" and so on, while slot i-1 is read and the column lands at index i-1.
				for (int i = 1; i <= Size; i++)
				{
					String SlaveRangeCaption = String.Empty;
					if (hcd.ModelAssignementDefinition.Category[CategoryNo].Group[GroupNo].Slave[i - 1] != null)
					{
						int DMXLine = hcd.ModelAssignementDefinition.Category[CategoryNo].Group[GroupNo].Slave[i - 1].DMXLine;
						int Start = hcd.ModelAssignementDefinition.Category[CategoryNo].Group[GroupNo].Slave[i - 1].StartAdress;
						// Example: DMXLine 2 and StartAdress 17 give a header line "DMX 2 - 17".
						// If that line licenses 16 addresses, 17 > 16 and the not-licensed marker
						// is appended. A start equal to the licensed count passes, because the
						// test is strictly greater.
						SlaveRangeCaption = Environment.NewLine + "DMX " + DMXLine + " - " + Start;
						int LicensedAddresses = dmxout.GetLicensedAddresses(DMXLine);
						if (Start > LicensedAddresses)
						{
							SlaveRangeCaption = SlaveRangeCaption + Environment.NewLine + "<NOT LICENSED>";
						}
					}
					using (var btc = new TextAndImageColumn())
					{
						btc.Name = i.ToString();
						btc.HeaderText = "Device " + i + SlaveRangeCaption;
						// Null slots keep a header without a DMX caption, and both the header and
						// the cells get the missing-device colour.
						if (hcd.ModelAssignementDefinition.Category[CategoryNo].Group[GroupNo].Slave[i - 1] == null)
						{
							var sty = new DataGridViewCellStyle
							{
								ForeColor = JalnoVia.Themes.GetColor(JalnoVia.ColorType.DGVCellForeDeviceMissing)
							};
							btc.HeaderCell.Style = sty;
							btc.DefaultCellStyle = sty;
						}
						dgvValueView.Columns.Add(btc);
					}
					// The width handler is detached while the width is set in code, so this
					// programmatic change does not reach dgvValueView_ColumnWidthChanged, and it
					// is reattached afterwards. A stored ColumnWidth > 0 fixes the width;
					// otherwise the column sizes to its cell content.
					dgvValueView.ColumnWidthChanged -= this.dgvValueView_ColumnWidthChanged;
					if (ColumnWidth > 0)
					{
						dgvValueView.Columns[dgvValueView.Columns.Count - 1].Width = ColumnWidth;
					}
					else
					{
						dgvValueView.Columns[dgvValueView.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
					}
					dgvValueView.ColumnWidthChanged += this.dgvValueView_ColumnWidthChanged;
				}

				//Add a row for the "Check"-Row that will contain the "X"s of the highlighted Values/Slave-Usages
				int CheckRowIndex = dgvValueView.Rows.Add();
				// The grid was just cleared, so this check row is row 0. GetDeviceValue,
				// ValueToHardwareConfigData and _setDeviceValue all skip row 0, which is why
				// function rows map to function index row - 1.
				dgvValueView.Rows[CheckRowIndex].HeaderCell = new TextAndImageRowHeaderCell { Value = "Selection" };
				((TextAndImageRowHeaderCell)dgvValueView.Rows[CheckRowIndex].HeaderCell).Image = BitmapBuilder.BitmapSaveData.GetResourceBitmap("FUNC_CHECK", 32);
				// Freezing keeps the selection row visible when the function rows scroll
				// vertically.
				dgvValueView.Rows[CheckRowIndex].Frozen = true;

				//Add rows for all functions of the devices in the group
				for (int i = 0; i < Slave.FunctionList.Count; i++)
				{
					// Function rows follow FunctionList order, so row r shows function r-1 of each
					// device.
					GenerateDGVRow(dgvValueView, Slave.FunctionList[i]);
				}

				//Add rows for all virtual functions of the devices in the group
				{
					// Each movement adds four rows after the normal functions: selection, size,
					// speed, phase offset. With two movements the rows carry the prefixes "1 " and
					// "2 "; with one movement they carry no prefix. ValueToHardwareConfigData maps
					// these rows to VirtualFunction index row-1-Function.Count.
					int Movements = Slave.GetMovementIndices().Count;
					for (int i = 0; i < Movements; i++)
					{
						string IndexPrefix = "";
						if (Movements > 1)
						{
							IndexPrefix = (i + 1) + " ";
						}
						GenerateDGVRow(dgvValueView, EffectData.ProgramEffectData.EffectFunc_EffectSelection, IndexPrefix);
						GenerateDGVRow(dgvValueView, EffectData.ProgramEffectData.EffectFunc_EffectSize, IndexPrefix);
						GenerateDGVRow(dgvValueView, EffectData.ProgramEffectData.EffectFunc_EffectSpeed, IndexPrefix);
						GenerateDGVRow(dgvValueView, EffectData.ProgramEffectData.EffectFunc_EffectPhaseOffset, IndexPrefix);
					}
				}

				//Selection menu
				ContextMenuStrip cms = new ContextMenuStrip
				{
					ShowImageMargin = false
				};
				// A single menu instance is shared by every checkbox cell in row 0, and its
				// clicks, openings and closings go to the handlers attached below.
				cms.Items.Add("INVERT");
				cms.Items.Add("ALL");
				cms.Items.Add("NONE");
				cms.Items.Add("1/1");
				cms.Items.Add("2/2");
				cms.Items.Add("3/3");
				cms.Items.Add("4/4");
				cms.Items.Add("6/6");
				cms.Items.Add("8/8");
				cms.Items.Add("12/12");
				cms.Items.Add("16/16");
				cms.ItemClicked += this.cmsDGVValueView_ItemClicked;
				cms.Opened += CmsSelection_Opened;
				cms.Closed += CmsSelection_Closed;

				// Despite its name, row holds a column index; this loop touches only row 0.
				for (int row, i = 0; i < Size; i++)
				{
					row = i;
					//Clear Sorting
					dgvValueView.Columns[row].SortMode = DataGridViewColumnSortMode.NotSortable;

					//Create Check Cells
					var centerCellStyle = new DataGridViewCellStyle
					{
						Alignment = DataGridViewContentAlignment.TopCenter
					};

					// Each column's row-0 cell is replaced with a checkbox cell. The value is set
					// after the assignment, so it lands in the new cell and every device starts
					// unselected.
					var chkCell = new DataGridViewCheckBoxCell
					{
						TrueValue = true,
						FalseValue = false,
						ReadOnly = false,
						Style = centerCellStyle
					};
					dgvValueView.Rows[0].Cells[row] = chkCell;
					dgvValueView.Rows[0].Cells[row].Value = chkCell.FalseValue;
					dgvValueView.Rows[0].Cells[row].ContextMenuStrip = cms;
				}


				// The corner header shows the category name over the group name, on two lines.
				string CornerCaption = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Name;
				CornerCaption = CornerCaption + "\n" + hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].Name;

				dgvValueView.TopLeftHeaderCell.Value = CornerCaption;
				dgvValueView.TopLeftHeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;

				// The template slave is stored on the grid itself, alongside the per-cell value
				// tags.
				dgvValueView.Tag = Slave;

				//Set Check Patterns
				ApplyCheckPattern(int.MaxValue, 0, 0);

				// -1 means no pan or tilt function was found. The loop stops once both are found;
				// until then, a later function of the same type overwrites an earlier match.
				ManualSelectedPanFunctionNo = -1;
				ManualSelectedTiltFunctionNo = -1;
				for (int i = 0; i < Slave.FunctionList.Count; i++)
				{
					if (Slave.FunctionList[i].Type == cDMXSlave.enumDMXSlaveFunction.Pan8Bit)
					{
						ManualSelectedPanFunctionNo = i;
					}
					if (Slave.FunctionList[i].Type == cDMXSlave.enumDMXSlaveFunction.Tilt8Bit)
					{
						ManualSelectedTiltFunctionNo = i;
					}
					if (ManualSelectedPanFunctionNo >= 0 && ManualSelectedTiltFunctionNo >= 0)
					{
						break;
					}
				}

				// When a pan function exists, its manual value and text arrays are built and its
				// ZeroValue is kept, cast to byte, as the last pan value. Tilt below follows the
				// same path.
				if (ManualSelectedPanFunctionNo >= 0)
				{
					BuildManualValueArray(	ManualSelectedCategory, ManualSelectedGroup, ManualSelectedPanFunctionNo,
													ManualPanValueArray, ManualPanTextArray, null, null, null);
					LastPanValue = (byte)Slave.FunctionList[ManualSelectedPanFunctionNo].ZeroValue; //Memorize
				}
				if (ManualSelectedTiltFunctionNo >= 0)
				{
					BuildManualValueArray(	ManualSelectedCategory, ManualSelectedGroup, ManualSelectedTiltFunctionNo,
					                        ManualTiltValueArray, ManualTiltTextArray, null, null, null);
					LastTiltValue = (byte)Slave.FunctionList[ManualSelectedTiltFunctionNo].ZeroValue; //Memorize
				}

				pictureBoxModel.Image = Slave.ModelImage;



				// The program and step lists and the trigger dropdown are refreshed only after the
				// grid is rebuilt for the new selection.
				LoadProgramList(0);
				LoadStepList(0);

				BuildTriggerListDropDown();

				cbButton_PGM_PreviewPlay.Enabled = true;
				// The play button mirrors whether the engine already runs this exact category,
				// group and program as a preview.
				cbButton_PGM_PreviewPlay.Checked = ProgramEngine.cProgramEngine.isActivePreviewProgram(
						ManualSelectedCategory, ManualSelectedGroup, ManualSelectedPgmNo);
				dgvValueView.ResumeLayout();
			}
			else
			{
				return -100;
			}
			// 0 is the only success code; every other exit above is negative.
			return 0;
		}

		/// <summary>
		/// The dropdown is cleared first, so calling this on every reselection does not duplicate
		/// entries. Trigger modes whose display name is null are left out. TRIG_STEP_PRESET_PSE is
		/// preselected and the play button enabled.
		/// </summary>
		private void BuildTriggerListDropDown()
		{
			comboBoxPreviewTriggerSelect.Items.Clear();
			//fill the dropdown menu with the various types of triggers
			foreach (Trigger.TriggerMode item in Enum.GetValues(typeof(Trigger.TriggerMode)))
			{
				string DisplayName = Triggers.Trigger.GetDisplayNameFromTrigger(item);
				if (DisplayName != null)
				{
					comboBoxPreviewTriggerSelect.Items.Add(DisplayName);
				}
			}
			comboBoxPreviewTriggerSelect.SelectedItem = Triggers.Trigger.GetDisplayNameFromTrigger(Triggers.Trigger.TriggerMode.TRIG_STEP_PRESET_PSE);
			cbButton_PGM_PreviewPlay.Enabled = true;
		}
        #region Value handling
        /// <summary>
        /// Returns the value object kept in the cell's Tag. It returns null for the checkbox row 0
        /// and for negative column indices, such as the row-header column.
        /// </summary>
        private cGroupPrograms.cDefinedByteValue GetDeviceValue(int row, int column)
		{
			if (row == 0 || column < 0)
			{
				return null;
			}
			return (cGroupPrograms.cDefinedByteValue)dgvValueView.Rows[row].Cells[column].Tag;
		}
		/// <summary>
		/// Assign a Value to the the Device in the table into the HardwareConfigData-Structure
		/// </summary>
		/// <param name="row">Function row of the DataGridView (1..FunctionCount for functions, above that for Virtual Functions)</param>
		/// <param name="column">DeviceIndex of DataGridView</param>
		/// <param name="value">Value to be stored.</param>
		private void ValueToHardwareConfigData(int row, int column, cGroupPrograms.cDefinedByteValue value, int pgmStep = -1)
		{
			// Row 0 holds the selection checkboxes and has no counterpart in the program data.
			if (row == 0)
			{
				return;
			}

			// The default of -1 means the current step is used; callers can pass an explicit step
			// to write elsewhere.
			if (pgmStep < 0)
			{
				pgmStep = ManualSelectedStep;
			}

			//First check if it's just a defined value
			if (column < hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[pgmStep].Device.Count)
			{
				// The row decides the target. A Normal function writes Function[row-1], and the
				// four effect types write VirtualFunction[row-1-Function.Count]. Example: with 10
				// functions, row 11 gives virtual index 0, the first movement's selection.
				// FunctionType values not listed in the switch write nothing.
				EffectData.EffectHelpers.FunctionType effectType =
					EffectData.EffectHelpers.GetEffectFunctionFromFunctionIndex(row - 1, hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].GetGroupSlave());
				switch (effectType)
				{
					case EffectData.EffectHelpers.FunctionType.Normal:
						int FuncIndex = row - 1;
						if (FuncIndex >= 0 && FuncIndex < hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[pgmStep].Device[column].Function.Count)
						{
							// The single assignment is made while holding the lock on
							// ModelAssignementDefinition, which serialises it with any other code
							// locking that object.
							lock (hcd.ModelAssignementDefinition)
							{
								hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[pgmStep].Device[column].Function[row - 1] = value;
							}
						}
						break;
					case EffectData.EffectHelpers.FunctionType.EffectControllerPhaseOffsetFunction:
					case EffectData.EffectHelpers.FunctionType.EffectControllerSizeFunction:
					case EffectData.EffectHelpers.FunctionType.EffectControllerSpeedFunction:
					case EffectData.EffectHelpers.FunctionType.EffectControllerSelectFunction:
						int VirtFuncIndex = row - 1- hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[pgmStep].Device[column].Function.Count;
						if (VirtFuncIndex >= 0 && VirtFuncIndex < hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[pgmStep].Device[column].VirtualFunction.Count)
						{
							lock (hcd.ModelAssignementDefinition)
							{
								hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[pgmStep].Device[column].VirtualFunction[VirtFuncIndex] = value;
							}
						}
						break;
				}
				// Program 0 is the manual program, which is kept in step with its content on the
				// manual layer. If it has become empty while running, it is removed. If it has
				// content but is not running, it is added, so the first value set into an empty
				// manual program starts it.
				if (ManualSelectedPgmNo == 0)
				{
					//If Manual Step, make sure program is enabled (like in jamming)
					bool isPgmEmpty = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].IsEmpty;
					bool isPgmRunning = ProgramEngine.cProgramEngine.isActiveProgram(
							Layers.Layer.ELayers.LAY_MANUAL, ManualSelectedCategory, ManualSelectedGroup, ManualSelectedPgmNo);
					if (isPgmEmpty)
					{
						if (isPgmRunning)
						{
							ProgramEngine.cProgramEngine.RemoveManualProgram(
								new ProgramEngine.cProgramEngine.ActivePgmSource(
										ProgramEngine.cProgramEngine.ActivePgmSource.SourceType.ProgramPreview, 0, 0, 0),
										ManualSelectedCategory, ManualSelectedGroup);
						}
					}
					else
					{
						if (isPgmRunning == false)
						{
							ProgramEngine.cProgramEngine.AddManualProgram(
									new ProgramEngine.cProgramEngine.ActivePgmSource(
											ProgramEngine.cProgramEngine.ActivePgmSource.SourceType.ProgramPreview, 0, 0, 0),
											ManualSelectedCategory, ManualSelectedGroup);
						}
					}
				}
			}
		}
		/// <summary>
		/// This overload passes DoNotChangeImage true, so the cell keeps its current image.
		/// </summary>
		private void SetDeviceValue(int row, int column, cGroupPrograms.cDefinedByteValue value)
		{
			_setDeviceValue(row, column, value, null, true);
		}

		/// <summary>
		/// This overload does update the image. A null bitmap, or a deactivated value, shows the
		/// empty bitmap instead.
		/// </summary>
		private void SetDeviceValue(int row, int column, cGroupPrograms.cDefinedByteValue value, BitmapBuilder.BitmapSaveData bitmapSaveData)
		{
			_setDeviceValue(row, column, value, bitmapSaveData, false);
		}

		private void _setDeviceValue(	int row, int column, cGroupPrograms.cDefinedByteValue value,
		                                BitmapBuilder.BitmapSaveData bitmapSaveData = null, bool DoNotChangeImage = false)
		{
			if (row == 0)
			{
				return;
			}

			//Save to the underlying data structure
			ValueToHardwareConfigData(row, column, value);

			string prevText = (string)dgvValueView.Rows[row].Cells[column].Value;
			// Example: Text "Open", Value 128 and CanXFade true give "Open\n128 / XF".
			string currText = value.Text + "\n" + value.Value.ToString();
			if (value.CanXFade)
			{
				currText += " / XF";
			}

			// The cell is rewritten only when some shown field or the rendered text differs from
			// the stored Tag. A matching value leaves the tag, text and image as they are.
			cGroupPrograms.cDefinedByteValue previousValue = (cGroupPrograms.cDefinedByteValue)dgvValueView.Rows[row].Cells[column].Tag;
			if ((previousValue == null) ||
			    (previousValue.Value != value.Value) ||
			    (previousValue.isActivated != value.isActivated) ||
			    (previousValue.Text != value.Text) ||
			    (previousValue.CanXFade != value.CanXFade) ||
			    (prevText != currText))
			{
				//If the value or deactivation state are different from what's in the DGV, update all/changed values
				dgvValueView.Rows[row].Cells[column].Tag = value.Clone();
				dgvValueView.Rows[row].Cells[column].Value = currText;
				if (!DoNotChangeImage)
				{
					if (value.isActivated)
					{
						SetDGVCellImage((TextAndImageCell)dgvValueView.Rows[row].Cells[column], bitmapSaveData);
					}
					else
					{
						SetDGVCellImage((TextAndImageCell)dgvValueView.Rows[row].Cells[column], null);
					}
				}
			}
			// The colour is recomputed on every call, including calls where the cell itself did
			// not change.
			SetDGVCellStyle(row, column);
		}
		/// <summary>
		/// A null bitmap shows the 32-pixel empty image. Otherwise the 32-pixel image is shown and
		/// the left padding grows by half the gap between row height and image height; example: a
		/// 40-pixel row and a 32-pixel image add 4.
		/// </summary>
		private static void SetDGVCellImage(TextAndImageCell cell, BitmapBuilder.BitmapSaveData bitmapSaveData)
		{
			if (bitmapSaveData == null)
			{
				cell.Image = BitmapBuilder.BitmapSaveData.GetEmptyBitmap(32);
			}
			else
			{
				Image image = bitmapSaveData.GetBitmap(32);
				cell.Image = image;
				Padding p = cell.Style.Padding;
				Padding n = new Padding((p.Left + (cell.OwningRow.Height - image.Height) / 2), p.Top, p.Right, p.Bottom);
				cell.Style.Padding = n;
			}
		}
		/// <summary>
		/// Picks the cell's text colour from its stored value. An activated value equal to the row
		/// function's ZeroValue is shown in DodgerBlue, any other activated value in the default
		/// colour, and a deactivated value either dimmed or transparent, depending on
		/// cb_ShowInactiveValues.
		/// </summary>
		private void SetDGVCellStyle(int row, int column)
		{
			// The local helper writes a colour only when it differs from the current one.
			void setDGVCellStyleColor(DataGridViewCellStyle style, Color ForeColor, Color SelectionForeColor)
			{
				if (style.ForeColor != ForeColor)
				{
					style.ForeColor = ForeColor;
				}
				if (style.SelectionForeColor != SelectionForeColor)
				{
					style.SelectionForeColor = SelectionForeColor;
				}
			}
			if (row < 0 || row >= dgvValueView.Rows.Count)
			{
				return;
			}

			if (column < 0 || column >= dgvValueView.Columns.Count)
			{
				return;
			}

			if (dgvValueView.Rows[row].Cells[column].Tag == null)
			{
				return;
			}

			// The exact type comparison means tags of any other type, including subclasses, leave
			// the cell's style untouched. The checkbox row therefore passes through unchanged.
			if (dgvValueView.Rows[row].Cells[column].Tag.GetType() != typeof(cGroupPrograms.cDefinedByteValue))
			{
				return;
			}

			cGroupPrograms.cDefinedByteValue value = (cGroupPrograms.cDefinedByteValue)dgvValueView.Rows[row].Cells[column].Tag;
			//If the value is not deactivated, it's either the zero-value or a normal value
			bool ZeroValue = false;
			if (value.isActivated)
			{
				// Only rows whose Tag is exactly a cFunction can get the zero-value colour.
				if (dgvValueView.Rows[row].Tag != null && dgvValueView.Rows[row].Tag.GetType() == typeof(cDMXSlave.cFunction))
				{
					cDMXSlave.cFunction func = (cDMXSlave.cFunction)dgvValueView.Rows[row].Tag;
					if (value.Value == func.ZeroValue)
					{
						ZeroValue = true;
					}
				}

				if (ZeroValue)
				{
					//At ZeroValue set special color
					setDGVCellStyleColor(dgvValueView.Rows[row].Cells[column].Style, Color.DodgerBlue, dgvValueView.DefaultCellStyle.SelectionForeColor);
				}
				else
				{
					//At a normal value, set the default color theme
					setDGVCellStyleColor(dgvValueView.Rows[row].Cells[column].Style, dgvValueView.DefaultCellStyle.ForeColor, dgvValueView.DefaultCellStyle.SelectionForeColor);
				}
			}
			else if (cb_ShowInactiveValues.Checked)
			{
				// Foreground and selection colours are each moved one third of the way from their
				// backgrounds toward the normal colour.
				setDGVCellStyleColor(dgvValueView.Rows[row].Cells[column].Style, dimColorToBackground(dgvValueView.DefaultCellStyle.ForeColor, dgvValueView.BackgroundColor, 3), dimColorToBackground(dgvValueView.DefaultCellStyle.SelectionForeColor, dgvValueView.DefaultCellStyle.SelectionBackColor, 3));
			}
			else
			{
				//Non show inactive values -> skip 
				setDGVCellStyleColor(dgvValueView.Rows[row].Cells[column].Style, Color.Transparent, Color.Transparent);
			}
		}

		/// <summary>
		/// Integer division truncates toward zero, so each channel stays between the two inputs.
		/// Example: fore 255 and back 30 with factor 3 give 225/3 + 30 = 105; fore 0 and back 30
		/// give -30/3 + 30 = 20. The result is opaque, since alpha is not carried over.
		/// </summary>
		private Color dimColorToBackground(Color ForeColor, Color BackColor, int factor)
		{
			var r = (((ForeColor.R - BackColor.R) / factor) + BackColor.R);
			var g = (((ForeColor.G - BackColor.G) / factor) + BackColor.G);
			var b = (((ForeColor.B - BackColor.B) / factor) + BackColor.B);
			return Color.FromArgb(r, g, b);
		}

		/// <summary>
		/// Every cell is restyled, and SetDGVCellStyle skips cells without a value tag.
		/// </summary>
		private void cb_ShowInactiveValues_CheckedChanged(object sender, EventArgs e)
		{
			for (int row = 0; row < dgvValueView.Rows.Count; row++)
			{
				for (int column = 0; column < dgvValueView.Columns.Count; column++)
				{
					SetDGVCellStyle(row, column);
				}
			}
		}

		#endregion

		#region Trigger and Program execution

		private void comboBoxPreviewTriggerSelect_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The trigger is rebuilt from its display name. The step and fade boxes are shown only
			// when the trigger uses global times, and both are switched to the matching fractional
			// mode before the preview and drag data are refreshed.
			ManualSelectedTrigger = new Trigger(comboBoxPreviewTriggerSelect.SelectedItem.ToString());
			lbl_PGM_PreviewStep.Visible = ManualSelectedTrigger.UsesGlobalStepTime;
			fud_PGM_PreviewStep.Visible = ManualSelectedTrigger.UsesGlobalStepTime;
			setFractionalUpDownMode(fud_PGM_PreviewStep, ManualSelectedTrigger.Mode, "STEP");
			lbl_PGM_PreviewFade.Visible = ManualSelectedTrigger.UsesGlobalFadeTime;
			fud_PGM_PreviewFade.Visible = ManualSelectedTrigger.UsesGlobalFadeTime;
			setFractionalUpDownMode(fud_PGM_PreviewFade, ManualSelectedTrigger.Mode, "FADE");
			AddRemovePreviewProgram();

			setDragButtonData();
		}

		private void setFractionalUpDownMode(FractionalUpDown fud, Trigger.TriggerMode triggerMode, string mode)
		{
			// Only "STEP" and "FADE" are accepted; any other mode string throws.
			if (mode != "STEP" && mode != "FADE")
				throw new ArgumentOutOfRangeException("mode", mode, "Mode must be STEP or FADE");

			// For a beat trigger, the allowed fractions are filled and the box limited to them;
			// any other trigger clears the list and allows arbitrary values.
			if (triggerMode == Trigger.TriggerMode.TRIG_STEP_BEAT_BEAT)
			{
				switch (mode)
				{
					case "STEP":
						Trigger.SetAllowedBeatStepTimes(fud.AllowedFractionalValues);
						break;
					case "FADE":
						Trigger.SetAllowedBeatFadeTimes(fud.AllowedFractionalValues);
						break;
				}
				fud.Mode = FractionalUpDown.EMode.ONLY_BELOW_THRESHOLD;
			}
			else
			{
				fud.AllowedFractionalValues.Clear();
				fud.Mode = FractionalUpDown.EMode.ARBITRARY;
			}
		}

		private void cb_PGM_PreviewIgnoreFadeAtPause_CheckedChanged(object sender, EventArgs e)
		{

			AddRemovePreviewProgram();

		}
		private void fud_PGM_PreviewStep_ValueChanged(object sender, EventArgs e)
		{
			ManualSelectedStepTime = (double)fud_PGM_PreviewStep.Value;
			AddRemovePreviewProgram();

			setDragButtonData();
		}

		private void fud_PGM_PreviewFade_ValueChanged(object sender, EventArgs e)
		{
			ManualSelectedFadeTime = (double)fud_PGM_PreviewFade.Value;
			AddRemovePreviewProgram();

			setDragButtonData();
		}

		private void nud_PGM_PreviewRepetitions_ValueChanged(object sender, EventArgs e)
		{
			ManualSelectedRepetitions = (int)nud_PGM_PreviewRepetitions.Value;
			AddRemovePreviewProgram();

			setDragButtonData();
		}

		private void nud_PGM_PreviewDimmingLevel_ValueChanged(object sender, EventArgs e)
		{
			// The percent value becomes a fraction; example: 75 becomes 0.75.
			ManualSelectedDimmingLevel = (double)nud_PGM_PreviewDimmingLevel.Value / 100;
			AddRemovePreviewProgram();

			setDragButtonData();
		}

		private void cbButton_PGM_PreviewOutput_CheckedChanged(object sender, EventArgs e)
		{
			// Image 1 marks the output as on and image 0 as off.
			if (cbButton_PGM_PreviewOutput.Checked)
			{
				cbButton_PGM_PreviewOutput.Image = imageListOutput.Images[1];
			}
			else
			{
				cbButton_PGM_PreviewOutput.Image = imageListOutput.Images[0];
			}
			AddRemovePreviewProgram();
		}

		private void cbButton_PGM_PreviewPlay_CheckedChanged(object sender, EventArgs e)
		{
			// The ignore-fade option is shown only while paused, because AddRemovePreviewProgram
			// reads it only when play is false.
			if (cbButton_PGM_PreviewPlay.Checked)
			{
				cbButton_PGM_PreviewPlay.Image = imageListPlayPause.Images["Pause32"];
				cb_PGM_PreviewIgnoreFadeAtPause.Visible = false;
			}
			else
			{
				cbButton_PGM_PreviewPlay.Image = imageListPlayPause.Images["Play32"];
				cb_PGM_PreviewIgnoreFadeAtPause.Visible = true;
			}
			AddRemovePreviewProgram();
		}

		private void AddRemovePreviewProgram()
		{
			// Nothing is sent to the engine until a trigger is selected, which also avoids calling
			// ToString on a null item.
			if (comboBoxPreviewTriggerSelect.SelectedItem != null)
			{
				AddRemovePreviewProgram(	cbButton_PGM_PreviewOutput.Checked, cbButton_PGM_PreviewPlay.Checked,
				                        	comboBoxPreviewTriggerSelect.SelectedItem.ToString(),
				                        	cb_PGM_PreviewIgnoreFadeAtPause.Checked);
			}
		}

		private void AddRemovePreviewProgram(bool show, bool play, string triggerDisplayName, bool ignoreFadeAtPause)
		{
			AddRemovePreviewProgram(show, play, new Trigger(triggerDisplayName), ignoreFadeAtPause);
		}
		private void AddRemovePreviewProgram(bool show, bool play, Trigger trigger, bool ignoreFadeAtPause)
		{
			// disableAddRemoveProgram is raised by ActiveProgramRemoved while it unchecks the
			// output, so the engine is not called again from that change.
			if (disableAddRemoveProgram)
			{
				return;
			}
			double fade = ManualSelectedFadeTime;
			Trigger previewTrigger;
			// While paused, the preview uses the _TRIG_PGM_PREVIEW_PREV mode, and with
			// ignoreFadeAtPause the fade time is replaced by -1.
			if (play)
			{
				previewTrigger = trigger;
			}
			else
			{
				previewTrigger = new Trigger(Trigger.TriggerMode._TRIG_PGM_PREVIEW_PREV);
				if (ignoreFadeAtPause)
				{
					fade = -1;
				}
			}
			// Program 0 is never previewed here; it is handled on the manual layer by
			// ValueToHardwareConfigData. Showing adds the program at the current step with
			// KILL_LAYER; hiding removes the preview-layer programs of this category and group.
			if (ManualSelectedPgmNo != 0)
			{
				if (show)
				{
					ProgramEngine.cProgramEngine.AddProgram(
																	Layers.Layer.ELayers.LAY_PGM_PREVIEW,
																	ManualSelectedCategory, ManualSelectedGroup, ManualSelectedPgmNo,
																	previewTrigger.Mode,
																	ManualSelectedStepTime, fade, ManualSelectedDimmingLevel,
																	false, false, ManualSelectedRepetitions,
																	ProgramButtonSaveData.EKillOtherPrograms.KILL_LAYER,
																	new ProgramEngine.cProgramEngine.ActivePgmSource(
																			ProgramEngine.cProgramEngine.ActivePgmSource.SourceType.ProgramPreview, 0, 0, 0),
																	ManualSelectedStep);
				}
				else
				{
					ProgramEngine.cProgramEngine.RemovePrograms(	Layers.Layer.ELayers.LAY_PGM_PREVIEW,
					                                           	ManualSelectedCategory, ManualSelectedGroup);
				}
			}
		}
		#endregion
		/// <summary>
		/// Handles the engine's removal event. A null prior program is ignored, and calls from
		/// other threads are re-run synchronously on the UI thread through Invoke before any
		/// control is touched.
		/// </summary>
		public void ActiveProgramRemoved(object source, ProgramEngine.ProgramChangeEventArgs e)
		{
			if (e.BeforeChangeProgram == null)
			{
				return;
			}
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(delegate { ActiveProgramRemoved(source, e); }));
				return;
			}
			// When the removed program is this control's preview, the output button is unchecked
			// inside the guard, so its handler does not call the engine again.
			if (e.BeforeChangeProgram.Layer == Layers.Layer.ELayers.LAY_PGM_PREVIEW
					&& e.BeforeChangeProgram.Category == ManualSelectedCategory && e.BeforeChangeProgram.Group == ManualSelectedGroup
					&& e.BeforeChangeProgram.PgmNo == ManualSelectedPgmNo)
			{
				disableAddRemoveProgram = true;
				cbButton_PGM_PreviewOutput.Checked = false;
				disableAddRemoveProgram = false;
			}
			// The event's indices are range-checked before indexing, since they may name any
			// group. A removed manual program 0 has its values deactivated, and the grid is
			// reloaded when it is the one currently shown.
			if (e.BeforeChangeProgram.Layer == Layers.Layer.ELayers.LAY_MANUAL && e.BeforeChangeProgram.PgmNo == 0
					&& e.BeforeChangeProgram.Category >= 0 && e.BeforeChangeProgram.Category < hcd.ModelAssignementDefinition.Category.Count
					&& e.BeforeChangeProgram.Group >= 0 && e.BeforeChangeProgram.Group < hcd.ModelAssignementDefinition.Category[e.BeforeChangeProgram.Category].Group.Count
					&& e.BeforeChangeProgram.PgmNo >= 0 && e.BeforeChangeProgram.PgmNo < hcd.ModelAssignementDefinition.Category[e.BeforeChangeProgram.Category].Group[e.BeforeChangeProgram.Group].ProgramList.PGM.Count
			   )
			{
				hcd.ModelAssignementDefinition.Category[e.BeforeChangeProgram.Category].Group[e.BeforeChangeProgram.Group].ProgramList.PGM[e.BeforeChangeProgram.PgmNo].DeactivateValues();
				if (e.BeforeChangeProgram.Category == ManualSelectedCategory && e.BeforeChangeProgram.Group == ManualSelectedGroup && e.BeforeChangeProgram.PgmNo == ManualSelectedPgmNo
				        && ManualSelectedStep >= 0 && ManualSelectedStep < hcd.ModelAssignementDefinition.Category[e.BeforeChangeProgram.Category].Group[e.BeforeChangeProgram.Group].ProgramList.PGM[e.BeforeChangeProgram.PgmNo].Step.Count
				   )
				{
					LoadProgramStepInDGV(hcd.ModelAssignementDefinition.Category[e.BeforeChangeProgram.Category].Group[e.BeforeChangeProgram.Group].ProgramList.PGM[e.BeforeChangeProgram.PgmNo].Step[ManualSelectedStep]);
				}
			}
		}

	}
}
