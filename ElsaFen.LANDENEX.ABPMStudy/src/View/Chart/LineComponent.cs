/*
 * Adds a single-colour line series to a chart group. The series is bound to any data source whose
 * items expose X and Y members. It is tagged when a tag is given, and otherwise left untagged.
 */
using System.Windows.Media;
using Steema.TeeChart.WPF.Drawing;
using Steema.TeeChart.WPF.Styles;

namespace ElsaFen.LANDENEX.ABPMStudy.View.Chart
{
    internal class LineComponent : IChartComponent
    {
        private readonly object _datasource;
        private readonly Color _color;
        private readonly string _tag;

        public LineComponent(object datasource, Color color, string tag=null)
        {
            _datasource = datasource;
            _color = color;
            _tag = tag;
        }

        public void Draw(SeriesGroup group)
        {
            var lineSeries = new Line { Tag = _tag, DataSource = _datasource, XValues = { DataMember = "X" }, YValues = { DataMember = "Y" } };
            // With ColorEach off, every segment uses the one colour set here.
            lineSeries.ColorEach = false;
            lineSeries.Color = _color;
            group.Series.Add(lineSeries);
        }
    }
}
