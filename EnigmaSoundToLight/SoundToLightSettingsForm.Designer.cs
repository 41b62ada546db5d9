namespace EnigmaSoundToLight
{
    partial class SoundToLightSettingsForm
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SoundToLightSettingsForm));
            this.btnEnable = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.nudSpectrumActivateDB = new System.Windows.Forms.NumericUpDown();
            this.nudSpectrumDeactivateDB = new System.Windows.Forms.NumericUpDown();
            this.nudSpectrumFilterHoldMinDB = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblFFTBandIndex = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.nudS2LSettingsPercentageOFF = new System.Windows.Forms.NumericUpDown();
            this.nudS2LSettingsPercentageON = new System.Windows.Forms.NumericUpDown();
            this.lblS2LSettings_LastIndex = new System.Windows.Forms.Label();
            this.lblS2LSettings_FirstIndex = new System.Windows.Forms.Label();
            this.cbS2LSettingsHighlightSelection = new System.Windows.Forms.CheckBox();
            this.nudS2LSettingsLastBar = new System.Windows.Forms.NumericUpDown();
            this.nudS2LSettingsFirstBar = new System.Windows.Forms.NumericUpDown();
            this.cbSelectS2LSettings = new System.Windows.Forms.ComboBox();
            this.cbAudioDeviceSelection = new System.Windows.Forms.ComboBox();
            this.nudVolumeGainCorrection_dB = new System.Windows.Forms.NumericUpDown();
            this.nudVolumeM1View_Rise_Time_s = new System.Windows.Forms.NumericUpDown();
            this.nudVolumeM1View_Fall_Time_s = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.nudSlowRampDown_s = new System.Windows.Forms.NumericUpDown();
            this.nudSlowRampUp_s = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.nudFastRampDown_s = new System.Windows.Forms.NumericUpDown();
            this.nudFastRampUp_s = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnShowThreadInfo = new System.Windows.Forms.Button();
            this.lblBPM = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.cbSelectS2LBandView = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btnAudioDeviceRefresh = new System.Windows.Forms.Button();
            this.lblAudioSourceWarningText = new System.Windows.Forms.Label();
            this.pictBoxAudioDeviceWarning = new System.Windows.Forms.PictureBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cynerelM1VolumeView = new ralnoRia.M1VolumeView();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnLoadDefault = new System.Windows.Forms.Button();
            this.cynerelFullSpectrumView2 = new torvaDor.FullSpectrumView();
            this.cynerelFullSpectrumView1 = new torvaDor.FullSpectrumView();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpectrumActivateDB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpectrumDeactivateDB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpectrumFilterHoldMinDB)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudS2LSettingsPercentageOFF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudS2LSettingsPercentageON)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudS2LSettingsLastBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudS2LSettingsFirstBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVolumeGainCorrection_dB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVolumeM1View_Rise_Time_s)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVolumeM1View_Fall_Time_s)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSlowRampDown_s)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSlowRampUp_s)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFastRampDown_s)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFastRampUp_s)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxAudioDeviceWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // btnEnable
            // 
            this.btnEnable.Location = new System.Drawing.Point(6, 46);
            this.btnEnable.Name = "btnEnable";
            this.btnEnable.Size = new System.Drawing.Size(173, 23);
            this.btnEnable.TabIndex = 1;
            this.btnEnable.Text = "Enable";
            this.btnEnable.UseVisualStyleBackColor = true;
            this.btnEnable.EnabledChanged += new System.EventHandler(this.btnEnable_EnabledChanged);
            this.btnEnable.Click += new System.EventHandler(this.btnEnable_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Fast Ramp";
            // 
            // nudSpectrumActivateDB
            // 
            this.nudSpectrumActivateDB.BackColor = System.Drawing.SystemColors.Window;
            this.nudSpectrumActivateDB.Location = new System.Drawing.Point(111, 117);
            this.nudSpectrumActivateDB.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.nudSpectrumActivateDB.Name = "nudSpectrumActivateDB";
            this.nudSpectrumActivateDB.Size = new System.Drawing.Size(50, 20);
            this.nudSpectrumActivateDB.TabIndex = 9;
            this.nudSpectrumActivateDB.Tag = "DB Wert über dem die Balken aktiviert werden";
            this.nudSpectrumActivateDB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudSpectrumActivateDB.ValueChanged += new System.EventHandler(this.nudSpectrumActivateDB_ValueChanged);
            // 
            // nudSpectrumDeactivateDB
            // 
            this.nudSpectrumDeactivateDB.BackColor = System.Drawing.SystemColors.Window;
            this.nudSpectrumDeactivateDB.Location = new System.Drawing.Point(111, 143);
            this.nudSpectrumDeactivateDB.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.nudSpectrumDeactivateDB.Name = "nudSpectrumDeactivateDB";
            this.nudSpectrumDeactivateDB.Size = new System.Drawing.Size(50, 20);
            this.nudSpectrumDeactivateDB.TabIndex = 11;
            this.nudSpectrumDeactivateDB.Tag = "DB Wert unter dem die Balken deaktiviert werden";
            this.nudSpectrumDeactivateDB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudSpectrumDeactivateDB.ValueChanged += new System.EventHandler(this.nudSpectrumDeactivateDB_ValueChanged);
            // 
            // nudSpectrumFilterHoldMinDB
            // 
            this.nudSpectrumFilterHoldMinDB.BackColor = System.Drawing.SystemColors.Window;
            this.nudSpectrumFilterHoldMinDB.Location = new System.Drawing.Point(111, 91);
            this.nudSpectrumFilterHoldMinDB.Margin = new System.Windows.Forms.Padding(3, 9, 3, 3);
            this.nudSpectrumFilterHoldMinDB.Maximum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudSpectrumFilterHoldMinDB.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.nudSpectrumFilterHoldMinDB.Name = "nudSpectrumFilterHoldMinDB";
            this.nudSpectrumFilterHoldMinDB.Size = new System.Drawing.Size(50, 20);
            this.nudSpectrumFilterHoldMinDB.TabIndex = 7;
            this.nudSpectrumFilterHoldMinDB.Tag = "DB Lautstärke unter der der Filter eingefroren wird";
            this.nudSpectrumFilterHoldMinDB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudSpectrumFilterHoldMinDB.ValueChanged += new System.EventHandler(this.nudSpectrumFilterHoldMinDB_ValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblFFTBandIndex);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.nudS2LSettingsPercentageOFF);
            this.groupBox1.Controls.Add(this.nudS2LSettingsPercentageON);
            this.groupBox1.Controls.Add(this.lblS2LSettings_LastIndex);
            this.groupBox1.Controls.Add(this.lblS2LSettings_FirstIndex);
            this.groupBox1.Controls.Add(this.cbS2LSettingsHighlightSelection);
            this.groupBox1.Controls.Add(this.nudS2LSettingsLastBar);
            this.groupBox1.Controls.Add(this.nudS2LSettingsFirstBar);
            this.groupBox1.Controls.Add(this.cbSelectS2LSettings);
            this.groupBox1.Location = new System.Drawing.Point(244, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(272, 105);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "S->L Settings";
            // 
            // lblFFTBandIndex
            // 
            this.lblFFTBandIndex.AutoSize = true;
            this.lblFFTBandIndex.Location = new System.Drawing.Point(6, 86);
            this.lblFFTBandIndex.Name = "lblFFTBandIndex";
            this.lblFFTBandIndex.Size = new System.Drawing.Size(77, 13);
            this.lblFFTBandIndex.TabIndex = 10;
            this.lblFFTBandIndex.Text = "FFTBandIndex";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(205, 45);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(48, 15);
            this.label9.TabIndex = 9;
            this.label9.Text = "OFF [%]";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(151, 45);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(48, 15);
            this.label8.TabIndex = 8;
            this.label8.Text = "ON [%]";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // nudS2LSettingsPercentageOFF
            // 
            this.nudS2LSettingsPercentageOFF.BackColor = System.Drawing.SystemColors.Window;
            this.nudS2LSettingsPercentageOFF.Location = new System.Drawing.Point(205, 63);
            this.nudS2LSettingsPercentageOFF.Name = "nudS2LSettingsPercentageOFF";
            this.nudS2LSettingsPercentageOFF.Size = new System.Drawing.Size(48, 20);
            this.nudS2LSettingsPercentageOFF.TabIndex = 5;
            this.nudS2LSettingsPercentageOFF.Tag = "";
            this.nudS2LSettingsPercentageOFF.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudS2LSettingsPercentageOFF.ValueChanged += new System.EventHandler(this.nudS2LSettingsPercentageOFF_ValueChanged);
            // 
            // nudS2LSettingsPercentageON
            // 
            this.nudS2LSettingsPercentageON.BackColor = System.Drawing.SystemColors.Window;
            this.nudS2LSettingsPercentageON.Location = new System.Drawing.Point(151, 63);
            this.nudS2LSettingsPercentageON.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.nudS2LSettingsPercentageON.Name = "nudS2LSettingsPercentageON";
            this.nudS2LSettingsPercentageON.Size = new System.Drawing.Size(48, 20);
            this.nudS2LSettingsPercentageON.TabIndex = 4;
            this.nudS2LSettingsPercentageON.Tag = "";
            this.nudS2LSettingsPercentageON.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudS2LSettingsPercentageON.ValueChanged += new System.EventHandler(this.nudS2LSettingsPercentageON_ValueChanged);
            // 
            // lblS2LSettings_LastIndex
            // 
            this.lblS2LSettings_LastIndex.Location = new System.Drawing.Point(73, 45);
            this.lblS2LSettings_LastIndex.Name = "lblS2LSettings_LastIndex";
            this.lblS2LSettings_LastIndex.Size = new System.Drawing.Size(60, 15);
            this.lblS2LSettings_LastIndex.TabIndex = 7;
            this.lblS2LSettings_LastIndex.Text = "To [Hz]";
            this.lblS2LSettings_LastIndex.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblS2LSettings_FirstIndex
            // 
            this.lblS2LSettings_FirstIndex.Location = new System.Drawing.Point(6, 45);
            this.lblS2LSettings_FirstIndex.Name = "lblS2LSettings_FirstIndex";
            this.lblS2LSettings_FirstIndex.Size = new System.Drawing.Size(61, 15);
            this.lblS2LSettings_FirstIndex.TabIndex = 6;
            this.lblS2LSettings_FirstIndex.Text = "From [Hz]";
            this.lblS2LSettings_FirstIndex.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbS2LSettingsHighlightSelection
            // 
            this.cbS2LSettingsHighlightSelection.AutoSize = true;
            this.cbS2LSettingsHighlightSelection.Location = new System.Drawing.Point(135, 23);
            this.cbS2LSettingsHighlightSelection.Name = "cbS2LSettingsHighlightSelection";
            this.cbS2LSettingsHighlightSelection.Size = new System.Drawing.Size(114, 17);
            this.cbS2LSettingsHighlightSelection.TabIndex = 1;
            this.cbS2LSettingsHighlightSelection.Text = "Highlight Selection";
            this.cbS2LSettingsHighlightSelection.UseVisualStyleBackColor = true;
            this.cbS2LSettingsHighlightSelection.CheckedChanged += new System.EventHandler(this.cbS2LSettingsHighlightSelection_CheckedChanged);
            // 
            // nudS2LSettingsLastBar
            // 
            this.nudS2LSettingsLastBar.BackColor = System.Drawing.SystemColors.Window;
            this.nudS2LSettingsLastBar.Location = new System.Drawing.Point(73, 63);
            this.nudS2LSettingsLastBar.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.nudS2LSettingsLastBar.Name = "nudS2LSettingsLastBar";
            this.nudS2LSettingsLastBar.Size = new System.Drawing.Size(60, 20);
            this.nudS2LSettingsLastBar.TabIndex = 3;
            this.nudS2LSettingsLastBar.Tag = "Letzter Balken im S->L Spektrum";
            this.nudS2LSettingsLastBar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudS2LSettingsLastBar.ValueChanged += new System.EventHandler(this.nudS2LSettingsLastBar_ValueChanged);
            // 
            // nudS2LSettingsFirstBar
            // 
            this.nudS2LSettingsFirstBar.BackColor = System.Drawing.SystemColors.Window;
            this.nudS2LSettingsFirstBar.Location = new System.Drawing.Point(7, 63);
            this.nudS2LSettingsFirstBar.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.nudS2LSettingsFirstBar.Name = "nudS2LSettingsFirstBar";
            this.nudS2LSettingsFirstBar.Size = new System.Drawing.Size(60, 20);
            this.nudS2LSettingsFirstBar.TabIndex = 2;
            this.nudS2LSettingsFirstBar.Tag = "Erster Balken im S->L Spektrum";
            this.nudS2LSettingsFirstBar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudS2LSettingsFirstBar.ValueChanged += new System.EventHandler(this.nudS2LSettingsFirstBar_ValueChanged);
            // 
            // cbSelectS2LSettings
            // 
            this.cbSelectS2LSettings.BackColor = System.Drawing.SystemColors.Window;
            this.cbSelectS2LSettings.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSelectS2LSettings.FormattingEnabled = true;
            this.cbSelectS2LSettings.Items.AddRange(new object[] {
            "Sound->Light 0",
            "Sound->Light 1",
            "Sound->Light 2",
            "Sound->Light 3",
            "Sound->Light 4",
            "Sound->Light 5",
            "Sound->Light 6",
            "Sound->Light 7"});
            this.cbSelectS2LSettings.Location = new System.Drawing.Point(7, 20);
            this.cbSelectS2LSettings.Name = "cbSelectS2LSettings";
            this.cbSelectS2LSettings.Size = new System.Drawing.Size(121, 21);
            this.cbSelectS2LSettings.TabIndex = 0;
            this.cbSelectS2LSettings.SelectedIndexChanged += new System.EventHandler(this.cbSelectS2LSettings_SelectedIndexChanged);
            // 
            // cbAudioDeviceSelection
            // 
            this.cbAudioDeviceSelection.BackColor = System.Drawing.SystemColors.Window;
            this.cbAudioDeviceSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAudioDeviceSelection.DropDownWidth = 500;
            this.cbAudioDeviceSelection.FormattingEnabled = true;
            this.cbAudioDeviceSelection.Location = new System.Drawing.Point(6, 19);
            this.cbAudioDeviceSelection.Name = "cbAudioDeviceSelection";
            this.cbAudioDeviceSelection.Size = new System.Drawing.Size(211, 21);
            this.cbAudioDeviceSelection.TabIndex = 0;
            this.cbAudioDeviceSelection.SelectedIndexChanged += new System.EventHandler(this.cbAudioDeviceSelection_SelectedIndexChanged);
            this.cbAudioDeviceSelection.Click += new System.EventHandler(this.CbAudioDeviceSelection_Click);
            // 
            // nudVolumeGainCorrection_dB
            // 
            this.nudVolumeGainCorrection_dB.BackColor = System.Drawing.SystemColors.Window;
            this.nudVolumeGainCorrection_dB.DecimalPlaces = 1;
            this.nudVolumeGainCorrection_dB.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.nudVolumeGainCorrection_dB.Location = new System.Drawing.Point(111, 19);
            this.nudVolumeGainCorrection_dB.Maximum = new decimal(new int[] { 24, 0, 0, 0 });
            this.nudVolumeGainCorrection_dB.Minimum = new decimal(new int[] { 24, 0, 0, -2147483648 });
            this.nudVolumeGainCorrection_dB.Name = "nudVolumeGainCorrection_dB";
            this.nudVolumeGainCorrection_dB.Size = new System.Drawing.Size(50, 20);
            this.nudVolumeGainCorrection_dB.TabIndex = 3;
            this.nudVolumeGainCorrection_dB.Tag = "";
            this.nudVolumeGainCorrection_dB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudVolumeGainCorrection_dB.ValueChanged += new System.EventHandler(this.nudVolumeCorrection_dB_ValueChanged);
            // 
            // nudVolumeM1View_Rise_Time_s
            // 
            this.nudVolumeM1View_Rise_Time_s.BackColor = System.Drawing.SystemColors.Window;
            this.nudVolumeM1View_Rise_Time_s.DecimalPlaces = 1;
            this.nudVolumeM1View_Rise_Time_s.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudVolumeM1View_Rise_Time_s.Location = new System.Drawing.Point(111, 43);
            this.nudVolumeM1View_Rise_Time_s.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudVolumeM1View_Rise_Time_s.Name = "nudVolumeM1View_Rise_Time_s";
            this.nudVolumeM1View_Rise_Time_s.Size = new System.Drawing.Size(50, 20);
            this.nudVolumeM1View_Rise_Time_s.TabIndex = 4;
            this.nudVolumeM1View_Rise_Time_s.Tag = "";
            this.nudVolumeM1View_Rise_Time_s.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudVolumeM1View_Rise_Time_s.ValueChanged += new System.EventHandler(this.nudVolumeM1View_Rise_Time_s_ValueChanged);
            // 
            // nudVolumeM1View_Fall_Time_s
            // 
            this.nudVolumeM1View_Fall_Time_s.BackColor = System.Drawing.SystemColors.Window;
            this.nudVolumeM1View_Fall_Time_s.DecimalPlaces = 1;
            this.nudVolumeM1View_Fall_Time_s.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudVolumeM1View_Fall_Time_s.Location = new System.Drawing.Point(111, 69);
            this.nudVolumeM1View_Fall_Time_s.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudVolumeM1View_Fall_Time_s.Name = "nudVolumeM1View_Fall_Time_s";
            this.nudVolumeM1View_Fall_Time_s.Size = new System.Drawing.Size(50, 20);
            this.nudVolumeM1View_Fall_Time_s.TabIndex = 5;
            this.nudVolumeM1View_Fall_Time_s.Tag = "";
            this.nudVolumeM1View_Fall_Time_s.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudVolumeM1View_Fall_Time_s.ValueChanged += new System.EventHandler(this.nudVolumeM1View_Fall_Time_s_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Gain [dB]";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Up Ramp [s]";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 71);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Down Ramp [s]";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.nudSlowRampDown_s);
            this.groupBox2.Controls.Add(this.nudSlowRampUp_s);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.nudFastRampDown_s);
            this.groupBox2.Controls.Add(this.nudFastRampUp_s);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.nudSpectrumFilterHoldMinDB);
            this.groupBox2.Controls.Add(this.nudSpectrumActivateDB);
            this.groupBox2.Controls.Add(this.nudSpectrumDeactivateDB);
            this.groupBox2.Location = new System.Drawing.Point(12, 120);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(226, 175);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Spectrum Settings";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(167, 17);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(50, 13);
            this.label12.TabIndex = 13;
            this.label12.Text = "Down [s]";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(111, 17);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(50, 13);
            this.label11.TabIndex = 12;
            this.label11.Text = "Up [s]";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // nudSlowRampDown_s
            // 
            this.nudSlowRampDown_s.BackColor = System.Drawing.SystemColors.Window;
            this.nudSlowRampDown_s.DecimalPlaces = 1;
            this.nudSlowRampDown_s.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudSlowRampDown_s.Location = new System.Drawing.Point(167, 59);
            this.nudSlowRampDown_s.Maximum = new decimal(new int[] { 9999, 0, 0, 65536 });
            this.nudSlowRampDown_s.Name = "nudSlowRampDown_s";
            this.nudSlowRampDown_s.Size = new System.Drawing.Size(50, 20);
            this.nudSlowRampDown_s.TabIndex = 5;
            this.nudSlowRampDown_s.Tag = "DB Lautstärke unter der der Filter eingefroren wird";
            this.nudSlowRampDown_s.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudSlowRampDown_s.ValueChanged += new System.EventHandler(this.nudSlowRampDown_s_ValueChanged);
            // 
            // nudSlowRampUp_s
            // 
            this.nudSlowRampUp_s.BackColor = System.Drawing.SystemColors.Window;
            this.nudSlowRampUp_s.DecimalPlaces = 1;
            this.nudSlowRampUp_s.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudSlowRampUp_s.Location = new System.Drawing.Point(111, 59);
            this.nudSlowRampUp_s.Maximum = new decimal(new int[] { 9999, 0, 0, 65536 });
            this.nudSlowRampUp_s.Name = "nudSlowRampUp_s";
            this.nudSlowRampUp_s.Size = new System.Drawing.Size(50, 20);
            this.nudSlowRampUp_s.TabIndex = 4;
            this.nudSlowRampUp_s.Tag = "DB Lautstärke unter der der Filter eingefroren wird";
            this.nudSlowRampUp_s.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudSlowRampUp_s.ValueChanged += new System.EventHandler(this.nudSlowRampUp_s_ValueChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 61);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(61, 13);
            this.label10.TabIndex = 3;
            this.label10.Text = "Slow Ramp";
            // 
            // nudFastRampDown_s
            // 
            this.nudFastRampDown_s.BackColor = System.Drawing.SystemColors.Window;
            this.nudFastRampDown_s.DecimalPlaces = 1;
            this.nudFastRampDown_s.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudFastRampDown_s.Location = new System.Drawing.Point(167, 33);
            this.nudFastRampDown_s.Maximum = new decimal(new int[] { 9999, 0, 0, 65536 });
            this.nudFastRampDown_s.Name = "nudFastRampDown_s";
            this.nudFastRampDown_s.Size = new System.Drawing.Size(50, 20);
            this.nudFastRampDown_s.TabIndex = 2;
            this.nudFastRampDown_s.Tag = "DB Lautstärke unter der der Filter eingefroren wird";
            this.nudFastRampDown_s.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudFastRampDown_s.ValueChanged += new System.EventHandler(this.nudFastRampDown_s_ValueChanged);
            // 
            // nudFastRampUp_s
            // 
            this.nudFastRampUp_s.BackColor = System.Drawing.SystemColors.Window;
            this.nudFastRampUp_s.DecimalPlaces = 1;
            this.nudFastRampUp_s.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudFastRampUp_s.Location = new System.Drawing.Point(111, 33);
            this.nudFastRampUp_s.Maximum = new decimal(new int[] { 9999, 0, 0, 65536 });
            this.nudFastRampUp_s.Name = "nudFastRampUp_s";
            this.nudFastRampUp_s.Size = new System.Drawing.Size(50, 20);
            this.nudFastRampUp_s.TabIndex = 1;
            this.nudFastRampUp_s.Tag = "DB Lautstärke unter der der Filter eingefroren wird";
            this.nudFastRampUp_s.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudFastRampUp_s.ValueChanged += new System.EventHandler(this.nudFastRampUp_s_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 145);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(81, 13);
            this.label7.TabIndex = 10;
            this.label7.Text = "Deactivate [dB]";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 119);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(68, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "Activate [dB]";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(6, 93);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Hold Volume [dB]";
            // 
            // btnShowThreadInfo
            // 
            this.btnShowThreadInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowThreadInfo.Location = new System.Drawing.Point(1040, 19);
            this.btnShowThreadInfo.Name = "btnShowThreadInfo";
            this.btnShowThreadInfo.Size = new System.Drawing.Size(50, 34);
            this.btnShowThreadInfo.TabIndex = 11;
            this.btnShowThreadInfo.Text = "Task Info";
            this.btnShowThreadInfo.UseVisualStyleBackColor = true;
            // 
            // lblBPM
            // 
            this.lblBPM.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBPM.Location = new System.Drawing.Point(371, 120);
            this.lblBPM.Name = "lblBPM";
            this.lblBPM.Size = new System.Drawing.Size(331, 40);
            this.lblBPM.TabIndex = 6;
            this.lblBPM.Text = "0 BPM";
            this.lblBPM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // cbSelectS2LBandView
            // 
            this.cbSelectS2LBandView.BackColor = System.Drawing.SystemColors.Window;
            this.cbSelectS2LBandView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSelectS2LBandView.FormattingEnabled = true;
            this.cbSelectS2LBandView.Items.AddRange(new object[] {
            "Pulse Fast",
            "Pulse Slow",
            "Switch Fast",
            "Switch Slow",
            "Value Fast",
            "ValueSlow"});
            this.cbSelectS2LBandView.Location = new System.Drawing.Point(244, 136);
            this.cbSelectS2LBandView.Name = "cbSelectS2LBandView";
            this.cbSelectS2LBandView.Size = new System.Drawing.Size(121, 21);
            this.cbSelectS2LBandView.TabIndex = 5;
            this.cbSelectS2LBandView.SelectedIndexChanged += new System.EventHandler(this.cbSelectS2LBandView_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.nudVolumeGainCorrection_dB);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.nudVolumeM1View_Rise_Time_s);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.nudVolumeM1View_Fall_Time_s);
            this.groupBox3.Location = new System.Drawing.Point(854, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(180, 105);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Volume M1 View Settings";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.btnAudioDeviceRefresh);
            this.groupBox4.Controls.Add(this.lblAudioSourceWarningText);
            this.groupBox4.Controls.Add(this.pictBoxAudioDeviceWarning);
            this.groupBox4.Controls.Add(this.cbAudioDeviceSelection);
            this.groupBox4.Controls.Add(this.btnEnable);
            this.groupBox4.Location = new System.Drawing.Point(12, 12);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(226, 105);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Audio Source";
            // 
            // btnAudioDeviceRefresh
            // 
            this.btnAudioDeviceRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnAudioDeviceRefresh.Location = new System.Drawing.Point(185, 46);
            this.btnAudioDeviceRefresh.Name = "btnAudioDeviceRefresh";
            this.btnAudioDeviceRefresh.Size = new System.Drawing.Size(32, 23);
            this.btnAudioDeviceRefresh.TabIndex = 4;
            this.btnAudioDeviceRefresh.UseVisualStyleBackColor = true;
            this.btnAudioDeviceRefresh.Visible = false;
            this.btnAudioDeviceRefresh.Click += new System.EventHandler(this.btnAudioDeviceRefresh_Click);
            // 
            // lblAudioSourceWarningText
            // 
            this.lblAudioSourceWarningText.Location = new System.Drawing.Point(36, 72);
            this.lblAudioSourceWarningText.Name = "lblAudioSourceWarningText";
            this.lblAudioSourceWarningText.Size = new System.Drawing.Size(181, 25);
            this.lblAudioSourceWarningText.TabIndex = 3;
            this.lblAudioSourceWarningText.Text = "Please use 44,1 or 48 kHz\r\nAudio Device!";
            this.lblAudioSourceWarningText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictBoxAudioDeviceWarning
            // 
            this.pictBoxAudioDeviceWarning.Image = ((System.Drawing.Image)(resources.GetObject("pictBoxAudioDeviceWarning.Image")));
            this.pictBoxAudioDeviceWarning.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictBoxAudioDeviceWarning.InitialImage")));
            this.pictBoxAudioDeviceWarning.Location = new System.Drawing.Point(6, 71);
            this.pictBoxAudioDeviceWarning.Name = "pictBoxAudioDeviceWarning";
            this.pictBoxAudioDeviceWarning.Size = new System.Drawing.Size(24, 24);
            this.pictBoxAudioDeviceWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictBoxAudioDeviceWarning.TabIndex = 2;
            this.pictBoxAudioDeviceWarning.TabStop = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(244, 120);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(75, 13);
            this.label13.TabIndex = 4;
            this.label13.Text = "Preview Mode";
            // 
            // cynerelM1VolumeView
            // 
            this.cynerelM1VolumeView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cynerelM1VolumeView.AutoSize = true;
            this.cynerelM1VolumeView.LedSize = new System.Drawing.Size(20, 10);
            this.cynerelM1VolumeView.LevelLeft = -100F;
            this.cynerelM1VolumeView.LevelOffset = 0F;
            this.cynerelM1VolumeView.LevelRight = 0F;
            this.cynerelM1VolumeView.Location = new System.Drawing.Point(1040, 55);
            this.cynerelM1VolumeView.Name = "cynerelM1VolumeView";
            this.cynerelM1VolumeView.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.cynerelM1VolumeView.Size = new System.Drawing.Size(50, 240);
            this.cynerelM1VolumeView.Space = 6;
            this.cynerelM1VolumeView.TabIndex = 9;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(1010, 466);
            this.btnClose.Margin = new System.Windows.Forms.Padding(12, 12, 3, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 24);
            this.btnClose.TabIndex = 12;
            this.btnClose.Text = "Schließen";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(906, 466);
            this.btnSave.Margin = new System.Windows.Forms.Padding(12, 12, 12, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 24);
            this.btnSave.TabIndex = 13;
            this.btnSave.Text = "Speichern";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnLoadDefault
            // 
            this.btnLoadDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnLoadDefault.Location = new System.Drawing.Point(12, 466);
            this.btnLoadDefault.Margin = new System.Windows.Forms.Padding(12, 12, 12, 3);
            this.btnLoadDefault.Name = "btnLoadDefault";
            this.btnLoadDefault.Size = new System.Drawing.Size(80, 24);
            this.btnLoadDefault.TabIndex = 14;
            this.btnLoadDefault.Text = "Default";
            this.btnLoadDefault.UseVisualStyleBackColor = true;
            this.btnLoadDefault.Click += new System.EventHandler(this.btnLoadDefault_Click);
            // 
            // cynerelFullSpectrumView2
            // 
            this.cynerelFullSpectrumView2.BackColor = System.Drawing.SystemColors.Window;
            this.cynerelFullSpectrumView2.BarBackColor = System.Drawing.Color.WhiteSmoke;
            this.cynerelFullSpectrumView2.BarForeColor = System.Drawing.Color.DodgerBlue;
            this.cynerelFullSpectrumView2.BarMaxValue = 270D;
            this.cynerelFullSpectrumView2.BarMinValue = 0D;
            this.cynerelFullSpectrumView2.BarMouseOverBackColor = System.Drawing.Color.Yellow;
            this.cynerelFullSpectrumView2.BarSelectedBackColor = System.Drawing.Color.Lime;
            this.cynerelFullSpectrumView2.BarSelectedForeColor = System.Drawing.Color.Magenta;
            this.cynerelFullSpectrumView2.BarWidth = 50;
            this.cynerelFullSpectrumView2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cynerelFullSpectrumView2.EnableScale = false;
            this.cynerelFullSpectrumView2.HighlightMouseOverBar = false;
            this.cynerelFullSpectrumView2.LinieForeColor = System.Drawing.Color.Red;
            this.cynerelFullSpectrumView2.Location = new System.Drawing.Point(244, 163);
            this.cynerelFullSpectrumView2.MinimumSize = new System.Drawing.Size(100, 100);
            this.cynerelFullSpectrumView2.Name = "cynerelFullSpectrumView2";
            this.cynerelFullSpectrumView2.ShowMouseOverBarToolTip = true;
            this.cynerelFullSpectrumView2.Size = new System.Drawing.Size(458, 132);
            this.cynerelFullSpectrumView2.TabIndex = 7;
            this.cynerelFullSpectrumView2.RequestToolTipText += new System.EventHandler<torvaDor.FullSpectrumView.RequestToolTipTextEventArgs>(this.CynerelFullSpectrumView2_RequestToolTipText);
            // 
            // cynerelFullSpectrumView1
            // 
            this.cynerelFullSpectrumView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cynerelFullSpectrumView1.BackColor = System.Drawing.SystemColors.Window;
            this.cynerelFullSpectrumView1.BarBackColor = System.Drawing.Color.WhiteSmoke;
            this.cynerelFullSpectrumView1.BarForeColor = System.Drawing.Color.DodgerBlue;
            this.cynerelFullSpectrumView1.BarMaxValue = 0D;
            this.cynerelFullSpectrumView1.BarMinValue = -60D;
            this.cynerelFullSpectrumView1.BarMouseOverBackColor = System.Drawing.Color.Yellow;
            this.cynerelFullSpectrumView1.BarSelectedBackColor = System.Drawing.Color.Lime;
            this.cynerelFullSpectrumView1.BarSelectedForeColor = System.Drawing.Color.OrangeRed;
            this.cynerelFullSpectrumView1.BarWidth = 1;
            this.cynerelFullSpectrumView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cynerelFullSpectrumView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.cynerelFullSpectrumView1.EnableScale = true;
            this.cynerelFullSpectrumView1.HighlightMouseOverBar = true;
            this.cynerelFullSpectrumView1.LinieForeColor = System.Drawing.Color.OrangeRed;
            this.cynerelFullSpectrumView1.Location = new System.Drawing.Point(12, 301);
            this.cynerelFullSpectrumView1.MinimumSize = new System.Drawing.Size(100, 100);
            this.cynerelFullSpectrumView1.Name = "cynerelFullSpectrumView1";
            this.cynerelFullSpectrumView1.ShowMouseOverBarToolTip = true;
            this.cynerelFullSpectrumView1.Size = new System.Drawing.Size(1078, 150);
            this.cynerelFullSpectrumView1.TabIndex = 8;
            this.cynerelFullSpectrumView1.RequestToolTipText += new System.EventHandler<torvaDor.FullSpectrumView.RequestToolTipTextEventArgs>(this.CynerelFullSpectrumView1_RequestToolTipText);
            // 
            // SoundToLightSettingsForm
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(1102, 501);
            this.Controls.Add(this.btnLoadDefault);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.cbSelectS2LBandView);
            this.Controls.Add(this.lblBPM);
            this.Controls.Add(this.btnShowThreadInfo);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.cynerelM1VolumeView);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cynerelFullSpectrumView2);
            this.Controls.Add(this.cynerelFullSpectrumView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(780, 540);
            this.Name = "SoundToLightSettingsForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Audio Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SoundToLightSettingsForm_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResizeBegin += new System.EventHandler(this.SoundToLightSettingsForm_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.SoundToLightSettingsForm_ResizeEnd);
            this.VisibleChanged += new System.EventHandler(this.SoundToLightSettingsForm_VisibleChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SoundToLightSettingsForm_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.nudSpectrumActivateDB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpectrumDeactivateDB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpectrumFilterHoldMinDB)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudS2LSettingsPercentageOFF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudS2LSettingsPercentageON)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudS2LSettingsLastBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudS2LSettingsFirstBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVolumeGainCorrection_dB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVolumeM1View_Rise_Time_s)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVolumeM1View_Fall_Time_s)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSlowRampDown_s)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSlowRampUp_s)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFastRampDown_s)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFastRampUp_s)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxAudioDeviceWarning)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnEnable;
        private torvaDor.FullSpectrumView cynerelFullSpectrumView1;
        private torvaDor.FullSpectrumView cynerelFullSpectrumView2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudSpectrumActivateDB;
        private System.Windows.Forms.NumericUpDown nudSpectrumDeactivateDB;
        private System.Windows.Forms.NumericUpDown nudSpectrumFilterHoldMinDB;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cbS2LSettingsHighlightSelection;
        private System.Windows.Forms.NumericUpDown nudS2LSettingsLastBar;
        private System.Windows.Forms.NumericUpDown nudS2LSettingsFirstBar;
        private System.Windows.Forms.ComboBox cbSelectS2LSettings;
        private System.Windows.Forms.ComboBox cbAudioDeviceSelection;
        private ralnoRia.M1VolumeView cynerelM1VolumeView;
        private System.Windows.Forms.NumericUpDown nudVolumeGainCorrection_dB;
        private System.Windows.Forms.NumericUpDown nudVolumeM1View_Rise_Time_s;
        private System.Windows.Forms.NumericUpDown nudVolumeM1View_Fall_Time_s;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblS2LSettings_LastIndex;
        private System.Windows.Forms.Label lblS2LSettings_FirstIndex;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown nudS2LSettingsPercentageOFF;
        private System.Windows.Forms.NumericUpDown nudS2LSettingsPercentageON;
        private System.Windows.Forms.Button btnShowThreadInfo;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown nudSlowRampDown_s;
        private System.Windows.Forms.NumericUpDown nudSlowRampUp_s;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown nudFastRampDown_s;
        private System.Windows.Forms.NumericUpDown nudFastRampUp_s;
        private System.Windows.Forms.Label lblBPM;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ComboBox cbSelectS2LBandView;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnLoadDefault;
        private System.Windows.Forms.PictureBox pictBoxAudioDeviceWarning;
        private System.Windows.Forms.Label lblAudioSourceWarningText;
        private System.Windows.Forms.Button btnAudioDeviceRefresh;
        private System.Windows.Forms.Label lblFFTBandIndex;
    }
}
