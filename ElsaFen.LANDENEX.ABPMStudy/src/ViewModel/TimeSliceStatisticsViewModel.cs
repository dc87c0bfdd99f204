using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.ViewModelHelper;
using System.Collections.Generic;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// class to create view model for statistics
    /// </summary>
    public class TimeSliceStatisticsViewModel : ViewModelBase
    {
        /// <summary>
        /// Time slice collection
        /// </summary>
        private IList<TimeSliceViewModel> m_TimeSliceCollection;

        /// <summary>
        /// property to get model for collection of Column Series.
        /// </summary>
        public IList<TimeSliceViewModel> TimeSliceCollection
        {
            get
            {
                return m_TimeSliceCollection;
            }

            set
            {
                SetProperty(ref m_TimeSliceCollection, value, () => TimeSliceCollection);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeSliceStatisticsViewModel"/> class.
        /// </summary>
        /// <param name="timeSlices">The time slices.</param>
        public TimeSliceStatisticsViewModel(IEnumerable<TimeSlice> timeSlices)
        {
            TimeSliceCollection = new List<TimeSliceViewModel>();
            foreach (TimeSlice timeSlice in timeSlices)
            {
                ElsaFen.LANDENEX.Helper.TimeRange timeRange = new ElsaFen.LANDENEX.Helper.TimeRange
                {
                    DtStart = timeSlice.StartDateTime,
                    DtEnd = timeSlice.EndDateTime
                };

                TimeSliceCollection.Add(new TimeSliceViewModel(timeRange, ElsaFen.LANDENEX.Helper.StatisticType.BPAverages) { HeaderText = timeSlice.TimeSliceName });
            }
        }
    }
}
