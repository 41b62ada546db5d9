namespace eucMidiMappingSettings
{
    partial class eucMidiMappingSettings
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dgvMappingEntries = new System.Windows.Forms.ListDataGridView();
            this.dgvInitData = new System.Windows.Forms.ListDataGridView();
            this.cbDevice = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dgvColorTable = new System.Windows.Forms.DataGridView();
            this.cbColorTableSelect = new System.Windows.Forms.ComboBox();
            this.nudFeedbackLEDBrightness = new System.Windows.Forms.NumericUpDown();
            this.nudFeedbackLEDDimFactor = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.lblReceivedData = new System.Windows.Forms.Label();
            this.chkBox_DisableFeedback = new System.Windows.Forms.CheckBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.midiMappingInitialisationCommandBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colorTableEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.midiMappingDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.nudFeedbackMaxUpdateCount = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMappingEntries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvInitData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvColorTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFeedbackLEDBrightness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFeedbackLEDDimFactor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.midiMappingInitialisationCommandBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorTableEntryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.midiMappingDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFeedbackMaxUpdateCount)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvMappingEntries
            // 
            this.dgvMappingEntries.AllowUserToResizeRows = false;
            this.dgvMappingEntries.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvMappingEntries.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMappingEntries.Location = new System.Drawing.Point(3, 190);
            this.dgvMappingEntries.MultiSelect = false;
            this.dgvMappingEntries.Name = "dgvMappingEntries";
            this.dgvMappingEntries.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvMappingEntries.Size = new System.Drawing.Size(594, 350);
            this.dgvMappingEntries.TabIndex = 10;
            // 
            // dgvInitData
            // 
            this.dgvInitData.AllowUserToResizeRows = false;
            this.dgvInitData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvInitData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvInitData.Location = new System.Drawing.Point(3, 77);
            this.dgvInitData.MultiSelect = false;
            this.dgvInitData.Name = "dgvInitData";
            this.dgvInitData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvInitData.Size = new System.Drawing.Size(594, 107);
            this.dgvInitData.TabIndex = 11;
            // 
            // cbDevice
            // 
            this.cbDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbDevice.FormattingEnabled = true;
            this.cbDevice.Location = new System.Drawing.Point(3, 19);
            this.cbDevice.Name = "cbDevice";
            this.cbDevice.Size = new System.Drawing.Size(206, 28);
            this.cbDevice.TabIndex = 12;
            this.cbDevice.DropDown += new System.EventHandler(this.cbDevice_DropDown);
            this.cbDevice.SelectedValueChanged += new System.EventHandler(this.cbDevice_SelectedValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "MIDI Device";
            // 
            // dgvColorTable
            // 
            this.dgvColorTable.AllowUserToAddRows = false;
            this.dgvColorTable.AllowUserToDeleteRows = false;
            this.dgvColorTable.AllowUserToResizeRows = false;
            this.dgvColorTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvColorTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvColorTable.Location = new System.Drawing.Point(3, 573);
            this.dgvColorTable.MultiSelect = false;
            this.dgvColorTable.Name = "dgvColorTable";
            this.dgvColorTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvColorTable.Size = new System.Drawing.Size(594, 424);
            this.dgvColorTable.TabIndex = 15;
            this.dgvColorTable.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvColorTable_DataBindingComplete);
            this.dgvColorTable.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvColorTable_DataError);
            // 
            // cbColorTableSelect
            // 
            this.cbColorTableSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbColorTableSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColorTableSelect.FormattingEnabled = true;
            this.cbColorTableSelect.Items.AddRange(new object[] {
            "Color Table 0",
            "Color Table 1",
            "Color Table 2",
            "Color Table 3",
            "Color Table 4",
            "Color Table 5",
            "Color Table 6",
            "Color Table 7",
            "Color Table 8",
            "Color Table 9",
            "Color Table 10",
            "Color Table 11",
            "Color Table 12",
            "Color Table 13",
            "Color Table 14",
            "Color Table 15"});
            this.cbColorTableSelect.Location = new System.Drawing.Point(3, 546);
            this.cbColorTableSelect.Name = "cbColorTableSelect";
            this.cbColorTableSelect.Size = new System.Drawing.Size(121, 21);
            this.cbColorTableSelect.TabIndex = 16;
            this.cbColorTableSelect.SelectedIndexChanged += new System.EventHandler(this.cbColorTableSelect_SelectedIndexChanged);
            // 
            // nudFeedbackLEDBrightness
            // 
            this.nudFeedbackLEDBrightness.Location = new System.Drawing.Point(318, 1);
            this.nudFeedbackLEDBrightness.Name = "nudFeedbackLEDBrightness";
            this.nudFeedbackLEDBrightness.Size = new System.Drawing.Size(45, 20);
            this.nudFeedbackLEDBrightness.TabIndex = 18;
            this.nudFeedbackLEDBrightness.ValueChanged += new System.EventHandler(this.nudFeedbackLEDBrightness_ValueChanged);
            // 
            // nudFeedbackLEDDimFactor
            // 
            this.nudFeedbackLEDDimFactor.Location = new System.Drawing.Point(318, 25);
            this.nudFeedbackLEDDimFactor.Name = "nudFeedbackLEDDimFactor";
            this.nudFeedbackLEDDimFactor.Size = new System.Drawing.Size(45, 20);
            this.nudFeedbackLEDDimFactor.TabIndex = 19;
            this.nudFeedbackLEDDimFactor.ValueChanged += new System.EventHandler(this.nudFeedbackLEDDimFactor_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(215, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "LED Brightness [%]";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(215, 27);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(75, 13);
            this.label4.TabIndex = 21;
            this.label4.Text = "Dim Factor [%]";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "midimap";
            this.saveFileDialog1.Filter = "\"Midi Mappings|*.midimap|Alle Dateien|*.*\"";
            this.saveFileDialog1.Title = "Export Midi Mapping";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "midimap";
            this.openFileDialog1.Filter = "\"Midi Mappings|*.midimap|Alle Dateien|*.*\"";
            this.openFileDialog1.Title = "Import Midi Mapping";
            // 
            // lblReceivedData
            // 
            this.lblReceivedData.AutoSize = true;
            this.lblReceivedData.Location = new System.Drawing.Point(369, 37);
            this.lblReceivedData.Name = "lblReceivedData";
            this.lblReceivedData.Size = new System.Drawing.Size(77, 13);
            this.lblReceivedData.TabIndex = 25;
            this.lblReceivedData.Text = "Last received: ";
            // 
            // chkBox_DisableFeedback
            // 
            this.chkBox_DisableFeedback.AutoSize = true;
            this.chkBox_DisableFeedback.Location = new System.Drawing.Point(372, 4);
            this.chkBox_DisableFeedback.Name = "chkBox_DisableFeedback";
            this.chkBox_DisableFeedback.Size = new System.Drawing.Size(112, 17);
            this.chkBox_DisableFeedback.TabIndex = 26;
            this.chkBox_DisableFeedback.Text = "Disable Feedback";
            this.chkBox_DisableFeedback.UseVisualStyleBackColor = true;
            this.chkBox_DisableFeedback.CheckedChanged += new System.EventHandler(this.chkBox_DisableFeedback_CheckedChanged);
            // 
            // btnClear
            // 
            this.btnClear.Image = global::eucMidiMappingSettings.Properties.Resources.rubber24;
            this.btnClear.Location = new System.Drawing.Point(565, 3);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(32, 32);
            this.btnClear.TabIndex = 24;
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::eucMidiMappingSettings.Properties.Resources.save_24;
            this.btnExport.Location = new System.Drawing.Point(527, 3);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(32, 32);
            this.btnExport.TabIndex = 23;
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnImport
            // 
            this.btnImport.Image = global::eucMidiMappingSettings.Properties.Resources.if_Open_1493293_24;
            this.btnImport.Location = new System.Drawing.Point(489, 3);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(32, 32);
            this.btnImport.TabIndex = 22;
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // midiMappingDataBindingSource
            // 
            this.midiMappingDataBindingSource.AllowNew = false;
            // 
            // nudFeedbackMaxUpdateCount
            // 
            this.nudFeedbackMaxUpdateCount.Location = new System.Drawing.Point(318, 51);
            this.nudFeedbackMaxUpdateCount.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudFeedbackMaxUpdateCount.Name = "nudFeedbackMaxUpdateCount";
            this.nudFeedbackMaxUpdateCount.Size = new System.Drawing.Size(45, 20);
            this.nudFeedbackMaxUpdateCount.TabIndex = 27;
            this.nudFeedbackMaxUpdateCount.ValueChanged += new System.EventHandler(this.nudFeedbackMaxUpdateCount_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(215, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 13);
            this.label2.TabIndex = 28;
            this.label2.Text = "Max Update Count";
            // 
            // eucMidiMappingSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.nudFeedbackMaxUpdateCount);
            this.Controls.Add(this.chkBox_DisableFeedback);
            this.Controls.Add(this.lblReceivedData);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.nudFeedbackLEDDimFactor);
            this.Controls.Add(this.nudFeedbackLEDBrightness);
            this.Controls.Add(this.cbColorTableSelect);
            this.Controls.Add(this.dgvColorTable);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbDevice);
            this.Controls.Add(this.dgvInitData);
            this.Controls.Add(this.dgvMappingEntries);
            this.MinimumSize = new System.Drawing.Size(600, 1000);
            this.Name = "eucMidiMappingSettings";
            this.Size = new System.Drawing.Size(600, 1000);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMappingEntries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvInitData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvColorTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFeedbackLEDBrightness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFeedbackLEDDimFactor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.midiMappingInitialisationCommandBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorTableEntryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.midiMappingDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFeedbackMaxUpdateCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
 

        #endregion

        private System.Windows.Forms.ListDataGridView dgvMappingEntries;
        private System.Windows.Forms.ListDataGridView dgvInitData;
        private System.Windows.Forms.BindingSource midiMappingInitialisationCommandBindingSource;
        private System.Windows.Forms.ComboBox cbDevice;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.BindingSource colorTableEntryBindingSource;
        private System.Windows.Forms.DataGridView dgvColorTable;
        private System.Windows.Forms.ComboBox cbColorTableSelect;
        private System.Windows.Forms.NumericUpDown nudFeedbackLEDBrightness;
        private System.Windows.Forms.BindingSource midiMappingDataBindingSource;
        private System.Windows.Forms.NumericUpDown nudFeedbackLEDDimFactor;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Label lblReceivedData;
        private System.Windows.Forms.CheckBox chkBox_DisableFeedback;
        private System.Windows.Forms.NumericUpDown nudFeedbackMaxUpdateCount;
        private System.Windows.Forms.Label label2;
    }
}
