/*
 * Drives the statistics screen. It offers three localized modes and swaps Content to the matching
 * child view model whenever the selected mode is set. Each selection first raises
 * StatisticsModeSelectionEvent, then refreshes the study's BP records, then loads the view. The
 * additional-periods and load-chart view models are created once and reused, while the overview is
 * rebuilt on every selection. Because the constructor already selects Overview, that first
 * selection raises the event before any outside code can subscribe.
 */
using System.Collections.Generic;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ABPMStudy.Properties;
using System;
using System.Linq.Expressions;
namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    public class StatisticsViewModel : ViewModelBase
    {
        #region Event Handler

        /// <summary>
        /// Statistics Modes Selection event handler
        /// </summary>
        /// <param name="statisticsMode"></param>
        public delegate void StatisticsModeSelectionEventHandler(StatisticsMode statisticsMode);

        /// <summary>
        /// Event for Statistics Modes Selection
        /// </summary>
        public event StatisticsModeSelectionEventHandler StatisticsModeSelectionEvent;

        #endregion

        #region Fields

        /// <summary>
        /// StatisticsOverviewViewModel
        /// </summary>
        private StatisticsOverviewViewModel m_StatisticsOverviewViewModel;

        /// <summary>
        /// StatisticsAdditionalTimePeriodsViewModel
        /// </summary>
        private StatisticsAdditionalTimePeriodsViewModel m_StatisticsAdditionalTimePeriodsViewModel;

        /// <summary>
        /// StatisticsBPLoadChartsViewModel
        /// </summary>
        private StatisticsBPLoadChartsViewModel m_StatisticsBPLoadChartsViewModel;

        /// <summary>
        /// SelectedStatisticsMode
        /// </summary>
        private StatisticsMode m_SelectedStatisticsMode;

        /// <summary>
        /// Content
        /// </summary>
        private object m_Content;

        #endregion

        #region Properties

        /// <summary>
        /// Statistics Mode Collection including Overview, Additional Time Periods and BP Load Charts
        /// </summary>
        public IDictionary<StatisticsMode, string> StatisticsModeCollection { get; private set; }

        /// <summary>
        /// Selected Statistics Mode
        /// </summary>
        public StatisticsMode SelectedStatisticsMode
        {
            get
            {
                return m_SelectedStatisticsMode;
            }
            set
            {
                // The event and the reload run on every assignment, including one that repeats the
                // current mode, because SetProperty's result is not checked.
                SetProperty(ref m_SelectedStatisticsMode, value, () => SelectedStatisticsMode);
                // Listeners are told before the content is rebuilt, so at that moment they see the
                // new mode but the old Content.
                StatisticsModeSelectionEvent?.Invoke(value);
                LoadSelectedStatisticView();
            }
        }

        /// <summary>
        /// HelpId
        /// </summary>
        public override string HelpId
        {
            // The help ID follows the type of the current content; any other content, including
            // null, gets the fallback ID.
            get
            {
                if (this.Content is StatisticsOverviewViewModel)
                {
                    return "00082";
                }
                else if (this.Content is StatisticsAdditionalTimePeriodsViewModel)
                {
                    return "00080";
                }
                else if (this.Content is StatisticsBPLoadChartsViewModel)
                {
                    return "00081";
                }

                return "00001";
            }
        }

        /// <summary>
        /// Get or Set the Content
        /// </summary>
        public object Content
        {
            get
            {
                return m_Content;
            }
            set
            {
                SetProperty(ref m_Content, value, () => Content);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// StatisticsViewModel
        /// </summary>
        public StatisticsViewModel()
        {
            // An ABPMStudyModel is constructed and not kept, so only its constructor's effects
            // remain, and they happen before the first mode is loaded.
            new ABPMStudyModel();
            LoadStatisticsModeCollection();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Load Statistics Mode Collection
        /// </summary>
        private void LoadStatisticsModeCollection()
        {           
                // Each label is translated from this assembly's Resources, with the key itself as
                // the fallback text.
                string OverviewMode = LocalizationManager.Instance().Translate("OverviewMode","OverviewMode", typeof(Resources)).ToString();
                string AdditionalTimePeriodsMode = LocalizationManager.Instance().Translate("AdditionalTimePeriodsMode", "AdditionalTimePeriodsMode", typeof(Resources)).ToString();
                string BPLoadChartsMode = LocalizationManager.Instance().Translate("BPLoadChartsMode", "BPLoadChartsMode", typeof(Resources)).ToString();

                // Keyed by mode, so each mode has exactly one label; the whole dictionary is
                // replaced rather than modified.
                StatisticsModeCollection = new Dictionary<StatisticsMode, string>()
                {
                    { StatisticsMode.Overview, OverviewMode },
                    { StatisticsMode.AdditionalTimePeriods, AdditionalTimePeriodsMode },
                    { StatisticsMode.BPLoadCharts, BPLoadChartsMode }
                };           
            // Assigned through the property rather than the field, so this raises the event,
            // updates the records and loads the first content.
            SelectedStatisticsMode = StatisticsMode.Overview;
        }

        /// <summary>
        /// Load Selected StatisticView
        /// </summary>
        private void LoadSelectedStatisticView()
        {
            try
            {
                // Records are refreshed on every mode switch, before any child view model is
                // created or shown.
                ABPStudyDataHelper.Instance.UpdateBPRecords();
                switch (m_SelectedStatisticsMode)
                {
                    case StatisticsMode.Overview:
                        // A new overview is built on every selection and reads the awake and
                        // asleep times that were just refreshed.
                        m_StatisticsOverviewViewModel = new StatisticsOverviewViewModel();
                        this.Content = m_StatisticsOverviewViewModel;
                        break;

                    case StatisticsMode.AdditionalTimePeriods:
                        // Created on the first selection of this mode and kept for all later ones.
                        if (m_StatisticsAdditionalTimePeriodsViewModel == null)
                        {
                            m_StatisticsAdditionalTimePeriodsViewModel = new StatisticsAdditionalTimePeriodsViewModel();
                        }

                        this.Content = m_StatisticsAdditionalTimePeriodsViewModel;
                        break;

                    case StatisticsMode.BPLoadCharts:
                        // Same lazy creation as the additional-periods view model: built once,
                        // then reused.
                        if (m_StatisticsBPLoadChartsViewModel == null)
                        {
                            m_StatisticsBPLoadChartsViewModel = new StatisticsBPLoadChartsViewModel();
                        }

                        this.Content = m_StatisticsBPLoadChartsViewModel;
                        break;

                    default:
                        // Reached only for values outside the three listed modes; unlike the
                        // Overview case, it reuses an existing overview instead of rebuilding it.
                        if (m_StatisticsOverviewViewModel == null)
                        {
                            m_StatisticsOverviewViewModel = new StatisticsOverviewViewModel();
                        }
                        this.Content = m_StatisticsOverviewViewModel;
                        break;
                }
            }
            catch (LANDENEXModelException)
            {
                // Model exceptions pass through unchanged; all others, including failures from
                // UpdateBPRecords or a child constructor, are wrapped in LANDENEXViewModelException.
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }

        #endregion
    }
}
