using System;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.WindowLauncher;
using ElsaFen.LANDENEX.ABPMStudy.Properties;
using ElsaFen.LANDENEX.ABPMStudy.View;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// Creates a time slice from the range dragged on the overview graph: opens the time-slice settings window on it.
    /// </summary>
    public class ThresholdSettingsViewModel : ViewModelBase
    {
        private TimeRange m_NewTimeSliceTimeRange;

        /// <summary>Raised when the time-slice settings window is closed.</summary>
        public event EventHandler TimeSliceCreationFinished;

        public TimeRange NewTimeSliceTimeRange
        {
            get { return m_NewTimeSliceTimeRange; }
            set { SetProperty(ref m_NewTimeSliceTimeRange, value, () => NewTimeSliceTimeRange); }
        }

        /// <summary>
        /// Opens the time-slice settings window on the selected range (start before end); saving there stores the slice.
        /// </summary>
        public void TryCreateNewTimeSlice()
        {
            if (NewTimeSliceTimeRange == null)
            {
                return;
            }

            var start = NewTimeSliceTimeRange.DtStart <= NewTimeSliceTimeRange.DtEnd ? NewTimeSliceTimeRange.DtStart : NewTimeSliceTimeRange.DtEnd;
            var end = NewTimeSliceTimeRange.DtStart <= NewTimeSliceTimeRange.DtEnd ? NewTimeSliceTimeRange.DtEnd : NewTimeSliceTimeRange.DtStart;
            var timeSlice = new TimeSlice { TimeSliceName = string.Empty, StartDateTime = start, EndDateTime = end };

            var settings = new TimeSliceSettingsWindowViewModel(timeSlice);
            var title = new LocalizationData("TIME_SLICE_SETTINGS", "Time Slice Settings", typeof(Resources));
            new ChildWindowLauncherFacade().LaunchChildWindow(title.Value.ToString(), settings, new TimeSliceSettingsWindowView());

            NewTimeSliceTimeRange = null;
            TimeSliceCreationFinished?.Invoke(this, EventArgs.Empty);
        }
    }
}
