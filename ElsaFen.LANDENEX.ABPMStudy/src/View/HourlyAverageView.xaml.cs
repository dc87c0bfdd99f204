/*
 * Keeps an hourly-average chart, a data grid and the view model's SelectedHour in step. On load
 * the view takes its HourlyAverageViewModel from DataContext, styles the chart, hands drawing to
 * HourlyAverageGraphHelper and hooks view-model and mouse events. Clicks, wheel turns and cursor
 * snaps on the chart turn an OLE Automation date x value back into an HourlyAverage and write it
 * to SelectedHour. A SelectedHour change then moves a vertical cursor tool to that hour.
 * Graph-type, flag and selection-mode changes, and the view model's Refresh event, redraw the
 * chart through the helper.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using Steema.TeeChart.WPF.Tools;
using Steema.TeeChart.WPF;
using Steema.TeeChart.WPF.Drawing;


namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    public partial class HourlyAverageView : UserControl
    {
        #region Fields

        /// <summary>
        /// Taken from DataContext and null until InitializeGraph finds one; the mouse and cursor
        /// handlers below assume it is set.
        /// </summary>
        private HourlyAverageViewModel _hourlyAverageViewModel;
        /// <summary>
        /// NearestPoint tool on series 0, used as an index that the mouse wheel steps through;
        /// Point indexes that series' XValues.
        /// </summary>
        private NearestPoint _nearestPoint;
        /// <summary>
        /// Also marks the view as already set up in HourlyAverageView_Loaded, and guards redraws
        /// that arrive before setup.
        /// </summary>
        private HourlyAverageGraphHelper _hourlyAverageGraphHelper;

        #endregion

        #region Properties

        public static HAGraphType HourlyGraphType { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Chart setup waits for Loaded, where DataContext is read; Loaded can fire more than once,
        /// which the handler allows for.
        /// </summary>
        public HourlyAverageView()
        {
            this.InitializeComponent();
            Loaded += new RoutedEventHandler(HourlyAverageView_Loaded);
            
        }

        #endregion

        #region Methods

        /// <summary>
        /// A SelectedHour change moves the chart cursor; the graph type, any property whose name
        /// starts with "Is", and the three selection modes redraw the whole graph through the
        /// helper.
        /// </summary>
        void HourlyAverageViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedHour")
            {
                SelectItemOnChart();
            }
            else if (e.PropertyName == "HourlyGraphType" || e.PropertyName.StartsWith("Is") || e.PropertyName.Equals("HourlyAverageSelected")
                    || e.PropertyName.Equals("BothStudiesSelected") || e.PropertyName.Equals("DifferenceSelected"))
            {
                if(_hourlyAverageGraphHelper!=null)
                    _hourlyAverageGraphHelper.Refresh(_hourlyAverageViewModel.HourlyGraphType);
            }
        }

        /// <summary>
        /// A negative Delta (wheel down) steps to the next point and a positive one to the
        /// previous, clamped to the series range. Example: with 24 points and Point at 23, wheel
        /// down gives 24, which is pulled back to 23.
        /// </summary>
        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                // With an empty series there is nothing to select, and indexing XValues below
                // would fail.
                if (_nearestPoint.Series.XValues.Count == 0)
                    return;

                if (e.Delta < 0)
                    _nearestPoint.Point++;
                else
                    _nearestPoint.Point--;

                if (_nearestPoint.Point < 0)
                {
                    _nearestPoint.Point = 0;
                }
                if (_nearestPoint.Point >= _nearestPoint.Series.XValues.Count)
                {
                    _nearestPoint.Point--;
                }                

                // Chart x values are OADates, so the hour is found by exact equality with
                // HourDate.ToOADate(); if none matches, SelectedHour becomes null, which removes
                // the cursor.
                _hourlyAverageViewModel.SelectedHour =
                        _hourlyAverageViewModel.HourlyAverageList.Where(
                            p => p.HourDate.ToOADate() == _nearestPoint.Series.XValues[_nearestPoint.Point])
                                                                 .FirstOrDefault();
            }
            catch(Exception) { throw; }
        }

        /// <summary>
        /// Converts the click's pixel X into a bottom-axis value and takes the last hour starting
        /// at or before it. With the list in time order, a click at 10:40 selects the 10:00 entry.
        /// </summary>
        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Point mousePosition = e.GetPosition(HrAvg);
            double xValue = HrAvg.Axes.Bottom.CalcPosPoint(mousePosition.X);

            HourlyAverage hourlyAverage = _hourlyAverageViewModel.HourlyAverageList.Where(
                        p => p.HourDate.ToOADate() <= xValue).LastOrDefault();

            // A click left of the first hour matches nothing and leaves the selection unchanged.
            if (hourlyAverage != null)
            {
                _hourlyAverageViewModel.SelectedHour = hourlyAverage;
                // Keeps the grid row for the chosen hour visible.
                hourlyAverageGrid.ScrollIntoView(hourlyAverage);
            }
        }

        /// <summary>
        /// Shows the selected hour as a vertical cursor and creates the cursor on first use; a null
        /// selection or a negative Time removes the cursor instead.
        /// </summary>
        private void SelectItemOnChart()
        {
            if (_hourlyAverageViewModel.SelectedHour != null && _hourlyAverageViewModel.SelectedHour.Time >= 0)
            {
                DateTime dt = _hourlyAverageViewModel.SelectedHour.HourDate;
                double xValue = dt.ToOADate();

                // The cursor is looked up by its "TAGCURSOR" tag, so one instance is reused; the
                // same lookup finds it for removal.
                CursorTool cursorTool = HrAvg.Tools.OfType<CursorTool>().FirstOrDefault(p => p.Tag.ToString().Equals("TAGCURSOR"));


                if (cursorTool == null)
                {
                    // Snapping to series 0 makes a dragged cursor land on real points, and
                    // SnapChange reports the point's x value back to the view model.
                    cursorTool = new CursorTool(HrAvg.Chart) { Tag = "TAGCURSOR" };
                    cursorTool.SnapChange += new CursorChangeEventHandler(CursorTool_SnapChange);
                    cursorTool.Series = HrAvg.Series[0];
                    cursorTool.Active = true;
                    cursorTool.Pen.Width = 2;
                    cursorTool.Style = CursorToolStyles.Vertical;
                    cursorTool.FollowMouse = false;
                    cursorTool.Snap = true;
                    cursorTool.SnapToPoint();
                }

                // Setting XValue moves the cursor; each selection also resets the pen to a solid
                // black line.
                cursorTool.XValue = xValue;
                cursorTool.XValue = xValue;
                cursorTool.Pen.Style = System.Windows.Media.DashStyles.Solid;
                cursorTool.Pen.Color = Colors.Black;
            }
            else
            {
                CursorTool cursorTool = HrAvg.Tools.OfType<CursorTool>().FirstOrDefault(p => p.Tag.ToString().Equals("TAGCURSOR"));
                if (cursorTool != null)
                {
                    HrAvg.Tools.Remove(cursorTool);
                }                
            }
        }

        /// <summary>
        /// Runs when the cursor snaps to a point; the snapped x value is matched exactly against
        /// HourDate.ToOADate() to update SelectedHour.
        /// </summary>
        void CursorTool_SnapChange(object sender, CursorChangeEventArgs e)
        {
            double xValue = e.XValue;

            var hourlyAverage = _hourlyAverageViewModel.HourlyAverageList.First(p => p.HourDate.ToOADate() == xValue);
            if (hourlyAverage != null)
            {
                _hourlyAverageViewModel.SelectedHour = hourlyAverage;
            }
        }

        /// <summary>
        /// Skips setup when the helper exists and DataContext is still the same view model, so a
        /// repeated Loaded does not hook the events twice; a new DataContext gets a fresh setup.
        /// </summary>
        private void HourlyAverageView_Loaded(object sender, RoutedEventArgs e)
        {
            if (_hourlyAverageGraphHelper != null && ReferenceEquals(_hourlyAverageViewModel, this.DataContext))
                return;
            InitializeGraph();
        }

        private void InitializeGraph()
        {
            // A DataContext of any other type leaves the chart unconfigured.
            _hourlyAverageViewModel = this.DataContext as HourlyAverageViewModel;

            if (_hourlyAverageViewModel != null)
            {
                HrAvg.Aspect.View3D = false;
                HrAvg.Legend.Visible = false;
                HrAvg.Zoom.Allow = true;
                // One font, named after the hourlyAverage element's font family, is shared by all
                // axis labels, axis titles and the header.
                ChartFont liberationCurveFont = new ChartFont { Name = hourlyAverage.FontFamily.ToString() };
                HrAvg.Axes.Left.Labels.Font = liberationCurveFont;
                HrAvg.Axes.Bottom.Labels.Font = liberationCurveFont;
                HrAvg.Axes.Right.Labels.Font = liberationCurveFont;
                HrAvg.Axes.Left.Title.Font = liberationCurveFont;
                HrAvg.Axes.Bottom.Title.Font = liberationCurveFont;
                HrAvg.Axes.Right.Title.Font = liberationCurveFont;
                HrAvg.Header.Font = liberationCurveFont;
                HrAvg.Header.Color = Colors.Black;
                // The helper is created before the view-model events are hooked, so redraws raised
                // by those events find it ready.
                _hourlyAverageGraphHelper =
                    new HourlyAverageGraphHelper(HrAvg, _hourlyAverageViewModel);
                _hourlyAverageGraphHelper.Initialize();

                _hourlyAverageViewModel.PropertyChanged += HourlyAverageViewModel_PropertyChanged;
                _hourlyAverageViewModel.Refresh += new System.EventHandler(HourlyAverageViewModel_Refresh);

                HrAvg.MouseLeftButtonUp += OnMouseLeftButtonUp;
                HrAvg.MouseWheel += OnMouseWheel;

                // With style None, size 1 and no line the tool draws nothing; it only holds the
                // wheel's current point index.
                _nearestPoint = new NearestPoint(HrAvg.Chart) { Direction = NearestPointDirection.Both };
                _nearestPoint.Series = HrAvg.Series[0];
                _nearestPoint.DrawLine = false;
                _nearestPoint.Size = 1;
                _nearestPoint.Style = NearestPointStyles.None;
                _nearestPoint.Active = true;
                
                // Runs after all the handlers above are attached.
                _hourlyAverageViewModel.SetSelectedGraphData();
            }
        }

        private void HourlyAverageViewModel_Refresh(object sender, System.EventArgs e)
        {
            if (_hourlyAverageGraphHelper != null)
                _hourlyAverageGraphHelper.Refresh(_hourlyAverageViewModel.HourlyGraphType);
        }

        /// <summary>
        /// Moves the grid selection one row per wheel event, down for a negative Delta and up
        /// otherwise, clamped to the first and last row.
        /// </summary>
        void DataGrid_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;

            int selectedIndex = dataGrid.SelectedIndex;
            if (e.Delta < 0)
                selectedIndex++;
            else
                selectedIndex--;

            if (selectedIndex < 0)
            {
                selectedIndex = 0;
            }
            if (selectedIndex >= dataGrid.Items.Count)
            {
                selectedIndex--;
            }


            dataGrid.SelectedIndex = selectedIndex;

            // Layout is updated between the two scroll calls so that the second call uses the new
            // row positions.
            dataGrid.ScrollIntoView(dataGrid.SelectedIndex);
            dataGrid.UpdateLayout();
            dataGrid.ScrollIntoView(dataGrid.SelectedItem);
        }
        #endregion
    }
}
