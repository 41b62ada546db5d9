namespace allaNix
{
    partial class ProgramEdit
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgramEdit));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvValueView = new System.Windows.Forms.DataGridView();
            this.toolStripPGMEdit = new System.Windows.Forms.ToolStrip();
            this.tsButton_PGMPrev = new System.Windows.Forms.ToolStripButton();
            this.tsButton_PGMNext = new System.Windows.Forms.ToolStripButton();
            this.tsButton_PGMNew = new System.Windows.Forms.ToolStripButton();
            this.tsButton_PGMRename = new System.Windows.Forms.ToolStripButton();
            this.tsButton_PGMDuplicate = new System.Windows.Forms.ToolStripButton();
            this.tsButton_PGMDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsWideSpacer1 = new System.Windows.Forms.ToolStripButton();
            this.tsButton_PGMStepPrev = new System.Windows.Forms.ToolStripButton();
            this.tsButton_PGMStepNext = new System.Windows.Forms.ToolStripButton();
            this.tsButton_PGMStepNew = new System.Windows.Forms.ToolStripButton();
            this.tsButton_PGMStepDelete = new System.Windows.Forms.ToolStripButton();
            this.tsButton_PGMStepClear = new System.Windows.Forms.ToolStripButton();
            this.tsButton_PGMStepUp = new System.Windows.Forms.ToolStripButton();
            this.tsButton_PGMStepDown = new System.Windows.Forms.ToolStripButton();
            this.tsWideSpacer2 = new System.Windows.Forms.ToolStripButton();
            this.tsNud_PGMStepPresetTime = new iuToolstripNumericUpDown.ToolstripNumericUpDown();
            this.tsNud_PGMStepPresetFade = new iuToolstripNumericUpDown.ToolstripNumericUpDown();
            this.tsNud_PGMNextStep = new iuToolstripNumericUpDown.ToolstripNumericUpDown();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripSeparator();
            this.lblValueViewSelectInfo = new System.Windows.Forms.Label();
            this.timerActualDMXValuesToDGV = new System.Windows.Forms.Timer(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.fud_PGM_PreviewFade = new System.Windows.Forms.FractionalUpDown();
            this.fud_PGM_PreviewStep = new System.Windows.Forms.FractionalUpDown();
            this.lblPGMPreviewDimmingLevel = new System.Windows.Forms.Label();
            this.nud_PGM_PreviewDimmingLevel = new System.Windows.Forms.NumericUpDown();
            this.lblPGMPreviewRepetitions = new System.Windows.Forms.Label();
            this.nud_PGM_PreviewRepetitions = new System.Windows.Forms.NumericUpDown();
            this.lbl_PGM_PreviewFade = new System.Windows.Forms.Label();
            this.lbl_PGM_PreviewStep = new System.Windows.Forms.Label();
            this.cb_PGM_PreviewIgnoreFadeAtPause = new System.Windows.Forms.CheckBox();
            this.cbButton_PGM_PreviewPlay = new System.Windows.Forms.CheckBox();
            this.imageListPlayPause = new System.Windows.Forms.ImageList(this.components);
            this.cbButton_PGM_PreviewOutput = new System.Windows.Forms.CheckBox();
            this.imageListOutput = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxPreviewTriggerSelect = new System.Windows.Forms.ComboBox();
            this.clb3dMouseAxisSelect = new System.Windows.Forms.CheckedListBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.cb_ShowInactiveValues = new System.Windows.Forms.CheckBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.lblDragToButton = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbPgm = new System.Windows.Forms.ListBox();
            this.lbGroup = new System.Windows.Forms.ListBox();
            this.lbCategory = new System.Windows.Forms.ListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lbStep = new System.Windows.Forms.ListBox();
            this.btnShowUsages = new System.Windows.Forms.Button();
            this.deskButton1 = new DeskElements.DeskButton();
            this.pictureBoxModel = new System.Windows.Forms.PictureBox();
            this.tmrValueTick = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgvValueView)).BeginInit();
            this.toolStripPGMEdit.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fud_PGM_PreviewFade)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fud_PGM_PreviewStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_PGM_PreviewDimmingLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_PGM_PreviewRepetitions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModel)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvValueView
            // 
            this.dgvValueView.AllowUserToAddRows = false;
            this.dgvValueView.AllowUserToDeleteRows = false;
            this.dgvValueView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            this.dgvValueView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dgvValueView, "dgvValueView");
            this.dgvValueView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvValueView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.DimGray;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvValueView.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvValueView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvValueView.EnableHeadersVisualStyles = false;
            this.dgvValueView.Name = "dgvValueView";
            this.dgvValueView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvValueView.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvValueView.RowTemplate.Height = 35;
            this.dgvValueView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvValueView.ShowEditingIcon = false;
            this.dgvValueView.ShowRowErrors = false;
            this.dgvValueView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvValueView_CellClick);
            this.dgvValueView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvValueView_CellMouseClick);
            this.dgvValueView.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgvValueView_ColumnWidthChanged);
            this.dgvValueView.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvValueView_RowHeaderMouseClick);
            this.dgvValueView.SelectionChanged += new System.EventHandler(this.dgvValueView_SelectionChanged);
            this.dgvValueView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvValueView_KeyDown);
            // 
            // toolStripPGMEdit
            // 
            this.toolStripPGMEdit.AllowItemReorder = true;
            resources.ApplyResources(this.toolStripPGMEdit, "toolStripPGMEdit");
            this.toolStripPGMEdit.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStripPGMEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsButton_PGMPrev,
            this.tsButton_PGMNext,
            this.tsButton_PGMNew,
            this.tsButton_PGMRename,
            this.tsButton_PGMDuplicate,
            this.tsButton_PGMDelete,
            this.toolStripSeparator4,
            this.tsWideSpacer1,
            this.tsButton_PGMStepPrev,
            this.tsButton_PGMStepNext,
            this.tsButton_PGMStepNew,
            this.tsButton_PGMStepDelete,
            this.tsButton_PGMStepClear,
            this.tsButton_PGMStepUp,
            this.tsButton_PGMStepDown,
            this.tsWideSpacer2,
            this.tsNud_PGMStepPresetTime,
            this.tsNud_PGMStepPresetFade,
            this.tsNud_PGMNextStep,
            this.toolStripButton2});
            this.toolStripPGMEdit.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripPGMEdit.Name = "toolStripPGMEdit";
            // 
            // tsButton_PGMPrev
            // 
            this.tsButton_PGMPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsButton_PGMPrev, "tsButton_PGMPrev");
            this.tsButton_PGMPrev.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tsButton_PGMPrev.MergeIndex = 1;
            this.tsButton_PGMPrev.Name = "tsButton_PGMPrev";
            this.tsButton_PGMPrev.Click += new System.EventHandler(this.tsButton_PGMPrev_Click);
            // 
            // tsButton_PGMNext
            // 
            this.tsButton_PGMNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsButton_PGMNext, "tsButton_PGMNext");
            this.tsButton_PGMNext.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tsButton_PGMNext.MergeIndex = 1;
            this.tsButton_PGMNext.Name = "tsButton_PGMNext";
            this.tsButton_PGMNext.Click += new System.EventHandler(this.tsButton_PGMNext_Click);
            // 
            // tsButton_PGMNew
            // 
            this.tsButton_PGMNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsButton_PGMNew, "tsButton_PGMNew");
            this.tsButton_PGMNew.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tsButton_PGMNew.Name = "tsButton_PGMNew";
            this.tsButton_PGMNew.Click += new System.EventHandler(this.tsButton_PGMNew_Click);
            // 
            // tsButton_PGMRename
            // 
            this.tsButton_PGMRename.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsButton_PGMRename, "tsButton_PGMRename");
            this.tsButton_PGMRename.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tsButton_PGMRename.Name = "tsButton_PGMRename";
            this.tsButton_PGMRename.Click += new System.EventHandler(this.tsButton_PGMRename_Click);
            // 
            // tsButton_PGMDuplicate
            // 
            this.tsButton_PGMDuplicate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsButton_PGMDuplicate, "tsButton_PGMDuplicate");
            this.tsButton_PGMDuplicate.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tsButton_PGMDuplicate.Name = "tsButton_PGMDuplicate";
            this.tsButton_PGMDuplicate.Click += new System.EventHandler(this.tsButton_PGMDuplicate_Click);
            // 
            // tsButton_PGMDelete
            // 
            this.tsButton_PGMDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsButton_PGMDelete, "tsButton_PGMDelete");
            this.tsButton_PGMDelete.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tsButton_PGMDelete.Name = "tsButton_PGMDelete";
            this.tsButton_PGMDelete.Click += new System.EventHandler(this.tsButton_PGMDelete_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // tsWideSpacer1
            // 
            resources.ApplyResources(this.tsWideSpacer1, "tsWideSpacer1");
            this.tsWideSpacer1.AutoToolTip = false;
            this.tsWideSpacer1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.tsWideSpacer1.Name = "tsWideSpacer1";
            // 
            // tsButton_PGMStepPrev
            // 
            this.tsButton_PGMStepPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsButton_PGMStepPrev, "tsButton_PGMStepPrev");
            this.tsButton_PGMStepPrev.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tsButton_PGMStepPrev.MergeIndex = 2;
            this.tsButton_PGMStepPrev.Name = "tsButton_PGMStepPrev";
            this.tsButton_PGMStepPrev.Click += new System.EventHandler(this.tsButton_PGMStepPrev_Click);
            // 
            // tsButton_PGMStepNext
            // 
            this.tsButton_PGMStepNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsButton_PGMStepNext, "tsButton_PGMStepNext");
            this.tsButton_PGMStepNext.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tsButton_PGMStepNext.MergeIndex = 2;
            this.tsButton_PGMStepNext.Name = "tsButton_PGMStepNext";
            this.tsButton_PGMStepNext.Click += new System.EventHandler(this.tsButton_PGMStepNext_Click);
            // 
            // tsButton_PGMStepNew
            // 
            this.tsButton_PGMStepNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsButton_PGMStepNew, "tsButton_PGMStepNew");
            this.tsButton_PGMStepNew.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tsButton_PGMStepNew.Name = "tsButton_PGMStepNew";
            this.tsButton_PGMStepNew.Click += new System.EventHandler(this.tsButton_PGMStepNew_Click);
            // 
            // tsButton_PGMStepDelete
            // 
            this.tsButton_PGMStepDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsButton_PGMStepDelete, "tsButton_PGMStepDelete");
            this.tsButton_PGMStepDelete.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tsButton_PGMStepDelete.Name = "tsButton_PGMStepDelete";
            this.tsButton_PGMStepDelete.Click += new System.EventHandler(this.tsButton_PGMStepDelete_Click);
            // 
            // tsButton_PGMStepClear
            // 
            this.tsButton_PGMStepClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsButton_PGMStepClear, "tsButton_PGMStepClear");
            this.tsButton_PGMStepClear.Name = "tsButton_PGMStepClear";
            this.tsButton_PGMStepClear.Click += new System.EventHandler(this.tsButton_PGMStepClear_Click);
            // 
            // tsButton_PGMStepUp
            // 
            this.tsButton_PGMStepUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsButton_PGMStepUp, "tsButton_PGMStepUp");
            this.tsButton_PGMStepUp.Name = "tsButton_PGMStepUp";
            this.tsButton_PGMStepUp.Click += new System.EventHandler(this.TsButton_PGMStepUp_Click);
            // 
            // tsButton_PGMStepDown
            // 
            this.tsButton_PGMStepDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsButton_PGMStepDown, "tsButton_PGMStepDown");
            this.tsButton_PGMStepDown.Name = "tsButton_PGMStepDown";
            this.tsButton_PGMStepDown.Click += new System.EventHandler(this.TsButton_PGMStepDown_Click);
            // 
            // tsWideSpacer2
            // 
            resources.ApplyResources(this.tsWideSpacer2, "tsWideSpacer2");
            this.tsWideSpacer2.AutoToolTip = false;
            this.tsWideSpacer2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.tsWideSpacer2.Name = "tsWideSpacer2";
            // 
            // tsNud_PGMStepPresetTime
            // 
            this.tsNud_PGMStepPresetTime.AutoToolTip = true;
            this.tsNud_PGMStepPresetTime.DecimalPlaces = 3;
            this.tsNud_PGMStepPresetTime.Increment = new decimal(new int[] {
            25,
            0,
            0,
            196608});
            this.tsNud_PGMStepPresetTime.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tsNud_PGMStepPresetTime.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.tsNud_PGMStepPresetTime.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tsNud_PGMStepPresetTime.Name = "tsNud_PGMStepPresetTime";
            this.tsNud_PGMStepPresetTime.ReadOnly = false;
            resources.ApplyResources(this.tsNud_PGMStepPresetTime, "tsNud_PGMStepPresetTime");
            this.tsNud_PGMStepPresetTime.Value = new decimal(new int[] {
            500,
            0,
            0,
            196608});
            this.tsNud_PGMStepPresetTime.ValueChanged += new System.EventHandler(this.tsNud_PGMStepPresetTime_ValueChanged);
            // 
            // tsNud_PGMStepPresetFade
            // 
            this.tsNud_PGMStepPresetFade.AutoToolTip = true;
            this.tsNud_PGMStepPresetFade.DecimalPlaces = 3;
            this.tsNud_PGMStepPresetFade.Increment = new decimal(new int[] {
            25,
            0,
            0,
            196608});
            this.tsNud_PGMStepPresetFade.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tsNud_PGMStepPresetFade.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.tsNud_PGMStepPresetFade.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tsNud_PGMStepPresetFade.Name = "tsNud_PGMStepPresetFade";
            this.tsNud_PGMStepPresetFade.ReadOnly = false;
            resources.ApplyResources(this.tsNud_PGMStepPresetFade, "tsNud_PGMStepPresetFade");
            this.tsNud_PGMStepPresetFade.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tsNud_PGMStepPresetFade.ValueChanged += new System.EventHandler(this.tsNud_PGMStepPresetFade_ValueChanged);
            // 
            // tsNud_PGMNextStep
            // 
            this.tsNud_PGMNextStep.AutoToolTip = true;
            this.tsNud_PGMNextStep.DecimalPlaces = 0;
            this.tsNud_PGMNextStep.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tsNud_PGMNextStep.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tsNud_PGMNextStep.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.tsNud_PGMNextStep.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tsNud_PGMNextStep.Name = "tsNud_PGMNextStep";
            this.tsNud_PGMNextStep.ReadOnly = false;
            resources.ApplyResources(this.tsNud_PGMNextStep, "tsNud_PGMNextStep");
            this.tsNud_PGMNextStep.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tsNud_PGMNextStep.ValueChanged += new System.EventHandler(this.tsNud_PGMNextStep_ValueChanged);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Name = "toolStripButton2";
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            // 
            // lblValueViewSelectInfo
            // 
            resources.ApplyResources(this.lblValueViewSelectInfo, "lblValueViewSelectInfo");
            this.lblValueViewSelectInfo.Name = "lblValueViewSelectInfo";
            // 
            // timerActualDMXValuesToDGV
            // 
            this.timerActualDMXValuesToDGV.Enabled = true;
            this.timerActualDMXValuesToDGV.Interval = 25;
            this.timerActualDMXValuesToDGV.Tick += new System.EventHandler(this.timerActualDMXValuesToDGV_Tick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.fud_PGM_PreviewFade);
            this.groupBox1.Controls.Add(this.fud_PGM_PreviewStep);
            this.groupBox1.Controls.Add(this.lblPGMPreviewDimmingLevel);
            this.groupBox1.Controls.Add(this.nud_PGM_PreviewDimmingLevel);
            this.groupBox1.Controls.Add(this.lblPGMPreviewRepetitions);
            this.groupBox1.Controls.Add(this.nud_PGM_PreviewRepetitions);
            this.groupBox1.Controls.Add(this.lbl_PGM_PreviewFade);
            this.groupBox1.Controls.Add(this.lbl_PGM_PreviewStep);
            this.groupBox1.Controls.Add(this.cb_PGM_PreviewIgnoreFadeAtPause);
            this.groupBox1.Controls.Add(this.cbButton_PGM_PreviewPlay);
            this.groupBox1.Controls.Add(this.cbButton_PGM_PreviewOutput);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comboBoxPreviewTriggerSelect);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // fud_PGM_PreviewFade
            // 
            this.fud_PGM_PreviewFade.DecimalPlaces = 3;
            resources.ApplyResources(this.fud_PGM_PreviewFade, "fud_PGM_PreviewFade");
            this.fud_PGM_PreviewFade.Increment = new decimal(new int[] {
            25,
            0,
            0,
            196608});
            this.fud_PGM_PreviewFade.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.fud_PGM_PreviewFade.Mode = System.Windows.Forms.FractionalUpDown.EMode.ARBITRARY;
            this.fud_PGM_PreviewFade.Name = "fud_PGM_PreviewFade";
            this.fud_PGM_PreviewFade.ValueChanged += new System.EventHandler(this.fud_PGM_PreviewFade_ValueChanged);
            // 
            // fud_PGM_PreviewStep
            // 
            this.fud_PGM_PreviewStep.DecimalPlaces = 3;
            resources.ApplyResources(this.fud_PGM_PreviewStep, "fud_PGM_PreviewStep");
            this.fud_PGM_PreviewStep.Increment = new decimal(new int[] {
            25,
            0,
            0,
            196608});
            this.fud_PGM_PreviewStep.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.fud_PGM_PreviewStep.Mode = System.Windows.Forms.FractionalUpDown.EMode.ARBITRARY;
            this.fud_PGM_PreviewStep.Name = "fud_PGM_PreviewStep";
            this.fud_PGM_PreviewStep.ValueChanged += new System.EventHandler(this.fud_PGM_PreviewStep_ValueChanged);
            // 
            // lblPGMPreviewDimmingLevel
            // 
            resources.ApplyResources(this.lblPGMPreviewDimmingLevel, "lblPGMPreviewDimmingLevel");
            this.lblPGMPreviewDimmingLevel.Name = "lblPGMPreviewDimmingLevel";
            // 
            // nud_PGM_PreviewDimmingLevel
            // 
            resources.ApplyResources(this.nud_PGM_PreviewDimmingLevel, "nud_PGM_PreviewDimmingLevel");
            this.nud_PGM_PreviewDimmingLevel.Name = "nud_PGM_PreviewDimmingLevel";
            this.nud_PGM_PreviewDimmingLevel.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nud_PGM_PreviewDimmingLevel.ValueChanged += new System.EventHandler(this.nud_PGM_PreviewDimmingLevel_ValueChanged);
            // 
            // lblPGMPreviewRepetitions
            // 
            resources.ApplyResources(this.lblPGMPreviewRepetitions, "lblPGMPreviewRepetitions");
            this.lblPGMPreviewRepetitions.Name = "lblPGMPreviewRepetitions";
            // 
            // nud_PGM_PreviewRepetitions
            // 
            resources.ApplyResources(this.nud_PGM_PreviewRepetitions, "nud_PGM_PreviewRepetitions");
            this.nud_PGM_PreviewRepetitions.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nud_PGM_PreviewRepetitions.Name = "nud_PGM_PreviewRepetitions";
            this.nud_PGM_PreviewRepetitions.ValueChanged += new System.EventHandler(this.nud_PGM_PreviewRepetitions_ValueChanged);
            // 
            // lbl_PGM_PreviewFade
            // 
            resources.ApplyResources(this.lbl_PGM_PreviewFade, "lbl_PGM_PreviewFade");
            this.lbl_PGM_PreviewFade.Name = "lbl_PGM_PreviewFade";
            // 
            // lbl_PGM_PreviewStep
            // 
            resources.ApplyResources(this.lbl_PGM_PreviewStep, "lbl_PGM_PreviewStep");
            this.lbl_PGM_PreviewStep.Name = "lbl_PGM_PreviewStep";
            // 
            // cb_PGM_PreviewIgnoreFadeAtPause
            // 
            resources.ApplyResources(this.cb_PGM_PreviewIgnoreFadeAtPause, "cb_PGM_PreviewIgnoreFadeAtPause");
            this.cb_PGM_PreviewIgnoreFadeAtPause.Name = "cb_PGM_PreviewIgnoreFadeAtPause";
            this.cb_PGM_PreviewIgnoreFadeAtPause.UseVisualStyleBackColor = true;
            this.cb_PGM_PreviewIgnoreFadeAtPause.CheckedChanged += new System.EventHandler(this.cb_PGM_PreviewIgnoreFadeAtPause_CheckedChanged);
            // 
            // cbButton_PGM_PreviewPlay
            // 
            resources.ApplyResources(this.cbButton_PGM_PreviewPlay, "cbButton_PGM_PreviewPlay");
            this.cbButton_PGM_PreviewPlay.ImageList = this.imageListPlayPause;
            this.cbButton_PGM_PreviewPlay.Name = "cbButton_PGM_PreviewPlay";
            this.cbButton_PGM_PreviewPlay.UseVisualStyleBackColor = true;
            this.cbButton_PGM_PreviewPlay.CheckedChanged += new System.EventHandler(this.cbButton_PGM_PreviewPlay_CheckedChanged);
            // 
            // imageListPlayPause
            // 
            this.imageListPlayPause.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListPlayPause.ImageStream")));
            this.imageListPlayPause.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListPlayPause.Images.SetKeyName(0, "Pause32");
            this.imageListPlayPause.Images.SetKeyName(1, "Play32");
            // 
            // cbButton_PGM_PreviewOutput
            // 
            resources.ApplyResources(this.cbButton_PGM_PreviewOutput, "cbButton_PGM_PreviewOutput");
            this.cbButton_PGM_PreviewOutput.ImageList = this.imageListOutput;
            this.cbButton_PGM_PreviewOutput.Name = "cbButton_PGM_PreviewOutput";
            this.cbButton_PGM_PreviewOutput.UseVisualStyleBackColor = true;
            this.cbButton_PGM_PreviewOutput.CheckedChanged += new System.EventHandler(this.cbButton_PGM_PreviewOutput_CheckedChanged);
            // 
            // imageListOutput
            // 
            this.imageListOutput.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListOutput.ImageStream")));
            this.imageListOutput.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListOutput.Images.SetKeyName(0, "icons8-Light Off_100.png");
            this.imageListOutput.Images.SetKeyName(1, "icons8-Light On_100.png");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBoxPreviewTriggerSelect
            // 
            this.comboBoxPreviewTriggerSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxPreviewTriggerSelect, "comboBoxPreviewTriggerSelect");
            this.comboBoxPreviewTriggerSelect.Name = "comboBoxPreviewTriggerSelect";
            this.comboBoxPreviewTriggerSelect.SelectedIndexChanged += new System.EventHandler(this.comboBoxPreviewTriggerSelect_SelectedIndexChanged);
            // 
            // clb3dMouseAxisSelect
            // 
            resources.ApplyResources(this.clb3dMouseAxisSelect, "clb3dMouseAxisSelect");
            this.clb3dMouseAxisSelect.CheckOnClick = true;
            this.clb3dMouseAxisSelect.Items.AddRange(new object[] {
            resources.GetString("clb3dMouseAxisSelect.Items"),
            resources.GetString("clb3dMouseAxisSelect.Items1"),
            resources.GetString("clb3dMouseAxisSelect.Items2")});
            this.clb3dMouseAxisSelect.Name = "clb3dMouseAxisSelect";
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            // 
            // cb_ShowInactiveValues
            // 
            resources.ApplyResources(this.cb_ShowInactiveValues, "cb_ShowInactiveValues");
            this.cb_ShowInactiveValues.Name = "cb_ShowInactiveValues";
            this.cb_ShowInactiveValues.UseVisualStyleBackColor = true;
            this.cb_ShowInactiveValues.CheckedChanged += new System.EventHandler(this.cb_ShowInactiveValues_CheckedChanged);
            // 
            // btnExport
            // 
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Name = "btnExport";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // lblDragToButton
            // 
            resources.ApplyResources(this.lblDragToButton, "lblDragToButton");
            this.lblDragToButton.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDragToButton.Name = "lblDragToButton";
            this.lblDragToButton.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.lblDragToButton_QueryContinueDrag);
            this.lblDragToButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblDragToButton_MouseDown);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lbPgm
            // 
            this.lbPgm.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.lbPgm, "lbPgm");
            this.lbPgm.FormattingEnabled = true;
            this.lbPgm.Name = "lbPgm";
            this.lbPgm.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.LbPgm_DrawItem);
            this.lbPgm.SelectedIndexChanged += new System.EventHandler(this.lbPgm_SelectedIndexChanged);
            // 
            // lbGroup
            // 
            this.lbGroup.DisplayMember = "Value";
            resources.ApplyResources(this.lbGroup, "lbGroup");
            this.lbGroup.FormattingEnabled = true;
            this.lbGroup.Name = "lbGroup";
            this.lbGroup.SelectedIndexChanged += new System.EventHandler(this.lbGroup_SelectedIndexChanged);
            // 
            // lbCategory
            // 
            resources.ApplyResources(this.lbCategory, "lbCategory");
            this.lbCategory.FormattingEnabled = true;
            this.lbCategory.Name = "lbCategory";
            this.lbCategory.SelectedIndexChanged += new System.EventHandler(this.lbCategory_SelectedIndexChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // lbStep
            // 
            this.lbStep.AllowDrop = true;
            resources.ApplyResources(this.lbStep, "lbStep");
            this.lbStep.FormattingEnabled = true;
            this.lbStep.Name = "lbStep";
            this.lbStep.SelectedIndexChanged += new System.EventHandler(this.lbStep_SelectedIndexChanged);
            this.lbStep.DragDrop += new System.Windows.Forms.DragEventHandler(this.LbStep_DragDrop);
            this.lbStep.DragOver += new System.Windows.Forms.DragEventHandler(this.LbStep_DragOver);
            this.lbStep.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LbStep_MouseDown);
            // 
            // btnShowUsages
            // 
            resources.ApplyResources(this.btnShowUsages, "btnShowUsages");
            this.btnShowUsages.Name = "btnShowUsages";
            this.btnShowUsages.UseVisualStyleBackColor = true;
            this.btnShowUsages.Click += new System.EventHandler(this.btnShowUsages_Click);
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
            this.deskButton1.SizeMode = DeskElements.EDeskButtonSizeMode.Size100x80;
            this.deskButton1.TriggerText = "<Trigger>";
            this.deskButton1.UseVisualStyleBackColor = true;
            // 
            // pictureBoxModel
            // 
            resources.ApplyResources(this.pictureBoxModel, "pictureBoxModel");
            this.pictureBoxModel.Name = "pictureBoxModel";
            this.pictureBoxModel.TabStop = false;
            // 
            // tmrValueTick
            // 
            this.tmrValueTick.Enabled = true;
            this.tmrValueTick.Interval = 20;
            this.tmrValueTick.Tick += new System.EventHandler(this.tmrValueTick_Tick);
            // 
            // ProgramEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxModel);
            this.Controls.Add(this.btnShowUsages);
            this.Controls.Add(this.deskButton1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lbStep);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbPgm);
            this.Controls.Add(this.lbGroup);
            this.Controls.Add(this.lbCategory);
            this.Controls.Add(this.lblDragToButton);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.cb_ShowInactiveValues);
            this.Controls.Add(this.clb3dMouseAxisSelect);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblValueViewSelectInfo);
            this.Controls.Add(this.toolStripPGMEdit);
            this.Controls.Add(this.dgvValueView);
            this.DoubleBuffered = true;
            this.Name = "ProgramEdit";
            this.Load += new System.EventHandler(this.ProgamEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvValueView)).EndInit();
            this.toolStripPGMEdit.ResumeLayout(false);
            this.toolStripPGMEdit.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fud_PGM_PreviewFade)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fud_PGM_PreviewStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_PGM_PreviewDimmingLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_PGM_PreviewRepetitions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
