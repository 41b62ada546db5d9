namespace EnigmaHardwareConfig
{
    partial class EditAssignementNames
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditAssignementNames));
            this.MainPanel = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBoxLock = new System.Windows.Forms.PictureBox();
            this.btnCOLLAPSE = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnEXPAND = new System.Windows.Forms.Button();
            this.btnDOWN = new System.Windows.Forms.Button();
            this.btnUP = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAddGroup = new System.Windows.Forms.Button();
            this.btnAddCategory = new System.Windows.Forms.Button();
            this.tvAssignements = new System.Windows.Forms.TreeView();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.MainPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLock)).BeginInit();
            this.SuspendLayout();
            // 
            // MainPanel
            // 
            this.MainPanel.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.MainPanel, "MainPanel");
            this.MainPanel.Name = "MainPanel";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pictureBoxLock);
            this.groupBox1.Controls.Add(this.btnCOLLAPSE);
            this.groupBox1.Controls.Add(this.btnEXPAND);
            this.groupBox1.Controls.Add(this.btnDOWN);
            this.groupBox1.Controls.Add(this.btnUP);
            this.groupBox1.Controls.Add(this.btnDelete);
            this.groupBox1.Controls.Add(this.btnAddGroup);
            this.groupBox1.Controls.Add(this.btnAddCategory);
            this.groupBox1.Controls.Add(this.tvAssignements);
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Controls.Add(this.btnOK);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // pictureBoxLock
            // 
            resources.ApplyResources(this.pictureBoxLock, "pictureBoxLock");
            this.pictureBoxLock.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxLock.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxLock.Name = "pictureBoxLock";
            this.pictureBoxLock.TabStop = false;
            // 
            // btnCOLLAPSE
            // 
            resources.ApplyResources(this.btnCOLLAPSE, "btnCOLLAPSE");
            this.btnCOLLAPSE.ImageList = this.imageList1;
            this.btnCOLLAPSE.Name = "btnCOLLAPSE";
            this.btnCOLLAPSE.UseVisualStyleBackColor = true;
            this.btnCOLLAPSE.Click += new System.EventHandler(this.btnCOLLAPSE_Click);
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
            // btnEXPAND
            // 
            resources.ApplyResources(this.btnEXPAND, "btnEXPAND");
            this.btnEXPAND.ImageList = this.imageList1;
            this.btnEXPAND.Name = "btnEXPAND";
            this.btnEXPAND.UseVisualStyleBackColor = true;
            this.btnEXPAND.Click += new System.EventHandler(this.btnEXPAND_Click);
            // 
            // btnDOWN
            // 
            resources.ApplyResources(this.btnDOWN, "btnDOWN");
            this.btnDOWN.ImageList = this.imageList1;
            this.btnDOWN.Name = "btnDOWN";
            this.btnDOWN.UseVisualStyleBackColor = true;
            this.btnDOWN.Click += new System.EventHandler(this.btnDOWN_Click);
            // 
            // btnUP
            // 
            resources.ApplyResources(this.btnUP, "btnUP");
            this.btnUP.ImageList = this.imageList1;
            this.btnUP.Name = "btnUP";
            this.btnUP.UseVisualStyleBackColor = true;
            this.btnUP.Click += new System.EventHandler(this.btnUP_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAddGroup
            // 
            resources.ApplyResources(this.btnAddGroup, "btnAddGroup");
            this.btnAddGroup.Name = "btnAddGroup";
            this.btnAddGroup.UseVisualStyleBackColor = true;
            this.btnAddGroup.Click += new System.EventHandler(this.btnAddGroup_Click);
            // 
            // btnAddCategory
            // 
            resources.ApplyResources(this.btnAddCategory, "btnAddCategory");
            this.btnAddCategory.Name = "btnAddCategory";
            this.btnAddCategory.UseVisualStyleBackColor = true;
            this.btnAddCategory.Click += new System.EventHandler(this.btnAddCategory_Click);
            // 
            // tvAssignements
            // 
            this.tvAssignements.AllowDrop = true;
            this.tvAssignements.HotTracking = true;
            this.tvAssignements.LabelEdit = true;
            resources.ApplyResources(this.tvAssignements, "tvAssignements");
            this.tvAssignements.Name = "tvAssignements";
            this.tvAssignements.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvAssignements.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvAssignements.Nodes1"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvAssignements.Nodes2"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvAssignements.Nodes3"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvAssignements.Nodes4")))});
            this.tvAssignements.ShowNodeToolTips = true;
            this.tvAssignements.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvAssignements_BeforeLabelEdit);
            this.tvAssignements.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvAssignements_AfterLabelEdit);
            this.tvAssignements.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvAssignements_AfterSelect);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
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
            // EditAssignementNames
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.MainPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditAssignementNames";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.EditAssignementNames_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.EditAssignementNames_Paint);
            this.MainPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLock)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel MainPanel;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAddCategory;
        private System.Windows.Forms.TreeView tvAssignements;
        private System.Windows.Forms.Button btnAddGroup;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnCOLLAPSE;
        private System.Windows.Forms.Button btnEXPAND;
        private System.Windows.Forms.Button btnDOWN;
        private System.Windows.Forms.Button btnUP;
        private System.Windows.Forms.PictureBox pictureBoxLock;
    }
}
