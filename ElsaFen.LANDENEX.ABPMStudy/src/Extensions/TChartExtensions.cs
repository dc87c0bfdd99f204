using ElsaFen.LANDENEX.ABPMStudy.View;
using ElsaFen.LANDENEX.Helper;
using Steema.TeeChart.WPF;

namespace ElsaFen.LANDENEX.ABPMStudy.Extensions
{
    /// <summary>
    /// Shows the systolic or the diastolic readings of an overview chart, or both. The reading series are told apart by
    /// the SYS/DIA line colours of the display configuration, the colours the overview chart draws them with; other
    /// series (thresholds, areas, markers) are left as they are.
    /// </summary>
    public static class TChartExtensions
    {
        public static void ToggleDisplay(this TChart chart, OverviewGraphType graphType)
        {
            Toggle(chart, graphType != OverviewGraphType.Dbp, graphType != OverviewGraphType.Sbp);
        }

        public static void ToggleDisplay(this TChart chart, GraphType graphType)
        {
            Toggle(chart, graphType != GraphType.Dbp, graphType != GraphType.Sbp);
        }

        private static void Toggle(TChart chart, bool showSystolic, bool showDiastolic)
        {
            var sysColor = LandenexChart.GetColor(ColorLabel.sysBPLine);
            var diaColor = LandenexChart.GetColor(ColorLabel.diaBPLine);
            foreach (var series in chart.Series)
            {
                if (series.Color == sysColor)
                {
                    series.Visible = showSystolic;
                }
                else if (series.Color == diaColor)
                {
                    series.Visible = showDiastolic;
                }
            }
        }
    }
}
