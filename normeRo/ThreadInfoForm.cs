/*
 * Paces a worker loop to a set period and shows that loop's timing on a form. The worker calls
 * ThreadWait once per cycle. ThreadWait measures how long the caller worked since the previous
 * call, sleeps in 1 ms steps, then yields until the period is used up, and stores a copy of the
 * resulting ThreadInfoState under threadStateLock. On the UI thread, timerText copies that shared
 * state into labels and timerChart appends it to rolling charts. Closing the form only hides it,
 * and the timers keep running while it is hidden.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace normeRo
{
    public partial class ThreadInfoForm : Form
    {
        #region Properties and Fields
        /// <summary>
        /// Restarted at the end of each ThreadWait, so at the next call its elapsed time is the
        /// caller's work time, and at that call's exit it is the whole cycle.
        /// </summary>
        [NonSerialized]
        private readonly Stopwatch threadStopWatch = new Stopwatch();
        readonly bool _enableUI = true;
        /// <summary>
        /// Counts ThreadWait cycles between refreshes of the _slow values.
        /// </summary>
        private int StatusRefreshCounter = 0;
        /// <summary>
        /// Set when ThreadWait is called with firstRun, so that cycle's values, measured against a
        /// freshly restarted stopwatch, are zeroed before publishing.
        /// </summary>
        bool ThreadFirstRun = false;
        private int _chartPointCount;
        /// <summary>
        /// Counts chart ticks between Y-axis rescalings.
        /// </summary>
        private int ChartRescaleTick = 0;
        /// <summary>
        /// Captured only when EnableUI is true, otherwise it stays 0. Resize lays both charts out
        /// below it.
        /// </summary>
        private readonly int abstandTop;
        /// <summary>
        /// Shared between the worker in ThreadWait and the UI timers. Replacements and the timer
        /// reads happen under threadStateLock.
        /// </summary>
        private ThreadInfoState threadState = new ThreadInfoState();
        private readonly object threadStateLock = new object();
        /// <summary>
        /// Ends both wait loops of the ThreadWait in progress, or of the next call. It is cleared
        /// when that call returns.
        /// </summary>
        private bool cancelWait = false;
        public int ChartPointCount
        {
            get { return _chartPointCount; }
            // Values of zero or below become 1. Existing chart points are not trimmed here, only
            // on the next chart tick.
            set
            {
                _chartPointCount = value;
                if (_chartPointCount <= 0)
                {
                    _chartPointCount = 1;
                }
            }
        }

        public bool EnableUI
        {
            get { return _enableUI; }
            // Always throws, so the mode chosen in the constructor is fixed for the form's
            // lifetime.
            set { throw new NotSupportedException("UserInterface kann nur über chartPointCount im Konstruktor aktiviert / deaktiviert werden."); }
        }

        public void ClearCharts()
        {
            chartLoad.Series["SeriesTaskLoad"].Points.Clear();
            chartTime.Series["SeriesTaskExecutionTime"].Points.Clear();
            chartTime.Series["SeriesTaskPeriodTime"].Points.Clear();
        }

        public int RefreshTimeText_ms
        {
            get { return timerText.Interval; }
            // Windows Forms timers reject intervals below 1.
            set { timerText.Interval = value; }
        }

        public int RefreshTimeChart_ms
        {
            get { return timerChart.Interval; }
            set { timerChart.Interval = value; }
        }

        /// <summary>
        /// Stores the given object itself, not a copy, so the next ThreadWait starts from it.
        /// </summary>
        public void SetThreadState(ThreadInfoState _threadState)
        {
            lock (threadStateLock)
            {
                threadState = _threadState;
            }
        }

        public ThreadInfoState ThreadState
        {
            get
            {
                try
                {
                    // Hands out a memberwise copy so callers cannot change the shared instance.
                    // The result is null when no state is set or cloning throws.
                    return threadState?.Clone();

                }
                catch
                {
                }

                return null;
            }
        }
        #endregion

        /// <summary>
        /// With enableUI false, only the hint label shows, both timers stay off, and the caption,
        /// chart prefill and ChartPointCount are skipped, leaving it at 0.
        /// </summary>
        public ThreadInfoForm(string caption, int chartPointCount, bool enableUI = true)
        {
            InitializeComponent();

            _enableUI = enableUI;
            lblUIDisabledHint.Visible = !EnableUI;
            timerText.Enabled = EnableUI;
            timerChart.Enabled = EnableUI;

            if (EnableUI)
            {
                JalnoVia.Themes.SetControlColor((Control)this, true);
                abstandTop = chartLoad.Top;
                Text = caption;
                ChartPointCount = chartPointCount;
                RefreshTimeText_ms = 1000;
                RefreshTimeChart_ms = 1000;
                
                // Used as the alpha in Color.FromArgb(alpha, baseColor), which keeps the designer
                // colour's RGB. The dark theme gets a more transparent load series.
                int DEPrefVal;
                if (JalnoVia.Themes.SelectedTheme == JalnoVia.Theme.Dark)
                { DEPrefVal = 100; }
                else
                { DEPrefVal = 200; }
                chartLoad.Series["SeriesTaskLoad"].Color = System.Drawing.Color.FromArgb(DEPrefVal, chartLoad.Series["SeriesTaskLoad"].Color);
                // Prefills with zeros so each chart starts at full width and scrolls from the
                // first tick.
                while (chartLoad.Series["SeriesTaskLoad"].Points.Count < _chartPointCount)
                {
                    chartLoad.Series["SeriesTaskLoad"].Points.AddY(0);
                }

                if (JalnoVia.Themes.SelectedTheme == JalnoVia.Theme.Dark)
                { DEPrefVal = 200; }
                else
                { DEPrefVal = 200; }
                chartTime.Series["SeriesTaskExecutionTime"].Color = System.Drawing.Color.FromArgb(DEPrefVal, chartTime.Series["SeriesTaskExecutionTime"].Color);

                if (JalnoVia.Themes.SelectedTheme == JalnoVia.Theme.Dark)
                { DEPrefVal = 100; }
                else
                { DEPrefVal = 150; }
                chartTime.Series["SeriesTaskPeriodTime"].Color = System.Drawing.Color.FromArgb(DEPrefVal, chartTime.Series["SeriesTaskPeriodTime"].Color);
                // Both time series are filled together to stay equal in length, because trimming
                // later counts only the execution series.
                while (chartTime.Series["SeriesTaskExecutionTime"].Points.Count < _chartPointCount)
                {
                    chartTime.Series["SeriesTaskExecutionTime"].Points.AddY(0);
                    chartTime.Series["SeriesTaskPeriodTime"].Points.AddY(0);
                }

                if (JalnoVia.Themes.SelectedTheme == JalnoVia.Theme.Dark)
                { DEPrefVal = 255; }
                else
                { DEPrefVal = 150; }
                chartLoad.ChartAreas[0].AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(DEPrefVal, chartLoad.ChartAreas[0].AxisX.MajorGrid.LineColor);
                chartLoad.ChartAreas[0].AxisX.MinorGrid.LineColor = System.Drawing.Color.FromArgb(DEPrefVal, chartLoad.ChartAreas[0].AxisX.MinorGrid.LineColor);
                chartLoad.ChartAreas[0].AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(DEPrefVal, chartLoad.ChartAreas[0].AxisY.MajorGrid.LineColor);
                chartLoad.ChartAreas[0].AxisY.MinorGrid.LineColor = System.Drawing.Color.FromArgb(DEPrefVal, chartLoad.ChartAreas[0].AxisY.MinorGrid.LineColor);

                if (JalnoVia.Themes.SelectedTheme == JalnoVia.Theme.Dark)
                { DEPrefVal = 125; }
                else
                { DEPrefVal = 150; }
                chartTime.ChartAreas[0].AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(DEPrefVal, chartTime.ChartAreas[0].AxisX.MajorGrid.LineColor);
                chartTime.ChartAreas[0].AxisX.MinorGrid.LineColor = System.Drawing.Color.FromArgb(DEPrefVal, chartTime.ChartAreas[0].AxisX.MinorGrid.LineColor);
                chartTime.ChartAreas[0].AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(DEPrefVal, chartTime.ChartAreas[0].AxisY.MajorGrid.LineColor);
                chartTime.ChartAreas[0].AxisY.MinorGrid.LineColor = System.Drawing.Color.FromArgb(DEPrefVal, chartTime.ChartAreas[0].AxisY.MinorGrid.LineColor);
            }
        }

        private void ThreadInfoForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Hide();
            // Every close request becomes a hide, so the instance and its timers survive.
            e.Cancel = true;
        }

        private void timerText_Tick(object sender, EventArgs e)
        {
            lock (threadStateLock)
            {
                lblCycleCount.Text = threadState.threadCycles.ToString();
                lblFreqSoll.Text = threadState.threadSPFrequency_sp_hz.ToString("N2") + " Hz";
                lblFreqIst.Text = threadState.threadFrequency_act_hz.ToString("N2") + " Hz";
                // Times are stored in µs and shown in ms, for example 2500 → "2.500 ms" with
                // culture-specific separators.
                lblTreadTime_us.Text = (threadState.threadTime_µs / 1000.0).ToString("N3") + " ms";
                lblSleepTime.Text = (threadState.threadSleep1Runtime / 1000.0).ToString("N3") + " ms";
                lblLoad.Text = threadState.threadLoad_proz.ToString("N2") + " %";
            }
        }

        private void timerChart_Tick(object sender, EventArgs e)
        {
            if (IsDisposed) return;
            bool ScaleRecaling = false;
            // Post-increment compares the old value, so the rescale happens every
            // ChartPointCount/20 + 2 ticks. For example, 100 points give a rescale every 7 ticks.
            if (ChartRescaleTick++ > _chartPointCount / 20)
            {
                ChartRescaleTick = 0;
                ScaleRecaling = true;
            }
            lock (threadStateLock)
            {
                if (IsDisposed) return;
                // ReSharper disable once InconsistentlySynchronizedField
                chartLoad.Series["SeriesTaskLoad"].Points.AddY(threadState.threadLoad_proz);
            }

            while (chartLoad.Series["SeriesTaskLoad"].Points.Count > _chartPointCount)
            {
                chartLoad.Series["SeriesTaskLoad"].Points.RemoveAt(0);
            }
            if (ScaleRecaling)
            {
                // Fits the axis to the visible window with 10 % margin. For example, loads of
                // 12..25 give an axis of Floor(10.8)=10 to Ceiling(27.5)=28.
                double y1 = chartLoad.Series["SeriesTaskLoad"].Points.FindMinByValue("Y1").YValues[0];
                double y2 = chartLoad.Series["SeriesTaskLoad"].Points.FindMaxByValue("Y1").YValues[0];
                chartLoad.ChartAreas[0].AxisY.Minimum = Math.Floor(y1 * 0.9);
                chartLoad.ChartAreas[0].AxisY.Maximum = Math.Ceiling(y2 * 1.1);
            }
            lock (threadStateLock)
            {
                if (IsDisposed) return;
                chartTime.Series["SeriesTaskExecutionTime"].Points.AddY(threadState.threadTime_µs / 1000.0);
                // threadPeriod_s is in seconds, so ×1000 gives ms to match the execution series.
                chartTime.Series["SeriesTaskPeriodTime"].Points.AddY(threadState.threadPeriod_s * 1000.0);
            }

            while (chartTime.Series["SeriesTaskExecutionTime"].Points.Count > _chartPointCount)
            {
                chartTime.Series["SeriesTaskExecutionTime"].Points.RemoveAt(0);
                chartTime.Series["SeriesTaskPeriodTime"].Points.RemoveAt(0);
            }
            if (ScaleRecaling)
            {
                // The minimum comes from execution time and the maximum from period time, so the
                // axis spans both series. For example, 2 ms and 15 ms give an axis of 1 to 17.
                double y1 = chartTime.Series["SeriesTaskExecutionTime"].Points.FindMinByValue("Y1").YValues[0];
                double y2 = chartTime.Series["SeriesTaskPeriodTime"].Points.FindMaxByValue("Y1").YValues[0];
                chartTime.ChartAreas[0].AxisY.Minimum = Math.Floor(y1 * 0.9);
                chartTime.ChartAreas[0].AxisY.Maximum = Math.Ceiling(y2 * 1.1);
            }
        }

        private void ThreadInfoForm_Resize(object sender, EventArgs e)
        {
            chartLoad.Top = abstandTop;
            // Splits the form height below abstandTop, less 50 px, into two equal charts with a 20
            // px gap. For example, a Height of 353 with abstandTop 54 gives 249; each chart is
            // (249−20)/2 = 114, and chartTime.Top = 188.
            var _height = Height - 50 - abstandTop;
            var _abstand = 20;
            chartLoad.Height = ((_height - _abstand) / 2);
            chartTime.Top = chartLoad.Top + chartLoad.Height + _abstand;
            chartTime.Height = ((_height - _abstand) / 2);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private long GetStopwatchRuntime_us(Stopwatch stw)
        {
            // Converts ticks to µs, truncated toward zero. For example, 25,000 ticks at 10,000,000
            // per second give 2500 µs.
            return (long)((double)stw.ElapsedTicks / Stopwatch.Frequency * 1000000);
        }

        public void CancelWait()
        {
            cancelWait = true;
        }

        public ThreadInfoState ThreadWait(TimeSpan threadPeriod_SP, bool firstRun = false)
        {
            // Works on a private copy; readers see the new values only when the copy is published
            // under the lock at the end.
            ThreadInfoState _thstate = threadState.Clone();
            if (firstRun)
            {
                threadStopWatch.Restart();
                ThreadFirstRun = true;
            }
            long currentStopWatchRuntime_us = GetStopwatchRuntime_us(threadStopWatch);
            // Example: a 10 ms period gives 100 Hz and 10000 µs; 2500 µs of work gives 25 % load
            // and 7500 µs remaining. A zero period gives infinite frequency and load and no
            // waiting.
            _thstate.threadSPFrequency_sp_hz = 1000 / threadPeriod_SP.TotalMilliseconds;
            long _threadPeriod_SP_us = (long)(threadPeriod_SP.TotalMilliseconds * 1000);
            _thstate.threadTime_µs = currentStopWatchRuntime_us;
            _thstate.threadLoad_proz = ((double)currentStopWatchRuntime_us / _threadPeriod_SP_us) * 100;
            long remainingSleep_us = _threadPeriod_SP_us - currentStopWatchRuntime_us;

            NativeMethods.TimeBeginPeriod(1);
            // Coarse phase: sleeps while the remaining time exceeds the last measured Sleep(1)
            // duration, so no sleep should overshoot the period. That duration is re-measured on
            // every pass and starts at 0 in a fresh state.
            while (remainingSleep_us > _thstate.threadSleep1Runtime && !cancelWait)
            {
                long beforeSleepStopWatchRuntime_us = GetStopwatchRuntime_us(threadStopWatch);
                Thread.Sleep(1);
                _thstate.threadSleep1Runtime = GetStopwatchRuntime_us(threadStopWatch) - beforeSleepStopWatchRuntime_us;
                currentStopWatchRuntime_us = GetStopwatchRuntime_us(threadStopWatch);
                remainingSleep_us = _threadPeriod_SP_us - currentStopWatchRuntime_us;
            }
            NativeMethods.TimeEndPeriod(1);

            // Fine phase: Sleep(0) yields until the period has fully elapsed.
            while (remainingSleep_us > 0 && !cancelWait)
            {
                Thread.Sleep(0);
                currentStopWatchRuntime_us = GetStopwatchRuntime_us(threadStopWatch);
                remainingSleep_us = _threadPeriod_SP_us - currentStopWatchRuntime_us;
            }
            // Records the cycle in which the measured Sleep(1) duration last changed.
            if (_thstate.threadSleep1Runtime != _thstate.threadSleep1Runtime_LZ)
            {
                _thstate.threadSleep1RuntimeLastChange = _thstate.threadCycles;
            }
            _thstate.threadSleep1Runtime_LZ = _thstate.threadSleep1Runtime;
            // If the duration has stayed unchanged for more than 20 cycles and is above 1100 µs,
            // it is reset to 0, so the next coarse phase sleeps until remaining time reaches 0 and
            // measures again.
            if ((_thstate.threadCycles - _thstate.threadSleep1RuntimeLastChange) > 20 &&
               _thstate.threadSleep1Runtime > 1100)
            {
                _thstate.threadSleep1Runtime = 0;
            }

            // Based on the whole cycle, work plus wait. For example, 10000 µs gives 100 Hz and
            // 0.01 s.
            _thstate.threadFrequency_act_hz = 1000000.0 / GetStopwatchRuntime_us(threadStopWatch);
            _thstate.threadPeriod_s = 1 / _thstate.threadFrequency_act_hz;
            // Restarting here starts the timing of the caller's next work interval.
            threadStopWatch.Restart();
            // Refreshes the _slow copies every floor(SP/2) + 2 cycles, for example every 52 cycles
            // at 100 Hz.
            if (StatusRefreshCounter++ > _thstate.threadSPFrequency_sp_hz / 2.0)
            {
                _thstate.threadFrequency_act_hz_slow = _thstate.threadFrequency_act_hz;
                _thstate.threadLoad_proz_slow = _thstate.threadLoad_proz;
                StatusRefreshCounter = 0;
            }
            _thstate.threadCycles++;
            if (ThreadFirstRun)
            {
                _thstate.threadFrequency_act_hz = 0.0;
                _thstate.threadFrequency_act_hz_slow = 0.0;
                _thstate.threadPeriod_s = 0.0;
                _thstate.threadLoad_proz = 0.0;
                _thstate.threadTime_µs = 0;
            }
            ThreadFirstRun = false;
            lock (threadStateLock)
            {
                // Publishes a clone so the caller's later edits to the returned object don't reach
                // the shared state.
                threadState = _thstate.Clone();
            }
            cancelWait = false;
            return _thstate;

        }

        private void ThreadInfoForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops the timers so no further ticks touch the controls.
            timerChart.Enabled = false;
            timerText.Enabled = false;
        }

        private void ThreadInfoForm_Paint(object sender, PaintEventArgs e)
        {
            JalnoVia.Themes.DrawFormBorder(sender, e.Graphics);
        }
    }
}
