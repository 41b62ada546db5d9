namespace Enigma2Kxx
{
    partial class DMXDataView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DMXDataView));
            this.timerRefresh = new System.Windows.Forms.Timer(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lblDelay = new System.Windows.Forms.Label();
            this.lvUniversum = new belsaRia.ListViewAlwaysSelected();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.panelValues = new System.Windows.Forms.Panel();
            this.nudDelay = new System.Windows.Forms.NumericUpDown();
            this.cbDez = new System.Windows.Forms.CheckBox();
            this.cbHex = new System.Windows.Forms.CheckBox();
            this.cbPercent = new System.Windows.Forms.CheckBox();
            this.cbGrayScale = new System.Windows.Forms.CheckBox();
            this.cbHighlightChanges = new System.Windows.Forms.CheckBox();
            this.fullSpectrumView1 = new torvaDor.FullSpectrumView();
            ((System.ComponentModel.ISupportInitialize)(this.nudDelay)).BeginInit();
            this.SuspendLayout();
            // 
            // timerRefresh
            // 
            this.timerRefresh.Interval = 25;
            this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
            // 
            // toolTip
            // 
            this.toolTip.ShowAlways = true;
            // 
            // lblDelay
            // 
            resources.ApplyResources(this.lblDelay, "lblDelay");
            this.lblDelay.Name = "lblDelay";
            // 
            // lvUniversum
            // 
            resources.ApplyResources(this.lvUniversum, "lvUniversum");
            this.lvUniversum.AutoArrange = false;
            this.lvUniversum.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvUniversum.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvUniversum.HideSelection = false;
            this.lvUniversum.MultiSelect = false;
            this.lvUniversum.Name = "lvUniversum";
            this.lvUniversum.UseCompatibleStateImageBehavior = false;
            this.lvUniversum.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // panelValues
            // 
            resources.ApplyResources(this.panelValues, "panelValues");
            this.panelValues.Name = "panelValues";
            this.panelValues.Resize += new System.EventHandler(this.panelValues_Resize);
            // 
            // nudDelay
            // 
            resources.ApplyResources(this.nudDelay, "nudDelay");
            this.nudDelay.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nudDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDelay.Name = "nudDelay";
            this.nudDelay.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // cbDez
            // 
            resources.ApplyResources(this.cbDez, "cbDez");
            this.cbDez.AutoCheck = false;
            this.cbDez.Checked = true;
            this.cbDez.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDez.Name = "cbDez";
            this.cbDez.UseVisualStyleBackColor = true;
            this.cbDez.Click += new System.EventHandler(this.cbDez_Click);
            // 
            // cbHex
            // 
            resources.ApplyResources(this.cbHex, "cbHex");
            this.cbHex.AutoCheck = false;
            this.cbHex.Name = "cbHex";
            this.cbHex.UseVisualStyleBackColor = true;
            this.cbHex.Click += new System.EventHandler(this.cbHex_Click);
            // 
            // cbPercent
            // 
            resources.ApplyResources(this.cbPercent, "cbPercent");
            this.cbPercent.AutoCheck = false;
            this.cbPercent.Name = "cbPercent";
            this.cbPercent.UseVisualStyleBackColor = true;
            this.cbPercent.Click += new System.EventHandler(this.cbPercent_Click);
            // 
            // cbGrayScale
            // 
            resources.ApplyResources(this.cbGrayScale, "cbGrayScale");
            this.cbGrayScale.Checked = true;
            this.cbGrayScale.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbGrayScale.Name = "cbGrayScale";
            this.cbGrayScale.UseVisualStyleBackColor = true;
            // 
            // cbHighlightChanges
            // 
            resources.ApplyResources(this.cbHighlightChanges, "cbHighlightChanges");
            this.cbHighlightChanges.Checked = true;
            this.cbHighlightChanges.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbHighlightChanges.Name = "cbHighlightChanges";
            this.cbHighlightChanges.UseVisualStyleBackColor = true;
            // 
            // fullSpectrumView1
            // 
            resources.ApplyResources(this.fullSpectrumView1, "fullSpectrumView1");
            this.fullSpectrumView1.BackColor = System.Drawing.SystemColors.Window;
            this.fullSpectrumView1.BarBackColor = System.Drawing.Color.WhiteSmoke;
            this.fullSpectrumView1.BarForeColor = System.Drawing.Color.DodgerBlue;
            this.fullSpectrumView1.BarMaxValue = 280D;
            this.fullSpectrumView1.BarMinValue = 0D;
            this.fullSpectrumView1.BarMouseOverBackColor = System.Drawing.Color.Yellow;
            this.fullSpectrumView1.BarSelectedBackColor = System.Drawing.Color.Lime;
            this.fullSpectrumView1.BarSelectedForeColor = System.Drawing.Color.Magenta;
            this.fullSpectrumView1.BarWidth = 2;
            this.fullSpectrumView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fullSpectrumView1.EnableScale = true;
            this.fullSpectrumView1.HighlightMouseOverBar = true;
            this.fullSpectrumView1.LinieForeColor = System.Drawing.Color.Red;
            this.fullSpectrumView1.Name = "fullSpectrumView1";
            this.fullSpectrumView1.ShowMouseOverBarToolTip = true;
            this.fullSpectrumView1.RequestToolTipText += new System.EventHandler<torvaDor.FullSpectrumView.RequestToolTipTextEventArgs>(this.FullSpectrumView1_RequestToolTipText);
            // 
            // DMXDataView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fullSpectrumView1);
            this.Controls.Add(this.cbHighlightChanges);
            this.Controls.Add(this.cbGrayScale);
            this.Controls.Add(this.cbPercent);
            this.Controls.Add(this.cbHex);
            this.Controls.Add(this.cbDez);
            this.Controls.Add(this.nudDelay);
            this.Controls.Add(this.lblDelay);
            this.Controls.Add(this.panelValues);
            this.Controls.Add(this.lvUniversum);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "DMXDataView";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DMXDataView_FormClosing);
            this.Load += new System.EventHandler(this.DMXDataView_Load);
            this.VisibleChanged += new System.EventHandler(this.DMXDataView_VisibleChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DMXDataView_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.nudDelay)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Timer timerRefresh;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label lblDelay;
        private System.Windows.Forms.Panel panelValues;
        private belsaRia.ListViewAlwaysSelected lvUniversum;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.NumericUpDown nudDelay;
        private System.Windows.Forms.CheckBox cbDez;
        private System.Windows.Forms.CheckBox cbHex;
        private System.Windows.Forms.CheckBox cbPercent;
        private System.Windows.Forms.CheckBox cbGrayScale;
        private System.Windows.Forms.CheckBox cbHighlightChanges;
        private torvaDor.FullSpectrumView fullSpectrumView1;
    }
}
