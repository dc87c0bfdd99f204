/*
 * Adds a filled area series to a chart group, built from a list of blood-pressure points and
 * shaded against a threshold. Callers set Handler before Draw so the series can adjust points as
 * they are drawn.
 */
using System.Collections.Generic;
using Steema.TeeChart.WPF.Drawing;
using Steema.TeeChart.WPF.Styles;
using ElsaFen.LANDENEX.DataComponents;
using SeriesType = ElsaFen.LANDENEX.Helper.SeriesType;

namespace ElsaFen.LANDENEX.ABPMStudy.View.Chart
{
    internal class AreaComponent : IChartComponent
    {
        private readonly List<BPDataPoint> _pointlist;
        private readonly int _threshold;
        public Series.BeforeDrawPointEventHandler Handler;

        public AreaComponent(List<BPDataPoint> pointlist, int thresholdValue)
        {
            _pointlist = pointlist;
            _threshold = thresholdValue;
        }

        public void Draw(SeriesGroup group)
        {
            // The fill runs from the threshold value instead of the axis floor. ZOrder -1 keeps it
            // behind the other series, and X and Y are read from each point's properties.
            var area = new Area
            {
                AreaLines = {Visible = false},
                Origin = _threshold,
                UseOrigin = true,
                ZOrder = -1,
                DataSource = _pointlist,
                XValues = {DataMember = "X"},
                YValues = {DataMember = "Y"},
                Tag = SeriesType.Area.ToString()
            };
            // Handler is read at this moment, so assigning it after Draw has no effect on this
            // series.
            area.BeforeDrawPoint += Handler;
            group.Series.Add(area);
        }
    }
}
