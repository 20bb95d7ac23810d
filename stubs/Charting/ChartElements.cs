// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono's assembly is a non-working
// stub): the chart elements the project sets — areas, axes, series, points, legends and titles.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType
    {
        Point,
        FastPoint,
        Line,
        FastLine,
        Column,
        Pie,
    }

    public enum Docking
    {
        Top,
        Right,
    }

    public enum LegendSeparatorStyle
    {
        None,
        ThickLine,
    }

    /// <summary>A collection that tells its chart to repaint when it changes.</summary>
    public class ChartElementCollection<T> : Collection<T>
    {
        internal Action Changed;

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); Changed?.Invoke(); }
    }

    public class Grid
    {
        public Color LineColor { get; set; } = Color.Black;
    }

    public class TickMark
    {
        public Color LineColor { get; set; } = Color.Black;
    }

    public class LabelStyle
    {
        /// <summary>A .NET format string, or a composite one such as "{0:0.000}".</summary>
        public string Format { get; set; } = "";
    }

    public class Axis
    {
        public Color LineColor { get; set; } = Color.Black;
        public Grid MajorGrid { get; } = new Grid();
        public Grid MinorGrid { get; } = new Grid();
        public TickMark MajorTickMark { get; } = new TickMark();
        public TickMark MinorTickMark { get; } = new TickMark();
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public string Title { get; set; } = "";
        public Color TitleForeColor { get; set; } = Color.Black;
        /// <summary>NaN lets the chart take the limit from the data.</summary>
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
    }

    public class ChartArea
    {
        internal Chart Chart;

        public ChartArea() { }
        public ChartArea(string name) { Name = name; }

        public string Name { get; set; } = "";
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Color BackColor { get; set; } = Color.White;
        public Color BorderColor { get; set; } = Color.Black;

        /// <summary>Takes the axis limits from the data and limits now and repaints.</summary>
        public void RecalculateAxesScale() => Chart?.Invalidate();
    }

    public class Legend
    {
        public string Name { get; set; } = "";
        public StringAlignment Alignment { get; set; } = StringAlignment.Near;
        public Docking Docking { get; set; } = Docking.Right;
        public string DockedToChartArea { get; set; } = "";
        public bool IsDockedInsideChartArea { get; set; } = true;
        public LegendSeparatorStyle HeaderSeparator { get; set; }
    }

    /// <summary>Drawn in the chart's ForeColor and Font.</summary>
    public class Title
    {
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
    }

    public class BorderSkin
    {
        public Color BackColor { get; set; } = Color.White;
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; } = { 0 };
        /// <summary>The category text of a point added with a non-numeric X.</summary>
        public string AxisLabel { get; set; } = "";
        public Color Color { get; set; } = Color.Empty;
    }

    public class DataPointCollection : ChartElementCollection<DataPoint>
    {
        internal bool XIsDate;

        /// <summary>
        /// A numeric X is taken as is and a DateTime as an OLE date; any other X becomes the
        /// point's label and its X is its position (1, 2, ...). A missing Y counts as 0.
        /// </summary>
        public int AddXY(object xValue, object yValue)
        {
            var p = new DataPoint { YValues = new[] { ToDouble(yValue) } };
            if (xValue is DateTime d) { p.XValue = d.ToOADate(); XIsDate = true; }
            else if (IsNumber(xValue)) p.XValue = Convert.ToDouble(xValue);
            else { p.XValue = Count + 1; p.AxisLabel = xValue?.ToString() ?? ""; }
            Add(p);
            return Count - 1;
        }

        static bool IsNumber(object v) => v is double || v is float || v is int || v is long || v is short
            || v is byte || v is decimal || v is uint || v is ulong || v is ushort || v is sbyte;

        static double ToDouble(object v) => v == null || v is DBNull ? 0 : v is DateTime d ? d.ToOADate() : Convert.ToDouble(v);
    }

    public class Series
    {
        public Series(string name) { Name = name; }

        public string Name { get; set; } = "";
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        /// <summary>Points stand at their positions 1, 2, ... rather than at their X values.</summary>
        public bool IsXValueIndexed { get; set; }
        public int BorderWidth { get; set; } = 1;
        /// <summary>Empty takes the next palette colour.</summary>
        public Color Color { get; set; } = Color.Empty;
        public DataPointCollection Points { get; } = new DataPointCollection();

        internal double X(int i) => IsXValueIndexed ? i + 1 : Points[i].XValue;
    }

    public class SeriesCollection : ChartElementCollection<Series>
    {
        /// <summary>Adds a new series by name; names must be unique.</summary>
        public Series Add(string name)
        {
            var s = new Series(name);
            Add(s);
            return s;
        }

        public Series this[string name] => this.FirstOrDefault(s => s.Name == name)
            ?? throw new ArgumentException("No series named " + name);

        protected override void InsertItem(int index, Series item)
        {
            if (this.Any(s => s.Name == item.Name)) throw new ArgumentException("A series named " + item.Name + " already exists.");
            base.InsertItem(index, item);
        }
    }

    public class ChartAreaCollection : ChartElementCollection<ChartArea>
    {
        internal Chart Chart;

        protected override void InsertItem(int index, ChartArea item)
        {
            item.Chart = Chart;
            base.InsertItem(index, item);
        }
    }
}
