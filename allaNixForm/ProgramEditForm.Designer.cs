namespace allaNixForm
{
    partial class ProgramEditForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgramEditForm));
            this.programEdit1 = new allaNix.ProgramEdit();
            this.SuspendLayout();
            // 
            // programEdit1
            // 
            this.programEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.programEdit1.HCD = null;
            this.programEdit1.Location = new System.Drawing.Point(9, 9);
            this.programEdit1.Margin = new System.Windows.Forms.Padding(0);
            this.programEdit1.Name = "programEdit1";
            this.programEdit1.Size = new System.Drawing.Size(1076, 743);
            this.programEdit1.TabIndex = 0;
            // 
            // ProgramEditForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1094, 761);
            this.Controls.Add(this.programEdit1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1110, 400);
            this.Name = "ProgramEditForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "BravaRex";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgramEditForm_FormClosing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ProgramEditForm_Paint);
            this.ResumeLayout(false);
        }

        private allaNix.ProgramEdit programEdit1;
    }
}
