/*
 * Builds the display data for one time-slice summary panel of a blood-pressure study. The panel
 * holds per-parameter statistics rows for brachial and central readings, reading counts, start,
 * end and duration text, and localized summary strings for BP load, asleep dip, morning surge,
 * smoothness index and AASI. Each constructor runs Initialize, which reads readings from the
 * ABPStudyDataHelper singleton, filters them through a StatisticsCalculationsModel, fills the rows
 * and records counts and times. StatisticType drives most branches: assigning it rebuilds the
 * summary text and column layout from whatever counts and times are current. Settings events from
 * LandenexConfiguration and ABPStudyDataHelper recompute the optional indicators, and Dispose
 * detaches those handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Localization;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// View Model for Time Slice user control. Exposes the properties to be displayed on the control
    /// </summary>
    public class TimeSliceViewModel : ViewModelBase, IDisposable
    {
        #region Members

        private bool m_IsAsleepDipVisible;
        private Visibility m_IsBPLoadVisible;
        private string m_HeaderText;
        private string m_StatisticsSummary;
        private int m_ValidReadingCount;
        private int m_TotalReadingCount;
        /// <summary>
        /// Placeholder kept until SetStatisticParameters finds a start time; it stays when no time
        /// range is given and the brachial reading list has no record to take a time from.
        /// </summary>
        private string m_StartTime = "--:--";
        private string m_EndTime = "--:--";
        /// <summary>
        /// Range passed at construction, where null means the whole study. GetBpLoadSummary reads
        /// this field later, so Initialize stores it before StatisticType is first assigned.
        /// </summary>
        private TimeRange m_TimeRange;
        private string m_BPLoadSummary;
        /// <summary>
        /// Same text GetAsleepDip writes when the brachial dip cannot be calculated, so the panel
        /// shows one placeholder both before and after a failed calculation.
        /// </summary>
        private string m_AsleepDip = "--/--";
        private string m_Duration;
        private string m_SystolicBpLoad;
        private string m_DiastolicBpLoad;
        /// <summary>
        /// Shared calculator behind every filtering and statistic call in this class. It must exist
        /// before the first StatisticType assignment, because that setter already reaches it
        /// through GetBpLoadSummary.
        /// </summary>
        StatisticsCalculationsModel m_StatisticsModel;
        private StatisticType m_StatisticType;
        /// <summary>
        /// Created in Initialize, and re-created on demand by GetLocalizedValue if it is still null
        /// when a label is needed.
        /// </summary>
        LocalizationData m_TranslationData = null;
        /// <summary>
        /// Visibility fields that are never assigned start at Visibility.Visible, the zero value of
        /// the enum, not Collapsed.
        /// </summary>
        private Visibility m_CoefficientOfVariationVisibility;
        private Visibility m_AboveThresholdVisibility;
        private Visibility m_StandardDeviationVisibility;
        private Visibility m_MorningSurgeVisibility;
        private Visibility m_SmoothnessIndexVisibility;
        private Visibility m_MinWithoutTimeVisibility;
        private Visibility m_MaxWithoutTimeVisibility;
        private Visibility m_MinWithTimeVisibility;
        private Visibility m_MaxWithTimeVisibility;
        private string m_MorningSurgeSummary;
        private Visibility m_AASIVisibility;
        private string m_AASI;
        private string m_SmoothnessIndex;
        /// <summary>
        /// Both thickness fields are written only by SetColumnVisibility: zero for the
        /// TimeSliceSettings layout, and margin 5 with border 1 for every other type.
        /// </summary>
        private Thickness m_BorderMargin;
        private Thickness m_BorderThickness;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the visibility of BP load user control
        /// </summary>
        public Visibility IsBPLoadVisible
        {
            get { return m_IsBPLoadVisible; }
            set
            {
                SetProperty(ref m_IsBPLoadVisible,
                            value,
                            () => IsBPLoadVisible);
            }
        }


        /// <summary>
        /// Gets or sets the visibility of Asleep dip control
        /// </summary>
        public bool IsAsleepDipVisible
        {
            get { return m_IsAsleepDipVisible; }
            set
            {
                SetProperty(ref m_IsAsleepDipVisible,
                            value,
                            () => IsAsleepDipVisible);
            }
        }


        /// <summary>
        /// Gets or sets the visibility of AASI control
        /// </summary>
        public Visibility AASIVisibility
        {
            // The getter ignores m_AASIVisibility and works out the result again on each read from
            // StatisticType and the IsAASI option. Values assigned through the setter still go
            // through SetProperty on the backing field, but they do not change what this getter
            // returns.
            get
            {
                // Shows only for overall, provided AASI is selected from settings
                if (StatisticType != StatisticType.Overall
                    || !LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.IsAASI)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
            set { SetProperty(ref m_AASIVisibility, value, () => AASIVisibility); }
        }

        /// <summary>
        /// Gets or sets the text to be displayed in the header
        /// </summary>
        public string HeaderText
        {
            get { return m_HeaderText; }
            set
            {
                SetProperty(ref m_HeaderText,
                            value,
                            () => HeaderText);
            }
        }


        /// <summary>
        /// Gets or sets the Statistic type for the current study
        /// </summary>
        public StatisticType StatisticType
        {
            get { return m_StatisticType; }
            set
            {
                SetProperty(ref m_StatisticType,
                            value,
                            () => StatisticType);
                // Every assignment rebuilds the summary strings and the column layout from the
                // current counts, times and Duration. It does not regenerate BPReadingsStatistics,
                // so those rows still reflect the type used when they were built.
                SetStatisticsSummaryBPLoadAndAsleepDip();
                SetColumnVisibility();
            }
        }

        /// <summary>
        /// Gets or sets the string to be displayed in the statistics summary section
        /// </summary>
        public string StatisticsSummary
        {
            get { return m_StatisticsSummary; }
            set
            {
                SetProperty(ref m_StatisticsSummary,
                            value,
                            () => StatisticsSummary);
            }
        }


        /// <summary>
        /// Gets or sets the string to be displayed in the BP Load section of summary 
        /// </summary>
        public string BPLoadSummary
        {
            get { return m_BPLoadSummary; }
            set
            {
                SetProperty(ref m_BPLoadSummary,
                            value,
                            () => BPLoadSummary);
            }
        }


        /// <summary>
        /// Gets or sets the string to be displayed in the AsleepDip section of summary 
        /// </summary>
        public string AsleepDip
        {
            get { return m_AsleepDip; }
            set
            {
                SetProperty(ref m_AsleepDip,
                            value,
                            () => AsleepDip);
            }
        }


        /// <summary>
        /// Gets or sets the AASI value
        /// </summary>
        public string AASI
        {
            get
            {
                return m_AASI;
            }

            set
            {
                SetProperty(ref m_AASI,
                            value,
                            () => AASI);
            }
        }


        /// <summary>
        /// Gets or sets the Brachial BP readings statistics generated for the current study
        /// </summary>
        public Collection<BPReadingsStatistic> BPReadingsStatistics { get; set; }

        /// <summary>
        /// Gets or sets the Central BP readings statistics generated for the current study
        /// </summary>
        public Collection<BPReadingsStatistic> CentralBloodPressureReadingsStatistics { get; set; }


        /// <summary>
        /// Gets or sets the number of valid readings used in statistic generation.
        /// </summary>
        public int ValidReadingCount
        {
            get { return m_ValidReadingCount; }
            set
            {
                SetProperty(ref m_ValidReadingCount,
                            value,
                            () => ValidReadingCount);
            }
        }


        /// <summary>
        /// Gets or sets the total number of readings in the current study
        /// </summary>
        public int TotalReadingCount
        {
            get { return m_TotalReadingCount; }
            set
            {
                SetProperty(ref m_TotalReadingCount,
                            value,
                            () => TotalReadingCount);
            }
        }


        /// <summary>
        /// Gets or sets the start time of current study
        /// </summary>
        public string StartTime
        {
            get { return m_StartTime; }
            set
            {
                SetProperty(ref m_StartTime,
                            value,
                            () => StartTime);
            }
        }


        /// <summary>
        /// Gets or sets the end time of current study
        /// </summary>
        public string EndTime
        {
            get { return m_EndTime; }
            set
            {
                SetProperty(ref m_EndTime,
                            value,
                            () => EndTime);
            }
        }


        /// <summary>
        /// Gets or sets the duration of current study
        /// </summary>
        public string Duration
        {
            get
            {
                return m_Duration;
            }
            set
            {
                SetProperty(ref m_Duration,
                            value,
                            () => Duration);
            }
        }


        /// <summary>
        /// Gets or sets the Systolic BP Load percentage of current study
        /// </summary>
        public string SystolicBpLoad
        {
            get
            {
                return m_SystolicBpLoad;
            }
            set
            {
                SetProperty(ref m_SystolicBpLoad,
                            value,
                            () => SystolicBpLoad);
            }
        }


        /// <summary>
        /// Gets or sets the Diastolic BP Load percentage of current study
        /// </summary>
        public string DiastolicBpLoad
        {
            get
            {
                return m_DiastolicBpLoad;
            }
            set
            {
                SetProperty(ref m_DiastolicBpLoad,
                            value,
                            () => DiastolicBpLoad);
            }
        }

        /// <summary>
        /// Gets or sets the visibility of CoefficientOfVariation 
        /// </summary>
        public Visibility CoefficientOfVariationVisibility
        {
            get { return m_CoefficientOfVariationVisibility; }
            set
            {
                SetProperty(ref m_CoefficientOfVariationVisibility,
                            value,
                            () => CoefficientOfVariationVisibility);
            }
        }

        /// <summary>
        /// Gets or sets the visibility of AboveThreshold 
        /// </summary>
        public Visibility AboveThresholdVisibility
        {
            get { return m_AboveThresholdVisibility; }
            set
            {
                SetProperty(ref m_AboveThresholdVisibility,
                            value,
                            () => AboveThresholdVisibility);
            }
        }

        /// <summary>
        /// Gets or sets the Morning Surge Visibility
        /// </summary>
        public Visibility MorningSurgeVisibility
        {
            get { return m_MorningSurgeVisibility; }
            set
            {
                SetProperty(ref m_MorningSurgeVisibility,
                            value,
                            () => MorningSurgeVisibility);
            }
        }

        /// <summary>
        /// Gets or sets the Smoothness Index Visibility
        /// </summary>
        public Visibility SmoothnessIndexVisibility
        {
            get { return m_SmoothnessIndexVisibility; }
            set
            {
                SetProperty(ref m_SmoothnessIndexVisibility,
                            value,
                            () => SmoothnessIndexVisibility);
            }
        }

        /// <summary>
        /// Gets or sets Smoothness Index
        /// </summary>
        public string SmoothnessIndex
        {
            get { return m_SmoothnessIndex; }
            set
            {
                SetProperty(ref m_SmoothnessIndex,
                            value,
                            () => SmoothnessIndex);
            }
        }

        /// <summary>
        /// Gets or sets the visibility of StandardDeviation
        /// </summary>
        public Visibility StandardDeviationVisibility
        {
            get { return m_StandardDeviationVisibility; }
            set
            {
                SetProperty(ref m_StandardDeviationVisibility,
                            value,
                            () => StandardDeviationVisibility);
            }
        }

        /// <summary>
        /// Gets or sets the visibility of MinWithoutTimeVisibility
        /// </summary>
        public Visibility MinWithoutTimeVisibility
        {
            get { return m_MinWithoutTimeVisibility; }
            set
            {
                SetProperty(ref m_MinWithoutTimeVisibility,
                            value,
                            () => MinWithoutTimeVisibility);
            }
        }

        /// <summary>
        /// Gets or sets the visibility of MaxWithoutTimeVisibility
        /// </summary>
        public Visibility MaxWithoutTimeVisibility
        {
            get { return m_MaxWithoutTimeVisibility; }
            set
            {
                SetProperty(ref m_MaxWithoutTimeVisibility,
                            value,
                            () => MaxWithoutTimeVisibility);
            }
        }

        /// <summary>
        /// Gets or sets the visibility of MinWithTimeVisibility
        /// </summary>
        public Visibility MinWithTimeVisibility
        {
            get { return m_MinWithTimeVisibility; }
            set
            {
                SetProperty(ref m_MinWithTimeVisibility,
                            value,
                            () => MinWithTimeVisibility);
            }
        }

        /// <summary>
        /// Gets or sets the visibility of MaxWithTimeVisibility
        /// </summary>
        public Visibility MaxWithTimeVisibility
        {
            get { return m_MaxWithTimeVisibility; }
            set
            {
                SetProperty(ref m_MaxWithTimeVisibility,
                            value,
                            () => MaxWithTimeVisibility);
            }
        }

        /// <summary>
        /// Gets or sets the Morning Surge summary
        /// </summary>
        public string MorningSurgeSummary
        {
            get { return m_MorningSurgeSummary; }
            set
            {
                SetProperty(ref m_MorningSurgeSummary,
                            value,
                            () => MorningSurgeSummary);
            }
        }

        /// <summary>
        /// Gets or sets the Margin for time slit user control
        /// </summary>
        public Thickness BorderMargin
        {
            get { return m_BorderMargin; }
            set
            {
                SetProperty(ref m_BorderMargin,
                            value,
                            () => BorderMargin);
            }
        }

        /// <summary>
        /// Gets or sets the Border thickness of time slit user control
        /// </summary>
        public Thickness BorderThickness
        {
            get { return m_BorderThickness; }
            set
            {
                SetProperty(ref m_BorderThickness,
                            value,
                            () => BorderThickness);
            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Parameterless constructor, default statistic type is Off and entire study time range is used for statistics generation
        /// </summary>
        public TimeSliceViewModel()
        {
            try
            {
                // With no arguments, Initialize uses a null time range, meaning the whole study,
                // and StatisticType.Off. As a result StatisticsSummary and BPLoadSummary end up
                // empty and the central collection has no rows.
                this.Initialize();                
            }
            catch (LANDENEXModelException)
            {
                // Model and view-model exceptions are rethrown with a bare throw so their stack
                // traces stay intact. Any other exception is wrapped in
                // LANDENEXViewModelException, so callers only ever see these two types.
                throw;
            }            
            catch (LANDENEXViewModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }


        /// <summary>
        /// Constructor to generate statistics for specified time range and default statistic type is Off
        /// </summary>
        /// <param name="timeRange">Time range for which statistic is to be calculated</param>
        public TimeSliceViewModel(TimeRange timeRange)
        {
            try
            {
                // Uses the given range with StatisticType.Off, so the rows and counts are filled
                // but the summary text stays empty.
                this.Initialize(timeRange);                
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            
            catch (LANDENEXViewModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }


        /// <summary>
        /// Constructor to generate statistics for specified time range and statistic type
        /// </summary>
        /// <param name="timeRange">Time range for which statistic is to be calculated</param>
        /// <param name="statisticType">Type of statistic to calculate - Overall/Awake/Asleep</param>
        public TimeSliceViewModel(TimeRange timeRange, StatisticType statisticType)
        {
            try
            {
                // Initialize assigns StatisticType before GetBpReadingStatistics has set the
                // counts and times. The summary it builds at that point therefore shows zero
                // samples, 0% and "--:--" times.
                this.Initialize(timeRange, statisticType);
                // Rebuilding here, after Initialize, picks up the real ValidReadingCount,
                // TotalReadingCount, StartTime, EndTime and Duration. For example, "Samples: 0 of
                // 0 (0%)" becomes "Samples: 45 of 50 (90%)".
                SetStatisticsSummaryBPLoadAndAsleepDip();
                // Initialize finishes by forcing the with-time columns visible. This second call
                // restores the without-time layout and zero borders when the type is
                // TimeSliceSettings.
                SetColumnVisibility();
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            
            catch (LANDENEXViewModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Select active statistics from total statistics generated for a study
        /// </summary>
        /// <param name="timeRange">Specified time range for which statistic has to be calculated.</param>
        private void Initialize(TimeRange timeRange = null, StatisticType statisticType = StatisticType.Off)
        {

            // Created before anything else because the StatisticType assignment below already
            // formats localized templates.
            m_TranslationData = new LocalizationData();            
            this.m_TimeRange = timeRange;
            ABPMStudyModel studyModel = new ABPMStudyModel();
            // Order matters here. The model and m_TimeRange must be set before StatisticType is
            // assigned, because that setter runs SetStatisticsSummaryBPLoadAndAsleepDip, which
            // calls into m_StatisticsModel and reads m_TimeRange.
            this.m_StatisticsModel = new StatisticsCalculationsModel();
            /* set statistic type for which displayed */
            this.StatisticType = statisticType;

            // Besides building the five brachial rows, this call runs SetStatisticParameters.
            // Counts, StartTime, EndTime and Duration are only known after this line.
            this.BPReadingsStatistics = GetBpReadingStatistics(timeRange);

            // When the study has no central readings, an empty collection is used instead, so
            // bindings always receive a collection and never null.
            this.CentralBloodPressureReadingsStatistics = ABPStudyDataHelper.Instance.HasCentralBloodPressureReadings ?
                           GetCentralBloodPressureReadingStatistics(timeRange) : new Collection<BPReadingsStatistic>();
            // Default layout with Max and Min plus their times. For TimeSliceSettings this
            // overrides what the StatisticType setter just set, until SetColumnVisibility runs
            // again.
            IsBPLoadVisible = Visibility.Visible;
            MaxWithTimeVisibility = Visibility.Visible;
            MinWithTimeVisibility = Visibility.Visible;
            MaxWithoutTimeVisibility = Visibility.Collapsed;
            MinWithoutTimeVisibility = Visibility.Collapsed;
            // The handler is subscribed on the configuration singleton, which keeps this instance
            // reachable until Dispose removes it.
            LandenexConfiguration.Instance.SettingsUpdated += new EventHandler(Configuration_SettingsUpdated);
            // Called directly once so the current settings take effect immediately. Because it
            // chains into ABPStudy_SettingsUpdated, morning surge, smoothness index and AASI are
            // also computed here.
            Configuration_SettingsUpdated(this, new System.EventArgs());
            ABPStudyDataHelper.Instance.SettingsUpdated += new EventHandler(ABPStudy_SettingsUpdated);
        }

        /// <summary>
        /// Sets AASIVisibility to Visible only when StatisticType is Overall and the IsAASI option
        /// is on; otherwise it sets Collapsed.
        /// </summary>
        private void Instance_SettingsUpdated(object sender, EventArgs e)
        {
   
            this.AASIVisibility = StatisticType == StatisticType.Overall &&
                LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.IsAASI? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Get the Brachial BP readings statistics calculated for specified period
        /// </summary>
        /// <param name="timeRange">time range for which to generate statistics</param>
        /// <returns>Collection of BP readings statistics</returns>
        public Collection<BPReadingsStatistic> GetBpReadingStatistics(TimeRange timeRange = null)
        {
            
            try
            {
                // Lets the model pick the brachial readings that fit the range and the current
                // StatisticType. A null range is passed through unchanged and means the whole
                // study.
                List<BPRecord> validBrachialBPReadings = m_StatisticsModel.GetValidBpReadings(ABPStudyDataHelper.Instance.BrachialBPDataReadings,
                                                                            timeRange,
                                                                            this.StatisticType);
                // For the Start type, only readings from the first calendar day of the valid set
                // are kept.
                if (this.StatisticType == StatisticType.Start &&
                    validBrachialBPReadings != null &&
                    validBrachialBPReadings.Count > 0)
                {
                    // Finds the earliest reading by matching against the minimum ReadingDateTime.
                    // First cannot fail here because the list is non-empty and the minimum comes
                    // from the same list.
                    BPRecord firstRecord = validBrachialBPReadings.First(x => x.ReadingDateTime == validBrachialBPReadings.Min(y => y.ReadingDateTime));
                    // Example: valid readings run from 14:00 on day one to 09:00 on day two. Only
                    // the day-one readings remain, whatever the time of day.
                    validBrachialBPReadings.RemoveAll(x => x.ReadingDateTime.Date != firstRecord.ReadingDateTime.Date);
                }

                // Runs after the Start filter, so ValidReadingCount counts only the readings that
                // survive it.
                SetStatisticParameters(validBrachialBPReadings, timeRange);

                Collection<BPReadingsStatistic> readingsStatistics = new Collection<BPReadingsStatistic>();

                // Each row carries a localized label and a BPParameterType. The model uses the
                // BPParameterType to decide which value of each record it summarizes. Rows are
                // added in the fixed order SYS, DIA, HR, MAP, PP.
                BPReadingsStatistic summary = new BPReadingsStatistic
                {
                    Type =  GetLocalizedValue("SYS_mmHg", "SYS (mmHg)"),
                    BPParameterType = BPParameters.SYS
                };
                m_StatisticsModel.FillBPReadingsStatistics(summary,
                                                         validBrachialBPReadings,
                                                         this.StatisticType);
                readingsStatistics.Add(summary);

                summary = new BPReadingsStatistic
                {
                    Type =  GetLocalizedValue("DIA_mmHg", "DIA (mmHg)"),
                    BPParameterType = BPParameters.DIA
                };
                m_StatisticsModel.FillBPReadingsStatistics(summary,
                                                         validBrachialBPReadings,
                                                         this.StatisticType);
                readingsStatistics.Add(summary);

                summary = new BPReadingsStatistic
                {
                    Type = GetLocalizedValue("HR_bpm", "HR (bpm)"),
                    BPParameterType = BPParameters.HR
                };
                m_StatisticsModel.FillBPReadingsStatistics(summary,
                                                         validBrachialBPReadings,
                                                         this.StatisticType);
                readingsStatistics.Add(summary);

                summary = new BPReadingsStatistic
                {
                    Type =  GetLocalizedValue("MAP_mmHg", "MAP (mmHg)"),
                    BPParameterType = BPParameters.MAP
                };
                m_StatisticsModel.FillBPReadingsStatistics(summary,
                                                         validBrachialBPReadings,
                                                         this.StatisticType);
                readingsStatistics.Add(summary);

                summary = new BPReadingsStatistic
                {
                    Type =  GetLocalizedValue("PP_mmHg", "PP (mmHg)"),
                    BPParameterType = BPParameters.PP
                };
                m_StatisticsModel.FillBPReadingsStatistics(summary,
                                                         validBrachialBPReadings,
                                                         this.StatisticType);
                readingsStatistics.Add(summary);
                // The result always has exactly five rows, even when the valid list is empty; what
                // the model writes into each row in that case is up to FillBPReadingsStatistics.
                return readingsStatistics;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
               
                throw new LANDENEXViewModelException(ex);
            }
  
        }

        /// <summary>
        /// Get the Central BP readings statistics calculated for specified period
        /// </summary>
        /// <param name="timeRange">time range for which to generate statistics</param>
        /// <returns>Collection of BP readings statistics</returns>
        public Collection<BPReadingsStatistic> GetCentralBloodPressureReadingStatistics(TimeRange timeRange = null)
        {
           
            try
            {
                // Unlike the brachial path, no Start-day filter is applied here and
                // SetStatisticParameters is not called. The counts and times shown therefore
                // always come from the brachial readings.
                List<BPRecord> validCentralBPReadings = m_StatisticsModel.GetValidBpReadings(ABPStudyDataHelper.Instance.CentralBPDataReadings,
                                                                            timeRange,
                                                                            this.StatisticType);
                // Carries the central threshold plus awake and asleep times. Only the AIx, AIx75,
                // AP and cPP rows pass these parameters to the model.
                StatisticsSummaryParameters summaryParameters = new StatisticsSummaryParameters
                {
                    Threshold = ABPStudyDataHelper.Instance.CentralThreshold,
                    AwakeTime = ABPStudyDataHelper.Instance.AwakeTime,
                    AsleepTime = ABPStudyDataHelper.Instance.AsleepTime,
                    TimeRange = timeRange
                };

                Collection<BPReadingsStatistic> centralReadingsStatistics = new Collection<BPReadingsStatistic>();
                // For TimeSliceSettings and Off, an empty collection is returned, so no central
                // rows are shown for those types.
                if (this.StatisticType != StatisticType.TimeSliceSettings &&
                    this.StatisticType != StatisticType.Off)
                {
                    // A blank first row with empty label and values. It only separates the central
                    // block from the brachial block in the grid.
                    BPReadingsStatistic summary = new BPReadingsStatistic
                    {
                        Type = string.Empty,
                        BPParameterType = BPParameters.EmptyValue,
                        MaxWithTime = string.Empty,
                        MaxWithoutTime = string.Empty,
                        MinWithTime = string.Empty,
                        MinWithoutTime = string.Empty,
                        DisplayMean = string.Empty
                    };
                    centralReadingsStatistics.Add(summary);

                    summary = new BPReadingsStatistic
                    {
                        Type =  GetLocalizedValue("CSYS_mmHg", "cSYS (mmHg)"),
                        BPParameterType = BPParameters.cSYS
                    };
                    m_StatisticsModel.FillBPReadingsStatistics(summary,
                                                             validCentralBPReadings,
                                                             this.StatisticType);
                    centralReadingsStatistics.Add(summary);

                    summary = new BPReadingsStatistic
                    {
                        Type = GetLocalizedValue("CDIA_mmHg", "cDIA (mmHg)"),
                        BPParameterType = BPParameters.cDIA
                    };
                    m_StatisticsModel.FillBPReadingsStatistics(summary,
                                                             validCentralBPReadings,
                                                             this.StatisticType);
                    centralReadingsStatistics.Add(summary);

                    // ShowNegativeValues is set only on AIx, AIx75 and AP, the rows whose values
                    // can fall below zero.
                    summary = new BPReadingsStatistic
                    {
                        Type = GetLocalizedValue("AIx", "AIx (%)"),
                        BPParameterType = BPParameters.AiX,
                        ShowNegativeValues = true
                    };
                    m_StatisticsModel.FillBPReadingsStatistics(summary,
                                                             validCentralBPReadings,
                                                             this.StatisticType,
                                                             summaryParameters);
                    centralReadingsStatistics.Add(summary);

                    summary = new BPReadingsStatistic
                    {
                        Type = GetLocalizedValue("AIx75", "AIx@75 (%)"),
                        BPParameterType = BPParameters.AiX75,
                        ShowNegativeValues = true
                    };
                    m_StatisticsModel.FillBPReadingsStatistics(summary,
                                                             validCentralBPReadings,
                                                             this.StatisticType,
                                                             summaryParameters);
                    centralReadingsStatistics.Add(summary);

                    summary = new BPReadingsStatistic
                    {
                        Type =  GetLocalizedValue("AP_mmHg", "AP (mmHg)"),
                        BPParameterType = BPParameters.AP,
                        ShowNegativeValues = true
                    };
                    m_StatisticsModel.FillBPReadingsStatistics(summary,
                                                             validCentralBPReadings,
                                                             this.StatisticType,
                                                             summaryParameters);
                    centralReadingsStatistics.Add(summary);

                    summary = new BPReadingsStatistic
                    {
                        Type =  GetLocalizedValue("CPP_mmHg", "cPP (mmHg)"),
                        BPParameterType = BPParameters.cPP
                    };
                    m_StatisticsModel.FillBPReadingsStatistics(summary,
                                                             validCentralBPReadings,
                                                             this.StatisticType,
                                                             summaryParameters);
                    centralReadingsStatistics.Add(summary);

                    summary = new BPReadingsStatistic
                    {
                        Type = GetLocalizedValue("CMAP_mmHg", "cMAP (mmHg)"),
                        BPParameterType = BPParameters.cMAP
                    };
                    m_StatisticsModel.FillBPReadingsStatistics(summary,
                                                             validCentralBPReadings,
                                                             this.StatisticType);
                    centralReadingsStatistics.Add(summary);
                }
                // Holds eight rows, including the blank one, when the type allows central rows,
                // and none otherwise.
                return centralReadingsStatistics;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                
                throw new LANDENEXViewModelException(ex);
            }
        }

        /// <summary>
        /// Sets the view model parameters such as valid reading count, start, end and duration
        /// </summary>
        /// <param name="validBPReadings">Readings which are in time range specified</param>
        /// <param name="timeRange">Range for which reading has to be considered</param>
        private void SetStatisticParameters(List<BPRecord> validBPReadings, TimeRange timeRange)
        {
            // The final argument to GetBrachialBpReadingCount is true for Day, Start,
            // TimeSliceSettings and Off, and false for the remaining types. The count is always
            // taken from the brachial readings within timeRange.
            TotalReadingCount = this.StatisticType == StatisticType.Day || this.StatisticType == StatisticType.Start 
                                || this.StatisticType == StatisticType.TimeSliceSettings ||
                                this.StatisticType == StatisticType.Off
                                ? m_StatisticsModel.GetBrachialBpReadingCount(ABPStudyDataHelper.Instance.BrachialBPDataReadings, timeRange, true) :
                                m_StatisticsModel.GetBrachialBpReadingCount(ABPStudyDataHelper.Instance.BrachialBPDataReadings,
                                                                             timeRange, false);
            // Valid count is the size of the list passed in. For Start that list has already been
            // cut to the first day.
            ValidReadingCount = validBPReadings.Count;
            DateTime start = DateTime.MinValue;
            DateTime end = DateTime.MinValue;

            // With a range, the HH:mm labels come from its ends even if those ends are
            // DateTime.MinValue. Duration, however, is only computed when both ends are set.
            if (timeRange != null)
            {
                StartTime = timeRange.DtStart.ToString("HH:mm");
                EndTime = timeRange.DtEnd.ToString("HH:mm");
                if (timeRange.DtStart != DateTime.MinValue &&
                    timeRange.DtEnd != DateTime.MinValue)
                {
                    start = timeRange.DtStart;
                    end = timeRange.DtEnd;
                }
            }
            else
            {
                BPRecord bpRecord = null;
                // Without a range, the labels use the earliest and latest brachial readings.
                // FirstOrDefault leaves bpRecord null when there are no readings, and in that case
                // the labels and Duration are left unchanged.
                bpRecord = ABPStudyDataHelper.Instance.BrachialBPDataReadings.FirstOrDefault(
                x => x.ReadingDateTime == ABPStudyDataHelper.Instance.BrachialBPDataReadings.Min(t => t.ReadingDateTime));

                start = DateTime.MinValue;
                if (bpRecord != null)
                {
                    start = bpRecord.ReadingDateTime;
                    StartTime = bpRecord.ReadingDateTime.ToString("HH:mm");                   
                }

                bpRecord = ABPStudyDataHelper.Instance.BrachialBPDataReadings.FirstOrDefault(
                    x => x.ReadingDateTime == ABPStudyDataHelper.Instance.BrachialBPDataReadings.Max(t => t.ReadingDateTime));
                end = DateTime.MinValue;
                if (bpRecord != null)
                {
                    end = bpRecord.ReadingDateTime;
                    EndTime = bpRecord.ReadingDateTime.ToString("HH:mm");
                    
                }
            }

            // Both ends are needed for a duration. If either end is missing, Duration keeps its
            // previous value, which is null on a new instance.
            if (start != DateTime.MinValue && end != DateTime.MinValue)
            {
                // Seconds are dropped from both ends, so the minutes in the result match the HH:mm
                // labels. For example, 22:15:40 to 06:30:10 is treated as 22:15 to 06:30.
                start = start.AddSeconds(-1 * start.Second);
                end = end.AddSeconds(-1 * end.Second);
                TimeSpan time = end.Subtract(start);
                // An end earlier in the day than the start, with both on the same date, gives a
                // negative span. For example, 22:15 to 06:30 gives -15:45, so one day is added and
                // the span becomes 8:15.
                if (time.Hours < 0)
                {
                    end = end.AddDays(1);
                    time = end.Subtract(start);
                }
                // Hours come from TotalHours, so spans over a day are not wrapped. For example, 24
                // h 30 min is formatted as "24:30", with the minutes taken from the span's minute
                // component.
                int hour = (int)time.TotalHours;
                Duration = hour.ToString() + ":" + time.ToString("mm");
                    
            }
        }

        /// <summary>
        /// Sets the properties for the Statistics summary and BP Load summary
        /// </summary>
        private void SetStatisticsSummaryBPLoadAndAsleepDip()
        {
            try
            {
                string template;
                int percentage = 0;
                // When TotalReadingCount is zero, the percentage stays 0, which avoids a division
                // by zero.
                if (TotalReadingCount > 0)
                {
                    // The product is computed in integers and then divided as a double. For
                    // example, 2 of 3 gives 200 / 3.0 = 66.67, which rounds to 67. Math.Round uses
                    // banker's rounding, so 1 of 8 gives 12.5, which becomes 12.
                    percentage = (int)Math.Round(ValidReadingCount * 100 / Convert.ToDouble(TotalReadingCount));             
                }
                // Only the Overall, Day and Night group includes Duration in the text, and only
                // this group triggers morning surge and smoothness index. Within it, only Overall
                // also computes the asleep dip.
                switch (this.StatisticType)
                {                  
                    case StatisticType.Overall:
                    case StatisticType.Day:
                    case StatisticType.Night:
                        template = GetLocalizedValue("StatisticTemplateForOverall", "Time: {0} - {1} Duration: {2} Samples: {3} of {4} ({5}%)");
                        StatisticsSummary = string.Format(template, StartTime, EndTime, Duration, ValidReadingCount, TotalReadingCount, percentage);
                        ShowMorningSurgeSummary();
                        ShowSmoothnessIndex();
                        if(this.StatisticType.Equals(StatisticType.Overall))
                        {
                            GetAsleepDip();
                        }                        
                        break;
                    case StatisticType.Awake:
                    case StatisticType.Asleep:
                    case StatisticType.Start:
                        // An Asleep slice whose start and end labels match is shown with "--"
                        // placeholders instead of a time span and counts.
                        if (StartTime == EndTime && this.StatisticType == StatisticType.Asleep)
                        {
                            template = GetLocalizedValue("StatisticTemplateForOnlyAwake", "Time: {0}       Samples: {1}");
                            StatisticsSummary = string.Format(template, "--","--");
                        }
                        else
                        {
                            template = GetLocalizedValue("StatisticTemplateForAwakeAsleep", "Time: {0} - {1} Samples: {2} of {3} ({4}%)");
                            StatisticsSummary = string.Format(template, StartTime, EndTime, ValidReadingCount, TotalReadingCount, percentage);
                        }                        
                        break;
                    case StatisticType.Off:
                        StatisticsSummary = string.Empty;
                        break;
                    case StatisticType.TimeSliceSettings:
                        template = GetLocalizedValue("StatisticTemplateForTimeSliceSettings", "Number of Samples: {0} \n Duration: {1}");
                        // Localized texts may hold a literal backslash-n followed by a space, and
                        // this turns it into a real line break. The built-in default already
                        // contains a real newline, so it is left unchanged.
                        template = template.Replace("\\n ", "\n");
                        string formattedDuration = string.Empty;
                        if (Duration != null)
                        {
                            // Example: a Duration of "8:15" splits into two parts and becomes "8
                            // hrs 15 min" with localized units. Any other shape is shown exactly
                            // as stored, and a null Duration gives an empty string.
                            string[] HrsMinatures = Duration.Split(':');
                            formattedDuration = Duration;
                            if (HrsMinatures.Length == 2)
                            {
                                formattedDuration = HrsMinatures[0] + " " + GetLocalizedValue("HRS", "hrs") + " " + HrsMinatures[1] + " " + GetLocalizedValue("Hr_Min_Minture_Part", "min");
                            }
                        }
                        StatisticsSummary = string.Format(template, ValidReadingCount, formattedDuration);
                        break;
                }
                // Runs for every type. For Off and TimeSliceSettings GetBpLoadSummary matches no
                // case, so BPLoadSummary becomes empty.
                BPLoadSummary = GetBpLoadSummary(this.StatisticType);
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                
                throw new LANDENEXViewModelException(ex);
            }
                   
        }

        /// <summary>
        /// Get the AsleepDip summary results
        /// </summary>      
        private void GetAsleepDip()
        {
            // The model reports 9999 for a dip it cannot calculate, and both the systolic and
            // diastolic values are checked against it.
            int NotCalculableValue = 9999;
            StatisticSummaryData statisticsdata = m_StatisticsModel.CalculateAsleepDip(ABPStudyDataHelper.Instance.BrachialBPDataReadings,
                                                                                       ABPStudyDataHelper.Instance.AwakeTime,
                                                                                       ABPStudyDataHelper.Instance.AsleepTime);
            StatisticSummaryData centralStatisticsdata = m_StatisticsModel.CalculateAsleepDip(ABPStudyDataHelper.Instance.CentralBPDataReadings,
                                                                                       ABPStudyDataHelper.Instance.AwakeTime,
                                                                                       ABPStudyDataHelper.Instance.AsleepTime);

            string bpSummary =  GetLocalizedValue("BrachialAsleepDipTemplate", "{0}% SYS and {1}% DIA reductions during sleep");
            string cSummary =   GetLocalizedValue("CentralAsleepDipTemplate", "\n{0}% cSYS and {1}% cDIA reductions during sleep");
            // Only backslash-n is replaced here, with no trailing space, unlike the BP load
            // templates.
            cSummary = cSummary.Replace("\\n", "\n");

            // The brachial sentence is written only when both dips are calculable; otherwise
            // AsleepDip becomes "--/--". The inner 9999 checks cannot be true inside this branch.
            if (statisticsdata.AsleepSystolicDip != NotCalculableValue &&
                statisticsdata.AsleepDiastolicDip != NotCalculableValue)
            {
                AsleepDip = string.Format(bpSummary,
                                        statisticsdata.AsleepSystolicDip == NotCalculableValue ? 0 : statisticsdata.AsleepSystolicDip,
                                        statisticsdata.AsleepDiastolicDip == NotCalculableValue ? 0 : statisticsdata.AsleepDiastolicDip);
            }
            else
            {
                AsleepDip = "--/--";
            }

            // The central sentence is appended only when both central dips are calculable, and it
            // begins with a line break. For example, "--/--" can be followed by a central line
            // even when the brachial dip failed.
            if (centralStatisticsdata.AsleepSystolicDip != NotCalculableValue &&
                centralStatisticsdata.AsleepDiastolicDip != NotCalculableValue)
            {
                AsleepDip = AsleepDip + string.Format(cSummary,
                                        centralStatisticsdata.AsleepSystolicDip == NotCalculableValue ? 0 : centralStatisticsdata.AsleepSystolicDip,
                                        centralStatisticsdata.AsleepDiastolicDip == NotCalculableValue ? 0 : centralStatisticsdata.AsleepDiastolicDip);
            }
        }

        /// <summary>
        /// Sets the summary for Morning Surge
        /// </summary>
        private void SetMorningSurgeSummary()
        {
            List<BPRecord> validReadings = new List<BPRecord>();
            // Brachial is used when both sources have morning surge enabled. If neither does, an
            // empty list goes to CalculateMorningSurge.
            if (LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.BrachialDataSource.MorningSurge)
            {
                validReadings = m_StatisticsModel.GetValidBpReadings(ABPStudyDataHelper.Instance.BrachialBPDataReadings,
                                                                     null,
                                                                     StatisticType.Overall);
            }
            else if (LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.CentralDataSource.MorningSurge)
            {
                validReadings = m_StatisticsModel.GetValidBpReadings(ABPStudyDataHelper.Instance.CentralBPDataReadings,
                                                                    null,
                                                                    StatisticType.Overall);
            }
            
            // The surge window runs from the study's asleep time to its awake time.
            TimeRange morningSurgeTimeRange = new TimeRange { DtStart = ABPStudyDataHelper.Instance.AsleepTime, DtEnd = ABPStudyDataHelper.Instance.AwakeTime };

            List<MorningSurge> surge = m_StatisticsModel.CalculateMorningSurge(validReadings, morningSurgeTimeRange);
            
            // A null result leaves MorningSurgeSummary as it was.
            if (surge != null)
            {
                LocalizationData localizationData = new LocalizationData();
                
                // An empty list means no day could be evaluated, so only the insufficient-data
                // text is shown.
                if (surge.Count == 0)
                {
                    string template = localizationData.GetLocalizedValue("MORNING_SURGE_TEMPLATE_INSUFFICIENT_DATA_FOR_SINGLE_DAY", "Insufficient data to calculate", typeof(Properties.Resources));
                    MorningSurgeSummary = template ;
                    
                }
                else
                {
                    MorningSurgeSummary = string.Empty;
                    int count = 1;
                    // A single day uses templates without a day number, so the text reads, for
                    // example, "12(mmHg)".
                    if (surge.Count == 1)
                    {
                        string singleDaytemplate;
                        singleDaytemplate = localizationData.GetLocalizedValue("MORNING_SURGE_TEMPLATE_FOR_SINGLE_DAY", "{0}(mmHg)", typeof(Properties.Resources));
                        string insufficientDaytemplate = localizationData.GetLocalizedValue("MORNING_SURGE_TEMPLATE_INSUFFICIENT_DATA_FOR_SINGLE_DAY", "Insufficient data to calculate", typeof(Properties.Resources));                                             
                        MorningSurgeSummary = surge[0].InsufficientData ? insufficientDaytemplate : string.Format(singleDaytemplate, surge[0].MornigSurgeValue.ToString()); 
                    }
                    else
                    {
                        // Each day gets its own line, and count advances for insufficient days
                        // too, so day numbers always match list positions. For example, "Day 1:
                        // 12(mmHg)" is followed by "Day 2: Insufficient data to calculate".
                        foreach (MorningSurge item in surge)
                        {
                            string template = localizationData.GetLocalizedValue("MORNING_SURGE_TEMPLATE", "Day {0}: {1}(mmHg)", typeof(Properties.Resources));
                            string insufficientidaytemplate = localizationData.GetLocalizedValue("MORNING_SURGE_TEMPLATE_INSUFFICIENT_DATA", "Day {0}: Insufficient data to calculate", typeof(Properties.Resources));                            
                            //Morning surge template
                            if (!item.InsufficientData)
                            {
                                MorningSurgeSummary = MorningSurgeSummary + string.Format(template, count++, item.MornigSurgeValue.ToString()) + "\n";
                            }
                            else //Morning surge template, insufficient data on specific day
                            {
                                MorningSurgeSummary = MorningSurgeSummary + string.Format(insufficientidaytemplate, count++) + "\n";
                            }
                        }
                    }

                    //Remove trailing newline character
                    if (MorningSurgeSummary.LastIndexOf("\n") == MorningSurgeSummary.Length - 1)
                    {
                        // Drops the newline added after the last day, so the text ends without an
                        // empty line.
                        MorningSurgeSummary = MorningSurgeSummary.Substring(0, MorningSurgeSummary.LastIndexOf("\n"));
                    }
                }
            }
        }

        /// <summary>
        /// Set Smoothness Index
        /// </summary>
        private void SetSmoothnessIndex()
        {
            try
            {
                List<BPRecord> validReadings = new List<BPRecord>();
                List<BPRecord> validComparisonReadings = new List<BPRecord>();
                // Brachial takes precedence over central. Current and comparison-study readings
                // come from the same source, so the index always compares like with like.
                if (LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.BrachialDataSource.SmoothnessIndex)
                {
                    validReadings = m_StatisticsModel.GetValidBpReadings(ABPStudyDataHelper.Instance.BrachialBPDataReadings,
                                                                         null,
                                                                         StatisticType.Overall);
                    validComparisonReadings = m_StatisticsModel.GetValidBpReadings(ABPStudyDataHelper.Instance.ComparisionStudyBrachialBPDataReadings,
                                                                         null,
                                                                         StatisticType.Overall);
                }
                else if (LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.CentralDataSource.SmoothnessIndex)
                {
                    validReadings = m_StatisticsModel.GetValidBpReadings(ABPStudyDataHelper.Instance.CentralBPDataReadings,
                                                                        null,
                                                                        StatisticType.Overall);
                    validComparisonReadings = m_StatisticsModel.GetValidBpReadings(ABPStudyDataHelper.Instance.ComparisionStudyCentralBPDataReadings,
                                                                        null,
                                                                        StatisticType.Overall);
                }

                // With neither source enabled, both lists are empty and the model decides the
                // outcome.
                SmoothnessIndex smoothnessIndex = m_StatisticsModel.CalculateSmoothnessIndex(validReadings, validComparisonReadings);
                LocalizationData localizationData = new LocalizationData();
                if (smoothnessIndex.SmoothnessIndexMessage == SmoothnessIndexMessage.None)
                {
                    string msgString = string.Empty;
                    // The reference-study suffix is added only when a comparison study date is
                    // set. The date uses the short date pattern of the current culture.
                    if (ABPStudyDataHelper.Instance.ComparisionStudyDate != DateTime.MinValue)
                    {
                        msgString = localizationData.GetLocalizedValue("ReferenceStudy", "ReferenceStudy", typeof(Properties.Resources));
                        msgString = string.Format(msgString, ABPStudyDataHelper.Instance.ComparisionStudyDate.ToString("d"));
                    }
                    SmoothnessIndex = smoothnessIndex.SmoothnessIndexValue.ToString() + " " + msgString;
                }
                else
                {
                    // Any message other than None has its enum name used both as the resource key
                    // and as the fallback text.
                    SmoothnessIndex =  localizationData.GetLocalizedValue(smoothnessIndex.SmoothnessIndexMessage.ToString(), smoothnessIndex.SmoothnessIndexMessage.ToString(), typeof(Properties.Resources)).ToString();
                }
                
            }
            catch (LANDENEXModelException)
            {
                throw;
            }           
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }

        /// <summary>
        /// Set AASI
        /// </summary>
        private void SetAASI()
        {
           List<BPRecord> validReadings;

            // The central readings are used when the static IsCentralAasiGraphSelected flag on
            // ABPMainDisplayViewModel is set, and the brachial readings otherwise. The whole study
            // is always used, regardless of this slice's range.
            validReadings = m_StatisticsModel.GetValidBpReadings(ABPMainDisplayViewModel.IsCentralAasiGraphSelected ?
                                                                ABPStudyDataHelper.Instance.CentralBPDataReadings: ABPStudyDataHelper.Instance.BrachialBPDataReadings,
                                                                null,
                                                                StatisticType.Overall);
           double aasi = m_StatisticsModel.CalculateAASI(validReadings);
           // NaN shows "Not Available", and values outside the open range 0 to 1 show "Unable to
           // report". For example, 0.45 is shown as-is, while 0 or 1.0 are rejected.
           AASI = double.IsNaN(aasi) ? GetLocalizedValue("NotAvailable", "Not Available") :
                (aasi <= 0 || aasi >= 1) ? GetLocalizedValue("AASI_Unable_To_Report", "Unable to report") :
                aasi.ToString();
        }

        /// <summary>
        /// Set visibility of BP readings summary columns
        /// </summary>
        private void SetColumnVisibility()
        {
            // Show Max, Min and their times in separate columns when the user control is showing on UI
            // Otherwise show max and min in separate columns only
            if (this.StatisticType == StatisticType.TimeSliceSettings)
            {
                MaxWithTimeVisibility = Visibility.Collapsed;
                MinWithTimeVisibility = Visibility.Collapsed;
                MaxWithoutTimeVisibility = Visibility.Visible;
                MinWithoutTimeVisibility = Visibility.Visible;

                // With no margin or border, the control renders flat in the TimeSliceSettings
                // layout.
                BorderMargin = new System.Windows.Thickness(0.0);
                BorderThickness = new System.Windows.Thickness(0.0);
            }
            else
            {
                MaxWithTimeVisibility = Visibility.Visible;
                MinWithTimeVisibility = Visibility.Visible;
                MaxWithoutTimeVisibility = Visibility.Collapsed;
                MinWithoutTimeVisibility = Visibility.Collapsed;

                BorderMargin = new System.Windows.Thickness(5.0);
                BorderThickness = new System.Windows.Thickness(1.0);
            }
        }

        /// <summary>
        /// Sets the Bp load summary for current study
        /// </summary>
        /// <param name="statisticType">The statistic type for which the summary is built.</param>
        /// <returns>formatted Bp load summary string</returns>
        private string GetBpLoadSummary(StatisticType statisticType)
        {
            // Stays empty for types with no matching case below.
            string bpLoadSummary = string.Empty;

            //Brachial
            StatisticsSummaryParameters summaryParameters = new StatisticsSummaryParameters()
            {
                Threshold = ABPStudyDataHelper.Instance.BrachialThreshold,
                AwakeTime = ABPStudyDataHelper.Instance.AwakeTime,
                AsleepTime = ABPStudyDataHelper.Instance.AsleepTime
            };

            // Brachial must be computed first, because the same parameters object is then changed
            // to the central threshold before the central call. Both calls use m_TimeRange and the
            // current StatisticType, not the statisticType argument.
            StatisticSummaryData summaryData = m_StatisticsModel.GetStatisticSummary(ABPStudyDataHelper.Instance.BrachialBPDataReadings,
                                                                                     m_TimeRange,
                                                                                     summaryParameters,
                                                                                     this.StatisticType);

            //Central
            summaryParameters.Threshold = ABPStudyDataHelper.Instance.CentralThreshold;
            StatisticSummaryData summaryDataCentral = m_StatisticsModel.GetStatisticSummary(ABPStudyDataHelper.Instance.CentralBPDataReadings,
                                                                                     m_TimeRange,
                                                                                     summaryParameters,
                                                                                     this.StatisticType);

            // The switch uses the argument, while the calculations above use this.StatisticType;
            // the only caller passes the same value for both.
            switch (statisticType)
            {
                case StatisticType.Overall:
                case StatisticType.Day:
                case StatisticType.Night:
                // A central threshold of -1 means none is configured, and then the central line is
                // left out. Overall, Day and Night require both awake and asleep central values.
                if(ABPStudyDataHelper.Instance.CentralThreshold.AwakeSystolic != -1 && ABPStudyDataHelper.Instance.CentralThreshold.AsleepSystolic != -1)
                {
                    // The text lists brachial SYS and DIA loads against awake and asleep limits,
                    // plus the central SYS load. Backslash-n plus space in localized text becomes
                    // a line break.
                    bpLoadSummary = string.Format(GetLocalizedValue("BPLoadTemplateForOverall", "{0}% of SYS readings > {1} mmHg awake and > {2} mmHg asleep \n {3}% of DIA readings > {4} mmHg awake and > {5} mmHg asleep \n {6}% of cSYS readings > {7} mmHg awake and > {8} mmHg asleep").Replace("\\n ", "\n"),
                        summaryData.PercentageOfRecordsAboveSystolicThreshold,
                        ABPStudyDataHelper.Instance.BrachialThreshold.AwakeSystolic,
                        ABPStudyDataHelper.Instance.BrachialThreshold.AsleepSystolic,
                        summaryData.PercentageOfRecordsAboveDiastolicThreshold,
                        ABPStudyDataHelper.Instance.BrachialThreshold.AwakeDiastolic,
                        ABPStudyDataHelper.Instance.BrachialThreshold.AsleepDiastolic,
                        summaryDataCentral.PercentageOfRecordsAboveSystolicThreshold,
                        ABPStudyDataHelper.Instance.CentralThreshold.AwakeSystolic,
                        ABPStudyDataHelper.Instance.CentralThreshold.AsleepSystolic);
                }
                else
                {
                    bpLoadSummary = string.Format(GetLocalizedValue("BPLoadTemplateForOverallWithoutCentral", "{0}% of SYS readings > {1} mmHg awake and > {2} mmHg asleep \n {3}% of DIA readings > {4} mmHg awake and > {5} mmHg asleep").Replace("\\n ", "\n"),
                        summaryData.PercentageOfRecordsAboveSystolicThreshold,
                        ABPStudyDataHelper.Instance.BrachialThreshold.AwakeSystolic,
                        ABPStudyDataHelper.Instance.BrachialThreshold.AsleepSystolic,
                        summaryData.PercentageOfRecordsAboveDiastolicThreshold,
                        ABPStudyDataHelper.Instance.BrachialThreshold.AwakeDiastolic,
                        ABPStudyDataHelper.Instance.BrachialThreshold.AsleepDiastolic);
                }
                       
                                         
                    
                    // These raw percentages feed the separate SystolicBpLoad and DiastolicBpLoad
                    // bindings. For Off and TimeSliceSettings they are left unchanged.
                    SystolicBpLoad = summaryData.PercentageOfRecordsAboveSystolicThreshold.ToString();
                    DiastolicBpLoad = summaryData.PercentageOfRecordsAboveDiastolicThreshold.ToString();

                    // AASI is refreshed on this path as well as from the settings handlers, so it
                    // follows a change of StatisticType.
                    ShowAASI();

                    break;

                case StatisticType.Awake:
                case StatisticType.Start:
                    SystolicBpLoad = summaryData.PercentageOfRecordsAboveSystolicThreshold.ToString();
                    DiastolicBpLoad = summaryData.PercentageOfRecordsAboveDiastolicThreshold.ToString();
                        
                    // Awake and Start compare against the awake limits, and only the awake central
                    // systolic value decides whether the central line appears.
                    if (ABPStudyDataHelper.Instance.CentralThreshold.AwakeSystolic != -1)
                    {
                        bpLoadSummary = string.Format(GetLocalizedValue("BPLoadTemplateForAwakeAsleepWithCentral", "{0}% of SYS readings > {1} mmHg \n {2}% of DIA readings > {3} mmHg \n {4}% of cSYS readings > {5} mmHg").Replace("\\n ", "\n"),
                            summaryData.PercentageOfRecordsAboveSystolicThreshold,
                            ABPStudyDataHelper.Instance.BrachialThreshold.AwakeSystolic,
                            summaryData.PercentageOfRecordsAboveDiastolicThreshold,
                            ABPStudyDataHelper.Instance.BrachialThreshold.AwakeDiastolic,
                            summaryDataCentral.PercentageOfRecordsAboveSystolicThreshold,
                            ABPStudyDataHelper.Instance.CentralThreshold.AwakeSystolic);
                    }
                    else
                    {
                        bpLoadSummary = string.Format(GetLocalizedValue("BPLoadTemplateForAwakeAsleep", "{0}% of SYS readings > {1} mmHg \n {2}% of DIA readings > {3} mmHg").Replace("\\n ", "\n"),
                            summaryData.PercentageOfRecordsAboveSystolicThreshold,
                            ABPStudyDataHelper.Instance.BrachialThreshold.AwakeSystolic,
                            summaryData.PercentageOfRecordsAboveDiastolicThreshold,
                            ABPStudyDataHelper.Instance.BrachialThreshold.AwakeDiastolic);
                    }
                    break;

                case StatisticType.Asleep:
                    SystolicBpLoad = summaryData.PercentageOfRecordsAboveSystolicThreshold.ToString();
                    DiastolicBpLoad = summaryData.PercentageOfRecordsAboveDiastolicThreshold.ToString();
 
                    // Asleep uses the asleep limits throughout, and only the asleep central
                    // systolic value decides whether the central line appears.
                    if (ABPStudyDataHelper.Instance.CentralThreshold.AsleepSystolic != -1)
                    {
                        bpLoadSummary = string.Format(GetLocalizedValue("BPLoadTemplateForAwakeAsleepWithCentral", "{0}% of SYS readings > {1} mmHg \n {2}% of DIA readings > {3} mmHg \n {4}% of cSYS readings > {5} mmHg").Replace("\\n ", "\n"),
                            summaryData.PercentageOfRecordsAboveSystolicThreshold,
                            ABPStudyDataHelper.Instance.BrachialThreshold.AsleepSystolic,
                            summaryData.PercentageOfRecordsAboveDiastolicThreshold,
                            ABPStudyDataHelper.Instance.BrachialThreshold.AsleepDiastolic,
                            summaryDataCentral.PercentageOfRecordsAboveSystolicThreshold,
                            ABPStudyDataHelper.Instance.CentralThreshold.AsleepSystolic);
                    }
                    else
                    {
                        bpLoadSummary = string.Format(GetLocalizedValue("BPLoadTemplateForAwakeAsleep", "{0}% of SYS readings > {1} mmHg \n {2}% of DIA readings > {3} mmHg").Replace("\\n ", "\n"),
                            summaryData.PercentageOfRecordsAboveSystolicThreshold,
                            ABPStudyDataHelper.Instance.BrachialThreshold.AsleepSystolic,
                        summaryData.PercentageOfRecordsAboveDiastolicThreshold,
                            ABPStudyDataHelper.Instance.BrachialThreshold.AsleepDiastolic);
                    }
                    break;
            }
            return bpLoadSummary;
        }

        /// <summary>
        /// Runs on each configuration change and once from Initialize. AASI visibility here depends
        /// on Overall only, while ShowAASI, reached through the chained call, also accepts Day and
        /// Night.
        /// </summary>
        void Configuration_SettingsUpdated(object sender, System.EventArgs e)
        {
            this.AASIVisibility = StatisticType == StatisticType.Overall &&
                LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.IsAASI ? Visibility.Visible : Visibility.Collapsed;

            // The coefficient of variation column is not driven by settings in the
            // TimeSliceSettings layout, so it keeps its existing value there.
            if (StatisticType != StatisticType.TimeSliceSettings)
            {
                CoefficientOfVariationVisibility = LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.IsCoefficientOfVariation ? Visibility.Visible : Visibility.Collapsed;
            }
            // Chained so that any configuration change also recomputes morning surge, smoothness
            // index and AASI.
            ABPStudy_SettingsUpdated(sender, e);
        }

        /// <summary>
        /// Invoked by the study helper's settings event and by the configuration handler. Each call
        /// repeats the morning surge, smoothness index and AASI calculations.
        /// </summary>
        void ABPStudy_SettingsUpdated(object sender, EventArgs e)
        {
            ShowMorningSurgeSummary();
            ShowSmoothnessIndex();
            ShowAASI();
        }

        /// <summary>
        /// Shows AASI
        /// </summary>
        private void ShowAASI()
        {
            // AASI is calculated only for Overall, Night and Day with the IsAASI option on; every
            // other case collapses it without calculating.
            if (StatisticType == StatisticType.Overall || StatisticType == StatisticType.Night || StatisticType == StatisticType.Day)
            {
                if (LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.IsAASI)
                {
                    AASIVisibility = Visibility.Visible;

                    SetAASI();
                }
                else
                {
                    AASIVisibility = Visibility.Collapsed;
                }
            }
            else
            {
                AASIVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Shows Smoothness Index
        /// </summary>
        private void ShowSmoothnessIndex()
        {
            // Needs all three: Overall type, a selected reference study and the smoothness index
            // option. Otherwise the value is hidden and not recalculated.
            if (StatisticType == StatisticType.Overall
                 && ABPStudyDataHelper.Instance.IsReferenceStudySelected
                 && LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.IsSmoothnessIndex)
            {
                SmoothnessIndexVisibility = Visibility.Visible;
                SetSmoothnessIndex();
            }
            else
            {
                SmoothnessIndexVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Shows Morning Surge Summary
        /// </summary>
        private void ShowMorningSurgeSummary()
        {
            // Only Overall with the morning surge option on computes the text; every other type
            // just hides it.
            if (StatisticType == StatisticType.Overall
        && LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.IsMorningSurge)
            {
                MorningSurgeVisibility = Visibility.Visible;
                SetMorningSurgeSummary();
            }
            else
            {
                MorningSurgeVisibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Passes the key, the fallback text and the Properties.Resources type to LocalizationData.
        /// The instance is created on demand if it is still null.
        /// </summary>
        private string GetLocalizedValue(string key, string defaultValue)
        {
            if(m_TranslationData == null)
            {
                m_TranslationData = new LocalizationData();
            }
                
            return   m_TranslationData.GetLocalizedValue(key, defaultValue, typeof(Properties.Resources)); 
        }

        #endregion

        #region IDisposable implementation
        /// <summary>
        /// Removes the handlers from both singletons, which otherwise keep this instance alive and
        /// keep recalculating it on every settings event. Callers should dispose each instance once
        /// it is no longer shown.
        /// </summary>
        public void Dispose()
        {
            LandenexConfiguration.Instance.SettingsUpdated -= Configuration_SettingsUpdated;
            ABPStudyDataHelper.Instance.SettingsUpdated -= ABPStudy_SettingsUpdated;
            LandenexConfiguration.Instance.SettingsUpdated -= Instance_SettingsUpdated;
        }
        #endregion

    }
}
