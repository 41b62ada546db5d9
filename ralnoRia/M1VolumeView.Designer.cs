namespace ralnoRia
{
    partial class M1VolumeView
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panel_L_R4 = new System.Windows.Forms.Panel();
            this.panel_L_R3 = new System.Windows.Forms.Panel();
            this.panel_L_R2 = new System.Windows.Forms.Panel();
            this.panel_L_R1 = new System.Windows.Forms.Panel();
            this.panel_L_G5 = new System.Windows.Forms.Panel();
            this.panel_L_G4 = new System.Windows.Forms.Panel();
            this.panel_L_GN11 = new System.Windows.Forms.Panel();
            this.panel_L_G1 = new System.Windows.Forms.Panel();
            this.panel_L_G3 = new System.Windows.Forms.Panel();
            this.panel_L_G2 = new System.Windows.Forms.Panel();
            this.panel_L_GN10 = new System.Windows.Forms.Panel();
            this.panel_L_GN9 = new System.Windows.Forms.Panel();
            this.panel_L_GN8 = new System.Windows.Forms.Panel();
            this.panel_L_GN7 = new System.Windows.Forms.Panel();
            this.panel_L_GN6 = new System.Windows.Forms.Panel();
            this.panel_L_GN5 = new System.Windows.Forms.Panel();
            this.panel_L_GN4 = new System.Windows.Forms.Panel();
            this.panel_L_GN3 = new System.Windows.Forms.Panel();
            this.panel_L_GN2 = new System.Windows.Forms.Panel();
            this.panel_L_GN1 = new System.Windows.Forms.Panel();
            this.panel_R_GN1 = new System.Windows.Forms.Panel();
            this.panel_R_GN2 = new System.Windows.Forms.Panel();
            this.panel_R_GN3 = new System.Windows.Forms.Panel();
            this.panel_R_GN4 = new System.Windows.Forms.Panel();
            this.panel_R_GN5 = new System.Windows.Forms.Panel();
            this.panel_R_GN6 = new System.Windows.Forms.Panel();
            this.panel_R_GN7 = new System.Windows.Forms.Panel();
            this.panel_R_GN8 = new System.Windows.Forms.Panel();
            this.panel_R_GN9 = new System.Windows.Forms.Panel();
            this.panel_R_GN10 = new System.Windows.Forms.Panel();
            this.panel_R_G1 = new System.Windows.Forms.Panel();
            this.panel_R_G2 = new System.Windows.Forms.Panel();
            this.panel_R_G3 = new System.Windows.Forms.Panel();
            this.panel_R_GN11 = new System.Windows.Forms.Panel();
            this.panel_R_G4 = new System.Windows.Forms.Panel();
            this.panel_R_G5 = new System.Windows.Forms.Panel();
            this.panel_R_R1 = new System.Windows.Forms.Panel();
            this.panel_R_R2 = new System.Windows.Forms.Panel();
            this.panel_R_R3 = new System.Windows.Forms.Panel();
            this.panel_R_R4 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel_L_R4
            // 
            this.panel_L_R4.BackColor = System.Drawing.Color.DarkRed;
            this.panel_L_R4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_R4.Location = new System.Drawing.Point(1, 1);
            this.panel_L_R4.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_R4.Name = "panel_L_R4";
            this.panel_L_R4.Size = new System.Drawing.Size(20, 10);
            this.panel_L_R4.TabIndex = 0;
            // 
            // panel_L_R3
            // 
            this.panel_L_R3.BackColor = System.Drawing.Color.DarkRed;
            this.panel_L_R3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_R3.Location = new System.Drawing.Point(1, 13);
            this.panel_L_R3.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_R3.Name = "panel_L_R3";
            this.panel_L_R3.Size = new System.Drawing.Size(20, 10);
            this.panel_L_R3.TabIndex = 1;
            // 
            // panel_L_R2
            // 
            this.panel_L_R2.BackColor = System.Drawing.Color.DarkRed;
            this.panel_L_R2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_R2.Location = new System.Drawing.Point(1, 25);
            this.panel_L_R2.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_R2.Name = "panel_L_R2";
            this.panel_L_R2.Size = new System.Drawing.Size(20, 10);
            this.panel_L_R2.TabIndex = 2;
            // 
            // panel_L_R1
            // 
            this.panel_L_R1.BackColor = System.Drawing.Color.DarkRed;
            this.panel_L_R1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_R1.Location = new System.Drawing.Point(1, 37);
            this.panel_L_R1.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_R1.Name = "panel_L_R1";
            this.panel_L_R1.Size = new System.Drawing.Size(20, 10);
            this.panel_L_R1.TabIndex = 2;
            // 
            // panel_L_G5
            // 
            this.panel_L_G5.BackColor = System.Drawing.Color.Olive;
            this.panel_L_G5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_G5.Location = new System.Drawing.Point(1, 49);
            this.panel_L_G5.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_G5.Name = "panel_L_G5";
            this.panel_L_G5.Size = new System.Drawing.Size(20, 10);
            this.panel_L_G5.TabIndex = 3;
            // 
            // panel_L_G4
            // 
            this.panel_L_G4.BackColor = System.Drawing.Color.Olive;
            this.panel_L_G4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_G4.Location = new System.Drawing.Point(1, 61);
            this.panel_L_G4.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_G4.Name = "panel_L_G4";
            this.panel_L_G4.Size = new System.Drawing.Size(20, 10);
            this.panel_L_G4.TabIndex = 4;
            // 
            // panel_L_GN11
            // 
            this.panel_L_GN11.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_L_GN11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_GN11.Location = new System.Drawing.Point(1, 109);
            this.panel_L_GN11.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_GN11.Name = "panel_L_GN11";
            this.panel_L_GN11.Size = new System.Drawing.Size(20, 10);
            this.panel_L_GN11.TabIndex = 4;
            // 
            // panel_L_G1
            // 
            this.panel_L_G1.BackColor = System.Drawing.Color.Olive;
            this.panel_L_G1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_G1.Location = new System.Drawing.Point(1, 97);
            this.panel_L_G1.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_G1.Name = "panel_L_G1";
            this.panel_L_G1.Size = new System.Drawing.Size(20, 10);
            this.panel_L_G1.TabIndex = 4;
            // 
            // panel_L_G3
            // 
            this.panel_L_G3.BackColor = System.Drawing.Color.Olive;
            this.panel_L_G3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_G3.Location = new System.Drawing.Point(1, 73);
            this.panel_L_G3.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_G3.Name = "panel_L_G3";
            this.panel_L_G3.Size = new System.Drawing.Size(20, 10);
            this.panel_L_G3.TabIndex = 4;
            // 
            // panel_L_G2
            // 
            this.panel_L_G2.BackColor = System.Drawing.Color.Olive;
            this.panel_L_G2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_G2.Location = new System.Drawing.Point(1, 85);
            this.panel_L_G2.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_G2.Name = "panel_L_G2";
            this.panel_L_G2.Size = new System.Drawing.Size(20, 10);
            this.panel_L_G2.TabIndex = 4;
            // 
            // panel_L_GN10
            // 
            this.panel_L_GN10.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_L_GN10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_GN10.Location = new System.Drawing.Point(1, 121);
            this.panel_L_GN10.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_GN10.Name = "panel_L_GN10";
            this.panel_L_GN10.Size = new System.Drawing.Size(20, 10);
            this.panel_L_GN10.TabIndex = 5;
            // 
            // panel_L_GN9
            // 
            this.panel_L_GN9.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_L_GN9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_GN9.Location = new System.Drawing.Point(1, 133);
            this.panel_L_GN9.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_GN9.Name = "panel_L_GN9";
            this.panel_L_GN9.Size = new System.Drawing.Size(20, 10);
            this.panel_L_GN9.TabIndex = 5;
            // 
            // panel_L_GN8
            // 
            this.panel_L_GN8.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_L_GN8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_GN8.Location = new System.Drawing.Point(1, 145);
            this.panel_L_GN8.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_GN8.Name = "panel_L_GN8";
            this.panel_L_GN8.Size = new System.Drawing.Size(20, 10);
            this.panel_L_GN8.TabIndex = 5;
            // 
            // panel_L_GN7
            // 
            this.panel_L_GN7.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_L_GN7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_GN7.Location = new System.Drawing.Point(1, 157);
            this.panel_L_GN7.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_GN7.Name = "panel_L_GN7";
            this.panel_L_GN7.Size = new System.Drawing.Size(20, 10);
            this.panel_L_GN7.TabIndex = 5;
            // 
            // panel_L_GN6
            // 
            this.panel_L_GN6.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_L_GN6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_GN6.Location = new System.Drawing.Point(1, 169);
            this.panel_L_GN6.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_GN6.Name = "panel_L_GN6";
            this.panel_L_GN6.Size = new System.Drawing.Size(20, 10);
            this.panel_L_GN6.TabIndex = 5;
            // 
            // panel_L_GN5
            // 
            this.panel_L_GN5.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_L_GN5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_GN5.Location = new System.Drawing.Point(1, 181);
            this.panel_L_GN5.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_GN5.Name = "panel_L_GN5";
            this.panel_L_GN5.Size = new System.Drawing.Size(20, 10);
            this.panel_L_GN5.TabIndex = 5;
            // 
            // panel_L_GN4
            // 
            this.panel_L_GN4.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_L_GN4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_GN4.Location = new System.Drawing.Point(1, 193);
            this.panel_L_GN4.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_GN4.Name = "panel_L_GN4";
            this.panel_L_GN4.Size = new System.Drawing.Size(20, 10);
            this.panel_L_GN4.TabIndex = 5;
            // 
            // panel_L_GN3
            // 
            this.panel_L_GN3.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_L_GN3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_GN3.Location = new System.Drawing.Point(1, 205);
            this.panel_L_GN3.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_GN3.Name = "panel_L_GN3";
            this.panel_L_GN3.Size = new System.Drawing.Size(20, 10);
            this.panel_L_GN3.TabIndex = 5;
            // 
            // panel_L_GN2
            // 
            this.panel_L_GN2.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_L_GN2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_GN2.Location = new System.Drawing.Point(1, 217);
            this.panel_L_GN2.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_GN2.Name = "panel_L_GN2";
            this.panel_L_GN2.Size = new System.Drawing.Size(20, 10);
            this.panel_L_GN2.TabIndex = 5;
            // 
            // panel_L_GN1
            // 
            this.panel_L_GN1.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_L_GN1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_L_GN1.Location = new System.Drawing.Point(1, 229);
            this.panel_L_GN1.Margin = new System.Windows.Forms.Padding(1);
            this.panel_L_GN1.Name = "panel_L_GN1";
            this.panel_L_GN1.Size = new System.Drawing.Size(20, 10);
            this.panel_L_GN1.TabIndex = 5;
            // 
            // panel_R_GN1
            // 
            this.panel_R_GN1.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_R_GN1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_GN1.Location = new System.Drawing.Point(33, 229);
            this.panel_R_GN1.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_GN1.Name = "panel_R_GN1";
            this.panel_R_GN1.Size = new System.Drawing.Size(20, 10);
            this.panel_R_GN1.TabIndex = 25;
            // 
            // panel_R_GN2
            // 
            this.panel_R_GN2.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_R_GN2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_GN2.Location = new System.Drawing.Point(33, 217);
            this.panel_R_GN2.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_GN2.Name = "panel_R_GN2";
            this.panel_R_GN2.Size = new System.Drawing.Size(20, 10);
            this.panel_R_GN2.TabIndex = 23;
            // 
            // panel_R_GN3
            // 
            this.panel_R_GN3.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_R_GN3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_GN3.Location = new System.Drawing.Point(33, 205);
            this.panel_R_GN3.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_GN3.Name = "panel_R_GN3";
            this.panel_R_GN3.Size = new System.Drawing.Size(20, 10);
            this.panel_R_GN3.TabIndex = 22;
            // 
            // panel_R_GN4
            // 
            this.panel_R_GN4.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_R_GN4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_GN4.Location = new System.Drawing.Point(33, 193);
            this.panel_R_GN4.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_GN4.Name = "panel_R_GN4";
            this.panel_R_GN4.Size = new System.Drawing.Size(20, 10);
            this.panel_R_GN4.TabIndex = 21;
            // 
            // panel_R_GN5
            // 
            this.panel_R_GN5.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_R_GN5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_GN5.Location = new System.Drawing.Point(33, 181);
            this.panel_R_GN5.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_GN5.Name = "panel_R_GN5";
            this.panel_R_GN5.Size = new System.Drawing.Size(20, 10);
            this.panel_R_GN5.TabIndex = 20;
            // 
            // panel_R_GN6
            // 
            this.panel_R_GN6.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_R_GN6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_GN6.Location = new System.Drawing.Point(33, 169);
            this.panel_R_GN6.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_GN6.Name = "panel_R_GN6";
            this.panel_R_GN6.Size = new System.Drawing.Size(20, 10);
            this.panel_R_GN6.TabIndex = 19;
            // 
            // panel_R_GN7
            // 
            this.panel_R_GN7.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_R_GN7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_GN7.Location = new System.Drawing.Point(33, 157);
            this.panel_R_GN7.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_GN7.Name = "panel_R_GN7";
            this.panel_R_GN7.Size = new System.Drawing.Size(20, 10);
            this.panel_R_GN7.TabIndex = 18;
            // 
            // panel_R_GN8
            // 
            this.panel_R_GN8.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_R_GN8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_GN8.Location = new System.Drawing.Point(33, 145);
            this.panel_R_GN8.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_GN8.Name = "panel_R_GN8";
            this.panel_R_GN8.Size = new System.Drawing.Size(20, 10);
            this.panel_R_GN8.TabIndex = 17;
            // 
            // panel_R_GN9
            // 
            this.panel_R_GN9.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_R_GN9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_GN9.Location = new System.Drawing.Point(33, 133);
            this.panel_R_GN9.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_GN9.Name = "panel_R_GN9";
            this.panel_R_GN9.Size = new System.Drawing.Size(20, 10);
            this.panel_R_GN9.TabIndex = 24;
            // 
            // panel_R_GN10
            // 
            this.panel_R_GN10.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_R_GN10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_GN10.Location = new System.Drawing.Point(33, 121);
            this.panel_R_GN10.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_GN10.Name = "panel_R_GN10";
            this.panel_R_GN10.Size = new System.Drawing.Size(20, 10);
            this.panel_R_GN10.TabIndex = 16;
            // 
            // panel_R_G1
            // 
            this.panel_R_G1.BackColor = System.Drawing.Color.Olive;
            this.panel_R_G1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_G1.Location = new System.Drawing.Point(33, 97);
            this.panel_R_G1.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_G1.Name = "panel_R_G1";
            this.panel_R_G1.Size = new System.Drawing.Size(20, 10);
            this.panel_R_G1.TabIndex = 15;
            // 
            // panel_R_G2
            // 
            this.panel_R_G2.BackColor = System.Drawing.Color.Olive;
            this.panel_R_G2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_G2.Location = new System.Drawing.Point(33, 85);
            this.panel_R_G2.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_G2.Name = "panel_R_G2";
            this.panel_R_G2.Size = new System.Drawing.Size(20, 10);
            this.panel_R_G2.TabIndex = 14;
            // 
            // panel_R_G3
            // 
            this.panel_R_G3.BackColor = System.Drawing.Color.Olive;
            this.panel_R_G3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_G3.Location = new System.Drawing.Point(33, 73);
            this.panel_R_G3.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_G3.Name = "panel_R_G3";
            this.panel_R_G3.Size = new System.Drawing.Size(20, 10);
            this.panel_R_G3.TabIndex = 13;
            // 
            // panel_R_GN11
            // 
            this.panel_R_GN11.BackColor = System.Drawing.Color.DarkGreen;
            this.panel_R_GN11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_GN11.Location = new System.Drawing.Point(33, 109);
            this.panel_R_GN11.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_GN11.Name = "panel_R_GN11";
            this.panel_R_GN11.Size = new System.Drawing.Size(20, 10);
            this.panel_R_GN11.TabIndex = 12;
            // 
            // panel_R_G4
            // 
            this.panel_R_G4.BackColor = System.Drawing.Color.Olive;
            this.panel_R_G4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_G4.Location = new System.Drawing.Point(33, 61);
            this.panel_R_G4.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_G4.Name = "panel_R_G4";
            this.panel_R_G4.Size = new System.Drawing.Size(20, 10);
            this.panel_R_G4.TabIndex = 11;
            // 
            // panel_R_G5
            // 
            this.panel_R_G5.BackColor = System.Drawing.Color.Olive;
            this.panel_R_G5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_G5.Location = new System.Drawing.Point(33, 49);
            this.panel_R_G5.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_G5.Name = "panel_R_G5";
            this.panel_R_G5.Size = new System.Drawing.Size(20, 10);
            this.panel_R_G5.TabIndex = 10;
            // 
            // panel_R_R1
            // 
            this.panel_R_R1.BackColor = System.Drawing.Color.DarkRed;
            this.panel_R_R1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_R1.Location = new System.Drawing.Point(33, 37);
            this.panel_R_R1.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_R1.Name = "panel_R_R1";
            this.panel_R_R1.Size = new System.Drawing.Size(20, 10);
            this.panel_R_R1.TabIndex = 9;
            // 
            // panel_R_R2
            // 
            this.panel_R_R2.BackColor = System.Drawing.Color.DarkRed;
            this.panel_R_R2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_R2.Location = new System.Drawing.Point(33, 25);
            this.panel_R_R2.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_R2.Name = "panel_R_R2";
            this.panel_R_R2.Size = new System.Drawing.Size(20, 10);
            this.panel_R_R2.TabIndex = 8;
            // 
            // panel_R_R3
            // 
            this.panel_R_R3.BackColor = System.Drawing.Color.DarkRed;
            this.panel_R_R3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_R3.Location = new System.Drawing.Point(33, 13);
            this.panel_R_R3.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_R3.Name = "panel_R_R3";
            this.panel_R_R3.Size = new System.Drawing.Size(20, 10);
            this.panel_R_R3.TabIndex = 7;
            // 
            // panel_R_R4
            // 
            this.panel_R_R4.BackColor = System.Drawing.Color.DarkRed;
            this.panel_R_R4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_R_R4.Location = new System.Drawing.Point(33, 1);
            this.panel_R_R4.Margin = new System.Windows.Forms.Padding(1);
            this.panel_R_R4.Name = "panel_R_R4";
            this.panel_R_R4.Size = new System.Drawing.Size(20, 10);
            this.panel_R_R4.TabIndex = 6;
            // 
            // M1VolumeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.panel_R_GN1);
            this.Controls.Add(this.panel_R_GN2);
            this.Controls.Add(this.panel_R_GN3);
            this.Controls.Add(this.panel_R_GN4);
            this.Controls.Add(this.panel_R_GN5);
            this.Controls.Add(this.panel_R_GN6);
            this.Controls.Add(this.panel_R_GN7);
            this.Controls.Add(this.panel_R_GN8);
            this.Controls.Add(this.panel_R_GN9);
            this.Controls.Add(this.panel_R_GN10);
            this.Controls.Add(this.panel_R_G1);
            this.Controls.Add(this.panel_R_G2);
            this.Controls.Add(this.panel_R_G3);
            this.Controls.Add(this.panel_R_GN11);
            this.Controls.Add(this.panel_R_G4);
            this.Controls.Add(this.panel_R_G5);
            this.Controls.Add(this.panel_R_R1);
            this.Controls.Add(this.panel_R_R2);
            this.Controls.Add(this.panel_R_R3);
            this.Controls.Add(this.panel_R_R4);
            this.Controls.Add(this.panel_L_GN1);
            this.Controls.Add(this.panel_L_GN2);
            this.Controls.Add(this.panel_L_GN3);
            this.Controls.Add(this.panel_L_GN4);
            this.Controls.Add(this.panel_L_GN5);
            this.Controls.Add(this.panel_L_GN6);
            this.Controls.Add(this.panel_L_GN7);
            this.Controls.Add(this.panel_L_GN8);
            this.Controls.Add(this.panel_L_GN9);
            this.Controls.Add(this.panel_L_GN10);
            this.Controls.Add(this.panel_L_G1);
            this.Controls.Add(this.panel_L_G2);
            this.Controls.Add(this.panel_L_G3);
            this.Controls.Add(this.panel_L_GN11);
            this.Controls.Add(this.panel_L_G4);
            this.Controls.Add(this.panel_L_G5);
            this.Controls.Add(this.panel_L_R1);
            this.Controls.Add(this.panel_L_R2);
            this.Controls.Add(this.panel_L_R3);
            this.Controls.Add(this.panel_L_R4);
            this.Name = "M1VolumeView";
            this.Size = new System.Drawing.Size(54, 240);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.M1VolumeView_Paint);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel_L_R4;
        private System.Windows.Forms.Panel panel_L_R3;
        private System.Windows.Forms.Panel panel_L_R2;
        private System.Windows.Forms.Panel panel_L_R1;
        private System.Windows.Forms.Panel panel_L_G5;
        private System.Windows.Forms.Panel panel_L_G4;
        private System.Windows.Forms.Panel panel_L_GN11;
        private System.Windows.Forms.Panel panel_L_G1;
        private System.Windows.Forms.Panel panel_L_G3;
        private System.Windows.Forms.Panel panel_L_G2;
        private System.Windows.Forms.Panel panel_L_GN10;
        private System.Windows.Forms.Panel panel_L_GN9;
        private System.Windows.Forms.Panel panel_L_GN8;
        private System.Windows.Forms.Panel panel_L_GN7;
        private System.Windows.Forms.Panel panel_L_GN6;
        private System.Windows.Forms.Panel panel_L_GN5;
        private System.Windows.Forms.Panel panel_L_GN4;
        private System.Windows.Forms.Panel panel_L_GN3;
        private System.Windows.Forms.Panel panel_L_GN2;
        private System.Windows.Forms.Panel panel_L_GN1;
        private System.Windows.Forms.Panel panel_R_GN1;
        private System.Windows.Forms.Panel panel_R_GN2;
        private System.Windows.Forms.Panel panel_R_GN3;
        private System.Windows.Forms.Panel panel_R_GN4;
        private System.Windows.Forms.Panel panel_R_GN5;
        private System.Windows.Forms.Panel panel_R_GN6;
        private System.Windows.Forms.Panel panel_R_GN7;
        private System.Windows.Forms.Panel panel_R_GN8;
        private System.Windows.Forms.Panel panel_R_GN9;
        private System.Windows.Forms.Panel panel_R_GN10;
        private System.Windows.Forms.Panel panel_R_G1;
        private System.Windows.Forms.Panel panel_R_G2;
        private System.Windows.Forms.Panel panel_R_G3;
        private System.Windows.Forms.Panel panel_R_GN11;
        private System.Windows.Forms.Panel panel_R_G4;
        private System.Windows.Forms.Panel panel_R_G5;
        private System.Windows.Forms.Panel panel_R_R1;
        private System.Windows.Forms.Panel panel_R_R2;
        private System.Windows.Forms.Panel panel_R_R3;
        private System.Windows.Forms.Panel panel_R_R4;
    }
}
