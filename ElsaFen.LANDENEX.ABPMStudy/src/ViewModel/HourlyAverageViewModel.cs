/*
 * Computes hourly averages of the open study's untagged readings, and of a reference study when
 * one is loaded in the shared ABPStudyDataHelper, handing both to HourlyAverageCalculator. After
 * each recalculation it builds systolic and diastolic threshold lines with one point per hour row,
 * taking the awake or asleep threshold from the helper's awake and asleep times. It then raises
 * Refresh and calls ResetExportButtonState so the view redraws. The graph mode is a single
 * HAGraphType with three bool views over it. Picking a reference study through CompareCommand
 * stores it in the helper, recalculates and switches to the both-studies mode. Dispose detaches
 * from the static legend event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.WindowLauncher;
using ElsaFen.LANDENEX.ABPMStudy.Properties;
using ElsaFen.LANDENEX.ABPMStudy.View;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// View model of the hourly averages tab: the averages per clock hour of the open study, optionally compared with a
    /// reference study of the same patient (both studies, or their difference), with the threshold lines.
    /// </summary>
    public class HourlyAverageViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// The order here is the legend order, and each key's name serves as both the entry's key
        /// and its label.
        /// </summary>
        private static readonly ColorLabel[] LegendKeys =
        {
            ColorLabel.sysBPLine, ColorLabel.diaBPLine, ColorLabel.BrachialHeartRateLine, ColorLabel.MAPLine, ColorLabel.PPLine,
            ColorLabel.PPRLine, ColorLabel.CentralSysApplanationLine, ColorLabel.CentralDiaApplanationLine,
            ColorLabel.CentralPulsePressureApplanationLine, ColorLabel.ThresholdLine
        };

        /// <summary>
        /// When false, legend entries whose name starts with "Central" start unchecked.
        /// </summary>
        private readonly bool m_HasCentral;
        private IList<HourlyAverage> m_HourlyAverageList;
        private HourlyAverage m_SelectedHour;
        private HAGraphType m_HourlyGraphType = HAGraphType.Hourly;
        private DateTime m_ReferenceStudy;

        public HourlyAverageViewModel(bool hasCentralBloodPressure)
        {
            m_HasCentral = hasCentralBloodPressure;
            CompareCommand = new RelayCommand(p => ExecuteCompareCommand());
            // Every line has a legend entry; central lines are shown only for a study with central pressures.
            LegendColors = LegendKeys
                .Select(k => new LegendDetail
                {
                    Key = k.ToString(),
                    LegendName = k.ToString(),
                    LegendColor = LandenexChart.GetColor(k),
                    IsChecked = m_HasCentral || !k.ToString().StartsWith("Central", StringComparison.Ordinal),
                    NotifyCheckUnCheck = true
                })
                .ToList();
            // IsCheckValueChanged is a static event, so it keeps a reference to this view model
            // until Dispose removes the handler.
            LegendDetail.IsCheckValueChanged += OnLegendCheckChanged;
            // Runs before any view can have subscribed, so this first Refresh reaches no handler;
            // the view reads the lists once it is bound.
            RefreshHourlyAveragePage();
        }

        public event EventHandler Refresh;

        /// <summary>Gets or sets what is called when the shown data changes.</summary>
        public Action ResetExportButtonState { get; set; }

        /// <summary>Gets the command that picks a reference study.</summary>
        public RelayCommand CompareCommand { get; private set; }

        public IList<HourlyAverage> HourlyAverageList
        {
            get { return m_HourlyAverageList; }
            private set { SetProperty(ref m_HourlyAverageList, value, () => HourlyAverageList); }
        }

        public HourlyAverage SelectedHour
        {
            get { return m_SelectedHour; }
            set { SetProperty(ref m_SelectedHour, value, () => SelectedHour); }
        }

        public HAGraphType HourlyGraphType
        {
            get { return m_HourlyGraphType; }
            set
            {
                // The three bool properties are notified as well, so bound controls follow a mode
                // change made in code, such as the switch to Both after a comparison.
                SetProperty(ref m_HourlyGraphType, value, () => HourlyGraphType);
                NotifyPropertyChange("HourlyAverageSelected");
                NotifyPropertyChange("BothStudiesSelected");
                NotifyPropertyChange("DifferenceSelected");
            }
        }

        public bool HourlyAverageSelected
        {
            get { return HourlyGraphType == HAGraphType.Hourly; }
            // Setting false is ignored, so clearing one option never leaves no mode selected; the
            // same holds for the two properties below.
            set { if (value) HourlyGraphType = HAGraphType.Hourly; }
        }

        public bool BothStudiesSelected
        {
            get { return HourlyGraphType == HAGraphType.Both; }
            set { if (value) HourlyGraphType = HAGraphType.Both; }
        }

        public bool DifferenceSelected
        {
            get { return HourlyGraphType == HAGraphType.Difference; }
            set { if (value) HourlyGraphType = HAGraphType.Difference; }
        }

        /// <summary>Gets a value indicating whether a reference study is loaded.</summary>
        public bool IsReferenceStudySelected
        {
            // Read straight from the shared helper; the compare command raises the change
            // notification for it by hand.
            get { return ABPStudyDataHelper.Instance.IsReferenceStudySelected; }
        }

        /// <summary>Gets or sets the date of the reference study.</summary>
        public DateTime ReferenceStudy
        {
            get { return m_ReferenceStudy; }
            set { SetProperty(ref m_ReferenceStudy, value, () => ReferenceStudy); }
        }

        public IEnumerable<LegendDetail> LegendColors { get; private set; }

        public IEnumerable<ChartData> SysthresholdList { get; private set; }

        public IEnumerable<ChartData> DiathresholdList { get; private set; }

        /// <summary>
        /// The hourly averages of the given readings (and of the loaded reference study): 24 hours, then all readings.
        /// </summary>
        public IList<HourlyAverage> CalculateData(IList<BPDataReading> readings)
        {
            var helper = ABPStudyDataHelper.Instance;
            // Reference readings are passed only while the helper flags a reference study;
            // otherwise the calculator gets null for both.
            var reference = helper.IsReferenceStudySelected ? helper.ComparisionStudyBrachialBPDataReadings : null;
            var referenceCentral = helper.IsReferenceStudySelected ? helper.ComparisionStudyCentralBPDataReadings : null;
            return HourlyAverageCalculator.Calculate(readings, reference, referenceCentral, m_HasCentral);
        }

        /// <summary>
        /// Recalculates the averages and threshold lines from the open study.
        /// </summary>
        public void RefreshHourlyAveragePage()
        {
            var helper = ABPStudyDataHelper.Instance;
            // Tagged readings are left out of the averages; with no study data the list is empty
            // rather than null.
            var readings = helper.BPData == null ? new List<BPDataReading>() : helper.BPData.Where(p => !p.IsTagged).ToList();
            HourlyAverageList = CalculateData(readings);
            if (helper.IsReferenceStudySelected)
            {
                // Without a reference study, ReferenceStudy keeps its previous value.
                ReferenceStudy = helper.ComparisionStudyDate;
            }

            // A missing brachial threshold falls back to a default BPThreshold.
            var threshold = helper.BrachialThreshold ?? new BPThreshold();
            // These two lists raise no change notification, so the view picks them up on the
            // Refresh raised below.
            SysthresholdList = GetThresholdLine(threshold.AwakeSystolic, threshold.AsleepSystolic);
            DiathresholdList = GetThresholdLine(threshold.AwakeDiastolic, threshold.AsleepDiastolic);
            Refresh?.Invoke(this, EventArgs.Empty);
            ResetExportButtonState?.Invoke();
        }

        /// <summary>
        /// Selects the first hour that holds readings.
        /// </summary>
        public void SetSelectedGraphData()
        {
            // Null when the list is null or no hour holds a reading.
            SelectedHour = HourlyAverageList == null ? null : HourlyAverageList.FirstOrDefault(p => p.IsValidReading);
        }

        public void Dispose()
        {
            LegendDetail.IsCheckValueChanged -= OnLegendCheckChanged;
            // Dropping all Refresh subscribers keeps the view from being held by this object.
            Refresh = null;
            HourlyAverageList = null;
        }

        private void OnLegendCheckChanged(object sender, EventArgs e)
        {
            // The static event fires for every LegendDetail instance, so only this model's own
            // entries trigger a redraw.
            if (LegendColors.Contains(sender as LegendDetail))
            {
                Refresh?.Invoke(this, EventArgs.Empty);
            }
        }

        private IEnumerable<ChartData> GetThresholdLine(int awakeThreshold, int asleepThreshold)
        {
            var helper = ABPStudyDataHelper.Instance;
            var line = new List<ChartData>();
            if (HourlyAverageList == null)
            {
                return line;
            }

            // One point per row: X is the hour's OLE Automation date and Y is the awake or asleep
            // value. With an awake threshold of 135 and an asleep threshold of 120, an hour judged
            // asleep gets Y = 120.
            foreach (var hour in HourlyAverageList)
            {
                bool isAwake = HelperFunctions.IsAwake(helper.AwakeTime, helper.AsleepTime, hour.HourDate);
                line.Add(new ChartData { X = hour.HourDate.ToOADate(), Y = isAwake ? awakeThreshold : asleepThreshold, IsAwake = isAwake });
            }

            return line;
        }

        private void ExecuteCompareCommand()
        {
            var compareStudy = new CompareStudyViewModel();
            // Returns without opening the dialog when the compare model reports itself invalid.
            if (!compareStudy.IsValid)
            {
                return;
            }

            var title = new LocalizationData("CompareStudy", "Compare Study", typeof(Resources));
            new ChildWindowLauncherFacade().LaunchChildWindow(title.Value.ToString(), compareStudy, new CompareStudyView());
            // Cancel or no selection leaves the current reference study untouched.
            if (compareStudy.Result != DialogResult.OK || compareStudy.SelectedStudy == null)
            {
                return;
            }

            var program = new ABPMStudyModel().GetPatientBPbyPatientProgram(compareStudy.SelectedStudy.PatientProgramId);
            var helper = ABPStudyDataHelper.Instance;
            // The reference study's date is its earliest brachial reading date, or
            // DateTime.MinValue when it has no readings.
            var firstReading = program.BrachialBPData.Select(p => p.ReadingDate.StringToDate()).DefaultIfEmpty(DateTime.MinValue).Min();
            helper.SetComparisionStudyData(firstReading, program.BrachialBPData.ToList(), program.CentralBPData.ToList());
            // The flag is set after the data is stored, and its change is raised by hand because
            // the property only reads the helper.
            helper.IsReferenceStudySelected = true;
            NotifyPropertyChange("IsReferenceStudySelected");
            RefreshHourlyAveragePage();
            // The mode is switched after recalculation, so the graph redraws in the both-studies
            // mode with the new data.
            HourlyGraphType = HAGraphType.Both;
        }
    }
}
