using System;
using System.Collections.Generic;
using System.Linq;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Graph;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.WindowLauncher;
using ElsaFen.LANDENEX.ABPMStudy.Properties;
using ElsaFen.LANDENEX.ABPMStudy.View;
using Steema.TeeChart.WPF;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// An event marker drawn on the overview graph: the event's time (X, OLE date), the height it is drawn at (Y),
    /// the symbol it shows and the symbol the study gave it.
    /// </summary>
    public class EventMarker
    {
        public double X { get; set; }

        public double Y { get; set; }

        public EventMarkerSymbol Symbol { get; set; }

        public EventMarkerSymbol OriginalSymbol { get; set; }
    }

    /// <summary>
    /// View model of the overview graph of the ABP data tab: the readings, the selected reading, scatter/line mode,
    /// event markers and the time-slice selection mode. The drawing is done by LandenexChart.
    /// </summary>
    public class ABPDataTabOverviewGraphViewModel : ViewModelBase, IDisposable
    {
        /// <summary>The symbols a user can give an event marker by clicking it, in turn.</summary>
        private static readonly EventMarkerSymbol[] SelectableSymbols =
        {
            EventMarkerSymbol.Tick, EventMarkerSymbol.RX, EventMarkerSymbol.Sx, EventMarkerSymbol.Moon, EventMarkerSymbol.Sun,
            EventMarkerSymbol.Dose, EventMarkerSymbol.LeftArmAboveHeart, EventMarkerSymbol.LeftArmBelowHeart
        };

        private readonly bool m_IsInteractive;
        private readonly Action m_ResetExportButtonState;
        private BPDataReading m_SelectedBPDataReading;
        private GraphType m_ChartType = GraphType.Scatter;
        private TimeSliceMode m_IsTimeSlice = TimeSliceMode.Off;
        private object m_ThresholdContent;

        /// <summary>
        /// Initializes a new instance of the <see cref="ABPDataTabOverviewGraphViewModel"/> class.
        /// </summary>
        /// <param name="isInteractive">true for the graph on the study screen (follows settings and time slices), false for a graph drawn once (reports)</param>
        /// <param name="resetExportButtonState">called when the shown data changes</param>
        public ABPDataTabOverviewGraphViewModel(bool isInteractive, Action resetExportButtonState)
        {
            m_IsInteractive = isInteractive;
            m_ResetExportButtonState = resetExportButtonState;
            EventMarkers = new List<EventMarker>();
            TimeSliceCommand = new RelayCommand(p => ExecuteTimeSliceCommand());
            ThresholdSettingsCommand = new RelayCommand(p => ExecuteThresholdSettingsCommand());
            PediatricThresholdsCommand = new RelayCommand(p => ExecutePediatricThresholdsCommand());

            if (isInteractive)
            {
                var thresholdSettings = new ThresholdSettingsViewModel();
                thresholdSettings.TimeSliceCreationFinished += (s, e) => IsTimeSlice = TimeSliceMode.Off;
                m_ThresholdContent = thresholdSettings;
                LandenexConfiguration.Instance.SettingsUpdated += OnSettingsUpdated;
                ABPStudyDataHelper.Instance.SettingsUpdated += OnSettingsUpdated;
                ABPStudyDataHelper.Instance.TimeSlicesUpdated += OnSettingsUpdated;
            }
        }

        public event EventHandler<RefreshGraphEventArgs> Refresh;

        public event EventHandler SelectionChanged;

        public event Action<BPDataReading> UpdateBpDataReadingComment;

        /// <summary>Gets the command that starts selecting a new time slice on the graph.</summary>
        public RelayCommand TimeSliceCommand { get; private set; }

        /// <summary>Gets the command that opens the threshold settings (awake/asleep times, brachial and central thresholds).</summary>
        public RelayCommand ThresholdSettingsCommand { get; private set; }

        /// <summary>Gets the command that opens the paediatric thresholds.</summary>
        public RelayCommand PediatricThresholdsCommand { get; private set; }

        /// <summary>Gets or sets the graph view (set by the graph control).</summary>
        public IMainGraphContract MainGraphContract { get; set; }

        /// <summary>Gets or sets the last chart this model was drawn into.</summary>
        public TChart ChartMemento { get; set; }

        /// <summary>Gets the event markers of the last drawing.</summary>
        public List<EventMarker> EventMarkers { get; private set; }

        /// <summary>Gets the readings the graph shows (readings and events).</summary>
        public BPDataReadings Readings { get; private set; }

        public BPDataReading SelectedBPDataReading
        {
            get { return m_SelectedBPDataReading; }
            set
            {
                bool changed = !ReferenceEquals(m_SelectedBPDataReading, value);
                SetProperty(ref m_SelectedBPDataReading, value, () => SelectedBPDataReading);
                if (changed)
                {
                    ABPStudyDataHelper.Instance.SelectedBPDataReading = value;
                    SelectionChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public GraphType ChartType
        {
            get { return m_ChartType; }
            set
            {
                bool changed = m_ChartType != value;
                SetProperty(ref m_ChartType, value, () => ChartType);
                if (changed)
                {
                    RaiseRefresh(true);
                }
            }
        }

        public TimeSliceMode IsTimeSlice
        {
            get { return m_IsTimeSlice; }
            set { SetProperty(ref m_IsTimeSlice, value, () => IsTimeSlice); }
        }

        /// <summary>Gets or sets the threshold settings (ThresholdSettingsViewModel) that create time slices.</summary>
        public object ThresholdContent
        {
            get { return m_ThresholdContent; }
            set { SetProperty(ref m_ThresholdContent, value, () => ThresholdContent); }
        }

        /// <summary>
        /// Takes the readings of the open study and redraws the graph.
        /// </summary>
        public void LoadData()
        {
            Readings = ABPStudyDataHelper.Instance.GetReadingsAndEvents();
            EventMarkers.Clear();
            RaiseRefresh(true);
        }

        /// <summary>
        /// Redraws the selection (not the series).
        /// </summary>
        public void UpdateGraph()
        {
            RaiseRefresh(false);
        }

        /// <summary>
        /// The event marker drawn at a screen position of the last chart, or null.
        /// </summary>
        public EventMarker GetEventMarker(double x, double y)
        {
            if (ChartMemento == null || EventMarkers.Count == 0)
            {
                return null;
            }

            const double tolerancePixels = 8;
            var bottom = ChartMemento.Axes.Bottom;
            var left = ChartMemento.Axes.Left;
            double xValue = bottom.CalcPosPoint(x);
            double yValue = left.CalcPosPoint(y);
            double xTolerance = Math.Abs(bottom.CalcPosPoint(x + tolerancePixels) - xValue);
            double yTolerance = Math.Abs(left.CalcPosPoint(y + tolerancePixels) - yValue);

            return EventMarkers
                .Where(m => Math.Abs(m.X - xValue) <= xTolerance && Math.Abs(m.Y - yValue) <= yTolerance)
                .OrderBy(m => Math.Abs(m.X - xValue))
                .FirstOrDefault();
        }

        /// <summary>
        /// Gives the marker the next symbol a user can choose.
        /// </summary>
        public void UpdateEventMarkerImage(EventMarker eventMarker)
        {
            int index = Array.IndexOf(SelectableSymbols, eventMarker.Symbol);
            eventMarker.Symbol = SelectableSymbols[(index + 1) % SelectableSymbols.Length];
        }

        /// <summary>
        /// Writes the marker's symbol as the comment of the event at that time and hands the change on.
        /// </summary>
        public void UpdateEventMarkerComment(double x, string symbol, IEnumerable<BPDataReading> events)
        {
            var eventReading = events.FirstOrDefault(item => item.ReadingDateTime.ToOADate() == x);
            if (eventReading == null)
            {
                return;
            }

            EventMarkerSymbol markerSymbol;
            if (Enum.TryParse(symbol, out markerSymbol))
            {
                eventReading.EventMarkerSymbolId = (int)markerSymbol;
            }

            eventReading.Comment = symbol;
            UpdateBpDataReadingComment?.Invoke(new BPDataReading { ReadingDateTime = eventReading.ReadingDateTime, Comment = symbol, IsEvent = true });
            m_ResetExportButtonState?.Invoke();
        }

        public void Dispose()
        {
            if (m_IsInteractive)
            {
                LandenexConfiguration.Instance.SettingsUpdated -= OnSettingsUpdated;
                ABPStudyDataHelper.Instance.SettingsUpdated -= OnSettingsUpdated;
                ABPStudyDataHelper.Instance.TimeSlicesUpdated -= OnSettingsUpdated;
            }

            ChartMemento = null;
        }

        private void ExecuteTimeSliceCommand()
        {
            if (IsTimeSlice == TimeSliceMode.On)
            {
                IsTimeSlice = TimeSliceMode.Off;
                return;
            }

            if (ABPStudyDataHelper.Instance.ShowNewTimeSliceConfirmationWindow)
            {
                var confirmation = new NewTimeSliceConfirmationWindowViewModel();
                var title = new LocalizationData("NEW_TIME_SLICE", "New Time Slice", typeof(Resources));
                new ChildWindowLauncherFacade().LaunchChildWindow(title.Value.ToString(), confirmation, new NewTimeSliceConfirmationWindowView());
            }

            IsTimeSlice = TimeSliceMode.On;
        }

        private void ExecuteThresholdSettingsCommand()
        {
            var settings = new ThresholdSettingsWindowViewModel(ABPStudyDataHelper.Instance.HasCentralBloodPressureReadings)
            {
                ResetExportButtonState = m_ResetExportButtonState
            };
            var title = new LocalizationData("Threshold_Settings", "Threshold Settings", typeof(Resources));
            new ChildWindowLauncherFacade().LaunchChildWindow(title.Value.ToString(), settings, new ThresholdSettingsWindowView());
            RaiseRefresh(true);
        }

        private void ExecutePediatricThresholdsCommand()
        {
            var settings = new PediaticThresholdsWindowViewModel { ResetExportButtonState = m_ResetExportButtonState };
            var title = new LocalizationData("Pediatric_Thresholds", "Pediatric Thresholds", typeof(Resources));
            new ChildWindowLauncherFacade().LaunchChildWindow(title.Value.ToString(), settings, new PediaticThresholdsWindowView());
            RaiseRefresh(true);
        }

        private void OnSettingsUpdated(object sender, EventArgs e)
        {
            RaiseRefresh(true);
        }

        private void RaiseRefresh(bool redraw)
        {
            Refresh?.Invoke(this, new RefreshGraphEventArgs { ReDrawGraph = redraw });
        }
    }
}
