namespace eucFaderPanel
{
    partial class FaderPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private eucFlowLayoutPanelFlickerFree.FlowLayoutPanelFlickerFree flp;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.CheckBox chkBoxShowAll;
        private System.Windows.Forms.CheckBox chkBoxVertical;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FaderPanel));
            this.chkBoxShowAll = new System.Windows.Forms.CheckBox();
            this.btnSettings = new System.Windows.Forms.Button();
            this.flp = new eucFlowLayoutPanelFlickerFree.FlowLayoutPanelFlickerFree();
            this.chkBoxVertical = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkBoxShowAll
            // 
            this.chkBoxShowAll.AutoSize = true;
            this.chkBoxShowAll.Location = new System.Drawing.Point(50, 12);
            this.chkBoxShowAll.Name = "chkBoxShowAll";
            this.chkBoxShowAll.Size = new System.Drawing.Size(67, 17);
            this.chkBoxShowAll.TabIndex = 1;
            this.chkBoxShowAll.Text = "Show All";
            this.chkBoxShowAll.UseVisualStyleBackColor = true;
            this.chkBoxShowAll.CheckedChanged += new System.EventHandler(this.chkBoxShowAll_CheckedChanged);
            // 
            // btnSettings
            // 
            this.btnSettings.Image = global::eucFaderPanel.Properties.Resources.icons8_einstellungen_24;
            this.btnSettings.Location = new System.Drawing.Point(12, 12);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(32, 32);
            this.btnSettings.TabIndex = 0;
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // flp
            // 
            this.flp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flp.AutoScroll = true;
            this.flp.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flp.Location = new System.Drawing.Point(12, 50);
            this.flp.Name = "flp";
            this.flp.Size = new System.Drawing.Size(389, 377);
            this.flp.TabIndex = 3;
            // 
            // chkBoxVertical
            // 
            this.chkBoxVertical.AutoSize = true;
            this.chkBoxVertical.Location = new System.Drawing.Point(50, 27);
            this.chkBoxVertical.Name = "chkBoxVertical";
            this.chkBoxVertical.Size = new System.Drawing.Size(61, 17);
            this.chkBoxVertical.TabIndex = 2;
            this.chkBoxVertical.Text = "Vertical";
            this.chkBoxVertical.UseVisualStyleBackColor = true;
            this.chkBoxVertical.CheckedChanged += new System.EventHandler(this.chkBoxVertical_CheckedChanged);
            // 
            // FaderPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(413, 439);
            this.Controls.Add(this.chkBoxVertical);
            this.Controls.Add(this.chkBoxShowAll);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.flp);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FaderPanel";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Fader-Panel";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FaderPanel_FormClosing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FaderPanel_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
