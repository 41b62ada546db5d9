namespace belneVio
{
    partial class BeatView
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Ressourcen nach der Verwendung bereinigen.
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblBPM = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.audioFullRangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.audioHipHopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manualTapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblBPMEinheit = new System.Windows.Forms.Label();
            this.panelBeat1 = new System.Windows.Forms.Panel();
            this.panelBeat2 = new System.Windows.Forms.Panel();
            this.panelBeat3 = new System.Windows.Forms.Panel();
            this.panelBeat4 = new System.Windows.Forms.Panel();
            this.btnTap = new System.Windows.Forms.Button();
            this.btnSync = new System.Windows.Forms.Button();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblBPM
            // 
            this.lblBPM.BackColor = System.Drawing.Color.Transparent;
            this.lblBPM.ContextMenuStrip = this.contextMenuStrip1;
            this.lblBPM.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBPM.Location = new System.Drawing.Point(0, 0);
            this.lblBPM.Name = "lblBPM";
            this.lblBPM.Size = new System.Drawing.Size(97, 36);
            this.lblBPM.TabIndex = 0;
            this.lblBPM.Text = "888";
            this.lblBPM.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblBPM.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BeatView_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.audioFullRangeToolStripMenuItem,
            this.audioHipHopToolStripMenuItem,
            this.manualTapToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.contextMenuStrip1.ShowCheckMargin = true;
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(181, 92);
            // 
            // audioFullRangeToolStripMenuItem
            // 
            this.audioFullRangeToolStripMenuItem.CheckOnClick = true;
            this.audioFullRangeToolStripMenuItem.Name = "audioFullRangeToolStripMenuItem";
            this.audioFullRangeToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.audioFullRangeToolStripMenuItem.Text = "Audio Full Range";
            this.audioFullRangeToolStripMenuItem.CheckedChanged += new System.EventHandler(this.audioFullRangeToolStripMenuItem_CheckedChanged);
            // 
            // audioHipHopToolStripMenuItem
            // 
            this.audioHipHopToolStripMenuItem.CheckOnClick = true;
            this.audioHipHopToolStripMenuItem.Name = "audioHipHopToolStripMenuItem";
            this.audioHipHopToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.audioHipHopToolStripMenuItem.Text = "Audio HipHop";
            this.audioHipHopToolStripMenuItem.CheckedChanged += new System.EventHandler(this.audioHipHopToolStripMenuItem_CheckedChanged);
            // 
            // manualTapToolStripMenuItem
            // 
            this.manualTapToolStripMenuItem.CheckOnClick = true;
            this.manualTapToolStripMenuItem.Name = "manualTapToolStripMenuItem";
            this.manualTapToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.manualTapToolStripMenuItem.Text = "Manual (Tap)";
            this.manualTapToolStripMenuItem.CheckedChanged += new System.EventHandler(this.manualTapToolStripMenuItem_CheckedChanged);
            // 
            // lblBPMEinheit
            // 
            this.lblBPMEinheit.ContextMenuStrip = this.contextMenuStrip1;
            this.lblBPMEinheit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBPMEinheit.Location = new System.Drawing.Point(95, 0);
            this.lblBPMEinheit.Name = "lblBPMEinheit";
            this.lblBPMEinheit.Size = new System.Drawing.Size(20, 36);
            this.lblBPMEinheit.TabIndex = 1;
            this.lblBPMEinheit.Text = "B\r\nP\r\nM";
            this.lblBPMEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblBPMEinheit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BeatView_MouseDown);
            // 
            // panelBeat1
            // 
            this.panelBeat1.BackColor = System.Drawing.Color.DodgerBlue;
            this.panelBeat1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBeat1.ContextMenuStrip = this.contextMenuStrip1;
            this.panelBeat1.Location = new System.Drawing.Point(5, 39);
            this.panelBeat1.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.panelBeat1.Name = "panelBeat1";
            this.panelBeat1.Size = new System.Drawing.Size(20, 10);
            this.panelBeat1.TabIndex = 2;
            this.panelBeat1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BeatView_MouseDown);
            // 
            // panelBeat2
            // 
            this.panelBeat2.BackColor = System.Drawing.Color.DodgerBlue;
            this.panelBeat2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBeat2.ContextMenuStrip = this.contextMenuStrip1;
            this.panelBeat2.Location = new System.Drawing.Point(35, 39);
            this.panelBeat2.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.panelBeat2.Name = "panelBeat2";
            this.panelBeat2.Size = new System.Drawing.Size(20, 10);
            this.panelBeat2.TabIndex = 3;
            this.panelBeat2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BeatView_MouseDown);
            // 
            // panelBeat3
            // 
            this.panelBeat3.BackColor = System.Drawing.Color.DodgerBlue;
            this.panelBeat3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBeat3.ContextMenuStrip = this.contextMenuStrip1;
            this.panelBeat3.Location = new System.Drawing.Point(65, 39);
            this.panelBeat3.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.panelBeat3.Name = "panelBeat3";
            this.panelBeat3.Size = new System.Drawing.Size(20, 10);
            this.panelBeat3.TabIndex = 3;
            this.panelBeat3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BeatView_MouseDown);
            // 
            // panelBeat4
            // 
            this.panelBeat4.BackColor = System.Drawing.Color.DodgerBlue;
            this.panelBeat4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBeat4.ContextMenuStrip = this.contextMenuStrip1;
            this.panelBeat4.Location = new System.Drawing.Point(95, 39);
            this.panelBeat4.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.panelBeat4.Name = "panelBeat4";
            this.panelBeat4.Size = new System.Drawing.Size(20, 10);
            this.panelBeat4.TabIndex = 3;
            this.panelBeat4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BeatView_MouseDown);
            // 
            // btnTap
            // 
            this.btnTap.ContextMenuStrip = this.contextMenuStrip1;
            this.btnTap.Location = new System.Drawing.Point(123, 0);
            this.btnTap.Name = "btnTap";
            this.btnTap.Size = new System.Drawing.Size(50, 26);
            this.btnTap.TabIndex = 4;
            this.btnTap.Text = "TAP";
            this.btnTap.UseVisualStyleBackColor = true;
            this.btnTap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnTap_MouseDown);
            // 
            // btnSync
            // 
            this.btnSync.ContextMenuStrip = this.contextMenuStrip1;
            this.btnSync.Location = new System.Drawing.Point(123, 26);
            this.btnSync.Name = "btnSync";
            this.btnSync.Size = new System.Drawing.Size(50, 26);
            this.btnSync.TabIndex = 5;
            this.btnSync.Text = "SYNC";
            this.btnSync.UseVisualStyleBackColor = true;
            this.btnSync.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnSync_MouseDown);
            // 
            // BeatView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.lblBPM);
            this.Controls.Add(this.panelBeat4);
            this.Controls.Add(this.panelBeat3);
            this.Controls.Add(this.panelBeat2);
            this.Controls.Add(this.panelBeat1);
            this.Controls.Add(this.btnSync);
            this.Controls.Add(this.btnTap);
            this.Controls.Add(this.lblBPMEinheit);
            this.Name = "BeatView";
            this.Size = new System.Drawing.Size(175, 52);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BeatView_MouseDown);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblBPM;
        private System.Windows.Forms.Label lblBPMEinheit;
        private System.Windows.Forms.Panel panelBeat1;
        private System.Windows.Forms.Panel panelBeat2;
        private System.Windows.Forms.Panel panelBeat3;
        private System.Windows.Forms.Panel panelBeat4;
        private System.Windows.Forms.Button btnTap;
        private System.Windows.Forms.Button btnSync;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem audioFullRangeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manualTapToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem audioHipHopToolStripMenuItem;
    }
}
