/********************************************************
 * 
 * Description: ViewModel for Additional time periods for ABP Study Statistics.
 * 
 ********************************************************/

using System;
using System.Collections.Generic;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    public class StatisticsAdditionalTimePeriodsViewModel : ViewModelBase
    {
        #region Attributes

        /// <summary>
        /// This member holds additionaltimeperiods collection.
        /// </summary>
        private IList<TimeSliceViewModel> m_AdditionalTimePeriodsCollection;

        #endregion

        #region Constructors

        /// <summary>
        /// This constructor initializes the data members.
        /// </summary>
        public StatisticsAdditionalTimePeriodsViewModel()
        {
            AdditionalTimePeriodsCollection = new List<TimeSliceViewModel>();
            if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram != null &&
                ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods != null)
            {
                var count = 1;
                foreach (SpecialTimePeriod period in ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods)
                {
                    TimeRange tempRange = new TimeRange();
                    tempRange.DtStart = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month,
                                  DateTime.UtcNow.Day,
                                  period.StartTime.Hours, period.StartTime.Minutes, 0);

                    tempRange.DtEnd = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month,
                                  DateTime.UtcNow.Day,
                                  period.EndTime.Hours, period.EndTime.Minutes, 0);
                    TimeRange timeRange = tempRange;

                    AdditionalTimePeriodsCollection.Add(new TimeSliceViewModel(timeRange, StatisticType.CustomPeriod)
                    {
                        HeaderText = GetLocalizedValue("ADDITIONAL_TIME_PERIOD", "Time Period") + " " + count++
                    });
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets Additional Time Periods
        /// </summary>
        public IList<TimeSliceViewModel> AdditionalTimePeriodsCollection
        {
            get { return m_AdditionalTimePeriodsCollection; }
            set
            {
                SetProperty(ref m_AdditionalTimePeriodsCollection, value, () => AdditionalTimePeriodsCollection);
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// This method retrieves the localized value for the particular key
        /// </summary>
        /// <param name="key">Key to retrieve the localized value.</param>
        /// <param name="defaultValue">default value to return if key is unavailable.</param>
        /// <returns></returns>
        private string GetLocalizedValue(string key, string defaultValue)
        {
            var localizationData = new LocalizationData();
            return localizationData.GetLocalizedValue(key, defaultValue, typeof(Properties.Resources));
        }

        #endregion
    }
}
