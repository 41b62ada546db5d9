/*
 * A WinForms user control that draws a series of values as vertical bars, an optional short marker
 * per index, or both, on a horizontally scrollable panel. Callers pass data through the Draw
 * overloads, which convert it to double and hand it to _draw. _draw times its own calls and skips
 * some when rendering is slow, renders through CreateBars into an off-screen bitmap, then copies
 * that bitmap to the panel. CreateBars also sets the scroll bar range and stores the bar geometry
 * in a MouseToBarData, which the mouse handlers use to turn a pixel X into a bar index for
 * tooltips and highlighting. Per-bar background and foreground selection flags are kept as bool
 * lists, and the track bar, scroll bar and layout events change the bar width or rebuild the
 * bitmap.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace torvaDor
{
    public class FullSpectrumView : UserControl, IDisposable
    {
        #region NestedType

        /// <summary>
        /// Holds the geometry of the last rendered frame, written by CreateBars and read by the
        /// mouse handlers, plus the index currently under the mouse, which CreateBars reads back to
        /// highlight that bar.
        /// </summary>
        private class MouseToBarData
        {
            public int FirstBarIndex { get; set; }
            public int LastBarIndex { get; set; }
            public int FirstBarXPos { get; set; }
            public int BarSpace { get; set; }
            public int BarWidth { get; set; }
            public int MouseOverIndex { get; private set; } = -1;
            /// <summary>
            /// Maps an X pixel, measured from the panel's left edge, to an absolute bar index, or
            /// -1 for a gap or empty space. With BarWidth 6 and BarSpace 2, X=15 gives slot 1 at
            /// pixel 8 and offset 7 &gt; 6, so -1; X=10 gives offset 2 and returns FirstBarIndex+1.
            /// </summary>
            public int GetIndex(int XPos)
            {
                // Before any frame is rendered, or with a bar width of 0, both sizes are 0, and
                // this guard prevents a division by zero.
                if ((BarWidth + BarSpace) <= 0)
                {
                    MouseOverIndex = -1;
                    return MouseOverIndex;
                }

                int iBarIndex = XPos / (BarWidth + BarSpace);

                int curPos = iBarIndex * (BarWidth + BarSpace);
                if ((XPos - curPos) > BarWidth)
                {
                    MouseOverIndex = -1;
                    return MouseOverIndex;
                }

                int result = iBarIndex + FirstBarIndex;

                // Pixels to the right of the last drawn bar map past LastBarIndex and are treated
                // as no bar.
                if (result > LastBarIndex)
                    result = -1;

                MouseOverIndex = result;

                return MouseOverIndex;
            }

            public void ClearMouseOverIndex()
            {
                MouseOverIndex = -1;
            }
        }

        /// <summary>
        /// Passed to RequestToolTipText handlers, which may replace the title or text or set
        /// DoNotShowToolTip. BarIndex is fixed by the control.
        /// </summary>
        public class RequestToolTipTextEventArgs : EventArgs
        {
            public RequestToolTipTextEventArgs(int barIndex, string toolTipTitle, string toolTipText, bool doNotShowToolTip)
            {
                BarIndex = barIndex;
                ToolTipTitle = toolTipTitle;
                ToolTipText = toolTipText;
                DoNotShowToolTip = doNotShowToolTip;
            }

            public int BarIndex { get; private set; }
            public string ToolTipTitle { get; set; }
            public string ToolTipText { get; set; }
            public bool DoNotShowToolTip { get; set; }
        }

        #endregion NestedType

        #region Fields

        private Color _barForeColor = Color.DodgerBlue;
        private Color _barBackColor = Color.White;
        private Color _lineForeColor = Color.Red;
        private Color _barSelectedBackColor = Color.Lime;
        private Color _barSelectedForeColor = Color.Magenta;
        private Color _barMouseOverBackColor = Color.Yellow;
        private int _barWidth = 4; //use default size. otherwise it is zero will only draw on mouse movements

        private double _barMinValue = 0;
        private double _barMaxValue = 1;

        /// <summary>
        /// The panel's own window Graphics, target of the final copy in _draw. PanelBars_Layout
        /// recreates it whenever the panel lays out.
        /// </summary>
        private Graphics _graphics;

        /// <summary>
        /// The brushes live as long as the control. The color setters change a brush's Color in
        /// place, so a new color shows on the next Draw without recreating the brush.
        /// </summary>
        private readonly SolidBrush _brushBackground;
        private readonly SolidBrush _brushBars;
        private readonly SolidBrush _brushLines;
        private readonly SolidBrush _brushSelectedBack;
        private readonly SolidBrush _brushSelectedFore;
        private readonly SolidBrush _brushMouseOverBack;

        /// <summary>
        /// Index i true means bar i uses the selected color. Indexes at or beyond Count are drawn
        /// unselected.
        /// </summary>
        private List<bool> _selectionListBack;
        private List<bool> _selectionListFore;

        public bool HighlightMouseOverBar { get; set; } = true;

        public bool ShowMouseOverBarToolTip { get; set; } = true;


        #endregion Fields

        #region Constructors

        /// <summary>
        /// Raised from PanelBars_MouseMove each time the mouse is over a bar and
        /// ShowMouseOverBarToolTip is true, before the tooltip is shown.
        /// </summary>
        public event EventHandler<RequestToolTipTextEventArgs> RequestToolTipText;


        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// panelBars exists only after InitializeComponent, so the wheel handler and the panel
        /// Graphics have to come after it. Brushes start from the field default colors.
        /// </summary>
        public FullSpectrumView()
        {
            InitializeComponent();

            panelBars.MouseWheel += PanelBars_MouseWheel;

            _brushBackground = new SolidBrush(_barBackColor);
            _brushBars = new SolidBrush(_barForeColor);
            _brushLines = new SolidBrush(_lineForeColor);
            _brushSelectedBack = new SolidBrush(_barSelectedBackColor);
            _brushSelectedFore = new SolidBrush(_barSelectedForeColor);
            _brushMouseOverBack = new SolidBrush(_barMouseOverBackColor);

            _selectionListBack = new List<bool>();
            _selectionListFore = new List<bool>();

            _graphics = panelBars.CreateGraphics();
        }

        /// <summary>
        /// Setting a color triggers no redraw. It takes effect when Draw is next called.
        /// </summary>
        public Color BarForeColor
        {
            get => _barForeColor;
            set
            {
                _barForeColor = value; _brushBars.Color = _barForeColor;
            }
        }

        public Color BarBackColor
        {
            get => _barBackColor;
            set { _barBackColor = value; _brushBackground.Color = _barBackColor; }
        }

        public Color LinieForeColor
        {
            get => _lineForeColor;
            set { _lineForeColor = value; _brushLines.Color = _lineForeColor; }
        }

        public Color BarSelectedBackColor
        {
            get => _barSelectedBackColor;
            set { _barSelectedBackColor = value; _brushSelectedBack.Color = _barSelectedBackColor; }
        }

        public Color BarSelectedForeColor
        {
            get => _barSelectedForeColor;
            set { _barSelectedForeColor = value; _brushSelectedFore.Color = _barSelectedForeColor; }
        }

        public Color BarMouseOverBackColor
        {
            get => _barMouseOverBackColor;
            set { _barMouseOverBackColor = value; _brushMouseOverBack.Color = _barMouseOverBackColor; }
        }

        /// <summary>
        /// Full pitch of one bar in pixels, gap included. CreateBars uses a quarter of it as the
        /// gap, so 4 gives a 3 px bar and a 1 px gap. Setting it directly does not move the track
        /// bar.
        /// </summary>
        public int BarWidth
        {
            get => _barWidth;
            set => _barWidth = value;
        }

        /// <summary>
        /// Hiding or showing the track bar resizes the panel through trackBarWidth_VisibleChanged,
        /// and it also turns click-to-zoom in PanelBars_MouseClick on or off.
        /// </summary>
        public bool EnableScale { get => trackBarWidth.Visible; set => trackBarWidth.Visible = value; }


        public void SelectionClearAll()
        {
            SelectionBackClear();
            SelectionForeClear();
        }

        /// <summary>
        /// last is inclusive, so passing Count sets every existing entry false and appends one more
        /// false entry.
        /// </summary>
        public void SelectionBackClear()
        {
            SelectionBackSetRange(0, _selectionListBack.Count, false);
        }

        public void SelectionForeClear()
        {
            SelectionForeSetRange(0, _selectionListFore.Count, false);
        }

        public void SelectionBackSetRange(int first, int last)
        {
            SelectionBackSetRange(first, last, true);
        }

        public void SelectionForeSetRange(int first, int last)
        {
            SelectionForeSetRange(first, last, true);
        }

        public void SelectionBackClearRange(int first, int last)
        {
            SelectionBackSetRange(first, last, false);
        }

        public void SelectionForeClearRange(int first, int last)
        {
            SelectionForeSetRange(first, last, false);
        }

        /// <summary>
        /// The caller's list is copied, so later changes to it don't affect drawing. A null
        /// argument throws from the List constructor.
        /// </summary>
        public void SelectionBackFromList(List<bool> SelectionBits)
        {
            _selectionListBack = new List<bool>(SelectionBits);
        }

        public void SelectionForeFromList(List<bool> SelectionBits)
        {
            _selectionListFore = new List<bool>(SelectionBits);
        }

        /// <summary>
        /// Pads with false up to first, then sets first..last inclusive, appending where needed.
        /// With Count 2, first 5 and last 6, indexes 2 to 4 become false and 5 and 6 are appended
        /// as selection, giving Count 7. If last &lt; first, only the padding happens.
        /// </summary>
        public void SelectionBackSetRange(int first, int last, bool selection)
        {
            while (_selectionListBack.Count < first)
                _selectionListBack.Add(false);

            for (int i = first; i <= last; i++)
                if (i >= _selectionListBack.Count)
                    _selectionListBack.Add(selection);
                else
                    _selectionListBack[i] = selection;
        }

        public void SelectionForeSetRange(int first, int last, bool selection)
        {
            while (_selectionListFore.Count < first)
                _selectionListFore.Add(false);

            for (int i = first; i <= last; i++)
            {
                if (i >= _selectionListFore.Count)
                    _selectionListFore.Add(selection);
                else
                    _selectionListFore[i] = selection;
            }
        }
        /// <summary>
        /// Values at or below min draw at zero height and values at or above max at full height.
        /// Values between are scaled linearly.
        /// </summary>
        public double BarMaxValue { get => _barMaxValue; set => _barMaxValue = value; }
        public double BarMinValue { get => _barMinValue; set => _barMinValue = value; }

        /// <summary>
        /// A null array stays null, so that series is not drawn. The current selection lists are
        /// passed by reference.
        /// </summary>
        public void Draw(byte[] BarValues, byte[] LineValues)
        {
            double[] dblBarValues = null;
            double[] dblLineValues = null;

            if (BarValues != null)
                dblBarValues = BarValues.Select(i => (double)i).ToArray();

            if (LineValues != null)
                dblLineValues = LineValues.Select(i => (double)i).ToArray();

            _draw(dblBarValues, dblLineValues, _selectionListBack, _selectionListFore);
        }

        public void Draw(int[] BarValues, int[] LineValues)
        {
            double[] dblBarValues = null;
            double[] dblLineValues = null;

            if (BarValues != null)
                dblBarValues = BarValues.Select(i => (double)i).ToArray();

            if (LineValues != null)
                dblLineValues = LineValues.Select(i => (double)i).ToArray();

            _draw(dblBarValues, dblLineValues, _selectionListBack, _selectionListFore);
        }

        public void Draw(float[] BarValues, float[] LineValues)
        {
            double[] dblBarValues = null;
            double[] dblLineValues = null;

            if (BarValues != null)
                dblBarValues = BarValues.Select(i => (double)i).ToArray();

            if (LineValues != null)
                dblLineValues = LineValues.Select(i => (double)i).ToArray();

            _draw(dblBarValues, dblLineValues, _selectionListBack, _selectionListFore);
        }

        public void Draw(double[] BarValues, double[] LineValues)
        {
            _draw(BarValues, LineValues, _selectionListBack, _selectionListFore);
        }


        /// <summary>
        /// While true, _draw still does its timing and throttling but skips rendering and the copy
        /// to the panel. EndUpdate does not redraw by itself.
        /// </summary>
        public bool IsUpdating { get; private set; } = false;

        public void BeginUpdate()
        {
            IsUpdating = true;
        }

        public void EndUpdate()
        {
            IsUpdating = false;
        }
        #endregion Public Methods

        #region Privat Methods

        /// <summary>
        /// Renders one frame and adjusts drawDivider so that when rendering is slow compared with
        /// the call rate, later calls are skipped.
        /// </summary>
        internal void _draw(double[] BarValues, double[] LineValues, List<bool> SelectionListBack, List<bool> SelectionListFore)
        {
            //can be used to determin the time between two Draw calls
            stwMeasureDrawCallCycle.Stop();
            // On the first call the stopwatch has never run, so this is 0 and the throttling at
            // the end is skipped.
            double lastDrawCallTimeOutMs = stwMeasureDrawCallCycle.Elapsed.TotalMilliseconds;
            stwMeasureDrawCallCycle.Restart();


            // Post-decrement. With drawDivider 3 the next three calls return here (3→2, 2→1, 1→0)
            // and the fourth draws. Afterwards the value goes negative and every call draws until
            // it is set again.
            if (drawDivider-- > 0)
                return;

            // The measured time covers both rendering and the copy to the screen.
            stwMeasureDrawTime.Restart();

            //http://www.codeproject.com/Articles/114764/Double-Buffering-for-Windows-Forms
            //use of Bitmap and Graphics for doublebuffering
            if (bmp == null || graphics == null)
            {
                bmp = new Bitmap(panelBars.Width, panelBars.Height);
                graphics = Graphics.FromImage(bmp);
            }

            if (!IsUpdating)
            {
                CreateBars(
                    ref graphics,
                    0,  //top
                    0,  //left
                    panelBars.Width,
                    ref hScrollBar1,
                    BarWidth,
                    BarValues,
                    LineValues,
                    _barMinValue,
                    _barMaxValue,
                    SelectionListBack,
                    SelectionListFore,
                    _brushBars,
                    _brushLines,
                    _brushBackground,
                    _brushSelectedBack,
                    _brushSelectedFore,
                    _brushMouseOverBack
                );

                // Any exception while copying to the panel is swallowed, and that frame is simply
                // not shown.
                try
                {
                    _graphics.DrawImageUnscaled(bmp, 0, 0);
                }
                catch
                {
                }
            }

            stwMeasureDrawTime.Stop();

            //IMPORTANT>>> Draw must contain neither Thread.Sleep nor time consuming events
            // otherwise the CPU-load is extremely increasing.
            // as a result of this. if a drawcallcicle was shorter than OnDraw-function call
            // increase the test-counter "drawDivider" that affects "draw-calls".
            const double drawTimeDurationWeight = 0.8;

            // If render time exceeds 80% of the call interval, skip that ratio of later calls,
            // capped at 20. A 10 ms interval and 20 ms render give 20 / 8 = 2.5, so the next 2
            // calls are skipped.
            if (lastDrawCallTimeOutMs <= 0.0)
                return;
            if (stwMeasureDrawTime.Elapsed.TotalMilliseconds <= (lastDrawCallTimeOutMs * drawTimeDurationWeight))
                return;
            drawDivider = (int)(stwMeasureDrawTime.Elapsed.TotalMilliseconds / (lastDrawCallTimeOutMs * drawTimeDurationWeight));
            if (drawDivider < 20)
                return;
            drawDivider = 20;   //maximum from calls per drawburst
        }

        /// <summary>
        /// Draws the visible slice of bars and markers into g, and, as a side effect, sets the
        /// scroll bar range, BarCount, VisibleBarCount and mouseToBar. The ref parameters are never
        /// reassigned.
        /// </summary>
        internal void CreateBars(
            ref Graphics g,
            int top,
            int left,
            int maxWidth,
            ref HScrollBar hScrollBar,
            int BarSize,
            double[] BarValues,
            double[] LineValues,
            double minValue,
            double maxValue,
            List<bool> SelectionListBack,
            List<bool> SelectionListFore,
            SolidBrush BrushBars,
            SolidBrush BrushLines,
            SolidBrush BrushBackgrounds,
            SolidBrush BrushSelectionBack,
            SolidBrush BrushSelectionFore,
            SolidBrush BrushMouseOverBack
        )
        {
            bool bDrawBar = false;
            bool bDrawLine = false;
            // When both series are given, BarCount ends up as the line length, and the check below
            // requires it to equal the bar length.
            BarCount = 0;

            if (BarValues != null && BarValues.Length > 0)
            {
                bDrawBar = true;
                BarCount = BarValues.Length;
            }

            if (LineValues != null && LineValues.Length > 0)
            {
                bDrawLine = true;
                BarCount = LineValues.Length;
            }

            if (!bDrawBar && !bDrawLine)
                return;                             //in case there is nothing to draw

            //in case bars and lines are drawn list must have the same size
            if (bDrawBar && bDrawLine && BarValues.Length != LineValues.Length)
                throw new Exception("BarValueList.Count != LineValueList.Count");

            const int sizeDevider = 4;

            // Height comes from the bitmap Graphics, so it is the panel height at the time the
            // bitmap was created.
            int iHeight = Convert.ToInt32(g.VisibleClipBounds.Height);
            int iLeft = left;

            int iBarWidth = BarSize;
            // Integer division: widths 1 to 3 give no gap, so bars touch, and 8 gives 6 px bars
            // with 2 px gaps.
            int iBarSpaceWidth = iBarWidth / sizeDevider;
            int iBarVisualWidth = iBarWidth - iBarSpaceWidth;
            int iPosY = top + iHeight;

            // The scroll value is in pixels and rounds up to a whole bar: value 10 with width 4
            // gives 2.5, so index 3. It is clamped so at least the last bar stays drawable.
            int iFirstIndex = (int)Math.Ceiling((double)hScrollBar.Value / (double)iBarWidth);
            if (iFirstIndex >= BarCount)
                iFirstIndex = BarCount - 1;

            // Rounded, not floored: a 540 px panel with width 4 gives 135. The last index is first
            // + 135, clamped to the data.
            VisibleBarCount = (int)Math.Round((double)maxWidth / (double)iBarWidth);

            int iLastIndex = iFirstIndex + VisibleBarCount;
            if (iLastIndex < 0)
                iLastIndex = 0;
            if (iLastIndex >= BarCount)
                iLastIndex = BarCount - 1;

            // The scroll range is the total pixel width of all bars with one page equal to the
            // panel width. A WinForms scroll bar reaches at most Maximum - LargeChange + 1, so a
            // Value past that is pulled back.
            int totalbarSize = iBarWidth * BarCount;
            hScrollBar.Minimum = 0;
            hScrollBar.Maximum = totalbarSize;
            hScrollBar.LargeChange = maxWidth;

            if (hScrollBar.Value > hScrollBar.Maximum - hScrollBar.LargeChange + 1)
                hScrollBar.Value = hScrollBar.Maximum - hScrollBar.LargeChange + 1;

            hScrollBar.SmallChange = iBarWidth;
            // Shown only when the bars don't fit: 200 bars × 4 px = 800 > 540.
            hScrollBar.Visible = (hScrollBar.Maximum - hScrollBar.Minimum) > hScrollBar.LargeChange;

            //store data for PanelBars_MouseMove-Action                    
            mouseToBar.FirstBarIndex = iFirstIndex;
            mouseToBar.LastBarIndex = iLastIndex;
            mouseToBar.FirstBarXPos = iLeft;
            mouseToBar.BarWidth = iBarVisualWidth;
            mouseToBar.BarSpace = iBarSpaceWidth;

            // Each column is drawn from the bottom: the value rectangle first, then the background
            // filling the space above it, then the marker, then the X position advances by one
            // pitch.
            for (int i = iFirstIndex; i <= iLastIndex; i++)
            {
                Rectangle rectBackground;

                if (bDrawBar)
                {
                    int barHeight;

                    // With min 0, max 1, height 340 and value 0.25, barHeight is 85 and the bar
                    // starts at y 255.
                    if (BarValues[i] <= minValue)
                        barHeight = 0;
                    else if (BarValues[i] >= maxValue)
                        barHeight = iHeight;
                    else
                        barHeight = (int)(((BarValues[i] - minValue) / (maxValue - minValue)) * iHeight);

                    int iValuePosY = iPosY - barHeight;

                    Rectangle rectValue = new Rectangle(iLeft, iValuePosY, iBarVisualWidth, barHeight);
                    // A foreground selection recolors the bar only. Background selection and
                    // mouse-over apply to the area above it.
                    if (i < SelectionListFore.Count && SelectionListFore[i])
                        g.FillRectangle(BrushSelectionFore, rectValue);
                    else
                        g.FillRectangle(BrushBars, rectValue);

                    rectBackground = new Rectangle(iLeft, top, iBarVisualWidth, iHeight - barHeight);
                }
                else
                {
                    rectBackground = new Rectangle(iLeft, top, iBarVisualWidth, iHeight);
                }

                // MouseOverIndex changes only on mouse move or leave, so the highlight follows the
                // mouse only when Draw is called again. The highlight takes precedence over a
                // background selection.
                if (HighlightMouseOverBar && i == mouseToBar.MouseOverIndex)
                {
                    g.FillRectangle(BrushMouseOverBack, rectBackground);
                }
                else
                {
                    if (i < SelectionListBack.Count && SelectionListBack[i])
                        g.FillRectangle(BrushSelectionBack, rectBackground);
                    else
                        g.FillRectangle(BrushBackgrounds, rectBackground);
                }

                if (bDrawLine)
                {
                    // The marker is a 3 px strip whose bottom edge sits at the value's height.
                    // With value 0.5 and height 340 it spans y 167 to 170, and at max its top edge
                    // is at y 0.
                    int lineHeight = 3;
                    int linePosY;

                    if ((LineValues[i] <= minValue))
                        linePosY = iPosY - lineHeight;
                    else if (LineValues[i] >= maxValue)
                        linePosY = iPosY - iHeight;
                    else
                        linePosY = iPosY - (int)(((LineValues[i] - minValue) / (maxValue - minValue)) * iHeight) - lineHeight;

                    // Any exception from this fill is discarded, and that marker is skipped.
                    try
                    {
                        Rectangle rectLine = new Rectangle(iLeft, linePosY, iBarVisualWidth, lineHeight);
                        g.FillRectangle(BrushLines, rectLine);
                    }
                    catch { }
                }

                // Visual width plus space always equals BarSize, the same pitch
                // MouseToBarData.GetIndex divides by.
                iLeft = iLeft + iBarVisualWidth + iBarSpaceWidth;
            }
        }

        #endregion Privat Methods

        #region VisualStudio Generated

        /// <summary>
        /// Handlers run synchronously and can change the args before PanelBars_MouseMove reads them
        /// back.
        /// </summary>
        protected virtual void OnRequestToolTipText(RequestToolTipTextEventArgs e)
        {
            RequestToolTipText?.Invoke(this, e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The brushes are disposed only in this branch, so only when the designer container
            // exists.
            if (disposing && (components != null))
            {
                components.Dispose();

                _brushSelectedFore.Dispose();
                _brushSelectedBack.Dispose();
                _brushLines.Dispose();
                _brushBars.Dispose();
                _brushBackground.Dispose();
            }

            // Releases the off-screen buffer and its Graphics, and nulls them so the null checks
            // in _draw and Layout see them as gone.
            if (disposing && (graphics != null))
            {
                //http://www.codeproject.com/Articles/114764/Double-Buffering-for-Windows-Forms
                //optimize memory management
                graphics.Dispose();
                graphics = null;
            }

            if (disposing && (bmp != null))
            {
                bmp.Dispose();
                bmp = null;
            }

            // Disposal of the panel is marshaled to the thread that owns it when Dispose runs on
            // another thread.
            if (panelBars.InvokeRequired)
            {
                panelBars.Invoke(new Action(delegate {
                    panelBars.Dispose();
                }));
            }
            else
            {
                panelBars.Dispose();
            }
            //http://stackoverflow.com/questions/13983399/how-do-i-call-dispose-from-another-thread

            base.Dispose(disposing);
        }        

        /// <summary>
        /// Builds the layout. The track bar's initial Value 4 matches the _barWidth default, and it
        /// is set before ValueChanged is wired, so no width change fires during construction.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.trackBarWidth = new System.Windows.Forms.TrackBar();
            this.panelBars = new System.Windows.Forms.Panel();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // trackBarWidth
            // 
            this.trackBarWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBarWidth.LargeChange = 10;
            this.trackBarWidth.Location = new System.Drawing.Point(546, -1);
            this.trackBarWidth.Maximum = 100;
            this.trackBarWidth.Minimum = 1;
            this.trackBarWidth.Name = "trackBarWidth";
            this.trackBarWidth.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarWidth.Size = new System.Drawing.Size(45, 361);
            this.trackBarWidth.TabIndex = 2;
            this.trackBarWidth.TickFrequency = 5;
            this.trackBarWidth.Value = 4;
            this.trackBarWidth.ValueChanged += new System.EventHandler(this.TrackBarWidth_ValueChanged);
            this.trackBarWidth.VisibleChanged += new System.EventHandler(this.trackBarWidth_VisibleChanged);
            // 
            // panelBars
            // 
            this.panelBars.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBars.BackColor = System.Drawing.Color.Transparent;
            this.panelBars.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelBars.Location = new System.Drawing.Point(3, 3);
            this.panelBars.Margin = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.panelBars.Name = "panelBars";
            this.panelBars.Size = new System.Drawing.Size(540, 340);
            this.panelBars.TabIndex = 0;
            this.panelBars.Layout += new System.Windows.Forms.LayoutEventHandler(this.PanelBars_Layout);
            this.panelBars.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PanelBars_MouseClick);
            this.panelBars.MouseLeave += new System.EventHandler(this.PanelBars_MouseLeave);
            this.panelBars.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PanelBars_MouseMove);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBar1.Location = new System.Drawing.Point(3, 343);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(540, 17);
            this.hScrollBar1.TabIndex = 3;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 0;
            // Windows draws a Transparent tooltip back colour as white; Mono refuses Transparent.
            this.toolTip1.BackColor = System.Drawing.Color.White;
            this.toolTip1.ForeColor = System.Drawing.Color.Yellow;
            this.toolTip1.ShowAlways = true;
            this.toolTip1.UseAnimation = false;
            this.toolTip1.UseFading = false;
            // 
            // FullSpectrumView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.hScrollBar1);
            this.Controls.Add(this.panelBars);
            this.Controls.Add(this.trackBarWidth);
            this.MinimumSize = new System.Drawing.Size(100, 100);
            this.Name = "FullSpectrumView";
            this.Size = new System.Drawing.Size(590, 362);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Off-screen buffer that CreateBars draws into, sized to the panel and rebuilt on each
        /// panel Layout.
        /// </summary>
        private Bitmap bmp;

        private Graphics graphics;

        /// <summary>
        /// Number of upcoming _draw calls to skip, set from the render timing at the end of _draw.
        /// </summary>
        private int drawDivider;

        private int VisibleBarCount;

        private int BarCount;

        /// <summary>
        /// Shared by CreateBars, which writes geometry and reads MouseOverIndex, and the mouse
        /// handlers, which update MouseOverIndex and read the index.
        /// </summary>
        private MouseToBarData mouseToBar = new MouseToBarData();

        private System.ComponentModel.IContainer components;
        private TrackBar trackBarWidth;
        private Panel panelBars;
        private HScrollBar hScrollBar1;
        private ToolTip toolTip1;

        /// <summary>
        /// One stopwatch times a single render and the other the gap between consecutive _draw
        /// calls.
        /// </summary>
        private Stopwatch stwMeasureDrawTime = new Stopwatch();
        private Stopwatch stwMeasureDrawCallCycle = new Stopwatch();

        /// <summary>
        /// Forcing a layout rebuilds the bitmap, and the next Draw call renders at the new width.
        /// </summary>
        private void TrackBarWidth_ValueChanged(object sender, EventArgs e)
        {
            int newBarWidth = trackBarWidth.Value;
            BarWidth = newBarWidth;
            panelBars.PerformLayout();
        }

        /// <summary>
        /// CreateBars reads hScrollBar1.Value on the next Draw, so only a layout refresh is needed
        /// here.
        /// </summary>
        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            panelBars.PerformLayout();
        }

        /// <summary>
        /// Gives the panel and scroll bar the control width minus margins, and minus the track bar
        /// width when it is visible.
        /// </summary>
        private void trackBarWidth_VisibleChanged(object sender, EventArgs e)
        {
            TrackBar trb = (TrackBar)sender;

            if (trb.Visible)
            {
                panelBars.Width = Width - Margin.Left - Margin.Right - trb.Width;
                hScrollBar1.Width = Width - Margin.Left - Margin.Right - trb.Width;
            }
            else
            {
                panelBars.Width = Width - Margin.Left - Margin.Right;
                hScrollBar1.Width = Width - Margin.Left - Margin.Right;
            }
        }

        private int GetCenterBarIndex()
        {
            // Midpoint of the last drawn range with integer division: first 10 and last 21 give
            // 15.
            var center = mouseToBar.FirstBarIndex + ((mouseToBar.LastBarIndex - mouseToBar.FirstBarIndex) / 2);
            return center;
        }

        private void PanelBars_Layout(object sender, LayoutEventArgs e)
        {
            //when the panel gets disposed the instance on _graphics becoems invalid
            //this will dispose and recreate a new instance
            _graphics?.Dispose();
            _graphics = panelBars.CreateGraphics();

            // The buffer is rebuilt at the new panel size. Invalidate followed by Update repaints
            // the panel at once, and the bars return on the next Draw.
            graphics?.Dispose();
            bmp?.Dispose();
            bmp = new Bitmap(panelBars.Width, panelBars.Height);
            graphics = Graphics.FromImage(bmp);

            panelBars.Invalidate();
            panelBars.Update();
        }

        /// <summary>
        /// Updates MouseOverIndex through GetIndex, then shows a tooltip near the cursor, with
        /// default text "Index: n" that handlers may override, for up to 32000 ms. Otherwise it
        /// hides the tooltip.
        /// </summary>
        private void PanelBars_MouseMove(object sender, MouseEventArgs e)
        {
            var barindex = mouseToBar.GetIndex(e.Location.X);

            if (barindex != -1 && ShowMouseOverBarToolTip)
            {
                RequestToolTipTextEventArgs args;
                args = new RequestToolTipTextEventArgs(barindex, string.Empty, "Index: " + barindex.ToString(), false);
                OnRequestToolTipText(args);

                if (args.DoNotShowToolTip)
                {
                    toolTip1.Hide(panelBars);
                    return;
                }

                toolTip1.ToolTipTitle = args.ToolTipTitle;
                // The tooltip is offset by half the cursor size so it does not sit under the
                // pointer.
                toolTip1.Show(args.ToolTipText, panelBars, (e.Location.X + (Cursor.Current.Size.Width / 2)), (e.Location.Y + Cursor.Current.Size.Height / 2), 32000);
            }
            else
            {
                toolTip1.Hide(panelBars);
            }
        }

        /// <summary>
        /// Clearing the index removes the highlight on the next Draw.
        /// </summary>
        private void PanelBars_MouseLeave(object sender, EventArgs e)
        {
            mouseToBar.ClearMouseOverIndex();
            toolTip1.Hide(panelBars);
        }

        /// <summary>
        /// Each left click widens bars by the track bar LargeChange (10) per click count, and each
        /// right click narrows them. With width 4, a left double-click gives 24, and a right click
        /// would give -6, which is clamped to 1. Setting Value raises ValueChanged, which applies
        /// the width.
        /// </summary>
        private void PanelBars_MouseClick(object sender, MouseEventArgs e)
        {
            if (!EnableScale)
                return;

            int newval = trackBarWidth.Value;

            if (e.Button.HasFlag(MouseButtons.Left))
                newval = newval + trackBarWidth.LargeChange * e.Clicks;

            if (e.Button.HasFlag(MouseButtons.Right))                               
                newval = newval - trackBarWidth.LargeChange * e.Clicks;

            if (newval < trackBarWidth.Minimum)
                newval = trackBarWidth.Minimum;

            if (newval > trackBarWidth.Maximum)
                newval = trackBarWidth.Maximum;

            trackBarWidth.Value = newval;
        }

        /// <summary>
        /// Scrolls a quarter page per wheel notch: Delta 120, LargeChange 540 gives 540*1/4 = 135
        /// px right, and -120 gives 135 px left. Multiplying before dividing keeps single notches
        /// from truncating to 0.
        /// </summary>
        private void PanelBars_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!hScrollBar1.Visible)
                return;

            //MouseWheelScrollDelta is usually 120 depending on the mouse/driver it can be different
            //in the cae of IntelliMouses 1 notch on mousewheel are 120
            //1 notch down = -120
            //1 notch up = +120
            int clicks = e.Delta / SystemInformation.MouseWheelScrollDelta;

            //lowering the scroll speed
            const int devider = 4;

            //the actual shift
            int newValue = hScrollBar1.Value + (hScrollBar1.LargeChange * clicks/devider);

            // The clamp goes up to Maximum, and CreateBars later pulls Value back to Maximum -
            // LargeChange + 1 on the next Draw.
            if (newValue > hScrollBar1.Maximum)
                newValue = hScrollBar1.Maximum;

            if (newValue < hScrollBar1.Minimum)
                newValue = hScrollBar1.Minimum;

            hScrollBar1.Value = newValue;
        }

        #endregion VisualStudio Generated
    }
}
