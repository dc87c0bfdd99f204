/*
 * Builds five report subpages: BP load, histogram, additional time periods, time slices and dosage
 * response. Each Set...SubReportData method loads its RDLC template as XML, sets the language tag
 * and localized texts, edits elements by name through ModifyRdlc, and registers the result with
 * the viewer through LoadSubreportDefinition under the subreport's name. Study values come from
 * the ABPStudyDataHelper.Instance singleton, colors from LandenexConfiguration.Instance, and each
 * period's figures from a TimeSliceViewModel created and disposed inside the loop. In every page
 * ReplaceXmlTags is the last edit, because the viewer reads the document's InnerXml as it stands
 * at that point.
 */
using Microsoft.Reporting.WinForms;
using Steema.TeeChart.WPF;
using Steema.TeeChart.WPF.Drawing;
using Steema.TeeChart.WPF.Export;
using Steema.TeeChart.WPF.Styles;
using ElsaFen.LANDENEX.ABPMStudy;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Helper.Resources;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Report;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Media;
using System.Xml;

namespace ElsaFen.LANDENEX.Report.ViewModel
{
    /// <summary>
    /// This ViewModel creates the report by loading the base report with all subreports rdlc
    /// finally creates an report to show on screen
    /// </summary>
    public partial class LandenexReportViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Method to load the rdlc of the Bpload sub page and localize the strings
        /// It will also take the configure file to populate the color for the graphs
        /// </summary>
        private void SetBpLoadSubReportData()
        {
            // XmlDocument.Load throws on a missing or malformed template, so a failure ends the
            // method before the viewer gets any BPLoad definition.
            XmlDocument xmlBpLoadPage = new XmlDocument();
            xmlBpLoadPage.Load(GetReportFullPath("BPLoad.rdlc"));

            if (xmlBpLoadPage != null)
            {

                UpdateLanguageTagInRDLC(xmlBpLoadPage);

                LocalizeBPLoadPage(xmlBpLoadPage);

                //Display no threshold message
                SetPieChartVisibilityForThreshold(ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.CentralThreshold.AwakeSystolic, true, xmlBpLoadPage);
                // Each call un-hides either the real or the blank central-systolic chart of its
                // period, plus the matching overall chart. With an awake threshold of 130 and an
                // asleep threshold of 0, ChartAwakecSYS and ChartOverAllcSYS are shown, and so are
                // ChartBlankAsleepcSYS and ChartBlankOverAllcSYS with the no-threshold caption.
                SetPieChartVisibilityForThreshold(ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.CentralThreshold.AsleepSystolic, false, xmlBpLoadPage);

                //Display no data message
                StatisticsCalculationsModel overallResult = new StatisticsCalculationsModel();
                // The full-day range starts at the study's asleep time and ends at its awake time.
                // The awake range below uses the same two times the other way round. Each range is
                // passed with its StatisticType to GetValidBpReadings over the brachial readings.
                TimeRange overallTimeRanage = new TimeRange()
                {
                    DtStart = ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.AsleepTime,
                    DtEnd = ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.AwakeTime
                };
                List<BPRecord> overAllBPData = overallResult.GetValidBpReadings(ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.BrachialBPDataReadings, overallTimeRanage, StatisticType.FullDay);
                // Central availability counts the raw central readings with no time or validity
                // filter. The full-day and awake flags count only what GetValidBpReadings returns.
                bool isCentralDataAvailable = ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.CentralBPDataReadings != null && ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.CentralBPDataReadings.Count > 0 ? true : false;
                bool isOverAllDataAvailable = overAllBPData != null && overAllBPData.Count > 0 ? true : false;
                TimeRange awakeTimeRange = new TimeRange()
                {
                    DtStart = ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.AwakeTime,
                    DtEnd = ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.AsleepTime
                };
                List<BPRecord> awakeBPData = overallResult.GetValidBpReadings(ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.BrachialBPDataReadings, awakeTimeRange, StatisticType.AwakeTime); ;
                bool isAwakeDataAvailable = awakeBPData != null && awakeBPData.Count > 0 ? true : false;
                // Arguments are bound by position, so the full-day flag fills the
                // asleepDataAvailable parameter. This call comes after the threshold calls because
                // it can hide again the blank cSYS charts those calls un-hid.
                SetPieChartVisibilityForData(isCentralDataAvailable, isOverAllDataAvailable, isAwakeDataAvailable, xmlBpLoadPage);
                // Only the three booleans are used after this point, so the statistics model is
                // disposed and the full-day list emptied here.
                overallResult.Dispose();
                overAllBPData.Clear();

                UpdateSeriesColor(xmlBpLoadPage);

                // TwoLetterISOLanguageName is "zh" for every Chinese UI culture, such as zh-CN or
                // zh-TW, so all of them get the SimSun font.
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "zh")
                    AddFontsToRdlc(ref xmlBpLoadPage, "SimSun");

                // ReplaceXmlTags returns the document used from here on, and it runs after every
                // edit so that the edits are part of the definition. The viewer then reads the
                // InnerXml through the StringReader under the subreport name BPLoad.
                xmlBpLoadPage = ReplaceXmlTags(xmlBpLoadPage);
                using (StringReader swReader = new StringReader(xmlBpLoadPage.InnerXml))
                {
                    _rptViewer.LocalReport.LoadSubreportDefinition("BPLoad", swReader);
                }
            }
        }

        /// <summary>
        /// Method to Show the chart if threshold has a value else to show a no threshold chart
        /// </summary>
        private void SetPieChartVisibilityForThreshold(int threshold, bool isAwake, XmlDocument xmlBpLoadPage)
        {
            // The suffix builds element names: isAwake false with a threshold of 0 gives
            // ChartBlankAsleepcSYS.
            string typeAwake = isAwake ? "Awake" : "Asleep";

            // Only a positive threshold counts as set; zero or a negative value selects the blank
            // charts. Both branches also un-hide an overall cSYS chart. When one period has a
            // threshold and the other does not, both ChartOverAllcSYS and ChartBlankOverAllcSYS
            // end up un-hidden.
            if (threshold > 0)
            {

                ModifyRdlc(ref xmlBpLoadPage, "Chart", "Chart" + typeAwake + "cSYS", "Hidden", "false");
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartOverAllcSYS", "Hidden", "false");
            }
            else
            {
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlank" + typeAwake + "cSYS", "Hidden", "false");
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankOverAllcSYS", "Hidden", "false");

                // The second argument is the English text passed with the resource key; its \n is
                // a newline character inside the caption text.
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlank" + typeAwake + "cSYS", "Caption", _localization.GetLocalizedValue("BP_Load_No_Threshold_Set", "Unable to calculate: \n no threshold set", typeof(Properties.Resources)));
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankOverAllcSYS", "Caption", _localization.GetLocalizedValue("BP_Load_No_Threshold_Set", "Unable to calculate: \n no threshold set", typeof(Properties.Resources)));

            }
        }

        /// <summary>
        /// Method to Show the chart if data is available else to show a no data available chart
        /// </summary>
        private void SetPieChartVisibilityForData(bool centralDataAvailable, bool asleepDataAvailable, bool awakeDataAvailable,
            XmlDocument xmlBpLoadPage)
        {
            //central is empty
            if (!centralDataAvailable)
            {
                // With no central readings, the blank cSYS charts of all three periods are hidden,
                // which undoes any un-hiding by the threshold step. The asleep, awake and overall
                // ones can be shown again below when those periods have no data. For example,
                // awake threshold 0, no central data and awake data present leaves
                // ChartBlankAwakecSYS hidden.
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankOverAllcSYS", "Hidden", "true");
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankAwakecSYS", "Hidden", "true");
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankAsleepcSYS", "Hidden", "true");
            }

            //if asleep is empty
            if (!asleepDataAvailable)
            {
                // A period without data shows its blank SYS, DIA and cSYS charts with the no-data
                // caption. A period with data un-hides only its brachial SYS and DIA charts and
                // leaves its cSYS chart to the threshold step.
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankAsleepSYS", "Hidden", "false");
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankAsleepDIA", "Hidden", "false");
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankAsleepcSYS", "Hidden", "false");

                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankAsleepSYS", "Caption", _localization.GetLocalizedValue("BP_Load_No_Data_Available", "Unable to calculate: \n no data available", typeof(Properties.Resources)));
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankAsleepDIA", "Caption", _localization.GetLocalizedValue("BP_Load_No_Data_Available", "Unable to calculate: \n no data available", typeof(Properties.Resources)));
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankAsleepcSYS", "Caption", _localization.GetLocalizedValue("BP_Load_No_Data_Available", "Unable to calculate: \n no data available", typeof(Properties.Resources)));
            }
            else
            {
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartAsleepSYS", "Hidden", "false");
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartAsleepDIA", "Hidden", "false");
            }

            //if awake is empty
            if (!awakeDataAvailable)
            {
                // The awake period follows the same rule. With asleep false and awake true, the
                // three ChartBlankAsleep charts are shown next to ChartAwakeSYS and ChartAwakeDIA.
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankAwakeSYS", "Hidden", "false");
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankAwakeDIA", "Hidden", "false");
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankAwakecSYS", "Hidden", "false");

                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankAwakeSYS", "Caption", _localization.GetLocalizedValue("BP_Load_No_Data_Available", "Unable to calculate: \n no data available", typeof(Properties.Resources)));
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankAwakeDIA", "Caption", _localization.GetLocalizedValue("BP_Load_No_Data_Available", "Unable to calculate: \n no data available", typeof(Properties.Resources)));
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankAwakecSYS", "Caption", _localization.GetLocalizedValue("BP_Load_No_Data_Available", "Unable to calculate: \n no data available", typeof(Properties.Resources)));
            }
            else
            {
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartAwakeSYS", "Hidden", "false");
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartAwakeDIA", "Hidden", "false");
            }

            //if both are empty, the blank overall charts will be displayed
            if (!asleepDataAvailable && !awakeDataAvailable)
            {
                // The blank overall charts appear only when both flags are false. Data in one
                // period is enough to show ChartOverAllSYS and ChartOverAllDIA instead.
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankOverAllSYS", "Hidden", "false");
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankOverAllDIA", "Hidden", "false");
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankOverAllcSYS", "Hidden", "false");

                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankOverAllSYS", "Caption", _localization.GetLocalizedValue("BP_Load_No_Data_Available", "Unable to calculate: \n no data available", typeof(Properties.Resources)));
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankOverAllDIA", "Caption", _localization.GetLocalizedValue("BP_Load_No_Data_Available", "Unable to calculate: \n no data available", typeof(Properties.Resources)));
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartBlankOverAllcSYS", "Caption", _localization.GetLocalizedValue("BP_Load_No_Data_Available", "Unable to calculate: \n no cBP data available", typeof(Properties.Resources)));
            }
            else
            {
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartOverAllSYS", "Hidden", "false");
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "ChartOverAllDIA", "Hidden", "false");
            }
        }

        /// <summary>
        /// Method to get color code for the color in configure file
        /// </summary>
        private Color GetConfigurationColor(ColorLabel colorLabel, bool IsDisplayBrachialChart)
        {
            // The label is matched by the enum's name: ColorLabel.BelowThreshold matches a
            // container whose Label is "BelowThreshold". When several containers share a label,
            // the first one wins.
            ColorContainer color = LandenexConfiguration.Instance.LandenexDisplay.DisplayABPGraphContainer.ColorList.Where((ColorContainer c) => c.Label == colorLabel.ToString()).FirstOrDefault();
            if (color == null)
            {
                // With no matching entry, Transparent is returned instead of throwing, and the
                // caller writes it into the RDLC as #00FFFFFF.
                return Colors.Transparent;
            }
            if (!IsDisplayBrachialChart)
            {
                return color.CentralColor;
            }
            return color.BrachialColor;
        }

        /// <summary>
        /// Method to update the series colors based on the cSBP
        /// </summary>
        private void UpdateSeriesColor(XmlDocument xmlBpLoadPage)
        {
            // Chart elements are selected through the reportDefinition prefix registered in the
            // namespace manager. An unprefixed //Chart XPath matches no elements that sit in the
            // RDLC's default namespace.
            XmlNamespaceManager nsmgr = GetXmlSchema(xmlBpLoadPage);
            XmlNodeList chart = xmlBpLoadPage.SelectNodes("//reportDefinition:Chart", nsmgr);
            if (chart != null)
            {
                foreach (XmlNode node in chart)
                {
                    if (!node.Attributes["Name"].Value.Contains("Blank"))
                    {
                        bool IsDisplayBrachialChart;
                        // Only the three central-systolic charts take the central color. Every
                        // other non-blank chart, such as ChartAwakeSYS or ChartOverAllDIA, takes
                        // the brachial color.
                        if (node.Attributes["Name"].Value.Equals("ChartOverAllcSYS") || node.Attributes["Name"].Value.Equals("ChartAwakecSYS") || node.Attributes["Name"].Value.Equals("ChartAsleepcSYS"))
                        {
                            IsDisplayBrachialChart = false;
                        }
                        else
                        {
                            IsDisplayBrachialChart = true;
                        }
                        // The nested loops descend by element name through ChartData,
                        // ChartSeriesCollection, ChartSeries, ChartDataPoints, ChartDataPoint and
                        // Style to Color. Only Color elements at exactly that path are rewritten.
                        // Series named other than AboveThreshold or BelowThreshold keep their
                        // template colors.
                        foreach (XmlNode node2 in node.ChildNodes)
                        {
                            if (node2.Name == "ChartData")
                            {
                                foreach (XmlNode node3 in node2.ChildNodes)
                                {
                                    if (node3.Name.Equals("ChartSeriesCollection"))
                                    {
                                        foreach (XmlNode node4 in node3.ChildNodes)
                                        {
                                            if (node4.Name.Equals("ChartSeries") && node4.Attributes["Name"].Value.Equals("AboveThreshold"))
                                            {
                                                foreach (XmlNode node5 in node4.ChildNodes)
                                                {
                                                    if (node5.Name.Equals("ChartDataPoints"))
                                                    {
                                                        foreach (XmlNode node6 in node5.ChildNodes)
                                                        {
                                                            if (node6.Name.Equals("ChartDataPoint"))
                                                            {
                                                                foreach (XmlNode node7 in node6.ChildNodes)
                                                                {
                                                                    if (node7.Name.Equals("Style"))
                                                                    {
                                                                        foreach (XmlNode node8 in node7.ChildNodes)
                                                                        {
                                                                            if (node8.Name.Equals("Color"))
                                                                            {
                                                                                Color colorCode = this.GetConfigurationColor(ColorLabel.AboveThreshold, IsDisplayBrachialChart);
                                                                                // Color.ToString gives the #AARRGGBB form, so opaque
                                                                                // red becomes #FFFF0000; that text replaces the
                                                                                // template's color value.
                                                                                node8.InnerText = colorCode.ToString();
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // The BelowThreshold series gets the same descent with
                                            // its own label. The two checks are independent, so
                                            // each series is compared against both names.
                                            if (node4.Name.Equals("ChartSeries") && node4.Attributes["Name"].Value.Equals("BelowThreshold"))
                                            {
                                                foreach (XmlNode node9 in node4.ChildNodes)
                                                {
                                                    if (node9.Name.Equals("ChartDataPoints"))
                                                    {
                                                        foreach (XmlNode node10 in node9.ChildNodes)
                                                        {
                                                            if (node10.Name.Equals("ChartDataPoint"))
                                                            {
                                                                foreach (XmlNode node11 in node10.ChildNodes)
                                                                {
                                                                    if (node11.Name.Equals("Style"))
                                                                    {
                                                                        foreach (XmlNode node12 in node11.ChildNodes)
                                                                        {
                                                                            if (node12.Name.Equals("Color"))
                                                                            {
                                                                                Color colorCode2 = this.GetConfigurationColor(ColorLabel.BelowThreshold, IsDisplayBrachialChart);
                                                                                node12.InnerText = colorCode2.ToString();
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to load the rdlc of the Histogram sub page and localize the strings 
        /// </summary>
        private void SetHistogramSubReportData()
        {
            XmlDocument xmlHistogramPage = new XmlDocument();
            xmlHistogramPage.Load(GetReportFullPath("HistogramPage.rdlc"));

            if (xmlHistogramPage != null)
            {
                UpdateLanguageTagInRDLC(xmlHistogramPage);

                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "zh")
                    AddFontsToRdlc(ref xmlHistogramPage, "SimSun");


                // The histogram page changes only this title textbox; the resource key is also
                // passed as the default text.
                ModifyRdlc(ref xmlHistogramPage, "Textbox", "Textbox1", "Value", _localization.GetLocalizedValue("Frequency_Histograms", "Frequency_Histograms", typeof(Properties.Resources)));
                xmlHistogramPage = ReplaceXmlTags(xmlHistogramPage);

                using (StringReader swReader = new StringReader(xmlHistogramPage.InnerXml))
                {
                    _rptViewer.LocalReport.LoadSubreportDefinition("HistogramPage", swReader);
                }
            }

        }

        /// <summary>
        /// Method to load all the additionalTimePeriod in the rdlc file and populate the data values
        /// </summary>
        private void SetAdditionalTimePeriodReportData()
        {
            XmlDocument xmlAdditionalTimePeriod = new XmlDocument();
            xmlAdditionalTimePeriod.Load(GetReportFullPath("AdditionalTimePeriodPage.rdlc"));

            if (xmlAdditionalTimePeriod != null)
            {
                UpdateLanguageTagInRDLC(xmlAdditionalTimePeriod);

                LocalizeAdditionalTimePeriodPage(xmlAdditionalTimePeriod);

                // One title textbox and one BP-load textbox are filled per configured period. With
                // zero periods the loop makes no edits and no clone calls.
                int totalAdditionalTimePeriod = ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods.Count;
                int timePeriodCounter = 1;

                for (int count = 0; count < totalAdditionalTimePeriod; count++)
                {
                    TimeRange timerange = new TimeRange();

                    // Each period's TimeSpan start and end are put on today's date; a start of
                    // 09:30 becomes today at 09:30:00. Only hours, minutes and seconds are copied.
                    timerange.DtStart = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods[count].StartTime.Hours,
                        ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods[count].StartTime.Minutes,
                        ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods[count].StartTime.Seconds);

                    timerange.DtEnd = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods[count].EndTime.Hours,
                        ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods[count].EndTime.Minutes,
                        ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods[count].EndTime.Seconds);
                    ABPMStudy.ViewModel.TimeSliceViewModel timeSliceViewModel = new ABPMStudy.ViewModel.TimeSliceViewModel(timerange, StatisticType.AdditionalTime);
                    // Element names use the zero-based index, while the title uses
                    // timePeriodCounter, which is one higher. For count 0, textbox txtADTPTitle_0
                    // gets "Time Period-1 " followed by the statistics summary.
                    ModifyRdlc(ref xmlAdditionalTimePeriod, "Textbox", "txtADTPTitle_" + count.ToString(), "Value", "Time Period-" + timePeriodCounter.ToString() + " " + timeSliceViewModel.StatisticsSummary);
                    timePeriodCounter++;

                    ModifyRdlc(ref xmlAdditionalTimePeriod, "Textbox", "txtADTPBPLoad_" + count.ToString(), "Value", timeSliceViewModel.BPLoadSummary);
                    // Here the textboxes of index count are filled before
                    // CloneAdditionalTimePeriod runs with the last index and the current index.
                    // The time-slice page does these two steps in the opposite order, so keep each
                    // page's order when editing it.
                    CloneAdditionalTimePeriod(ref xmlAdditionalTimePeriod, totalAdditionalTimePeriod - 1, count);
                    // Each view model is disposed as soon as its two summaries have been read.
                    timeSliceViewModel.Dispose();
                }

                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "zh")
                    AddFontsToRdlc(ref xmlAdditionalTimePeriod, "SimSun");

                xmlAdditionalTimePeriod = ReplaceXmlTags(xmlAdditionalTimePeriod);

                using (StringReader swReader = new StringReader(xmlAdditionalTimePeriod.InnerXml))
                {
                    _rptViewer.LocalReport.LoadSubreportDefinition("AdditionalTimePeriodPage", swReader);
                }
            }

        }

        /// <summary>
        /// Method to load all the timeslice records in the rdlc file and populate the data values
        /// </summary>
        private void SetTimeSliceStatisticsSubReportData()
        {
            XmlDocument xmlTimeSlicePage = new XmlDocument();
            xmlTimeSlicePage.Load(GetReportFullPath("TimeSliceStatisticsPage.rdlc"));

            if (xmlTimeSlicePage != null)
            {
                UpdateLanguageTagInRDLC(xmlTimeSlicePage);

                LocalizeTimeSlicePage(xmlTimeSlicePage);

                // Slices are read by index from the study. Unlike additional periods, each range
                // keeps the slice's full start and end DateTime and uses StatisticType.TimeSlice.
                int totalTimeSlices = ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.TimeSlices.Count;
                for (int count = 0; count < totalTimeSlices; count++)
                {
                    ABPMStudy.ViewModel.TimeSliceViewModel timeSliceViewModel = new ABPMStudy.ViewModel.TimeSliceViewModel(new TimeRange()
                    {
                        DtStart = ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.TimeSlices[count].StartDateTime,
                        DtEnd = ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.TimeSlices[count].EndDateTime
                    },
                    StatisticType.TimeSlice);

                    // The clone comes before the fills, and the three textboxes are then addressed
                    // with the _count suffix: txtTimeSliceName_2 for the third slice.
                    CloneTimeSlice(ref xmlTimeSlicePage, totalTimeSlices - 1, count);
                    ModifyRdlc(ref xmlTimeSlicePage, "Textbox", "txtTimeSliceName_" + count.ToString(), "Value", ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.TimeSlices[count].TimeSliceName);
                    ModifyRdlc(ref xmlTimeSlicePage, "Textbox", "txtTimeSliceDetails_" + count.ToString(), "Value", timeSliceViewModel.StatisticsSummary);
                    ModifyRdlc(ref xmlTimeSlicePage, "Textbox", "txtBpLoadDetails_" + count.ToString(), "Value", timeSliceViewModel.BPLoadSummary);
                    timeSliceViewModel.Dispose();
                }
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "zh")
                    AddFontsToRdlc(ref xmlTimeSlicePage, "SimSun");

                xmlTimeSlicePage = ReplaceXmlTags(xmlTimeSlicePage);

                using (StringReader swReader = new StringReader(xmlTimeSlicePage.InnerXml))
                {
                    _rptViewer.LocalReport.LoadSubreportDefinition("TimeSliceStatisticsPage", swReader);
                }
            }
        }

        /// <summary>
        /// Method to create the chart images and add it to the rdlc based on the dose response sequences
        /// </summary>
        private void SetDoseResponseImages(ref XmlDocument xmlDoseResponse, DosageResponseSequence doseResponseSequence, int index)
        {
            // Model exceptions pass through unchanged and any other exception is wrapped in
            // LANDENEXViewModelException, so callers see only those two types from this method.
            try
            {
                string xLabel = "Time";
                string yLabel = "mmHg,bpm";

                // Generate brachical images

                DosageResponseGraphHelper graphHelper = new DosageResponseGraphHelper();
                // One TChart is styled once as a flat white chart with a top legend and a black
                // header font. It is then reused for both images: brachial first, central second.
                TChart doseBrachicalTeechart = new TChart();
                doseBrachicalTeechart.Aspect.View3D = false;
                doseBrachicalTeechart.Legend.Visible = true;
                doseBrachicalTeechart.Legend.Alignment = LegendAlignments.Top;
                doseBrachicalTeechart.Panel.Gradient.Visible = false;
                doseBrachicalTeechart.Panel.Color = Colors.White;
                doseBrachicalTeechart.Panel.Bevel.Outer = BevelStyles.None;
                doseBrachicalTeechart.Header.Color = Colors.Black;

                ChartFont doseBrachicalTeechartFont = new ChartFont();
                doseBrachicalTeechartFont.Color = Colors.Black;
                doseBrachicalTeechart.Header.Font = doseBrachicalTeechartFont;

                MemoryStream memoryStreamBrachicalImageHoldr = new MemoryStream();
                // GetElementsByTagName returns a live list fetched once. It still serves both
                // loops because they change only the ImageData content, not the EmbeddedImage
                // elements.
                XmlNodeList nl = xmlDoseResponse.GetElementsByTagName("EmbeddedImage");

                graphHelper.DrawBrachicalSeriesbrachicalChart(doseBrachicalTeechart, doseResponseSequence, xLabel, yLabel);
                // Both exports are 705 by 310 pixels; the size is set before Save writes the
                // bitmap into the stream.
                doseBrachicalTeechart.Export.Image.Bitmap.Width = 705;
                doseBrachicalTeechart.Export.Image.Bitmap.Height = 310;
                doseBrachicalTeechart.Export.Image.Bitmap.Save(memoryStreamBrachicalImageHoldr);
                string base64BrachicalString = MemoryToBase64(memoryStreamBrachicalImageHoldr);

                foreach (XmlNode node in nl)
                {
                    // The Name value is lower-cased before comparing, so an EmbeddedImage named
                    // DosageResponse_2 matches index 2. Elements without attributes are skipped
                    // before the Name lookup.
                    if (node.Attributes.Count > 0 && node.Attributes["Name"].Value.ToLower() == "dosageresponse_" + index)
                    {
                        foreach (XmlNode n in node.ChildNodes)
                        {
                            if (n.Name.ToLower() == "imagedata")
                            {
                                // The base64 text replaces the ImageData content. The break stops
                                // at the first ImageData child, but the outer loop continues, so
                                // every EmbeddedImage with the matching name receives the image.
                                n.InnerXml = base64BrachicalString;
                                break;
                            }
                        }
                    }
                }
                memoryStreamBrachicalImageHoldr.Close();
                memoryStreamBrachicalImageHoldr.Dispose();
                base64BrachicalString = string.Empty;

                //reset to nulls

                doseBrachicalTeechart.Series.RemoveAllSeries();
                // Clearing the series and bottom-axis labels lets the central drawing start on an
                // empty chart that keeps the styling set above. A new stream is needed because the
                // first one has been disposed.
                doseBrachicalTeechart.Series.Clear();
                doseBrachicalTeechart.Axes.Bottom.Labels.Items.Clear();
                memoryStreamBrachicalImageHoldr = new MemoryStream();

                //************* Generate central images

                graphHelper.LoadAixGraph(doseBrachicalTeechart, doseResponseSequence);
                // The central image adds an AIx graph plus the cSYS, cAP and cPP series. Only the
                // cPP call passes axis titles, Time and mmHg.
                graphHelper.LoadChartSeries(doseBrachicalTeechart, doseResponseSequence.CSysDataPoints, string.Empty, string.Empty, "cSYS", Colors.Black, PointerStyles.Circle);
                graphHelper.LoadChartSeries(doseBrachicalTeechart, doseResponseSequence.ApDataPoints, string.Empty, string.Empty, "cAP", Colors.Transparent, PointerStyles.Circle);
                graphHelper.LoadChartSeries(doseBrachicalTeechart, doseResponseSequence.CppDataPoints, xLabel, "mmHg", "cPP", Colors.White, PointerStyles.Triangle);
                // HH is the .NET 24-hour pattern, so a point at 14:05 is labelled 14.
                graphHelper.SetXAxisAsDateTime(doseBrachicalTeechart, "HH");
                graphHelper.SetAxisMinMax(doseBrachicalTeechart);
                graphHelper.SetTitle(doseBrachicalTeechart, "Central");
                doseBrachicalTeechart.Export.Image.Bitmap.Width = 705;
                doseBrachicalTeechart.Export.Image.Bitmap.Height = 310;
                doseBrachicalTeechart.Export.Image.Bitmap.Save(memoryStreamBrachicalImageHoldr);

                base64BrachicalString = MemoryToBase64(memoryStreamBrachicalImageHoldr);

                foreach (XmlNode node in nl)
                {
                    // The central image goes into the EmbeddedImage named map_<index>, such as
                    // map_0 for the first sequence.
                    if (node.Attributes.Count > 0 && node.Attributes["Name"].Value.ToLower() == "map_" + index)
                    {
                        foreach (XmlNode n in node.ChildNodes)
                        {
                            if (n.Name.ToLower() == "imagedata")
                            {
                                n.InnerXml = base64BrachicalString;
                                break;
                            }
                        }
                    }
                }
                memoryStreamBrachicalImageHoldr.Close();
                memoryStreamBrachicalImageHoldr.Dispose();
                base64BrachicalString = string.Empty;

                //reset to nulls & Dispose
                doseBrachicalTeechart.Series.RemoveAllSeries();
                doseBrachicalTeechart.Series.Clear();
                doseBrachicalTeechart.Axes.Bottom.Labels.Items.Clear();
                // The label event is unsubscribed only after both images are exported. The chart
                // and helper references are then dropped.
                graphHelper.UnSubscribeAxisLabelEvent(doseBrachicalTeechart);

                doseBrachicalTeechart = null;
                graphHelper = null;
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
        /// Method to load the rdlc of the dosage response sub page and localize the strings and also calls the function to generate the graphs to populate the images
        /// </summary>
        /// <param name="dosageResponseSequence">OPTIONAL</param>
        private void SetDosageResponseSubReportData(DosageResponseSequence dosageResponseSequence = null)
        {
            // Each call loads a fresh template, so a repeated call starts from the unmodified
            // file. With no sequence, every study sequence gets its own block; with one sequence,
            // only that sequence is laid out at index 0.
            XmlDocument xmlDoseResponse = new XmlDocument();
            xmlDoseResponse.Load(GetReportFullPath("DosageResponsePage.rdlc"));

            UpdateLanguageTagInRDLC(xmlDoseResponse);

            LocalizeDoseResponsePage(xmlDoseResponse);

            if (dosageResponseSequence == null)
            {
                int totalDoseResponse = ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.DosageResponseSequences.Count;
                double top = 0;

                for (int count = 0; count < totalDoseResponse; count++)
                {
                    // A block's top is where tblDoseStatistics_<count> ends, which is its Top plus
                    // its Height in centimetres: Top 2.5cm and Height 4cm give 6.5.
                    string locationStr = ReadRdlc(ref xmlDoseResponse, "Tablix", "tblDoseStatistics_" + count.ToString(), "Top");
                    locationStr = locationStr.Replace("cm", string.Empty);

                    string sizeStr = ReadRdlc(ref xmlDoseResponse, "Tablix", "tblDoseStatistics_" + count.ToString(), "Height");
                    sizeStr = sizeStr.Replace("cm", string.Empty);

                    // If either value is empty, top keeps the value from the previous sequence, or
                    // 0 for the first sequence.
                    if (!string.IsNullOrEmpty(locationStr) && !string.IsNullOrEmpty(sizeStr))
                    {
                        // The invariant culture reads the RDLC's dot decimal separator. Under
                        // de-DE, where the dot groups thousands, "2.5" would parse as 25.
                        top = Convert.ToDouble(locationStr, CultureInfo.InvariantCulture) + Convert.ToDouble(sizeStr, CultureInfo.InvariantCulture);
                    }

                    // The clone gets the last index, the current index, the computed top and the
                    // sequence. The images for index count are generated afterwards and go into
                    // that index's named images.
                    CloneDosageResponsePage(ref xmlDoseResponse, totalDoseResponse - 1, count, top, ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.DosageResponseSequences[count]);
                    SetDoseResponseImages(ref xmlDoseResponse, ABPMStudy.ViewModel.ABPStudyDataHelper.Instance.DosageResponseSequences[count], count);
                }
            }
            else
            {
                double top = 0;

                // A single sequence is positioned from tblDoseStatistics_0, and 0 is passed as
                // both the last index and the current index.
                string locationStr = ReadRdlc(ref xmlDoseResponse, "Tablix", "tblDoseStatistics_" + "0", "Top");
                locationStr = locationStr.Replace("cm", string.Empty);

                string sizeStr = ReadRdlc(ref xmlDoseResponse, "Tablix", "tblDoseStatistics_" + "0", "Height");
                sizeStr = sizeStr.Replace("cm", string.Empty);

                if (!string.IsNullOrEmpty(locationStr) && !string.IsNullOrEmpty(sizeStr))
                {
                    top = Convert.ToDouble(locationStr, CultureInfo.InvariantCulture) + Convert.ToDouble(sizeStr, CultureInfo.InvariantCulture);
                }

                CloneDosageResponsePage(ref xmlDoseResponse, 0, 0, top, dosageResponseSequence);
                SetDoseResponseImages(ref xmlDoseResponse, dosageResponseSequence, 0);
            }

            // The font and the tag replacement run after all sequences are cloned and imaged, so
            // they act on the finished document.
            if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "zh")
                AddFontsToRdlc(ref xmlDoseResponse, "SimSun");

            xmlDoseResponse = ReplaceXmlTags(xmlDoseResponse);

            using (StringReader swReader = new StringReader(xmlDoseResponse.InnerXml))
            {
                _rptViewer.LocalReport.LoadSubreportDefinition("DosageResponsePage", swReader);
            }
        }
    }
}
