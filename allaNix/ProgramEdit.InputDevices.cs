/*
 * Turns input from a 3D mouse and a DirectInput joystick into edits in the program editor grid,
 * and imports and exports the selected program as text scripts. 3D-mouse window messages reach the
 * device wrapper through WndProc, are scaled into SpaceMouseValues and become the
 * AutoTickSpeed_Pan, _Tilt and _Common speeds. Joystick axes set the same speeds after
 * normalisation, while joystick buttons and the hat move the grid selection, drive context menus
 * and toggle the preview checkboxes. The checked items of clb3dMouseAxisSelect are shared by both
 * devices and decide which axes may act. A timer tick then turns each speed into repeated
 * increment or decrement calls whose rate and step size grow with the speed, and the import and
 * export routines work on the program picked by ManualSelectedCategory, ManualSelectedGroup and
 * ManualSelectedPgmNo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using evreVo;

namespace allaNix
{
    public partial class ProgramEdit : UserControl
    {
        #region Spacemouse

        //3D-Mouse
        struct sSpaceMouseValues
        {
            /// <summary>
            /// Translation components are filled from the device's translation vector divided by
            /// 350; SpaceChangeValue only reads the rotation fields, so these are stored but do not
            /// drive any speed.
            /// </summary>
            public double X;
            public double Y;
            public double Z;

            /// <summary>
            /// Rotation components: Ry feeds pan, Rx feeds tilt and Rz feeds the common value, each
            /// scaled by 1/350 in MotionEvent.
            /// </summary>
            public double Rx;
            public double Ry;
            public double Rz;
        };
        /// <summary>
        /// Spacemouse-Handling
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {
            // my3DxMouse stays null until Connect3dMouse runs; until then messages go straight to
            // the base handler.
            if (my3DxMouse != null)
            {
                my3DxMouse.ProcessMessage(m);
            }
            // base.WndProc runs after the device wrapper in every case, so the control keeps its
            // normal message handling whether or not a 3D mouse is present.
            base.WndProc(ref m);
        }
        /// <summary>
        /// Keeps the preview output and play checkboxes in step with a program change from the
        /// engine, but only when the changed program is the preview of the program being edited.
        /// </summary>
        public void ActiveProgramAdded(object source, ProgramEngine.ProgramChangeEventArgs e)
        {
            if (e.AfterChangeProgram == null) return;
            if (this.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the same handler with the same
                // arguments; the return stops the body from running a second time on the event
                // thread.
                this.Invoke(new MethodInvoker(delegate { ActiveProgramAdded(source, e); }));
                return;
            }

            // All four conditions must match: preview layer plus the category, group and program
            // number currently chosen in this editor; changes to any other program are ignored.
            if (e.AfterChangeProgram.Layer == Layers.Layer.ELayers.LAY_PGM_PREVIEW && e.AfterChangeProgram.Category == this.ManualSelectedCategory && e.AfterChangeProgram.Group == this.ManualSelectedGroup && e.AfterChangeProgram.PgmNo == this.ManualSelectedPgmNo)
            {
                //Das editieren(doc)-Programm wurde changed...
                this.disableAddRemoveProgram = true;
                // disableAddRemoveProgram is raised only around these two checkbox writes and must
                // be cleared afterwards, or it would stay raised for later user clicks.
                cbButton_PGM_PreviewOutput.Checked = true;
                // Play is shown as running for every trigger mode except the paused preview (the step chosen by hand).
                cbButton_PGM_PreviewPlay.Checked = (e.AfterChangeProgram.Trigger.Mode != Triggers.Trigger.TriggerMode._TRIG_PGM_PREVIEW_PREV);
                this.disableAddRemoveProgram = false;
            }
        }
        /// <summary>
        /// Initialisiert die Spacemausempfangsroutinen
        /// </summary>
        private void Connect3dMouse()
        {
            // Reading this.Handle creates the control's window if it does not exist yet; the
            // wrapper is bound to that window, which is why WndProc forwards messages to it.
            my3DxMouse = new _3DxMouse._3DxMouse(this.Handle);

            // The handlers are wired whatever the device count; the count only decides whether the
            // axis selection list can be used.
            int numDevices = my3DxMouse.EnumerateDevices();

            // Wire-up event handlers.
            my3DxMouse.MotionEvent += MotionEvent;
            my3DxMouse.ButtonEvent += ButtonEvent;

            // With no device found the axis list is disabled, so the user cannot change the axis
            // selection through it.
            if (numDevices > 0)
            {
                clb3dMouseAxisSelect.Enabled = true;
            }
            else
            {
                clb3dMouseAxisSelect.Enabled = false;
            }
            return;
        }
        /// <summary>
        /// Inputverarbeitung der verschiedenen Achswerte der Spacemouse
        /// </summary>
        private void MotionEvent(object sender, _3DxMouse._3DxMouse.MotionEventArgs e)
        {
            //X
            if (e.TranslationVector != null)
            {
                // Raw readings are divided by 350, so a raw 175 becomes 0.5; the 0.1 dead zone in
                // SpaceChangeValue therefore corresponds to a raw reading of 35.
                SpaceMouseValues.X = e.TranslationVector.X / 350.0;
                SpaceMouseValues.Y = e.TranslationVector.Y / 350.0;
                SpaceMouseValues.Z = e.TranslationVector.Z / 350.0;
            }
            // A null vector leaves the earlier values untouched, so SpaceChangeValue is called
            // again with the last known rotation for that part.
            if (e.RotationVector != null)
            {
                SpaceMouseValues.Rx = e.RotationVector.X / 350.0;
                SpaceMouseValues.Ry = e.RotationVector.Y / 350.0;
                SpaceMouseValues.Rz = e.RotationVector.Z / 350.0;
            }
            // sSpaceMouseValues is a struct, so SpaceChangeValue receives a copy of the current
            // values.
            SpaceChangeValue(SpaceMouseValues);
        }
        /// <summary>
        /// Spacemouse-Button verarbeitung
        /// </summary>
        private void ButtonEvent(object sender, _3DxMouse._3DxMouse.ButtonEventArgs e)
        {
            // The whole Pressed value is compared with 2, not a single bit, so pressing another
            // button together with it does not trigger the axis cycle.
            if (e.ButtonMask.Pressed == 2)//zweiter Button ist der "schaltknopf"
            {
                setNextPanTiltValueCheckbox();
            }
        }
        /// <summary>
        /// TLR 3DMouse: Setzt die pan/tilt eingabewerte auf den nächsten wert!
        /// </summary>
        private void setNextPanTiltValueCheckbox()
        {
            // Device events can arrive off the UI thread, and the checked list box may only be
            // touched on the thread that created it.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate { setNextPanTiltValueCheckbox(); }));
                return;
            }
            // state is a bit mask of the checked items: bit 1 is item 0 (pan), bit 2 is item 1
            // (tilt), bit 4 is item 2 (common).
            int state = 0;
            //erst den momentanen zustand ermitteln (kein drehteller => 7)
            if (clb3dMouseAxisSelect.GetItemChecked(0)) state += 1;
            if (clb3dMouseAxisSelect.GetItemChecked(1)) state += 2;
            if (clb3dMouseAxisSelect.GetItemChecked(2)) state += 4;
            // The cycle runs 1 → 2 → 3 → 4 → 7 → 1, and 5 and 6 lead on to 7, while an empty
            // selection (0) falls to default and becomes 7; for example, pan and tilt checked (3)
            // becomes only item 2 checked (4).
            switch (state)
            {
                case 1: state = 2; break;
                case 2: state = 3; break;
                case 3: state = 4; break;
                case 4: state = 7; break;
                case 5: state = 6; break;
                case 6: state = 7; break;
                case 7: state = 1; break;
                default: state = 7; break;
            }
            // Each item is written back from its bit, so every item is set, not only the ones that
            // change.
            clb3dMouseAxisSelect.SetItemChecked(0, ((state & 1) != 0));
            clb3dMouseAxisSelect.SetItemChecked(1, ((state & 2) != 0));
            clb3dMouseAxisSelect.SetItemChecked(2, ((state & 4) != 0));
        }
        /// <summary>
        /// Wenn der Wert der Spacemouse sich ändert...
        /// </summary>
        private void SpaceChangeValue(sSpaceMouseValues Values)
        {
            // When the grid is read-only this returns before touching the speeds, so any speeds
            // already set stay as they were.
            if (this.dgvValueView.ReadOnly) return;

            // Pan follows Ry with its sign inverted and scaled by 1.2; below the 0.1 dead zone, or
            // when item 0 is unchecked, the speed is forced to 0. Example: Ry = 0.5 gives a pan
            // speed of -0.6.
            if ((clb3dMouseAxisSelect.GetItemChecked(0)) && (Math.Abs(Values.Ry) >= 0.1))
                AutoTickSpeed_Pan = -Values.Ry * 1.2;
            else
                AutoTickSpeed_Pan = 0;

            // Tilt follows Rx, also inverted, under the same dead zone and scaling as pan.
            if ((clb3dMouseAxisSelect.GetItemChecked(1)) && (Math.Abs(Values.Rx) >= 0.1))
                AutoTickSpeed_Tilt = -Values.Rx * 1.2;
            else
                AutoTickSpeed_Tilt = 0;

            // The common value follows Rz without inversion; a reading of 1.0 gives 1.2, which the
            // timer tick later clamps to 1.
            if ((clb3dMouseAxisSelect.GetItemChecked(2)) && (Math.Abs(Values.Rz) >= 0.1))
                AutoTickSpeed_Common = (Values.Rz) * 1.2;
            else
                AutoTickSpeed_Common = 0;
        }
        #endregion

        #region Joystick
        /// <summary>
        /// Joystick Wert normalisierung
        /// Java Wert: 0-65536;
        /// alt-direct32: 0-32768;
        /// 
        /// Wertebereich aber -32768 - 32767
        /// 
        /// Rückgabe:
        /// value: -1.0 -- 1.0
        /// </summary>
        private double NormalizeJoystickValue(int value)
        {
            // Maps the raw reading around a centre of 32767: 0 gives about -0.99997, 32767 gives
            // 0, and 65535 gives exactly 1.0.
            return (value - 32767.0) / 32768.0;
        }
        /// <summary>
        /// Callback von SharpDX für die Joystick-Registrierung
        /// </summary>
        private void JoystickUpdateCallback(SharpDX.DirectInput.JoystickUpdate data)
        {
            // This is the registration callback; the switch to the UI thread happens inside
            // ProcessJoystickData.
            ProcessJoystickData(data);//merken und verarbeiten im main-thread, i hope so...
        }
        /// <summary>
        /// Joystick-Daten verarbeiten
        /// </summary>
        private void ProcessJoystickData(SharpDX.DirectInput.JoystickUpdate data)
        {
            // Invoke blocks the caller until the UI thread has processed this update, so updates
            // are handled one at a time in arrival order.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate { ProcessJoystickData(data); }));
                return;
            }

            // The normalised value is only used by the three axis cases; the hat and button cases
            // read data.Value directly.
            double value = this.NormalizeJoystickValue(data.Value);
            switch (data.Offset)
            {
                case SharpDX.DirectInput.JoystickOffset.X:
                    // X drives pan when item 0 is checked and the deflection is at least 0.1,
                    // which is about 3277 raw units from centre; any open cell context menu is
                    // closed first so the edit does not happen underneath it.
                    if ((clb3dMouseAxisSelect.GetItemChecked(0)) && (Math.Abs(value) >= 0.1))
                    {
                        if (this.ActualVisibleCellContextMenuStrip != null) this.ActualVisibleCellContextMenuStrip.Close();
                        AutoTickSpeed_Pan = value;
                    }
                    else
                        AutoTickSpeed_Pan = 0;
                    return;

                // Y drives tilt with its sign inverted, so the joystick's Y direction maps to the
                // opposite tilt direction.
                case SharpDX.DirectInput.JoystickOffset.Y:
                    if ((clb3dMouseAxisSelect.GetItemChecked(1)) && (Math.Abs(value) >= 0.1))
                    {
                        if (this.ActualVisibleCellContextMenuStrip != null) this.ActualVisibleCellContextMenuStrip.Close();
                        AutoTickSpeed_Tilt = -value;
                    }
                    else
                        AutoTickSpeed_Tilt = 0;
                    return;

                // Z drives the common value under the same checks as the other axes, using item 2
                // of the selection list.
                case SharpDX.DirectInput.JoystickOffset.Z:
                    if ((clb3dMouseAxisSelect.GetItemChecked(2)) && (Math.Abs(value) >= 0.1))
                    {
                        if (this.ActualVisibleCellContextMenuStrip != null) this.ActualVisibleCellContextMenuStrip.Close();
                        AutoTickSpeed_Common = value;
                    }
                    else
                        AutoTickSpeed_Common = 0;
                    return;

                // Moving this axis only closes an open context menu and never changes a value.
                case SharpDX.DirectInput.JoystickOffset.RotationZ:
                    if (this.ActualVisibleCellContextMenuStrip != null) this.ActualVisibleCellContextMenuStrip.Close();
                    return;

                case SharpDX.DirectInput.JoystickOffset.PointOfViewControllers0:
                    // The hat reports its direction in hundredths of a degree; only the four main
                    // directions are handled, and any other value, diagonals included, does
                    // nothing.
                    switch(data.Value)
                    {
                        case 0: //12 uhr
                            // While a context menu is open, up and down are sent as arrow keys so
                            // they move through the menu; left and right always move the grid
                            // selection.
                            if (this.ActualVisibleCellContextMenuStrip != null)
                                SendKeys.SendWait("{UP}");
                            else
                                this.SelectNextCellUp();
                            break;
                        case 9000: //3 uhr
                            this.SelectNextCellRight();
                            break;
                        case 18000: //6 uhr
                            if (this.ActualVisibleCellContextMenuStrip != null)
                                SendKeys.SendWait("{DOWN}");
                            else
                                this.SelectNextCellDown();
                            break;
                        case 27000: //9 uhr
                            this.SelectNextCellLeft();
                            break;
                    }

                    return;
                // Pressing the button sets the selected cells to 255, and releasing it does
                // nothing.
                case SharpDX.DirectInput.JoystickOffset.Buttons0:
                    //if value = 0 => released
                    if (data.Value != 0)
                    {
                        if (this.ActualVisibleCellContextMenuStrip != null) this.ActualVisibleCellContextMenuStrip.Close();
                        this.SetDGVValue(255);
                    }
                    return;

                case SharpDX.DirectInput.JoystickOffset.Buttons1:
                    //if value = 0 => released
                    if (data.Value != 0)
                    {
                        if (this.ActualVisibleCellContextMenuStrip != null) this.ActualVisibleCellContextMenuStrip.Close();
                        // While this button is held, the common speed is 0.9, which also replaces
                        // any speed set by the Z axis; releasing it sets the speed to 0.
                        this.AutoTickSpeed_Common = 0.9;
                    }
                    else
                        this.AutoTickSpeed_Common = 0;
                    return;

                case SharpDX.DirectInput.JoystickOffset.Buttons2:
                    //if value = 0 => released
                    if (data.Value != 0)
                    {
                        if (this.ActualVisibleCellContextMenuStrip != null) this.ActualVisibleCellContextMenuStrip.Close();
                        // Pressing the button sets the selected cells to 0.
                        this.SetDGVValue(0);
                    }
                    return;

                case SharpDX.DirectInput.JoystickOffset.Buttons3:
                    //if value = 0 => released
                    if (data.Value != 0)
                    {
                        if (this.ActualVisibleCellContextMenuStrip != null) this.ActualVisibleCellContextMenuStrip.Close();
                        // This is the mirror of Buttons1: holding it gives a common speed of -0.9
                        // and releasing it stops the change.
                        this.AutoTickSpeed_Common = -0.9;
                    }
                    else
                        this.AutoTickSpeed_Common = 0;
                    return;

                case SharpDX.DirectInput.JoystickOffset.Buttons4:
                    // Step navigation is ignored while a context menu is open, so the hat and the
                    // Enter buttons stay with the menu.
                    if ((data.Value != 0) && (this.ActualVisibleCellContextMenuStrip == null))
                        this.GotoPrevStep();
                    return;

                case SharpDX.DirectInput.JoystickOffset.Buttons5:
                    if ((data.Value != 0) && (this.ActualVisibleCellContextMenuStrip == null))
                        this.GotoNextStep();
                    return;

                case SharpDX.DirectInput.JoystickOffset.Buttons6:
                    // Toggles preview output only while the checkbox is enabled; the checkbox's
                    // own handlers then act as if it had been clicked.
                    if ((data.Value != 0) && cbButton_PGM_PreviewOutput.Enabled)
                        cbButton_PGM_PreviewOutput.Checked = !cbButton_PGM_PreviewOutput.Checked;
                    return;

                case SharpDX.DirectInput.JoystickOffset.Buttons7:
                    // With a menu open, a highlighted item (index other than -1) is chosen by
                    // sending Enter, and no highlight closes the menu. With no menu open, the cell
                    // menu opens for the first selected cell, and nothing happens when no cell is
                    // selected.
                    if (data.Value != 0)
                    {
                        if (this.ActualVisibleCellContextMenuStrip != null)
                        {
                            if (this.GetCMSSelectedIndex(this.ActualVisibleCellContextMenuStrip) != -1)
                            {
                                SendKeys.SendWait("{ENTER}");
                            }
                            else
                            {
                                this.ActualVisibleCellContextMenuStrip.Close();
                                return;
                            } 
                        }
                        else if (dgvValueView.SelectedCells.Count > 0)
                        {
                            this.ShowCellContextMenu(dgvValueView.SelectedCells[0].RowIndex, dgvValueView.SelectedCells[0].ColumnIndex, true);
                        }//else.. not possible to open context-menu...
                    }
                    return;

                case SharpDX.DirectInput.JoystickOffset.Buttons8:
                    // Works like Buttons7 but opens the selection menu; with no cell selected, it
                    // uses column 0.
                    if (data.Value != 0)
                    {
                        if (this.ActualVisibleCellContextMenuStrip != null)
                        {
                            if (this.GetCMSSelectedIndex(this.ActualVisibleCellContextMenuStrip) != -1)
                            {
                                SendKeys.SendWait("{ENTER}");
                            }
                            else
                            {
                                this.ActualVisibleCellContextMenuStrip.Close();
                                return;
                            }
                        }
                        else
                        {
                            if (dgvValueView.SelectedCells.Count > 0)
                                this.ShowSelectionContextMenu(dgvValueView.SelectedCells[0].ColumnIndex, true);
                            else
                                this.ShowSelectionContextMenu(0, true);
                        }
                    }
                    return;

                case SharpDX.DirectInput.JoystickOffset.Buttons9:
                    // Toggles preview play the same way Buttons6 toggles output: only while the
                    // checkbox is enabled.
                    if ((data.Value != 0) && cbButton_PGM_PreviewPlay.Enabled)
                        cbButton_PGM_PreviewPlay.Checked = !cbButton_PGM_PreviewPlay.Checked;
                    return;

                case SharpDX.DirectInput.JoystickOffset.Buttons10:
                    // Both reset buttons act on release as well as press only if data.Value is
                    // non-zero, which means they fire once per press.
                    if (data.Value != 0)
                        this.SetDGVPanTiltToDefault();
                    return;

                case SharpDX.DirectInput.JoystickOffset.Buttons11:
                    if (data.Value != 0)
                        this.SetDGVValueToDefault();
                    return;

                default:
                    return;
            }
        }
        /// <summary>
        /// Moves a single-cell selection one column left. StartColumn holds the row index and
        /// StartRow the column index. Row 0 can never be selected, and with nothing selected the
        /// target is row 1, column 0. Example: row 3, column 2 becomes row 3, column 1, while
        /// column 0 gives -1 and nothing changes.
        /// </summary>
        private void SelectNextCellLeft()
        {
            //linke position des ausgewählten Elements
            int StartColumn = 1;
            int StartRow = 0;
            if (dgvValueView.SelectedCells.Count > 0)
            {
                StartColumn = dgvValueView.SelectedCells[0].RowIndex;
                StartRow = dgvValueView.SelectedCells[0].ColumnIndex - 1;
            }
            if ((StartColumn < 1) || (StartColumn >= dgvValueView.Rows.Count))
                return;
            if ((StartRow < 0) || (StartRow >= dgvValueView.Columns.Count))
                return;
            // A selection of several cells is left alone, so left and right only move one cell at
            // a time.
            if (dgvValueView.SelectedCells.Count <= 1)
            {
                if (this.ActualVisibleCellContextMenuStrip != null) 
                    this.ActualVisibleCellContextMenuStrip.Close();

                dgvValueView.ClearSelection();
                dgvValueView.Rows[StartColumn].Cells[StartRow].Selected = true;
            }
        }
        /// <summary>
        /// Works like SelectNextCellLeft one column to the right; at the last column the target
        /// goes out of range and the selection stays.
        /// </summary>
        private void SelectNextCellRight()
        {
            //linke position des ausgewählten Elements
            int StartColumn = 1;
            int StartRow = 0;
            if (dgvValueView.SelectedCells.Count > 0)
            {
                StartColumn = dgvValueView.SelectedCells[0].RowIndex;
                StartRow = dgvValueView.SelectedCells[0].ColumnIndex + 1;
            }
            if ((StartColumn < 1) || (StartColumn >= dgvValueView.Rows.Count))
                return;
            if ((StartRow < 0) || (StartRow >= dgvValueView.Columns.Count))
                return;
            if (dgvValueView.SelectedCells.Count <= 1)
            {
                if (this.ActualVisibleCellContextMenuStrip != null)
                    this.ActualVisibleCellContextMenuStrip.Close();

                dgvValueView.ClearSelection();
                dgvValueView.Rows[StartColumn].Cells[StartRow].Selected = true;
            }
        }
        /// <summary>
        /// Moves the selection up one row while keeping the selected columns. Example: cells in row
        /// 4, columns 2 and 5 become row 3, columns 2 and 5. The target row comes from the first
        /// selected cell, so a selection spread over several rows is gathered onto that one row.
        /// Row 1 is the top limit.
        /// </summary>
        private void SelectNextCellUp()
        {
            //linke position des ausgewählten Elements
            int StartColumn = 1;
            int StartRow = 0;
            if (dgvValueView.SelectedCells.Count > 0)
            {
                StartColumn = dgvValueView.SelectedCells[0].RowIndex - 1;
                StartRow = dgvValueView.SelectedCells[0].ColumnIndex;
            }
            if ((StartColumn < 1) || (StartColumn >= dgvValueView.Rows.Count))
                return;
            if ((StartRow < 0) || (StartRow >= dgvValueView.Columns.Count))
                return;

            // The column indexes are collected before ClearSelection, because clearing empties
            // SelectedCells.
            List<int> ColIndexList = new List<int>();
            for (int i = 0; i < dgvValueView.SelectedCells.Count; i++)
                ColIndexList.Add(dgvValueView.SelectedCells[i].ColumnIndex);

            dgvValueView.ClearSelection();

            if (ColIndexList.Count == 0)
                dgvValueView.Rows[StartColumn].Cells[StartRow].Selected = true;
            else
            {
                for (int i = 0; i < ColIndexList.Count; i++)
                     dgvValueView.Rows[StartColumn].Cells[ColIndexList[i]].Selected = true;
            }
            // Making the first selected cell current moves the grid's focus cell and scrolls it
            // into view along with the selection.
            dgvValueView.CurrentCell = dgvValueView.SelectedCells[0];
        }
        /// <summary>
        /// The mirror of SelectNextCellUp one row down; the last row is the limit.
        /// </summary>
        private void SelectNextCellDown()
        {
            //linke position des ausgewählten Elements
            int StartColumn = 1;
            int StartRow = 0;
            if (dgvValueView.SelectedCells.Count > 0)
            {
                StartColumn = dgvValueView.SelectedCells[0].RowIndex + 1;
                StartRow = dgvValueView.SelectedCells[0].ColumnIndex;
            }
            if ((StartColumn < 1) || (StartColumn >= dgvValueView.Rows.Count))
                return;
            if ((StartRow < 0) || (StartRow >= dgvValueView.Columns.Count))
                return;

            List<int> ColIndexList = new List<int>();
            for (int i = 0; i < dgvValueView.SelectedCells.Count; i++)
                ColIndexList.Add(dgvValueView.SelectedCells[i].ColumnIndex);

            dgvValueView.ClearSelection();

            if (ColIndexList.Count == 0)
                dgvValueView.Rows[StartColumn].Cells[StartRow].Selected = true;
            else
            {
                for (int i = 0; i < ColIndexList.Count; i++)
                     dgvValueView.Rows[StartColumn].Cells[ColIndexList[i]].Selected = true;
            }
            dgvValueView.CurrentCell = dgvValueView.SelectedCells[0];
        }
        #endregion

        #region Value-Ticks
        /// <summary>
        /// The timer is switched off while the tick runs and back on at the end, which restarts the
        /// interval so the next tick is counted from the end of this one.
        /// </summary>
        private void tmrValueTick_Tick(object sender, EventArgs e)
        {
            tmrValueTick.Enabled = false;

            // MaxCount is the number of ticks per second; for example, a 50 ms interval gives 20.
            // This is integer division, so an interval over 1000 ms gives 0 and every nonzero
            // speed then steps on each tick.
            int MaxCount = 1000 / tmrValueTick.Interval;
            //Pan-Rad-Rotation
            if (AutoTickSpeed_Pan > 1) AutoTickSpeed_Pan = 1;
            if (AutoTickSpeed_Pan < -1) AutoTickSpeed_Pan = -1;
            // The delay in ticks shrinks as the speed grows. With MaxCount 20 and speed 0.5, the
            // delay is 10 and the counter must pass it, so a step happens every 11 ticks; speed 0
            // gives a delay of 20, where the counter resets without changing anything.
            Double AutoTickDelay = (1.0 - Math.Abs(AutoTickSpeed_Pan)) * MaxCount;
            if (autoTickCounterPan > AutoTickDelay)
            {
                    if (AutoTickSpeed_Pan > 0)
                    {
                        byte addval = 1;
                        // Near full speed the delay drops below one tick, so the step size grows
                        // instead. Speed 0.98 gives a delay of 0.4 and a step of (byte)2.5 = 2.
                        // Speed 1.0 gives a delay of 0, which the 0.2 floor turns into a step of
                        // 5, the largest possible.
                        if (AutoTickDelay < 1)
                        {
                            addval = (byte)(1 / Math.Max(0.2,AutoTickDelay));
                        }
                        this.IncrementPanValue(addval);
                    }
                    else if (AutoTickSpeed_Pan < 0)
                    {
                        byte addval = 1;
                        if (AutoTickDelay < 1)
                        {
                            addval = (byte)(1 / Math.Max(0.2, AutoTickDelay));
                        }
                        this.DecrementPanValue(addval);
                    }
                autoTickCounterPan = 0;
            }
            // The counter rises on every tick even at speed 0, so a newly set speed can act on the
            // very next tick once the counter is past the new delay.
            autoTickCounterPan++;

            //Tilt-Rad-Rotation
            if (AutoTickSpeed_Tilt > 1) AutoTickSpeed_Tilt = 1;
            if (AutoTickSpeed_Tilt < -1) AutoTickSpeed_Tilt = -1;
            // Tilt uses the same clamp, delay and step rules as pan, with its own counter.
            AutoTickDelay = (1.0 - Math.Abs(AutoTickSpeed_Tilt)) * MaxCount;
            if (autoTickCounterTilt > AutoTickDelay)
            {
                if (AutoTickSpeed_Tilt > 0)
                {
                    byte addval = 1;
                    if (AutoTickDelay < 1)
                    {
                        addval = (byte)(1 / Math.Max(0.2,AutoTickDelay));
                    }
                    this.IncrementTiltValue(addval);
                }
                else if (AutoTickSpeed_Tilt < 0)
                {
                    byte addval = 1;
                    if (AutoTickDelay < 1)
                    {
                        addval = (byte)(1 / Math.Max(0.2, AutoTickDelay));
                    }
                    this.DecrementTiltValue(addval);
                }
                autoTickCounterTilt = 0;
            }
            autoTickCounterTilt++;

            //Common-Rad-Rotation
            if (AutoTickSpeed_Common > 1) AutoTickSpeed_Common = 1;
            if (AutoTickSpeed_Common < -1) AutoTickSpeed_Common = -1;
            // The common speed uses the same rules and changes the selected grid values through
            // IncrementDGVValue or DecrementDGVValue.
            AutoTickDelay = (1.0 - Math.Abs(AutoTickSpeed_Common)) * MaxCount;
            if (autoTickCounterCommon > AutoTickDelay)
            {
                    if (AutoTickSpeed_Common > 0)
                    {
                        byte addval = 1;
                        if (AutoTickDelay < 1)
                        {
                            addval = (byte)(1 / Math.Max(0.2,AutoTickDelay));
                        }
                        this.IncrementDGVValue(addval);
                    }
                    else if (AutoTickSpeed_Common < 0)
                    {
                        byte addval = 1;
                        if (AutoTickDelay < 1)
                        {
                            addval = (byte)(1 / Math.Max(0.2, AutoTickDelay));
                        }
                        this.DecrementDGVValue(addval);
                    }
                autoTickCounterCommon = 0; 
            }
            autoTickCounterCommon++;


            tmrValueTick.Enabled = true;
        }
        #endregion 

        #region Button-Callbacks
        /// <summary>
        /// Opens a file picker that allows several files; the import mode then depends on the
        /// selection and on the user's answers.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog()
            {
                AddExtension = true,
                CheckFileExists = true,
                CheckPathExists = true,
                Filter = "Textdateien (*.txt)|*.txt| Alle Dateien (*.*)|*.*",
                FilterIndex = 1,
                Multiselect = true,
                Title = "Programe importieren..."
            };
            try
            {
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    DialogResult dr = DialogResult.No;
                    // Replacing a program is only offered when one file is picked, a program other
                    // than number 0 is selected and the grid is editable; otherwise dr stays No
                    // and every file becomes a new program.
                    if ((this.ManualSelectedPgmNo != 0) && (ofd.FileNames.Length == 1) && (!this.dgvValueView.ReadOnly))
                    {
                        // The default button is No, so just confirming the dialog imports as a new
                        // program.
                        dr = MessageBox.Show("Soll das momentan ausgewählte Programm durch die importierte Datei ersetzt werden?\n\nJa: Ausgewähltes Programm wird durch importiertes Programm ersetzt.\nNein: Ausgewähltes Programm wird nicht verändert. Importiertes Programm wird als neues Programm eingefügt", "Programm überschreiben?", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2);
                    }

                    if (dr == DialogResult.No)
                    {
                        this.ImportProgramFromScript(ofd.FileNames);
                    }
                    else
                    {
                        // Yes rebuilds every step from the script. No overwrites only the steps
                        // and values the script defines and keeps the rest.
                        dr = MessageBox.Show("Sollen die Schritte aus dem Skript komplett neu generiert werden?\n\nJa: Programm wird komplett aus dem Skript generiert. Bisherige Werte / Schritte gehen verloren.\nNein: Es werden nur die im Skript definierten Schritte und deren definierte Werte überschrieben. Schritte / Werte, die im skript nicht enthalten sind, bleiben unverändert.", "Programm neu generieren?", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2);
                        if (dr == DialogResult.Yes)
                        {
                            this.ImportProgramFromScript(ofd.FileNames, true, true);
                        }
                        else
                        {
                            this.ImportProgramFromScript(ofd.FileNames, true, false);
                        }
                    }
                }
            }
            finally
            {
                // Disposal sits in finally so the dialog is released even if the import throws.
                if (ofd != null) ofd.Dispose();
            }
        }
        private void btnExport_Click(object sender, EventArgs e)
        {
            // The export writes into the chosen folder under a file name built from the selected
            // program, so only a folder is asked for.
            using (FolderBrowserDialog fbd = new FolderBrowserDialog()
            {//Angabe eines Verzeichnisses, in dem die Datei gespeichert werden soll...
                Description = "Ordner für Export auswählen...",
                ShowNewFolderButton = true
            })
            {
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    this.ExportProgramToScript(fbd.SelectedPath);
                }
            }
        }
        #endregion

        #region Import-Export-Routines
        /// <summary>
        /// Builds
        /// "&lt;category&gt;-&lt;name&gt;_&lt;group&gt;-&lt;name&gt;_&lt;program&gt;-&lt;name&gt;.txt",
        /// removes spaces, then cleans the name. Example: category 1 "Front Wash", group 2 "Spots",
        /// program 3 "Intro" gives "1-FrontWash_2-Spots_3-Intro.txt" before cleaning.
        /// </summary>
        public void ExportProgramToScript(String path)
        {
            String Filename = String.Empty;
            Filename += this.ManualSelectedCategory.ToString() + "-" + hcd.ModelAssignementDefinition.Category[this.ManualSelectedCategory].Name;
            Filename += "_" + this.ManualSelectedGroup.ToString() + "-" + hcd.ModelAssignementDefinition.Category[this.ManualSelectedCategory].Group[this.ManualSelectedGroup].Name;
            Filename += "_" + this.ManualSelectedPgmNo.ToString() + "-" + hcd.ModelAssignementDefinition.Category[this.ManualSelectedCategory].Group[this.ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Name;
            Filename += ".txt";
            Filename = Filename.Replace(" ", "");
            Filename = FileUtils.FileHandling.CleanFilename(Filename);
            String FQ_Filename = System.IO.Path.Combine(path, Filename);

            DebugLog.WriteLogEntry("Start manual program export to file: " + FQ_Filename,
                                                      LogLevel.LOG_DEBUG_LOW,
                                                      "ExportProgramToScript",
                                                      SourceFileParser.SourceFileNameParser.GetSourceFileName(),
                                                      SourceFileParser.SourceFileLineNumberParser.GetSourceLineNumber());
            // dr starts as Yes so a new file is written without asking; the overwrite question
            // only appears if the file exists, and only the answer No stops the write.
            DialogResult dr = DialogResult.Yes;
            if (System.IO.File.Exists(FQ_Filename))
            {
                DebugLog.WriteLogEntry("File already existing! Asking user to overwrite...",
                                                          LogLevel.LOG_DEBUG_WARNING,
                                                          "ExportProgramToScript",
                                                          SourceFileParser.SourceFileNameParser.GetSourceFileName(),
                                                          SourceFileParser.SourceFileLineNumberParser.GetSourceLineNumber());
                //Frage ob die datei wirklich überschrieben werden soll...
                dr = MessageBox.Show("Die Datei " + FQ_Filename + " existiert bereits!\nSoll sie überschrieben werden?", "Überschreiben?", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                switch (dr)
                {
                    case DialogResult.Yes:
                        DebugLog.WriteLogEntry("User wants to overwrite file.",
                                                                  LogLevel.LOG_DEBUG_LOW,
                                                                  "ExportProgramToScript",
                                                                  SourceFileParser.SourceFileNameParser.GetSourceFileName(),
                                                                  SourceFileParser.SourceFileLineNumberParser.GetSourceLineNumber());
                        break;
                    case DialogResult.No:
                        DebugLog.WriteLogEntry("User do not want to overwrite the existing file. Export cancelled...",
                                                                  LogLevel.LOG_DEBUG_LOW,
                                                                  "ExportProgramToScript",
                                                                  SourceFileParser.SourceFileNameParser.GetSourceFileName(),
                                                                  SourceFileParser.SourceFileLineNumberParser.GetSourceLineNumber());
                        break;
                }
            }
            if (dr == DialogResult.Yes)
            {
                DebugLog.WriteLogEntry("Exporting porgram to file: " + FQ_Filename,
                                                          LogLevel.LOG_DEBUG_LOW,
                                                          "ExportProgramToScript",
                                                          SourceFileParser.SourceFileNameParser.GetSourceFileName(),
                                                          SourceFileParser.SourceFileLineNumberParser.GetSourceLineNumber());
                // The group's slave definition and the program number are passed to
                // ExportToString, which makes the text for this group's program.
                DMX_Slave.cDMXSlave deviceslaves = hcd.ModelAssignementDefinition.Category[this.ManualSelectedCategory].Group[this.ManualSelectedGroup].GetGroupSlave();
                String programString = hcd.ModelAssignementDefinition.Category[this.ManualSelectedCategory].Group[this.ManualSelectedGroup].ProgramList.PGM[this.ManualSelectedPgmNo].ExportToString(deviceslaves, this.ManualSelectedPgmNo);
                // A write error is logged and shown to the user but not rethrown; the "Export
                // finished!" entry is logged in both cases.
                try
                {
                    System.IO.File.WriteAllText(FQ_Filename, programString);
                }
                catch (Exception ex)
                {
                    DebugLog.WriteLogException(ex, 
                                               "File could not be written: " + FQ_Filename,
                                               LogLevel.LOG_DEBUG_ERROR,
                                               true,
                                               "ExportProgramToScript",
                                               SourceFileParser.SourceFileNameParser.GetSourceFileName(),
                                               SourceFileParser.SourceFileLineNumberParser.GetSourceLineNumber());
                    MessageBox.Show("Datei konnte nicht geschrieben werden:\n" + FQ_Filename + "\n\nGrund:\n" + ex.Message, "Export fehlgeschlagen!", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
                DebugLog.WriteLogEntry("Export finished!",
                                                          LogLevel.LOG_DEBUG_LOW,
                                                          "ExportProgramToScript",
                                                          SourceFileParser.SourceFileNameParser.GetSourceFileName(),
                                                          SourceFileParser.SourceFileLineNumberParser.GetSourceLineNumber());
            }
        }
        /// <summary>
        /// Imports each file into the selected category and group, either over the selected program
        /// or as a new program for each file, then reloads the list and reports the counts.
        /// </summary>
        public void ImportProgramFromScript(String[] FileNames, Boolean OverwriteManualSelectedProgram = false, bool GenerateNewSteps = true, bool RemoveBuildinFlag = true)
        {
            int failcount = 0;
            int sucesscount = 0;
            Boolean bOverwriteProgram = OverwriteManualSelectedProgram;
            // Overwriting only ever applies to a single file; with several files, each one becomes
            // its own new program.
            if (FileNames.Length > 1) bOverwriteProgram = false;

            // fnc is also lowered on Retry, so this loop can handle the same file more than once.
            for (int fnc = 0; fnc < FileNames.Length; fnc++)
            {
                String FQ_Filename = FileNames[fnc];
                DebugLog.WriteLogEntry("Starting manual group-program import from file: " + FQ_Filename,
                                                            LogLevel.LOG_DEBUG_LOW,
                                                            "ImportProgramFromScript",
                                                            SourceFileParser.SourceFileNameParser.GetSourceFileName(),
                                                            SourceFileParser.SourceFileLineNumberParser.GetSourceLineNumber());

                // A missing file is only logged and is not counted in failcount or sucesscount.
                if (!System.IO.File.Exists(FQ_Filename))
                {
                    DebugLog.WriteLogEntry("Error: File does not exist!",
                                                                    LogLevel.LOG_DEBUG_ERROR,
                                                                    "ImportProgramFromScript",
                                                                    SourceFileParser.SourceFileNameParser.GetSourceFileName(),
                                                                    SourceFileParser.SourceFileLineNumberParser.GetSourceLineNumber());
                }
                else
                {
                    // The file is read again on every pass, so a Retry picks up a file that was
                    // corrected in the meantime.
                    String programString = System.IO.File.ReadAllText(FQ_Filename);
                    DMX_Slave.cDMXSlave deviceslaves = hcd.ModelAssignementDefinition.Category[this.ManualSelectedCategory].Group[this.ManualSelectedGroup].GetGroupSlave();
                    int deviceCount = hcd.ModelAssignementDefinition.Category[this.ManualSelectedCategory].Group[this.ManualSelectedGroup].GetDeviceCount();
                    if (!bOverwriteProgram)
                    {
                        // The new program's number is the current count, so it is added after the
                        // last existing program.
                        int ProgmNo = hcd.ModelAssignementDefinition.Category[this.ManualSelectedCategory].Group[this.ManualSelectedGroup].ProgramList.PGM.Count;
                        hcd.ModelAssignementDefinition.Category[this.ManualSelectedCategory].Group[this.ManualSelectedGroup].ProgramList.GenerateNewProgram(deviceslaves, deviceCount, ProgmNo, "<no name>", false, false);
                        // The new number is selected before importing so the call below targets
                        // it; after the loop, the last program created stays selected.
                        this.ManualSelectedPgmNo = ProgmNo;
                    }

                    // A nonzero result from ImportFromString counts as a failed import.
                    if (hcd.ModelAssignementDefinition.Category[this.ManualSelectedCategory].Group[this.ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].ImportFromString(programString, deviceslaves, GenerateNewSteps, RemoveBuildinFlag, false) != 0)
                    {
                        //Import-Fehler
                        if (!bOverwriteProgram)
                        {
                            // Only a program created for this file is deleted on failure; a
                            // program being overwritten is kept in whatever state the import left
                            // it.
                            this.DeleteSelectedProgram(false, true);
                        }

                        DialogResult dr = MessageBox.Show("Programm konnte nicht Importiert werden:\n" + FQ_Filename, "Import Fehler", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2);
                        // Abort counts the failure and skips the remaining files. Ignore counts it
                        // and moves on. Retry counts nothing and runs the same file again.
                        if (dr == DialogResult.Abort)
                        {
                            failcount++;
                            break;
                        }
                        else if (dr == DialogResult.Ignore)
                        {
                            failcount++;
                        }
                        else if (dr == DialogResult.Retry)
                        {
                            fnc--;
                        }
                    }
                    else
                    {//alles ok...
                        sucesscount++;
                    }
                }
            }
            // The list is reloaded with the current program number so that programs added or
            // deleted during the import appear.
            this.LoadProgramList(this.ManualSelectedPgmNo);//Wenn Fehlerhafter Import => Programm wird gelöscht, daher hier Liste neu Anzeigen..
            // A run with no successes is reported as an error even without counted failures; for
            // example, when every chosen file is missing, both counts are 0.
            if ((failcount > 0) || (sucesscount <= 0))
            {
                MessageBox.Show("Programm Import mit Fehlern abgeschlossen:\n\nErfolgreich: " + sucesscount.ToString() + "\nFehlgeschlagen: " + failcount.ToString(), "Import beendet", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                DebugLog.WriteLogEntry("Manual program import finished with errors... Successful: " + sucesscount.ToString() + "   Failed: " + failcount.ToString(),
                                                          LogLevel.LOG_DEBUG_WARNING,
                                                          "ImportProgramFromScript",
                                                          SourceFileParser.SourceFileNameParser.GetSourceFileName(),
                                                          SourceFileParser.SourceFileLineNumberParser.GetSourceLineNumber());
            }
            else
            {
                MessageBox.Show("Programm Import erfolgreich abgeschlossen:\n\nErfolgreich: " + sucesscount.ToString() + "\nFehlgeschlagen: " + failcount.ToString(), "Import beendet", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                DebugLog.WriteLogEntry("Manual program import finished without errors... Successful: " + sucesscount.ToString() + "   Failed: " + failcount.ToString(),
                                                          LogLevel.LOG_DEBUG_LOW,
                                                          "ImportProgramFromScript",
                                                          SourceFileParser.SourceFileNameParser.GetSourceFileName(),
                                                          SourceFileParser.SourceFileLineNumberParser.GetSourceLineNumber());
            }
        }
        #endregion
    }
}
