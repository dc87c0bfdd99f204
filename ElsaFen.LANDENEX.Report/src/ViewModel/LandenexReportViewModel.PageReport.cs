/*
 * Builds the printed or PDF report for whichever main tab is showing, and renders the central
 * blood pressure page as a report of its own. GeneratePageReport picks sub-report setters and page
 * parameters from the active tab and its mode, and for the central blood pressure sub-tab it hands
 * off to GenerateCBPPageReport. That method loads CBPPage.rdlc as XML and writes text values
 * through SetTextboxValues. It then embeds two TeeChart bitmaps through GenerateCharts and loads
 * the edited XML into a new ReportViewer. The result is either a PDF saved through a file dialog
 * or a print dialog raised from a RenderingComplete handler, where m_PrintCBPReport and m_IsPaged
 * decide whether each viewer prints once rendering finishes.
 */
using Microsoft.Reporting.WinForms;
using ReportViewer = Microsoft.Reporting.WinForms.ReportViewer;
using Steema.TeeChart.WPF;
using ElsaFen.LANDENEX.ABPMStudy.Model;
using ElsaFen.LANDENEX.ABPMStudy.View;
using ElsaFen.LANDENEX.ABPMStudy.View.Statistics;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Graph.View;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Report.View;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using ElsaFen.LANDENEX.ViewModelHelper;
using System;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using Windows = System.Windows;
using ElsaFen.LANDENEX.Report.Properties;

namespace ElsaFen.LANDENEX.Report.ViewModel
{
    /// <summary>
    /// To generate a report that will be printed on paper or save as a PDF document format.
    /// </summary>
    public partial class LandenexReportViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Adds content for the active main tab only: each shown branch calls a data setter and
        /// pushes a matching "...PageParam" report parameter, mostly with the value "false". Tabs
        /// not named in the switch add nothing. The central blood pressure sub-tab builds and
        /// prints a separate report instead of adding to this one.
        /// </summary>
        private void GeneratePageReport()
        {
            switch (ABPMainDisplayViewModel.CurrentTab)
            {
                case LANDENEXMainTabName.VitalsData:
                    {
                        SetSummarySubReport();
                        PushParameter(new Microsoft.Reporting.WinForms.ReportParameter("SummaryPageParam", "false"));
                        break;
                    }

                // MeasurementOptions and PatientInfo fall through to the same patient information
                // page and parameter.
                case LANDENEXMainTabName.MeasurementOptions:
                case LANDENEXMainTabName.PatientInfo:
                    {
                        SetPatientInformationSubReport();
                        PushParameter(new Microsoft.Reporting.WinForms.ReportParameter("PatientInformationPageParam", "false"));
                        break;
                    }

                case LANDENEXMainTabName.Statistics:
                    {
                        // Each of the three statistics modes adds a different page; a mode other
                        // than these three adds nothing and pushes no parameter.
                        if (ABPMainDisplayViewModel.StatisticsMode == StatisticsMode.Standard)
                        {
                            SetStatisticsSubReport();
                            PushParameter(new Microsoft.Reporting.WinForms.ReportParameter("StatisticsPageParam", "false"));
                        }
                        else if (ABPMainDisplayViewModel.StatisticsMode == StatisticsMode.AdditionalTime)
                        {
                            // The additional time period page is built only when the program has
                            // at least one period. With a null or empty list, the parameter is
                            // pushed as "true", the only "true" value in this switch, and no page
                            // name is recorded.
                            if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods != null && ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods.Count > 0)
                            {
                                SetAdditionalTimePeriodReportData();
                                PushParameter(new Microsoft.Reporting.WinForms.ReportParameter("AdditionalTimePeriodPageParam", "false"));
                                // Only this branch and the load calculation branch below record a
                                // page name in ReportPages; the other tabs push parameters only.
                                ReportPages.Add("Additional Time Period Page");
                            }
                            else
                                PushParameter(new Microsoft.Reporting.WinForms.ReportParameter("AdditionalTimePeriodPageParam", "true"));
                        }
                        else if (ABPMainDisplayViewModel.StatisticsMode == StatisticsMode.LoadCalculation)
                        {
                            SetBpLoadSubReportData();
                            PushParameter(new Microsoft.Reporting.WinForms.ReportParameter("BPLoadPageParam", "false"));
                            ReportPages.Add("BP Load Page");
                        }
                        break;
                    }

                case LANDENEXMainTabName.SelectReading:
                    {
                        SetTimeSliceStatisticsSubReportData();
                        PushParameter(new Microsoft.Reporting.WinForms.ReportParameter("TimeSliceStatisticsPageParam", "false"));
                        break;
                    }

                case LANDENEXMainTabName.Data:
                    {
                        // Output depends on the selected data sub-tab; a sub-tab other than these
                        // three adds nothing.
                        if (ABPMainDisplayViewModel.SelectedABPDataTabName == ABPDataTabName.Summary)
                        {
                            SetSummarySubReport();
                            PushParameter(new Microsoft.Reporting.WinForms.ReportParameter("SummaryPageParam", "False"));
                        }
                        else if (ABPMainDisplayViewModel.SelectedABPDataTabName == ABPDataTabName.AorticAugmentationIndex)
                        {
                            SetAasiPageSubReportData();
                            PushParameter(new Microsoft.Reporting.WinForms.ReportParameter("AASIPageParam", "false"));
                        }
                        else if (ABPMainDisplayViewModel.SelectedABPDataTabName == ABPDataTabName.CentralBloodPressure)
                        {
                            // Goes to a separate viewer with Print output, so no parameter is
                            // pushed to this report for the central blood pressure page.
                            GenerateCBPPageReport(ReportOutputType.Print);
                        }
                        break;
                    }

                case LANDENEXMainTabName.HourlyAverage:
                    {
                        // ABPM alone adds only the hourly averages page; Both and Homebp also add
                        // the study comparison page and its parameter. Any other graph type adds
                        // nothing.
                        if (_hourlyAverageViewModel.HourlyGraphType == HAGraphType.Abpm)
                        {
                            SetHourlyAveragesSubReport();
                            PushParameter(new Microsoft.Reporting.WinForms.ReportParameter("HourlyAvgPageParam", "false"));
                        }
                        else if (_hourlyAverageViewModel.HourlyGraphType == HAGraphType.Both || _hourlyAverageViewModel.HourlyGraphType == HAGraphType.Homebp)
                        {
                            SetHourlyAveragesSubReport();
                            SetStudyComparisonPageSubReportData();
                            PushParameter(new Microsoft.Reporting.WinForms.ReportParameter("HourlyAvgPageParam", "false"));
                            PushParameter(new Microsoft.Reporting.WinForms.ReportParameter("StudyComparisonPageParam", "false"));
                        }
                        break;
                    }

                case LANDENEXMainTabName.Doseresponse:
                    {
                        // Uses whatever dose response sequence is currently selected in the study
                        // helper.
                        SetDosageResponseSubReportData(ABPStudyDataHelper.Instance.SelectedDoseResponseSequence);
                        PushParameter(new Microsoft.Reporting.WinForms.ReportParameter("DosageResponsePageParam", "false"));
                        break;
                    }

                case LANDENEXMainTabName.BPLoad:
                    {
                        SetBpLoadSubReportData();
                        PushParameter(new Microsoft.Reporting.WinForms.ReportParameter("BPLoadPageParam", "false"));
                        break;
                    }

                case LANDENEXMainTabName.HomeBPCompare:
                    {
                            // Finds the configured report format whose Name equals the current
                            // format name. FirstOrDefault yields null when none matches, and that
                            // null is passed on unchanged. No page parameter is pushed in this
                            // branch.
                            string currentReport = _reportFormatName;
                            ReportDataCollection reportDataCollection = LandenexConfiguration.Instance.LandenexReport.ReportFormatContainer.ReportCollection.FirstOrDefault(c => c.Name == currentReport);
                            AddStudyComparisonPage(reportDataCollection);
                      
                        break;
                    }
                case LANDENEXMainTabName.Histogram:
                    {
                        SetHistogramSubReportData();
                        PushParameter(new Microsoft.Reporting.WinForms.ReportParameter("HistogramPageParam", "false"));
                        break;
                    }


                case LANDENEXMainTabName.MonitorSystemConfiguration:
                    {
                        //Printing fails when clicking on Print icon on Monitor system configuration tab
                        SetMonitorSystemConfigurationSubReport();
                        PushParameter(new Microsoft.Reporting.WinForms.ReportParameter("MonitorConfigPageParam", "false"));
                        break;
                    }

            }
        }

        /// <summary>
        /// To set indivisual manipulating field
        /// </summary>
        /// <param name="xmlCBPPage">Xml Document</param>
        /// <param name="centralWaveformData">CentralWaveform data</param>
        private void SetTextboxValues(XmlDocument xmlCBPPage, CentralWaveformBPData centralWaveformData)
        {

            try
            {
                // A measurement whose text form equals cbpError prints as cbpErrorText, a zero
                // prints as notAvaliable, and any other value prints as the number plus its unit.
                const string cbpError = "9999";
                const string cbpErrorText = "NC";
                string notAvaliable = "--";
                string unitMMHG = " mmHg";
                string unitAI = "%";
                string unitHR = " bpm";

                string brachialSystolic;
                string brachialDiastolic;
                string centralSystolic = notAvaliable;
                string centralDiastolic = notAvaliable;
                string augmentPressure = notAvaliable;
                string pusePressure = notAvaliable;
                string augmentIndex = notAvaliable;
                string augmentIndex75 = notAvaliable;
                string meanArterialPressure = notAvaliable;
                string heartRate = notAvaliable;
                string firstReading = string.Empty;

                // Patient boxes are filled from the loaded program when there is one; otherwise
                // the else branch writes empty strings to the same seven boxes.
                if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram != null)
                {
                    // Name order is last, first, middle, joined by single spaces, so an empty
                    // middle name leaves a trailing space.
                    string patientName = string.Format("{0} {1} {2}", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientLastName,
                        ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientFirstName, ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientMiddleName);
                    ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientName", "Value", patientName);
                    ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientID", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.ExternalPatientID);
                    ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientStudyReference", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyReference);
                    // The stored start date goes through HelperFunctions.StringToDate and prints
                    // in the current culture's short date format.
                    ModifyRdlc(ref xmlCBPPage, "Textbox", "txtStudyDate", "Value", HelperFunctions.StringToDate(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyStartDateDate).ToShortDateString());
                    if (!string.IsNullOrEmpty(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.BirthDate))
                    {
                        DateTime birthDate;
                        // Parses with the current thread culture. A failed parse leaves birthDate
                        // at DateTime.MinValue, which the next check turns into an empty box.
                        DateTime.TryParse(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.BirthDate, Thread.CurrentThread.CurrentCulture, System.Globalization.DateTimeStyles.None, out birthDate);
                        if (birthDate != DateTime.MinValue)
                            ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientDOB", "Value", birthDate.ToShortDateString());
                        else
                            ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientDOB", "Value", string.Empty);
                    }
                    else
                    {
                        ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientDOB", "Value", string.Empty);
                    }
                    // An age of zero or less prints the localized "N/A" text instead of a number.
                    if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Age > 0)
                    {
                        ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientAge", "Value", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Age.ToString());
                    }
                    else
                    {
                        ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientAge", "Value", _localization.GetLocalizedValue("Not_Applicable", "N/A", typeof(Properties.Resources)));
                    }
                    // The gender is lower-cased and compared with three fixed values. Any other
                    // value leaves gender empty, so the box is blanked.
                    string gender = string.Empty;
                    if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Gender.ToLower().Equals("prefernottosay"))
                    {
                        gender = _localization.GetLocalizedValue("Prefer_Not_To_Say", "Prefer not to say", typeof(Properties.Resources));
                    }
                    else if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Gender.ToLower().Equals("male"))
                    {
                        gender = _localization.GetLocalizedValue("Male", "Male", typeof(Properties.Resources));
                    }
                    else if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Gender.ToLower().Equals("female"))
                    {
                        gender = _localization.GetLocalizedValue("Female", "Female", typeof(Properties.Resources));
                    }
                    ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientGender", "Value", gender);
                }
                else
                {
                    ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientName", "Value", string.Empty);
                    ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientID", "Value", string.Empty);
                    ModifyRdlc(ref xmlCBPPage, "Textbox", "txtStudyDate", "Value", string.Empty);
                    ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientDOB", "Value", string.Empty);
                    ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientAge", "Value", string.Empty);
                    ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientGender", "Value", string.Empty);
                    ModifyRdlc(ref xmlCBPPage, "Textbox", "txtPatientStudyReference", "Value", string.Empty);
                }
                // Brachial values follow the zero / error-code / unit rule. For example, Systolic
                // 132 gives "132 mmHg", 9999 gives "NC", and 0 gives "--".
                // GetCentralWaveformDataFromSelectedReading zeroes these two values for erroneous
                // readings, so those print "--".
                brachialSystolic = (centralWaveformData.Systolic == 0) ? notAvaliable : (centralWaveformData.Systolic.ToString() == cbpError) ? cbpErrorText : centralWaveformData.Systolic.ToString() + unitMMHG;
                brachialDiastolic = (centralWaveformData.Diastolic == 0) ? notAvaliable : (centralWaveformData.Diastolic.ToString() == cbpError) ? cbpErrorText : centralWaveformData.Diastolic.ToString() + unitMMHG;

                //Check to identify HeartRate should be displayed the captured value or 'NA' if no value was achieved.
                heartRate = (centralWaveformData.HeartRate == 0) ? notAvaliable : centralWaveformData.HeartRate.ToString() + unitHR;

                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPSYS", "Value", brachialSystolic);
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPDIA", "Value", brachialDiastolic);
                string cbpTime = string.Empty;
                // Only hours and minutes are shown: a reading at 14:05:37 becomes "14:05" through
                // the hh\:mm format.
                TimeSpan cbpActualTime = new TimeSpan(centralWaveformData.Hour, centralWaveformData.Min, centralWaveformData.Sec);
                string cbpReadingTime = cbpActualTime.ToString(@"hh\:mm");
                // The date part is added only when year, month and day are all nonzero. Year holds
                // two digits here, so it goes through HelperFunctions.GetYear before the DateTime
                // is built.
                if (centralWaveformData.Year != 0 && centralWaveformData.Month != 0 && centralWaveformData.Day != 0)
                {
                    cbpTime = new DateTime(HelperFunctions.GetYear(centralWaveformData.Year), centralWaveformData.Month, centralWaveformData.Day).ToShortDateString();
                }

                // Time and date are separated by two spaces. With no date part the text is "14:05
                // ", and the reading box then reads like "#12 14:05  " followed by the date when
                // present.
                firstReading = string.Format("{0}  {1}", cbpReadingTime, cbpTime);
                int index = centralWaveformData.Index;
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPReadling", "Value", "#" + index.ToString() + " " + firstReading);
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPHR", "Value", heartRate);
                // Central values follow the same zero / error-code / unit rule as the brachial
                // values; the pressures use " mmHg".
                centralSystolic = (centralWaveformData.CentralSystolic == 0) ? notAvaliable : (centralWaveformData.CentralSystolic.ToString() == cbpError) ? cbpErrorText : centralWaveformData.CentralSystolic.ToString() + unitMMHG;
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPcSYS", "Value", centralSystolic);
                centralDiastolic = (centralWaveformData.CentralDaistolic == 0) ? notAvaliable : (centralWaveformData.CentralDaistolic.ToString() == cbpError) ? cbpErrorText : centralWaveformData.CentralDaistolic.ToString() + unitMMHG;
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPcDIA", "Value", centralDiastolic);
                // Augmentation indices use "%" with no leading space, e.g. 27 gives "27%".
                augmentIndex = (centralWaveformData.CentralAugmentationIndex == 0) ? notAvaliable : (centralWaveformData.CentralAugmentationIndex.ToString() == cbpError) ? cbpErrorText : centralWaveformData.CentralAugmentationIndex.ToString() + unitAI;
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPcAIX", "Value", augmentIndex);
                augmentIndex75 = (centralWaveformData.CentralAugmentationIndex75 == 0) ? notAvaliable : (centralWaveformData.CentralAugmentationIndex75.ToString() == cbpError) ? cbpErrorText : centralWaveformData.CentralAugmentationIndex75.ToString() + unitAI;
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPcAIX75", "Value", augmentIndex75);
                augmentPressure = (centralWaveformData.CentralAugmentationPressure == 0) ? notAvaliable : (centralWaveformData.CentralAugmentationPressure.ToString() == cbpError) ? cbpErrorText : centralWaveformData.CentralAugmentationPressure.ToString() + unitMMHG;
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPcAP", "Value", augmentPressure);
                pusePressure = (centralWaveformData.CentralPulsePressure == 0) ? notAvaliable : (centralWaveformData.CentralPulsePressure.ToString() == cbpError) ? cbpErrorText : centralWaveformData.CentralPulsePressure.ToString() + unitMMHG;
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPcPP", "Value", pusePressure);
                meanArterialPressure = (centralWaveformData.CentralMeanAttrialPressure == 0) ? notAvaliable : (centralWaveformData.CentralMeanAttrialPressure.ToString() == cbpError) ? cbpErrorText : centralWaveformData.CentralMeanAttrialPressure.ToString() + unitMMHG;
                ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPcMAP", "Value", meanArterialPressure);

            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the next multiple strictly above toRound: RoundUp(122, 10) = 10 - 2 + 122 = 130.
        /// An exact multiple moves up a whole step, so RoundUp(120, 10) is also 130. A zero
        /// multiple throws DivideByZeroException.
        /// </summary>
        private int RoundUp(int toRound, int multiple)
        {
            return multiple - toRound % multiple + toRound;
        }
        /// <summary>
        /// Drops the remainder, so RoundDown(73, 10) = 70 and exact multiples stay as they are.
        /// Because C# % keeps the dividend's sign, RoundDown(-5, 10) = -5 - (-5) = 0.
        /// </summary>
        private int RoundDown(int toRound, int multiple)
        {
            return toRound - toRound % multiple;
        }

        /// <summary>
        /// Draws the averaged central pressure pulse with the x axis in milliseconds. When the data
        /// or its pulse collection is null or empty, it adds nothing and the chart is exported
        /// without a series.
        /// </summary>
        private void LoadAverageCentralWaveform(TChart chart, CentralWaveformBPData centralWaveformData, double samplesProcessed)
        {
            if (centralWaveformData != null && centralWaveformData.CentralAveragePressurePulse != null && centralWaveformData.CentralAveragePressurePulse.Count > 0)
            {
                CBPGraph graph = new CBPGraph(chart);
                // With 128 samples per second, 100 samples give 100 / 128 * 1000 = 781.25,
                // truncated to 781 ms, with axis ticks every 200 ms.
                int patientWaveformSeriesDuration = (int)((centralWaveformData.CentralAveragePressurePulse.Count / samplesProcessed) * 1000);

                // The float samples are copied into a double array, the form AddLineSeries takes
                // here.
                double[] avgCBPWave = new double[centralWaveformData.CentralAveragePressurePulse.Count];
                for (int i = 0; i < centralWaveformData.CentralAveragePressurePulse.Count; i++)
                {
                    avgCBPWave[i] = centralWaveformData.CentralAveragePressurePulse[i];
                }
                graph.SetXAxis("ms", 0, patientWaveformSeriesDuration, 200);
                graph.SetXAxisLabels(0, patientWaveformSeriesDuration, 200);
                // The y range is padded by 5 mmHg and snapped to tens from the central values
                // rather than the samples. Diastolic 78 and systolic 117 give RoundDown(73) = 70
                // and RoundUp(122) = 130, with ticks every 10.
                int lowestValue = RoundDown(centralWaveformData.CentralDaistolic - 5, 10);
                int heighestValue = centralWaveformData.CentralSystolic + 5;
                int HighValue = RoundUp(heighestValue, 10);
                graph.SetYAxis("mmHg", lowestValue, HighValue, 10);
                graph.AddLineSeries(avgCBPWave, Colors.Red, true);
            }
        }
        /// <summary>
        /// Draws the measured brachial cuff waveform with the x axis in whole seconds. Null or
        /// empty data adds no series.
        /// </summary>
        private void LoadMeasuredBrachicalWaveform(TChart chart, CentralWaveformBPData centralWaveformData, double samplesProcessed)
        {
            if (centralWaveformData != null && centralWaveformData.MeasuredBrachialCuffWaveform != null && centralWaveformData.MeasuredBrachialCuffWaveform.Count > 0)
            {
                CBPGraph graph = new CBPGraph(chart);
                int waveformCount = centralWaveformData.MeasuredBrachialCuffWaveform.Count;
                // Seconds are truncated to an int: 1024 samples / 128 = 8 s, but 1000 samples
                // gives 7.8, which becomes 7, with one tick per second.
                int patientWaveformSeriesDuration = (int)(centralWaveformData.MeasuredBrachialCuffWaveform.Count / samplesProcessed);

                double[] measureBrachicalwawform = new double[waveformCount];
                for (int i = 0; i < waveformCount; i++)
                {
                    measureBrachicalwawform[i] = centralWaveformData.MeasuredBrachialCuffWaveform[i];
                }
                graph.SetXAxis("sec", 0, patientWaveformSeriesDuration, 1);
                //Hide Left Y Axis line
                chart.Axes.Left.Visible = false;
                graph.AddLineSeries(measureBrachicalwawform, Colors.Black, false);

            }
        }
        /// <summary>
        /// Renders the average central chart and the measured brachial chart to bitmaps and writes
        /// each, base64 encoded, into the matching ImageData element of the report XML. The
        /// document is edited in place before it is loaded into the viewer.
        /// </summary>
        private void GenerateCharts(ref XmlDocument xmlPageBreak, CentralWaveformBPData centralWaveformData)
        {
            //8 seconds run is 1024 samples. Means 128 samples per second
            double samplesProcessed = 128;

            try
            {

                // Flat, legend-free, non-zoomable chart on a plain white panel without bevel, used
                // only as an image source.
                TChart chart = new TChart();
                chart.Aspect.View3D = false;
                chart.Legend.Visible = false;
                chart.Zoom.Allow = false;
                chart.Panel.Color = Colors.White;
                chart.Panel.Gradient.Visible = false;
                chart.Panel.Bevel.Outer = Steema.TeeChart.WPF.Drawing.BevelStyles.None;

                // The series is loaded before the header is set. With no pulse data the bitmap
                // still carries the header and an empty plot.
                LoadAverageCentralWaveform(chart, centralWaveformData, samplesProcessed);
                // Create the chart Text header.
                chart.Header.Text = _localization.GetLocalizedValue("AverageCentralWaveformHeader","Average Central Waveform",typeof(Properties.Resources));
                MemoryStream imgstream = new MemoryStream();

                //Save the graph in a MemoryStream.
                chart.Export.Image.Bitmap.Width = 500;
                // Fixed bitmap size of 500 by 380; the brachial chart below uses 500 by 190.
                chart.Export.Image.Bitmap.Height = 380;
                chart.Export.Image.Bitmap.Save(imgstream);

                //Update the xml document with the base64equivalant of the graph.
                //for mechanical cbp file
                string base64equivalant = MemoryToBase64(imgstream);

                // The stream is closed only after MemoryToBase64 has read it, and the chart's
                // series and bottom labels are cleared before it is dropped.
                imgstream.Close();
                imgstream.Dispose();
                imgstream = null;
                chart.Series.RemoveAllSeries();
                chart.Series.Clear();
                chart.Axes.Bottom.Labels.Items.Clear();
                chart = null;

                // GetElementsByTagName searches the whole document. Only the first ImageData whose
                // parent is named "Dummy_AvgCentral" receives the image, and an empty base64
                // string leaves every element as it was.
                XmlNodeList nodesList = xmlPageBreak.GetElementsByTagName("ImageData");
                if (nodesList != null && nodesList.Count > 0 && !string.IsNullOrEmpty(base64equivalant))
                {
                    foreach (XmlNode node in nodesList)
                    {
                        if (node.ParentNode != null && node.ParentNode.Attributes["Name"].Value == "Dummy_AvgCentral")
                        {
                            node.InnerXml = base64equivalant;
                            break;
                        }
                    }
                }
                nodesList = null;
                base64equivalant = string.Empty;
                // The brachial chart turns off only 3D, legend and zoom and keeps the default
                // panel styling.
                TChart chartBrachial = new TChart();
                chartBrachial.Aspect.View3D = false;
                chartBrachial.Legend.Visible = false;
                chartBrachial.Zoom.Allow = false;

                LoadMeasuredBrachicalWaveform(chartBrachial, centralWaveformData, samplesProcessed);
                // Create the chart Text header.
                chartBrachial.Header.Text = _localization.GetLocalizedValue("MeasuredBrachialWaveformHeader","Measured Brachial Waveform",typeof(Properties.Resources));
                imgstream = new MemoryStream();

                //Save the graph in a MemoryStream.
                chartBrachial.Export.Image.Bitmap.Width = 500;
                chartBrachial.Export.Image.Bitmap.Height = 190;
                chartBrachial.Export.Image.Bitmap.Save(imgstream);

                //Update the xml document with the base64equivalant of the graph.
                //for mechanical cbp file
                base64equivalant = MemoryToBase64(imgstream);

                imgstream.Close();
                imgstream.Dispose();
                imgstream = null;
                chartBrachial.Series.RemoveAllSeries();
                chartBrachial.Series.Clear();
                chartBrachial.Axes.Bottom.Labels.Items.Clear();
                chartBrachial = null;
                // The list is fetched again so the brachial image can be matched by its own parent
                // name, "Dummy_MeasureBrachial".
                nodesList = xmlPageBreak.GetElementsByTagName("ImageData");

                if (nodesList != null && nodesList.Count > 0 && !string.IsNullOrEmpty(base64equivalant))
                {
                    foreach (XmlNode node in nodesList)
                    {
                        if (node.ParentNode != null && node.ParentNode.Attributes["Name"].Value == "Dummy_MeasureBrachial")
                        {
                            node.InnerXml = base64equivalant;
                            break;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        //Added parameter ReportOutputType to indentify if report is going to print or save as a PDF file.
        /// <summary>
        /// Generate Central Blood pressure Page report
        /// </summary>
        private void GenerateCBPPageReport(ReportOutputType outPutType)
        {
            // Both flags are cleared first. CBPRptViewer_RenderingComplete then prints only after
            // the Print branch sets m_PrintCBPReport again, and RptViewer_RenderingComplete does
            // not print the main viewer.
            m_PrintCBPReport = false;
            XmlDocument xmlCBPPage = new XmlDocument();
            // Loading happens before the try, so a missing or malformed file throws straight out
            // of the method without passing through the catches below.
            xmlCBPPage.Load(GetReportFullPath("CBPPage.rdlc"));
            m_IsPaged = false;
            try
            {
                if (xmlCBPPage != null)
                {
                    // Language and localization edits are applied to the XML before any values or
                    // images are written into it.
                    UpdateLanguageTagInRDLC(xmlCBPPage);
                    LocalizeCBPReport(xmlCBPPage);
                    // Each call creates a new local-mode viewer with external images enabled. The
                    // rendering handler is attached before the refresh so it runs when this report
                    // finishes rendering.
                    _cbprptViewer = new Microsoft.Reporting.WinForms.ReportViewer();
                    _cbprptViewer.Reset();
                    _cbprptViewer.ShowExportButton = true;
                    _cbprptViewer.ProcessingMode = Microsoft.Reporting.WinForms.ProcessingMode.Local;
                    _cbprptViewer.LocalReport.EnableExternalImages = true;
                    _cbprptViewer.RenderingComplete += new RenderingCompleteEventHandler(CBPRptViewer_RenderingComplete);
                    // The selected reading is turned into a display copy with brachial values,
                    // time and index overlaid; see GetCentralWaveformDataFromSelectedReading.
                    CentralWaveformBPData centralWaveformData = GetCentralWaveformDataFromSelectedReading(ABPStudyDataHelper.Instance.SelectedBPDataReading);
                    SetTextboxValues(xmlCBPPage, centralWaveformData);
                    GenerateCharts(ref xmlCBPPage, centralWaveformData);
                    // For a Chinese UI culture the SimSun font is added to the report definition.
                    if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "zh")
                    {
                        AddFontsToRdlc(ref xmlCBPPage, "SimSun");
                    }
                    // ReplaceXmlTags returns the document that is used from here on. Its InnerXml
                    // becomes the viewer's report definition through a StringReader.
                    xmlCBPPage = ReplaceXmlTags(xmlCBPPage);
                    using (System.IO.StringReader sr = new System.IO.StringReader(xmlCBPPage.InnerXml))
                    {
                        _cbprptViewer.LocalReport.LoadReportDefinition(sr);
                    }
                    _cbprptViewer.SetDisplayMode(Microsoft.Reporting.WinForms.DisplayMode.PrintLayout);
                    _cbprptViewer.LocalReport.Refresh();
                    _cbprptViewer.RefreshReport();
                    // For PDF output the report is rendered into bytes with default device
                    // settings. The bytes are written only if the user confirms the dialog and the
                    // chosen file is not locked. FileMode.Create replaces an existing unlocked
                    // file.
                    if (outPutType == ReportOutputType.Pdf)
                    {
                        //User always ask for save as a file and not for print report.
                        byte[] bytes;
                        string deviceInfo = string.Empty;
                        string mimeType;
                        string encoding;
                        string extension;
                        string[] streams;
                        Warning[] warnings;
                        bytes = _cbprptViewer.LocalReport.Render("PDF", null, out mimeType, out encoding, out extension, out streams, out warnings);
                        using (System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog())
                        {
                            saveFileDialog.Filter = "*PDF files (*.pdf)|*.pdf";
                            saveFileDialog.FilterIndex = 2;
                            saveFileDialog.RestoreDirectory = true;
                            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                System.IO.FileInfo _currentSaveFileInfo = new System.IO.FileInfo(saveFileDialog.FileName);
                                //Check to identify if the user tries to save the file and the file is opened by other process at the moment.
                                if (_currentSaveFileInfo.Exists && IsFileLocked(_currentSaveFileInfo))
                                {
                                    WpfMessageBox.Show(_localization.GetLocalizedValue("CentralFileReportOpen", "Cannot save the file. Please check if file is open.", typeof(Properties.Resources)));
                                }
                                else
                                {
                                    FileStream filestream = new FileStream(saveFileDialog.FileName, FileMode.Create);
                                    filestream.Write(bytes, 0, bytes.Length);
                                    filestream.Close();
                                }
                            }
                        }
                    }
                    else if (outPutType == ReportOutputType.Print)
                    {
                        // For printing, the flag is set so the rendering handler opens the print
                        // dialog once this viewer's rendering completes.
                        m_PrintCBPReport = true;
                    }

                }
            }
            catch (Microsoft.Reporting.WinForms.LocalProcessingException ex)
            {
                // Report processing errors are shown to the user and logged under the signed-in
                // user's name, or "AppDefault" when nobody is signed in, and are not rethrown.
                WpfMessageBox.Show(_localization.GetLocalizedValue("CBP_Report_Error", "An error occurred during CBP report processing. Please try again",typeof(Properties.Resources)));
                string userName = (AuthEngine.Instance.LANDENEXLoggedInUser != null) ? AuthEngine.Instance.LANDENEXLoggedInUser.UserName : "AppDefault";
                Log.Instance.WriteException(userName, ex);
            }
            catch (LANDENEXModelException)
            {
                // Model exceptions propagate unchanged; any other exception is wrapped in
                // LANDENEXViewModelException.
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
            finally
            {
                if (xmlCBPPage != null)
                {
                    xmlCBPPage = null;
                }
            }
        }
        /// <summary>
        /// Opens the print dialog only for a CBP report flagged for printing and rendered without
        /// an exception. It then clears the flag so later renders of the same viewer do not print
        /// again.
        /// </summary>
        private void CBPRptViewer_RenderingComplete(object sender, RenderingCompleteEventArgs e)
        {
            if (m_PrintCBPReport && e.Exception == null && _cbprptViewer != null)
            {
                _cbprptViewer.PrintDialog();
                m_PrintCBPReport = false;
            }
        }
        /// <summary>
        /// Builds the data shown on the CBP page: the waveform record matched to the reading,
        /// overlaid with the reading's own brachial values, heart rate, serial number and
        /// timestamp.
        /// </summary>
        private CentralWaveformBPData GetCentralWaveformDataFromSelectedReading(ElsaFen.LANDENEX.DataComponents.BPDataReading SelectedBPDataReading)
        {
            // A waveform record is matched when its Index equals the reading's CIndex.
            CentralWaveformBPData centralWaveformData = ABPStudyDataHelper.Instance.CentralWaveformBpDataReadings.FirstOrDefault(item => item.Index == SelectedBPDataReading.CIndex);
            if (centralWaveformData == null)
            {
                // With no match, an empty record with empty waveform collections is used, so both
                // chart loaders add no series and the measurement boxes print "--" for zero
                // values.
                centralWaveformData = new CentralWaveformBPData()
                {
                    CentralAveragePressurePulse = new Collection<float>(),
                    MeasuredBrachialCuffWaveform = new Collection<float>()
                };
            }
            // All changes below are made on the object returned by Clone, and that object is what
            // the method returns.
            CentralWaveformBPData cbpDataItem = centralWaveformData.Clone();
            // Tagged readings have both waveforms cleared, so their charts are exported without
            // series.
            if (SelectedBPDataReading.IsTagged)
            {
                cbpDataItem.CentralAveragePressurePulse.Clear();
                cbpDataItem.MeasuredBrachialCuffWaveform.Clear();
                cbpDataItem.IsTagged = SelectedBPDataReading.IsTagged;
            }
            cbpDataItem.HeartRate = (ushort)SelectedBPDataReading.HeartRate;
            // Erroneous readings get zero brachial values, which SetTextboxValues prints as "--".
            if (SelectedBPDataReading.IsErroneousEventCode)
            {
                cbpDataItem.Systolic = (ushort)0;
                cbpDataItem.Diastolic = (ushort)0;
            }
            else
            {
                cbpDataItem.Systolic = (ushort)SelectedBPDataReading.BrachialSysValue;
                cbpDataItem.Diastolic = (ushort)SelectedBPDataReading.BrachialDiaValue;
            }
            // Index is replaced by the reading's SrNo, which the page prints after "#".
            cbpDataItem.Index = (ushort)SelectedBPDataReading.SrNo;
            int yearValue;
            // Keeps only the last two digits of the year: 2024 becomes "2024".Substring(2, 2) =
            // "24", which parses to 24 and is stored in a byte.
            int.TryParse(SelectedBPDataReading.ReadingDateTime.Year.ToString().Substring(2, 2), out yearValue);
            cbpDataItem.Year = (byte)yearValue;
            cbpDataItem.Month = (byte)SelectedBPDataReading.ReadingDateTime.Month;
            cbpDataItem.Day = (byte)SelectedBPDataReading.ReadingDateTime.Day;
            cbpDataItem.Hour = (byte)SelectedBPDataReading.ReadingDateTime.Hour;
            cbpDataItem.Min = (byte)SelectedBPDataReading.ReadingDateTime.Minute;
            cbpDataItem.Sec = (byte)SelectedBPDataReading.ReadingDateTime.Second;
            return cbpDataItem;
        }

        /// <summary>
        /// Handles the main report viewer: prints once when m_IsPaged is set, then clears the flag.
        /// GenerateCBPPageReport resets this flag at its start.
        /// </summary>
        private void RptViewer_RenderingComplete(object sender, RenderingCompleteEventArgs e)
        {
            if (m_IsPaged && _rptViewer != null)
            {
                _rptViewer.PrintDialog();
                m_IsPaged = false;
            }
        }
    }
}
