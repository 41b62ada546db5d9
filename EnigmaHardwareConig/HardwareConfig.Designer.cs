namespace EnigmaHardwareConig
{
    partial class HardwareConfig
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HardwareConfig));
            this.tabControlMaster = new System.Windows.Forms.TabControl();
            this.tabPageModels = new System.Windows.Forms.TabPage();
            this.lblModelInfo = new System.Windows.Forms.Label();
            this.pbModelImage = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tbFilterAllModels = new System.Windows.Forms.TextBox();
            this.tvModels = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabPageUsedModels = new System.Windows.Forms.TabPage();
            this.lblUsedModelInfo = new System.Windows.Forms.Label();
            this.pbUsedModelImage = new System.Windows.Forms.PictureBox();
            this.tvUsedModels = new System.Windows.Forms.TreeView();
            this.tabPageInterface = new System.Windows.Forms.TabPage();
            this.tvInterfaces = new System.Windows.Forms.TreeView();
            this.btnInterfaceSearch = new System.Windows.Forms.Button();
            this.tvDMXConfig = new System.Windows.Forms.TreeView();
            this.contextMenuStripDMXLine = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.LineLöschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LineNachObenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LineNachUntenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LineBearbeitenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnUebernehmen = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.contextMenuStripDMXSlave = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SlaveLöschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SlaveNachObenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SlaveNachUntenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SlaveAnAdresseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dummyDamitPfeilSichtbarIstToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SlaveKopierenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.SlaveReversePanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SlaveReverseTiltToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.dMXKonfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dmxConfigTextExportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dmxConfigDruckenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dmxConfigBearbeitenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dmxConfigReorganisierenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modelNeuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bearbeitenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dublizierenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modelLöschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modelImportierenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exportierenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.markiertesModellToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alleUserModelleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.komplettBackupAlleAlsZIPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buildinModelszipGenerierenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zuordnungenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripDMXSlaveFunction = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.tbDMXNodeInfo = new System.Windows.Forms.TextBox();
            this.toolTipDMXConfigNode = new System.Windows.Forms.ToolTip(this.components);
            this.btnDMXConfigUP = new System.Windows.Forms.Button();
            this.btnDMXConfigCOLLAPSE = new System.Windows.Forms.Button();
            this.btnDMXConfigDOWN = new System.Windows.Forms.Button();
            this.btnDMXConfigEXPAND = new System.Windows.Forms.Button();
            this.btnDMXConfigDELETE = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pictureBoxLock = new System.Windows.Forms.PictureBox();
            this.cynerelDIPSwitch1 = new eucDIPSwitch.DIPSwitch();
            this.tabControlUniverses = new System.Windows.Forms.TabControl();
            this.tabUniversesOUT = new System.Windows.Forms.TabPage();
            this.panelHardwareTest = new System.Windows.Forms.Panel();
            this.tabPageUniversesIN = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.contextMenuStripArtNetInterface = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.programIPSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tbHardwareTestValue = new torroRa.TrackBarWithValue();
            this.lblChannelTest = new System.Windows.Forms.Label();
            this.tmrChannelTestBlink = new System.Windows.Forms.Timer(this.components);
            this.tabControlMaster.SuspendLayout();
            this.tabPageModels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbModelImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabPageUsedModels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbUsedModelImage)).BeginInit();
            this.tabPageInterface.SuspendLayout();
            this.contextMenuStripDMXLine.SuspendLayout();
            this.contextMenuStripDMXSlave.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLock)).BeginInit();
            this.tabControlUniverses.SuspendLayout();
            this.tabUniversesOUT.SuspendLayout();
            this.panelHardwareTest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.contextMenuStripArtNetInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbHardwareTestValue)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlMaster
            // 
            this.tabControlMaster.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlMaster.Controls.Add(this.tabPageModels);
            this.tabControlMaster.Controls.Add(this.tabPageUsedModels);
            this.tabControlMaster.Controls.Add(this.tabPageInterface);
            this.tabControlMaster.Location = new System.Drawing.Point(3, 4);
            this.tabControlMaster.Name = "tabControlMaster";
            this.tabControlMaster.SelectedIndex = 0;
            this.tabControlMaster.Size = new System.Drawing.Size(407, 501);
            this.tabControlMaster.TabIndex = 0;
            this.tabControlMaster.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlMaster_Selected);
            // 
            // tabPageModels
            // 
            this.tabPageModels.Controls.Add(this.lblModelInfo);
            this.tabPageModels.Controls.Add(this.pbModelImage);
            this.tabPageModels.Controls.Add(this.pictureBox1);
            this.tabPageModels.Controls.Add(this.tbFilterAllModels);
            this.tabPageModels.Controls.Add(this.tvModels);
            this.tabPageModels.Location = new System.Drawing.Point(4, 22);
            this.tabPageModels.Name = "tabPageModels";
            this.tabPageModels.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageModels.Size = new System.Drawing.Size(399, 475);
            this.tabPageModels.TabIndex = 0;
            this.tabPageModels.Text = "All Models";
            this.tabPageModels.UseVisualStyleBackColor = true;
            // 
            // lblModelInfo
            // 
            this.lblModelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblModelInfo.AutoSize = true;
            this.lblModelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModelInfo.Location = new System.Drawing.Point(113, 370);
            this.lblModelInfo.Name = "lblModelInfo";
            this.lblModelInfo.Size = new System.Drawing.Size(67, 16);
            this.lblModelInfo.TabIndex = 4;
            this.lblModelInfo.Text = "ModelInfo";
            // 
            // pbModelImage
            // 
            this.pbModelImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbModelImage.Location = new System.Drawing.Point(6, 369);
            this.pbModelImage.Name = "pbModelImage";
            this.pbModelImage.Size = new System.Drawing.Size(100, 100);
            this.pbModelImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbModelImage.TabIndex = 3;
            this.pbModelImage.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::EnigmaHardwareConfig.Properties.Resources.search_20;
            this.pictureBox1.Location = new System.Drawing.Point(6, 7);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // tbFilterAllModels
            // 
            this.tbFilterAllModels.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFilterAllModels.Location = new System.Drawing.Point(26, 7);
            this.tbFilterAllModels.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.tbFilterAllModels.Name = "tbFilterAllModels";
            this.tbFilterAllModels.Size = new System.Drawing.Size(367, 20);
            this.tbFilterAllModels.TabIndex = 1;
            this.tbFilterAllModels.TextChanged += new System.EventHandler(this.tbFilterAllModels_TextChanged);
            // 
            // tvModels
            // 
            this.tvModels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvModels.HotTracking = true;
            this.tvModels.Location = new System.Drawing.Point(6, 33);
            this.tvModels.Name = "tvModels";
            this.tvModels.ShowNodeToolTips = true;
            this.tvModels.Size = new System.Drawing.Size(387, 330);
            this.tvModels.StateImageList = this.imageList1;
            this.tvModels.TabIndex = 0;
            this.tvModels.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvSlaves_ItemDrag);
            this.tvModels.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvModels_AfterSelect);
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
            // 
            // tabPageUsedModels
            // 
            this.tabPageUsedModels.BackColor = System.Drawing.Color.Transparent;
            this.tabPageUsedModels.Controls.Add(this.lblUsedModelInfo);
            this.tabPageUsedModels.Controls.Add(this.pbUsedModelImage);
            this.tabPageUsedModels.Controls.Add(this.tvUsedModels);
            this.tabPageUsedModels.Location = new System.Drawing.Point(4, 22);
            this.tabPageUsedModels.Name = "tabPageUsedModels";
            this.tabPageUsedModels.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUsedModels.Size = new System.Drawing.Size(399, 475);
            this.tabPageUsedModels.TabIndex = 2;
            this.tabPageUsedModels.Text = "Used Models";
            // 
            // lblUsedModelInfo
            // 
            this.lblUsedModelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblUsedModelInfo.AutoSize = true;
            this.lblUsedModelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUsedModelInfo.Location = new System.Drawing.Point(113, 373);
            this.lblUsedModelInfo.Name = "lblUsedModelInfo";
            this.lblUsedModelInfo.Size = new System.Drawing.Size(67, 16);
            this.lblUsedModelInfo.TabIndex = 6;
            this.lblUsedModelInfo.Text = "ModelInfo";
            // 
            // pbUsedModelImage
            // 
            this.pbUsedModelImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbUsedModelImage.Location = new System.Drawing.Point(6, 372);
            this.pbUsedModelImage.Name = "pbUsedModelImage";
            this.pbUsedModelImage.Size = new System.Drawing.Size(100, 100);
            this.pbUsedModelImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbUsedModelImage.TabIndex = 5;
            this.pbUsedModelImage.TabStop = false;
            // 
            // tvUsedModels
            // 
            this.tvUsedModels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvUsedModels.HotTracking = true;
            this.tvUsedModels.Location = new System.Drawing.Point(6, 6);
            this.tvUsedModels.Name = "tvUsedModels";
            this.tvUsedModels.ShowNodeToolTips = true;
            this.tvUsedModels.Size = new System.Drawing.Size(398, 360);
            this.tvUsedModels.TabIndex = 1;
            this.tvUsedModels.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvUsedModels_ItemDrag);
            this.tvUsedModels.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TvUsedModels_AfterSelect);
            // 
            // tabPageInterface
            // 
            this.tabPageInterface.Controls.Add(this.tvInterfaces);
            this.tabPageInterface.Controls.Add(this.btnInterfaceSearch);
            this.tabPageInterface.Location = new System.Drawing.Point(4, 22);
            this.tabPageInterface.Name = "tabPageInterface";
            this.tabPageInterface.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageInterface.Size = new System.Drawing.Size(399, 475);
            this.tabPageInterface.TabIndex = 1;
            this.tabPageInterface.Text = "Interface";
            this.tabPageInterface.UseVisualStyleBackColor = true;
            // 
            // tvInterfaces
            // 
            this.tvInterfaces.AllowDrop = true;
            this.tvInterfaces.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvInterfaces.HideSelection = false;
            this.tvInterfaces.HotTracking = true;
            this.tvInterfaces.Location = new System.Drawing.Point(6, 6);
            this.tvInterfaces.Name = "tvInterfaces";
            this.tvInterfaces.ShowNodeToolTips = true;
            this.tvInterfaces.Size = new System.Drawing.Size(398, 434);
            this.tvInterfaces.TabIndex = 1;
            this.tvInterfaces.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvInterfaces_ItemDrag);
            // 
            // btnInterfaceSearch
            // 
            this.btnInterfaceSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnInterfaceSearch.Location = new System.Drawing.Point(6, 446);
            this.btnInterfaceSearch.Name = "btnInterfaceSearch";
            this.btnInterfaceSearch.Size = new System.Drawing.Size(124, 23);
            this.btnInterfaceSearch.TabIndex = 2;
            this.btnInterfaceSearch.Text = "Interface suchen...";
            this.btnInterfaceSearch.UseVisualStyleBackColor = true;
            this.btnInterfaceSearch.Click += new System.EventHandler(this.btnInterfaceSearch_Click);
            // 
            // tvDMXConfig
            // 
            this.tvDMXConfig.AllowDrop = true;
            this.tvDMXConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvDMXConfig.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tvDMXConfig.HideSelection = false;
            this.tvDMXConfig.HotTracking = true;
            this.tvDMXConfig.Location = new System.Drawing.Point(3, 3);
            this.tvDMXConfig.Name = "tvDMXConfig";
            this.tvDMXConfig.ShowNodeToolTips = true;
            this.tvDMXConfig.Size = new System.Drawing.Size(387, 319);
            this.tvDMXConfig.TabIndex = 1;
            this.tvDMXConfig.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvDMXConfig_ItemDrag);
            this.tvDMXConfig.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvDMXConfig_AfterSelect);
            this.tvDMXConfig.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvDMXConfig_NodeMouseClick);
            this.tvDMXConfig.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvDMXConfig_DragDrop);
            this.tvDMXConfig.DragOver += new System.Windows.Forms.DragEventHandler(this.tvDMXConfig_DragOver);
            this.tvDMXConfig.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvDMXConfig_KeyDown);
            // 
            // contextMenuStripDMXLine
            // 
            this.contextMenuStripDMXLine.Enabled = false;
            this.contextMenuStripDMXLine.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LineLöschenToolStripMenuItem,
            this.LineNachObenToolStripMenuItem,
            this.LineNachUntenToolStripMenuItem,
            this.LineBearbeitenToolStripMenuItem});
            this.contextMenuStripDMXLine.Name = "contextMenuStrip1";
            this.contextMenuStripDMXLine.Size = new System.Drawing.Size(138, 92);
            this.contextMenuStripDMXLine.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripDMXConfig_Opening);
            // 
            // LineLöschenToolStripMenuItem
            // 
            this.LineLöschenToolStripMenuItem.Enabled = false;
            this.LineLöschenToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("LineLöschenToolStripMenuItem.Image")));
            this.LineLöschenToolStripMenuItem.Name = "LineLöschenToolStripMenuItem";
            this.LineLöschenToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.LineLöschenToolStripMenuItem.Text = "Löschen";
            this.LineLöschenToolStripMenuItem.Click += new System.EventHandler(this.löschenToolStripMenuItem_Click);
            // 
            // LineNachObenToolStripMenuItem
            // 
            this.LineNachObenToolStripMenuItem.Enabled = false;
            this.LineNachObenToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("LineNachObenToolStripMenuItem.Image")));
            this.LineNachObenToolStripMenuItem.Name = "LineNachObenToolStripMenuItem";
            this.LineNachObenToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.LineNachObenToolStripMenuItem.Text = "Nach Oben";
            this.LineNachObenToolStripMenuItem.Click += new System.EventHandler(this.nachObenToolStripMenuItem_Click);
            // 
            // LineNachUntenToolStripMenuItem
            // 
            this.LineNachUntenToolStripMenuItem.Enabled = false;
            this.LineNachUntenToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("LineNachUntenToolStripMenuItem.Image")));
            this.LineNachUntenToolStripMenuItem.Name = "LineNachUntenToolStripMenuItem";
            this.LineNachUntenToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.LineNachUntenToolStripMenuItem.Text = "Nach Unten";
            this.LineNachUntenToolStripMenuItem.Click += new System.EventHandler(this.nachUntenToolStripMenuItem_Click);
            // 
            // LineBearbeitenToolStripMenuItem
            // 
            this.LineBearbeitenToolStripMenuItem.Enabled = false;
            this.LineBearbeitenToolStripMenuItem.Image = global::EnigmaHardwareConfig.Properties.Resources.icons8_einstellungen_16;
            this.LineBearbeitenToolStripMenuItem.Name = "LineBearbeitenToolStripMenuItem";
            this.LineBearbeitenToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.LineBearbeitenToolStripMenuItem.Text = "Bearbeiten";
            this.LineBearbeitenToolStripMenuItem.Click += new System.EventHandler(this.LineBearbeitenToolStripMenuItem_Click);
            // 
            // btnUebernehmen
            // 
            this.btnUebernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUebernehmen.AutoSize = true;
            this.btnUebernehmen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnUebernehmen.Location = new System.Drawing.Point(710, 538);
            this.btnUebernehmen.Name = "btnUebernehmen";
            this.btnUebernehmen.Size = new System.Drawing.Size(78, 23);
            this.btnUebernehmen.TabIndex = 3;
            this.btnUebernehmen.Text = "Übernehmen";
            this.btnUebernehmen.UseVisualStyleBackColor = true;
            this.btnUebernehmen.Click += new System.EventHandler(this.btnUebernehmen_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.AutoSize = true;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(794, 538);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(78, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Schließen";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // contextMenuStripDMXSlave
            // 
            this.contextMenuStripDMXSlave.Enabled = false;
            this.contextMenuStripDMXSlave.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SlaveLöschenToolStripMenuItem,
            this.SlaveNachObenToolStripMenuItem,
            this.SlaveNachUntenToolStripMenuItem,
            this.SlaveAnAdresseToolStripMenuItem,
            this.SlaveKopierenToolStripMenuItem,
            this.toolStripSeparator2,
            this.SlaveReversePanToolStripMenuItem,
            this.SlaveReverseTiltToolStripMenuItem});
            this.contextMenuStripDMXSlave.Name = "contextMenuStrip1";
            this.contextMenuStripDMXSlave.Size = new System.Drawing.Size(191, 164);
            this.contextMenuStripDMXSlave.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStripDMXSlave_Closed);
            // 
            // SlaveLöschenToolStripMenuItem
            // 
            this.SlaveLöschenToolStripMenuItem.Enabled = false;
            this.SlaveLöschenToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("SlaveLöschenToolStripMenuItem.Image")));
            this.SlaveLöschenToolStripMenuItem.Name = "SlaveLöschenToolStripMenuItem";
            this.SlaveLöschenToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.SlaveLöschenToolStripMenuItem.Text = "Löschen";
            this.SlaveLöschenToolStripMenuItem.Click += new System.EventHandler(this.SlaveLöschenToolStripMenuItem_Click);
            // 
            // SlaveNachObenToolStripMenuItem
            // 
            this.SlaveNachObenToolStripMenuItem.Enabled = false;
            this.SlaveNachObenToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("SlaveNachObenToolStripMenuItem.Image")));
            this.SlaveNachObenToolStripMenuItem.Name = "SlaveNachObenToolStripMenuItem";
            this.SlaveNachObenToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.SlaveNachObenToolStripMenuItem.Text = "Nach Oben";
            this.SlaveNachObenToolStripMenuItem.Click += new System.EventHandler(this.SlaveNachObenToolStripMenuItem_Click);
            // 
            // SlaveNachUntenToolStripMenuItem
            // 
            this.SlaveNachUntenToolStripMenuItem.Enabled = false;
            this.SlaveNachUntenToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("SlaveNachUntenToolStripMenuItem.Image")));
            this.SlaveNachUntenToolStripMenuItem.Name = "SlaveNachUntenToolStripMenuItem";
            this.SlaveNachUntenToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.SlaveNachUntenToolStripMenuItem.Text = "Nach Unten";
            this.SlaveNachUntenToolStripMenuItem.Click += new System.EventHandler(this.SlaveNachUntenToolStripMenuItem_Click);
            // 
            // SlaveAnAdresseToolStripMenuItem
            // 
            this.SlaveAnAdresseToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dummyDamitPfeilSichtbarIstToolStripMenuItem});
            this.SlaveAnAdresseToolStripMenuItem.Enabled = false;
            this.SlaveAnAdresseToolStripMenuItem.Name = "SlaveAnAdresseToolStripMenuItem";
            this.SlaveAnAdresseToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.SlaveAnAdresseToolStripMenuItem.Text = "Verschiebe an Adresse";
            this.SlaveAnAdresseToolStripMenuItem.DropDownOpening += new System.EventHandler(this.SlaveAnAdresseToolStripMenuItem_DropDownOpening);
            // 
            // dummyDamitPfeilSichtbarIstToolStripMenuItem
            // 
            this.dummyDamitPfeilSichtbarIstToolStripMenuItem.Name = "dummyDamitPfeilSichtbarIstToolStripMenuItem";
            this.dummyDamitPfeilSichtbarIstToolStripMenuItem.Size = new System.Drawing.Size(305, 22);
            this.dummyDamitPfeilSichtbarIstToolStripMenuItem.Text = "dummyDamitPfeilBeimErstenMalSichtbarIst";
            // 
            // SlaveKopierenToolStripMenuItem
            // 
            this.SlaveKopierenToolStripMenuItem.Enabled = false;
            this.SlaveKopierenToolStripMenuItem.Name = "SlaveKopierenToolStripMenuItem";
            this.SlaveKopierenToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.SlaveKopierenToolStripMenuItem.Text = "Kopieren...";
            this.SlaveKopierenToolStripMenuItem.Click += new System.EventHandler(this.SlaveKopierenToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(187, 6);
            // 
            // SlaveReversePanToolStripMenuItem
            // 
            this.SlaveReversePanToolStripMenuItem.CheckOnClick = true;
            this.SlaveReversePanToolStripMenuItem.Enabled = false;
            this.SlaveReversePanToolStripMenuItem.Name = "SlaveReversePanToolStripMenuItem";
            this.SlaveReversePanToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.SlaveReversePanToolStripMenuItem.Text = "Reverse Pan";
            this.SlaveReversePanToolStripMenuItem.Click += new System.EventHandler(this.SlaveReversePanToolStripMenuItem_Click);
            // 
            // SlaveReverseTiltToolStripMenuItem
            // 
            this.SlaveReverseTiltToolStripMenuItem.CheckOnClick = true;
            this.SlaveReverseTiltToolStripMenuItem.Enabled = false;
            this.SlaveReverseTiltToolStripMenuItem.Name = "SlaveReverseTiltToolStripMenuItem";
            this.SlaveReverseTiltToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.SlaveReverseTiltToolStripMenuItem.Text = "Reverse Tilt";
            this.SlaveReverseTiltToolStripMenuItem.Click += new System.EventHandler(this.SlaveReverseTiltToolStripMenuItem_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dMXKonfigurationToolStripMenuItem,
            this.modelToolStripMenuItem,
            this.zuordnungenToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(884, 24);
            this.menuStrip1.TabIndex = 6;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // dMXKonfigurationToolStripMenuItem
            // 
            this.dMXKonfigurationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dmxConfigTextExportToolStripMenuItem,
            this.dmxConfigDruckenToolStripMenuItem,
            this.dmxConfigBearbeitenToolStripMenuItem,
            this.dmxConfigReorganisierenToolStripMenuItem});
            this.dMXKonfigurationToolStripMenuItem.Name = "dMXKonfigurationToolStripMenuItem";
            this.dMXKonfigurationToolStripMenuItem.Size = new System.Drawing.Size(92, 20);
            this.dMXKonfigurationToolStripMenuItem.Text = "Konfiguration";
            // 
            // dmxConfigTextExportToolStripMenuItem
            // 
            this.dmxConfigTextExportToolStripMenuItem.Name = "dmxConfigTextExportToolStripMenuItem";
            this.dmxConfigTextExportToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.dmxConfigTextExportToolStripMenuItem.Text = "CSV Export...";
            this.dmxConfigTextExportToolStripMenuItem.Click += new System.EventHandler(this.dmxConfigTextExportToolStripMenuItem_Click);
            // 
            // dmxConfigDruckenToolStripMenuItem
            // 
            this.dmxConfigDruckenToolStripMenuItem.Name = "dmxConfigDruckenToolStripMenuItem";
            this.dmxConfigDruckenToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.dmxConfigDruckenToolStripMenuItem.Text = "Drucken...";
            this.dmxConfigDruckenToolStripMenuItem.Click += new System.EventHandler(this.dmxConfigDruckenToolStripMenuItem_Click);
            // 
            // dmxConfigBearbeitenToolStripMenuItem
            // 
            this.dmxConfigBearbeitenToolStripMenuItem.CheckOnClick = true;
            this.dmxConfigBearbeitenToolStripMenuItem.Name = "dmxConfigBearbeitenToolStripMenuItem";
            this.dmxConfigBearbeitenToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.dmxConfigBearbeitenToolStripMenuItem.Text = "Bearbeiten";
            this.dmxConfigBearbeitenToolStripMenuItem.Click += new System.EventHandler(this.dmxConfigBearbeitenToolStripMenuItem_Click);
            // 
            // dmxConfigReorganisierenToolStripMenuItem
            // 
            this.dmxConfigReorganisierenToolStripMenuItem.Enabled = false;
            this.dmxConfigReorganisierenToolStripMenuItem.Name = "dmxConfigReorganisierenToolStripMenuItem";
            this.dmxConfigReorganisierenToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.dmxConfigReorganisierenToolStripMenuItem.Text = "Reorganisieren";
            this.dmxConfigReorganisierenToolStripMenuItem.Click += new System.EventHandler(this.dmxConfigReorganisierenToolStripMenuItem_Click);
            // 
            // modelToolStripMenuItem
            // 
            this.modelToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.modelNeuToolStripMenuItem,
            this.bearbeitenToolStripMenuItem,
            this.dublizierenToolStripMenuItem,
            this.modelLöschenToolStripMenuItem,
            this.modelImportierenToolStripMenuItem,
            this.toolStripSeparator1,
            this.exportierenToolStripMenuItem});
            this.modelToolStripMenuItem.Name = "modelToolStripMenuItem";
            this.modelToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
            this.modelToolStripMenuItem.Text = "Model";
            // 
            // modelNeuToolStripMenuItem
            // 
            this.modelNeuToolStripMenuItem.Name = "modelNeuToolStripMenuItem";
            this.modelNeuToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control;
            this.modelNeuToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.modelNeuToolStripMenuItem.Text = "Neu...";
            this.modelNeuToolStripMenuItem.Click += new System.EventHandler(this.modelNeuToolStripMenuItem_Click);
            // 
            // bearbeitenToolStripMenuItem
            // 
            this.bearbeitenToolStripMenuItem.Name = "bearbeitenToolStripMenuItem";
            this.bearbeitenToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control;
            this.bearbeitenToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.bearbeitenToolStripMenuItem.Text = "Bearbeiten...";
            this.bearbeitenToolStripMenuItem.Click += new System.EventHandler(this.bearbeitenToolStripMenuItem_Click);
            // 
            // dublizierenToolStripMenuItem
            // 
            this.dublizierenToolStripMenuItem.Name = "dublizierenToolStripMenuItem";
            this.dublizierenToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control;
            this.dublizierenToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.dublizierenToolStripMenuItem.Text = "Dublizieren...";
            this.dublizierenToolStripMenuItem.Click += new System.EventHandler(this.dublizierenToolStripMenuItem_Click);
            // 
            // modelLöschenToolStripMenuItem
            // 
            this.modelLöschenToolStripMenuItem.Name = "modelLöschenToolStripMenuItem";
            this.modelLöschenToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete | System.Windows.Forms.Keys.Control;
            this.modelLöschenToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.modelLöschenToolStripMenuItem.Text = "Löschen...";
            this.modelLöschenToolStripMenuItem.Click += new System.EventHandler(this.modelLöschenToolStripMenuItem_Click);
            // 
            // modelImportierenToolStripMenuItem
            // 
            this.modelImportierenToolStripMenuItem.Name = "modelImportierenToolStripMenuItem";
            this.modelImportierenToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control;
            this.modelImportierenToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.modelImportierenToolStripMenuItem.Text = "Importieren...";
            this.modelImportierenToolStripMenuItem.Click += new System.EventHandler(this.modelImportierenToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(183, 6);
            // 
            // exportierenToolStripMenuItem
            // 
            this.exportierenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.markiertesModellToolStripMenuItem,
            this.alleUserModelleToolStripMenuItem,
            this.komplettBackupAlleAlsZIPToolStripMenuItem,
            this.buildinModelszipGenerierenToolStripMenuItem});
            this.exportierenToolStripMenuItem.Name = "exportierenToolStripMenuItem";
            this.exportierenToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.exportierenToolStripMenuItem.Text = "Exportieren";
            // 
            // markiertesModellToolStripMenuItem
            // 
            this.markiertesModellToolStripMenuItem.Name = "markiertesModellToolStripMenuItem";
            this.markiertesModellToolStripMenuItem.Size = new System.Drawing.Size(263, 22);
            this.markiertesModellToolStripMenuItem.Text = "Markiertes Modell";
            this.markiertesModellToolStripMenuItem.Click += new System.EventHandler(this.markiertesModellToolStripMenuItem_Click);
            // 
            // alleUserModelleToolStripMenuItem
            // 
            this.alleUserModelleToolStripMenuItem.Name = "alleUserModelleToolStripMenuItem";
            this.alleUserModelleToolStripMenuItem.Size = new System.Drawing.Size(263, 22);
            this.alleUserModelleToolStripMenuItem.Text = "Alle User-Modelle";
            this.alleUserModelleToolStripMenuItem.Click += new System.EventHandler(this.alleUserModelleToolStripMenuItem_Click);
            // 
            // komplettBackupAlleAlsZIPToolStripMenuItem
            // 
            this.komplettBackupAlleAlsZIPToolStripMenuItem.Name = "komplettBackupAlleAlsZIPToolStripMenuItem";
            this.komplettBackupAlleAlsZIPToolStripMenuItem.Size = new System.Drawing.Size(263, 22);
            this.komplettBackupAlleAlsZIPToolStripMenuItem.Text = "Komplett Backup (User und Buildin)";
            this.komplettBackupAlleAlsZIPToolStripMenuItem.Click += new System.EventHandler(this.komplettBackupAlleAlsZIPToolStripMenuItem_Click);
            // 
            // buildinModelszipGenerierenToolStripMenuItem
            // 
            this.buildinModelszipGenerierenToolStripMenuItem.Name = "buildinModelszipGenerierenToolStripMenuItem";
            this.buildinModelszipGenerierenToolStripMenuItem.Size = new System.Drawing.Size(263, 22);
            this.buildinModelszipGenerierenToolStripMenuItem.Text = "BuildinModels.zip generieren";
            this.buildinModelszipGenerierenToolStripMenuItem.Click += new System.EventHandler(this.buildinModelszipGenerierenToolStripMenuItem_Click);
            // 
            // zuordnungenToolStripMenuItem
            // 
            this.zuordnungenToolStripMenuItem.Name = "zuordnungenToolStripMenuItem";
            this.zuordnungenToolStripMenuItem.Size = new System.Drawing.Size(92, 20);
            this.zuordnungenToolStripMenuItem.Text = "Zuordnungen";
            this.zuordnungenToolStripMenuItem.Click += new System.EventHandler(this.zuordnungenToolStripMenuItem_Click);
            // 
            // contextMenuStripDMXSlaveFunction
            // 
            this.contextMenuStripDMXSlaveFunction.Name = "contextMenuStrip1";
            this.contextMenuStripDMXSlaveFunction.Size = new System.Drawing.Size(61, 4);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 564);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(884, 22);
            this.statusStrip1.TabIndex = 13;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(118, 17);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            // 
            // tbDMXNodeInfo
            // 
            this.tbDMXNodeInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDMXNodeInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbDMXNodeInfo.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbDMXNodeInfo.HideSelection = false;
            this.tbDMXNodeInfo.Location = new System.Drawing.Point(3, 3);
            this.tbDMXNodeInfo.Multiline = true;
            this.tbDMXNodeInfo.Name = "tbDMXNodeInfo";
            this.tbDMXNodeInfo.ReadOnly = true;
            this.tbDMXNodeInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbDMXNodeInfo.Size = new System.Drawing.Size(208, 83);
            this.tbDMXNodeInfo.TabIndex = 14;
            // 
            // btnDMXConfigUP
            // 
            this.btnDMXConfigUP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDMXConfigUP.Enabled = false;
            this.btnDMXConfigUP.ImageIndex = 0;
            this.btnDMXConfigUP.ImageList = this.imageList1;
            this.btnDMXConfigUP.Location = new System.Drawing.Point(398, 6);
            this.btnDMXConfigUP.Name = "btnDMXConfigUP";
            this.btnDMXConfigUP.Size = new System.Drawing.Size(25, 25);
            this.btnDMXConfigUP.TabIndex = 2;
            this.toolTipDMXConfigNode.SetToolTip(this.btnDMXConfigUP, "Auswahl nach oben verschieben\\n[Shift+Up]");
            this.btnDMXConfigUP.UseVisualStyleBackColor = true;
            this.btnDMXConfigUP.Click += new System.EventHandler(this.btnDMXConfigUP_Click);
            // 
            // btnDMXConfigCOLLAPSE
            // 
            this.btnDMXConfigCOLLAPSE.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDMXConfigCOLLAPSE.ImageIndex = 4;
            this.btnDMXConfigCOLLAPSE.ImageList = this.imageList1;
            this.btnDMXConfigCOLLAPSE.Location = new System.Drawing.Point(398, 130);
            this.btnDMXConfigCOLLAPSE.Name = "btnDMXConfigCOLLAPSE";
            this.btnDMXConfigCOLLAPSE.Size = new System.Drawing.Size(25, 25);
            this.btnDMXConfigCOLLAPSE.TabIndex = 10;
            this.toolTipDMXConfigNode.SetToolTip(this.btnDMXConfigCOLLAPSE, "Baumstruktur reduzieren");
            this.btnDMXConfigCOLLAPSE.UseVisualStyleBackColor = true;
            this.btnDMXConfigCOLLAPSE.Click += new System.EventHandler(this.btnDMXConfigCOLLAPSE_Click);
            // 
            // btnDMXConfigDOWN
            // 
            this.btnDMXConfigDOWN.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDMXConfigDOWN.Enabled = false;
            this.btnDMXConfigDOWN.ImageIndex = 1;
            this.btnDMXConfigDOWN.ImageList = this.imageList1;
            this.btnDMXConfigDOWN.Location = new System.Drawing.Point(398, 37);
            this.btnDMXConfigDOWN.Name = "btnDMXConfigDOWN";
            this.btnDMXConfigDOWN.Size = new System.Drawing.Size(25, 25);
            this.btnDMXConfigDOWN.TabIndex = 7;
            this.toolTipDMXConfigNode.SetToolTip(this.btnDMXConfigDOWN, "Auswahl nach unten verschieben\\n[Shift+Down]");
            this.btnDMXConfigDOWN.UseVisualStyleBackColor = true;
            this.btnDMXConfigDOWN.Click += new System.EventHandler(this.btnDMXConfigDOWN_Click);
            // 
            // btnDMXConfigEXPAND
            // 
            this.btnDMXConfigEXPAND.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDMXConfigEXPAND.ImageIndex = 3;
            this.btnDMXConfigEXPAND.ImageList = this.imageList1;
            this.btnDMXConfigEXPAND.Location = new System.Drawing.Point(398, 99);
            this.btnDMXConfigEXPAND.Name = "btnDMXConfigEXPAND";
            this.btnDMXConfigEXPAND.Size = new System.Drawing.Size(25, 25);
            this.btnDMXConfigEXPAND.TabIndex = 9;
            this.toolTipDMXConfigNode.SetToolTip(this.btnDMXConfigEXPAND, "Baumstruktur erweitern");
            this.btnDMXConfigEXPAND.UseVisualStyleBackColor = true;
            this.btnDMXConfigEXPAND.Click += new System.EventHandler(this.btnDMXConfigEXPAND_Click);
            // 
            // btnDMXConfigDELETE
            // 
            this.btnDMXConfigDELETE.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDMXConfigDELETE.Enabled = false;
            this.btnDMXConfigDELETE.ImageIndex = 2;
            this.btnDMXConfigDELETE.ImageList = this.imageList1;
            this.btnDMXConfigDELETE.Location = new System.Drawing.Point(398, 68);
            this.btnDMXConfigDELETE.Name = "btnDMXConfigDELETE";
            this.btnDMXConfigDELETE.Size = new System.Drawing.Size(25, 25);
            this.btnDMXConfigDELETE.TabIndex = 8;
            this.toolTipDMXConfigNode.SetToolTip(this.btnDMXConfigDELETE, "Auswahl löschen\\n[Shift+Del]");
            this.btnDMXConfigDELETE.UseVisualStyleBackColor = true;
            this.btnDMXConfigDELETE.Click += new System.EventHandler(this.btnDMXConfigDELETE_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pictureBoxLock);
            this.splitContainer1.Panel1.Controls.Add(this.tvDMXConfig);
            this.splitContainer1.Panel1MinSize = 100;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelHardwareTest);
            this.splitContainer1.Panel2.Controls.Add(this.cynerelDIPSwitch1);
            this.splitContainer1.Panel2.Controls.Add(this.tbDMXNodeInfo);
            this.splitContainer1.Panel2MinSize = 86;
            this.splitContainer1.Size = new System.Drawing.Size(392, 472);
            this.splitContainer1.SplitterDistance = 325;
            this.splitContainer1.TabIndex = 15;
            // 
            // pictureBoxLock
            // 
            this.pictureBoxLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxLock.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxLock.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxLock.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLock.Image")));
            this.pictureBoxLock.Location = new System.Drawing.Point(240, 27);
            this.pictureBoxLock.Margin = new System.Windows.Forms.Padding(30);
            this.pictureBoxLock.Name = "pictureBoxLock";
            this.pictureBoxLock.Size = new System.Drawing.Size(122, 152);
            this.pictureBoxLock.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLock.TabIndex = 2;
            this.pictureBoxLock.TabStop = false;
            this.pictureBoxLock.DoubleClick += new System.EventHandler(this.pictureBoxLock_DoubleClick);
            // 
            // cynerelDIPSwitch1
            // 
            this.cynerelDIPSwitch1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cynerelDIPSwitch1.BackColor = System.Drawing.Color.White;
            this.cynerelDIPSwitch1.ForeColor = System.Drawing.Color.DarkRed;
            this.cynerelDIPSwitch1.Location = new System.Drawing.Point(218, 3);
            this.cynerelDIPSwitch1.Name = "cynerelDIPSwitch1";
            this.cynerelDIPSwitch1.Size = new System.Drawing.Size(172, 80);
            this.cynerelDIPSwitch1.TabIndex = 19;
            this.cynerelDIPSwitch1.TextPrefix = "Start Adr: ";
            this.cynerelDIPSwitch1.Value = 0;
            this.cynerelDIPSwitch1.ValueFormatString = "";
            this.cynerelDIPSwitch1.VisibleChanged += new System.EventHandler(this.cynerelDIPSwitch1_VisibleChanged);
            // 
            // tabControlUniverses
            // 
            this.tabControlUniverses.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlUniverses.Controls.Add(this.tabUniversesOUT);
            this.tabControlUniverses.Controls.Add(this.tabPageUniversesIN);
            this.tabControlUniverses.Location = new System.Drawing.Point(3, 4);
            this.tabControlUniverses.Name = "tabControlUniverses";
            this.tabControlUniverses.SelectedIndex = 0;
            this.tabControlUniverses.Size = new System.Drawing.Size(437, 501);
            this.tabControlUniverses.TabIndex = 19;
            // 
            // tabUniversesOUT
            // 
            this.tabUniversesOUT.Controls.Add(this.splitContainer1);
            this.tabUniversesOUT.Controls.Add(this.btnDMXConfigUP);
            this.tabUniversesOUT.Controls.Add(this.btnDMXConfigCOLLAPSE);
            this.tabUniversesOUT.Controls.Add(this.btnDMXConfigDOWN);
            this.tabUniversesOUT.Controls.Add(this.btnDMXConfigEXPAND);
            this.tabUniversesOUT.Controls.Add(this.btnDMXConfigDELETE);
            this.tabUniversesOUT.Location = new System.Drawing.Point(4, 22);
            this.tabUniversesOUT.Name = "tabUniversesOUT";
            this.tabUniversesOUT.Padding = new System.Windows.Forms.Padding(3);
            this.tabUniversesOUT.Size = new System.Drawing.Size(429, 475);
            this.tabUniversesOUT.TabIndex = 0;
            this.tabUniversesOUT.Text = "OUTPUT";
            this.tabUniversesOUT.UseVisualStyleBackColor = true;
            // 
            // panelHardwareTest
            // 
            this.panelHardwareTest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelHardwareTest.Controls.Add(this.lblChannelTest);
            this.panelHardwareTest.Controls.Add(this.tbHardwareTestValue);
            this.panelHardwareTest.Location = new System.Drawing.Point(3, 89);
            this.panelHardwareTest.Name = "panelHardwareTest";
            this.panelHardwareTest.Size = new System.Drawing.Size(387, 51);
            this.panelHardwareTest.TabIndex = 19;
            // 
            // tabPageUniversesIN
            // 
            this.tabPageUniversesIN.Location = new System.Drawing.Point(4, 22);
            this.tabPageUniversesIN.Name = "tabPageUniversesIN";
            this.tabPageUniversesIN.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUniversesIN.Size = new System.Drawing.Size(429, 475);
            this.tabPageUniversesIN.TabIndex = 1;
            this.tabPageUniversesIN.Text = "INPUT";
            this.tabPageUniversesIN.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer2.Location = new System.Drawing.Point(12, 27);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.tabControlUniverses);
            this.splitContainer2.Panel1MinSize = 350;
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.tabControlMaster);
            this.splitContainer2.Panel2MinSize = 200;
            this.splitContainer2.Size = new System.Drawing.Size(860, 505);
            this.splitContainer2.SplitterDistance = 443;
            this.splitContainer2.TabIndex = 20;
            // 
            // contextMenuStripArtNetInterface
            // 
            this.contextMenuStripArtNetInterface.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.programIPSettingsToolStripMenuItem});
            this.contextMenuStripArtNetInterface.Name = "contextMenuStripArtNetInterface";
            this.contextMenuStripArtNetInterface.Size = new System.Drawing.Size(188, 26);
            this.contextMenuStripArtNetInterface.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStripArtNetInterface_Opening);
            // 
            // programIPSettingsToolStripMenuItem
            // 
            this.programIPSettingsToolStripMenuItem.Name = "programIPSettingsToolStripMenuItem";
            this.programIPSettingsToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.programIPSettingsToolStripMenuItem.Text = "Program IP Settings...";
            this.programIPSettingsToolStripMenuItem.Click += new System.EventHandler(this.ProgramIPSettingsToolStripMenuItem_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // tbHardwareTestValue
            // 
            this.tbHardwareTestValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbHardwareTestValue.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tbHardwareTestValue.ButtonSize = new System.Drawing.Size(20, 20);
            this.tbHardwareTestValue.ButtonStep = 1;
            this.tbHardwareTestValue.EnableRightClick = true;
            this.tbHardwareTestValue.LargeChange = 20;
            this.tbHardwareTestValue.Location = new System.Drawing.Point(110, 3);
            this.tbHardwareTestValue.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.tbHardwareTestValue.Maximum = 255;
            this.tbHardwareTestValue.Name = "tbHardwareTestValue";
            this.tbHardwareTestValue.ShowButtons = true;
            this.tbHardwareTestValue.ShowPrePostText = false;
            this.tbHardwareTestValue.ShowValue = true;
            this.tbHardwareTestValue.Size = new System.Drawing.Size(274, 45);
            this.tbHardwareTestValue.TabIndex = 19;
            this.tbHardwareTestValue.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbHardwareTestValue.ValueFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHardwareTestValue.ValueFontColor = System.Drawing.SystemColors.ControlText;
            this.tbHardwareTestValue.ValuePostText = "";
            this.tbHardwareTestValue.ValuePreText = "";
            this.tbHardwareTestValue.ValueRightClick = 0;
            this.tbHardwareTestValue.ValueChanged += new System.EventHandler(this.tbHardwareTestValue_ValueChanged);
            // 
            // lblChannelTest
            // 
            this.lblChannelTest.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblChannelTest.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblChannelTest.Location = new System.Drawing.Point(3, 3);
            this.lblChannelTest.Name = "lblChannelTest";
            this.lblChannelTest.Size = new System.Drawing.Size(101, 45);
            this.lblChannelTest.TabIndex = 20;
            this.lblChannelTest.Text = "CHANNEL\r\nTEST";
            this.lblChannelTest.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblChannelTest.Click += new System.EventHandler(this.lblChannelTest_Click);
            this.lblChannelTest.DoubleClick += new System.EventHandler(this.lblChannelTest_DoubleClick);
            // 
            // tmrChannelTestBlink
            // 
            this.tmrChannelTestBlink.Interval = 300;
            this.tmrChannelTestBlink.Tick += new System.EventHandler(this.tmrChannelTestBlink_Tick);
            // 
            // HardwareConfig
            // 
            this.AcceptButton = this.btnUebernehmen;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(884, 586);
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnUebernehmen);
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(900, 625);
            this.Name = "HardwareConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "HardwareConfig";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HardwareConfig_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.HardwareConfig_FormClosed);
            this.Load += new System.EventHandler(this.HardwareConfig_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.HardwareConfig_Paint);
            this.tabControlMaster.ResumeLayout(false);
            this.tabPageModels.ResumeLayout(false);
            this.tabPageModels.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbModelImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabPageUsedModels.ResumeLayout(false);
            this.tabPageUsedModels.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbUsedModelImage)).EndInit();
            this.tabPageInterface.ResumeLayout(false);
            this.contextMenuStripDMXLine.ResumeLayout(false);
            this.contextMenuStripDMXSlave.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLock)).EndInit();
            this.tabControlUniverses.ResumeLayout(false);
            this.tabUniversesOUT.ResumeLayout(false);
            this.panelHardwareTest.ResumeLayout(false);
            this.panelHardwareTest.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.contextMenuStripArtNetInterface.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbHardwareTestValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
