/*
 * Event handlers and helpers for a program editor control. A keyboard handler on the value grid
 * turns keys into value changes. SetDGVValue snaps each value to a value the current function
 * allows, writes it to the selected cells and keeps the pan/tilt memory and cmsValueAtOpening in
 * step. Four list boxes (category, group, program, step) form a cascade: choosing an item resets
 * the lower selection fields and reloads the next list, and each load method selects an entry so
 * the next handler runs. A drag label and a preview desk button are filled with button data built
 * from the same ManualSelected* fields, and the parent form is minimised while a drag is in
 * progress.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DMX_Slave;
using GroupPrograms;
using iuValueTextPair;
using Layers;

namespace allaNix
{
    public partial class ProgramEdit : UserControl
    {
        
        #region events

        /// <summary>
        /// Handles keyboard shortcuts on the value grid and does nothing while the grid is
        /// read-only. Plain keys go through the Keys.None branch and only Up/Down are handled with
        /// Shift, so a digit pressed with Ctrl or Shift matches no case. SuppressKeyPress stops the
        /// key character from also reaching the grid, so it cannot start a cell edit.
        /// </summary>
        private void dgvValueView_KeyDown(object sender, KeyEventArgs e)
        {
            if (dgvValueView.ReadOnly)
            {
                return;
            }
            
            switch (e.Modifiers)
            {
                case Keys.None:
                    switch (e.KeyCode)
                    {
                        case Keys.Delete:
                            // Clears the selected cells: empty text, value 0, marked inactive, and
                            // cross-fade reset to its default.
                            ManualValueToDataGridView
                            (
                                text: string.Empty,
                                value: byte.MinValue,
                                bitmapSaveData: null,
                                active: false,
                                toAll: false,
                                XFadeMode: SetXFadeMode.SetToDefault
                            );
                            // The key press is suppressed so the grid does not also act on Delete.
                            e.SuppressKeyPress = true;
                        break;

                        case Keys.X:
                            // Toggles cross-fade from the state that GetSelectedCellsXFade reports
                            // for the selection. If it reports true, every selected cell is
                            // switched off; otherwise every selected cell is switched on.
                            if (GetSelectedCellsXFade())
                            {
                                DisableXFadeOnSelectedCells();
                            }
                            else
                            {
                                EnableXFadeOnSelectedCells();
                            }
                        break;

                        case Keys.Oemplus:
                        case Keys.Add:
                            IncrementDGVValue();
                            e.SuppressKeyPress = true;
                        break;

                        case Keys.OemMinus:
                        case Keys.Subtract:
                            DecrementDGVValue();
                            e.SuppressKeyPress = true;
                        break;

                        // The digit keys are fixed levels out of 255: 0, 1 = 255 (100%), 2 = 64
                        // (25%), 5 = 128 (50%) and 7 = 192 (75%). SetDGVValue may still snap each
                        // level to the nearest value the function allows.
                        case Keys.D0:
                        case Keys.NumPad0:
                            SetDGVValue(0);
                            e.SuppressKeyPress = true;
                        break;
                                
                        case Keys.D1:
                        case Keys.NumPad1:
                            SetDGVValue(255);
                            e.SuppressKeyPress = true;
                        break;

                        case Keys.D2:
                        case Keys.NumPad2:
                            SetDGVValue(64);
                            e.SuppressKeyPress = true;
                        break;
                                
                        case Keys.D5:
                        case Keys.NumPad5:
                            SetDGVValue(128);
                            e.SuppressKeyPress = true;
                        break;

                        case Keys.D7:
                        case Keys.NumPad7:
                            SetDGVValue(192);
                            e.SuppressKeyPress = true;
                        break;


                        // The context-menu key acts as a toggle. It opens the cell menu for the
                        // first selected cell when no menu is showing, and closes the menu that is
                        // open otherwise.
                        case Keys.Apps: // Shortcutmenu key
                            if (ActualVisibleCellContextMenuStrip == null)
                            {
                                // With no selected cell there is no row or column to open a menu
                                // for, so nothing happens.
                                if (dgvValueView.SelectedCells.Count > 0)
                                {
                                    ShowCellContextMenu(dgvValueView.SelectedCells[0].RowIndex, dgvValueView.SelectedCells[0].ColumnIndex, true);
                                }
                            }
                            else
                            {
                                ActualVisibleCellContextMenuStrip.Close();
                            }
                        break;

                        case Keys.F1:
                            MessageBox.Show
                            (
                                "Tastaturnavigation" +
                                "\n" + "DEL => Wert löschen (Clear)" +
                                "\n" + "X => X-Fade umschalten" +
                                "\n" + "+ => Wert +1" +
                                "\n" + "- => Wert -1" +
                                "\n" + "0 => Wert = 0 (0%)" +
                                "\n" + "1 => Wert = 255 (100%)" +
                                "\n" + "2 => Wert = 64 (25%)" +
                                "\n" + "5 => Wert = 128 (50%)" +
                                "\n" + "7 => Wert = 192 (75%)" +
                                "\n" +
                                "\n" + "Shift + Pfeil nach oben => Wert erhöhen" +
                                "\n" + "Shift + Pfeil nach unten => Wert verringern" +
                                "",

                                "BravaRex Tastaturbefehle", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1
                            );
                        break;
                    }
                break;
                
                // Shift+Up and Shift+Down step the value through the same next/previous tables as
                // + and -.
                case Keys.Shift:
                    switch (e.KeyCode)
                    {
                        case Keys.Up:
                            IncrementDGVValue();
                            e.SuppressKeyPress = true;
                        break;

                        case Keys.Down:
                            DecrementDGVValue();
                            e.SuppressKeyPress = true;
                        break;
                    }
                break;
            }
        }
        /// <summary>
        /// Returns the default (ZeroValue) of the selected function. It returns 0 when
        /// ManualFunction is null or its runtime type is not exactly cDMXSlave.cFunction, because
        /// GetType equality does not match subclasses.
        /// </summary>
        private int GetSelectedDefaultValue()
        {
            if (ManualFunction != null && ManualFunction.GetType() == typeof(cDMXSlave.cFunction))
            {
                return ((cDMXSlave.cFunction)ManualFunction).ZeroValue;
            }
            return 0;
        }
        /// <summary>
        /// Sets the selected cells to the function default. A default outside 0..255 is ignored
        /// rather than cast, so it cannot wrap around into a wrong byte value.
        /// </summary>
        private void SetDGVValueToDefault()
        {
            if (dgvValueView.SelectedCells.Count > 0)
            {
                int default_value;
                default_value = GetSelectedDefaultValue();
                
                if (default_value >= 0 && default_value <= 255)
                {
                    SetDGVValue((byte)default_value);
                }
            }
        }
        /// <summary>
        /// Writes the pan and tilt default values into every column that has a selected cell. It
        /// returns without changes if the group has no slave, if either function number is outside
        /// the slave's function list, or if either derived row index fails its range check.
        /// </summary>
        private void SetDGVPanTiltToDefault()
        {
            cDMXSlave ActualSlave;
            ActualSlave = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].GetGroupSlave();

            if (ActualSlave == null)
            {
                return;
            }

            if (ManualSelectedPanFunctionNo < 0 || ManualSelectedPanFunctionNo >= ActualSlave.FunctionList.Count)
            {
                return;
            }

            if (ManualSelectedTiltFunctionNo < 0 || ManualSelectedTiltFunctionNo >= ActualSlave.FunctionList.Count)
            {
                return;
            }

            // Grid rows are offset by one from function numbers, so function n lives in row n + 1;
            // for example, pan function 2 is row 3.
            int RowIndexPan = ManualSelectedPanFunctionNo + 1;
            if (RowIndexPan < 0 || RowIndexPan > dgvValueView.Rows.Count)
            {
                return;
            }

            int RowIndexTilt = ManualSelectedTiltFunctionNo + 1;
            if (RowIndexTilt < 0 || RowIndexTilt > dgvValueView.Rows.Count)
            {
                return;
            }

            for (int i = 0; i < dgvValueView.SelectedCells.Count; i++)
            {
                // Only the column of each selected cell is used. The pan and tilt rows are written
                // in that column whatever row the selected cell itself is on.
                int ColIndex = dgvValueView.SelectedCells[i].ColumnIndex;

                cGroupPrograms.cDefinedByteValue ActualValue;
                ActualValue = GetDeviceValue(RowIndexPan, ColIndex);
                // The function's ZeroValue is cast to byte and then indexes the text array, so the
                // cell text always matches the stored value.
                ActualValue.Value = (byte)ActualSlave.FunctionList[ManualSelectedPanFunctionNo].ZeroValue;
                ActualValue.Text = ManualPanTextArray[ActualValue.Value];
                SetDeviceValue(RowIndexPan, ColIndex, ActualValue);

                ActualValue = GetDeviceValue(RowIndexTilt, ColIndex);
                ActualValue.Value = (byte)ActualSlave.FunctionList[ManualSelectedTiltFunctionNo].ZeroValue;
                ActualValue.Text = ManualTiltTextArray[ActualValue.Value];
                SetDeviceValue(RowIndexTilt, ColIndex, ActualValue);
            }
        }
        /// <summary>
        /// Central value setter used by the digit keys, the step methods and the default setter. It
        /// refuses read-only grids, a missing function and functions marked not visible. The
        /// requested value is snapped through the function's next/previous tables, stored as the
        /// new keyboard base in cmsValueAtOpening, and written to the selected cells with its text
        /// and bitmap.
        /// </summary>
        private void SetDGVValue(byte value)
        {
            if (dgvValueView.ReadOnly)
            {
                return;
            }
            if (ManualFunction == null)
            {
                return;
            }
            if (ManualFunction.GetType() == typeof(cDMXSlave.cFunction) && ((cDMXSlave.cFunction)ManualFunction).isVisibleFunction == false)
            {
                // No more Values for InVisableFunctions
                return;
            }
            // Snapping: if the next-value table points below the requested value, that entry is
            // used instead. For example, if ManualFunctionNextValueArray[255] holds 250, a request
            // for 255 becomes 250. The previous-value table is then checked against the new value
            // in the same way.
            if (ManualFunctionNextValueArray[value] < value)
            {
                // there are max - 1 possible function values
                value = ManualFunctionNextValueArray[value];
            }
            if (ManualFunctionPrevValueArray[value] > value)
            {
                // there are max - 1 possible function values
                value = ManualFunctionPrevValueArray[value];
            }
            // Storing the value here is what makes the next +/- step start from this value,
            // because Increment/DecrementDGVValue read cmsValueAtOpening and not the cell.
            cmsValueAtOpening.Value = value;
            // text and bitmap come from the per-value tables at the snapped index. The cell
            // becomes active, and cross-fade is set to its default only if the cell was inactive
            // before.
            ManualValueToDataGridView
            (
                text: ManualFunctionTextArray[value],
                value: value,
                bitmapSaveData: ManualFunctionBitmapSaveDataArray[value],
                active: true,
                toAll: false,
                XFadeMode: SetXFadeMode.SetToDefaultIfItWasInactive
            );

            // Remember Pan &  Tilt last Value, if used
            if (dgvValueView.SelectedCells.Count > 0)
            {
                // Only the first selected cell's row is checked. If it is the pan row (function
                // number + 1), the value is kept in LastPanValue so the pan step methods continue
                // from it; tilt works the same way.
                if ((ManualSelectedPanFunctionNo >= 0) && (dgvValueView.SelectedCells[0].RowIndex == ManualSelectedPanFunctionNo + 1))
                {
                    LastPanValue = value;
                }
                if ((ManualSelectedTiltFunctionNo >= 0) && (dgvValueView.SelectedCells[0].RowIndex == ManualSelectedTiltFunctionNo + 1))
                {
                    LastTiltValue = value;
                }
            }
        }
        /// <summary>
        /// Steps the value up by delta allowed positions, starting from cmsValueAtOpening rather
        /// than from the cell. delta 0 is raised to 1. For example, delta 3 from value 10 gives
        /// next[next[next[10]]], so values that the function does not allow are skipped.
        /// </summary>
        private void IncrementDGVValue(byte delta = 1)
        {
            if (dgvValueView.ReadOnly)
            {
                return;
            }
            int value = cmsValueAtOpening.Value;
            if (delta < 1)
            {
                delta = 1;
            }

            for (int i = 0; i < delta; i++)
            {
                value = ManualFunctionNextValueArray[value];
            }
            // SetDGVValue snaps and writes the result and also updates cmsValueAtOpening, so
            // repeated key presses keep advancing.
            SetDGVValue(Convert.ToByte(value));

        }
        /// <summary>
        /// Mirror of IncrementDGVValue that walks the previous-value table delta times. A delta of
        /// 0 is raised to 1.
        /// </summary>
        private void DecrementDGVValue(byte delta = 1)
        {
            if (dgvValueView.ReadOnly)
            {
                return;
            }
            int value = cmsValueAtOpening.Value;
            if (delta < 1)
            {
                delta = 1;
            }

            for (int i = 0; i < delta; i++)
            {
                value = ManualFunctionPrevValueArray[value];
            }
            SetDGVValue(Convert.ToByte(value));
        }
        /// <summary>
        /// Raises LastPanValue by delta and clamps it at 255, with no snapping tables involved. The
        /// sum is computed in int, so 250 + 10 = 260 is caught by the check and stored as 255
        /// instead of wrapping to 4.
        /// </summary>
        private void IncrementPanValue(byte delta = 1)
        {
            if (dgvValueView.ReadOnly)
            {
                return;
            }
            if (delta < 1)
            {
                delta = 1;
            }
            if (LastPanValue + delta > 255)
            {
                LastPanValue = (byte)255;
            }
            else
            {
                LastPanValue = (byte)(LastPanValue + delta);
            }

            // Writes to the pan function by its function number, with the text for the new value
            // and no bitmap.
            ManualFunctionValueToDataGridView(ManualSelectedPanFunctionNo, ManualPanTextArray[LastPanValue], LastPanValue, null, true);
            // If the first selected cell is the pan row, the keyboard base is synced too, so a
            // later +/- continues from the new pan value.
            if (dgvValueView.SelectedCells.Count > 0)
            {
                if (dgvValueView.SelectedCells[0].RowIndex == ManualSelectedPanFunctionNo + 1)
                {
                    cmsValueAtOpening.Value = LastPanValue;
                }
            }
        }
        /// <summary>
        /// Lowers LastPanValue by delta and clamps it at 0. The difference is computed in int, so 3
        /// - 5 = -2 is caught and stored as 0 instead of wrapping to 254.
        /// </summary>
        private void DecrementPanValue(byte delta = 1)
        {
            if (dgvValueView.ReadOnly)
            {
                return;
            }
            if (delta < 1)
            {
                delta = 1;
            }
            if (LastPanValue - delta < 0)
            {
                LastPanValue = (byte)0;
            }
            else
            {
                LastPanValue = (byte)(LastPanValue - delta);
            }

            ManualFunctionValueToDataGridView(ManualSelectedPanFunctionNo, ManualPanTextArray[LastPanValue], LastPanValue, null, true);
            if (dgvValueView.SelectedCells.Count > 0)
            {
                if (dgvValueView.SelectedCells[0].RowIndex == ManualSelectedPanFunctionNo + 1)
                {
                    cmsValueAtOpening.Value = LastPanValue;
                }
            }
        }
        /// <summary>
        /// Same as IncrementPanValue for the tilt function: clamps at 255, writes the tilt row and
        /// syncs cmsValueAtOpening when the tilt row is the first selected cell.
        /// </summary>
        private void IncrementTiltValue(byte delta = 1)
        {
            if (dgvValueView.ReadOnly)
            {
                return;
            }
            if (delta < 1)
            {
                delta = 1;
            }
            if (LastTiltValue + delta > 255)
            {
                LastTiltValue = (byte)255;
            }
            else
            {
                LastTiltValue = (byte)(LastTiltValue + delta);
            }

            ManualFunctionValueToDataGridView(ManualSelectedTiltFunctionNo, ManualTiltTextArray[LastTiltValue], LastTiltValue, null, true);
            if (dgvValueView.SelectedCells.Count > 0)
            {
                if (dgvValueView.SelectedCells[0].RowIndex == ManualSelectedTiltFunctionNo + 1)
                {
                    cmsValueAtOpening.Value = LastTiltValue;
                }
            }
        }
        /// <summary>
        /// Same as DecrementPanValue for tilt: clamps at 0, writes the tilt row and syncs
        /// cmsValueAtOpening when needed.
        /// </summary>
        private void DecrementTiltValue(byte delta = 1)
        {
            if (dgvValueView.ReadOnly)
            {
                return;
            }
            if (delta < 1)
            {
                delta = 1;
            }
            if (LastTiltValue - delta < 0)
            {
                LastTiltValue = (byte)0;
            }
            else
            {
                LastTiltValue = (byte)(LastTiltValue - delta);
            }

            ManualFunctionValueToDataGridView(ManualSelectedTiltFunctionNo, ManualTiltTextArray[LastTiltValue], LastTiltValue, null, true);
            if (dgvValueView.SelectedCells.Count > 0)
            {
                if (dgvValueView.SelectedCells[0].RowIndex == ManualSelectedTiltFunctionNo + 1)
                {
                    cmsValueAtOpening.Value = LastTiltValue;
                }
            }
        }
       
        /// <summary>
        /// Starts dragging the selected program onto a desk button. Program 0 cannot be dragged.
        /// </summary>
        private void lblDragToButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (ManualSelectedPgmNo == 0)
            {
                // nothing to do for PGM000
                return;
            }
            else
            {
                // Button data comes from the current selection fields plus fixed settings: layer
                // 2, toggle mode, white feedback, kill all other programs, and neither master
                // dimmer nor speed override ignored. setDragButtonData builds the same set for the
                // preview button.
                ProgramButtonSaveData.ProgramButtonSaveData ActualButtonCueData = new ProgramButtonSaveData.ProgramButtonSaveData
                {
                    CategoryNo = ManualSelectedCategory,
                    GroupNo = ManualSelectedGroup,
                    PgmNo = ManualSelectedPgmNo,
                    DimmingLevel = ManualSelectedDimmingLevel,
                    FadeTime = ManualSelectedFadeTime,
                    LayerNo = 2,
                    Mode = ProgramButtonSaveData.DeskButtonMode.Toggle,
                    Repetitions = ManualSelectedRepetitions,
                    StepTime = ManualSelectedStepTime,
                    FeedbackColor = Color.White,
                    KillOtherProgramsMode = ProgramButtonSaveData.EKillOtherPrograms.KILL_ALL,
                    IgnoreMasterDimmer = false,
                    IgnoreSpeedOverride = false
                };

                // The trigger number is parsed from the text of the selected combo-box item; with
                // no selection, trigger 1 is used.
                if (comboBoxPreviewTriggerSelect.SelectedItem != null)
                {
                    ActualButtonCueData.TriggerNo = (int)new Triggers.Trigger(comboBoxPreviewTriggerSelect.SelectedItem.ToString()).Mode;
                }
                else
                {
                    ActualButtonCueData.TriggerNo = 1;
                }


                DeskElements.DeskButton.DeskButtonDragDropData DDdata;
                DDdata = new DeskElements.DeskButton.DeskButtonDragDropData();
                DDdata.ButtonIsProgrammed = true;
                DDdata.Pbsd = ActualButtonCueData;

                // DoDragDrop blocks until the drag ends. Meanwhile QueryContinueDrag minimises the
                // parent form and later restores it.
                lblDragToButton.DoDragDrop(DDdata, DragDropEffects.Link);
            }
        }
        /// <summary>
        /// Runs repeatedly during the drag started by lblDragToButton_MouseDown. It minimises the
        /// parent form on the first Continue, then restores the saved window state on Drop or
        /// Cancel.
        /// </summary>
        private void lblDragToButton_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (e.Action == DragAction.Drop)
            {
                // unchecking button if droped to a button
                cbButton_PGM_PreviewOutput.Checked = false;
            }
            switch (e.Action)
            {
                case DragAction.Continue:
                    // Later Continue events find the form already minimised and skip this block,
                    // so the saved state is never overwritten with Minimized.
                    if (ParentForm != null && ParentForm.WindowState != FormWindowState.Minimized)
                    {
                        // store actual formwindowstate bevore minimizing to drag
                        ParentWindowStateBevoreDragToDesk = ParentForm.WindowState;

                        // minimize ePresetSelection for a easier view onto the deskbuttons
                        ParentForm.WindowState = FormWindowState.Minimized;
                    }
                break;

                case DragAction.Cancel:
                case DragAction.Drop:
                    if (ParentForm != null && ParentForm.WindowState == FormWindowState.Minimized)
                    {
                        // restore the window state again, if droped to button or canceled
                        ParentForm.WindowState = ParentWindowStateBevoreDragToDesk;
                    }
                break;
            }
        }
        /// <summary>
        /// Category selection. The item's Value is the category number, not the list index, and
        /// items must be ValueTextPair or the cast throws. Work is done only when the category
        /// really changes: group, program and step reset to 0 and the group list is reloaded.
        /// </summary>
        private void lbCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValueTextPair actualSelectedItem;
            int ActualIndex;
            if (((ListBox)sender).SelectedItem != null)
            {
                actualSelectedItem = (ValueTextPair)((ListBox)sender).SelectedItem;
                ActualIndex = actualSelectedItem.Value;

                if (ActualIndex != ManualSelectedCategory)
                {
                    ManualSelectedCategory = ActualIndex;
                    ManualSelectedGroup = 0;
                    ManualSelectedPgmNo = 0;
                    ManualSelectedStep = 0;
                    LoadGroupList();
                    SetPreviewProgramControls();
                }
            }
        }
        /// <summary>
        /// Group selection. It acts only on a real change: resets program and step to 0, selects
        /// the category/group, reloads the program list and updates the preview controls.
        /// </summary>
        private void lbGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValueTextPair actualSelectedItem;
            int ActualIndex;
            if (((ListBox)sender).SelectedItem != null)
            {
                actualSelectedItem = (ValueTextPair)((ListBox)sender).SelectedItem;
                ActualIndex = actualSelectedItem.Value;
                           
            
                if (ActualIndex != ManualSelectedGroup)
                {
                    ManualSelectedGroup = ActualIndex;
                    ManualSelectedPgmNo = 0;
                    ManualSelectedStep = 0;

                    SelectCategoryGroup(ManualSelectedCategory, ManualSelectedGroup, 0, 0);
                    LoadProgramList();
                    SetPreviewProgramControls();

                }

                
            }
        }
        /// <summary>
        /// Program selection. Unlike the category and group handlers, it runs on every raised
        /// selection, even when the program number is the same.
        /// </summary>
        private void lbPgm_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValueTextPair actualSelectedItem;
            int ActualIndex;
            if (((ListBox)sender).SelectedItem != null)
            {
                actualSelectedItem = (ValueTextPair)((ListBox)sender).SelectedItem;
                ActualIndex = actualSelectedItem.Value;

                ManualSelectedPgmNo = ActualIndex;
                // Step is reset before LoadStepList, so the step handler that this load may
                // trigger and the lines below both work on step 0.
                ManualSelectedStep = 0;                

                LoadStepList();
                LoadProgramStepInDGV(hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[ManualSelectedStep]);
                tsNud_PGMStepPresetTime.Value = (decimal)hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[ManualSelectedStep].PresetStepTime;
                tsNud_PGMStepPresetFade.Value = (decimal)hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[ManualSelectedStep].PresetFadeTime;
                // NextStep is stored zero-based and shown one-based, so step index 0 appears as 1.
                tsNud_PGMNextStep.Value = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[ManualSelectedStep].NextStep.Value + 1;
                
                SetPreviewProgramControls();
            }
        }
        /// <summary>
        /// Step selection. It loads the step into the grid, fills the time, fade and next-step
        /// fields, then updates the preview program and its controls. LbStep_MouseDown also calls
        /// it directly.
        /// </summary>
        private void lbStep_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValueTextPair actualSelectedItem;
            int ActualIndex;
                        
            
            if (((ListBox)sender).SelectedItem != null)
            {
                actualSelectedItem = (ValueTextPair)((ListBox)sender).SelectedItem;
                ActualIndex = actualSelectedItem.Value;

                ManualSelectedStep = ActualIndex;
                
                LoadProgramStepInDGV(hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[ManualSelectedStep]);
                tsNud_PGMStepPresetTime.Value = (decimal)hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[ManualSelectedStep].PresetStepTime;
                tsNud_PGMStepPresetFade.Value = (decimal)hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[ManualSelectedStep].PresetFadeTime;
                tsNud_PGMNextStep.Value = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step[ManualSelectedStep].NextStep.Value + 1;
                AddRemovePreviewProgram();
                SetPreviewProgramControls();
            }
        }
        /// <summary>
        /// Sets the horizontal scroll extent to the widest item text in the box's font, or 0 for an
        /// empty list. Every item must be a ValueTextPair. The extent only has an effect when the
        /// list box shows a horizontal scrollbar.
        /// </summary>
        private void SetListBoxScrollWidth(ListBox lb)
        {
            int MaxWidth;
            int ActualWidth;

            MaxWidth = 0;
            for (int i = 0; i < lb.Items.Count; i++)
            {
                
                ActualWidth = TextRenderer.MeasureText(((ValueTextPair)lb.Items[i]).Text, lb.Font).Width;
                if (ActualWidth > MaxWidth)
                {
                    MaxWidth = ActualWidth;
                }
            }
            lb.HorizontalExtent = MaxWidth;
        }
        /// <summary>
        /// Reloads the whole cascade from the category level. Setting all selection fields to -1
        /// ensures the first category chosen differs from ManualSelectedCategory, so the category
        /// handler runs its reload.
        /// </summary>
        private void LoadCategoryList()
        {
            lbCategory.Items.Clear();
            lbGroup.Items.Clear();
            lbPgm.Items.Clear();
            lbStep.Items.Clear();
            ManualSelectedCategory = -1;
            ManualSelectedGroup = -1;
            ManualSelectedPgmNo = -1;
            ManualSelectedStep = -1;


            ListBox lb = lbCategory;

            if (hcd != null)
            {
                lb.Items.AddRange(hcd.ModelAssignementDefinition.CategoryNumberNamesList.ToArray());
                SetListBoxScrollWidth(lb);
                if (lb.Items.Count > 0)
                {
                    // If index 0 were already selected, setting it again would not raise
                    // SelectedIndexChanged. The handler is detached while the index goes to -1, so
                    // only the following assignment raises the event, and only once.
                    if (lb.SelectedIndex == 0)
                    {
                        lb.SelectedIndexChanged -= new System.EventHandler(lbCategory_SelectedIndexChanged);
                        lb.SelectedIndex = -1;
                        lb.SelectedIndexChanged += new System.EventHandler(lbCategory_SelectedIndexChanged);    
                    }
                    lb.SelectedIndex = 0;
                }
            }            
        }
        /// <summary>
        /// Refills the group list for the current category and clears the program and step lists.
        /// Selecting index 0 raises the group handler (using the same -1 step when needed), and the
        /// category/group is then selected explicitly.
        /// </summary>
        private void LoadGroupList()
        {
            lbGroup.Items.Clear();
            lbPgm.Items.Clear();
            lbStep.Items.Clear();
            
            
            ListBox lb = lbGroup;
            if (ManualSelectedCategory >= 0 && ManualSelectedCategory < hcd.ModelAssignementDefinition.Category.Count)
            {
                lb.Items.AddRange(hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].GroupNumberNamesList.ToArray());
                SetListBoxScrollWidth(lb);
                if (lb.Items.Count > 0)
                {
                    if (lb.SelectedIndex == 0)
                    {
                        lb.SelectedIndexChanged -= new System.EventHandler(lbGroup_SelectedIndexChanged);
                        lb.SelectedIndex = -1;
                        lb.SelectedIndexChanged += new System.EventHandler(lbGroup_SelectedIndexChanged);
                    }
                    lb.SelectedIndex = 0;
                    SelectCategoryGroup(ManualSelectedCategory, ManualSelectedGroup, 0, 0);
                }
            }
        }
        /// <summary>
        /// Refills the program list for the current category and group, marks each entry with its
        /// usage, and selects the entry whose program number equals ValueToSelect, or the first
        /// entry if there is none. The drag/preview button is refreshed afterwards even when the
        /// category or group is out of range.
        /// </summary>
        private void LoadProgramList(int ValueToSelect = 0)
        {
            int i;
            
            lbPgm.Items.Clear();
            lbStep.Items.Clear();
            ListBox lb = lbPgm;
            if (ManualSelectedCategory >= 0 && ManualSelectedCategory < hcd.ModelAssignementDefinition.Category.Count && ManualSelectedGroup >= 0 && ManualSelectedGroup < hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group.Count)
            {
                var AllPGM = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].PgmNumberNamesListALL.ToArray();
                List<ValueTextPair> FilteredPGM = new List<iuValueTextPair.ValueTextPair>();

                for (i = 0; i < AllPGM.Length; i++)
                {
                    bool PrgmBuildInReserved;
                    bool BuildInProgram;

                    BuildInProgram = hcd.ModelAssignementDefinition.IsBuildinProgram(ManualSelectedCategory, ManualSelectedGroup, AllPGM[i].Value, out PrgmBuildInReserved);
                    // Reserved built-in programs are hidden, except program 0, which is always
                    // listed.
                    if (BuildInProgram && PrgmBuildInReserved && AllPGM[i].Value != 0)
                    {
                        continue;
                    }

                    string UsageText = string.Empty;
                    if (GetProgramUsages != null)
                    {
                        var ActualResult = GetProgramUsages(ManualSelectedCategory, ManualSelectedGroup, AllPGM[i].Value);

                        if (ActualResult.IsUsed)
                        {
                            // Builds the usage suffix. For example, 3 desk usages of which 1 is a
                            // DirectButton, plus 2 master usages, gives " [3D+2M]". The D count is
                            // the total number of desk usages and is shown only if at least one is
                            // a DirectButton. "+" appears only when both parts are present, so a
                            // used program matching neither gives " []".
                            UsageText += " [";
                            int PresetUsageCount = 0;
                            if (ActualResult.IsUsedOnDesk)
                            {
                                for (int j = 0; j < ActualResult.DeskUsages.Count; j++)
                                {
                                    if (ActualResult.DeskUsages[j].UsageMode == HardwareConfigData.cHardwareConfigData.ProgramUsageResult.DeskProgramUsageResultEntry.EUsageMode.DirectButton)
                                    {
                                        PresetUsageCount++;
                                    }
                                }
                                if (PresetUsageCount > 0)
                                {
                                    UsageText += ActualResult.DeskUsages.Count.ToString() + "D";
                                }
                            }

                            if (PresetUsageCount > 0 && ActualResult.IsUsedInMaster)
                            {
                                UsageText += "+";
                            }

                            if (ActualResult.IsUsedInMaster)
                            {
                                UsageText += ActualResult.MasterUsages.Count.ToString() + "M";
                            }

                            UsageText += "]";
                        }
                    }

                    // The displayed text gets the suffix but Value keeps the program number, so
                    // handlers and FindFirstValueIndex still match by number.
                    FilteredPGM.Add(new ValueTextPair(AllPGM[i].Value, AllPGM[i].Text + UsageText, BuildInProgram));
                }

                lb.Items.AddRange(FilteredPGM.ToArray());
                SetListBoxScrollWidth(lb);

                if (lb.Items.Count > 0)
                {
                    Int32 SelIndex;

                    SelIndex = ValueTextPair.FindFirstValueIndex(FilteredPGM, ValueToSelect);
                    if ((SelIndex < 0) || (SelIndex >= lb.Items.Count))
                    {
                        SelIndex = 0;
                    }

                    // Same detach-and-reset step as in LoadCategoryList, so selecting SelIndex
                    // always raises the program handler, even when it is already selected.
                    if (lb.SelectedIndex == SelIndex)
                    {
                        lb.SelectedIndexChanged -= new System.EventHandler(lbPgm_SelectedIndexChanged);
                        lb.SelectedIndex = -1;
                        lb.SelectedIndexChanged += new System.EventHandler(lbPgm_SelectedIndexChanged);
                    }

                    lb.SelectedIndex = SelIndex;

                }
            }

            setDragButtonData();
        }
        /// <summary>
        /// Refills the step list for the current program. Values are zero-based and the text is
        /// one-based ("STEP 1" has value 0). It selects ValueToSelect, or the first step if it is
        /// not found, and raises the step handler.
        /// </summary>
        private void LoadStepList(int ValueToSelect = 0)
        {
            lbStep.Items.Clear();
            ListBox lb = lbStep;            
            if (ManualSelectedCategory >= 0 && ManualSelectedCategory < hcd.ModelAssignementDefinition.Category.Count &&
                ManualSelectedGroup >= 0 && ManualSelectedGroup < hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group.Count &&
                ManualSelectedPgmNo >= 0 && ManualSelectedPgmNo < hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM.Count)
            { 
                int max_step;
                List<ValueTextPair> ActualPGMSteps;

                max_step = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step.Count;
                ActualPGMSteps = new List<iuValueTextPair.ValueTextPair>();

                for (int i = 0; i < max_step; i++)
                {
                    ActualPGMSteps.Add(new ValueTextPair(i, "STEP " + (i + 1).ToString(), (object)null));
                }

                lb.Items.AddRange(ActualPGMSteps.ToArray());
                SetListBoxScrollWidth(lb);

                if (lb.Items.Count > 0)
                {
                    Int32 SelIndex;

                    SelIndex = ValueTextPair.FindFirstValueIndex(ActualPGMSteps, ValueToSelect);
                    if ((SelIndex < 0) || (SelIndex >= lb.Items.Count))
                    {
                        SelIndex = 0;
                    }

                    if (lb.SelectedIndex == SelIndex)
                    {
                        lb.SelectedIndexChanged -= new System.EventHandler(lbStep_SelectedIndexChanged);
                        lb.SelectedIndex = -1;
                        lb.SelectedIndexChanged += new System.EventHandler(lbStep_SelectedIndexChanged);
                    }
                    lb.SelectedIndex = SelIndex;
                }

                // Step delete is enabled only when more than one step exists, so this button
                // cannot remove the last remaining step.
                tsButton_PGMStepDelete.Enabled = lb.Items.Count > 1;
            }
        }

        /// <summary>
        /// Updates the preview desk button's text from the current selection, using the same button
        /// data as the drag label. For program 0 the button is disabled and unchecked instead.
        /// </summary>
        private void setDragButtonData()
        {
            if (ManualSelectedPgmNo == 0)
            {
                // nothing to do for PGM000
                deskButton1.Enabled = false;
                ((CheckBox)deskButton1).Checked = false;
                return;
            }
            
            ProgramButtonSaveData.ProgramButtonSaveData ActualButtonCueData;
            ActualButtonCueData = new ProgramButtonSaveData.ProgramButtonSaveData
            {
                CategoryNo = ManualSelectedCategory,
                GroupNo = ManualSelectedGroup,
                PgmNo = ManualSelectedPgmNo,
                DimmingLevel = ManualSelectedDimmingLevel,
                FadeTime = ManualSelectedFadeTime,
                LayerNo = 2,
                Mode = ProgramButtonSaveData.DeskButtonMode.Toggle,
                Repetitions = ManualSelectedRepetitions,
                StepTime = ManualSelectedStepTime,
                FeedbackColor = Color.White,
                KillOtherProgramsMode = ProgramButtonSaveData.EKillOtherPrograms.KILL_ALL,
                IgnoreMasterDimmer = false,
                IgnoreSpeedOverride = false
            };

            if (this.comboBoxPreviewTriggerSelect.SelectedItem != null)
            {
                ActualButtonCueData.TriggerNo = (int)new Triggers.Trigger(this.comboBoxPreviewTriggerSelect.SelectedItem.ToString()).Mode;
            }
            else
            {
                ActualButtonCueData.TriggerNo = 1;
            }

            
            // The callback GetModelAssignementsTexts turns the numbers in the button data into
            // display texts.
            DeskElements.ProgramButtonInfo.UpdateButtonText(deskButton1, ActualButtonCueData, GetModelAssignementsTexts);
        }

        /// <summary>
        /// Resolves display texts for button data: category, group and program from the model
        /// assignment definition, a short trigger name from the trigger mode, and the layer from
        /// the Layer.ELayers name. An undefined layer number appears as digits, because an enum's
        /// ToString returns the number when no member matches.
        /// </summary>
        private void GetModelAssignementsTexts(int CategoryNo, int GroupNo, int ProgramNo, int LayerNo, int TriggerNo,
                                               out string CategoryText, out string GroupText, out string ProgramText,
                                               out string LayerText, out string TriggerText)
        {
            CategoryText = hcd.ModelAssignementDefinition.GetCategoryText(CategoryNo);
            GroupText = hcd.ModelAssignementDefinition.GetGroupText(CategoryNo, GroupNo);
            ProgramText = hcd.ModelAssignementDefinition.GetProgramText(CategoryNo, GroupNo, ProgramNo);
            TriggerText = Triggers.Trigger.GetShortNameFromTrigger((Triggers.Trigger.TriggerMode)TriggerNo);
            LayerText = ((Layer.ELayers)LayerNo).ToString();            
        }

        /// <summary>
        /// Keeps every grid column at the width the user just set. The handler is detached while
        /// the other columns are resized, because each resize raises this event again and would
        /// otherwise recurse.
        /// </summary>
        private void dgvValueView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            dgvValueView.ColumnWidthChanged -= new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgvValueView_ColumnWidthChanged);

            int ActIndex;
            ActIndex = e.Column.Index;
            if (ActIndex >= 0)
            {
                int width;
                width = e.Column.Width;
                for (int i = 0; i < dgvValueView.ColumnCount; i++)
                {
                    if (i != ActIndex)
                    {
                        if (dgvValueView.Columns[i].Width != width)
                        {
                            dgvValueView.Columns[i].Width = width;
                        } 
                    }
                }

                // ColumnWidth is overwritten only when it is already non-zero; a value of 0 is
                // left at 0.
                if (ColumnWidth != 0)
                {
                    ColumnWidth = width;
                } 
            }
            dgvValueView.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgvValueView_ColumnWidthChanged);
        }

        /// <summary>
        /// Shows where the selected program is used, in a modal dialog that the using block
        /// disposes. Nothing happens when no GetProgramUsages callback is set.
        /// </summary>
        private void btnShowUsages_Click(object sender, EventArgs e)
        {
            if (GetProgramUsages != null)
            {
                HardwareConfigData.cHardwareConfigData.ProgramUsageResult ActualResult;
                ActualResult = GetProgramUsages(ManualSelectedCategory, ManualSelectedGroup, ManualSelectedPgmNo);

                using (eucUsagesForm.UsagesForm fUF = new eucUsagesForm.UsagesForm())
                {
                    fUF.ShowDialog(this, ActualResult);
                }
            }
        }

        /// <summary>
        /// Clicking a step calls the step handler directly, so the step is reloaded even when the
        /// click does not change the selection and no SelectedIndexChanged is raised.
        /// </summary>
        private void LbStep_MouseDown(object sender, MouseEventArgs e)
        {
            ListBox lb;
            lb = (ListBox)sender;
            lbStep_SelectedIndexChanged(lb, new EventArgs());

            // A drag starts only when the selected item's type is exactly ValueTextPair; the item
            // itself is the drag data.
            if (lb.SelectedItem == null || lb.SelectedItem.GetType() != typeof(ValueTextPair))
            {
                return;
            }
            lb.DoDragDrop(lb.SelectedItem, DragDropEffects.All);
        }
        #endregion
    }
}
