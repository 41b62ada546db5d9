namespace EnigmaGUI
{
	partial class FaderPanelSettings
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FaderPanelSettings));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lbCategory = new System.Windows.Forms.ListBox();
            this.lbGroup = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.colorComboBox1 = new norveMex.ColorComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbFaderMode = new System.Windows.Forms.ComboBox();
            this.lbFaderList = new System.Windows.Forms.ListBox();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.colorComboBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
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
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // colorComboBox1
            // 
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
            resources.ApplyResources(this.colorComboBox1, "colorComboBox1");
            this.colorComboBox1.Name = "colorComboBox1";
            this.colorComboBox1.SelectedIndexChanged += new System.EventHandler(this.colorComboBox1_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cbFaderMode);
            this.groupBox1.Controls.Add(this.lbGroup);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.lbCategory);
            this.groupBox1.Controls.Add(this.colorComboBox1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbFaderMode
            // 
            this.cbFaderMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFaderMode.FormattingEnabled = true;
            resources.ApplyResources(this.cbFaderMode, "cbFaderMode");
            this.cbFaderMode.Name = "cbFaderMode";
            this.cbFaderMode.SelectedIndexChanged += new System.EventHandler(this.cbFaderMode_SelectedIndexChanged);
            // 
            // lbFaderList
            // 
            resources.ApplyResources(this.lbFaderList, "lbFaderList");
            this.lbFaderList.FormattingEnabled = true;
            this.lbFaderList.Name = "lbFaderList";
            this.lbFaderList.SelectedIndexChanged += new System.EventHandler(this.lbFaderList_SelectedIndexChanged);
            // 
            // btnDown
            // 
            this.btnDown.Image = global::eucFaderPanelSettings.Properties.Resources._1394177432_Down;
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Image = global::eucFaderPanelSettings.Properties.Resources._1394177338_Up;
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Image = global::eucFaderPanelSettings.Properties.Resources._24_Sign_Error_icon;
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Image = global::eucFaderPanelSettings.Properties.Resources._24_Actions_tag_new_icon;
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // FaderPanelSettings
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lbFaderList);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FaderPanelSettings";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FaderPanelSettings_Load);
            this.Shown += new System.EventHandler(this.FaderPanelSettings_Shown);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FaderPanelSettings_HelpRequested);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FaderPanelSettings_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.colorComboBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

		#endregion

		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ListBox lbCategory;
		private System.Windows.Forms.ListBox lbGroup;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private norveMex.ColorComboBox colorComboBox1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox lbFaderList;
        private System.Windows.Forms.ComboBox cbFaderMode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
	}
}
