/*
 * Draws a study's blood-pressure overview into a TeeChart chart and keeps a vertical cursor on the
 * selected reading. RefreshChart stores the chart in the view model, redraws it when asked, then
 * moves the cursor. Draw clears the chart and adds, in order, night bands, threshold areas and
 * lines, the readings as lines or candle sticks, event markers, and last a point series of all
 * reading times. The cursor and the graph control use that last series, so it must stay last.
 * Series colours come from GetColor, and the chart extensions compare series colours against the
 * same values to show or hide systolic and diastolic series.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.ABPMStudy.View.Chart;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Graph;
using ElsaFen.LANDENEX.Helper;
using Steema.TeeChart.WPF;
using Steema.TeeChart.WPF.Styles;
using Steema.TeeChart.WPF.Tools;
using SeriesType = ElsaFen.LANDENEX.Helper.SeriesType;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// Draws the overview graph of a study into a chart: the night bands, the areas above the thresholds, the threshold
    /// lines, the SYS/DIA readings (candle sticks in scatter mode, lines in line mode), the event markers and, last, the
    /// series of reading times the graph control picks readings from.
    /// </summary>
    public class LandenexChart
    {
        /// <summary>
        /// Marks the cursor tool this class creates, so later calls find and move it instead of
        /// adding another.
        /// </summary>
        private const string CursorTag = "TAGCURSOR";
        private readonly ABPDataTabOverviewGraphViewModel m_ViewModel;

        public LandenexChart(ABPDataTabOverviewGraphViewModel viewModel)
        {
            m_ViewModel = viewModel;
        }

        /// <summary>
        /// Draws the graph anew (redraw) or only moves the selection cursor.
        /// </summary>
        public void RefreshChart(bool redraw, TChart chart)
        {
            if (chart == null)
            {
                return;
            }

            // The view model keeps the chart so that GetEventMarker can turn screen positions into
            // axis values.
            m_ViewModel.ChartMemento = chart;
            if (redraw)
            {
                Draw(chart);
            }

            SelectItemOnChart(chart);
        }

        /// <summary>
        /// Puts the vertical cursor on the selected reading.
        /// </summary>
        public void SelectItemOnChart(TChart chart)
        {
            var cursor = chart.Tools.OfType<CursorTool>().FirstOrDefault(p => CursorTag.Equals(p.Tag));
            var selected = m_ViewModel.SelectedBPDataReading;
            // With no selection or nothing drawn, the cursor is removed rather than left at an old
            // position.
            if (selected == null || chart.Series.Count == 0)
            {
                if (cursor != null)
                {
                    chart.Tools.Remove(cursor);
                }

                return;
            }

            if (cursor == null)
            {
                // The cursor is bound to the last series, which is the reading-time point series
                // added at the end of Draw.
                cursor = new CursorTool(chart.Chart)
                {
                    Tag = CursorTag,
                    Series = chart.Series[chart.Series.Count - 1],
                    Style = CursorToolStyles.Vertical,
                    FollowMouse = false,
                    Active = true
                };
                cursor.Pen.Width = 2;
                cursor.Pen.Color = Colors.Black;
            }

            // X values are OLE dates, the same unit the bottom axis and every series use.
            cursor.XValue = selected.ReadingDateTime.ToOADate();
        }

        private void Draw(TChart chart)
        {
            // Clearing the tools also removes the old cursor and night bands. The markers are
            // cleared so they hold only the events of this drawing.
            chart.Chart.Series.RemoveAllSeries();
            chart.Chart.Tools.Clear();
            m_ViewModel.EventMarkers.Clear();

            var helper = ABPStudyDataHelper.Instance;
            // Readings loaded by LoadData are used first. Before LoadData runs, the helper's
            // readings are used.
            var readings = (IEnumerable<BPDataReading>)m_ViewModel.Readings ?? helper.GetReadingsAndEvents();
            var measured = readings.Where(r => !r.IsEvent).OrderBy(r => r.ReadingDateTime).ToList();
            if (measured.Count == 0)
            {
                // The graph control picks readings from the last series: keep one, empty.
                chart.Series.Add(new Points { Tag = SeriesType.BloodPressure.ToString(), ShowInLegend = false });
                return;
            }

            var minTime = measured.First().ReadingDateTime;
            var maxTime = measured.Last().ReadingDateTime;
            var threshold = helper.BrachialThreshold ?? new BPThreshold();

            AddNightBands(chart, minTime, maxTime, helper.AwakeTime, helper.AsleepTime);

            // Sbp / Dbp (reports) draw one pressure as a line; Line draws both as lines; the others draw candle sticks.
            bool showSys = m_ViewModel.ChartType != GraphType.Dbp;
            bool showDia = m_ViewModel.ChartType != GraphType.Sbp;
            // ChartType Sbp gives showSys true, showDia false and asLines true, which draws one
            // systolic line. Scatter keeps both pressures and draws candle sticks.
            bool asLines = m_ViewModel.ChartType == GraphType.Line || !showSys || !showDia;

            var group = chart.Series.AddGroup("Overview");
            var composite = new ChartComposite("Overview");
            var builder = helper.BPDataPointCollectionBuilder;
            if (builder != null)
            {
                if (showSys)
                {
                    composite.AddRange(GetAreas(builder.BrachialSysDataPoints, helper, threshold.AwakeSystolic, threshold.AsleepSystolic));
                }

                if (showDia)
                {
                    composite.AddRange(GetAreas(builder.BrachialDiaDataPoints, helper, threshold.AwakeDiastolic, threshold.AsleepDiastolic));
                }
            }

            if (showSys)
            {
                composite.Add(GetThresholdLine(minTime, maxTime, helper, threshold.AwakeSystolic, threshold.AsleepSystolic));
            }

            if (showDia)
            {
                composite.Add(GetThresholdLine(minTime, maxTime, helper, threshold.AwakeDiastolic, threshold.AsleepDiastolic));
            }

            // Tagged readings are left out of the lines and candle sticks. They still get a point,
            // in the Threshold colour, in the selection series.
            var valid = measured.Where(r => !r.IsTagged).ToList();
            if (asLines)
            {
                if (showSys)
                {
                    composite.Add(new LineComponent(valid.Select(r => new AxesData { X = r.ReadingDateTime, Y = r.BrachialSysValue }).ToList(), GetColor(ColorLabel.sysBPLine), SeriesType.BloodPressure.ToString()));
                }

                if (showDia)
                {
                    composite.Add(new LineComponent(valid.Select(r => new AxesData { X = r.ReadingDateTime, Y = r.BrachialDiaValue }).ToList(), GetColor(ColorLabel.diaBPLine), SeriesType.BloodPressure.ToString()));
                }
            }
            else
            {
                composite.Add(new CandleSticksComponent(valid, true, GetColor(ColorLabel.PressurePoints)));
            }

            composite.Draw(group);

            // Markers sit 10 above the highest systolic value, tagged readings included, so they
            // are drawn above the readings.
            AddEventMarkers(chart, readings.Where(r => r.IsEvent), measured.Max(r => r.BrachialSysValue));

            // The graph control picks readings by the X values of the last series: one point per reading.
            var selection = new Points { Tag = SeriesType.BloodPressure.ToString(), Color = GetColor(ColorLabel.sysBPLine), ShowInLegend = false };
            foreach (var reading in measured)
            {
                selection.Add(reading.ReadingDateTime.ToOADate(), reading.BrachialSysValue, GetColor(reading.IsTagged ? ColorLabel.Threshold : ColorLabel.sysBPLine));
            }

            // Added last so that it is the series the cursor and the graph control pick readings
            // from.
            chart.Series.Add(selection);
            // The bottom axis spans exactly the first to the last reading.
            chart.Axes.Bottom.SetMinMax(minTime.ToOADate(), maxTime.ToOADate());
        }

        private static IEnumerable<IChartComponent> GetAreas(BPDataPointCollection points, ABPStudyDataHelper helper, int awakeThreshold, int asleepThreshold)
        {
            // No points or a negative threshold gives no areas. The iterator runs only when
            // AddRange enumerates it.
            if (points == null || points.Count == 0 || awakeThreshold < 0 || asleepThreshold < 0)
            {
                yield break;
            }

            Dictionary<int, List<BPDataPoint>> areas;
            GraphHelper.Instance.CreateSeries(points, out areas, helper.AwakeTime, helper.AsleepTime, awakeThreshold, asleepThreshold, new Collection<BPDataPoint>());
            foreach (var area in areas.Values)
            {
                // Each area is filled down to the lower of the awake and asleep thresholds.
                yield return new AreaComponent(area, Math.Min(awakeThreshold, asleepThreshold));
            }
        }

        private static IChartComponent GetThresholdLine(DateTime minTime, DateTime maxTime, ABPStudyDataHelper helper, int awakeThreshold, int asleepThreshold)
        {
            // A negative threshold gives null instead of a line component.
            if (awakeThreshold < 0 || asleepThreshold < 0)
            {
                return null;
            }

            var points = GraphHelper.Instance.GetThresholdLinePoints(maxTime, minTime, helper.AwakeTime.TimeOfDay, helper.AsleepTime.TimeOfDay)
                .Select(p => new AxesData { X = p.ReadingDateTime, Y = p.IsAwake ? awakeThreshold : asleepThreshold })
                .ToList();
            return new LineComponent(points, GetColor(ColorLabel.ThresholdLine), SeriesType.Threshold.ToString());
        }

        private static void AddNightBands(TChart chart, DateTime minTime, DateTime maxTime, DateTime awakeTime, DateTime asleepTime)
        {
            var color = GetColor(ColorLabel.PressurePoints);
            // Starting one day before the first reading's date catches a night that began the
            // evening before.
            for (var day = minTime.Date.AddDays(-1); day <= maxTime.Date; day = day.AddDays(1))
            {
                var start = day + asleepTime.TimeOfDay;
                // When the awake time is later in the day than the asleep time, the night falls
                // within one date; otherwise it ends the next day. For example, asleep 22:00,
                // awake 07:00, readings 10:00 on day 1 to 09:00 on day 2: the day 0 band ends
                // before the first reading and is skipped, day 1 gives 22:00–07:00, and day 2
                // starts after the last reading.
                var end = (awakeTime.TimeOfDay > asleepTime.TimeOfDay ? day : day.AddDays(1)) + awakeTime.TimeOfDay;
                if (end < minTime || start > maxTime)
                {
                    continue;
                }

                // The band ends are clipped to the range of the readings.
                var band = GraphHelper.Instance.GetColorBand(Math.Max(start.ToOADate(), minTime.ToOADate()), Math.Min(end.ToOADate(), maxTime.ToOADate()), color, Band.NightBand.ToString());
                band.Axis = chart.Axes.Bottom;
                chart.Tools.Add(band);
            }
        }

        private void AddEventMarkers(TChart chart, IEnumerable<BPDataReading> events, double maxValue)
        {
            var markerHeight = maxValue + 10;
            var markers = new Points { Tag = ColorLabel.EventMarker.ToString(), ShowInLegend = false };
            markers.Pointer.Style = PointerStyles.Triangle;
            foreach (var item in events)
            {
                // Events without a symbol id get the default symbol. OriginalSymbol keeps the
                // starting symbol while UpdateEventMarkerImage changes Symbol.
                var symbol = item.EventMarkerSymbolId.HasValue ? (EventMarkerSymbol)item.EventMarkerSymbolId.Value : EventMarkerSymbol.DefaultIsNormalEventCode;
                var marker = new EventMarker { X = item.ReadingDateTime.ToOADate(), Y = markerHeight, Symbol = symbol, OriginalSymbol = symbol };
                m_ViewModel.EventMarkers.Add(marker);
                markers.Add(marker.X, marker.Y, GetColor(ColorLabel.EventMarker));
            }

            // The marker series is added only when this drawing found events.
            if (m_ViewModel.EventMarkers.Count > 0)
            {
                chart.Series.Add(markers);
            }
        }

        internal static Color GetColor(ColorLabel label)
        {
            // Looks up the configured colour list by the label's name. A label with no entry is
            // drawn in black.
            var container = LandenexConfiguration.Instance.LandenexDisplay.DisplayABPGraphContainer.ColorList.FirstOrDefault(p => p.Label == label.ToString());
            return container != null ? container.BrachialColor : Colors.Black;
        }
    }
}
