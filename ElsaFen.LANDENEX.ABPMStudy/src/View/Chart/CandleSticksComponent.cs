/*
 * Draws one bar per blood-pressure reading, spanning that reading's systolic and diastolic values.
 * The bars use brachial or central values depending on a constructor flag. Each reading gets its
 * own line series, so separate readings are never joined. Every series traces a capped vertical
 * bar in six points: a short horizontal tick at systolic, a vertical stroke at the reading time,
 * and a matching tick at diastolic.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Steema.TeeChart.WPF.Drawing;
using Steema.TeeChart.WPF.Styles;
using ElsaFen.LANDENEX.DataComponents;
using SeriesType = ElsaFen.LANDENEX.Helper.SeriesType;

namespace ElsaFen.LANDENEX.ABPMStudy.View.Chart
{
    internal class CandleSticksComponent : IChartComponent
    {
        private readonly IEnumerable<BPDataReading> _bpDataReadings;
        private readonly bool _isDisplayBrachialChart;
        private readonly Color _bPBar;

        public CandleSticksComponent(IEnumerable<BPDataReading> bpDataReadings, bool isDisplayBrachialChart, Color bPBar)
        {
            _bpDataReadings = bpDataReadings;
            _isDisplayBrachialChart = isDisplayBrachialChart;
            _bPBar = bPBar;
        }

        public void Draw(SeriesGroup group)
        {
            // An empty sequence adds no series to the group.
            foreach(var bpDataReading in _bpDataReadings)
            {
                // The brachial flag switches both the systolic and diastolic values together, so
                // one bar never mixes the two sources.
                var sysValue = _isDisplayBrachialChart ? bpDataReading.BrachialSysValue : bpDataReading.CentralSysValue;
                var diaValue = _isDisplayBrachialChart ? bpDataReading.BrachialDiaValue : bpDataReading.CentralDiaValue;

                var candleSticksSeries = new Line(group.Chart)
                {
                    ZOrder = 1, Color = _bPBar, ColorEach = false,
                    Tag = SeriesType.Candlesticks.ToString(),
                    ClickableLine = true
                };
                // X values are OLE Automation dates, measured in days, so that they match the
                // chart's date axis.
                var dblADate = bpDataReading.ReadingDateTime.ToOADate();

                // Since a day is 1.0, 0.005 is 7.2 minutes. A reading at 45000.5 gets ticks from
                // 45000.495 to 45000.505.
                var dbDelta = 0.005; //Specify the width of the candlestick ticks

                // These first two points draw the systolic tick from right to left.
                var mypoint = new SeriesXYPoint
                {
                    X = dblADate + dbDelta,
                    Y = sysValue
                };
                candleSticksSeries.SeriesPoints.Add(mypoint);
                mypoint = new SeriesXYPoint
                {
                    X = dblADate - dbDelta,
                    Y = sysValue
                };
                candleSticksSeries.SeriesPoints.Add(mypoint);
                // Returning to the centre at the systolic level lets the next point drop straight
                // down to diastolic.
                mypoint = new SeriesXYPoint
                {
                    X = bpDataReading.ReadingDateTime.ToOADate(),
                    Y = sysValue
                };
                candleSticksSeries.SeriesPoints.Add(mypoint);
                mypoint = new SeriesXYPoint
                {
                    X = bpDataReading.ReadingDateTime.ToOADate(),
                    Y = diaValue
                };
                candleSticksSeries.SeriesPoints.Add(mypoint);
                // The last two points draw the diastolic tick, again from right to left.
                mypoint = new SeriesXYPoint
                {
                    X = dblADate + dbDelta,
                    Y = diaValue
                };
                candleSticksSeries.SeriesPoints.Add(mypoint);
                mypoint = new SeriesXYPoint
                {
                    X = dblADate - dbDelta,
                    Y = diaValue
                };

                candleSticksSeries.SeriesPoints.Add(mypoint);
                group.Series.Add(candleSticksSeries);

            }
        }
    }
}
