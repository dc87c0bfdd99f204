/*
 * Builds the statistics overview as up to four TimeSliceViewModel panels: overall (no time range),
 * awake, asleep and an optional white-coat period. The awake and asleep ranges are cut from the
 * study's single awake and asleep times, so one period ends where the other starts. The white-coat
 * panel is built during construction and rebuilt each time the configuration's SettingsUpdated
 * event fires. It is set to null when the option is off or no range is found. Dispose must be
 * called to detach that handler from the LandenexConfiguration singleton and to dispose each panel that
 * is a TimeSliceViewModel.
 */
using System;
using System.Linq.Expressions;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ABPMStudy.Properties;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    public class StatisticsOverviewViewModel : ViewModelBase, IDisposable
    {
        #region Field Properties

        /// <summary>
        /// In this class each content field is only ever set to a TimeSliceViewModel;
        /// m_WhiteCoatContent may also be null.
        /// </summary>
        private object m_OverallContent;
        private object m_AwakePeriodContent;
        private object m_AsleepPeriodContent;
        private object m_WhiteCoatContent;

        #endregion

        #region Properties

        public object OverallContent
        {
            get
            {
                return m_OverallContent;
            }
            set
            {
                this.SetProperty(ref m_OverallContent, value, () => this.OverallContent);
            }
        }

        public object AwakePeriodContent
        {
            get
            {
                return m_AwakePeriodContent;
            }
            set
            {
                this.SetProperty(ref m_AwakePeriodContent, value, () => this.AwakePeriodContent);
            }
        }

        public object AsleepPeriodContent
        {
            get
            {
                return m_AsleepPeriodContent;
            }
            set
            {
                this.SetProperty(ref m_AsleepPeriodContent, value, () => this.AsleepPeriodContent);
            }
        }

        public object WhiteCoatContent
        {
            get
            {
                return m_WhiteCoatContent;
            }
            set
            {
                // Set through SetProperty because ShowWhiteCoatAnalysis replaces or clears this
                // value whenever the settings change.
                this.SetProperty(ref m_WhiteCoatContent, value, () => this.WhiteCoatContent);
            }
        }

        #endregion

        #region Constructors

        public StatisticsOverviewViewModel()
        {         
            try
            {
                // Both ranges start with default boundaries, and a boundary is filled only when
                // the matching study time is known.
                TimeRange awakeTimeRange = new TimeRange();
                TimeRange asleepTimeRange = new TimeRange();

                DateTime awakeTime = ABPStudyDataHelper.Instance.AwakeTime;
                // DateTime.MinValue marks an unknown awake time, and then the awake start and the
                // asleep end keep their defaults. For example, AwakeTime 07:00 and AsleepTime
                // 22:00 give an awake range of 07:00–22:00 and an asleep range of 22:00–07:00.
                if (awakeTime != DateTime.MinValue)
                {
                    awakeTimeRange.DtStart = awakeTime;
                    asleepTimeRange.DtEnd = awakeTime;
                }
                DateTime asleepTime = ABPStudyDataHelper.Instance.AsleepTime;
                if (asleepTime != DateTime.MinValue)
                {
                    awakeTimeRange.DtEnd = asleepTime;
                    asleepTimeRange.DtStart = asleepTime;
                }

                // Only the overall panel gets a null range, and only it shows the asleep dip.
                this.OverallContent = new TimeSliceViewModel(null, StatisticType.Overall)
                {
                    IsAsleepDipVisible = true,
                    HeaderText = Localization.LocalizationExtensions.Translate("Overall", "OVERALL"),
                    StandardDeviationVisibility = System.Windows.Visibility.Visible,
                    AboveThresholdVisibility = System.Windows.Visibility.Visible                    
                };

                // StatisticType is passed to the constructor and then set again in the initializer
                // with the same value.
                this.AwakePeriodContent = new TimeSliceViewModel(awakeTimeRange, StatisticType.AwakePeriod) 
                {
                    IsAsleepDipVisible = false,
                    HeaderText = Localization.LocalizationExtensions.Translate("Awake Period", "AWAKE_PERIOD"),
                    StatisticType = StatisticType.AwakePeriod,
                    StandardDeviationVisibility = System.Windows.Visibility.Visible,
                    AboveThresholdVisibility = System.Windows.Visibility.Visible 
                };
                this.AsleepPeriodContent = new TimeSliceViewModel(asleepTimeRange, StatisticType.AsleepPeriod) 
                {
                    IsAsleepDipVisible = false,
                    HeaderText = Localization.LocalizationExtensions.Translate("Asleep Period", "ASLEEP_PERIOD"),
                    StatisticType = StatisticType.AsleepPeriod,
                    StandardDeviationVisibility = System.Windows.Visibility.Visible,
                    AboveThresholdVisibility = System.Windows.Visibility.Visible
                };
                // Runs after the three fixed panels exist; if it throws, the settings handler
                // below is never attached.
                ShowWhiteCoatAnalysis();
                // The singleton's event keeps a reference to this instance until Dispose removes
                // the handler.
                LandenexConfiguration.Instance.SettingsUpdated += ConfigurationSettings_SettingsUpdated;
            }
            catch (LANDENEXModelException)
            {
                // Model exceptions pass through unchanged; any other exception is wrapped in
                // LANDENEXViewModelException, so callers see only these two types.
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }

        /// <summary>
        /// Detaches from the settings event first, then disposes each content that is a
        /// TimeSliceViewModel, skipping null and any other type. The fields keep their references
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            LandenexConfiguration.Instance.SettingsUpdated -= ConfigurationSettings_SettingsUpdated;
            TimeSliceViewModel ts = null;
            if (this.OverallContent != null)
            {
                ts = this.OverallContent as TimeSliceViewModel;
                if (ts != null)
                {
                    ts.Dispose();
                }
            }
            if (this.AwakePeriodContent != null)
            {
                ts = this.AwakePeriodContent as TimeSliceViewModel;
                if (ts != null)
                {
                    ts.Dispose();
                }
            }
            if (this.AsleepPeriodContent != null)
            {
                ts = this.AsleepPeriodContent as TimeSliceViewModel;
                if (ts != null)
                {
                    ts.Dispose();
                }
            }
            if (this.WhiteCoatContent != null)
            {
                ts = this.WhiteCoatContent as TimeSliceViewModel;
                if (ts != null)
                {
                    ts.Dispose();
                }
            }

            ts = null;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs on every settings update, not only on changes to the white-coat option, and
        /// rebuilds the white-coat panel each time.
        /// </summary>
        private void ConfigurationSettings_SettingsUpdated(object sender, EventArgs e)
        {
            ShowWhiteCoatAnalysis();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Computes the white-coat range from the brachial BP readings with a new
        /// StatisticsCalculationsModel. A panel is shown only when the configuration enables
        /// white-coat analysis and the range is not null.
        /// </summary>
        private void ShowWhiteCoatAnalysis()
        {
            try
            {
                TimeSliceViewModel previousWhiteCoat = this.WhiteCoatContent as TimeSliceViewModel;
                StatisticsCalculationsModel statsModel = new StatisticsCalculationsModel();
                // The range is computed before the option is checked, so the calculation runs even
                // when the analysis is turned off.
                TimeRange whiteCoatTimeRange = statsModel.GetWhiteCoatTimeRange(ABPStudyDataHelper.Instance.BrachialBPDataReadings);
                if (LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.IsWhiteCoatAnalysis && whiteCoatTimeRange != null)
                {
                    // Unlike the other panels, this header comes from this assembly's Resources
                    // through GetLocalizedValue, which takes the key first and the default second.
                    this.WhiteCoatContent = new TimeSliceViewModel(whiteCoatTimeRange, StatisticType.WhiteCoatPeriod)
                    {
                        IsAsleepDipVisible = false,
                        HeaderText = GetLocalizedValue("WHITE_COAT_PERIOD", "White Coat Period"),
                        StandardDeviationVisibility = System.Windows.Visibility.Visible,
                        AboveThresholdVisibility = System.Windows.Visibility.Visible
                    };
                }
                else
                {
                    // Null means no white-coat panel applies, and Dispose skips it.
                    this.WhiteCoatContent = null;
                }
                if (previousWhiteCoat != null)
                {
                    previousWhiteCoat.Dispose();
                }
            }
            catch (LANDENEXModelException)
            {
                // Same rule as in the constructor: model exceptions are rethrown as they are and
                // all others are wrapped.
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }

        /// <summary>
        /// Looks up the key in this assembly's Resources and falls back to defaultValue; each call
        /// creates a new LocalizationData.
        /// </summary>
        private string GetLocalizedValue(string key, string defaultValue)
        {
            string value = new LocalizationData().GetLocalizedValue(key, defaultValue, typeof(Resources));
            return value;
        }

        #endregion
    }
}
