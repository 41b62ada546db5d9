// Stand-in for System.Windows.Forms.DataVisualization.Charting (the framework's chart control):
// Mono ships that assembly with its members unimplemented (Chart.BeginInit throws), so the thread
// info form could not be built. Only the members the callers use: a chart that draws each series'
// points as an area over its chart area, with the axis minimum/maximum (automatic when unset)
// and the grid, title and back colours.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartDashStyle { NotSet }
    public enum DateTimeIntervalType { Auto }
    public enum IntervalAutoMode { VariableCount }
    public enum SeriesChartType { Area, SplineArea }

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
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Color LineColor { get; set; } = Color.Black;
        public ChartDashStyle LineDashStyle { get; set; }
        public Grid MajorGrid { get; } = new Grid();
        public Grid MinorGrid { get; } = new Grid { Enabled = false };
        public TickMark MajorTickMark { get; } = new TickMark();
        public TickMark MinorTickMark { get; } = new TickMark();
        public IntervalAutoMode IntervalAutoMode { get; set; }
        public bool IsLabelAutoFit { get; set; } = true;
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public string Title { get; set; } = "";
        public Color TitleForeColor { get; set; } = Color.Black;
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Axis[] Axes => new[] { AxisX, AxisY };
        public Color BackColor { get; set; } = Color.Empty;
    }

    public class DataPoint
    {
        public double[] YValues { get; set; }
    }

    public class DataPointCollection : List<DataPoint>
    {
        public void AddY(double yValue) => Add(new DataPoint { YValues = new[] { yValue } });

        /// <summary>The point with the smallest / largest first Y value ("Y1").</summary>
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
        public Color BackImageTransparentColor { get; set; }
        public Color BackSecondaryColor { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class SeriesCollection : List<Series>
    {
        public Series this[string name] => this.First(s => s.Name == name);
    }

    public class Chart : Control, ISupportInitialize
    {
        public Chart() { DoubleBuffered = true; }

        public List<ChartArea> ChartAreas { get; } = new List<ChartArea>();
        public SeriesCollection Series { get; } = new SeriesCollection();

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ChartAreas.Count == 0)
                return;
            Axis y = ChartAreas[0].AxisY;
            Rectangle r = ClientRectangle;
            r.Inflate(-4, -4);
            if (r.Width <= 0 || r.Height <= 0)
                return;
            var values = Series.SelectMany(s => s.Points).Select(p => p.YValues[0]).ToList();
            double min = !double.IsNaN(y.Minimum) ? y.Minimum : (values.Count > 0 ? values.Min() : 0);
            double max = !double.IsNaN(y.Maximum) ? y.Maximum : (values.Count > 0 ? values.Max() : 1);
            if (max <= min)
                max = min + 1;
            if (!ChartAreas[0].BackColor.IsEmpty)
                using (var back = new SolidBrush(ChartAreas[0].BackColor))
                    e.Graphics.FillRectangle(back, r);
            using (var title = new SolidBrush(y.TitleForeColor))
                e.Graphics.DrawString(y.Title, Font, title, r.Left, r.Top);
            using (var grid = new Pen(y.MajorGrid.LineColor))
                for (int i = 0; i <= 4; i++)
                    e.Graphics.DrawLine(grid, r.Left, r.Top + r.Height * i / 4, r.Right, r.Top + r.Height * i / 4);
            foreach (Series s in Series)
            {
                int n = s.Points.Count;
                if (n < 2)
                    continue;
                var pts = new List<PointF> { new PointF(r.Left, r.Bottom) };
                for (int i = 0; i < n; i++)
                {
                    double v = Math.Max(min, Math.Min(max, s.Points[i].YValues[0]));
                    pts.Add(new PointF(r.Left + r.Width * i / (float)(n - 1), (float)(r.Bottom - (v - min) / (max - min) * r.Height)));
                }
                pts.Add(new PointF(r.Right, r.Bottom));
                using (var fill = new SolidBrush(s.Color))
                    e.Graphics.FillPolygon(fill, pts.ToArray());
                if (!s.BorderColor.IsEmpty)
                    using (var border = new Pen(s.BorderColor))
                        e.Graphics.DrawLines(border, pts.ToArray());
            }
        }
    }
}
