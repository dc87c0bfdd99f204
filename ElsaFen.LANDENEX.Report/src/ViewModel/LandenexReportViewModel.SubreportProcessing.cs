/*
 * Supplies the data behind each subreport of the LANDENEX report while it renders. The report
 * viewer raises SubreportProcessing once per subreport instance. The handler switches on
 * e.ReportPath and adds ReportDataSource objects whose names have to match the dataset names
 * inside that subreport definition; a path with no case gets no data at all. Values come from the
 * view model's _statistics and _landenexEditedBp fields, from the shared
 * ABPStudyDataHelper.Instance singleton, and from model objects created fresh on each call. The
 * layouts are loaded separately with LoadSubreportDefinition under names this switch tests, such
 * as SummaryPage and StatisticsPage.
 */
namespace ElsaFen.LANDENEX.Report.ViewModel
{
    #region ElsaFen Using Directives

    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Microsoft.Reporting.WinForms;
    using ReportViewer = Microsoft.Reporting.WinForms.ReportViewer;

    using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
    using ElsaFen.LANDENEX.DataComponents;
    using ElsaFen.LANDENEX.Helper;
    using ElsaFen.LANDENEX.Localization;
    using ElsaFen.LANDENEX.Logger;
    using ElsaFen.LANDENEX.MessageBoxDialog;
    using ElsaFen.LANDENEX.Model;
    using ElsaFen.LANDENEX.Report.Model;
    using ElsaFen.LANDENEX.Report.Properties;
    using ElsaFen.LANDENEX.ViewModelHelper;
    using ElsaFen.LANDENEX.WhiteLabel;

    using Utility = ElsaFen.LANDENEX.Report.Model.Utility;

    #endregion
    /// <summary>
    ///     View model for ABPM Reporting Module
    /// </summary>
    public partial class LandenexReportViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        ///     Supplies the data sources requested by each subreport
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            // Everything runs inside one try, so any failure while building a data source reaches
            // the caller as one of the two exception types handled at the end.
            try
            {
                // ReportPath is the subreport name as referenced from the main report; a switch on
                // a string compares exactly and is case-sensitive.
                switch (e.ReportPath)
                {
                    case "SummaryPage":
                        // The value 255 is kept only when MonitorConfigurationSettings is null,
                        // and the test below treats it as the no-settings case.
                        var cbpStatus = (CbpEnableAndSetupStatus)(byte.MaxValue);
                        if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings != null)
                        {
                            // Enum.Parse throws on a null or unrecognized IsIncludeCbpStatus
                            // string; the outer catch wraps that in a LANDENEXViewModelException.
                            cbpStatus = (CbpEnableAndSetupStatus)Enum.Parse(typeof(CbpEnableAndSetupStatus), ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.IsIncludeCbpStatus);
                        }                          
                        var hasCbpSetUp = false;                      
                        // Central columns count as set up when the status is Enabled, or when
                        // there were no settings (255) but central readings exist. Example:
                        // settings null and 3 central readings gives true; settings null and a
                        // null or empty reading list gives false.
                        if (cbpStatus == CbpEnableAndSetupStatus.Enabled || ((int)cbpStatus == byte.MaxValue && ABPStudyDataHelper.Instance.CentralBPDataReadings != null && ABPStudyDataHelper.Instance.CentralBPDataReadings.Count > 0))
                        {
                            hasCbpSetUp = true;
                        }
                        var landenexStatistics = _statistics.GetStatisticses();
                        // Without central setup, every row's central fields are overwritten:
                        // samples become blank and each central maximum becomes '--', so the table
                        // prints placeholders instead of central values.
                        if (!hasCbpSetUp)
                        {
                            foreach (var landenexS in landenexStatistics)
                            {
                                landenexS.CSamples = string.Empty;
                                landenexS.CSysMax = "--";
                                landenexS.CDiaMax = "--";
                                landenexS.CPPMax = "--";
                                landenexS.CAIXMax = "--";
                                landenexS.CAIX75Max = "--";
                                landenexS.CAPMax = "--";
                                landenexS.CMAPMax = "--";
                            }
                        }
                        // The source is registered after the blanking, so the subreport binds the
                        // altered rows.
                        e.DataSources.Add(new ReportDataSource("dsLANDENEXReport", landenexStatistics));
                        break;
                    case "StatisticsPage":
                    // Both subreport paths receive the same four sources (overall, awake, asleep,
                    // white coat) under the same dataset names.
                    case "LandenexCentralStatistics":
                        e.DataSources.Add(new ReportDataSource(
                            "dsABPMStatistics",
                            _statistics.GetLandenexStatistics(StatisticType.Overall)));
                        e.DataSources.Add(new ReportDataSource(
                            "dsABPMStatisticsAwake",
                            _statistics.GetLandenexStatistics(StatisticType.Awake)));
                        e.DataSources.Add(new ReportDataSource(
                            "dsABPMStatisticsAsleep",
                            _statistics.GetLandenexStatistics(StatisticType.Asleep)));
                        e.DataSources.Add(new ReportDataSource(
                            "dsABPMStatisticsWhiteCoat",
                            _statistics.GetLandenexStatistics(StatisticType.WhiteCoat)));
                        break;
                    case "AdditionalTimePeriodPage":
                        // Each configured period i becomes a source named
                        // dsAdditionalTimePeriod_i, so the subreport must use datasets with these
                        // indexed names.
                        for (var i = 0; i < ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods.Count; i++)
                        {
                            // Periods are stored as times of day, so each one is placed on today's
                            // date to form a TimeRange, taking only hours, minutes and seconds.
                            // Example: start 08:30:00 and end 10:00:00 become today 08:30 to today
                            // 10:00.
                            var timeRange = new TimeRange
                            {
                                DtStart =
                                    new DateTime(
                                        DateTime.Now.Year,
                                        DateTime.Now.Month,
                                        DateTime.Now.Day,
                                        ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods[i].StartTime.Hours,
                                        ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods[i].StartTime.Minutes,
                                        ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods[i].StartTime.Seconds),
                                DtEnd =
                                    new DateTime(
                                        DateTime.Now.Year,
                                        DateTime.Now.Month,
                                        DateTime.Now.Day,
                                        ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods[i].EndTime.Hours,
                                        ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods[i].EndTime.Minutes,
                                        ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods[i].EndTime.Seconds)
                            };

                            // A new TimeSliceViewModel computes statistics for this range. Its
                            // brachial and central statistics are joined with Concat into the one
                            // sequence given to this source.
                            using (var additionalTimePeriodViewModel = new TimeSliceViewModel(timeRange, StatisticType.AdditionalTimePeriod))
                            {
                                e.DataSources.Add(new ReportDataSource(
                              "dsAdditionalTimePeriod_" + i,
                              additionalTimePeriodViewModel.BPReadingsStatistics.Concat(
                                  additionalTimePeriodViewModel.CentralBloodPressureReadingsStatistics)));
                            }
                          
                        }
                        // With no periods the loop adds nothing, so an empty collection is
                        // registered as dsAdditionalTimePeriod_0. The subreport's first dataset
                        // still gets a source under its expected name.
                        if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods.Count.Equals(0))
                        {
                            e.DataSources.Add(new ReportDataSource(
                              "dsAdditionalTimePeriod_0",
                              new Collection<BPReadingsStatistic>()));
                        }
                        break;

                    case "TimeSliceStatisticsPage":
                        // This follows the same indexed pattern as additional periods, but each
                        // slice already carries full start and end date-times, so no date
                        // anchoring is done.
                        for (var i = 0; i < ABPStudyDataHelper.Instance.TimeSlices.Count; i++)
                        {
                            var timeRange = new TimeRange
                            {
                                DtStart = ABPStudyDataHelper.Instance.TimeSlices[i].StartDateTime,
                                DtEnd = ABPStudyDataHelper.Instance.TimeSlices[i].EndDateTime
                            };

                             using (var timeSliceViewModel = new TimeSliceViewModel(timeRange, StatisticType.TimeSlice))
                             {
                                 e.DataSources.Add(new ReportDataSource(
                               "dsTimeSlice_" + i,
                               timeSliceViewModel.BPReadingsStatistics.Concat(
                                   timeSliceViewModel.CentralBloodPressureReadingsStatistics)));
                             }
                           
                        }
                        // When there are no time slices, an empty placeholder source is added as
                        // dsTimeSlice_0, as for additional periods.
                        if (ABPStudyDataHelper.Instance.TimeSlices.Count.Equals(0))
                        {
                            e.DataSources.Add(new ReportDataSource(
                              "dsTimeSlice_0",
                              new Collection<BPReadingsStatistic>()));
                        }
                        break;

                    case "EditedDataPage":
                        // These are the edited readings; the AASI page below binds the same
                        // GetEditedData result under its own dataset name.
                        e.DataSources.Add(new ReportDataSource(
                            "dsEditedLANDENEXData",
                            _landenexEditedBp.GetEditedData()));
                        break;

                    case "OmittedDataPage":
                        e.DataSources.Add(new ReportDataSource("dsOmittedLANDENEXData", _landenexEditedBp.GetOmittedData()));
                        break;

                    case "EventsMarkedPage":
                        // A new EventsMarkedModel is built on every call, so marked events are
                        // read fresh each time this subreport is processed.
                        var eventsMarked = new EventsMarkedModel();
                        var events = eventsMarked.GetEventsMarked();
                        e.DataSources.Add(new ReportDataSource("dsEventsMarked", events));
                        break;

                    case "DosageResponsePage":
                        // In a single-page report with a selected sequence, only that sequence is
                        // supplied, always under index 0, and the inner break ends the case early.
                        if (_isSinglePageReport && ABPStudyDataHelper.Instance.SelectedDoseResponseSequence != null)
                        {
                            e.DataSources.Add(new ReportDataSource(
                            "dsDosageResponse_0",
                            _landenexEditedBp.GetDosageResponseData(ABPStudyDataHelper.Instance.SelectedDoseResponseSequence.DosageResponseReadings)));
                            e.DataSources.Add(new ReportDataSource("dsDosageResponseStatistics_0", _landenexEditedBp.GetDoseResponseStatistics(ABPStudyDataHelper.Instance.SelectedDoseResponseSequence.LegendItems)));
                            break;
                        }
                        // Otherwise each sequence i gets a readings source and a statistics source
                        // with suffix _i; zero sequences add nothing here.
                        var localDrCount = ABPStudyDataHelper.Instance.DosageResponseSequences.Count;
                        for (var i = 0; i < localDrCount; i++)
                        {
                            e.DataSources.Add(new ReportDataSource(
                            "dsDosageResponse_" + i,
                            _landenexEditedBp.GetDosageResponseData(
                                            ABPStudyDataHelper.Instance.DosageResponseSequences[i].DosageResponseReadings)));
                            e.DataSources.Add(new ReportDataSource("dsDosageResponseStatistics_" + i, _landenexEditedBp.GetDoseResponseStatistics(ABPStudyDataHelper.Instance.DosageResponseSequences[i].LegendItems)));
                        }
                        break;

                    case "AASIPage":
                        // This is the same edited data as EditedDataPage, registered under the
                        // dataset name the AASI subreport reads.
                        e.DataSources.Add(new ReportDataSource(
                            "dsAASIAWPData",
                            _landenexEditedBp.GetEditedData()));
                        break;

                    case "BPLoad":
                        // Twelve sources cover each combination of period (overall, awake,
                        // asleep), pressure type (brachial, central) and value (SYS, DIA), each
                        // named period, type and value in that order. The threshold settings
                        // follow as a thirteenth source.
                        var landenex = new LandenexBpLoad();
                        e.DataSources.Add(
                            new ReportDataSource(
                                "OverallBrachialSys",
                                landenex.GetBpLoadStatistics(StatisticType.Overall, BPType.Brachial, BPStatisticType.SYS)));
                        e.DataSources.Add(
                            new ReportDataSource(
                                "OverallBrachialDia",
                                landenex.GetBpLoadStatistics(StatisticType.Overall, BPType.Brachial, BPStatisticType.DIA)));
                        e.DataSources.Add(
                            new ReportDataSource(
                                "OverallCentralSys",
                                landenex.GetBpLoadStatistics(StatisticType.Overall, BPType.Central, BPStatisticType.SYS)));
                        e.DataSources.Add(
                            new ReportDataSource(
                                "OverallCentralDia",
                                landenex.GetBpLoadStatistics(StatisticType.Overall, BPType.Central, BPStatisticType.DIA)));
                        e.DataSources.Add(
                            new ReportDataSource(
                                "AwakeBrachialSys",
                                landenex.GetBpLoadStatistics(StatisticType.Awake, BPType.Brachial, BPStatisticType.SYS)));
                        e.DataSources.Add(
                            new ReportDataSource(
                                "AwakeBrachialDia",
                                landenex.GetBpLoadStatistics(StatisticType.Awake, BPType.Brachial, BPStatisticType.DIA)));
                        e.DataSources.Add(
                            new ReportDataSource(
                                "AwakeCentralSys",
                                landenex.GetBpLoadStatistics(StatisticType.Awake, BPType.Central, BPStatisticType.SYS)));
                        e.DataSources.Add(
                            new ReportDataSource(
                                "AwakeCentralDia",
                                landenex.GetBpLoadStatistics(StatisticType.Awake, BPType.Central, BPStatisticType.DIA)));
                        e.DataSources.Add(
                            new ReportDataSource(
                                "AsleepBrachialSys",
                                landenex.GetBpLoadStatistics(StatisticType.Asleep, BPType.Brachial, BPStatisticType.SYS)));
                        e.DataSources.Add(
                            new ReportDataSource(
                                "AsleepBrachialDia",
                                landenex.GetBpLoadStatistics(StatisticType.Asleep, BPType.Brachial, BPStatisticType.DIA)));
                        e.DataSources.Add(
                            new ReportDataSource(
                                "AsleepCentralSys",
                                landenex.GetBpLoadStatistics(StatisticType.Asleep, BPType.Central, BPStatisticType.SYS)));
                        e.DataSources.Add(
                            new ReportDataSource(
                                "AsleepCentralDia",
                                landenex.GetBpLoadStatistics(StatisticType.Asleep, BPType.Central, BPStatisticType.DIA)));
                        e.DataSources.Add(
                          new ReportDataSource(
                              "dsBPLoadThreshold",
                              landenex.GetBPLoadThresholdSettings()));
                        landenex = null;
                        break;
                    case "HourlyAveragesPage":
                        // The model is built on every call and receives the study helper's current
                        // central-readings flag.
                        var avgModel = new LandenexHourlyAverage(ABPStudyDataHelper.Instance.HasCentralBloodPressureReadings);

                        e.DataSources.Add(new ReportDataSource("dsABPHourlyAverages", avgModel.GetHourlyAverageData()));
                        avgModel = null;
                        break;
                    case "StudyComparisonPage":
                        var comparisonModel = new LandenexHourlyAverage(ABPStudyDataHelper.Instance.HasCentralBloodPressureReadings);

                        // The comparison rows are produced from the view model's
                        // _hourlyAverageViewModel field, passed in as input.
                        e.DataSources.Add(new ReportDataSource("dsABPHourlyAveragesComparision", comparisonModel.GetComparisionData(_hourlyAverageViewModel)));
                        comparisonModel = null;
                        break;

                    case "HistogramPage":
                        // Brachial histograms are split into awake and asleep for SYS and DIA.
                        // Pulse pressure, heart rate, MAP and PRP use the overall period only.
                        // Central histograms cover SYS and DIA for awake and asleep.
                        var histogramModel = new LandenexFrequencyHistogram();
                        e.DataSources.Add(new ReportDataSource(
                          "AwakeSystolic",
                          histogramModel.GetFrequencyHistogramPoints(BPStatisticType.SYS, BPType.Brachial, StatisticType.Awake)));
                        e.DataSources.Add(new ReportDataSource(
                           "AwakeDiastolic",
                           histogramModel.GetFrequencyHistogramPoints(BPStatisticType.DIA, BPType.Brachial, StatisticType.Awake)));
                        e.DataSources.Add(new ReportDataSource(
                          "AsleepSystolic",
                          histogramModel.GetFrequencyHistogramPoints(BPStatisticType.SYS, BPType.Brachial, StatisticType.Asleep)));
                        e.DataSources.Add(new ReportDataSource(
                           "AsleepDiastolic",
                           histogramModel.GetFrequencyHistogramPoints(BPStatisticType.DIA, BPType.Brachial, StatisticType.Asleep)));
                        e.DataSources.Add(new ReportDataSource(
                          "PulsePressure",
                          histogramModel.GetFrequencyHistogramPoints(BPStatisticType.PulsePressure, BPType.Brachial, StatisticType.Overall)));
                        e.DataSources.Add(new ReportDataSource(
                          "HeartRate",
                          histogramModel.GetFrequencyHistogramPoints(BPStatisticType.HeartRate, BPType.Brachial, StatisticType.Overall)));
                        e.DataSources.Add(new ReportDataSource(
                         "AwakecSystolic",
                         histogramModel.GetFrequencyHistogramPoints(BPStatisticType.SYS, BPType.Central, StatisticType.Awake)));
                        e.DataSources.Add(new ReportDataSource(
                           "AwakecDiastolic",
                           histogramModel.GetFrequencyHistogramPoints(BPStatisticType.DIA, BPType.Central, StatisticType.Awake)));
                        e.DataSources.Add(new ReportDataSource(
                          "AsleepcSystolic",
                          histogramModel.GetFrequencyHistogramPoints(BPStatisticType.SYS, BPType.Central, StatisticType.Asleep)));
                        e.DataSources.Add(new ReportDataSource(
                           "AsleepcDiastolic",
                           histogramModel.GetFrequencyHistogramPoints(BPStatisticType.DIA, BPType.Central, StatisticType.Asleep)));
                        e.DataSources.Add(new ReportDataSource(
                          "MAP",
                          histogramModel.GetFrequencyHistogramPoints(BPStatisticType.MAP, BPType.Brachial, StatisticType.Overall)));
                        e.DataSources.Add(new ReportDataSource(
                          "PRP",
                           histogramModel.GetFrequencyHistogramPoints(BPStatisticType.PRP, BPType.Brachial, StatisticType.Overall)));

                        // Chart titles are looked up by resource key each time the subreport is
                        // processed, so they follow the current localization.
                        var chartTitles = new HistogramChartTitles()
                        {
                            AwakeSYS = _localization.GetLocalizedValue("Awake_SYS", "Awake SYS", typeof(Resources)),
                            AwakeDIA = _localization.GetLocalizedValue("Awake_DIA", "Awake DIA", typeof(Resources)),
                            AsleepSYS = _localization.GetLocalizedValue("Asleep_SYS", "Asleep SYS", typeof(Resources)),
                            AsleepDIA = _localization.GetLocalizedValue("Asleep_DIA", "Asleep DIA", typeof(Resources)),
                            AwakecSYS = _localization.GetLocalizedValue("Awake_cSYS", "Awake cSYS", typeof(Resources)),
                            AwakecDIA = _localization.GetLocalizedValue("Awake_cDIA", "Awake cDIA", typeof(Resources)),
                            AsleepcSYS = _localization.GetLocalizedValue("Asleep_cSYS", "Asleep cSYS", typeof(Resources)),
                            AsleepcDIA = _localization.GetLocalizedValue("Asleep_cDIA", "Asleep cDIA", typeof(Resources)),
                            HeartRate = _localization.GetLocalizedValue("Heart_Rate", "Heart Rate", typeof(Resources)),
                            MAP = _localization.GetLocalizedValue("MAP", "MAP", typeof(Resources)),
                            PRP1000 = _localization.GetLocalizedValue("PRP1000", "PRP/1000", typeof(Resources)),
                            PulsePressure = _localization.GetLocalizedValue("Pulse_Pressure", "Pulse Pressure", typeof(Resources))
                        };
                        // The single titles object is wrapped in a one-element list so it can be
                        // given as a collection data source; the subreport reads its fields from
                        // that one row.
                        var lstChartTitles = new System.Collections.Generic.List<HistogramChartTitles> { chartTitles };
                        e.DataSources.Add(new ReportDataSource("ChartTitles", lstChartTitles));
                        histogramModel = null;
                        break;

                    case "MonitorConfigurationPage":
                        // The monitor configuration page receives three sources: additional time
                        // periods, dose-response schedules and error codes.
                        var monitorConfigModel = new LandenexMonitorConfiguration();
                        e.DataSources.Add(new ReportDataSource("dsMonitorAdditionalTimePeriods", monitorConfigModel.GetMonitorAdditionalTimePeriods()));
                        e.DataSources.Add(new ReportDataSource("dsMonitorDoseResponseSequences", monitorConfigModel.GetMonitorDoseResponseSchedules()));
                        e.DataSources.Add(new ReportDataSource("dsErrorCodes", monitorConfigModel.GetErrorCodes()));
                        break;
                }
            }
            catch (LANDENEXModelException)
            {
                // Model exceptions pass through unchanged, keeping their type and stack trace.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception, including Enum.Parse and index errors, is wrapped so
                // callers receive a LANDENEXViewModelException.
                throw new LANDENEXViewModelException(ex);
            }
        }
    }
}
