/*
 * Edits one DMX slave model in place: its brand, model name, picture, pan and tilt angles, an
 * ordered list of functions (one DMX address offset each) and, for functions whose number type is
 * FixedList, a list of named fixed values. Data goes from the slave into two grids through
 * FunctionsToForm and FixedValuesToForm. Edits go back through FormToFunctions and
 * FormToFixedValues, which rebuild the slave's lists from the grid rows. Each function row's Tag
 * holds its cFunction, and each image cell's Tag holds the BitmapSaveData its thumbnail is drawn
 * from. Four validation flags together gate the OK and Cancel buttons. FormClosing trims unused
 * fixed-value lists and zeroes AdressCount unless OK closed the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BitmapBuilder;

using JalnoVia;
using TelteTro;
using License;
using UserPermissions;

namespace EnigmaHardwareConfig
    {
    public partial class NewSlaveModel : Form
        {
        /// <summary>
        /// The model under edit, taken from the constructor argument. TextChanged, ValueChanged and
        /// CheckedChanged handlers write into it while the dialog is open, not only when OK is
        /// pressed.
        /// </summary>
        DMX_Slave.cDMXSlave slave;

        /// <summary>
        /// One BitmapCreator dialog is reused for every image edit in both grids. ShowBitmapCreator
        /// reads its BitmapSaveData after the dialog returns OK.
        /// </summary>
        BitmapCreator BitmapCreatorForm = new BitmapCreator();

        /// <summary>
        /// Each of these four flags is true while the last validation in its area failed.
        /// SetOKCancelButtonEnable enables OK and Cancel only when all four are false.
        /// </summary>
        bool FunctionValidateError;
        bool FixedValuesValidateError;
        bool ModelValidateError;
        bool BrandValidateError;
        /// <summary>
        /// Set only while FixedValuesToForm clears the fixed-value grid. Any FormToFixedValues call
        /// raised during that clear then returns at once, instead of writing an empty list into the
        /// selected function.
        /// </summary>
        bool disableFormToFixedValues;
        /// <summary>
        /// Pixel size passed to GetBitmap for every thumbnail in both image columns.
        /// </summary>
        const int IMAGE_SIZE = 20;

        /// <summary>
        /// Set to true only by btnOK_Click. Closing by Cancel or by the window frame leaves it
        /// false, and FormClosing then zeroes AdressCount.
        /// </summary>
        bool ClosingWithOKButton;

        /// <summary>
        /// Keeps the model passed by ref and zeroes its AssignementID and StartAdress before
        /// anything is shown. The grids themselves are filled later, in the Load handler.
        /// </summary>
        public NewSlaveModel(
            ref DMX_Slave.cDMXSlave data
            )
            {
            // Must come first, because the theme call and the lines below use controls that are
            // created here.
            InitializeComponent();

            // set theme colors
            JalnoVia.Themes.SetControlColor(this, true);

            slave = data;
            slave.AssignementID = 0;
            slave.StartAdress = 0;
            // The built-in check box is shown only in admin mode. Its value is still loaded and
            // written back either way, so a hidden box keeps the model's current flag.
            cbIsBuildinModel.Visible = LicenseInfo.AdminMode;

            // Runs before Load, so the grids already show the migrated function types.
            AutoUpdateSlave();
            }


        /// <summary>
        /// Migrates models whose last change is older than a fixed cutoff timestamp: every function
        /// of type eCircleStepsRight becomes Pan8Bit. A null slave, a null function list, or a
        /// newer model is left untouched. The modification timestamp itself is not updated here.
        /// </summary>
        void AutoUpdateSlave()
            {
            if (slave != null)
                {
                if (slave.TimestampModelLastChange < new DateTime(2019, 11, 12))
                    {
                    if (slave.FunctionList != null)
                        {
                        for (int i = 0; i < slave.FunctionList.Count; i++)
                            {
                            if (slave.FunctionList[i].Type == DMX_Slave.cDMXSlave.enumDMXSlaveFunction.eCircleStepsRight)
                                {
                                slave.FunctionList[i].Type = DMX_Slave.cDMXSlave.enumDMXSlaveFunction.Pan8Bit;
                                }
                            }
                        }
                    }
                }
            }





        /// <summary>
        /// Copies the slave's header fields into the controls, then builds one function row per
        /// list entry. Row i shows number i + 1 and offset "+i", so the third function shows 3 and
        /// +2. Combo cells get their display names by indexing the name arrays with the enum's
        /// integer value, so each enum and its name array must stay in the same order. A row's Tag
        /// is the slave's own cFunction object, not a copy, so FormToFunctions writes edits
        /// straight back into it.
        /// </summary>
        void FunctionsToForm()
            {
            ModelPicturBox.Image = slave.ModelImage;

            tbBrand.Text = slave.Brand;
            tbModel.Text = slave.Model;
            lblGUID.Text = "GUID: " + slave.GUIDString;
            cbIsBuildinModel.Checked = slave.isBuildinModel;

            // Builds a multi-line label: "Created:", then the creation date and time on separate
            // lines, a blank line, then "Modified:" with its date and time.
            lblTimestamp.Text = "Created:";
            lblTimestamp.Text += "\n" + slave.TimestampModelCreated.ToString("dd.MM.yyyy");
            lblTimestamp.Text += "\n" + slave.TimestampModelCreated.ToString("HH:mm:ss");
            lblTimestamp.Text += "\n";
            lblTimestamp.Text += "\nModified:";
            lblTimestamp.Text += "\n" + slave.TimestampModelLastChange.ToString("dd.MM.yyyy");
            lblTimestamp.Text += "\n" + slave.TimestampModelLastChange.ToString("HH:mm:ss");

            // Each angle spinner is visible only if the model has that movement. Its
            // VisibleChanged handler copies the visibility to the matching label.
            nudPanAngle.Visible = slave.HasPanMovement;
            nudTiltAngle.Visible = slave.HasTiltMovement;

            // The spinners accept 1 to 9999. A stored angle outside that range makes NumericUpDown
            // throw when it is assigned here. Assigning also fires ValueChanged, which writes the
            // same value back to the slave.
            nudPanAngle.Value = slave.PanAngle;
            nudTiltAngle.Value = slave.TiltAngle;

            dgvFunctions.Rows.Clear();

            // The grid is switched to EditProgrammatically while rows are added, so that adding
            // rows does not open a cell editor. The saved mode is restored after AddRange.
            DataGridViewEditMode editMode;
            editMode = this.dgvFunctions.EditMode;
            this.dgvFunctions.EditMode = DataGridViewEditMode.EditProgrammatically;

            // Rows are built detached and then added in a single AddRange call, so the grid
            // handles one insertion rather than one per function.
            DataGridViewRow[] _ROW = new DataGridViewRow[slave.FunctionList.Count];

            for (int i = 0; i < slave.FunctionList.Count; i++)
                {
                _ROW[i] = new DataGridViewRow();
                _ROW[i].CreateCells(dgvFunctions);

                _ROW[i].Tag = slave.FunctionList[i];


                _ROW[i].Cells[dgvFunctions.Columns["colFunctionNo"].Index].Value = i + 1;

                _ROW[i].Cells[dgvFunctions.Columns["colFunctionOffset"].Index].Value = "+" + i;
                _ROW[i].Cells[dgvFunctions.Columns["colFunctionName"].Index].Value = ((DMX_Slave.cDMXSlave.cFunction)_ROW[i].Tag).Name;
                _ROW[i].Cells[dgvFunctions.Columns["colFunctionType"].Index].Value = DMX_Slave.cDMXSlave.DMXSlaveFunctionNames[(int)((DMX_Slave.cDMXSlave.cFunction)_ROW[i].Tag).Type];
                _ROW[i].Cells[dgvFunctions.Columns["colFunctionZeroValue"].Index].Value = ((DMX_Slave.cDMXSlave.cFunction)_ROW[i].Tag).ZeroValue;
                _ROW[i].Cells[dgvFunctions.Columns["colFunctionNumberType"].Index].Value = DMX_Slave.cDMXSlave.DMXSlaveFunctionNumerTypeNames[(int)((DMX_Slave.cDMXSlave.cFunction)_ROW[i].Tag).NumberType];
                _ROW[i].Cells[dgvFunctions.Columns["colFunctionXFadeType"].Index].Value = DMX_Slave.cDMXSlave.DMXSlaveFunctionXFadeTypeNames[(int)((DMX_Slave.cDMXSlave.cFunction)_ROW[i].Tag).XFadeType];

                // In an image cell, the Tag keeps the BitmapSaveData that describes the picture,
                // and the Value holds the 20-pixel circle bitmap rendered from it. FormToFunctions
                // and FormToFixedValues read only the Tag.
                BitmapSaveData bitmapSaveData = ((DMX_Slave.cDMXSlave.cFunction)_ROW[i].Tag).BitmapSaveData;
                if (bitmapSaveData != null)
                    {
                    _ROW[i].Cells[dgvFunctions.Columns["colFunctionImage"].Index].Tag = bitmapSaveData;
                    _ROW[i].Cells[dgvFunctions.Columns["colFunctionImage"].Index].Value = bitmapSaveData.GetBitmap(IMAGE_SIZE,BitmapGenerator.EShape.Circle);
                    }
                else
                    {
                    _ROW[i].Cells[dgvFunctions.Columns["colFunctionImage"].Index].Tag = null;
                    _ROW[i].Cells[dgvFunctions.Columns["colFunctionImage"].Index].Value = null;
                    }


                }

            dgvFunctions.Rows.AddRange(_ROW);

            this.dgvFunctions.EditMode = editMode;

            dgvFunctions.Enabled = true;

            }

        /// <summary>
        /// Shows the fixed values of the function in the given grid row. Nothing happens if the
        /// index is past the last row or the row has no Tag, and the lower grid keeps its old
        /// content. For a FixedList function the grid is rebuilt and enabled. For any other number
        /// type it is cleared and disabled, which also disables its five buttons.
        /// </summary>
        void FixedValuesToForm(int FunctionIndex)
            {
            if (dgvFunctions != null)
                if (dgvFunctions.Rows != null)
                    if (dgvFunctions.Rows.Count > FunctionIndex)
                        if (dgvFunctions.Rows[FunctionIndex].Tag != null)
                            {


                            if (((DMX_Slave.cDMXSlave.cFunction)dgvFunctions.Rows[FunctionIndex].Tag).NumberType == DMX_Slave.cDMXSlave.enumDMXSlaveFunctionNumerType.FixedList)
                                {
                                // The flag is raised only around Rows.Clear, because that is where
                                // grid events could reach FormToFixedValues while the function's
                                // stored list still matters.
                                disableFormToFixedValues = true;
                                dgvFixedValues.Rows.Clear();
                                disableFormToFixedValues = false;

                                DataGridViewEditMode editMode;
                                editMode = this.dgvFixedValues.EditMode;
                                this.dgvFixedValues.EditMode = DataGridViewEditMode.EditProgrammatically;

                                // For a FixedList function, FixedValueList must not be null here,
                                // because its Count is read without a check.
                                int rows = ((DMX_Slave.cDMXSlave.cFunction)dgvFunctions.Rows[FunctionIndex].Tag).FixedValueList.Count;
                                DataGridViewRow[] _ROW = new DataGridViewRow[rows];

                                for (int i = 0; i < rows; i++)
                                    {
                                    _ROW[i] = new DataGridViewRow();
                                    _ROW[i].CreateCells(dgvFixedValues);

                                    _ROW[i].Cells[dgvFixedValues.Columns["colFixedValuesName"].Index].Value = ((DMX_Slave.cDMXSlave.cFunction)dgvFunctions.Rows[FunctionIndex].Tag).FixedValueList[i].Text;

                                    // The Fixed column stores the strings "0" and "1", which are
                                    // the check box column's FalseValue and TrueValue. Variable
                                    // entries get "0" and normal Min/Max colours. Fixed entries
                                    // get "1", and their Min and Max cells are drawn in DodgerBlue
                                    // by enableCell. Those cells stay editable; only the colour
                                    // changes.
                                    if (((DMX_Slave.cDMXSlave.cFunction)dgvFunctions.Rows[FunctionIndex].Tag).FixedValueList[i].isVariable)
                                        {
                                        _ROW[i].Cells[dgvFixedValues.Columns["colFixedValuesFixed"].Index].Value = "0";
                                        enableCell(_ROW[i].Cells[dgvFixedValues.Columns["colFixedValuesMin"].Index], dgvFixedValues.DefaultCellStyle, true);
                                        enableCell(_ROW[i].Cells[dgvFixedValues.Columns["colFixedValuesMax"].Index], dgvFixedValues.DefaultCellStyle, true);
                                        }
                                    else
                                        {
                                        _ROW[i].Cells[dgvFixedValues.Columns["colFixedValuesFixed"].Index].Value = "1";
                                        enableCell(_ROW[i].Cells[dgvFixedValues.Columns["colFixedValuesMin"].Index], dgvFixedValues.DefaultCellStyle, false);
                                        enableCell(_ROW[i].Cells[dgvFixedValues.Columns["colFixedValuesMax"].Index], dgvFixedValues.DefaultCellStyle, false);
                                        }

                                    _ROW[i].Cells[dgvFixedValues.Columns["colFixedValuesValue"].Index].Value = ((DMX_Slave.cDMXSlave.cFunction)dgvFunctions.Rows[FunctionIndex].Tag).FixedValueList[i].Value;
                                    _ROW[i].Cells[dgvFixedValues.Columns["colFixedValuesMin"].Index].Value = ((DMX_Slave.cDMXSlave.cFunction)dgvFunctions.Rows[FunctionIndex].Tag).FixedValueList[i].Min;
                                    _ROW[i].Cells[dgvFixedValues.Columns["colFixedValuesMax"].Index].Value = ((DMX_Slave.cDMXSlave.cFunction)dgvFunctions.Rows[FunctionIndex].Tag).FixedValueList[i].Max;

                                    BitmapSaveData bitmapSaveData = ((DMX_Slave.cDMXSlave.cFunction)dgvFunctions.Rows[FunctionIndex].Tag).FixedValueList[i].BitmapSaveData;

                                    if (bitmapSaveData != null)
                                        {
                                        _ROW[i].Cells[dgvFixedValues.Columns["colFixedValuesImage"].Index].Tag = bitmapSaveData;
                                        _ROW[i].Cells[dgvFixedValues.Columns["colFixedValuesImage"].Index].Value = bitmapSaveData.GetBitmap(IMAGE_SIZE, BitmapGenerator.EShape.Circle);
                                        }
                                    else
                                        {
                                        _ROW[i].Cells[dgvFixedValues.Columns["colFixedValuesImage"].Index].Tag = null;
                                        _ROW[i].Cells[dgvFixedValues.Columns["colFixedValuesImage"].Index].Value = null;
                                        }

                                    }

                                dgvFixedValues.Rows.AddRange(_ROW);

                                this.dgvFixedValues.EditMode = editMode;

                                // Enabling the grid also fires EnabledChanged, and
                                // SetFixedValuesButtonsEnable is called directly as well, so the
                                // buttons follow in both cases.
                                dgvFixedValues.Enabled = true;
                                SetFixedValuesButtonsEnable();
                                }
                            else
                                {
                                dgvFixedValues.Rows.Clear();
                                dgvFixedValues.Enabled = false;
                                SetFixedValuesButtonsEnable();
                                }
                            }
            }

        /// <summary>
        /// Searches DMXSlaveFunctionNames linearly for an exact, case-sensitive match of the combo
        /// text and returns its position, which callers cast to the function enum. With no match it
        /// shows an error box and returns 0, so the caller ends up with enum value 0. Names hidden
        /// from the drop-down in Load are still found here, because the full array is searched.
        /// </summary>
        int SearchFunctionIndex(string name)
            {

            for (int i = 0; i < DMX_Slave.cDMXSlave.DMXSlaveFunctionNames.Count(); i++)
                {
                if (DMX_Slave.cDMXSlave.DMXSlaveFunctionNames[i] == name)
                    {
                    return i;
                    }
                }

            MessageBox.Show("Ungültiger Funktionstyp!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            return 0;
            }

        /// <summary>
        /// Same lookup as SearchFunctionIndex, but over the number-type names. It also shows an
        /// error box and returns 0 when no name matches.
        /// </summary>
        int SearchFunctionNumberTypeIndex(string name)
            {
            for (int i = 0; i < DMX_Slave.cDMXSlave.DMXSlaveFunctionNumerTypeNames.Count(); i++)
                {
                if (DMX_Slave.cDMXSlave.DMXSlaveFunctionNumerTypeNames[i] == name)
                    {
                    return i;
                    }
                }

            MessageBox.Show("Ungültige Darstellung!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            return 0;
            }

        /// <summary>
        /// Same lookup again, over the X-fade type names, with the same error box and a result of 0
        /// when no name matches.
        /// </summary>
        int SearchFunctionXFadeTypeIndex(string name)
            {
            for (int i = 0; i < DMX_Slave.cDMXSlave.DMXSlaveFunctionXFadeTypeNames.Count(); i++)
                {
                if (DMX_Slave.cDMXSlave.DMXSlaveFunctionXFadeTypeNames[i] == name)
                    {
                    return i;
                    }
                }

            MessageBox.Show("Ungültiger X-Fade Typ!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            return 0;
            }

        /// <summary>
        /// A null or empty cell is first written back as 0, so the grid then shows 0, and the value
        /// is converted with Convert.ToInt32. Text that is not a number throws to the caller.
        /// </summary>
        int ReadIntFromCell(DataGridViewCell cell)
            {
            if (cell.Value == null || cell.Value.ToString() == "")
                cell.Value = 0;

            return Convert.ToInt32(cell.Value);
            }

        /// <summary>
        /// Like ReadIntFromCell, but every conversion failure returns 0 instead of throwing. That
        /// includes values outside 0 to 255: a cell holding 300 is read as 0, while the cell itself
        /// keeps showing 300.
        /// </summary>
        byte ReadByteFromCell(DataGridViewCell cell)
            {
            if (cell.Value == null || cell.Value.ToString() == "")
                cell.Value = 0;

            try
                {
                return Convert.ToByte(cell.Value);
                }
            catch
                {
                return 0;
                }
            }

        /// <summary>
        /// Replaces the FixedValueList of the function whose row holds the first selected cell with
        /// one entry per fixed-value row, in grid order. Because the list is cleared and refilled,
        /// it always matches the grid exactly, and deleted or moved rows take effect at once. It
        /// returns without change while the disable flag is set, when no function cell is selected,
        /// or when the selected row has no Tag.
        /// </summary>
        void FormToFixedValues()
            {
            if (disableFormToFixedValues)
                return;

            if (dgvFunctions != null)
                if (dgvFunctions.Rows.Count > 0)
                    if (dgvFunctions.SelectedCells.Count > 0)
                        if (dgvFunctions.SelectedCells[0].OwningRow.Tag != null)
                            {

                            int dgvFunctionsActiveRowIndex = dgvFunctions.SelectedCells[0].OwningRow.Index;
                            DMX_Slave.cDMXSlave.cFunction f = (DMX_Slave.cDMXSlave.cFunction)dgvFunctions.Rows[dgvFunctionsActiveRowIndex].Tag;

                            f.FixedValueList.Clear();

                            for (int i = 0; i < dgvFixedValues.Rows.Count; i++)
                                {
                                DMX_Slave.cDMXSlave.cFixedValues v = new DMX_Slave.cDMXSlave.cFixedValues();
                                // Expects the Name and Fixed cells to hold values, because they
                                // are read with ToString directly. ADD, Duplicate and
                                // FixedValuesToForm always fill both.
                                v.Text = dgvFixedValues.Rows[i].Cells["colFixedValuesName"].Value.ToString().Trim();

                                // Compares against the string "1", the check box column's
                                // TrueValue. Any other value counts as variable.
                                if (dgvFixedValues.Rows[i].Cells["colFixedValuesFixed"].Value.ToString() == "1")
                                    {
                                    v.isVariable = false;
                                    }
                                else
                                    {
                                    v.isVariable = true;
                                    }

                                // Value, Min and Max pass through ReadByteFromCell, so an empty or
                                // out-of-range cell is stored as 0.
                                v.Value = ReadByteFromCell(dgvFixedValues.Rows[i].Cells["colFixedValuesValue"]);
                                v.Min = ReadByteFromCell(dgvFixedValues.Rows[i].Cells["colFixedValuesMin"]);
                                v.Max = ReadByteFromCell(dgvFixedValues.Rows[i].Cells["colFixedValuesMax"]);

                                // Only a Tag of exact type BitmapSaveData is copied. An empty
                                // image cell leaves v.BitmapSaveData as the new cFixedValues
                                // object starts it.
                                if (dgvFixedValues.Rows[i].Cells["colFixedValuesImage"].Tag != null)
                                    {
                                    if (dgvFixedValues.Rows[i].Cells["colFixedValuesImage"].Tag.GetType() == typeof(BitmapSaveData))
                                        {
                                        v.BitmapSaveData = (BitmapSaveData)dgvFixedValues.Rows[i].Cells["colFixedValuesImage"].Tag;
                                        }
                                    }

                                f.FixedValueList.Add(v);
                                }


                            }
            }

        /// <summary>
        /// Writes the brand, model and built-in flag, then rebuilds slave.FunctionList from the row
        /// Tags in grid order and re-reads each row's cells into its cFunction. It also renumbers
        /// the rows, so deleting the second of three functions leaves numbers 1 and 2 with offsets
        /// +0 and +1. AdressCount ends equal to the row count, one address per function. Every
        /// edit, move, add and delete of a function calls this to keep the slave in step.
        /// </summary>
        void FormToFunctions()
            {

            slave.Brand = tbBrand.Text.Trim();
            slave.Model = tbModel.Text.Trim();
            slave.isBuildinModel = cbIsBuildinModel.Checked;

            // Offset rises by exactly one per row, so it always equals i, and each function takes
            // one DMX address.
            int Offset = 0;

            slave.FunctionList.Clear();
            slave.AdressCount = 0;

            for (int i = 0; i < dgvFunctions.Rows.Count; i++)
                {

                DMX_Slave.cDMXSlave.cFunction f = (DMX_Slave.cDMXSlave.cFunction)dgvFunctions.Rows[i].Tag;

                dgvFunctions.Rows[i].Cells["colFunctionNo"].Value = i + 1;
                dgvFunctions.Rows[i].Cells["colFunctionOffset"].Value = "+" + Offset;
                // The type is recovered from the combo's display text. Text missing from the names
                // array leads to an error box and type 0.
                f.Type = (DMX_Slave.cDMXSlave.enumDMXSlaveFunction)SearchFunctionIndex(dgvFunctions.Rows[i].Cells["colFunctionType"].Value.ToString());
                Offset = Offset + 1;
                f.Name = dgvFunctions.Rows[i].Cells["colFunctionName"].Value.ToString().Trim();
                f.ZeroValue = ReadIntFromCell(dgvFunctions.Rows[i].Cells["colFunctionZeroValue"]);
                f.NumberType = (DMX_Slave.cDMXSlave.enumDMXSlaveFunctionNumerType)SearchFunctionNumberTypeIndex(dgvFunctions.Rows[i].Cells["colFunctionNumberType"].Value.ToString());
                f.XFadeType = (DMX_Slave.cDMXSlave.enumDMXSlaveFunctionXFadeType)SearchFunctionXFadeTypeIndex(dgvFunctions.Rows[i].Cells["colFunctionXFadeType"].Value.ToString());

                // A null Tag clears the function's image. A non-null Tag of another type leaves
                // the function's existing BitmapSaveData unchanged.
                if (dgvFunctions.Rows[i].Cells["colFunctionImage"].Tag != null)
                    {
                    if (dgvFunctions.Rows[i].Cells["colFunctionImage"].Tag.GetType() == typeof(BitmapSaveData))
                        {
                        f.BitmapSaveData = (BitmapSaveData)dgvFunctions.Rows[i].Cells["colFunctionImage"].Tag;
                        }
                    }
                else
                    {
                    f.BitmapSaveData = null;
                    }

                slave.FunctionList.Add(f);

                slave.AdressCount = slave.AdressCount + 1;
                }

            // Visibility is refreshed after the list is rebuilt, because HasPanMovement and
            // HasTiltMovement are read from the slave after a function type may have changed.
            nudPanAngle.Visible = slave.HasPanMovement;
            nudTiltAngle.Visible = slave.HasTiltMovement;

            // The angles are read back even from hidden spinners, so a model without a movement
            // still keeps a value for it.
            slave.PanAngle = (int)nudPanAngle.Value;
            slave.TiltAngle = (int)nudTiltAngle.Value;
            }

        /// <summary>
        /// Sets value types, display formats and drop-down items for every grid column before
        /// FunctionsToForm fills the rows. Combo cell values are then among their column's items
        /// once rows appear. It finally selects row 0, so the first function's fixed values are
        /// shown.
        /// </summary>
        private void NewSlaveModel_Load(object sender, EventArgs e)
            {
            // Mono makes the form's BindingContext on first use, and the grid then ends its edit:
            // the first combo cell would commit its emptied editing control. Made here, before any edit.
            BindingContext = new BindingContext();

            dgvFunctions.Columns["colFunctionNo"].DefaultCellStyle.Format = "d";
            dgvFunctions.Columns["colFunctionNo"].ValueType = typeof(System.Int32);

            dgvFunctions.Columns["colFunctionOffset"].DefaultCellStyle.Format = "+d";
            dgvFunctions.Columns["colFunctionOffset"].ValueType = typeof(System.Int32);

            dgvFunctions.Columns["colFunctionName"].ValueType = typeof(string);
            dgvFunctions.Columns["colFunctionType"].ValueType = typeof(string);

            // Empty names and names starting with '~' are left out of the drop-down. The names
            // array itself is not changed, so positions still line up with the enum for lookups.
            foreach (string CMD in DMX_Slave.cDMXSlave.DMXSlaveFunctionNames)
                {
                if (!string.IsNullOrEmpty(CMD) && CMD[0] != '~')
                    {
                    ((DataGridViewComboBoxColumn)dgvFunctions.Columns["colFunctionType"]).Items.Add(CMD);
                    }


                }

            dgvFunctions.Columns["colFunctionZeroValue"].DefaultCellStyle.Format = "d";
            dgvFunctions.Columns["colFunctionZeroValue"].ValueType = typeof(System.Int32);


            // The number-type and X-fade names are added whole and in array order, so an item's
            // position equals its enum value.
            dgvFunctions.Columns["colFunctionNumberType"].ValueType = typeof(string);
            ((DataGridViewComboBoxColumn)dgvFunctions.Columns["colFunctionNumberType"]).Items.AddRange(
                DMX_Slave.cDMXSlave.DMXSlaveFunctionNumerTypeNames
                );

            dgvFunctions.Columns["colFunctionXFadeType"].ValueType = typeof(string);
            ((DataGridViewComboBoxColumn)dgvFunctions.Columns["colFunctionXFadeType"]).Items.AddRange(
                DMX_Slave.cDMXSlave.DMXSlaveFunctionXFadeTypeNames
                );



            // Setting NullValue to null makes an image cell with no value draw nothing, rather
            // than the image column's default placeholder picture.
            dgvFunctions.Columns["colFunctionImage"].DefaultCellStyle.NullValue = null;
            dgvFunctions.Columns["colFunctionImage"].ValueType = typeof(Bitmap);

            dgvFixedValues.Columns["colFixedValuesName"].ValueType = typeof(string);
            dgvFixedValues.Columns["colFixedValuesFixed"].ValueType = typeof(bool);

            dgvFixedValues.Columns["colFixedValuesValue"].DefaultCellStyle.Format = "d";
            dgvFixedValues.Columns["colFixedValuesValue"].ValueType = typeof(System.Int32);

            dgvFixedValues.Columns["colFixedValuesMin"].DefaultCellStyle.Format = "d";
            dgvFixedValues.Columns["colFixedValuesMin"].ValueType = typeof(System.Int32);

            dgvFixedValues.Columns["colFixedValuesMax"].DefaultCellStyle.Format = "d";
            dgvFixedValues.Columns["colFixedValuesMax"].ValueType = typeof(System.Int32);

            dgvFixedValues.Columns["colFixedValuesImage"].DefaultCellStyle.NullValue = null;
            dgvFixedValues.Columns["colFixedValuesImage"].ValueType = typeof(Bitmap);

            // Loads the slave into the controls only after all columns are configured.
            FunctionsToForm();
            if (dgvFunctions.Rows.Count > 0)
                dgvFunctions.Rows[0].Selected = true;
            }

        /// <summary>
        /// Scrolls a grid only when needed to show the given row. Without centering, a row above
        /// the view becomes the first displayed row, and a row below it becomes the last. With 10
        /// rows displayed and row 25 as the target, the first displayed row becomes 25 - 10 + 1 =
        /// 16. With centering, the first displayed row becomes rowToShow - count / 2, so row 25
        /// gives 20. If that result is negative, nothing scrolls, so rows near the top are never
        /// centered.
        /// </summary>
        static void EnsureVisibleRow(DataGridView view, int rowToShow, bool centerRow = false)
            {
            var count = view.DisplayedRowCount(false);

            int RowOffset = rowToShow;

            if (centerRow)
                RowOffset = RowOffset - count / 2;

            if (RowOffset >= 0 && RowOffset < view.RowCount)
                {
                int FirstRow = view.FirstDisplayedScrollingRowIndex;

                if (centerRow)
                    {
                    if (RowOffset != FirstRow)
                        {
                        view.FirstDisplayedScrollingRowIndex = RowOffset;
                        }
                    }
                else
                if (RowOffset < FirstRow)
                    {
                    view.FirstDisplayedScrollingRowIndex = RowOffset;
                    }
                else
                if (RowOffset >= FirstRow + count)
                    {
                    view.FirstDisplayedScrollingRowIndex = rowToShow - count + 1;
                    }
                }
            }

        /// <summary>
        /// Each time a function row is entered, it is scrolled into view and its fixed values are
        /// loaded into the lower grid.
        /// </summary>
        private void dgvFunctions_RowEnter(object sender, DataGridViewCellEventArgs e)
            {
            EnsureVisibleRow(dgvFunctions, e.RowIndex);
            FixedValuesToForm(e.RowIndex);
            }

        /// <summary>
        /// Commits all function rows to the slave, then reloads the fixed values for the edited
        /// row. A number type changed to or from FixedList must enable, fill or clear the lower
        /// grid.
        /// </summary>
        private void dgvFunctions_CellEndEdit(object sender, DataGridViewCellEventArgs e)
            {
            FormToFunctions();
            FixedValuesToForm(e.RowIndex);
            }

        /// <summary>
        /// Every finished cell edit in the lower grid rewrites the selected function's whole
        /// fixed-value list.
        /// </summary>
        private void dgvFixedValues_CellEndEdit(object sender, DataGridViewCellEventArgs e)
            {
            FormToFixedValues();
            }

        /// <summary>
        /// Changes only the cell's colours, never ReadOnly. Enabled cells take the grid's default
        /// fore colour, and disabled ones turn DodgerBlue. A null cell or a null style leaves the
        /// cell unchanged.
        /// </summary>
        void enableCell(DataGridViewCell dc, DataGridViewCellStyle defaultStyle, bool enabled)
            {
            if (dc == null)
                return;

            if (defaultStyle == null)
                return;

            if (enabled)
                {
                dc.Style.BackColor = defaultStyle.BackColor;
                dc.Style.ForeColor = defaultStyle.ForeColor;
                }
            else
                {
                dc.Style.BackColor = defaultStyle.BackColor;
                dc.Style.ForeColor = Color.FromKnownColor(KnownColor.DodgerBlue);
                }

            }

        /// <summary>
        /// Recolours Min and Max whenever a Fixed check box value changes. The row-index test skips
        /// the header row. Because CurrentCellDirtyStateChanged commits each click at once, this
        /// runs as soon as the box is toggled.
        /// </summary>
        private void dgvFixedValues_CellValueChanged(object sender, DataGridViewCellEventArgs e)
            {

            if (e.ColumnIndex == dgvFixedValues.Columns["colFixedValuesFixed"].Index)
                if (e.RowIndex >= 0)
                    {
                    if (dgvFixedValues.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString() == "1")
                        {
                        enableCell(dgvFixedValues.Rows[e.RowIndex].Cells["colFixedValuesMin"], dgvFixedValues.DefaultCellStyle, false);
                        enableCell(dgvFixedValues.Rows[e.RowIndex].Cells["colFixedValuesMax"], dgvFixedValues.DefaultCellStyle, false);
                        }
                    else
                        {
                        enableCell(dgvFixedValues.Rows[e.RowIndex].Cells["colFixedValuesMin"], dgvFixedValues.DefaultCellStyle, true);
                        enableCell(dgvFixedValues.Rows[e.RowIndex].Cells["colFixedValuesMax"], dgvFixedValues.DefaultCellStyle, true);
                        }
                    }
            }

        /// <summary>
        /// Returns true on error, so the result can be used as e.Cancel. A name must not be empty
        /// or the placeholder text. A value must convert to a byte. Min may not exceed the row's
        /// current Max, and Max may not go below its Min; equal values pass. Min 200 against Max
        /// 100 fails with a message. Any conversion exception, such as "256" or an empty value,
        /// shows the 0 to 255 message instead. A row index past the grid returns false.
        /// </summary>
        bool ValidateFixedValue(int row, int column, object formattedValue)
            {
            bool retVal = false;

            if (row < dgvFixedValues.Rows.Count)
                {
                try
                    {
                    if (dgvFunctions.SelectedCells != null)
                        if (dgvFunctions.SelectedCells.Count > 0)
                            if (dgvFunctions.SelectedCells[0] != null)
                                {
                                SearchFunctionIndex(dgvFunctions.Rows[dgvFunctions.SelectedCells[0].RowIndex].Cells["colFunctionType"].Value.ToString());
                                }

                    if (column == dgvFixedValues.Columns["colFixedValuesName"].Index)
                        {
                        if (formattedValue.ToString().Length < 1 || formattedValue.ToString() == "Bezeichnung eingeben...")
                            {
                            MessageBox.Show("Es muss eine Bezeichnung eingegeben werden!", "Eingabefehler...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            retVal = true;
                            }
                        }
                    else
                    if (column == dgvFixedValues.Columns["colFixedValuesValue"].Index)
                        {
                        Convert.ToByte(formattedValue);
                        }
                    else
                    if (column == dgvFixedValues.Columns["colFixedValuesMin"].Index)
                        {
                        if (Convert.ToByte(formattedValue) > Convert.ToByte(dgvFixedValues.Rows[row].Cells["colFixedValuesMax"].Value))
                            {
                            MessageBox.Show("Min muss kleiner als Max sein!", "Eingabefehler...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            retVal = true;
                            }
                        }
                    else
                    if (column == dgvFixedValues.Columns["colFixedValuesMax"].Index)
                        {
                        if (Convert.ToByte(formattedValue) < Convert.ToByte(dgvFixedValues.Rows[row].Cells["colFixedValuesMin"].Value))
                            {
                            MessageBox.Show("Min muss kleiner als Max sein!", "Eingabefehler...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            retVal = true;
                            }
                        }

                    }
                catch
                    {
                    MessageBox.Show("Es können nur Werte von 0 bis 255 eingegeben werden!", "Eingabefehler...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    retVal = true;
                    }
                }

            return retVal;
            }

        /// <summary>
        /// Canceling keeps the editor open on the bad value. The flag and the button state are
        /// updated first, so OK and Cancel stay disabled until the value is fixed.
        /// </summary>
        private void dgvFixedValues_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
            {

            FixedValuesValidateError = ValidateFixedValue(e.RowIndex, e.ColumnIndex, e.FormattedValue);

            SetOKCancelButtonEnable();
            e.Cancel = FixedValuesValidateError;
            }

        /// <summary>
        /// Commits each change the moment a cell turns dirty. A check box toggle then raises
        /// CellValueChanged immediately instead of waiting for the cell to be left. The current
        /// cell is revalidated afterwards, so the error flag and the buttons reflect the committed
        /// value.
        /// </summary>
        private void dgvFixedValues_CurrentCellDirtyStateChanged(object sender, EventArgs e)
            {
            DataGridView dgv = (DataGridView)sender;

            if (dgv.IsCurrentCellDirty)
                {

                dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);

                FixedValuesValidateError = ValidateFixedValue(dgv.CurrentCell.RowIndex, dgv.CurrentCell.ColumnIndex, dgv.CurrentCell.FormattedValue);

                SetOKCancelButtonEnable();
                }
            }

        /// <summary>
        /// Removes the row of the first selected cell. FormToFunctions then drops that function
        /// from the slave and renumbers the remaining rows and offsets.
        /// </summary>
        private void btnFunctionDELETE_Click(object sender, EventArgs e)
            {
            if (dgvFunctions.SelectedCells.Count > 0)
                {
                dgvFunctions.Rows.RemoveAt(dgvFunctions.SelectedCells[0].OwningRow.Index);
                FormToFunctions();
                }
            }

        /// <summary>
        /// Appends a function at the end: placeholder name, Dummy type, zero value 0 and Raw number
        /// type; XFadeType keeps the new object's default. Editing starts on the name cell, and
        /// because the validator rejects the placeholder, the user must enter a real name before
        /// leaving it. FormToFunctions then adds the new function to the slave.
        /// </summary>
        private void btnFunctionADD_Click(object sender, EventArgs e)
            {
            int Row = dgvFunctions.Rows.Add();
            var f = new DMX_Slave.cDMXSlave.cFunction();
            f.Name = "Bezeichnung eingeben...";
            f.Type = DMX_Slave.cDMXSlave.enumDMXSlaveFunction.Dummy;
            f.ZeroValue = 0;
            f.NumberType = DMX_Slave.cDMXSlave.enumDMXSlaveFunctionNumerType.Raw;
            
            dgvFunctions.Rows[Row].Tag = f;

            dgvFunctions.Rows[Row].Cells["colFunctionName"].Value = f.Name;
            dgvFunctions.Rows[Row].Cells["colFunctionType"].Value = DMX_Slave.cDMXSlave.DMXSlaveFunctionNames[(int)f.Type];
            dgvFunctions.Rows[Row].Cells["colFunctionZeroValue"].Value = f.ZeroValue;
            dgvFunctions.Rows[Row].Cells["colFunctionNumberType"].Value = DMX_Slave.cDMXSlave.DMXSlaveFunctionNumerTypeNames[(int)f.NumberType];
            dgvFunctions.Rows[Row].Cells["colFunctionXFadeType"].Value = DMX_Slave.cDMXSlave.DMXSlaveFunctionXFadeTypeNames[(int)f.XFadeType];
            dgvFunctions.Rows[Row].Cells["colFunctionImage"].Tag = null;
            dgvFunctions.Rows[Row].Cells["colFunctionImage"].Value = null;

            dgvFunctions.CurrentCell = dgvFunctions.Rows[Row].Cells["colFunctionName"];
            dgvFunctions.BeginEdit(true);

            FormToFunctions();
            }

        /// <summary>
        /// Copies the selected function with the cFunction copy constructor and appends the copy at
        /// the end of the grid, not after the source row. The source cell's image Tag is cloned, so
        /// the two rows do not share one BitmapSaveData. Editing then starts on the copy's name.
        /// </summary>
        private void btnFunctionDuplicate_Click(object sender, EventArgs e)
            {
            if (dgvFunctions.Rows.Count > 0)
                if (dgvFunctions.SelectedCells != null)
                    if (dgvFunctions.SelectedCells.Count > 0)
                        if (dgvFunctions.SelectedCells[0] != null)
                            {
                            int selectedIndex = dgvFunctions.SelectedCells[0].RowIndex;
                            var f = new DMX_Slave.cDMXSlave.cFunction((DMX_Slave.cDMXSlave.cFunction)dgvFunctions.Rows[selectedIndex].Tag);

                            int Row = dgvFunctions.Rows.Add();

                            dgvFunctions.Rows[Row].Tag = f;

                            dgvFunctions.Rows[Row].Cells["colFunctionName"].Value = f.Name;
                            dgvFunctions.Rows[Row].Cells["colFunctionType"].Value = DMX_Slave.cDMXSlave.DMXSlaveFunctionNames[(int)f.Type];
                            dgvFunctions.Rows[Row].Cells["colFunctionZeroValue"].Value = f.ZeroValue;
                            dgvFunctions.Rows[Row].Cells["colFunctionNumberType"].Value = DMX_Slave.cDMXSlave.DMXSlaveFunctionNumerTypeNames[(int)f.NumberType];
                            dgvFunctions.Rows[Row].Cells["colFunctionXFadeType"].Value = DMX_Slave.cDMXSlave.DMXSlaveFunctionXFadeTypeNames[(int)f.XFadeType];

                            BitmapSaveData bitmapSaveData = (BitmapSaveData)dgvFunctions.Rows[selectedIndex].Cells["colFunctionImage"].Tag;
                            if (bitmapSaveData != null)
                                {
                                dgvFunctions.Rows[Row].Cells["colFunctionImage"].Tag = bitmapSaveData.Clone();
                                dgvFunctions.Rows[Row].Cells["colFunctionImage"].Value = bitmapSaveData.GetBitmap(IMAGE_SIZE, BitmapGenerator.EShape.Circle);
                                }
                            else
                                {
                                dgvFunctions.Rows[Row].Cells["colFunctionImage"].Tag = null;
                                dgvFunctions.Rows[Row].Cells["colFunctionImage"].Value = null;
                                }

                            dgvFunctions.CurrentCell = dgvFunctions.Rows[Row].Cells["colFunctionName"];
                            dgvFunctions.BeginEdit(true);
                            FormToFunctions();
                            }
            }

        /// <summary>
        /// Removes the selected fixed-value row, then rewrites the function's fixed-value list
        /// without it.
        /// </summary>
        private void btnFixedValueDELETE_Click(object sender, EventArgs e)
            {
            if (dgvFixedValues.SelectedCells != null)
                if (dgvFixedValues.SelectedCells.Count > 0)
                    if (dgvFixedValues.SelectedCells[0] != null)
                        {
                        dgvFixedValues.Rows.RemoveAt(dgvFixedValues.SelectedCells[0].OwningRow.Index);
                        FormToFixedValues();
                        }
            }

        /// <summary>
        /// Appends a variable entry with value 0 and range 0 to 255, and starts editing its name.
        /// The entry reaches the model through FormToFixedValues when that edit ends in
        /// CellEndEdit.
        /// </summary>
        private void btnFixedValueADD_Click(object sender, EventArgs e)
            {
            int Row = dgvFixedValues.Rows.Add();

            dgvFixedValues.Rows[Row].Cells["colFixedValuesName"].Value = "Bezeichnung eingeben...";
            dgvFixedValues.Rows[Row].Cells["colFixedValuesFixed"].Value = "0";
            dgvFixedValues.Rows[Row].Cells["colFixedValuesValue"].Value = 0;
            dgvFixedValues.Rows[Row].Cells["colFixedValuesMin"].Value = 0;
            dgvFixedValues.Rows[Row].Cells["colFixedValuesMax"].Value = 255;
            dgvFixedValues.Rows[Row].Cells["colFixedValuesImage"].Tag = null;
            dgvFixedValues.Rows[Row].Cells["colFixedValuesImage"].Value = null;

            dgvFixedValues.CurrentCell = dgvFixedValues.Rows[Row].Cells["colFixedValuesName"];
            dgvFixedValues.BeginEdit(true);
            }

        /// <summary>
        /// Appends a copy whose range is shifted past the source range by its width plus one: each
        /// of value, min and max gets max - min + 1 added, clamped to 0 to 255. A source of 0 to 31
        /// with value 10 gives 32 to 63 with value 42. A source of 200 to 250 gives a min of 251
        /// and a max clamped to 255. The image Tag is cloned rather than shared.
        /// </summary>
        private void btnFixedValueDuplicate_Click(object sender, EventArgs e)
            {
            if (dgvFixedValues.RowCount > 0)
                if (dgvFixedValues.SelectedCells != null)
                    if (dgvFixedValues.SelectedCells.Count > 0)
                    if (dgvFixedValues.SelectedCells[0] != null)
                        {
                        int selectedIndex = dgvFixedValues.SelectedCells[0].RowIndex;

                        int Row = dgvFixedValues.Rows.Add();

                        string newName = dgvFixedValues.Rows[selectedIndex].Cells["colFixedValuesName"].Value.ToString();
                        string newFixed = dgvFixedValues.Rows[selectedIndex].Cells["colFixedValuesFixed"].Value.ToString();

                        int oldValue = ReadIntFromCell(dgvFixedValues.Rows[selectedIndex].Cells["colFixedValuesValue"]);
                        int oldMin = ReadIntFromCell(dgvFixedValues.Rows[selectedIndex].Cells["colFixedValuesMin"]);
                        int oldMax = ReadIntFromCell(dgvFixedValues.Rows[selectedIndex].Cells["colFixedValuesMax"]);
                        int oldRange = oldMax - oldMin;

                        dgvFixedValues.Rows[Row].Cells["colFixedValuesName"].Value = newName;
                        dgvFixedValues.Rows[Row].Cells["colFixedValuesFixed"].Value = newFixed;
                        dgvFixedValues.Rows[Row].Cells["colFixedValuesValue"].Value = Math.Max(0, Math.Min(oldValue + oldRange + 1, 255));
                        dgvFixedValues.Rows[Row].Cells["colFixedValuesMin"].Value = Math.Max(0, Math.Min(oldMin + oldRange + 1, 255));
                        dgvFixedValues.Rows[Row].Cells["colFixedValuesMax"].Value = Math.Max(0, Math.Min(oldMax + oldRange + 1, 255));

                        BitmapSaveData bitmapSaveData = (BitmapSaveData)dgvFixedValues.Rows[selectedIndex].Cells["colFixedValuesImage"].Tag;
                        if (bitmapSaveData != null)
                            {
                            dgvFixedValues.Rows[Row].Cells["colFixedValuesImage"].Tag = bitmapSaveData.Clone();
                            dgvFixedValues.Rows[Row].Cells["colFixedValuesImage"].Value = bitmapSaveData.GetBitmap(IMAGE_SIZE, BitmapGenerator.EShape.Circle);
                            }
                        else
                            {
                            dgvFixedValues.Rows[Row].Cells["colFixedValuesImage"].Tag = null;
                            dgvFixedValues.Rows[Row].Cells["colFixedValuesImage"].Value = null;
                            }

                        dgvFixedValues.CurrentCell = dgvFixedValues.Rows[Row].Cells["colFixedValuesName"];
                        dgvFixedValues.BeginEdit(true);
                        }
            }

        /// <summary>
        /// Moves the selected row up one place. It does this by taking out the row above and
        /// reinserting it at the selected index. The current cell then follows the moved row to
        /// rowIndex - 1, in the same column, and the view is centered on it. The top row stays
        /// where it is.
        /// </summary>
        void moveRowUp(ref DataGridView dgv)
            {

            if (dgv.RowCount > 0)
                if (dgv.SelectedCells.Count > 0)
                    {

                    int rowIndex = dgv.SelectedCells[0].OwningRow.Index;
                    int colIndex = dgv.SelectedCells[0].OwningColumn.Index;


                    if (rowIndex == 0) { return; }

                    DataGridViewRowCollection rows = dgv.Rows;
                    DataGridViewRow Row = rows[rowIndex - 1];
                    rows.Remove(Row);
                    Row.Frozen = false;
                    rows.Insert(rowIndex, Row);
                    dgv.ClearSelection();
                    dgv.CurrentCell = dgv.Rows[rowIndex - 1].Cells[colIndex];
                    dgv.CurrentCell.Selected = true;

                    EnsureVisibleRow(dgv, dgv.CurrentCell.RowIndex, true);
                    }
            }

        /// <summary>
        /// Mirror of moveRowUp: the row below is taken out and reinserted at the selected index.
        /// The current cell follows to rowIndex + 1, and the bottom row stays where it is.
        /// </summary>
        void moveRowDown(ref DataGridView dgv)
            {

            if (dgv.RowCount > 0)
                if (dgv.SelectedCells.Count > 0)
                    {

                    int rowIndex = dgv.SelectedCells[0].OwningRow.Index;
                    int colIndex = dgv.SelectedCells[0].OwningColumn.Index;

                    if (rowIndex == dgv.Rows.Count - 1) { return; }

                    DataGridViewRowCollection rows = dgv.Rows;
                    DataGridViewRow Row = rows[rowIndex + 1];
                    rows.Remove(Row);
                    Row.Frozen = false;
                    rows.Insert(rowIndex, Row);
                    dgv.ClearSelection();
                    dgv.CurrentCell = dgv.Rows[rowIndex + 1].Cells[colIndex];
                    dgv.CurrentCell.Selected = true;

                    EnsureVisibleRow(dgv, dgv.CurrentCell.RowIndex, true);
                    }
            }

        /// <summary>
        /// After a move, FormToFunctions rewrites the slave's list in the new order and renumbers
        /// the rows and offsets.
        /// </summary>
        private void btnFunctionUP_Click(object sender, EventArgs e)
            {
            moveRowUp(ref dgvFunctions);
            FormToFunctions();
            }

        private void btnFunctionDOWN_Click(object sender, EventArgs e)
            {
            moveRowDown(ref dgvFunctions);
            FormToFunctions();
            }

        /// <summary>
        /// After a move, the function's fixed-value list is rewritten in the new row order.
        /// </summary>
        private void btnFixedValueUP_Click(object sender, EventArgs e)
            {
            moveRowUp(ref dgvFixedValues);
            FormToFixedValues();
            }

        private void btnFixedValueDOWN_Click(object sender, EventArgs e)
            {
            moveRowDown(ref dgvFixedValues);
            FormToFixedValues();
            }

        private void dgvFixedValues_EnabledChanged(object sender, EventArgs e)
            {
            SetFixedValuesButtonsEnable();
            }

        /// <summary>
        /// All five fixed-value buttons follow the grid's Enabled state, so they are usable only
        /// while a FixedList function is selected.
        /// </summary>
        void SetFixedValuesButtonsEnable()
            {
            btnFixedValueUP.Enabled = dgvFixedValues.Enabled;
            btnFixedValueDOWN.Enabled = dgvFixedValues.Enabled;
            btnFixedValueDELETE.Enabled = dgvFixedValues.Enabled;
            btnFixedValueDuplicate.Enabled = dgvFixedValues.Enabled;
            btnFixedValueADD.Enabled = dgvFixedValues.Enabled;
            }

        /// <summary>
        /// Rejects an empty or placeholder name, and a zero value that does not convert to a byte,
        /// such as "300". Other columns always pass. The result is stored in FunctionValidateError
        /// and the buttons are refreshed, even when the row index check skips validation.
        /// </summary>
        private void dgvFunctions_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
            {
            if (e.RowIndex < dgvFunctions.Rows.Count)
                {
                try
                    {
                    if (e.ColumnIndex == dgvFunctions.Columns["colFunctionName"].Index)
                        {
                        if (e.FormattedValue.ToString().Length < 1 || e.FormattedValue.ToString() == "Bezeichnung eingeben...")
                            {
                            MessageBox.Show("Es muss eine Bezeichnung eingegeben werden!", "Eingabefehler...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            e.Cancel = true;
                            }
                        }
                    else
                    if (e.ColumnIndex == dgvFunctions.Columns["colFunctionZeroValue"].Index)
                        {
                        Convert.ToByte(e.FormattedValue);
                        }

                    }
                catch
                    {
                    MessageBox.Show("Es können nur Werte von 0 bis 255 eingegeben werden!", "Eingabefehler...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    }
                }


            FunctionValidateError = e.Cancel;
            SetOKCancelButtonEnable();
            }


        /// <summary>
        /// Without the model-edit user right, the dialog simply stays open. If the model has only
        /// one movement axis, that axis's angle is copied to the other, so both angles are equal.
        /// The flag is set before Close, because Close raises FormClosing, which reads it.
        /// </summary>
        private void btnOK_Click(Object sender, EventArgs e)
            {
            if(!Permissions.RequestUserRight(UserRightFlags.EF_ModelDataEdit))
                return;

            if (slave.HasTiltMovement && !(slave.HasPanMovement))
                {
                slave.PanAngle = slave.TiltAngle;
                }


            if (!slave.HasTiltMovement && slave.HasPanMovement)
                {
                slave.TiltAngle = slave.PanAngle;
                }


            ClosingWithOKButton = true;
            this.Close();
            }

        /// <summary>
        /// Edits already made are not undone here, because the handlers wrote into the slave as
        /// they went. Closing without OK only zeroes AdressCount in FormClosing.
        /// </summary>
        private void btnCancel_Click(Object sender, EventArgs e)
            {
            ClosingWithOKButton = false;
            this.Close();
            }


        /// <summary>
        /// Runs on every way the form can close. Functions whose number type is not FixedList lose
        /// their fixed-value list, which is set to null.
        /// </summary>
        private void NewSlaveModel_FormClosing(object sender, FormClosingEventArgs e)
            {
            for (int i = 0; i < slave.FunctionList.Count; i++)
                {
                if (slave.FunctionList[i].NumberType != DMX_Slave.cDMXSlave.enumDMXSlaveFunctionNumerType.FixedList)
                    {
                    if (slave.FunctionList[i].FixedValueList != null)
                        {
                        slave.FunctionList[i].FixedValueList = null;
                        }
                    }
                }

            // After any close not made through OK, the model reports zero addresses.
            if (!ClosingWithOKButton)
                slave.AdressCount = 0;
            }

        /// <summary>
        /// Brand and model are written to the slave, trimmed, on every keystroke.
        /// </summary>
        private void tbBrand_TextChanged(object sender, EventArgs e)
            {
            slave.Brand = tbBrand.Text.Trim();
            }

        private void tbModel_TextChanged(object sender, EventArgs e)
            {
            slave.Model = tbModel.Text.Trim();
            }


        /// <summary>
        /// A brand that is blank after trimming cancels the focus change and shows a message. The
        /// result is kept in BrandValidateError, which gates the buttons.
        /// </summary>
        private void tbBrand_Validating(object sender, CancelEventArgs e)
            {
            if (((TextBox)sender).Text.Trim().Length < 1)
                {
                MessageBox.Show("Es muss ein Modell-Hersteller eingegeben werden!", "Eingabefehler...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                }

            BrandValidateError = e.Cancel;
            SetOKCancelButtonEnable();

            }

        /// <summary>
        /// The same rule as for the brand, applied to the model name and kept in
        /// ModelValidateError.
        /// </summary>
        private void tbModel_Validating(object sender, CancelEventArgs e)
            {
            if (((TextBox)sender).Text.Trim().Length < 1)
                {
                MessageBox.Show("Es muss ein Modell-Typ eingegeben werden!", "Eingabefehler...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                }

            ModelValidateError = e.Cancel;
            SetOKCancelButtonEnable();
            }


        /// <summary>
        /// BeginEdit(true) opens the editor on each cell entered and selects its whole content, so
        /// typing replaces the old value.
        /// </summary>
        private void dgvFunctions_CellEnter(object sender, DataGridViewCellEventArgs e)
            {
            if (dgvFunctions.Enabled)
                {
                dgvFunctions.BeginEdit(true);
                }
            }


        /// <summary>
        /// Cancel is disabled together with OK while any error is pending. The user must correct
        /// the entry before closing with either button.
        /// </summary>
        private void SetOKCancelButtonEnable()
            {
            bool ok = true;

            if (BrandValidateError)
                ok = false;
            if (ModelValidateError)
                ok = false;
            if (FunctionValidateError)
                ok = false;
            if (FixedValuesValidateError)
                ok = false;

            SetOKCancelButtonEnable(ok);
            }

        private void SetOKCancelButtonEnable(bool enable)
            {
            btnOK.Enabled = enable;
            btnCancel.Enabled = enable;
            }

        private void dgvFixedValues_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
            {

            }

        private void nudPanAngle_VisibleChanged(object sender, EventArgs e)
            {
            lblPanAngle.Visible = nudPanAngle.Visible;
            }

        private void nudTiltAngle_VisibleChanged(object sender, EventArgs e)
            {
            lblTiltAngle.Visible = nudTiltAngle.Visible;
            }

        private void nudPanAngle_ValueChanged(object sender, EventArgs e)
            {
            slave.PanAngle = (int)nudPanAngle.Value;
            }

        private void nudTiltAngle_ValueChanged(object sender, EventArgs e)
            {
            slave.TiltAngle = (int)nudTiltAngle.Value;
            }

        private void cbIsBuildinModel_CheckedChanged(object sender, EventArgs e)
            {
            slave.isBuildinModel = cbIsBuildinModel.Checked;
            }

        private void dgvFixedValues_RowEnter(object sender, DataGridViewCellEventArgs e)
            {
            EnsureVisibleRow(dgvFixedValues, e.RowIndex);
            }

        /// <summary>
        /// Opens the script editor on the slave's StandardProgramScripts field, passed by ref, so
        /// the result is stored directly in the model.
        /// </summary>
        private void btnScripts_Click(object sender, EventArgs e)
            {
            EditStandardProgramScripts editScript = new EditStandardProgramScripts(ref slave.StandardProgramScripts);
            editScript.ShowDialog(this);

            }

        /// <summary>
        /// Stops the grid from throwing when a cell value cannot be converted or formatted.
        /// </summary>
        private void dgvFixedValues_DataError(object sender, DataGridViewDataErrorEventArgs e)
            {
            e.ThrowException = false;
            }

        /// <summary>
        /// Editing controls are reused between cells, so the digits-only handler is removed every
        /// time and added back only for the zero-value column. This keeps it from stacking on the
        /// control or reaching other columns.
        /// </summary>
        private void dgvFunctions_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
            {

            // Remove an existing event-handler, if present, to avoid 
            // adding multiple handlers when the editing control is reused.
            e.Control.KeyPress -= new KeyPressEventHandler(NumberColumn_KeyPress);

            // Determine whether the cell is in the Number column 
            if (dgvFunctions.CurrentCell == null)
                return;

            if (dgvFunctions.CurrentCell.ColumnIndex == dgvFunctions.Columns["colFunctionZeroValue"].Index)
                {
                // Attempt to cast the EditingControl to a TextBox control.
                TextBox tb = e.Control as TextBox;

                if (tb != null)
                    {
                    // Add the event handler. 
                    tb.KeyPress += NumberColumn_KeyPress;
                    }
                }
            }

        /// <summary>
        /// Same pattern for the value, min and max columns of the fixed-value grid.
        /// </summary>
        private void dgvFixedValues_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
            {

            // Remove an existing event-handler, if present, to avoid 
            // adding multiple handlers when the editing control is reused.
            e.Control.KeyPress -= new KeyPressEventHandler(NumberColumn_KeyPress);

            // Determine whether the cell is in a Number column 
            if (dgvFixedValues.CurrentCell == null)
                return;

            if (dgvFixedValues.CurrentCell.ColumnIndex == dgvFixedValues.Columns["colFixedValuesValue"].Index ||
                dgvFixedValues.CurrentCell.ColumnIndex == dgvFixedValues.Columns["colFixedValuesMin"].Index ||
                dgvFixedValues.CurrentCell.ColumnIndex == dgvFixedValues.Columns["colFixedValuesMax"].Index
                )
                {
                // Attempt to cast the EditingControl to a TextBox control.
                TextBox tb = e.Control as TextBox;

                if (tb != null)
                    {
                    // Add the event handler. 
                    tb.KeyPress += NumberColumn_KeyPress;
                    }
                }
            }

        /// <summary>
        /// Swallows every key that is neither a digit nor a control character. Backspace still
        /// works, while a minus sign, spaces and decimal separators cannot be typed.
        /// </summary>
        void NumberColumn_KeyPress(object sender, KeyPressEventArgs e)
            {
            // Check for a naughty character in the KeyPress event.
            if (Char.IsControl(e.KeyChar) != true &&
                        Char.IsDigit(e.KeyChar) != true)
                {
                e.Handled = true;
                }
            }


        /// <summary>
        /// For the number-type and type combo columns, the pick is committed at once. EndEdit
        /// raises CellEndEdit, which runs FormToFunctions and reloads the fixed values. Setting
        /// CurrentCell to null and back then re-enters the cell. For the type column, the image Tag
        /// is always replaced with the new type's default BitmapSaveData, or null if there is none,
        /// and the thumbnail is redrawn when a default exists.
        /// </summary>
        private void dgvFunctions_CurrentCellDirtyStateChanged(object sender, EventArgs e)
            {
            DataGridView dgv = (DataGridView)sender;

            if (dgv.IsCurrentCellDirty)
                {
                if (dgv.CurrentCell.ColumnIndex == dgvFunctions.Columns["colFunctionNumberType"].Index)
                    {
                    dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    dgv.BeginEdit(false);
                    DataGridViewCell cell = dgv.CurrentCell;
                    dgv.EndEdit();

                    dgv.CurrentCell = null;
                    dgv.CurrentCell = cell;
                    }
                else
                if (dgv.CurrentCell.ColumnIndex == dgvFunctions.Columns["colFunctionType"].Index)
                    {
                    dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    dgv.BeginEdit(false);
                    DataGridViewCell cell = dgv.CurrentCell;
                    dgv.EndEdit();

                    dgv.CurrentCell = null;
                    dgv.CurrentCell = cell;

                    BitmapSaveData bitmapSaveData = DMX_Slave.cDMXSlave.GetFunctionDefaultBitmapSaveData((DMX_Slave.cDMXSlave.enumDMXSlaveFunction)SearchFunctionIndex(dgvFunctions.Rows[dgv.CurrentCell.RowIndex].Cells["colFunctionType"].Value.ToString()));
                    if (bitmapSaveData != null)
                        {
                        dgv.Rows[dgv.CurrentCell.RowIndex].Cells["colFunctionImage"].Value = bitmapSaveData.GetBitmap(IMAGE_SIZE, BitmapGenerator.EShape.Circle);
                        }
                    dgv.Rows[dgv.CurrentCell.RowIndex].Cells["colFunctionImage"].Tag = bitmapSaveData;
                    }
                }
            }

        /// <summary>
        /// Loads a picture for the model. Each side is capped at 120 pixels separately, so a 300 by
        /// 100 image is resized to 120 by 100. Image.FromFile reports an unreadable image format as
        /// OutOfMemoryException. Only that and FileNotFoundException show a message; other
        /// exceptions are caught without one.
        /// </summary>
        private void LoadFromFileToolStripMenuItem_Click(object sender, EventArgs e)
            {
            openFileDialogModelPicture.Filter = "Image Files (*.bmp, *.gif, *.jpg, *.jpeg, *.png, *.tiff)|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tiff|All Files (*.*)|*.*";

            if (openFileDialogModelPicture.ShowDialog(this) == DialogResult.OK)
                {
                try
                    {
                    Bitmap img = new Bitmap(Image.FromFile(openFileDialogModelPicture.FileName, true));

                    int Height = (img.Height > 120) ? 120 : img.Height;
                    int Width = (img.Width > 120) ? 120 : img.Width;


                    slave.ModelImage = BitmapCreator.ResizeImage(img, Width, Height);

                    ModelPicturBox.Image = slave.ModelImage;
                    }
                catch (Exception ex)
                    {
                    if (ex is OutOfMemoryException)
                        MessageBox.Show("The file does not have a valid image format.");
                    if (ex is FileNotFoundException)
                        MessageBox.Show("The specified file does not exist.");
                    }


                }

            }

        /// <summary>
        /// Clears the model picture in both the slave and the picture box.
        /// </summary>
        private void RemoveImageToolStripMenuItem_Click(object sender, EventArgs e)
            {
            slave.ModelImage = null;
            ModelPicturBox.Image = slave.ModelImage;
            }




        void NewSlaveModel_Paint(object sender, PaintEventArgs e)
            {
            Themes.DrawFormBorder(sender, e.Graphics);
            }


        /// <summary>
        /// Works on whichever grid the right-click handler stored in cmsImage.Tag. The selected
        /// cell must be an image cell, recognised by its Bitmap value type set in Load. Both its
        /// bitmap and its BitmapSaveData are cleared, and the change is committed to the model.
        /// </summary>
        private void removeImageToolStripMenuItem1_Click(object sender, EventArgs e)
            {
            ContextMenuStrip cms = cmsImage;
            if (cms != null)
                if (cms.Tag != null)
                    {
                    if (cms.Tag == dgvFunctions)
                        {
                        if (dgvFunctions.SelectedCells.Count > 0 && dgvFunctions.SelectedCells[0].ValueType == typeof(System.Drawing.Bitmap))
                            {
                            dgvFunctions.SelectedCells[0].Value = null;
                            dgvFunctions.SelectedCells[0].Tag = null;
                            FormToFunctions();
                            }
                        }
                    else
                    if (cms.Tag == dgvFixedValues)
                        {
                        if (dgvFixedValues.SelectedCells.Count > 0 && dgvFixedValues.SelectedCells[0].ValueType == typeof(System.Drawing.Bitmap))
                            {
                            dgvFixedValues.SelectedCells[0].Value = null;
                            dgvFixedValues.SelectedCells[0].Tag = null;
                            FormToFixedValues();
                            }
                        }
                    }
            }

        /// <summary>
        /// Opens the image builder for the selected image cell in the grid stored in the menu's
        /// Tag. The model is updated only when the builder returns OK.
        /// </summary>
        private void imageBuildertoolStripMenuItem_Click(object sender, EventArgs e)
            {
            ContextMenuStrip cms = cmsImage;
            if (cms != null)
                if (cms.Tag != null)
                    {
                    if (cms.Tag == dgvFunctions)
                        {
                        if (ShowBitmapCreator(dgvFunctions) == System.Windows.Forms.DialogResult.OK)
                            {
                            FormToFunctions();
                            }
                        }
                    else
                    if (cms.Tag == dgvFixedValues)
                        {
                        if (ShowBitmapCreator(dgvFixedValues) == System.Windows.Forms.DialogResult.OK)
                            {
                            FormToFixedValues();
                            }
                        }
                    }
            }

        /// <summary>
        /// Passes the cell's current BitmapSaveData, which may be null, into the shared builder. On
        /// OK it stores a clone of the result, so later uses of the reused builder cannot change
        /// this cell's data. Every other outcome returns Cancel, including a selected cell outside
        /// the image column.
        /// </summary>
        DialogResult ShowBitmapCreator(DataGridView dgv)
            {
            if (dgv == null)
                return DialogResult.Cancel;

            if (dgv.SelectedCells.Count > 0 && dgv.SelectedCells[0].ValueType == typeof(System.Drawing.Bitmap))
                {
                iuFormPositionUtils.CenterFormToOtherForm(BitmapCreatorForm, this);

                DialogResult ret;
                BitmapSaveData saveDataIn = (BitmapSaveData)dgv.SelectedCells[0].Tag;
                ret = BitmapCreatorForm.ShowDialog(this, saveDataIn);

                if (ret == DialogResult.OK)
                    {
                    dgv.SelectedCells[0].Tag = BitmapCreatorForm.BitmapSaveData.Clone();
                    dgv.SelectedCells[0].Value = BitmapCreatorForm.BitmapSaveData.GetBitmap(IMAGE_SIZE, BitmapGenerator.EShape.Circle);
                    return ret;
                    }
                }

            return DialogResult.Cancel;
            }

        /// <summary>
        /// A right click first selects exactly the clicked cell, so the menu handlers act on it
        /// through SelectedCells[0]. The image menu opens only over the image column, at the click
        /// point, with the grid stored in its Tag. Clicks on headers are ignored.
        /// </summary>
        private void dgvFixedValues_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
            {
            if (e.Button == MouseButtons.Right)
                {
                if (e.RowIndex >= 0 && e.RowIndex < dgvFixedValues.Rows.Count && e.ColumnIndex >= 0 && e.ColumnIndex < dgvFixedValues.Columns.Count)
                    {
                    dgvFixedValues.ClearSelection();
                    dgvFixedValues.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = true;

                    if (e.ColumnIndex == dgvFixedValues.Columns["colFixedValuesImage"].Index)
                        {
                        Rectangle r = dgvFixedValues.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                        Point p = dgvFixedValues.PointToScreen(new Point(r.Left + e.Location.X, r.Top + e.Location.Y));
                        cmsImage.Tag = dgvFixedValues;
                        cmsImage.Show(p);
                        }
                    }
                }
            }

        /// <summary>
        /// Same right-click handling for the function grid, recording dgvFunctions as the menu's
        /// target.
        /// </summary>
        private void dgvFunctions_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
            {
            if (e.Button == MouseButtons.Right)
                {
                if (e.RowIndex >= 0 && e.RowIndex < dgvFunctions.Rows.Count && e.ColumnIndex >= 0 && e.ColumnIndex < dgvFunctions.Columns.Count)
                    {
                    dgvFunctions.ClearSelection();
                    dgvFunctions.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = true;

                    if (e.ColumnIndex == dgvFunctions.Columns["colFunctionImage"].Index)
                        {
                        Rectangle r = dgvFunctions.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                        Point p = dgvFunctions.PointToScreen(new Point(r.Left + e.Location.X, r.Top + e.Location.Y));
                        cmsImage.Tag = dgvFunctions;
                        cmsImage.Show(p);
                        }
                    }
                }

            }





        }
    }
