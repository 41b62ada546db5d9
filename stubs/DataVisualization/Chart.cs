// Stand-in for System.Windows.Forms.DataVisualization.Charting: Mono ships that assembly with its
// Chart unimplemented (BeginInit, ChartAreas and Series throw), so no form that holds a chart
// opens. These are the members the project calls; the Chart draws each series of its first chart
// area as a filled line from the axis minimum to the maximum (auto-scaled when unset).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
    public enum DateTimeIntervalType { Auto, Number, Years, Months, Weeks, Days, Hours, Minutes, Seconds, Milliseconds, NotSet }
    public enum IntervalAutoMode { FixedCount, VariableCount }
    public enum SeriesChartType { Point, FastPoint, Bubble, Line, Spline, StepLine, FastLine, Bar, StackedBar, StackedBar100, Column, StackedColumn, StackedColumn100, Area, SplineArea, StackedArea, StackedArea100 }

    public class LabelStyle
    {
        public bool Enabled { get; set; } = true;
        public Color ForeColor { get; set; } = Color.Black;
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public Color LineColor { get; set; } = Color.Black;
    }

    public class TickMark : Grid { }

    public class Axis
    {
        public LabelStyle LabelStyle { get; set; } = new LabelStyle();
        public Color LineColor { get; set; } = Color.Black;
        public ChartDashStyle LineDashStyle { get; set; }
        public Grid MajorGrid { get; set; } = new Grid();
        public Grid MinorGrid { get; set; } = new Grid { Enabled = false };
        public TickMark MajorTickMark { get; set; } = new TickMark();
        public TickMark MinorTickMark { get; set; } = new TickMark();
        public IntervalAutoMode IntervalAutoMode { get; set; }
        public bool IsLabelAutoFit { get; set; } = true;
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public string Title { get; set; } = string.Empty;
        public Color TitleForeColor { get; set; } = Color.Black;
    }

    public class ChartArea
    {
        public string Name { get; set; } = "ChartArea1";
        public Color BackColor { get; set; } = Color.Empty;
        public Axis AxisX { get; set; } = new Axis();
        public Axis AxisY { get; set; } = new Axis();
        public Axis[] Axes => new[] { AxisX, AxisY };
    }

    public class DataPoint
    {
        public double[] YValues { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        public DataPoint AddY(double y)
        {
            var p = new DataPoint { YValues = new[] { y } };
            Add(p);
            return p;
        }

        public DataPoint FindMinByValue(string valueName) => this.OrderBy(p => p.YValues[0]).FirstOrDefault();
        public DataPoint FindMaxByValue(string valueName) => this.OrderByDescending(p => p.YValues[0]).FirstOrDefault();
    }

    public class Series
    {
        public string Name { get; set; }
        public string ChartArea { get; set; }
        public SeriesChartType ChartType { get; set; }
        public Color Color { get; set; } = Color.SteelBlue;
        public Color BorderColor { get; set; } = Color.Empty;
        public Color BackSecondaryColor { get; set; }
        public Color BackImageTransparentColor { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class SeriesCollection : Collection<Series>
    {
        public Series this[string name] => this.First(s => s.Name == name);
    }

    public class Chart : Control, ISupportInitialize
    {
        public Collection<ChartArea> ChartAreas { get; } = new Collection<ChartArea>();
        public SeriesCollection Series { get; } = new SeriesCollection();

        public Chart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ChartAreas.Count == 0 || Width < 2 || Height < 2) return;
            Axis y = ChartAreas[0].AxisY;
            var values = Series.SelectMany(s => s.Points).Select(p => p.YValues[0]).ToList();
            double min = double.IsNaN(y.Minimum) ? (values.Count > 0 ? values.Min() : 0) : y.Minimum;
            double max = double.IsNaN(y.Maximum) ? (values.Count > 0 ? values.Max() : 1) : y.Maximum;
            if (max <= min) max = min + 1;
            foreach (Series s in Series)
            {
                if (s.Points.Count < 2) continue;
                var pts = new List<PointF> { new PointF(0, Height) };
                for (int i = 0; i < s.Points.Count; i++)
                {
                    double v = Math.Max(min, Math.Min(max, s.Points[i].YValues[0]));
                    pts.Add(new PointF((float)i * (Width - 1) / (s.Points.Count - 1), (float)((max - v) / (max - min) * (Height - 1))));
                }
                pts.Add(new PointF(Width - 1, Height));
                using (var b = new SolidBrush(s.Color)) e.Graphics.FillPolygon(b, pts.ToArray());
            }
        }
    }
}
