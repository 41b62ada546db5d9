using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace normeRo
{
    partial class ThreadInfoForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ChartArea chartAreaTaskLoad = new ChartArea();
            Series seriesTaskLoad = new Series();
            ChartArea chartAreaTaskTime = new ChartArea();
            Series seriesTaskPeriodTime = new Series();
            Series seriesTaskExecutionTime = new Series();

            this.lblLoad = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblFreqSoll = new System.Windows.Forms.Label();
            this.lblFreqIst = new System.Windows.Forms.Label();
            this.lblCycleCount = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblTreadTime_us = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblSleepTime = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.timerText = new System.Windows.Forms.Timer(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.chartLoad = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartTime = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.timerChart = new System.Windows.Forms.Timer(this.components);
            this.lblUIDisabledHint = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.chartLoad)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTime)).BeginInit();
            this.SuspendLayout();
            // 
            // lblLoad
            // 
            this.lblLoad.AutoSize = true;
            this.lblLoad.Location = new System.Drawing.Point(92, 9);
            this.lblLoad.Name = "lblLoad";
            this.lblLoad.Size = new System.Drawing.Size(36, 13);
            this.lblLoad.TabIndex = 1;
            this.lblLoad.Text = "x,xx %";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Freqenz Soll:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Freqenz Ist:";
            // 
            // lblFreqSoll
            // 
            this.lblFreqSoll.AutoSize = true;
            this.lblFreqSoll.Location = new System.Drawing.Point(92, 22);
            this.lblFreqSoll.Name = "lblFreqSoll";
            this.lblFreqSoll.Size = new System.Drawing.Size(46, 13);
            this.lblFreqSoll.TabIndex = 4;
            this.lblFreqSoll.Text = "xx,xx Hz";
            // 
            // lblFreqIst
            // 
            this.lblFreqIst.AutoSize = true;
            this.lblFreqIst.Location = new System.Drawing.Point(92, 35);
            this.lblFreqIst.Name = "lblFreqIst";
            this.lblFreqIst.Size = new System.Drawing.Size(46, 13);
            this.lblFreqIst.TabIndex = 5;
            this.lblFreqIst.Text = "xx,xx Hz";
            // 
            // lblCycleCount
            // 
            this.lblCycleCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCycleCount.AutoSize = true;
            this.lblCycleCount.Location = new System.Drawing.Point(465, 35);
            this.lblCycleCount.Name = "lblCycleCount";
            this.lblCycleCount.Size = new System.Drawing.Size(47, 13);
            this.lblCycleCount.TabIndex = 7;
            this.lblCycleCount.Text = "xxxxxxxx";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(385, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Cycles:";
            // 
            // lblTreadTime_us
            // 
            this.lblTreadTime_us.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTreadTime_us.AutoSize = true;
            this.lblTreadTime_us.Location = new System.Drawing.Point(465, 9);
            this.lblTreadTime_us.Name = "lblTreadTime_us";
            this.lblTreadTime_us.Size = new System.Drawing.Size(46, 13);
            this.lblTreadTime_us.TabIndex = 9;
            this.lblTreadTime_us.Text = "x,xxx ms";
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(385, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "ThreadTime:";
            // 
            // lblSleepTime
            // 
            this.lblSleepTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSleepTime.AutoSize = true;
            this.lblSleepTime.Location = new System.Drawing.Point(465, 22);
            this.lblSleepTime.Name = "lblSleepTime";
            this.lblSleepTime.Size = new System.Drawing.Size(46, 13);
            this.lblSleepTime.TabIndex = 11;
            this.lblSleepTime.Text = "x,xxx ms";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(385, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(75, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Sleep(1) Time:";
            // 
            // timerText
            // 
            this.timerText.Interval = 200;
            this.timerText.Tick += new System.EventHandler(this.timerText_Tick);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Thread Load:";
            // 
            // chartLoad
            // 
            this.chartLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            chartAreaTaskLoad.AxisX.LabelStyle.Enabled = false;
            chartAreaTaskLoad.AxisX.LineColor = System.Drawing.Color.LightSteelBlue;
            chartAreaTaskLoad.AxisX.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.NotSet;
            chartAreaTaskLoad.AxisX.MajorGrid.Interval = 0D;
            chartAreaTaskLoad.AxisX.MajorGrid.IntervalOffset = 0D;
            chartAreaTaskLoad.AxisX.MajorGrid.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartAreaTaskLoad.AxisX.MajorGrid.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartAreaTaskLoad.AxisX.MajorGrid.LineColor = System.Drawing.Color.DodgerBlue;
            chartAreaTaskLoad.AxisX.MajorTickMark.LineColor = System.Drawing.Color.DodgerBlue;
            chartAreaTaskLoad.AxisX.MinorGrid.Enabled = true;
            chartAreaTaskLoad.AxisX.MinorGrid.LineColor = System.Drawing.Color.DodgerBlue;
            chartAreaTaskLoad.AxisX.MinorTickMark.LineColor = System.Drawing.Color.DodgerBlue;
            chartAreaTaskLoad.AxisY.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            chartAreaTaskLoad.AxisY.IsLabelAutoFit = false;
            chartAreaTaskLoad.AxisY.LineColor = System.Drawing.Color.LightSteelBlue;
            chartAreaTaskLoad.AxisY.MajorGrid.LineColor = System.Drawing.Color.DodgerBlue;
            chartAreaTaskLoad.AxisY.MajorTickMark.LineColor = System.Drawing.Color.DodgerBlue;
            chartAreaTaskLoad.AxisY.Minimum = 0D;
            chartAreaTaskLoad.AxisY.MinorGrid.LineColor = System.Drawing.Color.DodgerBlue;
            chartAreaTaskLoad.AxisY.MinorTickMark.LineColor = System.Drawing.Color.DodgerBlue;
            chartAreaTaskLoad.AxisY.Title = "Load [%]";
            chartAreaTaskLoad.Name = "ChartArea1";
            this.chartLoad.ChartAreas.Add(chartAreaTaskLoad);
            this.chartLoad.Location = new System.Drawing.Point(12, 54);
            this.chartLoad.Name = "chartLoad";
            seriesTaskLoad.BackImageTransparentColor = System.Drawing.Color.White;
            seriesTaskLoad.BackSecondaryColor = System.Drawing.Color.White;
            seriesTaskLoad.BorderColor = System.Drawing.Color.SteelBlue;
            seriesTaskLoad.ChartArea = "ChartArea1";
            seriesTaskLoad.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Area;
            seriesTaskLoad.Color = System.Drawing.Color.LightSteelBlue;
            seriesTaskLoad.Name = "SeriesTaskLoad";
            this.chartLoad.Series.Add(seriesTaskLoad);
            this.chartLoad.Size = new System.Drawing.Size(500, 120);
            this.chartLoad.TabIndex = 13;
            this.chartLoad.Text = "chart1";
            // 
            // chartTime
            // 
            this.chartTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            chartAreaTaskTime.AxisX.LabelStyle.Enabled = false;
            chartAreaTaskTime.AxisX.LineColor = System.Drawing.Color.MediumSeaGreen;
            chartAreaTaskTime.AxisX.MajorGrid.Interval = 0D;
            chartAreaTaskTime.AxisX.MajorGrid.IntervalOffset = 0D;
            chartAreaTaskTime.AxisX.MajorGrid.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartAreaTaskTime.AxisX.MajorGrid.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartAreaTaskTime.AxisX.MajorGrid.LineColor = System.Drawing.Color.MediumSeaGreen;
            chartAreaTaskTime.AxisX.MajorTickMark.LineColor = System.Drawing.Color.MediumSeaGreen;
            chartAreaTaskTime.AxisX.MinorGrid.Enabled = true;
            chartAreaTaskTime.AxisX.MinorGrid.LineColor = System.Drawing.Color.MediumSeaGreen;
            chartAreaTaskTime.AxisY.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            chartAreaTaskTime.AxisY.IsLabelAutoFit = false;
            chartAreaTaskTime.AxisY.LineColor = System.Drawing.Color.MediumSeaGreen;
            chartAreaTaskTime.AxisY.MajorGrid.LineColor = System.Drawing.Color.MediumSeaGreen;
            chartAreaTaskTime.AxisY.MajorTickMark.LineColor = System.Drawing.Color.MediumSeaGreen;
            chartAreaTaskTime.AxisY.Minimum = 0D;
            chartAreaTaskTime.AxisY.Title = "Time [ms]";
            chartAreaTaskTime.Name = "ChartArea1";
            this.chartTime.ChartAreas.Add(chartAreaTaskTime);
            this.chartTime.Location = new System.Drawing.Point(12, 180);
            this.chartTime.Name = "chartTime";
            seriesTaskPeriodTime.BackImageTransparentColor = System.Drawing.Color.White;
            seriesTaskPeriodTime.BackSecondaryColor = System.Drawing.Color.White;
            seriesTaskPeriodTime.BorderColor = System.Drawing.Color.SeaGreen;
            seriesTaskPeriodTime.ChartArea = "ChartArea1";
            seriesTaskPeriodTime.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Area;
            seriesTaskPeriodTime.Color = System.Drawing.Color.MediumSeaGreen;
            seriesTaskPeriodTime.Name = "SeriesTaskPeriodTime";
            seriesTaskExecutionTime.BackImageTransparentColor = System.Drawing.Color.White;
            seriesTaskExecutionTime.BackSecondaryColor = System.Drawing.Color.White;
            seriesTaskExecutionTime.BorderColor = System.Drawing.Color.OrangeRed;
            seriesTaskExecutionTime.ChartArea = "ChartArea1";
            seriesTaskExecutionTime.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.SplineArea;
            seriesTaskExecutionTime.Color = System.Drawing.Color.Coral;
            seriesTaskExecutionTime.Name = "SeriesTaskExecutionTime";
            this.chartTime.Series.Add(seriesTaskPeriodTime);
            this.chartTime.Series.Add(seriesTaskExecutionTime);
            this.chartTime.Size = new System.Drawing.Size(500, 120);
            this.chartTime.TabIndex = 14;
            this.chartTime.Text = "chart2";
            // 
            // timerChart
            // 
            this.timerChart.Interval = 20;
            this.timerChart.Tick += new System.EventHandler(this.timerChart_Tick);
            // 
            // lblUIDisabledHint
            // 
            this.lblUIDisabledHint.AutoSize = true;
            this.lblUIDisabledHint.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUIDisabledHint.Location = new System.Drawing.Point(118, 80);
            this.lblUIDisabledHint.Name = "lblUIDisabledHint";
            this.lblUIDisabledHint.Size = new System.Drawing.Size(308, 42);
            this.lblUIDisabledHint.TabIndex = 15;
            this.lblUIDisabledHint.Text = "EnableUI = false";
            // 
            // ThreadInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(523, 314);
            this.Controls.Add(this.lblUIDisabledHint);
            this.Controls.Add(this.chartTime);
            this.Controls.Add(this.chartLoad);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblSleepTime);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblTreadTime_us);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblCycleCount);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblFreqIst);
            this.Controls.Add(this.lblFreqSoll);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblLoad);
            this.Name = "ThreadInfoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ThreadInfoForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ThreadInfoForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ThreadInfoForm_FormClosed);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ThreadInfoForm_Paint);
            this.Resize += new System.EventHandler(this.ThreadInfoForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.chartLoad)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblLoad;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblFreqSoll;
        private System.Windows.Forms.Label lblFreqIst;
        private System.Windows.Forms.Label lblCycleCount;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblTreadTime_us;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblSleepTime;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Timer timerText;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartLoad;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartTime;
        private System.Windows.Forms.Timer timerChart;
        private System.Windows.Forms.Label lblUIDisabledHint;
    }
}
