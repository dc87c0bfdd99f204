using Steema.TeeChart.WPF.Styles;

namespace ElsaFen.LANDENEX.ABPMStudy.View.Chart
{
    /// <summary>
    /// A part of a chart (line, area, candle sticks, or a composite of them) that draws itself into a series group.
    /// </summary>
    internal interface IChartComponent
    {
        void Draw(SeriesGroup group);
    }
}
