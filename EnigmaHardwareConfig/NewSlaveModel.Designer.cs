namespace EnigmaHardwareConfig
    {
    partial class NewSlaveModel
        {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewSlaveModel));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ModelPicturBox = new System.Windows.Forms.PictureBox();
            this.cmsModelPicture = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.loadFromFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.tbBrand = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbModel = new System.Windows.Forms.TextBox();
            this.btnScripts = new System.Windows.Forms.Button();
            this.cbIsBuildinModel = new System.Windows.Forms.CheckBox();
            this.lblTimestamp = new System.Windows.Forms.Label();
            this.lblGUID = new System.Windows.Forms.Label();
            this.lblTiltAngle = new System.Windows.Forms.Label();
            this.lblPanAngle = new System.Windows.Forms.Label();
            this.nudTiltAngle = new System.Windows.Forms.NumericUpDown();
            this.nudPanAngle = new System.Windows.Forms.NumericUpDown();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnFunctionDuplicate = new System.Windows.Forms.Button();
            this.btnFunctionADD = new System.Windows.Forms.Button();
            this.dgvFunctions = new System.Windows.Forms.DataGridView();
            this.btnFunctionUP = new System.Windows.Forms.Button();
            this.btnFunctionDOWN = new System.Windows.Forms.Button();
            this.btnFunctionDELETE = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnFixedValueDuplicate = new System.Windows.Forms.Button();
            this.btnFixedValueADD = new System.Windows.Forms.Button();
            this.btnFixedValueUP = new System.Windows.Forms.Button();
            this.btnFixedValueDOWN = new System.Windows.Forms.Button();
            this.dgvFixedValues = new System.Windows.Forms.DataGridView();
            this.btnFixedValueDELETE = new System.Windows.Forms.Button();
            this.openFileDialogModelPicture = new System.Windows.Forms.OpenFileDialog();
            this.cmsImage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.imageBuildertoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeImageToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.colFunctionNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFunctionOffset = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFunctionImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.colFunctionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFunctionType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colFunctionZeroValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFunctionNumberType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colFunctionXFadeType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colFixedValuesImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.colFixedValuesName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFixedValuesFixed = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colFixedValuesValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFixedValuesMin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFixedValuesMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ModelPicturBox)).BeginInit();
            this.cmsModelPicture.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTiltAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPanAngle)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFunctions)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFixedValues)).BeginInit();
            this.cmsImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "1394177338_Up.png");
            this.imageList1.Images.SetKeyName(1, "1394177432_Down.png");
            this.imageList1.Images.SetKeyName(2, "1394177315_Erase.png");
            this.imageList1.Images.SetKeyName(3, "16x16_math-add-icon.png");
            this.imageList1.Images.SetKeyName(4, "16x16_math-minus-icon.png");
            this.imageList1.Images.SetKeyName(5, "Saki-NuoveXT-2-Actions-document-new.ico");
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel1.Controls.Add(this.groupBox2);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox3);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.ModelPicturBox);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.btnScripts);
            this.groupBox1.Controls.Add(this.cbIsBuildinModel);
            this.groupBox1.Controls.Add(this.lblTimestamp);
            this.groupBox1.Controls.Add(this.lblGUID);
            this.groupBox1.Controls.Add(this.lblTiltAngle);
            this.groupBox1.Controls.Add(this.lblPanAngle);
            this.groupBox1.Controls.Add(this.nudTiltAngle);
            this.groupBox1.Controls.Add(this.nudPanAngle);
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Controls.Add(this.btnOK);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // ModelPicturBox
            // 
            this.ModelPicturBox.ContextMenuStrip = this.cmsModelPicture;
            resources.ApplyResources(this.ModelPicturBox, "ModelPicturBox");
            this.ModelPicturBox.Name = "ModelPicturBox";
            this.ModelPicturBox.TabStop = false;
            // 
            // cmsModelPicture
            // 
            this.cmsModelPicture.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadFromFileToolStripMenuItem,
            this.removeImageToolStripMenuItem});
            this.cmsModelPicture.Name = "cmsModelPicture";
            resources.ApplyResources(this.cmsModelPicture, "cmsModelPicture");
            // 
            // loadFromFileToolStripMenuItem
            // 
            this.loadFromFileToolStripMenuItem.Name = "loadFromFileToolStripMenuItem";
            resources.ApplyResources(this.loadFromFileToolStripMenuItem, "loadFromFileToolStripMenuItem");
            this.loadFromFileToolStripMenuItem.Click += new System.EventHandler(this.LoadFromFileToolStripMenuItem_Click);
            // 
            // removeImageToolStripMenuItem
            // 
            this.removeImageToolStripMenuItem.Name = "removeImageToolStripMenuItem";
            resources.ApplyResources(this.removeImageToolStripMenuItem, "removeImageToolStripMenuItem");
            this.removeImageToolStripMenuItem.Click += new System.EventHandler(this.RemoveImageToolStripMenuItem_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.tbBrand);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.tbModel);
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbBrand
            // 
            resources.ApplyResources(this.tbBrand, "tbBrand");
            this.tbBrand.BackColor = System.Drawing.SystemColors.Window;
            this.tbBrand.Name = "tbBrand";
            this.tbBrand.TextChanged += new System.EventHandler(this.tbBrand_TextChanged);
            this.tbBrand.Validating += new System.ComponentModel.CancelEventHandler(this.tbBrand_Validating);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tbModel
            // 
            resources.ApplyResources(this.tbModel, "tbModel");
            this.tbModel.Name = "tbModel";
            this.tbModel.TextChanged += new System.EventHandler(this.tbModel_TextChanged);
            this.tbModel.Validating += new System.ComponentModel.CancelEventHandler(this.tbModel_Validating);
            // 
            // btnScripts
            // 
            resources.ApplyResources(this.btnScripts, "btnScripts");
            this.btnScripts.Name = "btnScripts";
            this.btnScripts.UseVisualStyleBackColor = true;
            this.btnScripts.Click += new System.EventHandler(this.btnScripts_Click);
            // 
            // cbIsBuildinModel
            // 
            resources.ApplyResources(this.cbIsBuildinModel, "cbIsBuildinModel");
            this.cbIsBuildinModel.Name = "cbIsBuildinModel";
            this.cbIsBuildinModel.UseVisualStyleBackColor = true;
            this.cbIsBuildinModel.CheckedChanged += new System.EventHandler(this.cbIsBuildinModel_CheckedChanged);
            // 
            // lblTimestamp
            // 
            resources.ApplyResources(this.lblTimestamp, "lblTimestamp");
            this.lblTimestamp.Name = "lblTimestamp";
            // 
            // lblGUID
            // 
            resources.ApplyResources(this.lblGUID, "lblGUID");
            this.lblGUID.Name = "lblGUID";
            // 
            // lblTiltAngle
            // 
            resources.ApplyResources(this.lblTiltAngle, "lblTiltAngle");
            this.lblTiltAngle.Name = "lblTiltAngle";
            // 
            // lblPanAngle
            // 
            resources.ApplyResources(this.lblPanAngle, "lblPanAngle");
            this.lblPanAngle.Name = "lblPanAngle";
            // 
            // nudTiltAngle
            // 
            resources.ApplyResources(this.nudTiltAngle, "nudTiltAngle");
            this.nudTiltAngle.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudTiltAngle.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudTiltAngle.Name = "nudTiltAngle";
            this.nudTiltAngle.Value = new decimal(new int[] {
            270,
            0,
            0,
            0});
            this.nudTiltAngle.ValueChanged += new System.EventHandler(this.nudTiltAngle_ValueChanged);
            this.nudTiltAngle.VisibleChanged += new System.EventHandler(this.nudTiltAngle_VisibleChanged);
            // 
            // nudPanAngle
            // 
            resources.ApplyResources(this.nudPanAngle, "nudPanAngle");
            this.nudPanAngle.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudPanAngle.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudPanAngle.Name = "nudPanAngle";
            this.nudPanAngle.Value = new decimal(new int[] {
            540,
            0,
            0,
            0});
            this.nudPanAngle.ValueChanged += new System.EventHandler(this.nudPanAngle_ValueChanged);
            this.nudPanAngle.VisibleChanged += new System.EventHandler(this.nudPanAngle_VisibleChanged);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.btnFunctionDuplicate);
            this.groupBox2.Controls.Add(this.btnFunctionADD);
            this.groupBox2.Controls.Add(this.dgvFunctions);
            this.groupBox2.Controls.Add(this.btnFunctionUP);
            this.groupBox2.Controls.Add(this.btnFunctionDOWN);
            this.groupBox2.Controls.Add(this.btnFunctionDELETE);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // btnFunctionDuplicate
            // 
            resources.ApplyResources(this.btnFunctionDuplicate, "btnFunctionDuplicate");
            this.btnFunctionDuplicate.Name = "btnFunctionDuplicate";
            this.btnFunctionDuplicate.UseVisualStyleBackColor = true;
            this.btnFunctionDuplicate.Click += new System.EventHandler(this.btnFunctionDuplicate_Click);
            // 
            // btnFunctionADD
            // 
            resources.ApplyResources(this.btnFunctionADD, "btnFunctionADD");
            this.btnFunctionADD.ImageList = this.imageList1;
            this.btnFunctionADD.Name = "btnFunctionADD";
            this.btnFunctionADD.UseVisualStyleBackColor = true;
            this.btnFunctionADD.Click += new System.EventHandler(this.btnFunctionADD_Click);
            // 
            // dgvFunctions
            // 
            this.dgvFunctions.AllowUserToAddRows = false;
            this.dgvFunctions.AllowUserToDeleteRows = false;
            this.dgvFunctions.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgvFunctions, "dgvFunctions");
            this.dgvFunctions.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvFunctions.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvFunctions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFunctions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFunctionNo,
            this.colFunctionOffset,
            this.colFunctionImage,
            this.colFunctionName,
            this.colFunctionType,
            this.colFunctionZeroValue,
            this.colFunctionNumberType,
            this.colFunctionXFadeType});
            this.dgvFunctions.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvFunctions.MultiSelect = false;
            this.dgvFunctions.Name = "dgvFunctions";
            this.dgvFunctions.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
            this.dgvFunctions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvFunctions.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFunctions_CellEndEdit);
            this.dgvFunctions.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFunctions_CellEnter);
            this.dgvFunctions.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvFunctions_CellMouseClick);
            this.dgvFunctions.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvFunctions_CellValidating);
            this.dgvFunctions.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvFunctions_CurrentCellDirtyStateChanged);
            this.dgvFunctions.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvFunctions_EditingControlShowing);
            this.dgvFunctions.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFunctions_RowEnter);
            // 
            // btnFunctionUP
            // 
            resources.ApplyResources(this.btnFunctionUP, "btnFunctionUP");
            this.btnFunctionUP.ImageList = this.imageList1;
            this.btnFunctionUP.Name = "btnFunctionUP";
            this.btnFunctionUP.UseVisualStyleBackColor = true;
            this.btnFunctionUP.Click += new System.EventHandler(this.btnFunctionUP_Click);
            // 
            // btnFunctionDOWN
            // 
            resources.ApplyResources(this.btnFunctionDOWN, "btnFunctionDOWN");
            this.btnFunctionDOWN.ImageList = this.imageList1;
            this.btnFunctionDOWN.Name = "btnFunctionDOWN";
            this.btnFunctionDOWN.UseVisualStyleBackColor = true;
            this.btnFunctionDOWN.Click += new System.EventHandler(this.btnFunctionDOWN_Click);
            // 
            // btnFunctionDELETE
            // 
            resources.ApplyResources(this.btnFunctionDELETE, "btnFunctionDELETE");
            this.btnFunctionDELETE.ImageList = this.imageList1;
            this.btnFunctionDELETE.Name = "btnFunctionDELETE";
            this.btnFunctionDELETE.UseVisualStyleBackColor = true;
            this.btnFunctionDELETE.Click += new System.EventHandler(this.btnFunctionDELETE_Click);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.btnFixedValueDuplicate);
            this.groupBox3.Controls.Add(this.btnFixedValueADD);
            this.groupBox3.Controls.Add(this.btnFixedValueUP);
            this.groupBox3.Controls.Add(this.btnFixedValueDOWN);
            this.groupBox3.Controls.Add(this.dgvFixedValues);
            this.groupBox3.Controls.Add(this.btnFixedValueDELETE);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // btnFixedValueDuplicate
            // 
            resources.ApplyResources(this.btnFixedValueDuplicate, "btnFixedValueDuplicate");
            this.btnFixedValueDuplicate.Name = "btnFixedValueDuplicate";
            this.btnFixedValueDuplicate.UseVisualStyleBackColor = true;
            this.btnFixedValueDuplicate.Click += new System.EventHandler(this.btnFixedValueDuplicate_Click);
            // 
            // btnFixedValueADD
            // 
            resources.ApplyResources(this.btnFixedValueADD, "btnFixedValueADD");
            this.btnFixedValueADD.ImageList = this.imageList1;
            this.btnFixedValueADD.Name = "btnFixedValueADD";
            this.btnFixedValueADD.UseVisualStyleBackColor = true;
            this.btnFixedValueADD.Click += new System.EventHandler(this.btnFixedValueADD_Click);
            // 
            // btnFixedValueUP
            // 
            resources.ApplyResources(this.btnFixedValueUP, "btnFixedValueUP");
            this.btnFixedValueUP.ImageList = this.imageList1;
            this.btnFixedValueUP.Name = "btnFixedValueUP";
            this.btnFixedValueUP.UseVisualStyleBackColor = true;
            this.btnFixedValueUP.Click += new System.EventHandler(this.btnFixedValueUP_Click);
            // 
            // btnFixedValueDOWN
            // 
            resources.ApplyResources(this.btnFixedValueDOWN, "btnFixedValueDOWN");
            this.btnFixedValueDOWN.ImageList = this.imageList1;
            this.btnFixedValueDOWN.Name = "btnFixedValueDOWN";
            this.btnFixedValueDOWN.UseVisualStyleBackColor = true;
            this.btnFixedValueDOWN.Click += new System.EventHandler(this.btnFixedValueDOWN_Click);
            // 
            // dgvFixedValues
            // 
            this.dgvFixedValues.AllowUserToAddRows = false;
            this.dgvFixedValues.AllowUserToDeleteRows = false;
            this.dgvFixedValues.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgvFixedValues, "dgvFixedValues");
            this.dgvFixedValues.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvFixedValues.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFixedValues.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFixedValuesImage,
            this.colFixedValuesName,
            this.colFixedValuesFixed,
            this.colFixedValuesValue,
            this.colFixedValuesMin,
            this.colFixedValuesMax});
            this.dgvFixedValues.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvFixedValues.MultiSelect = false;
            this.dgvFixedValues.Name = "dgvFixedValues";
            this.dgvFixedValues.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvFixedValues.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvFixedValues_CellBeginEdit);
            this.dgvFixedValues.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFixedValues_CellEndEdit);
            this.dgvFixedValues.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvFixedValues_CellMouseClick);
            this.dgvFixedValues.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvFixedValues_CellValidating);
            this.dgvFixedValues.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFixedValues_CellValueChanged);
            this.dgvFixedValues.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvFixedValues_CurrentCellDirtyStateChanged);
            this.dgvFixedValues.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvFixedValues_DataError);
            this.dgvFixedValues.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvFixedValues_EditingControlShowing);
            this.dgvFixedValues.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFixedValues_RowEnter);
            this.dgvFixedValues.EnabledChanged += new System.EventHandler(this.dgvFixedValues_EnabledChanged);
            // 
            // btnFixedValueDELETE
            // 
            resources.ApplyResources(this.btnFixedValueDELETE, "btnFixedValueDELETE");
            this.btnFixedValueDELETE.ImageList = this.imageList1;
            this.btnFixedValueDELETE.Name = "btnFixedValueDELETE";
            this.btnFixedValueDELETE.UseVisualStyleBackColor = true;
            this.btnFixedValueDELETE.Click += new System.EventHandler(this.btnFixedValueDELETE_Click);
            // 
            // openFileDialogModelPicture
            // 
            this.openFileDialogModelPicture.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialogModelPicture, "openFileDialogModelPicture");
            // 
            // cmsImage
            // 
            this.cmsImage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.imageBuildertoolStripMenuItem,
            this.removeImageToolStripMenuItem1});
            this.cmsImage.Name = "cmsFixedFunctionPicture";
            resources.ApplyResources(this.cmsImage, "cmsImage");
            // 
            // imageBuildertoolStripMenuItem
            // 
            this.imageBuildertoolStripMenuItem.Name = "imageBuildertoolStripMenuItem";
            resources.ApplyResources(this.imageBuildertoolStripMenuItem, "imageBuildertoolStripMenuItem");
            this.imageBuildertoolStripMenuItem.Click += new System.EventHandler(this.imageBuildertoolStripMenuItem_Click);
            // 
            // removeImageToolStripMenuItem1
            // 
            this.removeImageToolStripMenuItem1.Name = "removeImageToolStripMenuItem1";
            resources.ApplyResources(this.removeImageToolStripMenuItem1, "removeImageToolStripMenuItem1");
            this.removeImageToolStripMenuItem1.Click += new System.EventHandler(this.removeImageToolStripMenuItem1_Click);
            // 
            // colFunctionNo
            // 
            resources.ApplyResources(this.colFunctionNo, "colFunctionNo");
            this.colFunctionNo.Name = "colFunctionNo";
            this.colFunctionNo.ReadOnly = true;
            this.colFunctionNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colFunctionOffset
            // 
            resources.ApplyResources(this.colFunctionOffset, "colFunctionOffset");
            this.colFunctionOffset.Name = "colFunctionOffset";
            this.colFunctionOffset.ReadOnly = true;
            this.colFunctionOffset.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colFunctionOffset.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colFunctionImage
            // 
            this.colFunctionImage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.colFunctionImage, "colFunctionImage");
            this.colFunctionImage.Name = "colFunctionImage";
            this.colFunctionImage.ReadOnly = true;
            // 
            // colFunctionName
            // 
            this.colFunctionName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.Format = "0";
            dataGridViewCellStyle1.NullValue = "0";
            this.colFunctionName.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.colFunctionName, "colFunctionName");
            this.colFunctionName.MaxInputLength = 64;
            this.colFunctionName.Name = "colFunctionName";
            this.colFunctionName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colFunctionType
            // 
            dataGridViewCellStyle2.Format = "0";
            dataGridViewCellStyle2.NullValue = "0";
            this.colFunctionType.DefaultCellStyle = dataGridViewCellStyle2;
            this.colFunctionType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.colFunctionType, "colFunctionType");
            this.colFunctionType.Name = "colFunctionType";
            this.colFunctionType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // colFunctionZeroValue
            // 
            dataGridViewCellStyle3.Format = "0";
            dataGridViewCellStyle3.NullValue = "0";
            this.colFunctionZeroValue.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.colFunctionZeroValue, "colFunctionZeroValue");
            this.colFunctionZeroValue.MaxInputLength = 5;
            this.colFunctionZeroValue.Name = "colFunctionZeroValue";
            this.colFunctionZeroValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colFunctionNumberType
            // 
            this.colFunctionNumberType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.colFunctionNumberType, "colFunctionNumberType");
            this.colFunctionNumberType.Name = "colFunctionNumberType";
            // 
            // colFunctionXFadeType
            // 
            this.colFunctionXFadeType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.colFunctionXFadeType, "colFunctionXFadeType");
            this.colFunctionXFadeType.Name = "colFunctionXFadeType";
            // 
            // colFixedValuesImage
            // 
            this.colFixedValuesImage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.NullValue = "System.Drawing.Bitmap";
            this.colFixedValuesImage.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.colFixedValuesImage, "colFixedValuesImage");
            this.colFixedValuesImage.Name = "colFixedValuesImage";
            this.colFixedValuesImage.ReadOnly = true;
            // 
            // colFixedValuesName
            // 
            resources.ApplyResources(this.colFixedValuesName, "colFixedValuesName");
            this.colFixedValuesName.MaxInputLength = 20;
            this.colFixedValuesName.Name = "colFixedValuesName";
            // 
            // colFixedValuesFixed
            // 
            this.colFixedValuesFixed.FalseValue = "0";
            this.colFixedValuesFixed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.colFixedValuesFixed, "colFixedValuesFixed");
            this.colFixedValuesFixed.Name = "colFixedValuesFixed";
            this.colFixedValuesFixed.TrueValue = "1";
            // 
            // colFixedValuesValue
            // 
            dataGridViewCellStyle5.Format = "0";
            dataGridViewCellStyle5.NullValue = "0";
            this.colFixedValuesValue.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.colFixedValuesValue, "colFixedValuesValue");
            this.colFixedValuesValue.MaxInputLength = 5;
            this.colFixedValuesValue.Name = "colFixedValuesValue";
            // 
            // colFixedValuesMin
            // 
            dataGridViewCellStyle6.Format = "0";
            dataGridViewCellStyle6.NullValue = "0";
            this.colFixedValuesMin.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.colFixedValuesMin, "colFixedValuesMin");
            this.colFixedValuesMin.MaxInputLength = 5;
            this.colFixedValuesMin.Name = "colFixedValuesMin";
            this.colFixedValuesMin.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colFixedValuesMin.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colFixedValuesMax
            // 
            dataGridViewCellStyle7.Format = "0";
            dataGridViewCellStyle7.NullValue = "0";
            this.colFixedValuesMax.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.colFixedValuesMax, "colFixedValuesMax");
            this.colFixedValuesMax.MaxInputLength = 5;
            this.colFixedValuesMax.Name = "colFixedValuesMax";
            // 
            // NewSlaveModel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "NewSlaveModel";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NewSlaveModel_FormClosing);
            this.Load += new System.EventHandler(this.NewSlaveModel_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.NewSlaveModel_Paint);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ModelPicturBox)).EndInit();
            this.cmsModelPicture.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTiltAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPanAngle)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFunctions)).EndInit();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFixedValues)).EndInit();
            this.cmsImage.ResumeLayout(false);
            this.ResumeLayout(false);

            }

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cbIsBuildinModel;
        private System.Windows.Forms.Label lblTimestamp;
        private System.Windows.Forms.Label lblGUID;
        private System.Windows.Forms.Label lblTiltAngle;
        private System.Windows.Forms.Label lblPanAngle;
        private System.Windows.Forms.NumericUpDown nudTiltAngle;
        private System.Windows.Forms.NumericUpDown nudPanAngle;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbModel;
        private System.Windows.Forms.TextBox tbBrand;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnFunctionDuplicate;
        private System.Windows.Forms.Button btnFunctionADD;
        private System.Windows.Forms.DataGridView dgvFunctions;
        private System.Windows.Forms.Button btnFunctionUP;
        private System.Windows.Forms.Button btnFunctionDOWN;
        private System.Windows.Forms.Button btnFunctionDELETE;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnFixedValueDuplicate;
        private System.Windows.Forms.Button btnFixedValueADD;
        private System.Windows.Forms.Button btnFixedValueUP;
        private System.Windows.Forms.Button btnFixedValueDOWN;
        private System.Windows.Forms.DataGridView dgvFixedValues;
        private System.Windows.Forms.Button btnFixedValueDELETE;
        private System.Windows.Forms.Button btnScripts;
        private System.Windows.Forms.PictureBox ModelPicturBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.OpenFileDialog openFileDialogModelPicture;
        private System.Windows.Forms.ContextMenuStrip cmsModelPicture;
        private System.Windows.Forms.ToolStripMenuItem loadFromFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeImageToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip cmsImage;
        private System.Windows.Forms.ToolStripMenuItem removeImageToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem imageBuildertoolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFunctionNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFunctionOffset;
        private System.Windows.Forms.DataGridViewImageColumn colFunctionImage;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFunctionName;
        private System.Windows.Forms.DataGridViewComboBoxColumn colFunctionType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFunctionZeroValue;
        private System.Windows.Forms.DataGridViewComboBoxColumn colFunctionNumberType;
        private System.Windows.Forms.DataGridViewComboBoxColumn colFunctionXFadeType;
        private System.Windows.Forms.DataGridViewImageColumn colFixedValuesImage;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFixedValuesName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colFixedValuesFixed;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFixedValuesValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFixedValuesMin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFixedValuesMax;
        }
    }
