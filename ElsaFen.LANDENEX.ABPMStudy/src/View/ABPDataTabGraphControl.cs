/*
 * A WPF user control that draws a blood-pressure study chart from a bound overview graph view
 * model and turns mouse and keyboard input into reading selection, event-marker updates and
 * time-slice ranges. When the DataContext becomes that view model, the control registers itself as
 * its graph contract, listens to its Refresh event and builds a LandenexChart that redraws
 * abpChart. Loaded must come after that binding: it wires the chart handlers and creates a
 * NearestPoint tool whose index marks the selected reading. In time-slice mode a press, drag and
 * release build a ColorBand, and on release the range is either rejected or handed to the
 * threshold settings view model.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Steema.TeeChart.WPF;
using Steema.TeeChart.WPF.Drawing;
using Steema.TeeChart.WPF.Tools;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Graph;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// Interaction logic for ABPDataTabGraphControl.xaml
    /// </summary>
    public partial class ABPDataTabGraphControl : System.Windows.Controls.UserControl, IMainGraphContract
    {
        /// <summary>
        /// Rebuilt for each bound view model; every redraw in this control goes through it.
        /// </summary>
        private LandenexChart landenexChart;
        /// <summary>
        /// The screen-pixel ends of a time-slice drag; a start X of 0 means no drag is in progress.
        /// </summary>
        private Point timeSliceStartPt;
        private Point timeSliceEndPt;
        /// <summary>
        /// The same drag ends converted to bottom-axis values, which are OLE automation dates.
        /// </summary>
        private double timeSliceStart;
        private double timeSliceEnd;
        /// <summary>
        /// Non-null only from a time-slice press until its release, so a second press during a drag
        /// does not create another band.
        /// </summary>
        private ColorBand timeSliceBand;
        /// <summary>
        /// Set by the chart's zoom and undo-zoom events and cleared by the next left-button
        /// release, so that release does not also change the selection.
        /// </summary>
        private bool performingZoom;
        private bool performingUnZoom;
        private ABPDataTabOverviewGraphViewModel abpDataTabOverviewGraphViewModel;
        /// <summary>
        /// Used only as an index tracker: its Point is the position of the selected reading within
        /// its series' X values.
        /// </summary>
        private NearestPoint nearestPoint;

        public ABPDataTabGraphControl()
        {
            InitializeComponent();
            Loaded += ABPDataTabGraphControlLoaded;
            DataContextChanged += ABPDataTabGraphControlDataContextChanged;
        }

        private void ABPDataTabGraphControlDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other DataContext type leaves the previously bound view model in the fields.
            if (e.NewValue != null && e.NewValue is ABPDataTabOverviewGraphViewModel)
            {
                abpDataTabOverviewGraphViewModel = e.NewValue as ABPDataTabOverviewGraphViewModel;

                abpDataTabOverviewGraphViewModel.MainGraphContract = this;

                abpDataTabOverviewGraphViewModel.Refresh += ABPDataTabOverviewGraphViewModelRefresh;

                // A full redraw (true) follows each new binding.
                landenexChart = new LandenexChart(abpDataTabOverviewGraphViewModel);
                landenexChart.RefreshChart(true, abpChart);
            }

            // The old view model is detached after the new one is attached, so it can no longer
            // redraw this chart or call back through the contract.
            if (e.OldValue != null && e.OldValue is ABPDataTabOverviewGraphViewModel)
            {
                var oldVal = e.OldValue as ABPDataTabOverviewGraphViewModel;
                oldVal.Refresh -= ABPDataTabOverviewGraphViewModelRefresh;
                oldVal.MainGraphContract = null;
            }
        }

        /// <summary>
        /// Escape leaves time-slice mode; caught on the control's preview route as well as on the
        /// chart's own KeyUp.
        /// </summary>
        private void ABPDataTabGraphControlKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (abpDataTabOverviewGraphViewModel.IsTimeSlice == TimeSliceMode.On)
                {
                    abpDataTabOverviewGraphViewModel.IsTimeSlice = TimeSliceMode.Off;
                }
            }
        }

        /// <summary>
        /// Each handler is removed before being added so that a repeated Loaded event does not
        /// subscribe it twice.
        /// </summary>
        private void ABPDataTabGraphControlLoaded(object sender, RoutedEventArgs e)
        {
            abpChart.Aspect.View3D = false;
            abpChart.Legend.Visible = false;

            abpChart.KeyUp -= AbpChartKeyUp;
            abpChart.KeyUp += AbpChartKeyUp;
            PreviewKeyUp -= ABPDataTabGraphControlKeyUp;
            PreviewKeyUp += ABPDataTabGraphControlKeyUp;
            MouseEnter -= ABPDataTabGraphControlMouseEnter;
            MouseEnter += ABPDataTabGraphControlMouseEnter;

            abpChart.MouseLeftButtonUp -= AbpChartMouseLeftButtonUp;
            abpChart.MouseLeftButtonUp += AbpChartMouseLeftButtonUp;

            abpChart.Zoomed -= AbpChartZoomed;
            abpChart.Zoomed += AbpChartZoomed;
            abpChart.UndoneZoom -= AbpChartUndoneZoom;
            abpChart.UndoneZoom += AbpChartUndoneZoom;
            abpChart.MouseWheel -= AbpChartMouseWheel;
            abpChart.MouseWheel += AbpChartMouseWheel;

            abpChart.PreviewMouseLeftButtonDown -= OnPreviewMouseDown;
            abpChart.PreviewMouseLeftButtonDown += OnPreviewMouseDown;
            abpChart.PreviewMouseMove -= OnPreviewMouseMove;
            abpChart.PreviewMouseMove += OnPreviewMouseMove;
            abpChart.PreviewMouseLeftButtonUp -= OnPreviewMouseLeftButtonUp;
            abpChart.PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;

            abpChart.Panel.Bevel.Outer = BevelStyles.None;

            abpChart.Chart.AutoRepaint = true;
            abpChart.Zoom.Allow = true;
            abpChart.Panning.Allow = ScrollModes.Both;

            //set default background color
            abpChart.Panel.Gradient.Visible = false;
            abpChart.Panel.Color = System.Windows.Media.Colors.White;
            abpChart.Walls.Back.Visible = false;

            //change chart font
            var font = new ChartFont
            {
                Name = fontTextBlock.FontFamily.ToString()
            };
            // Chart labels, titles and header take the font family of the fontTextBlock element.
            abpChart.Axes.Left.Labels.Font = font;
            abpChart.Axes.Bottom.Labels.Font = font;
            abpChart.Header.Font = font;

            abpChart.Axes.Left.Title.Font = font;
            abpChart.Axes.Bottom.Title.Font = font;

            abpChart.Header.Color = System.Windows.Media.Colors.Black;

            // A tool left from an earlier Loaded is removed first so tools do not pile up on the
            // chart.
            if (nearestPoint != null)
            {
                abpChart.Chart.Tools.Remove(nearestPoint);
            }

            // Bound to the last series, so at least one series must exist by now; size 1 and style
            // None keep the marker itself out of sight.
            nearestPoint = new NearestPoint(abpChart.Chart)
            {
                Direction = NearestPointDirection.Both,
                Series = abpChart.Series[abpChart.Series.Count - 1],
                DrawLine = false,
                Size = 1,
                Style = NearestPointStyles.None,
                Active = true
            };

            // Re-applies an existing selection after the chart has been rebuilt.
            if (abpDataTabOverviewGraphViewModel.SelectedBPDataReading != null)
            {
                landenexChart.SelectItemOnChart(abpChart);
            }
        }

        private void AbpChartUndoneZoom(object sender, EventArgs e)
        {
            performingUnZoom = true;
        }

        private void AbpChartZoomed(object sender, EventArgs e)
        {
            performingZoom = true;
        }

        /// <summary>
        /// Runs in three stages: update an event-marker comment if the click hit one, select the
        /// nearest reading unless the release ended a zoom, then clear the zoom flags.
        /// </summary>
        private void AbpChartMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var readings = ABPStudyDataHelper.Instance.GetReadingsAndEvents();

            if (abpDataTabOverviewGraphViewModel != null)
            {
                var mousePoint = e.GetPosition(abpChart);

                var eventMarker = abpDataTabOverviewGraphViewModel.GetEventMarker(mousePoint.X, mousePoint.Y);

                // Converts pixel coordinates into axis values; the bottom value is an OLE date
                // that NearestPoint compares against reading times.
                var bottomCalcPos = abpChart.Axes.Bottom.CalcPosPoint(mousePoint.X);
                var leftCalcPos = abpChart.Axes.Left.CalcPosPoint(mousePoint.Y);

                var nearestBPDataReading = NearestPoint(readings, new Point(bottomCalcPos, leftCalcPos));

                // Only a comment reading (EC 110) that coincides with an event marker whose
                // original symbol is not VeryUncomfortable updates the marker image and comment,
                // followed by a full redraw.
                if (nearestBPDataReading != null && !string.IsNullOrWhiteSpace(nearestBPDataReading.EC) &&
                    110 == Convert.ToInt16(nearestBPDataReading.EC) && //the reading is a comment
                    eventMarker != null && eventMarker.OriginalSymbol != EventMarkerSymbol.VeryUncomfortable)
                {
                    abpDataTabOverviewGraphViewModel.UpdateEventMarkerImage(eventMarker);

                    var events = readings.Where(item => item.IsEvent);

                    abpDataTabOverviewGraphViewModel.UpdateEventMarkerComment(eventMarker.X, eventMarker.Symbol.ToString(), events);
                    landenexChart.RefreshChart(true, abpChart);
                }
            }

            // When a zoom or undo-zoom was flagged, this release is treated as its end and the
            // selection is left unchanged.
            if (!performingZoom && !performingUnZoom)
            {
                var mousePoint = e.GetPosition(abpChart);

                var bottomCalcPos = abpChart.Axes.Bottom.CalcPosPoint(mousePoint.X);
                var leftCalcPos = abpChart.Axes.Left.CalcPosPoint(mousePoint.Y);

                var nearestBPDataReading = NearestPoint(readings, new Point(bottomCalcPos, leftCalcPos));
                
                if (nearestBPDataReading != null)
                {
                    abpDataTabOverviewGraphViewModel.SelectedBPDataReading = nearestBPDataReading;
                    // The tool index is found by matching the reading's OLE date against the
                    // tracked series' X values.
                    var selectedIndex = nearestPoint.Series.XValues.IndexOf(nearestBPDataReading.ReadingDateTime.ToOADate());
                    nearestPoint.Point = selectedIndex;
                }
            }

            // Clearing both flags lets the next plain click select again.
            if (performingZoom)
            {
                performingZoom = false;
            }

            if (performingUnZoom)
            {
                performingUnZoom = false;
            }
        }

        /// <summary>
        /// Tracks the drag end only once a press has set a start point with X above 0.
        /// </summary>
        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (abpDataTabOverviewGraphViewModel.IsTimeSlice == TimeSliceMode.On)
            {
                if (timeSliceStartPt.X > 0)
                {
                    timeSliceEndPt = e.GetPosition(abpChart);
                    // Converts through the first series' horizontal scale.
                    timeSliceEnd = abpChart[0].XScreenToValue(timeSliceEndPt.X);
                }
            }
        }

        /// <summary>
        /// The a chart_ key up.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void AbpChartKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (abpDataTabOverviewGraphViewModel.IsTimeSlice == TimeSliceMode.On)
                {
                    abpDataTabOverviewGraphViewModel.IsTimeSlice = TimeSliceMode.Off;
                }
            }
        }

        /// <summary>
        /// Gives the chart keyboard focus so its KeyUp handler can receive Escape.
        /// </summary>
        private void ABPDataTabGraphControlMouseEnter(object sender, MouseEventArgs e)
        {
            Keyboard.Focus(abpChart);
        }

        /// <summary>
        /// The a bp data tab overview graph view model_ refresh.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ABPDataTabOverviewGraphViewModelRefresh(object sender, RefreshGraphEventArgs e)
        {
            // Passes the view model's redraw choice straight through to the chart.
            landenexChart.RefreshChart(e.ReDrawGraph, abpChart);
        }

        /// <summary>
        /// Wheel down (negative delta) steps to the next point and wheel up to the previous one,
        /// clamped to the series. Example with 5 points: at index 4, wheel down gives 5, which
        /// fails the upper bound and becomes 4; at index 0, wheel up gives -1, which becomes 0.
        /// </summary>
        private void AbpChartMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (nearestPoint.Series.XValues.Count == 0)
            {
                return;
            }

            if (e.Delta < 0)
            {
                nearestPoint.Point++;
            }
            else
            {
                nearestPoint.Point -= 1;
            }

            if (nearestPoint.Point < 0)
            {
                nearestPoint.Point = 0;
            }

            if (nearestPoint.Point >= nearestPoint.Series.XValues.Count)
            {
                nearestPoint.Point -= 1;
            }
            
            // Maps the index back to a reading by exact OLE-date equality; with no match,
            // FirstOrDefault gives null as the selection.
            abpDataTabOverviewGraphViewModel.SelectedBPDataReading = ABPStudyDataHelper.Instance.BPData.FirstOrDefault(p => p.ReadingDateTime.ToOADate() == nearestPoint.Series.XValues[nearestPoint.Point]);
        }

        /// <summary>
        /// Distance is along time only: the square root of a square is the absolute difference, and
        /// the cursor's Y is ignored. Example: cursor X 45000.5 with readings at 45000.4 and
        /// 45000.7 gives 0.1 and 0.2, so the first wins; OrderBy is stable, so on a tie the earlier
        /// reading wins. First throws on an empty collection.
        /// </summary>
        private static BPDataReading NearestPoint(BPDataReadings bpDataReadings, Point cursorPoint) =>
            bpDataReadings
                .Select(n => new
                {
                    n,
                    distance = Math.Sqrt(Math.Pow(n.ReadingDateTime.ToOADate() - cursorPoint.X, 2))
                })
                .OrderBy(p => p.distance)
                .First().n;

        /// <summary>
        /// Ends a time-slice drag; the end value is recomputed from the last point recorded by
        /// mouse move.
        /// </summary>
        private void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (abpDataTabOverviewGraphViewModel.IsTimeSlice == TimeSliceMode.On)
            {
                timeSliceEnd = abpChart[0].XScreenToValue(timeSliceEndPt.X);

                var minDateTime = ABPStudyDataHelper.Instance.BPData.Min(p => p.ReadingDateTime);
                var maxDateTime = ABPStudyDataHelper.Instance.BPData.Max(p => p.ReadingDateTime);

                // Both drag ends must lie within the earliest and latest reading times; the ends
                // are passed in drag order, not sorted.
                if ((minDateTime > DateTime.FromOADate(timeSliceStart)) || (minDateTime > DateTime.FromOADate(timeSliceEnd))
                    || (maxDateTime < DateTime.FromOADate(timeSliceStart)) || (maxDateTime < DateTime.FromOADate(timeSliceEnd)))
                {
                    WpfMessageBox.Show(@"Invalid selection");
                    abpDataTabOverviewGraphViewModel.IsTimeSlice = TimeSliceMode.Off;
                    // Hides the zoom rectangle; the next press sets it back to light blue.
                    abpChart.Zoom.Brush.Color = System.Windows.Media.Colors.Transparent;
                }
                else
                {
                    ((ThresholdSettingsViewModel)abpDataTabOverviewGraphViewModel.ThresholdContent).NewTimeSliceTimeRange = new TimeRange
                    {
                        DtStart = DateTime.FromOADate(timeSliceStart),
                        DtEnd = DateTime.FromOADate(timeSliceEnd)
                    };
                    ((ThresholdSettingsViewModel)abpDataTabOverviewGraphViewModel.ThresholdContent).TryCreateNewTimeSlice();
                }

                // Runs after both the rejected and the accepted case, so each release ends the
                // drag.
                RemoveTimeSliceBand();
            }
        }

        /// <summary>
        /// Resets the start X to 0 so mouse move stops tracking, takes the band off the chart and
        /// nulls the field so the next press can create a new one.
        /// </summary>
        private void RemoveTimeSliceBand()
        {
            timeSliceStartPt.X = 0;
            timeSliceEndPt.X = 0;

            timeSliceBand.Start = 0;
            timeSliceBand.End = 0;
            timeSliceBand.Color = System.Windows.Media.Colors.Transparent;

            abpChart.Chart.AutoRepaint = true;
            timeSliceBand.Axis = null;
            timeSliceBand.Active = false;
            timeSliceBand.EndLine.AllowDrag = false;
            timeSliceBand.ResizeEnd = false;
            abpChart.Chart.Tools.Remove(timeSliceBand);
            timeSliceBand = null;
        }

        /// <summary>
        /// The zoom brush is reset on every press, including after an invalid time slice made it
        /// transparent.
        /// </summary>
        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            abpChart.Zoom.Brush.Color = System.Windows.Media.Colors.LightBlue;
            abpChart.Zoom.Brush.Transparency = 45;

            if (abpDataTabOverviewGraphViewModel.IsTimeSlice == TimeSliceMode.On && timeSliceBand == null)
            {
                // Start and end both come from the press position, so the band begins with zero
                // width and grows through its draggable end line.
                timeSliceBand = new ColorBand(abpChart.Chart);

                timeSliceStartPt = e.GetPosition(abpChart);
                timeSliceStart = abpChart[0].XScreenToValue(timeSliceStartPt.X);

                timeSliceEndPt = e.GetPosition(abpChart);
                timeSliceEnd = abpChart[0].XScreenToValue(timeSliceEndPt.X);

                timeSliceBand.Axis = abpChart.Chart.Axes.Bottom;
                timeSliceBand.Start = timeSliceStart;
                timeSliceBand.End = timeSliceEnd;
                timeSliceBand.Active = true;

                timeSliceBand.EndLine.AllowDrag = true;
                timeSliceBand.ResizeEnd = true;
                timeSliceBand.DrawBehind = false;
                timeSliceBand.Pen.Visible = false;
                timeSliceBand.Transparency = 30;
            }
        }

        /// <summary>
        /// Redraws without a full rebuild (false).
        /// </summary>
        private void SettingsUpdated(object sender, EventArgs e)
        {
            landenexChart.RefreshChart(false, abpChart);
        }

        /// <summary>
        /// Clears the chart's series and tools and detaches every handler; those tied to the view
        /// model and configuration are removed only when a view model was bound.
        /// </summary>
        public void Dispose()
        {
            if (abpChart != null)
            {
                abpChart.Chart.Series.RemoveAllSeries();
                abpChart.Chart.Series.Clear();
                abpChart.Tools.Clear();
                abpChart.Chart.Tools.Clear();
                
                abpChart.KeyUp -= AbpChartKeyUp;
                abpChart.MouseLeftButtonUp -= AbpChartMouseLeftButtonUp;

                abpChart.Zoomed -= AbpChartZoomed;
                abpChart.UndoneZoom -= AbpChartUndoneZoom;
                abpChart.MouseWheel -= AbpChartMouseWheel;

                abpChart.PreviewMouseLeftButtonDown -= OnPreviewMouseDown;
                abpChart.PreviewMouseMove -= OnPreviewMouseMove;
                abpChart.PreviewMouseLeftButtonUp -= OnPreviewMouseLeftButtonUp;
            }

            if (abpDataTabOverviewGraphViewModel != null)
            {
                DataContextChanged -= ABPDataTabGraphControlDataContextChanged;
                PreviewKeyUp -= ABPDataTabGraphControlKeyUp;
                MouseEnter -= ABPDataTabGraphControlMouseEnter;

                abpDataTabOverviewGraphViewModel.Refresh -= ABPDataTabOverviewGraphViewModelRefresh;
                LandenexConfiguration.Instance.SettingsUpdated -= SettingsUpdated;
            }

            abpChart = null;
        }
    }
}
