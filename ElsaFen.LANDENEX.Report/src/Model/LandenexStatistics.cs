/*
 * Builds the rows and summary of ambulatory blood pressure statistics for a report. Each row is an
 * instance of this same class, with its values already formatted as strings. Every public method
 * creates its own StatisticsOverviewViewModel, reads one or more period views from it (overall,
 * awake, asleep, white coat) as TimeSliceViewModel, copies or formats their values, and disposes
 * those view models before returning. GetStatisticses fills the instance's Statistices collection
 * through PopulateStatistics and the two static Populate helpers. GetWhiteCoat returns its own
 * collection of a header row plus Mean and StandardDeviation rows built by the private
 * GetLandenexStatistics overload, while GetOverAllParameters fills LandenexBpReportStatistics and
 * the public GetLandenexStatistics returns the raw statistic entries. Each public method rethrows
 * LANDENEXModelException unchanged and wraps any other exception in LANDENEXViewModelException.
 */
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace ElsaFen.LANDENEX.Report.Model
{
    /// <summary>
    /// LandenexStatistics Class
    /// Class for Abpm Statistic data to be used for abpm report generation
    /// </summary>
    public class LandenexStatistics
    {
        /// <summary>
        /// Gets or Sets Period
        /// Period of time duration
        /// </summary>
        public string Period { get; set; }

        /// <summary>
        /// Gets or sets Time
        /// Time
        /// </summary>
        public string Time { get; set; }

        /// <summary>
        /// Gets or Sets Samples
        /// Number of Reading taken in a timeslice
        /// </summary>
        public string Samples { get; set; }

        /// <summary>
        /// Gets or Sets CSamples
        /// Number of central Readings taken in a timeslice
        /// </summary>
        public string CSamples { get; set; }

        /// <summary>
        /// Gets or Sets SysMean
        /// Systolic mean value
        /// </summary>
        public string SysMean { get; set; }

        /// <summary>
        /// Gets or Sets DiaMean
        /// Diastolic mean value
        /// </summary>
        public string DiaMean { get; set; }

        /// <summary>
        /// Gets or Sets HrMean
        /// HeartRate mean value
        /// </summary>
        public string HrMean { get; set; }

        /// <summary>
        /// Gets or Sets CSysMax
        /// Central Systolic max value
        /// </summary>
        public string CSysMax { get; set; }

        /// <summary>
        /// Gets or Sets CDiaMax
        /// Central Diastolic max value
        /// </summary>
        public string CDiaMax { get; set; }

        /// <summary>
        /// Gets or Sets CPPMax
        /// Central Pulse Pressure Max Value
        /// </summary>
        public string CPPMax { get; set; }

        /// <summary>
        /// Gets or Sets CAIXMax
        /// Central Augmentation Index Value
        /// </summary>
        public string CAIXMax { get; set; }

        /// <summary>
        /// Gets or Sets CAIX75Max
        /// Central Augmentation(75%) Index Max Value
        /// </summary>
        public string CAIX75Max { get; set; }

        /// <summary>
        /// Gets or Sets CAPMax
        /// Central Augmentation Pressure Max Value
        /// </summary>
        public string CAPMax { get; set; }

        /// <summary>
        /// Gets or Sets CMAPMax
        /// Central MeanArterial Pressure Max Value
        /// </summary>
        public string CMAPMax { get; set; }

        /// <summary>
        /// Gets or Sets SystolicBPLoad
        /// Systolic Blood Pressure Load
        /// </summary>
        public string SystolicBPLoad { get; set; }

        /// <summary>
        /// Gets or Sets DiastolicBPLoad
        /// Diastolic Blood Pressure Load
        /// </summary>
        public string DiastolicBPLoad { get; set; }

        /// <summary>
        /// Gets or Sets StandardDeviation
        /// StandardDeviation
        /// </summary>
        public string StandardDeviation { get; set; }

        /// <summary>
        /// Gets or Sets Statistices
        /// ABPM Statistic data
        /// </summary>
        public Collection<LandenexStatistics> Statistices { get; set; }

        /// <summary>
        /// Gets or Sets LandenexBpReportStatistics
        /// Gets or Sets Abpm Report Statistic
        /// </summary>
        public BpReportStatistics LandenexBpReportStatistics { get; set; }

        /// <summary>
        /// Gets or Sets HighlightRow
        /// Gets or Sets HighlightRow
        /// </summary>
        public bool HighlightRow { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LandenexStatistics"/> class.
        /// </summary>
        public LandenexStatistics()
        {
            // A new row starts unhighlighted; GetStatisticses switches this on for every second
            // row of the collection it returns.
            this.HighlightRow = false;
        }

        /// <summary>
        /// Gets GetOverAllParameters
        /// Gets GetOverAllParameters
        /// </summary>
        /// <param name="statisticType">
        /// Gets or Sets StatisticType
        /// </param>
        public void GetOverAllParameters(StatisticType statisticType)
        {
            StatisticsOverviewViewModel abpmStatsitic = null;
            try
            {
                abpmStatsitic = new StatisticsOverviewViewModel();
                // Each call replaces LandenexBpReportStatistics with a new object, so fields the
                // chosen case does not set keep their defaults rather than values from an earlier
                // call.
                this.LandenexBpReportStatistics = new BpReportStatistics();
                // Only the four listed statistic types are handled; any other value leaves
                // LandenexBpReportStatistics as the empty object created above.
                switch (statisticType)
                {
                    case StatisticType.Overall:
                        // The as cast yields null when OverallContent is not a TimeSliceViewModel;
                        // then nothing is copied and the result keeps its defaults.
                        var overall = abpmStatsitic.OverallContent as TimeSliceViewModel;
                        if (overall != null)
                        {
                            // The overall period is the only case that copies AASI, morning surge
                            // and smoothness index; the awake, asleep and white-coat cases set
                            // just BpLoad, AsleepDip and Header.
                            this.LandenexBpReportStatistics.AASI = overall.AASI;
                            this.LandenexBpReportStatistics.BpLoad = overall.BPLoadSummary;
                            this.LandenexBpReportStatistics.AsleepDip = overall.AsleepDip;
                            this.LandenexBpReportStatistics.MorningSurge = overall.MorningSurgeSummary;
                            this.LandenexBpReportStatistics.Header = overall.StatisticsSummary;
                            this.LandenexBpReportStatistics.SmoothnessIndex = overall.SmoothnessIndex;
                            // The period view is disposed as soon as its values have been read, so
                            // it must not be used after this point.
                            overall.Dispose();
                            overall = null;
                        }

                        break;
                    case StatisticType.Awake:
                        // Awake follows the overall pattern with the smaller field set: read, copy
                        // three values, dispose.
                        var awake = abpmStatsitic.AwakePeriodContent as TimeSliceViewModel;
                        if (awake != null)
                        {
                            this.LandenexBpReportStatistics.BpLoad = awake.BPLoadSummary;
                            this.LandenexBpReportStatistics.AsleepDip = awake.AsleepDip;
                            this.LandenexBpReportStatistics.Header = awake.StatisticsSummary;
                            awake.Dispose();
                            awake = null;
                        }

                        break;
                    case StatisticType.Asleep:
                        // Asleep reads AsleepPeriodContent and copies the same three fields as the
                        // awake case.
                        var asleep = abpmStatsitic.AsleepPeriodContent as TimeSliceViewModel;
                        if (asleep != null)
                        {
                            this.LandenexBpReportStatistics.BpLoad = asleep.BPLoadSummary;
                            this.LandenexBpReportStatistics.AsleepDip = asleep.AsleepDip;
                            this.LandenexBpReportStatistics.Header = asleep.StatisticsSummary;
                            asleep.Dispose();
                            asleep = null;
                        }

                        break;
                    case StatisticType.WhiteCoat:
                        // The white-coat view supplies the same three fields as the awake and
                        // asleep cases.
                        var whitecoat = abpmStatsitic.WhiteCoatContent as TimeSliceViewModel;
                        if (whitecoat != null)
                        {
                            this.LandenexBpReportStatistics.BpLoad = whitecoat.BPLoadSummary;
                            this.LandenexBpReportStatistics.AsleepDip = whitecoat.AsleepDip;
                            this.LandenexBpReportStatistics.Header = "Time:" + whitecoat.StartTime + "-" + whitecoat.EndTime + " Duration:" + whitecoat.Duration + " Samples:" + whitecoat.TotalReadingCount.ToString() + " of " + whitecoat.TotalReadingCount.ToString();
                            this.LandenexBpReportStatistics.Header = whitecoat.StatisticsSummary;
                            whitecoat.Dispose();
                            whitecoat = null;
                        }

                        break;
                }

                // The overview view model is disposed after the switch, once the chosen period
                // view has been read and disposed.
                abpmStatsitic.Dispose();
                abpmStatsitic = null;
            }
            catch (LANDENEXModelException)
            {
                // Model exceptions pass through unchanged, so callers can tell them apart from the
                // wrapped ones below.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a null reference while reading a view, reaches the
                // caller as a LANDENEXViewModelException built from the original exception.
                throw new LANDENEXViewModelException(ex);
            }
        }

        /// <summary>
        /// Gets GetStatisticses
        /// Gets GetStatisticses
        /// </summary>
        /// <returns>
        /// Returns Statistices collection
        /// </returns>
        public IEnumerable<LandenexStatistics> GetStatisticses()
        {
            StatisticsOverviewViewModel abpmStatsitic = null;
            TimeSliceViewModel overall = null;
            TimeSliceViewModel awake = null;
            TimeSliceViewModel asleep = null;
            try
            {
                // Statistices is replaced rather than cleared, so a collection returned by an
                // earlier call keeps its rows while this call fills a new one.
                this.Statistices = new Collection<LandenexStatistics>();
                abpmStatsitic = new StatisticsOverviewViewModel();
                // All three period views are read before any row is built; each may be null when
                // its cast fails.
                overall = abpmStatsitic.OverallContent as TimeSliceViewModel;
                awake = abpmStatsitic.AwakePeriodContent as TimeSliceViewModel;
                asleep = abpmStatsitic.AsleepPeriodContent as TimeSliceViewModel;
                // A period adds no row when its view is null or its BP statistics are null, so the
                // result holds zero to three rows, always in overall, awake, asleep order.
                if (overall != null)
                {
                    if (overall.BPReadingsStatistics != null)
                    {
                        // The central collection is passed without a null check; if it is null,
                        // the FirstOrDefault calls in PopulateCentralBloodPressureStatistics throw
                        // ArgumentNullException, which the caller receives wrapped in
                        // LANDENEXViewModelException.
                        this.PopulateStatistics(
                            overall,
                            overall.BPReadingsStatistics,
                            overall.CentralBloodPressureReadingsStatistics);
                    }
                }

                if (awake != null)
                {
                    if (awake.BPReadingsStatistics != null)
                    {
                        this.PopulateStatistics(
                            awake,
                            awake.BPReadingsStatistics,
                            awake.CentralBloodPressureReadingsStatistics);
                    }
                }

                if (asleep != null)
                {
                    if (asleep.BPReadingsStatistics != null)
                    {
                        this.PopulateStatistics(
                            asleep,
                            asleep.BPReadingsStatistics,
                            asleep.CentralBloodPressureReadingsStatistics);
                    }
                }

                // The views are disposed before the highlight pass, which only touches the row
                // objects already built from them.
                abpmStatsitic.Dispose();
                overall?.Dispose();
                overall = null;
                awake?.Dispose();
                awake = null;
                asleep?.Dispose();
                asleep = null;
                //// line by line highlight
                int count = 1;
                foreach (var stat in this.Statistices)
                {
                    if (count % 2 == 0)
                    {
                        stat.HighlightRow = true;
                    }

                    count++;
                }

                // Returns the instance's collection itself, so changes the caller makes to it also
                // show in Statistices.
                return this.Statistices;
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
        /// Gets GetWhiteCoat
        /// Gets GetWhiteCoat
        /// </summary>
        /// <returns>
        /// Returns Statistices collection
        /// </returns>
        public IEnumerable<LandenexStatistics> GetWhiteCoat()
        {
            StatisticsOverviewViewModel abpmStatsitic = null;
            Collection<LandenexStatistics> statistics = null;
            TimeSliceViewModel whiteCoat = null;
            try
            {
                // Unlike GetStatisticses, rows go into a local collection and Statistices is left
                // untouched.
                abpmStatsitic = new StatisticsOverviewViewModel();
                statistics = new Collection<LandenexStatistics>();
                whiteCoat = abpmStatsitic.WhiteCoatContent as TimeSliceViewModel;
                // When the white-coat view is missing or has no BP statistics, an empty collection
                // is returned.
                if (whiteCoat != null)
                {
                    if (whiteCoat.BPReadingsStatistics != null)
                    {
                        Collection<BPReadingsStatistic> bpReadingStatistics = whiteCoat.BPReadingsStatistics;
                        Collection<BPReadingsStatistic> centralBloodPRessureReadingStatistics = whiteCoat.CentralBloodPressureReadingsStatistics;
                        // The first row describes the window. Period comes from the header text
                        // and both sample counts from ValidReadingCount. Time is plain "start-end"
                        // without the "(1st Hr.)" suffix that PopulateStatistics adds, and the two
                        // load values are copied; the mean and central fields stay null.
                        statistics.Add(new LandenexStatistics()
                        {
                            Period = whiteCoat.HeaderText,
                            Samples = whiteCoat.ValidReadingCount.ToString(CultureInfo.InvariantCulture),
                            CSamples = whiteCoat.ValidReadingCount.ToString(CultureInfo.InvariantCulture),
                            Time = whiteCoat.StartTime + "-" + whiteCoat.EndTime,
                            SystolicBPLoad = whiteCoat.SystolicBpLoad,
                            DiastolicBPLoad = whiteCoat.DiastolicBpLoad
                        });
                        // The Mean row is added before the StandardDeviation row, and both are
                        // built from the same two collections. Either call throws when no systolic
                        // or diastolic entry with a non-empty Type exists, and that failure
                        // surfaces here as LANDENEXViewModelException.
                        statistics.Add(this.GetLandenexStatistics(StatisticesType.Mean, bpReadingStatistics, centralBloodPRessureReadingStatistics));
                        statistics.Add(this.GetLandenexStatistics(StatisticesType.StandardDeviation, bpReadingStatistics, centralBloodPRessureReadingStatistics));
                    }
                }

                abpmStatsitic.Dispose();
                // The white-coat view is disposed separately from the overview view model that
                // produced it.
                whiteCoat?.Dispose();
                whiteCoat = null;
                return statistics;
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
        /// Gets GetLandenexStatistics
        /// Gets GetLandenexStatistics
        /// </summary>
        /// <param name="statisticesType">
        /// Gets or Sets StatisticType
        /// </param>
        /// <returns>
        /// Returns BpReadingsStatistic collection
        /// </returns>
        public IEnumerable<BPReadingsStatistic> GetLandenexStatistics(
            StatisticType statisticesType)
        {
            // content first points at a placeholder TimeSliceViewModel, kept in createdContent, so
            // the code can later tell whether the switch replaced it.
            TimeSliceViewModel content = null;
            // Starts as an empty list, so an empty sequence is returned when no view or no BP
            // statistics are found.
            IEnumerable<BPReadingsStatistic> statisticses = new List<BPReadingsStatistic>();
            StatisticsOverviewViewModel viewModel = null;
            try
            {
                content = new TimeSliceViewModel();
                TimeSliceViewModel createdContent = content;
                viewModel = new StatisticsOverviewViewModel();
                // An unlisted type leaves content on the placeholder, while a listed type whose
                // cast fails sets content to null.
                switch (statisticesType)
                {
                    case StatisticType.Overall:
                        content = viewModel.OverallContent as TimeSliceViewModel;
                        break;
                    case StatisticType.Awake:
                        content = viewModel.AwakePeriodContent as TimeSliceViewModel;
                        break;
                    case StatisticType.Asleep:
                        content = viewModel.AsleepPeriodContent as TimeSliceViewModel;
                        break;
                    case StatisticType.WhiteCoat:
                        content = viewModel.WhiteCoatContent as TimeSliceViewModel;
                        break;
                }

                // The placeholder is disposed here only when the switch replaced it; otherwise it
                // is still content and is disposed once, at the end.
                if (!ReferenceEquals(createdContent, content))
                {
                    createdContent.Dispose();
                }

                if (content != null)
                {
                    if (content.BPReadingsStatistics != null)
                    {
                        // BP entries come first, followed by the central ones. Concat is deferred,
                        // so both collections are read only when the caller enumerates the result;
                        // a null central collection makes Concat throw ArgumentNullException at
                        // once, which is then wrapped.
                        statisticses = content.BPReadingsStatistics.Concat(
                            content.CentralBloodPressureReadingsStatistics);
                    }
                }

                viewModel.Dispose();
                viewModel = null;
                // content is null here only when the switch's cast failed, and then there is
                // nothing left to dispose.
                if (content != null)
                {
                    content.Dispose();
                    content = null;
                }

                return statisticses;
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
        /// Gets PopulateStatistics
        /// Gets PopulateStatistics
        /// </summary>
        /// <param name="timeSlice">
        /// Gets or Sets timeSlice
        /// </param>
        /// <param name="bpReadingStatistics">
        /// Gets or Sets bpReadingStatistics
        /// </param>
        /// <param name="centralBloodPressureReadingStatistics">
        /// Gets or Sets centralBloodPressureReadingStatistics
        /// </param>
        private void PopulateStatistics(TimeSliceViewModel timeSlice,
                                        Collection<BPReadingsStatistic> bpReadingStatistics, Collection<BPReadingsStatistic> centralBloodPressureReadingStatistics)
        {
            // Samples and CSamples both take ValidReadingCount, so the central sample count shown
            // always equals the peripheral one.
            var landenexStatistics = new LandenexStatistics()
            {
                Period = timeSlice.HeaderText,
                Samples = timeSlice.ValidReadingCount.ToString(CultureInfo.InvariantCulture),
                CSamples = timeSlice.ValidReadingCount.ToString(CultureInfo.InvariantCulture)
            };
            // Time is "StartTime-EndTime"; the overall slice appends its duration in brackets and
            // the white-coat slice appends " (1st Hr.)". For example, an overall slice with start
            // 07:00, end 23:00 and duration 16:00 gives "07:00-23:00 (16:00)".
            landenexStatistics.Time = timeSlice.StartTime + "-" + timeSlice.EndTime;
             if (timeSlice.StatisticType == StatisticType.Overall)
            {
                landenexStatistics.Time += " (" + timeSlice.Duration + ")";
            }
            
             if (timeSlice.StatisticType == StatisticType.WhiteCoat)
             {
                landenexStatistics.Time += " (1st Hr.)";
             }

            // Both load values are copied exactly as the slice provides them.
            landenexStatistics.SystolicBPLoad = timeSlice.SystolicBpLoad;
            landenexStatistics.DiastolicBPLoad = timeSlice.DiastolicBpLoad;
            // Peripheral fields are set first, then central ones, and the row is then appended to
            // this instance's Statistices, which must already exist; GetStatisticses creates it
            // before calling here.
            PopulateBloodPressureStatistics(bpReadingStatistics, landenexStatistics);
            PopulateCentralBloodPressureStatistics(centralBloodPressureReadingStatistics, landenexStatistics);
            this.Statistices.Add(landenexStatistics);
        }

        /// <summary>
        /// PopulateBloodPressureStatistics
        /// PopulateBloodPressureStatistics
        /// </summary>
        /// <param name="bpReadingStatistics">
        /// Gets or Sets bpReadingStatistics
        /// </param>
        /// <param name="landenexStatistics">
        /// Gets or Sets landenexStatistics
        /// </param>
        private static void PopulateBloodPressureStatistics(Collection<BPReadingsStatistic> bpReadingStatistics, LandenexStatistics landenexStatistics)
        {
            // Systolic, diastolic and heart rate each take the first entry of their parameter type
            // and format it as "mean (sd )". For example, DisplayMean 128 and
            // DisplayStandardDeviation 12 give "128 (12 )". With no such entry the field is an
            // empty string, and each field repeats the same lookup up to three times.
            landenexStatistics.SysMean = (
                bpReadingStatistics.FirstOrDefault(c
                    => c.BPParameterType.Equals(BPParameters.Systolic)) != null) ?
                 bpReadingStatistics.FirstOrDefault(c => c.BPParameterType.Equals(BPParameters.Systolic)).DisplayMean.ToString(CultureInfo.InvariantCulture)
                 + " ("
                 + bpReadingStatistics.FirstOrDefault(c => c.BPParameterType.Equals(BPParameters.Systolic)).DisplayStandardDeviation.ToString(CultureInfo.InvariantCulture)
                 + " )" : string.Empty;
            // Diastolic uses the same format; a missing entry leaves DiaMean as an empty string,
            // not null.
            landenexStatistics.DiaMean =
                (bpReadingStatistics.FirstOrDefault(c
                    => c.BPParameterType.Equals(BPParameters.Diastolic)) != null) ?
                    bpReadingStatistics.FirstOrDefault(c => c.BPParameterType.Equals(BPParameters.Diastolic)).DisplayMean.ToString(CultureInfo.InvariantCulture)
                    + " ("
                    + bpReadingStatistics.FirstOrDefault(c => c.BPParameterType.Equals(BPParameters.Diastolic)).DisplayStandardDeviation.ToString(CultureInfo.InvariantCulture)
                    + " )" : string.Empty;
            
            // Heart rate uses the same format; here, as for systolic and diastolic, entries match
            // on parameter type alone, whatever their Type.
            landenexStatistics.HrMean = (
                bpReadingStatistics.FirstOrDefault(c
                    => c.BPParameterType.Equals(BPParameters.HeartRate)) != null) ?
                 bpReadingStatistics.FirstOrDefault(c => c.BPParameterType.Equals(BPParameters.HeartRate)).DisplayMean.ToString(CultureInfo.InvariantCulture)
                 + " ("
                 + bpReadingStatistics.FirstOrDefault(c => c.BPParameterType.Equals(BPParameters.HeartRate)).DisplayStandardDeviation.ToString(CultureInfo.InvariantCulture)
                 + " )" : string.Empty;
        }

        /// <summary>
        /// PopulateCentralBloodPressureStatistics
        /// PopulateCentralBloodPressureStatistics
        /// </summary>
        /// <param name="centralBloodPressureReadingStatistics">
        /// Gets or Sets centralBloodPressureReadingStatistics
        /// </param>
        /// <param name="landenexStatistics">
        /// Gets or Sets landenexStatistics
        /// </param>
        private static void PopulateCentralBloodPressureStatistics(Collection<BPReadingsStatistic> centralBloodPressureReadingStatistics, LandenexStatistics landenexStatistics)
        {
            // Each central field receives only the DisplayMean of the first entry of its parameter
            // type, with no deviation appended, or an empty string when no entry matches.
            landenexStatistics.CSysMax = (
                centralBloodPressureReadingStatistics.FirstOrDefault(c
                    => c.BPParameterType.Equals(BPParameters.CSystolic)) != null) ?
                    centralBloodPressureReadingStatistics.FirstOrDefault(c => c.BPParameterType.Equals(BPParameters.CSystolic)).DisplayMean.ToString(CultureInfo.InvariantCulture) : string.Empty;
            landenexStatistics.CDiaMax =
                (centralBloodPressureReadingStatistics.FirstOrDefault(c
                    => c.BPParameterType.Equals(BPParameters.CDiastolic)) != null) ?
                    centralBloodPressureReadingStatistics.FirstOrDefault(c => c.BPParameterType.Equals(BPParameters.CDiastolic)).DisplayMean.ToString(CultureInfo.InvariantCulture) : string.Empty;
            landenexStatistics.CPPMax = (
                centralBloodPressureReadingStatistics.FirstOrDefault(c
                    => c.BPParameterType.Equals(BPParameters.CPulsePressure)) != null) ?
                    centralBloodPressureReadingStatistics.FirstOrDefault(c => c.BPParameterType.Equals(BPParameters.CPulsePressure)).DisplayMean.ToString(CultureInfo.InvariantCulture) : string.Empty;
            landenexStatistics.CAIXMax = (
                centralBloodPressureReadingStatistics.FirstOrDefault(c
                    => c.BPParameterType.Equals(BPParameters.CAugmentationIndex)) != null) ?
                    centralBloodPressureReadingStatistics.FirstOrDefault(c => c.BPParameterType.Equals(BPParameters.CAugmentationIndex)).DisplayMean.ToString(CultureInfo.InvariantCulture) : string.Empty;
            // The 75 variant is looked up as its own parameter type, separate from the plain
            // augmentation index above.
            landenexStatistics.CAIX75Max = (
                centralBloodPressureReadingStatistics.FirstOrDefault(c
                    => c.BPParameterType.Equals(BPParameters.CAugmentationIndex75)) != null) ?
                    centralBloodPressureReadingStatistics.FirstOrDefault(c => c.BPParameterType.Equals(BPParameters.CAugmentationIndex75)).DisplayMean.ToString(CultureInfo.InvariantCulture) : string.Empty;
            landenexStatistics.CAPMax = (
                centralBloodPressureReadingStatistics.FirstOrDefault(c
                    => c.BPParameterType.Equals(BPParameters.CAugmentationPressure)) != null) ?
                    centralBloodPressureReadingStatistics.FirstOrDefault(c => c.BPParameterType.Equals(BPParameters.CAugmentationPressure)).DisplayMean.ToString(CultureInfo.InvariantCulture) : string.Empty;
            // Entries here are not filtered on Type, unlike the central lookups in
            // GetLandenexStatistics.
            landenexStatistics.CMAPMax = (
                centralBloodPressureReadingStatistics.FirstOrDefault(c
                    => c.BPParameterType.Equals(BPParameters.CMeanArterialPressure)) != null) ?
                    centralBloodPressureReadingStatistics.FirstOrDefault(c => c.BPParameterType.Equals(BPParameters.CMeanArterialPressure)).DisplayMean.ToString(CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <summary>
        /// Gets GetLandenexStatistics
        /// Gets GetLandenexStatistics
        /// </summary>
        /// <param name="statisticesType">
        /// Gets or Sets StatisticType
        /// </param>
        /// <param name="bpReadingStatistics">
        /// Gets or Sets bpReadingStatistics
        /// </param>
        /// <param name="centralBloodPRessureReadingStatistics">
        /// Gets or Sets centralBloodPRessureReadingStatistics
        /// </param>
        /// <returns>
        /// Returns LandenexStatistics
        /// </returns>
        private LandenexStatistics GetLandenexStatistics(
            StatisticesType statisticesType, Collection<BPReadingsStatistic> bpReadingStatistics,
            Collection<BPReadingsStatistic> centralBloodPRessureReadingStatistics)
        {
            // Builds one row whose Period is the enum name, so "Mean" or "StandardDeviation"; any
            // other StatisticesType returns a row with every field null.
            LandenexStatistics landenexStatistics = new LandenexStatistics();
            switch (statisticesType)
            {
                case StatisticesType.Mean:
                    landenexStatistics.Period = statisticesType.ToString();
                    // The Mean row reads MaxWithoutTime from the first systolic entry with a
                    // non-empty Type. If there is none, FirstOrDefault returns null and the member
                    // access throws NullReferenceException; the same holds for diastolic.
                    landenexStatistics.SysMean = bpReadingStatistics.FirstOrDefault(c
                            => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.Systolic)).MaxWithoutTime.ToString(CultureInfo.InvariantCulture);
                    landenexStatistics.DiaMean = bpReadingStatistics.FirstOrDefault(c
                            => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.Diastolic)).MaxWithoutTime.ToString(CultureInfo.InvariantCulture);
                    // Heart rate ignores Type and falls back to an empty string when no entry
                    // exists, so it never throws.
                    landenexStatistics.HrMean = (
                        bpReadingStatistics.FirstOrDefault(c
                            => c.BPParameterType.Equals(BPParameters.HeartRate)) != null) ?
                        bpReadingStatistics.FirstOrDefault(c
                            => c.BPParameterType.Equals(BPParameters.HeartRate)).MaxWithoutTime.ToString(CultureInfo.InvariantCulture) : string.Empty;
                    // Central values use ?. so a missing parameter leaves that field null instead
                    // of throwing; they are assigned directly, with no culture-specific
                    // formatting.
                    landenexStatistics.CDiaMax = centralBloodPRessureReadingStatistics
                            .FirstOrDefault(c => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.CDiastolic))?.MaxWithoutTime;
                    landenexStatistics.CSysMax = centralBloodPRessureReadingStatistics
                            .FirstOrDefault(c => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.CSystolic))?.MaxWithoutTime;
                    landenexStatistics.CPPMax = centralBloodPRessureReadingStatistics
                            .FirstOrDefault(c => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.CPulsePressure))?.MaxWithoutTime;
                    landenexStatistics.CAIXMax = centralBloodPRessureReadingStatistics
                            .FirstOrDefault(c => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.CAugmentationIndex))?.MaxWithoutTime;
                    landenexStatistics.CAIX75Max = centralBloodPRessureReadingStatistics
                            .FirstOrDefault(c => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.CAugmentationIndex75))?.MaxWithoutTime;
                    landenexStatistics.CAPMax = centralBloodPRessureReadingStatistics
                            .FirstOrDefault(c => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.CAugmentationPressure))?.MaxWithoutTime;
                    landenexStatistics.CMAPMax = centralBloodPRessureReadingStatistics
                            .FirstOrDefault(c => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.CMeanArterialPressure))?.MaxWithoutTime;
                    break;
                case StatisticesType.StandardDeviation:
                    landenexStatistics.Period = statisticesType.ToString();
                    // The StandardDeviation row reads DisplayMean from the same entries under the
                    // same rules: systolic and diastolic throw when missing, heart rate becomes
                    // empty, and central fields become null.
                    landenexStatistics.SysMean = bpReadingStatistics.FirstOrDefault(c
                            => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.Systolic)).DisplayMean;
                    landenexStatistics.DiaMean = bpReadingStatistics.FirstOrDefault(c
                            => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.Diastolic)).DisplayMean;
                    landenexStatistics.HrMean = (
                        bpReadingStatistics.FirstOrDefault(c
                            => c.BPParameterType.Equals(BPParameters.HeartRate)) != null) ?
                        bpReadingStatistics.FirstOrDefault(c
                            => c.BPParameterType.Equals(BPParameters.HeartRate)).DisplayMean : string.Empty;
                    // As in the Mean case, each central lookup needs both a non-empty Type and the
                    // matching parameter type.
                    landenexStatistics.CDiaMax = centralBloodPRessureReadingStatistics
                            .FirstOrDefault(c => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.CDiastolic))?.DisplayMean;
                    landenexStatistics.CSysMax = centralBloodPRessureReadingStatistics
                            .FirstOrDefault(c => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.CSystolic))?.DisplayMean;
                    landenexStatistics.CPPMax = centralBloodPRessureReadingStatistics
                            .FirstOrDefault(c => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.CPulsePressure))?.DisplayMean;
                    landenexStatistics.CAIXMax = centralBloodPRessureReadingStatistics
                            .FirstOrDefault(c => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.CAugmentationIndex))?.DisplayMean;
                    landenexStatistics.CAIX75Max = centralBloodPRessureReadingStatistics
                            .FirstOrDefault(c => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.CAugmentationIndex75))?.DisplayMean;
                    landenexStatistics.CAPMax = centralBloodPRessureReadingStatistics
                            .FirstOrDefault(c => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.CAugmentationPressure))?.DisplayMean;
                    landenexStatistics.CMAPMax = centralBloodPRessureReadingStatistics
                            .FirstOrDefault(c => !string.IsNullOrEmpty(c.Type) && c.BPParameterType.Equals(BPParameters.CMeanArterialPressure))?.DisplayMean;
                    break;
            }

            // The row is returned to the caller, which adds it to its own collection.
            return landenexStatistics;
        }
    }
}
