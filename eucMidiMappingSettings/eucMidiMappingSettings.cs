/*
 * Provides a user control for editing a MidiMappingData object. Three grids show its
 * initialisation commands, its mapping entries and one selected color table, and the numeric,
 * checkbox and device controls write their values straight back to the object from their change
 * handlers. Assigning MappingData, importing a file or clearing the mapping calls refreshGUI,
 * which rebinds the grids and copies the object's values into the controls. The control also
 * subscribes to the object's LastReceivedData list to show incoming MIDI bytes, marshalling to the
 * UI thread when needed, and Dispose removes that subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

using MidiIO;
using FileUtils;
using JalnoVia;

namespace eucMidiMappingSettings
{
    public partial class eucMidiMappingSettings : UserControl
    {
        /// <summary>
        /// Only set through MappingData; every handler below dereferences it, so a mapping must be
        /// assigned before the user edits anything.
        /// </summary>
        private MidiMappingData _mappingData;

        public eucMidiMappingSettings()
        {
            InitializeComponent();

            string pn1 = @"MidiMappings";

            try
            {
                // Points the import dialog at a MidiMappings folder next to the parent of the
                // executable's folder. For example, an executable in <root>/bin gives
                // <root>/MidiMappings. Any exception leaves the dialog's default directory in
                // place.
                string p = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
                string pn = Path.Combine(Directory.GetParent(p).FullName, pn1);
                if (Directory.Exists(pn))
                {
                    openFileDialog1.InitialDirectory = pn;
                }
            }
            catch
            {
            }
            


            midiMappingInitialisationCommandBindingSource.DataSource = typeof(MidiMappingInitialisationCommand);
            // Columns are added by hand, so each DataPropertyName must match a public property
            // name on the bound item type, or that column stays empty.
            dgvInitData.AutoGenerateColumns = false;
            dgvInitData.DataSource = midiMappingInitialisationCommandBindingSource;
            DataGridViewColumn dc;
            dc = new DataGridViewTextBoxColumn();
            dc.DataPropertyName = "InitDataText";
            dc.Name = "Init Data";
            dc.Width = 200;
            dgvInitData.Columns.Add(dc);

            dc = new DataGridViewTextBoxColumn();
            dc.DataPropertyName = "Comment";
            dc.Name = "Comment";
            dc.Width = 200;
            dgvInitData.Columns.Add(dc);

            
            // MappingData is still null here; the grids are bound for real in refreshGUI once a
            // mapping is assigned.
            midiMappingDataBindingSource.DataSource = MappingData;
            dgvMappingEntries.AutoGenerateColumns = false;
            dgvMappingEntries.DataSource = midiMappingDataBindingSource;

            // Column order matters: SetDataToDGV treats index 2, "Input Data [hex]", as the
            // input-bytes column.
            dgvMappingEntries.Columns.Add(CreateComboBoxWithMidiFunctionType(200));

            dc = new DataGridViewTextBoxColumn();
            dc.DataPropertyName = "MidiFunctionIndex";
            dc.Name = "Idx";
            dc.Width = 30;
            dgvMappingEntries.Columns.Add(dc);

            dc = new DataGridViewTextBoxColumn();
            dc.DataPropertyName = "InputDataText";
            dc.Name = "Input Data [hex]";
            dc.Width = 80;
            dgvMappingEntries.Columns.Add(dc);

            dc = new DataGridViewTextBoxColumn();
            dc.DataPropertyName = "AnalogMinValue";
            dc.Name = "Min";
            dc.Width = 30;
            dgvMappingEntries.Columns.Add(dc);

            dc = new DataGridViewTextBoxColumn();
            dc.DataPropertyName = "AnalogMaxValue";
            dc.Name = "Max";
            dc.Width = 30;
            dgvMappingEntries.Columns.Add(dc);

            dc = new DataGridViewTextBoxColumn();
            dc.DataPropertyName = "FeedbackDataText";
            // chkBox_DisableFeedback_CheckedChanged looks this column up by this exact Name, so
            // renaming it breaks that lookup.
            dc.Name = "Feedback Data [hex]";
            dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvMappingEntries.Columns.Add(dc);
                        




            // ColorTable
            colorTableEntryBindingSource.DataSource = typeof(ColorTableEntry);
            dgvColorTable.AutoGenerateColumns = false;
            dgvColorTable.DataSource = colorTableEntryBindingSource;
            dc = new DataGridViewTextBoxColumn();
            dc.DataPropertyName = "PC_Color";
            dc.Name = "PC Color";
            dc.Width = 120;
            // The PC color only identifies the row and is shown as the cell background; only the
            // two MIDI color numbers can be edited.
            dc.ReadOnly = true;
            dgvColorTable.Columns.Add(dc);

            dc = new DataGridViewTextBoxColumn();
            dc.DataPropertyName = "MidiColorNo_normal";
            dc.Name = "Color normal";
            dc.Width = 120;
            dgvColorTable.Columns.Add(dc);

            dc = new DataGridViewTextBoxColumn();
            dc.DataPropertyName = "MidiColorNo_dimmed";
            dc.Name = "Color dimmed";
            dc.Width = 120;
            dgvColorTable.Columns.Add(dc);



            // With no mapping assigned yet, this returns at once.
            refreshGUI();
        }



        /// <summary>
        /// Offers every EMidiFunctionType value, and the cell writes the chosen value to the
        /// entry's MidiFunctionType.
        /// </summary>
        private DataGridViewComboBoxColumn CreateComboBoxWithMidiFunctionType(int width = 100)
        {
            DataGridViewComboBoxColumn dc1 = new DataGridViewComboBoxColumn();
            
            dc1.DataSource = Enum.GetValues(typeof(EMidiFunctionType));
            dc1.DataPropertyName = "MidiFunctionType";
            dc1.Name = "Function";
            dc1.Width = width;
            return dc1;
        }

        public MidiMappingData MappingData
        {
            get { return _mappingData; }
            // Assigning null leaves the grids and controls showing whatever they showed before.
            set
            {
                _mappingData = value;
                refreshGUI();
            }
        }

        

        private void refreshGUI()
        {
            if (_mappingData == null)
            {
                return;
            }
            if (_mappingData.Entries == null)
            {
                return;
            }

            // Removing before adding keeps the handler from being attached twice when refreshGUI
            // runs again on the same object, for example after Import or Clear.
            _mappingData.LastReceivedData.ListChanged -= LastReceivedData_ListChanged;
            _mappingData.LastReceivedData.ListChanged += LastReceivedData_ListChanged;

            // Clearing and reassigning forces the binding source to reset even when it is given
            // the same object.
            midiMappingDataBindingSource.DataSource = null;
            midiMappingDataBindingSource.DataSource = _mappingData;

            // The grids are bound directly to the mapping's lists, which replaces the binding
            // sources set up in the constructor.
            dgvInitData.DataSource = null;
            dgvInitData.DataSource = _mappingData.InitialisationCommands;
            dgvMappingEntries.DataSource = null;
            dgvMappingEntries.DataSource = _mappingData.Entries;

            // The name is saved first because clearing the combo's items can fire
            // SelectedValueChanged, which overwrites DeviceName with the combo text; it is
            // restored on the next lines.
            var deviceName = _mappingData.DeviceName;
            refreshMidiDeviceList();

            cbDevice.Text = deviceName;
            _mappingData.DeviceName = deviceName;
            chkBox_DisableFeedback.Checked = _mappingData.DisableFeedback;
            // Setting these values fires the ValueChanged handlers, which write the same values
            // back to the mapping.
            nudFeedbackLEDBrightness.Value = _mappingData.FeedbackLEDMaxBrightnessPercent;
            nudFeedbackLEDDimFactor.Value = _mappingData.FeedbackLEDDimFactorPercent;
            nudFeedbackMaxUpdateCount.Value = _mappingData.FeedbackMaxUpdateMessageCount;

            // Table 0 is selected by default. A table is bound only when its index exists in
            // ColorTable; for example, with four tables, choosing "Color Table 10" keeps the
            // previously bound table visible.
            if (cbColorTableSelect.SelectedIndex == -1 && cbColorTableSelect.Items.Count > 0)
            {
                cbColorTableSelect.SelectedIndex = 0;
            }
            if (cbColorTableSelect.SelectedIndex >= 0 && cbColorTableSelect.SelectedIndex < _mappingData.ColorTable.Count)
            {
                colorTableEntryBindingSource.DataSource = null;
                colorTableEntryBindingSource.DataSource = _mappingData.ColorTable[cbColorTableSelect.SelectedIndex];
            }
        }

        private void refreshMidiDeviceList()
        {
            // Keeps the current text, which may be a device that is no longer listed, because
            // Items.Clear would otherwise wipe it.
            var t = cbDevice.Text;

            cbDevice.Items.Clear();
            // "None" is always offered first; cbDevice_SelectedValueChanged treats it, compared
            // case-insensitively, as no device.
            cbDevice.Items.Add("None");
            cbDevice.Items.AddRange(MidiMappingData.GetAvailableDeviceNames().ToArray());

            cbDevice.Text = t;
        }


        private void LastReceivedData_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Any exception, such as one from a null mapping or a disposed control, is swallowed
            // so the sender of the list change is not affected.
            try
            {
                SetTextToLabel(lblReceivedData, "Last received: " + MappingData.LastReceivedDataText);
                SetDataToDGV(dgvMappingEntries, MappingData.LastReceivedData);
            }

            catch { }
        }


        private void SetTextToLabel(System.Windows.Forms.Label label, string text)
        {
            // The list change can arrive off the UI thread, so the call re-enters itself through
            // Invoke on the control's thread.
            if (label.InvokeRequired)
            {
                label.Invoke(new MethodInvoker(() => { SetTextToLabel(label, text); }));
                return;
            }
            label.Text = text;
        }

        private void SetDataToDGV(DataGridView dgv, BindingList<byte> data)
        {
            if (dgv.InvokeRequired)
            {
                dgv.Invoke(new MethodInvoker(() => { SetDataToDGV(dgv, data); }));
                return;
            }
            // The grid is written to only while the user is editing the "Input Data [hex]" cell
            // and at least two bytes have arrived. For example, received bytes 0x90 and 0x3C put
            // "90 3C" into the editor, which is committed only when the user ends the edit.
            if (dgv.CurrentCell != null && 
                dgv.CurrentCell.ColumnIndex == 2 && 
                dgv.EditingControl != null &&
                data.Count >= 2)
            {                
                dgv.EditingControl.Text = data[0].ToString("X2") + " " + data[1].ToString("X2");
            }
        }

        private void cbDevice_SelectedValueChanged(object sender, EventArgs e)
        {
            var cb = (ComboBox)sender;
            _mappingData.DeviceName = cb.Text;
            // When no device is selected, the last-received text is reset, because no further data
            // will arrive to update it.
            if (string.IsNullOrEmpty(_mappingData.DeviceName) || _mappingData.DeviceName.ToLower() == "none")
            {
                lblReceivedData.Text = "Last received: ";
            }
        }

        private void nudFeedbackLEDBrightness_ValueChanged(object sender, EventArgs e)
        {
            var nud = (NumericUpDown)sender;
            _mappingData.FeedbackLEDMaxBrightnessPercent = (int)nud.Value;
        }

        private void nudFeedbackLEDDimFactor_ValueChanged(object sender, EventArgs e)
        {
            var nud = (NumericUpDown)sender;
            _mappingData.FeedbackLEDDimFactorPercent = (int)nud.Value;
        }

        private void nudFeedbackMaxUpdateCount_ValueChanged(object sender, EventArgs e)
        {
            var nud = (NumericUpDown)sender;
            _mappingData.FeedbackMaxUpdateMessageCount = (int)nud.Value;
        }


        private void chkBox_DisableFeedback_CheckedChanged(object sender, EventArgs e)
        {
            var cb = (CheckBox)sender;
            // Feedback settings are locked while feedback is disabled, and the feedback column
            // becomes read-only as well.
            nudFeedbackLEDBrightness.Enabled = !cb.Checked;
            nudFeedbackLEDDimFactor.Enabled = !cb.Checked;
            nudFeedbackMaxUpdateCount.Enabled = !cb.Checked;
            dgvMappingEntries.Columns["Feedback Data [hex]"].ReadOnly = cb.Checked;
            _mappingData.DisableFeedback = cb.Checked;
        }

        

        private void cbColorTableSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cb = (ComboBox)sender;
            // Out-of-range indexes are ignored, the same way as in refreshGUI.
            if (cb.SelectedIndex >= 0 && cb.SelectedIndex < _mappingData.ColorTable.Count)
            {
                colorTableEntryBindingSource.DataSource = _mappingData.ColorTable[cb.SelectedIndex];
            }
        }

        private void dgvColorTable_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            var dgv = (DataGridView)sender;
            
            // Colors each PC Color cell with its own value and a contrasting text color. The
            // existing cell style is copied first, so other style settings are kept.
            for (int i = 0; i < dgv.Rows.Count; i++)
            {
                if (dgv.Rows[i].Cells[0].Value != null && dgv.Rows[i].Cells[0].Value.GetType() == typeof(System.Drawing.Color))
                {
                    Color c = (System.Drawing.Color)dgv.Rows[i].Cells[0].Value;
                    dgv.Rows[i].Cells[0].Style = new DataGridViewCellStyle(dgv.Rows[i].Cells[0].Style) { BackColor = c, ForeColor = Themes.ContrastColor(c) };
                }
            }
        }

        /// <summary>
        /// Runs when typed text cannot be converted to the cell's type. If the text parses as a hex
        /// byte, it is rewritten in decimal and the error is cancelled so the edit can be
        /// committed. For example, "1A" becomes "26". Text such as "10" converts as decimal and
        /// never reaches this handler. If parsing fails, the event is left as raised.
        /// </summary>
        private void dgvColorTable_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            byte temp;
            if (byte.TryParse(dgv.EditingControl.Text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out temp))
            {
                dgv.EditingControl.Text = temp.ToString();
                e.Cancel = true;
            }
        }


        private void btnExport_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                ExportMapping(saveFileDialog1.FileName);
            }
        }

        /// <summary>
        /// The return code comes straight from FileHandling.WriteObjectToFile; zipFile is passed
        /// through unchanged.
        /// </summary>
        public int ExportMapping(string filename, bool zipFile = false)
        {
            return FileHandling.WriteObjectToFile(_mappingData, filename, zipFile);
        }


        public int Import(string filename)
        {
            // The file is read into a separate object and then copied with _mappingData.Import, so
            // the existing instance and its ListChanged subscription stay in place.
            object mapping = new MidiMappingData();
            int result = FileHandling.ReadObjectFromFile(ref mapping, filename);
            // Only a result of 0 is taken as success; on any other code the current mapping and
            // grids are left untouched, and the code is returned to the caller.
            if (result == 0)
            {
                // The grids are unbound while Import refills the lists (Mono's DataGridView takes
                // a row added to a bound empty list for a user-added row); refreshGUI binds them again.
                dgvInitData.DataSource = null;
                dgvMappingEntries.DataSource = null;
                _mappingData.Import((MidiMappingData)mapping);                
                refreshGUI();
            }          
            
            return result;
        }
        private void btnImport_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Import(openFileDialog1.FileName);
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Asks for confirmation with Cancel as the default button.
            DialogResult result1 = MessageBox.Show("Sollen wirklich alle Einträge dieses Mappings gelöscht werden?",
                "Mapping löschen...", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (result1 == System.Windows.Forms.DialogResult.OK)
            {
                // Restores default values. The color tables keep their entries and PC colors, and
                // only the MIDI color numbers are set to 0.
                MappingData.DeviceName = "None";
                MappingData.Entries.Clear();
                MappingData.DisableFeedback = false;
                MappingData.FeedbackLEDMaxBrightnessPercent = 100;
                MappingData.FeedbackLEDDimFactorPercent = 10;
                MappingData.FeedbackMaxUpdateMessageCount = 0;

                MappingData.InitialisationCommands.Clear();
                for (int t = 0; t < MappingData.ColorTable.Count; t++)
                {
                    for (int i = 0; i < MappingData.ColorTable[t].Count; i++)
                    {
                        MappingData.ColorTable[t][i].MidiColorNo_normal = 0;
                        MappingData.ColorTable[t][i].MidiColorNo_dimmed = 0;
                    }
                }

                // Rebinds the grids and pushes the reset values into the controls.
                refreshGUI();
            }
        }

        private void cbDevice_DropDown(object sender, EventArgs e)
        {
            // Rescans the available MIDI devices each time the list is opened, so devices
            // connected later appear.
            refreshMidiDeviceList();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // Detaching the handler stops later list changes from calling into this disposed
            // control.
            if (disposing && _mappingData != null)
            {
                // unregister events here
                _mappingData.LastReceivedData.ListChanged -= LastReceivedData_ListChanged;
            }

            base.Dispose(disposing);
        }
    }
}
