/*
 * Builds the blood-pressure load statistics for one study and the threshold labels and colours a
 * chart view binds to. The constructor reads the shared study data once and fills six summaries:
 * overall, awake and asleep, for brachial and then central readings. It then formats the threshold
 * texts and picks the colours. It also subscribes to configuration changes. Each change re-applies
 * only the colours and raises ConfigurationUpdated, so the summaries and threshold texts keep
 * their constructor values.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.ABPMStudy.Properties;
using System.Windows.Media;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using System.Linq;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    public class StatisticsBPLoadChartsViewModel : ViewModelBase
    {
        /// <summary>
        /// The six summaries and eight threshold strings are plain auto-properties. They are
        /// written once during construction and raise no change notice of their own.
        /// </summary>
        public StatisticSummaryData OverallSummaryData { get; set; }
        public StatisticSummaryData AwakeSummaryData { get; set; }
        public StatisticSummaryData AsleepSummaryData { get; set; }
        public StatisticSummaryData OverallCentralSummaryData { get; set; }
        public StatisticSummaryData AwakeCentralSummaryData { get; set; }
        public StatisticSummaryData AsleepCentralSummaryData { get; set; }
        public string BrachialAwakeSystolicThreshold { get; set; }
        public string BrachialAwakeDiastolicThreshold { get; set; }
        public string BrachialAsleepSystolicThreshold { get; set; }
        public string BrachialAsleepDiastolicThreshold { get; set; }
        public string CentralAwakeSystolicThreshold { get; set; }
        public string CentralAwakeDiastolicThreshold { get; set; }
        public string CentralAsleepSystolicThreshold { get; set; }
        public string CentralAsleepDiastolicThreshold { get; set; }

        /// <summary>
        /// Backing fields for the four colour properties below. Their setters go through
        /// SetProperty, so colours can be swapped after the view has bound to them.
        /// </summary>
        private SolidColorBrush m_AboveThresholdColor;
        private SolidColorBrush m_BelowThresholdColor;
        private SolidColorBrush m_CentralAboveThresholdColor;
        private SolidColorBrush m_CentralBelowThresholdColor;

        public SolidColorBrush BrachialAboveThresholdColor
        {
            get { return m_AboveThresholdColor; }
            set { SetProperty(ref m_AboveThresholdColor, value, () => BrachialAboveThresholdColor); }
        }

        public SolidColorBrush BrachialBelowThresholdColor
        {
            get { return m_BelowThresholdColor; }
            set { SetProperty(ref m_BelowThresholdColor, value, () => BrachialBelowThresholdColor); }
        }

        public SolidColorBrush CentralAboveThresholdColor
        {
            get { return m_CentralAboveThresholdColor; }
            set { SetProperty(ref m_CentralAboveThresholdColor, value, () => CentralAboveThresholdColor); }
        }

        public SolidColorBrush CentralBelowThresholdColor
        {
            get { return m_CentralBelowThresholdColor; }
            set { SetProperty(ref m_CentralBelowThresholdColor, value, () => CentralBelowThresholdColor); }
        }

        public StatisticsBPLoadChartsViewModel()
        {
            // The constructor subscribes to settings changes here. From then on, every settings
            // update re-runs SetThresholdColors for this instance.
            LandenexConfiguration.Instance.SettingsUpdated += Configuration_SettingsUpdated;

            StatisticsCalculationsModel model = new StatisticsCalculationsModel();

            // One parameter object carries the brachial threshold and the wake and sleep times
            // into all three brachial summaries.
            StatisticsSummaryParameters colParam = new StatisticsSummaryParameters() { Threshold = ABPStudyDataHelper.Instance.BrachialThreshold, AwakeTime = ABPStudyDataHelper.Instance.AwakeTime, AsleepTime = ABPStudyDataHelper.Instance.AsleepTime };
            // Overall summaries pass no time range, so they are not limited to the waking or
            // sleeping window.
            OverallSummaryData = model.GetStatisticSummary(ABPStudyDataHelper.Instance.BrachialBPDataReadings, null, colParam, StatisticType.Overall);

            TimeRange awake = new TimeRange() { DtStart = ABPStudyDataHelper.Instance.AwakeTime, DtEnd = ABPStudyDataHelper.Instance.AsleepTime };
            AwakeSummaryData = model.GetStatisticSummary(ABPStudyDataHelper.Instance.BrachialBPDataReadings, awake, colParam, StatisticType.Awake);

            // The asleep range uses the same two boundary times as the awake range but in reverse
            // order. It starts at sleep time and ends at wake time.
            TimeRange asleep = new TimeRange() { DtStart = ABPStudyDataHelper.Instance.AsleepTime, DtEnd = ABPStudyDataHelper.Instance.AwakeTime };
            AsleepSummaryData = model.GetStatisticSummary(ABPStudyDataHelper.Instance.BrachialBPDataReadings, asleep, colParam, StatisticType.Asleep);

            // The shared parameter object is switched to the central threshold only after the
            // three brachial summaries are computed. Moving this line earlier would give the
            // brachial summaries the central threshold.
            colParam.Threshold = ABPStudyDataHelper.Instance.CentralThreshold;
            OverallCentralSummaryData = model.GetStatisticSummary(ABPStudyDataHelper.Instance.CentralBPDataReadings, null, colParam, StatisticType.Overall);
            AwakeCentralSummaryData = model.GetStatisticSummary(ABPStudyDataHelper.Instance.CentralBPDataReadings, awake, colParam, StatisticType.Awake);
            AsleepCentralSummaryData = model.GetStatisticSummary(ABPStudyDataHelper.Instance.CentralBPDataReadings, asleep, colParam, StatisticType.Asleep);

            SetThresholdValues();
            SetThresholdColors();
        }

        /// <summary>
        /// Builds display text as the threshold number, a space and the localized pressure unit.
        /// For example, an awake systolic threshold of 135 becomes "135 " followed by the unit.
        /// </summary>
        private void SetThresholdValues()
        {
            LocalizationData localizationData = new LocalizationData();
            string mmHg = localizationData.GetLocalizedValue("MMHG", "mmHg", typeof(Resources));

            var ab = ABPStudyDataHelper.Instance.BrachialThreshold;

            BrachialAwakeSystolicThreshold = ab.AwakeSystolic.ToString() + " " + mmHg;
            BrachialAwakeDiastolicThreshold = ab.AwakeDiastolic.ToString() + " " + mmHg;
            BrachialAsleepSystolicThreshold = ab.AsleepSystolic.ToString() + " " + mmHg;
            BrachialAsleepDiastolicThreshold = ab.AsleepDiastolic.ToString() + " " + mmHg;

            // Only central systolic thresholds are formatted. A value of -1 or lower is shown as
            // "--" followed by the unit instead of a number.
            CentralAwakeSystolicThreshold = ABPStudyDataHelper.Instance.CentralThreshold.AwakeSystolic > -1 ? ABPStudyDataHelper.Instance.CentralThreshold.AwakeSystolic.ToString() : "--";
            CentralAwakeSystolicThreshold = CentralAwakeSystolicThreshold + " " + mmHg;
            CentralAsleepSystolicThreshold = ABPStudyDataHelper.Instance.CentralThreshold.AsleepSystolic > -1 ? ABPStudyDataHelper.Instance.CentralThreshold.AsleepSystolic.ToString() : "--";
            CentralAsleepSystolicThreshold = CentralAsleepSystolicThreshold + " " + mmHg;
        }

        /// <summary>
        /// Sets red for above the threshold and green for below it as defaults. It then replaces
        /// them with the configured entries labelled AboveThreshold and BelowThreshold. A label
        /// with no matching entry keeps its default.
        /// </summary>
        public void SetThresholdColors()
        {
            BrachialAboveThresholdColor = new SolidColorBrush(Colors.Red);
            BrachialBelowThresholdColor = new SolidColorBrush(Colors.Green);
            CentralAboveThresholdColor = new SolidColorBrush(Colors.Red);
            CentralBelowThresholdColor = new SolidColorBrush(Colors.Green);

            // The first entry whose label matches supplies both the brachial and the central
            // brush. Any later duplicates are ignored.
            ColorContainer color = LandenexConfiguration.Instance.LandenexDisplay.DisplayABPGraphContainer.ColorList.FirstOrDefault(x => x.Label == Helper.ColorLabel.AboveThreshold.ToString());
            if (color != null)
            {
                BrachialAboveThresholdColor = color.BrachialBrush;
                CentralAboveThresholdColor = color.CentralBrush;
            }

            color = LandenexConfiguration.Instance.LandenexDisplay.DisplayABPGraphContainer.ColorList.FirstOrDefault(x => x.Label == Helper.ColorLabel.BelowThreshold.ToString());
            if (color != null)
            {
                BrachialBelowThresholdColor = color.BrachialBrush;
                CentralBelowThresholdColor = color.CentralBrush;
            }
        }

        #region Events
        /// <summary>
        /// Raised after each configuration change, once the colours have been re-applied.
        /// </summary>
        public event System.EventHandler ConfigurationUpdated;

        /// <summary>
        /// Colours are refreshed before ConfigurationUpdated is raised. Listeners therefore already
        /// see the new brushes when they handle the event.
        /// </summary>
        private void Configuration_SettingsUpdated(object sender, System.EventArgs e)
        {
            SetThresholdColors();
            OnConfigurationUpdated(new System.EventArgs());
        }

        /// <summary>
        /// Passes the given arguments on with this view model as the sender. Nothing happens when
        /// no handler is attached.
        /// </summary>
        public void OnConfigurationUpdated(System.EventArgs e)
        {
            ConfigurationUpdated?.Invoke(this, e);
        }
        #endregion
    }
}
