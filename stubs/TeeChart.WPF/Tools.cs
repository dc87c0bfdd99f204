// Stand-in for the TeeChart.WPF charting engine (commercial, not served by any registry): chart tools (colour band,
// nearest point, cursor, annotation) and the tool list of a chart. A tool made for a chart joins its tool list. They keep
// the values set on them; nothing is drawn and no mouse interaction happens, so the cursor's SnapChange is never raised.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Steema.TeeChart.WPF.Drawing;
using Steema.TeeChart.WPF.Styles;

namespace Steema.TeeChart.WPF.Tools
{
    /// <summary>
    /// A tool made for a chart, or given one, joins that chart's tool list once, and adding it to a
    /// list points it back at that chart. Removing it or clearing the list leaves its Chart set.
    /// Only the cursor does any work: SnapToPoint moves its XValue to the nearest X value of its
    /// series, whereas TeeChart's tools also paint on the chart.
    /// </summary>
    public enum NearestPointDirection { Horizontal, Both }

    public enum NearestPointStyles { None, Circle }

    public enum CursorToolStyles { Both, Vertical }

    public enum PositionUnits { Percent, Pixels }

    public delegate void CursorChangeEventHandler(object sender, CursorChangeEventArgs e);

    public class CursorChangeEventArgs : EventArgs
    {
        public double XValue { get; set; }
    }

    public class ToolsCollection : IEnumerable<Tool>
    {
        private readonly List<Tool> m_Tools = new List<Tool>();
        private readonly Chart m_Chart;

        internal ToolsCollection(Chart chart)
        {
            m_Chart = chart;
        }

        public Tool Add(Tool tool)
        {
            if (!m_Tools.Contains(tool))
            {
                m_Tools.Add(tool);
            }

            tool.Attach(m_Chart);
            return tool;
        }

        public void Remove(Tool tool)
        {
            m_Tools.Remove(tool);
        }

        public void Clear()
        {
            m_Tools.Clear();
        }

        public IEnumerator<Tool> GetEnumerator()
        {
            return m_Tools.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Tool
    {
        private Chart m_Chart;

        public Tool()
        {
        }

        public Tool(Chart chart)
        {
            Chart = chart;
        }

        public bool Active { get; set; } = true;
        public object Tag { get; set; }

        /// <summary>The chart the tool belongs to; setting it adds the tool to that chart.</summary>
        public Chart Chart
        {
            get { return m_Chart; }
            set
            {
                m_Chart = value;
                if (value != null)
                {
                    value.Tools.Add(this);
                }
            }
        }

        internal void Attach(Chart chart)
        {
            m_Chart = chart;
        }
    }

    public class ColorBand : Tool
    {
        public ColorBand()
        {
        }

        public ColorBand(Chart chart) : base(chart)
        {
        }

        public Axis Axis { get; set; }
        public double Start { get; set; }
        public double End { get; set; }
        public Color Color { get; set; }
        public int Transparency { get; set; }
        public bool DrawBehind { get; set; } = true;
        public bool ResizeStart { get; set; }
        public bool ResizeEnd { get; set; }
        public ChartPen Pen { get; } = new ChartPen();
        public ColorLine EndLine { get; } = new ColorLine();
    }

    public class ColorLine
    {
        public bool AllowDrag { get; set; }
    }

    public class NearestPoint : Tool
    {
        public NearestPoint(Chart chart) : base(chart)
        {
        }

        public NearestPointDirection Direction { get; set; }
        public Series Series { get; set; }
        public bool DrawLine { get; set; } = true;
        public int Size { get; set; }
        public NearestPointStyles Style { get; set; }

        /// <summary>Index of the point of Series that is marked.</summary>
        public int Point { get; set; } = -1;
    }

    public class CursorTool : Tool
    {
        public CursorTool(Chart chart) : base(chart)
        {
        }

        public event CursorChangeEventHandler SnapChange;

        public Series Series { get; set; }
        public ChartPen Pen { get; } = new ChartPen();
        public CursorToolStyles Style { get; set; }
        public bool FollowMouse { get; set; }
        public bool Snap { get; set; }
        public double XValue { get; set; }

        /// <summary>Moves the cursor to the X value of Series nearest to it.</summary>
        public void SnapToPoint()
        {
            if (Series == null || Series.XValues.Count == 0)
            {
                return;
            }

            XValue = Enumerable.Range(0, Series.XValues.Count).Select(i => Series.XValues[i])
                .OrderBy(x => Math.Abs(x - XValue)).First();
        }
    }

    public class Annotation : Tool
    {
        public Annotation(Chart chart) : base(chart)
        {
        }

        public PositionUnits PositionUnits { get; set; }
        public TextShape Shape { get; } = new TextShape();
        public double Top { get; set; }
        public double Left { get; set; }
        public string Text { get; set; }
        public TextAlignment TextAlign { get; set; }
        public bool ClipText { get; set; }
    }

    public class TextShape
    {
        public ChartFont Font { get; } = new ChartFont();
    }
}
