namespace EnigmaGUI
{
    partial class DeskButtonSettings
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeskButtonSettings));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lbCategory = new System.Windows.Forms.ListBox();
            this.lbGroup = new System.Windows.Forms.ListBox();
            this.lbPgm = new System.Windows.Forms.ListBox();
            this.chkBoxToggle = new System.Windows.Forms.CheckBox();
            this.tbBtnText = new System.Windows.Forms.TextBox();
            this.lblButtonText = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblStepTime = new System.Windows.Forms.Label();
            this.lblFadeTime = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cbTriggerSelect = new System.Windows.Forms.ComboBox();
            this.cbLayer = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblRepetitions = new System.Windows.Forms.Label();
            this.nudRepetitions = new System.Windows.Forms.NumericUpDown();
            this.lblDimmingLevel = new System.Windows.Forms.Label();
            this.nudDimmingLevel = new System.Windows.Forms.NumericUpDown();
            this.cbKillMode = new System.Windows.Forms.ComboBox();
            this.chkBoxIgnoreMasterDimmer = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.fudStepTime = new System.Windows.Forms.FractionalUpDown();
            this.fudFadeTime = new System.Windows.Forms.FractionalUpDown();
            this.colorComboBox1 = new norveMex.ColorComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkBoxIgnoreSpeedOverride = new System.Windows.Forms.CheckBox();
            this.pictureBoxModelImage = new System.Windows.Forms.PictureBox();
            this.deskButton1 = new DeskElements.DeskButton();
            ((System.ComponentModel.ISupportInitialize)(this.nudRepetitions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDimmingLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fudStepTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fudFadeTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelImage)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lbCategory
            // 
            resources.ApplyResources(this.lbCategory, "lbCategory");
            this.lbCategory.FormattingEnabled = true;
            this.lbCategory.Name = "lbCategory";
            this.lbCategory.SelectedValueChanged += new System.EventHandler(this.lbCategory_SelectedValueChanged);
            // 
            // lbGroup
            // 
            resources.ApplyResources(this.lbGroup, "lbGroup");
            this.lbGroup.DisplayMember = "Value";
            this.lbGroup.FormattingEnabled = true;
            this.lbGroup.Name = "lbGroup";
            this.lbGroup.SelectedValueChanged += new System.EventHandler(this.lbGroup_SelectedValueChanged);
            // 
            // lbPgm
            // 
            resources.ApplyResources(this.lbPgm, "lbPgm");
            this.lbPgm.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbPgm.FormattingEnabled = true;
            this.lbPgm.Name = "lbPgm";
            this.lbPgm.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.LbPgm_DrawItem);
            this.lbPgm.SelectedValueChanged += new System.EventHandler(this.lbPgm_SelectedValueChanged);
            // 
            // chkBoxToggle
            // 
            resources.ApplyResources(this.chkBoxToggle, "chkBoxToggle");
            this.chkBoxToggle.Name = "chkBoxToggle";
            this.chkBoxToggle.UseVisualStyleBackColor = true;
            this.chkBoxToggle.CheckedChanged += new System.EventHandler(this.chkBoxToggle_CheckedChanged);
            // 
            // tbBtnText
            // 
            resources.ApplyResources(this.tbBtnText, "tbBtnText");
            this.tbBtnText.Name = "tbBtnText";
            this.tbBtnText.TextChanged += new System.EventHandler(this.tbBtnText_TextChanged);
            // 
            // lblButtonText
            // 
            resources.ApplyResources(this.lblButtonText, "lblButtonText");
            this.lblButtonText.Name = "lblButtonText";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // lblStepTime
            // 
            resources.ApplyResources(this.lblStepTime, "lblStepTime");
            this.lblStepTime.Name = "lblStepTime";
            // 
            // lblFadeTime
            // 
            resources.ApplyResources(this.lblFadeTime, "lblFadeTime");
            this.lblFadeTime.Name = "lblFadeTime";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // cbTriggerSelect
            // 
            resources.ApplyResources(this.cbTriggerSelect, "cbTriggerSelect");
            this.cbTriggerSelect.DisplayMember = "Text";
            this.cbTriggerSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTriggerSelect.Name = "cbTriggerSelect";
            this.cbTriggerSelect.ValueMember = "Value";
            this.cbTriggerSelect.SelectedValueChanged += new System.EventHandler(this.cbTriggerSelect_SelectedValueChanged);
            // 
            // cbLayer
            // 
            resources.ApplyResources(this.cbLayer, "cbLayer");
            this.cbLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLayer.Name = "cbLayer";
            this.cbLayer.SelectedIndexChanged += new System.EventHandler(this.cbLayer_SelectedIndexChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // lblRepetitions
            // 
            resources.ApplyResources(this.lblRepetitions, "lblRepetitions");
            this.lblRepetitions.Name = "lblRepetitions";
            // 
            // nudRepetitions
            // 
            resources.ApplyResources(this.nudRepetitions, "nudRepetitions");
            this.nudRepetitions.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudRepetitions.Name = "nudRepetitions";
            this.nudRepetitions.ValueChanged += new System.EventHandler(this.nudRepetitions_ValueChanged);
            // 
            // lblDimmingLevel
            // 
            resources.ApplyResources(this.lblDimmingLevel, "lblDimmingLevel");
            this.lblDimmingLevel.Name = "lblDimmingLevel";
            // 
            // nudDimmingLevel
            // 
            resources.ApplyResources(this.nudDimmingLevel, "nudDimmingLevel");
            this.nudDimmingLevel.Name = "nudDimmingLevel";
            this.nudDimmingLevel.ValueChanged += new System.EventHandler(this.nudDimmingLevel_ValueChanged);
            // 
            // cbKillMode
            // 
            resources.ApplyResources(this.cbKillMode, "cbKillMode");
            this.cbKillMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKillMode.Name = "cbKillMode";
            this.cbKillMode.SelectedIndexChanged += new System.EventHandler(this.cbKillMode_SelectedIndexChanged);
            // 
            // chkBoxIgnoreMasterDimmer
            // 
            resources.ApplyResources(this.chkBoxIgnoreMasterDimmer, "chkBoxIgnoreMasterDimmer");
            this.chkBoxIgnoreMasterDimmer.Name = "chkBoxIgnoreMasterDimmer";
            this.chkBoxIgnoreMasterDimmer.UseVisualStyleBackColor = true;
            this.chkBoxIgnoreMasterDimmer.CheckedChanged += new System.EventHandler(this.chkBoxIgnoreMasterDimmer_CheckedChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // fudStepTime
            // 
            resources.ApplyResources(this.fudStepTime, "fudStepTime");
            this.fudStepTime.DecimalPlaces = 3;
            this.fudStepTime.Increment = new decimal(new int[] {
            25,
            0,
            0,
            196608});
            this.fudStepTime.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.fudStepTime.Mode = System.Windows.Forms.FractionalUpDown.EMode.ARBITRARY;
            this.fudStepTime.Name = "fudStepTime";
            this.fudStepTime.ValueChanged += new System.EventHandler(this.fudStepTime_ValueChanged);
            // 
            // fudFadeTime
            // 
            resources.ApplyResources(this.fudFadeTime, "fudFadeTime");
            this.fudFadeTime.DecimalPlaces = 3;
            this.fudFadeTime.Increment = new decimal(new int[] {
            25,
            0,
            0,
            196608});
            this.fudFadeTime.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.fudFadeTime.Mode = System.Windows.Forms.FractionalUpDown.EMode.ARBITRARY;
            this.fudFadeTime.Name = "fudFadeTime";
            this.fudFadeTime.ValueChanged += new System.EventHandler(this.fudFadeTime_ValueChanged);
            // 
            // colorComboBox1
            // 
            resources.ApplyResources(this.colorComboBox1, "colorComboBox1");
            this.colorComboBox1.BackColor = System.Drawing.SystemColors.Window;
            this.colorComboBox1.Color = System.Drawing.Color.White;
            this.colorComboBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.colorComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorComboBox1.FormattingEnabled = true;
            this.colorComboBox1.Items.AddRange(new object[] {
            resources.GetString("colorComboBox1.Items"),
            resources.GetString("colorComboBox1.Items1"),
            resources.GetString("colorComboBox1.Items2"),
            resources.GetString("colorComboBox1.Items3"),
            resources.GetString("colorComboBox1.Items4"),
            resources.GetString("colorComboBox1.Items5"),
            resources.GetString("colorComboBox1.Items6"),
            resources.GetString("colorComboBox1.Items7"),
            resources.GetString("colorComboBox1.Items8"),
            resources.GetString("colorComboBox1.Items9"),
            resources.GetString("colorComboBox1.Items10"),
            resources.GetString("colorComboBox1.Items11"),
            resources.GetString("colorComboBox1.Items12"),
            resources.GetString("colorComboBox1.Items13"),
            resources.GetString("colorComboBox1.Items14"),
            resources.GetString("colorComboBox1.Items15")});
            this.colorComboBox1.Name = "colorComboBox1";
            this.colorComboBox1.SelectedIndexChanged += new System.EventHandler(this.colorComboBox1_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // chkBoxIgnoreSpeedOverride
            // 
            resources.ApplyResources(this.chkBoxIgnoreSpeedOverride, "chkBoxIgnoreSpeedOverride");
            this.chkBoxIgnoreSpeedOverride.Name = "chkBoxIgnoreSpeedOverride";
            this.chkBoxIgnoreSpeedOverride.UseVisualStyleBackColor = true;
            this.chkBoxIgnoreSpeedOverride.CheckedChanged += new System.EventHandler(this.chkBoxIgnoreSpeedOverride_CheckedChanged);
            // 
            // pictureBoxModelImage
            // 
            resources.ApplyResources(this.pictureBoxModelImage, "pictureBoxModelImage");
            this.pictureBoxModelImage.Name = "pictureBoxModelImage";
            this.pictureBoxModelImage.TabStop = false;
            // 
            // deskButton1
            // 
            this.deskButton1.AllowDrop = true;
            resources.ApplyResources(this.deskButton1, "deskButton1");
            this.deskButton1.AssiIDText = "<88-88-0000>";
            this.deskButton1.AutoCheck = false;
            this.deskButton1.BackColor = System.Drawing.SystemColors.Control;
            this.deskButton1.BorderWidth = 2;
            this.deskButton1.ButtonIndex = -1;
            this.deskButton1.CategoryText = "<Category>";
            this.deskButton1.DisableCheckedChangedEvent = false;
            this.deskButton1.FeedbackColor = System.Drawing.Color.White;
            this.deskButton1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.deskButton1.GridPositionText = "";
            this.deskButton1.GroupText = "<Group>";
            this.deskButton1.Holded = false;
            this.deskButton1.InfoText = "";
            this.deskButton1.LayerText = "<Layer>";
            this.deskButton1.Mode = ProgramButtonSaveData.DeskButtonMode.Temporary;
            this.deskButton1.Name = "deskButton1";
            this.deskButton1.PaintMode = DeskElements.EDeskButtonPaintMode.DirectDraw;
            this.deskButton1.ProgramText = "<Program>";
            this.deskButton1.ShowGridPosition = false;
            this.deskButton1.SizeMode = DeskElements.EDeskButtonSizeMode.Size100x100;
            this.deskButton1.TriggerText = "<Trigger>";
            this.deskButton1.UseVisualStyleBackColor = true;
            this.deskButton1.CheckedChanged += new System.EventHandler(this.deskButton1_CheckedChanged);
            // 
            // DeskButtonSettings
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.pictureBoxModelImage);
            this.Controls.Add(this.chkBoxIgnoreSpeedOverride);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.deskButton1);
            this.Controls.Add(this.fudFadeTime);
            this.Controls.Add(this.fudStepTime);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.chkBoxIgnoreMasterDimmer);
            this.Controls.Add(this.cbKillMode);
            this.Controls.Add(this.nudDimmingLevel);
            this.Controls.Add(this.lblDimmingLevel);
            this.Controls.Add(this.lblRepetitions);
            this.Controls.Add(this.nudRepetitions);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.colorComboBox1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbLayer);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cbTriggerSelect);
            this.Controls.Add(this.lblFadeTime);
            this.Controls.Add(this.lblStepTime);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblButtonText);
            this.Controls.Add(this.tbBtnText);
            this.Controls.Add(this.chkBoxToggle);
            this.Controls.Add(this.lbPgm);
            this.Controls.Add(this.lbGroup);
            this.Controls.Add(this.lbCategory);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeskButtonSettings";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DeskButtonSettings_FormClosed);
            this.Load += new System.EventHandler(this.DeskButtonSettings_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.DeskButtonSettings_HelpRequested);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DeskButtonSettings_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.nudRepetitions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDimmingLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fudStepTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fudFadeTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ListBox lbCategory;
        private System.Windows.Forms.ListBox lbGroup;
        private System.Windows.Forms.ListBox lbPgm;
        private System.Windows.Forms.CheckBox chkBoxToggle;
        private System.Windows.Forms.TextBox tbBtnText;
        private System.Windows.Forms.Label lblButtonText;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblStepTime;
        private System.Windows.Forms.Label lblFadeTime;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbTriggerSelect;
        private System.Windows.Forms.ComboBox cbLayer;
        private System.Windows.Forms.Label label5;
        private norveMex.ColorComboBox colorComboBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblRepetitions;
        private System.Windows.Forms.NumericUpDown nudRepetitions;
        private System.Windows.Forms.Label lblDimmingLevel;
        private System.Windows.Forms.NumericUpDown nudDimmingLevel;
        private System.Windows.Forms.ComboBox cbKillMode;
        private System.Windows.Forms.CheckBox chkBoxIgnoreMasterDimmer;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.FractionalUpDown fudStepTime;
        private System.Windows.Forms.FractionalUpDown fudFadeTime;
        private DeskElements.DeskButton deskButton1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkBoxIgnoreSpeedOverride;
        private System.Windows.Forms.PictureBox pictureBoxModelImage;
    }
}
