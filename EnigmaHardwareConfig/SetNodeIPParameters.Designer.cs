using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EnigmaHardwareConfig
{
    partial class SetNodeIPParameters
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetNodeIPParameters));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.ipControl_IP = new IPAddressControlLib.IPAddressControl();
            this.ipControlMask = new IPAddressControlLib.IPAddressControl();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.rbSetIP = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbEnableDHCP = new System.Windows.Forms.RadioButton();
            this.rbSetDefault = new System.Windows.Forms.RadioButton();
            this.rbSetIpAndMask = new System.Windows.Forms.RadioButton();
            this.rbSetMask = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnArtnetIp10 = new System.Windows.Forms.Button();
            this.btnArtnetIp2 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(12, 189);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 80);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Verwerfen";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
            this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOK.Location = new System.Drawing.Point(219, 189);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 80);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "Übernehmen";
            this.btnOK.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // ipControl_IP
            // 
            this.ipControl_IP.AllowInternalTab = false;
            this.ipControl_IP.AutoHeight = true;
            this.ipControl_IP.BackColor = System.Drawing.SystemColors.Window;
            this.ipControl_IP.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ipControl_IP.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.ipControl_IP.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ipControl_IP.Location = new System.Drawing.Point(6, 32);
            this.ipControl_IP.MinimumSize = new System.Drawing.Size(114, 24);
            this.ipControl_IP.Name = "ipControl_IP";
            this.ipControl_IP.ReadOnly = false;
            this.ipControl_IP.Size = new System.Drawing.Size(114, 24);
            this.ipControl_IP.TabIndex = 2;
            this.ipControl_IP.Text = "...";
            // 
            // ipControlMask
            // 
            this.ipControlMask.AllowInternalTab = false;
            this.ipControlMask.AutoHeight = true;
            this.ipControlMask.BackColor = System.Drawing.SystemColors.Window;
            this.ipControlMask.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ipControlMask.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.ipControlMask.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ipControlMask.Location = new System.Drawing.Point(6, 75);
            this.ipControlMask.MinimumSize = new System.Drawing.Size(114, 24);
            this.ipControlMask.Name = "ipControlMask";
            this.ipControlMask.ReadOnly = false;
            this.ipControlMask.Size = new System.Drawing.Size(114, 24);
            this.ipControlMask.TabIndex = 3;
            this.ipControlMask.Text = "...";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "New IP-Address:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "New Subnet-Mask";
            // 
            // rbSetIP
            // 
            this.rbSetIP.AutoSize = true;
            this.rbSetIP.Location = new System.Drawing.Point(6, 42);
            this.rbSetIP.Name = "rbSetIP";
            this.rbSetIP.Size = new System.Drawing.Size(117, 17);
            this.rbSetIP.TabIndex = 6;
            this.rbSetIP.Text = "Set IP-Address only";
            this.rbSetIP.UseVisualStyleBackColor = true;
            this.rbSetIP.CheckedChanged += new System.EventHandler(this.RbSetIP_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbEnableDHCP);
            this.groupBox1.Controls.Add(this.rbSetDefault);
            this.groupBox1.Controls.Add(this.rbSetIpAndMask);
            this.groupBox1.Controls.Add(this.rbSetMask);
            this.groupBox1.Controls.Add(this.rbSetIP);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(151, 168);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Mode";
            // 
            // rbEnableDHCP
            // 
            this.rbEnableDHCP.AutoSize = true;
            this.rbEnableDHCP.Location = new System.Drawing.Point(6, 111);
            this.rbEnableDHCP.Name = "rbEnableDHCP";
            this.rbEnableDHCP.Size = new System.Drawing.Size(86, 17);
            this.rbEnableDHCP.TabIndex = 10;
            this.rbEnableDHCP.Text = "Set to DHCP";
            this.rbEnableDHCP.UseVisualStyleBackColor = true;
            this.rbEnableDHCP.CheckedChanged += new System.EventHandler(this.RbEnableDHCP_CheckedChanged);
            // 
            // rbSetDefault
            // 
            this.rbSetDefault.AutoSize = true;
            this.rbSetDefault.Location = new System.Drawing.Point(6, 88);
            this.rbSetDefault.Name = "rbSetDefault";
            this.rbSetDefault.Size = new System.Drawing.Size(88, 17);
            this.rbSetDefault.TabIndex = 9;
            this.rbSetDefault.Text = "Set to default";
            this.rbSetDefault.UseVisualStyleBackColor = true;
            this.rbSetDefault.CheckedChanged += new System.EventHandler(this.RbSetDefault_CheckedChanged);
            // 
            // rbSetIpAndMask
            // 
            this.rbSetIpAndMask.AutoSize = true;
            this.rbSetIpAndMask.Checked = true;
            this.rbSetIpAndMask.Location = new System.Drawing.Point(6, 19);
            this.rbSetIpAndMask.Name = "rbSetIpAndMask";
            this.rbSetIpAndMask.Size = new System.Drawing.Size(104, 17);
            this.rbSetIpAndMask.TabIndex = 8;
            this.rbSetIpAndMask.TabStop = true;
            this.rbSetIpAndMask.Text = "Set IP and Mask";
            this.rbSetIpAndMask.UseVisualStyleBackColor = true;
            this.rbSetIpAndMask.CheckedChanged += new System.EventHandler(this.RbSetIpAndMask_CheckedChanged);
            // 
            // rbSetMask
            // 
            this.rbSetMask.AutoSize = true;
            this.rbSetMask.Location = new System.Drawing.Point(6, 65);
            this.rbSetMask.Name = "rbSetMask";
            this.rbSetMask.Size = new System.Drawing.Size(129, 17);
            this.rbSetMask.TabIndex = 7;
            this.rbSetMask.Text = "Set Subnet-Mask only";
            this.rbSetMask.UseVisualStyleBackColor = true;
            this.rbSetMask.CheckedChanged += new System.EventHandler(this.RbSetMask_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnArtnetIp10);
            this.groupBox2.Controls.Add(this.btnArtnetIp2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.ipControl_IP);
            this.groupBox2.Controls.Add(this.ipControlMask);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(169, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(129, 168);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Settings";
            // 
            // btnArtnetIp10
            // 
            this.btnArtnetIp10.Location = new System.Drawing.Point(6, 134);
            this.btnArtnetIp10.Name = "btnArtnetIp10";
            this.btnArtnetIp10.Size = new System.Drawing.Size(114, 23);
            this.btnArtnetIp10.TabIndex = 7;
            this.btnArtnetIp10.Text = "Default 10.x.x.x";
            this.btnArtnetIp10.UseVisualStyleBackColor = true;
            this.btnArtnetIp10.Click += new System.EventHandler(this.BtnArtnetIp10_Click);
            // 
            // btnArtnetIp2
            // 
            this.btnArtnetIp2.Location = new System.Drawing.Point(6, 105);
            this.btnArtnetIp2.Name = "btnArtnetIp2";
            this.btnArtnetIp2.Size = new System.Drawing.Size(114, 23);
            this.btnArtnetIp2.TabIndex = 6;
            this.btnArtnetIp2.Text = "Default 2.x.x.x";
            this.btnArtnetIp2.UseVisualStyleBackColor = true;
            this.btnArtnetIp2.Click += new System.EventHandler(this.BtnArtnetIp2_Click);
            // 
            // SetNodeIPParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(311, 277);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetNodeIPParameters";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Set Node IP Parameters";
            this.Load += new System.EventHandler(this.SetNodeIPParameters_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SetNodeIPParameters_Paint);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Button btnCancel;
        private Button btnOK;
        private IPAddressControlLib.IPAddressControl ipControl_IP;
        private IPAddressControlLib.IPAddressControl ipControlMask;
        private Label label1;
        private Label label2;
        private RadioButton rbSetIP;
        private GroupBox groupBox1;
        private RadioButton rbEnableDHCP;
        private RadioButton rbSetDefault;
        private RadioButton rbSetIpAndMask;
        private RadioButton rbSetMask;
        private GroupBox groupBox2;
        private Button btnArtnetIp10;
        private Button btnArtnetIp2;
    }
}
