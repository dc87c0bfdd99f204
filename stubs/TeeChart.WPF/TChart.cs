// Stand-in for the TeeChart.WPF charting engine (commercial, not served by any registry): the chart control, its chart,
// axes, header, panel, legend and the other parts the project's code sets. It keeps the values set on it and draws
// nothing; the axes answer data ranges and screen-to-value positions from the series they hold and the control's size.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Steema.TeeChart.WPF.Drawing;
using Steema.TeeChart.WPF.Styles;
using Steema.TeeChart.WPF.Tools;

namespace Steema.TeeChart.WPF
{
    /// <summary>
    /// A TChart makes one Chart, which owns the series list, the tool list and the axes; the
    /// control's Axes, Series, Tools and Panel are that chart's. While an axis is automatic, its
    /// minimum and maximum are worked out from the series data on each read, and they stay fixed
    /// once SetMinMax is called. Zoomed, UndoneZoom and GetAxisLabel are declared but never raised
    /// here, unlike TeeChart, which raises them when the chart is zoomed or labels are drawn.
    /// </summary>
    public enum ScrollModes { None, Both }

    public enum LegendAlignments { Right, Top }

    public enum DateTimeSteps { OneHour }

    public delegate void GetAxisLabelEventHandler(object sender, GetAxisLabelEventArgs e);

    public class GetAxisLabelEventArgs : EventArgs
    {
        public string LabelText { get; set; }
    }

    public static class Utils
    {
        public static double GetDateTimeStep(DateTimeSteps step)
        {
            return 1.0 / 24;
        }
    }

    /// <summary>The chart control placed in XAML or made in code.</summary>
    public class TChart : Control
    {
        public TChart()
        {
            Chart = new Chart(this);
        }

        public Chart Chart { get; private set; }
        public Axes Axes { get { return Chart.Axes; } }
        public SeriesCollection Series { get { return Chart.Series; } }
        public ToolsCollection Tools { get { return Chart.Tools; } }
        public TeePanel Panel { get { return Chart.Panel; } }
        public Title Header { get; } = new Title();
        public Legend Legend { get; } = new Legend();
        public Aspect Aspect { get; } = new Aspect();
        public Zoom Zoom { get; } = new Zoom();
        public Scroll Panning { get; } = new Scroll();
        public Walls Walls { get; } = new Walls();
        public Export.Exports Export { get; } = new Export.Exports();

        public bool AutoRepaint
        {
            get { return Chart.AutoRepaint; }
            set { Chart.AutoRepaint = value; }
        }

        public Series this[int index]
        {
            get { return Series[index]; }
        }

        public event EventHandler Zoomed;
        public event EventHandler UndoneZoom;
        public event GetAxisLabelEventHandler GetAxisLabel;
    }

    /// <summary>The chart behind a TChart: series, tools, axes and panel.</summary>
    public class Chart
    {
        internal Chart(TChart parent)
        {
            Parent = parent;
            Series = new SeriesCollection(this);
            Tools = new ToolsCollection(this);
            Axes = new Axes(this);
        }

        internal TChart Parent { get; private set; }
        public SeriesCollection Series { get; private set; }
        public ToolsCollection Tools { get; private set; }
        public Axes Axes { get; private set; }
        public TeePanel Panel { get; } = new TeePanel();
        public bool AutoRepaint { get; set; } = true;

        public double Width
        {
            get { return Parent.ActualWidth; }
        }

        internal double Height
        {
            get { return Parent.ActualHeight; }
        }
    }

    public class Axes
    {
        internal Axes(Chart chart)
        {
            Left = new Axis(chart, "Left", false);
            Right = new Axis(chart, "Right", false);
            Bottom = new Axis(chart, "Bottom", true);
        }

        public Axis Left { get; private set; }
        public Axis Right { get; private set; }
        public Axis Bottom { get; private set; }
    }

    public class Axis
    {
        private readonly Chart m_Chart;
        private readonly string m_Name;
        private readonly bool m_Horizontal;
        private double m_Minimum;
        private double m_Maximum;

        internal Axis(Chart chart, string name, bool horizontal)
        {
            m_Chart = chart;
            m_Name = name;
            m_Horizontal = horizontal;
        }

        public AxisTitle Title { get; } = new AxisTitle();
        public AxisLabels Labels { get; } = new AxisLabels();
        public ChartPen Ticks { get; } = new ChartPen();
        public ChartPen MinorTicks { get; } = new ChartPen();
        public ChartPen TicksInner { get; } = new ChartPen();
        public ChartPen Grid { get; } = new ChartPen();
        public bool Visible { get; set; } = true;
        public bool TickOnLabelsOnly { get; set; }
        public double Increment { get; set; }
        public bool Automatic { get; set; } = true;
        public bool AutomaticMinimum { get; set; } = true;
        public bool AutomaticMaximum { get; set; } = true;

        /// <summary>The set minimum, or the lowest value of the axis' series while it is automatic.</summary>
        public double Minimum
        {
            get { return Automatic || AutomaticMinimum ? (m_Horizontal ? MinXValue : MinYValue) : m_Minimum; }
            set { m_Minimum = value; }
        }

        public double Maximum
        {
            get { return Automatic || AutomaticMaximum ? (m_Horizontal ? MaxXValue : MaxYValue) : m_Maximum; }
            set { m_Maximum = value; }
        }

        public double MinXValue { get { return Extreme(true, true); } }
        public double MaxXValue { get { return Extreme(true, false); } }
        public double MinYValue { get { return Extreme(false, true); } }
        public double MaxYValue { get { return Extreme(false, false); } }

        public void SetMinMax(double min, double max)
        {
            m_Minimum = min;
            m_Maximum = max;
            Automatic = false;
            AutomaticMinimum = false;
            AutomaticMaximum = false;
        }

        /// <summary>Turns a screen position on the control into an axis value, spreading the range over its size.</summary>
        public double CalcPosPoint(double position)
        {
            // The range is spread over the control's whole ActualWidth or ActualHeight, leaving no
            // room for labels, titles or legend, whereas TeeChart maps over the axis' own length
            // inside the chart's margins. For example, with a width of 400 and a range of 0 to 10,
            // position 100 gives 2.5. Vertical positions count down from the top, so 0 gives
            // Maximum. Before layout the size is 0 and the minimum is returned.
            double size = m_Horizontal ? m_Chart.Width : m_Chart.Height;
            if (size <= 0)
            {
                return Minimum;
            }

            double fraction = position / size;
            return m_Horizontal ? Minimum + fraction * (Maximum - Minimum) : Maximum - fraction * (Maximum - Minimum);
        }

        public string TitleOrName()
        {
            return string.IsNullOrEmpty(Title.Caption) ? m_Name : Title.Caption;
        }

        private double Extreme(bool x, bool min)
        {
            var values = m_Chart.Series
                .Where(s => m_Horizontal || s.VertAxis == VerticalAxis.Both || (s.VertAxis == VerticalAxis.Right) == (m_Name == "Right"))
                .SelectMany(s => s.Data.Where(p => !p.IsNull).Select(p => x ? p.X : p.Y))
                .ToList();
            if (values.Count == 0)
            {
                return 0;
            }

            return min ? values.Min() : values.Max();
        }
    }

    public class AxisTitle
    {
        public string Caption { get; set; }

        public string Text
        {
            get { return Caption; }
            set { Caption = value; }
        }

        public ChartFont Font { get; set; } = new ChartFont();
        public TextAlignment Alignment { get; set; }
        public TextAlignment TextAlign { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
    }

    public class AxisLabels
    {
        public ChartFont Font { get; set; } = new ChartFont();
        public string DateTimeFormat { get; set; }
        public bool Visible { get; set; } = true;
        public AxisLabelsItems Items { get; } = new AxisLabelsItems();
    }

    /// <summary>Custom axis labels: value and text.</summary>
    public class AxisLabelsItems : List<KeyValuePair<double, string>>
    {
        public void Add(double value, string text)
        {
            Add(new KeyValuePair<double, string>(value, text));
        }
    }

    public class Title
    {
        public string Text { get; set; }
        public TextAlignment TextAlign { get; set; }
        public Color Color { get; set; }
        public ChartFont Font { get; set; } = new ChartFont();
        public bool Visible { get; set; } = true;
    }

    public class TeePanel
    {
        public Color Color { get; set; }
        public Gradient Gradient { get; } = new Gradient();
        public Bevel Bevel { get; } = new Bevel();
    }

    public class Legend
    {
        public bool Visible { get; set; } = true;
        public bool AutoSize { get; set; }
        public Color Color { get; set; }
        public LegendAlignments Alignment { get; set; }
    }

    public class Aspect
    {
        public bool View3D { get; set; } = true;
    }

    public class Zoom
    {
        public bool Allow { get; set; } = true;
        public ChartBrush Brush { get; } = new ChartBrush();
    }

    public class Scroll
    {
        public ScrollModes Allow { get; set; }
    }

    public class Walls
    {
        public Wall Back { get; } = new Wall();
    }

    public class Wall
    {
        public bool Visible { get; set; } = true;
    }
}
