// Stand-in for the TeeChart.WPF charting engine (commercial, not served by any registry): series (line, points, area,
// pie), their points and value lists, and the series collections of a chart. Points come from the Add calls or, when a
// data source and the X/Y data members are set, are read from the source's items by those property names. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Steema.TeeChart.WPF.Drawing;

namespace Steema.TeeChart.WPF.Styles
{
    /// <summary>
    /// Keeps the settings and points of chart series. A series' X and Y value lists hold no values
    /// of their own: their count, indexer and IndexOf all go through the series' Data, which
    /// follows a series set as data source, reads a bound collection's items by the two data
    /// members, or else gives the points added. Adding a series to a group's collection also adds
    /// it to the chart's collection the group was made from, so the chart's axes see it.
    /// </summary>
    public enum PointerStyles { Rectangle, Circle, Triangle, Sphere }

    public enum VerticalAxis { Left, Right, Both }

    public enum TreatNullsStyle { Skip, DoNotPaint }

    public enum MarksStyles { Value, Percent }

    public class SeriesXYPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
        internal Color Color { get; set; }
        internal bool IsNull { get; set; }
    }

    public class BeforeDrawPointEventArgs : EventArgs
    {
        public int ValueIndex { get; set; }
    }

    public class Series
    {
        public delegate void BeforeDrawPointEventHandler(Series series, BeforeDrawPointEventArgs e);

        private readonly List<SeriesXYPoint> m_Points = new List<SeriesXYPoint>();
        private Chart m_Chart;

        public Series()
        {
            XValues = new ValueList(this, true);
            YValues = new ValueList(this, false);
            SeriesPoints = new SeriesPointCollection(m_Points);
        }

        public Series(Chart chart) : this()
        {
            Chart = chart;
        }

        public event BeforeDrawPointEventHandler BeforeDrawPoint;

        public ValueList XValues { get; private set; }
        public ValueList YValues { get; private set; }
        public SeriesPointCollection SeriesPoints { get; private set; }
        public string DateTimeFormat { get; set; }
        public Color Color { get; set; }
        public bool ColorEach { get; set; }
        public bool Visible { get; set; } = true;
        public bool ShowInLegend { get; set; } = true;
        public object Tag { get; set; }
        public object DataSource { get; set; }
        public VerticalAxis VertAxis { get; set; }
        public string Title { get; set; }
        public int ZOrder { get; set; }

        /// <summary>The chart the series belongs to; setting it adds the series to that chart.</summary>
        public Chart Chart
        {
            get { return m_Chart; }
            set
            {
                m_Chart = value;
                if (value != null)
                {
                    value.Series.Add(this);
                }
            }
        }

        public void Add(double x, double y)
        {
            Add(x, y, Color);
        }

        public void Add(double x, double y, Color color)
        {
            m_Points.Add(new SeriesXYPoint { X = x, Y = y, Color = color });
        }

        public void Add(DateTime x, double? y, Color color)
        {
            m_Points.Add(new SeriesXYPoint { X = x.ToOADate(), Y = y ?? 0, Color = color, IsNull = !y.HasValue });
        }

        public double XScreenToValue(double position)
        {
            return m_Chart == null ? 0 : m_Chart.Axes.Bottom.CalcPosPoint(position);
        }

        internal void Attach(Chart chart)
        {
            m_Chart = chart;
        }

        /// <summary>The points of the series: read from the data source when one is bound, else those added.</summary>
        internal IList<SeriesXYPoint> Data
        {
            get
            {
                var other = DataSource as Series;
                if (other != null && other != this)
                {
                    return other.Data;
                }

                var source = DataSource as IEnumerable;
                if (source == null || string.IsNullOrEmpty(XValues.DataMember) || string.IsNullOrEmpty(YValues.DataMember))
                {
                    return m_Points;
                }

                var points = new List<SeriesXYPoint>();
                foreach (object item in source)
                {
                    object y = Read(item, YValues.DataMember);
                    points.Add(new SeriesXYPoint { X = ToDouble(Read(item, XValues.DataMember)), Y = ToDouble(y), Color = Color, IsNull = y == null });
                }

                return points;
            }
        }

        private static object Read(object item, string member)
        {
            var property = item == null ? null : item.GetType().GetProperty(member);
            return property == null ? null : property.GetValue(item, null);
        }

        private static double ToDouble(object value)
        {
            if (value == null)
            {
                return 0;
            }

            return value is DateTime ? ((DateTime)value).ToOADate() : Convert.ToDouble(value);
        }
    }

    /// <summary>The X or the Y values of a series.</summary>
    public class ValueList
    {
        private readonly Series m_Series;
        private readonly bool m_IsX;

        internal ValueList(Series series, bool isX)
        {
            m_Series = series;
            m_IsX = isX;
        }

        public bool DateTime { get; set; }
        public string DataMember { get; set; }

        public int Count
        {
            // Each access rebuilds a bound collection's points by reflection, so a change to the
            // source's items shows at once. TeeChart instead copies the values into its value
            // lists when the data source is loaded.
            get { return m_Series.Data.Count; }
        }

        public double this[int index]
        {
            get
            {
                var point = m_Series.Data[index];
                return m_IsX ? point.X : point.Y;
            }
        }

        public int IndexOf(double value)
        {
            var points = m_Series.Data;
            for (int i = 0; i < points.Count; i++)
            {
                if ((m_IsX ? points[i].X : points[i].Y) == value)
                {
                    return i;
                }
            }

            return -1;
        }
    }

    public class SeriesPointCollection : IEnumerable<SeriesXYPoint>
    {
        private readonly List<SeriesXYPoint> m_Points;

        internal SeriesPointCollection(List<SeriesXYPoint> points)
        {
            m_Points = points;
        }

        public void Add(SeriesXYPoint point)
        {
            m_Points.Add(point);
        }

        public IEnumerator<SeriesXYPoint> GetEnumerator()
        {
            return m_Points.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The series of a chart, or of a group in it (a group's series are the chart's too).</summary>
    public class SeriesCollection : IEnumerable<Series>
    {
        private readonly List<Series> m_Series = new List<Series>();
        private readonly Chart m_Chart;
        private readonly SeriesCollection m_Owner;

        internal SeriesCollection(Chart chart, SeriesCollection owner = null)
        {
            m_Chart = chart;
            m_Owner = owner;
        }

        public int Count
        {
            get { return m_Series.Count; }
        }

        public Series this[int index]
        {
            get { return m_Series[index]; }
        }

        public Series Add(Series series)
        {
            if (!m_Series.Contains(series))
            {
                m_Series.Add(series);
            }

            series.Attach(m_Chart);
            if (m_Owner != null)
            {
                m_Owner.Add(series);
            }

            return series;
        }

        public void Clear()
        {
            m_Series.Clear();
        }

        public void RemoveAllSeries()
        {
            m_Series.Clear();
        }

        public SeriesGroup AddGroup(string name)
        {
            return new SeriesGroup(name, m_Chart, this);
        }

        public IEnumerator<Series> GetEnumerator()
        {
            return m_Series.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class SeriesGroup
    {
        internal SeriesGroup(string name, Chart chart, SeriesCollection chartSeries)
        {
            Name = name;
            Chart = chart;
            Series = new SeriesCollection(chart, chartSeries);
        }

        internal string Name { get; private set; }
        public Chart Chart { get; private set; }
        public SeriesCollection Series { get; private set; }
    }

    public class Line : Series
    {
        public Line()
        {
        }

        public Line(Chart chart) : base(chart)
        {
        }

        public ChartPen LinePen { get; } = new ChartPen();
        public ChartPen OutLine { get; } = new ChartPen();
        public bool ColorEachLine { get; set; }
        public bool ClickableLine { get; set; }
        public TreatNullsStyle TreatNulls { get; set; }
    }

    public class Points : Series
    {
        public SeriesPointer Pointer { get; } = new SeriesPointer();
    }

    public class SeriesPointer
    {
        public PointerStyles Style { get; set; }
    }

    public class Area : Series
    {
        public Area()
        {
        }

        public Area(Chart chart) : base(chart)
        {
        }

        public ChartPen AreaLines { get; } = new ChartPen();
        public double Origin { get; set; }
        public bool UseOrigin { get; set; }
    }

    public class Pie : Series
    {
        public SeriesMarks Marks { get; set; } = new SeriesMarks();
        public List<Color> Colors { get; } = new List<Color>();
        public bool UsePatterns { get; set; }
        public bool AutoCircleResize { get; set; }

        public void Add(int[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                Add(i, values[i]);
            }
        }
    }

    public class SeriesMarks
    {
        public MarksStyles Style { get; set; }
        public bool FontSeriesColor { get; set; }
        public ChartFont Font { get; } = new ChartFont();
    }
}
