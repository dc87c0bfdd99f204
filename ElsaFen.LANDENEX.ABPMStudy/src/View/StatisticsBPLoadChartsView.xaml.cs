/*
 * Draws nine TeeChart pie charts of blood-pressure load: the share of readings below and above
 * threshold for systolic, diastolic and central systolic pressure, each over the overall, awake
 * and asleep periods. The constructor takes the view model from DataContext, subscribes to its
 * ConfigurationUpdated event and draws once, and every update repeats the full redraw.
 * DrawPieCharts styles the chart panels and strips old message annotations, then calls the
 * overall, awake and asleep drawers in that order. Each drawer builds a new Pie per chart and
 * either fills it with below/above percentages and view-model colors or, when data or a threshold
 * is missing, shows a grey one-slice pie with a localized message from GetAnnotation. The central
 * charts also check the central readings list held by ABPStudyDataHelper.Instance.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Steema.TeeChart.WPF;
using Steema.TeeChart.WPF.Drawing;
using Steema.TeeChart.WPF.Styles;
using Steema.TeeChart.WPF.Tools;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.ABPMStudy.Properties;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// Interaction logic for StatisticsBPLoadChartsView.xaml
    /// </summary>
    public partial class StatisticsBPLoadChartsView
    {
        #region [ Attributes ]

        /// <summary>
        /// Supplies the summary data, central threshold texts and slice colors for every chart; it
        /// is set once in the constructor, so every redraw reads the same instance whose
        /// ConfigurationUpdated event triggers it.
        /// </summary>
        private readonly StatisticsBPLoadChartsViewModel m_BPLoadChartsViewModel;
        /// <summary>
        /// Source of every alert text in the charts; each lookup passes a resource key, a default
        /// text and the Resources type.
        /// </summary>
        private readonly LocalizationData m_Localization = new LocalizationData();
        #endregion

        /// <summary>
        /// Initializes StatisticsBPLoadChartsView and Loads Pie Charts
        /// </summary>
        public StatisticsBPLoadChartsView()
        {
            // Must run first: it creates the named chart controls and the text block used by the
            // drawing code, and applies any DataContext set in markup before the view model is
            // read below.
            InitializeComponent();
           
            // assign the view model
            m_BPLoadChartsViewModel = DataContext as StatisticsBPLoadChartsViewModel ?? new StatisticsBPLoadChartsViewModel();
           
            // add custom events
            m_BPLoadChartsViewModel.ConfigurationUpdated += Configuration_Updated;
            // The first draw happens here in the constructor; after that, only
            // ConfigurationUpdated causes a redraw.
            DrawPieCharts();
        }

        /// <summary>
        /// Redraws all nine charts from the view model's current values; the sender and event data
        /// are not used.
        /// </summary>
        private void Configuration_Updated(object sender, EventArgs e)
        {
            DrawPieCharts();
        }

        /// <summary>
        /// DrawPieCharts 
        /// </summary>
        private void DrawPieCharts()
        {
            //Hides the pannel components of the TeeChart1
            OverallSystolic.Panel.Bevel.Outer = BevelStyles.None;
            // The same two settings are repeated for all nine charts and are reapplied on every
            // redraw, which has no further effect after the first.
            OverallSystolic.Panel.Color = Colors.Transparent;

            OverallDiastolic.Panel.Bevel.Outer = BevelStyles.None;
            OverallDiastolic.Panel.Color = Colors.Transparent;

            OverallCSystolic.Panel.Bevel.Outer = BevelStyles.None;
            OverallCSystolic.Panel.Color = Colors.Transparent;

            AwakeSystolic.Panel.Bevel.Outer = BevelStyles.None;
            AwakeSystolic.Panel.Color = Colors.Transparent;

            AwakeDiastolic.Panel.Bevel.Outer = BevelStyles.None;
            AwakeDiastolic.Panel.Color = Colors.Transparent;

            AwakeCSystolic.Panel.Bevel.Outer = BevelStyles.None;
            AwakeCSystolic.Panel.Color = Colors.Transparent;

            AsleepSystolic.Panel.Bevel.Outer = BevelStyles.None;
            AsleepSystolic.Panel.Color = Colors.Transparent;

            AsleepDiastolic.Panel.Bevel.Outer = BevelStyles.None;
            AsleepDiastolic.Panel.Color = Colors.Transparent;

            AsleepCSystolic.Panel.Bevel.Outer = BevelStyles.None;
            AsleepCSystolic.Panel.Color = Colors.Transparent;

            //Remove the Calculation Alert messages of the previous drawing.
            foreach (var chart in new[] { OverallSystolic, OverallDiastolic, OverallCSystolic, AwakeSystolic, AwakeDiastolic, AwakeCSystolic, AsleepSystolic, AsleepDiastolic, AsleepCSystolic })
            {
                // ToList takes a snapshot so that annotations can be removed from Tools while
                // looping. GetAnnotation attaches a new annotation on each no-data draw, so
                // without this cleanup each redraw would stack another message on top of the old
                // one.
                foreach (var oldAnn in chart.Chart.Tools.OfType<Annotation>().ToList())
                {
                    chart.Chart.Tools.Remove(oldAnn);
                }
            }

            // The three drawers do not depend on each other's results; each reads the view model
            // and the central readings directly.
            DrawOverallPieCharts();
            DrawAwakePieCharts();
            DrawAsleepPieCharts();

        }


        /// <summary>
        /// DrawOverallPieCharts
        /// </summary>
        private void DrawOverallPieCharts()
        {

            // Holds the message annotation created by a no-data branch in this method; later data
            // branches check it and remove it from their own chart's tools when it is set.
            Annotation ann = null;
            //Systolic Pie Chart
            var systolicPie = new Pie
            {
                Chart = OverallSystolic.Chart,
                UsePatterns = true
            };

            // The view model and its overall summary are both null-checked before any count is
            // read; a null summary or a count of zero or less leads to the grey no-data pie.
            if ((m_BPLoadChartsViewModel != null) && (m_BPLoadChartsViewModel.OverallSummaryData != null) && (m_BPLoadChartsViewModel.OverallSummaryData.ValidRecordCount > 0))
            {
                int aboveValue = m_BPLoadChartsViewModel.OverallSummaryData.PercentageOfRecordsAboveSystolicThreshold;
                // Slices are percentages that add up to 100, so the below share is the rest: an
                // above value of 30 gives [70, 30], and an above value of 0 gives [100, 0], with
                // the above slice empty.
                int belowValue = 100 - aboveValue;
                // Value order matters: the first slice is "below" and the second is "above", which
                // matches the order in which the two colors are added underneath.
                systolicPie.Add(new[] { belowValue, aboveValue });
                // Percent style labels each slice with its share of the pie total, so [70, 30] is
                // labelled 70% and 30%.
                systolicPie.Marks.Style = MarksStyles.Percent;
                // Each label is drawn in its slice's color, in bold.
                systolicPie.Marks.FontSeriesColor = true;
                systolicPie.Marks.Font.Bold = true;
                // Clearing the default palette leaves exactly two colors, mapped by index onto the
                // two slices.
                systolicPie.Colors.Clear();

                systolicPie.Colors.Add(m_BPLoadChartsViewModel.BrachialBelowThresholdColor.Color);
                systolicPie.Colors.Add(m_BPLoadChartsViewModel.BrachialAboveThresholdColor.Color);
                // The previous series is removed first so the chart shows only this newly built
                // pie.
                OverallSystolic.Series.Clear();
                OverallSystolic.Series.Add(systolicPie);
                OverallSystolic.Legend.Visible = false;
                OverallSystolic.Header.Visible = false;
            }
            else
            {
                // The key selects the localized text; the default already contains a real newline.
                string calculationAlertMessage = m_Localization.GetLocalizedValue("BP_Load_No_Data_Available", "Unable to calculate: \n no data available", typeof(Resources));
                // Resource texts may hold a literal backslash-n; this turns it into a real line
                // break so the message wraps onto two lines.
                calculationAlertMessage = calculationAlertMessage.Replace("\\n", "\n");
                // An array of one zero gives the pie a single placeholder point, so a grey disc is
                // still drawn without any real values.
                systolicPie.Add(new int[1]);
                // Marks is set to null so the placeholder slice has no percentage label.
                systolicPie.Marks = null;
                systolicPie.AutoCircleResize = true;
                // Alert charts get a fixed size of 140 by 200, and the annotation's fixed pixel
                // position in GetAnnotation depends on it.
                OverallSystolic.Height = 140;
                OverallSystolic.Width = 200;
                OverallSystolic.Series.Clear();
                OverallSystolic.Series.Add(systolicPie);
                OverallSystolic.Legend.Visible = false;
                OverallSystolic.Header.Visible = false;
                // The grey color is applied after the series has been added; the single
                // placeholder slice takes the one color left in the list.
                systolicPie.Colors.Clear();
                systolicPie.Colors.Add(System.Windows.Media.Colors.LightGray);
                // The annotation is kept in ann so the later branches in this method can see it.
                ann = GetAnnotation(OverallSystolic, calculationAlertMessage);
            }
            
            //Diastolic  Pie chart
            var diastolicPie = new Pie
            {
                Chart = OverallDiastolic.Chart,
                UsePatterns = true
            };
            // Same condition as the systolic chart, checked again for the diastolic chart.
            if ((m_BPLoadChartsViewModel != null) && (m_BPLoadChartsViewModel.OverallSummaryData != null) && (m_BPLoadChartsViewModel.OverallSummaryData.ValidRecordCount > 0))
            {
                //Remove the Calculation Alert message if there is data.
                if (ann != null)
                {
                    OverallDiastolic.Chart.Tools.Remove(ann);
                }
                // Same split as systolic, with the diastolic percentage: an above value of 45
                // gives slices [55, 45].
                int aboveValue = m_BPLoadChartsViewModel.OverallSummaryData.PercentageOfRecordsAboveDiastolicThreshold;
                int belowValue = 100 - aboveValue;
                diastolicPie.Add(new[] { belowValue, aboveValue });
                diastolicPie.Marks.Style = MarksStyles.Percent;
                diastolicPie.Marks.FontSeriesColor = true;
                diastolicPie.Marks.Font.Bold = true;
                diastolicPie.Colors.Clear();

                 
                diastolicPie.Colors.Add(m_BPLoadChartsViewModel.BrachialBelowThresholdColor.Color);
                diastolicPie.Colors.Add(m_BPLoadChartsViewModel.BrachialAboveThresholdColor.Color);
                OverallDiastolic.Series.Clear();
                OverallDiastolic.Series.Add(diastolicPie);
                OverallDiastolic.Legend.Visible = false;
                OverallDiastolic.Header.Visible = false;
            }
            else
            {
                // Same no-data message and grey placeholder as the systolic chart, applied to the
                // diastolic chart.
                string calculationAlertMessage = m_Localization.GetLocalizedValue("BP_Load_No_Data_Available", "Unable to calculate: \n no data available", typeof(Resources));
                calculationAlertMessage = calculationAlertMessage.Replace("\\n", "\n");
                diastolicPie.Add(new int[1]);
                diastolicPie.Marks = null;
                diastolicPie.AutoCircleResize = true;
                OverallDiastolic.Height = 140;
                OverallDiastolic.Width = 200;
                OverallDiastolic.Series.Clear();
                OverallDiastolic.Series.Add(diastolicPie);
                OverallDiastolic.Legend.Visible = false;
                OverallDiastolic.Header.Visible = false;
                diastolicPie.Colors.Clear();
                diastolicPie.Colors.Add(System.Windows.Media.Colors.LightGray);
                ann = GetAnnotation(OverallDiastolic, calculationAlertMessage);
            }

            // Central Systolic pie chart       
            var centralSystolicPie = new Pie
            {
                Chart = OverallCSystolic.Chart,
                UsePatterns = true
            };
            
            // Missing central readings (null or empty) or a central valid count of zero or less
            // gives the no-cBP-data message. This check is made before the threshold check, so
            // missing data wins over a missing threshold. The central summary is read without a
            // null check.
            if ((ABPStudyDataHelper.Instance.CentralBPDataReadings == null || ABPStudyDataHelper.Instance.CentralBPDataReadings.Count == 0) || 
                (m_BPLoadChartsViewModel.OverallCentralSummaryData.ValidRecordCount) <= 0)
            {
                // Uses its own resource key, so the central message differs from the brachial
                // no-data text.
                string calculationAlertMessage = m_Localization.GetLocalizedValue("BP_Load_No_CBP_Data_Available", "Unable to calculate: \n no cBP data available", typeof(Resources));
                calculationAlertMessage = calculationAlertMessage.Replace("\\n", "\n");
                centralSystolicPie.Add(new int[1]);
                centralSystolicPie.Marks = null;
                centralSystolicPie.AutoCircleResize = true;
                OverallCSystolic.Height = 140;
                OverallCSystolic.Width = 200;
                centralSystolicPie.Colors.Clear();
                centralSystolicPie.Colors.Add(System.Windows.Media.Colors.LightGray);
                // The returned annotation is not kept; it stays on the chart and is removed by the
                // cleanup loop at the next redraw.
                GetAnnotation(OverallCSystolic, calculationAlertMessage);
            }
            else if (m_BPLoadChartsViewModel.CentralAwakeSystolicThreshold.Contains("--") || m_BPLoadChartsViewModel.CentralAsleepSystolicThreshold.Contains("--"))
            {
                // Reached when central data exists but the awake or asleep central threshold text
                // contains "--"; the overall central pie needs both thresholds, so either one
                // being unset blocks it.
                string calculationAlertMessage = m_Localization.GetLocalizedValue("BP_Load_No_Threshold_Set", "Unable to calculate: \n no threshold set", typeof(Resources));
                calculationAlertMessage = calculationAlertMessage.Replace("\\n", "\n");
                centralSystolicPie.Add(new int[1]);
                centralSystolicPie.Marks = null;
                centralSystolicPie.AutoCircleResize = true;
                OverallCSystolic.Height = 140;
                OverallCSystolic.Width = 200;
                centralSystolicPie.Colors.Clear();
                centralSystolicPie.Colors.Add(System.Windows.Media.Colors.LightGray);
                GetAnnotation(OverallCSystolic, calculationAlertMessage);
            }
            else
            {
                //Remove the Calculation Alert message if the central BP details are available.
                if (ann != null)
                {
                    OverallCSystolic.Chart.Tools.Remove(ann);
                }
                // Central values use the same complement rule: an above value of 20 gives [80,
                // 20], drawn with the central color pair rather than the brachial one.
                int aboveValue = m_BPLoadChartsViewModel.OverallCentralSummaryData.PercentageOfRecordsAboveSystolicThreshold;
                int belowValue = 100 - aboveValue;
                centralSystolicPie.Add(new[] { belowValue, aboveValue });
                centralSystolicPie.Marks.Style = MarksStyles.Percent;
                centralSystolicPie.Marks.FontSeriesColor = true;
                centralSystolicPie.Marks.Font.Bold = true;
                centralSystolicPie.Colors.Clear();
                centralSystolicPie.Colors.Add(m_BPLoadChartsViewModel.CentralBelowThresholdColor.Color);
                centralSystolicPie.Colors.Add(m_BPLoadChartsViewModel.CentralAboveThresholdColor.Color);
            }
            

            // Shared by all three branches: whichever pie was built, real or placeholder, replaces
            // the chart's series, and the legend and header are hidden.
            OverallCSystolic.Series.Clear();
            OverallCSystolic.Series.Add(centralSystolicPie);
            OverallCSystolic.Legend.Visible = false;
            OverallCSystolic.Header.Visible = false;

        }

        /// <summary>
        /// DrawAwakePieCharts
        /// </summary>
        private void DrawAwakePieCharts()
        {
            //Sytolic Pie chart
            var systolicPie = new Pie
            {
                Chart = AwakeSystolic.Chart,
                UsePatterns = true
            };

            // Set only by the awake no-data branches below; it starts as null in every call.
            Annotation ann=null;
           
            // Exact zero is tested here, and the awake summary is read without a null check,
            // unlike the overall charts.
            if (m_BPLoadChartsViewModel.AwakeSummaryData.ValidRecordCount == 0)
            {
                string calculationAlertMessage = m_Localization.GetLocalizedValue("BP_Load_No_Data_Available", "Unable to calculate: \n no data available", typeof(Resources));
                calculationAlertMessage = calculationAlertMessage.Replace("\\n", "\n");
                // Same grey single-point placeholder as the overall charts, but AutoCircleResize
                // is not set here.
                systolicPie.Add(new int[1]);
                systolicPie.Marks = null;
                AwakeSystolic.Height = 140;
                AwakeSystolic.Width = 200;
                systolicPie.Colors.Clear();
                systolicPie.Colors.Add(System.Windows.Media.Colors.LightGray);
                ann= GetAnnotation(AwakeSystolic, calculationAlertMessage);
            }
            else
            {
                //Remove the Calculation Alert message if there is data.
                if (ann != null)
                {
                    AwakeSystolic.Chart.Tools.Remove(ann);
                }
                // Awake systolic split: an above value of 12 gives slices [88, 12].
                int aboveValue = m_BPLoadChartsViewModel.AwakeSummaryData.PercentageOfRecordsAboveSystolicThreshold;
                int belowValue = 100 - aboveValue;
                systolicPie.Add(new[] { belowValue, aboveValue });
                systolicPie.Marks.Style = MarksStyles.Percent;
                systolicPie.Marks.FontSeriesColor = true;
                systolicPie.Marks.Font.Bold = true;
                systolicPie.Colors.Clear();
                systolicPie.Colors.Add(m_BPLoadChartsViewModel.BrachialBelowThresholdColor.Color);
                systolicPie.Colors.Add(m_BPLoadChartsViewModel.BrachialAboveThresholdColor.Color);
            }
            // Shared by both branches, as for the overall central chart.
            AwakeSystolic.Series.Clear();
            AwakeSystolic.Series.Add(systolicPie);
            AwakeSystolic.Legend.Visible = false;
            AwakeSystolic.Header.Visible = false;

            //Diastolic Pie chart
            var diastolicPie = new Pie
            {
                Chart = AwakeDiastolic.Chart,
                UsePatterns = true
            };
           
          
            // The same awake count decides the diastolic chart, so the awake systolic and awake
            // diastolic charts always both show data or both show the message.
            if (m_BPLoadChartsViewModel.AwakeSummaryData.ValidRecordCount == 0)
            {
                string calculationAlertMessage = m_Localization.GetLocalizedValue("BP_Load_No_Data_Available", "Unable to calculate: \n no data available", typeof(Resources));
                calculationAlertMessage = calculationAlertMessage.Replace("\\n", "\n");
                diastolicPie.Add(new int[1]);
                diastolicPie.Marks = null;
                AwakeDiastolic.Height = 140;
                AwakeDiastolic.Width = 200;
                diastolicPie.Colors.Clear();
                diastolicPie.Colors.Add(System.Windows.Media.Colors.LightGray);
                // ann is overwritten with the diastolic message annotation.
                ann = GetAnnotation(AwakeDiastolic, calculationAlertMessage);
            }
            else
            {
                //Remove the Calculation Alert message if there is data.
                if (ann!= null)
                {
                    AwakeDiastolic.Chart.Tools.Remove(ann);
                }
                // Awake diastolic split: an above value of 25 gives slices [75, 25].
                int aboveValue = m_BPLoadChartsViewModel.AwakeSummaryData.PercentageOfRecordsAboveDiastolicThreshold;
                int belowValue = 100 - aboveValue;
                diastolicPie.Add(new[] { belowValue, aboveValue });
                diastolicPie.Marks.Style = MarksStyles.Percent;
                diastolicPie.Marks.FontSeriesColor = true;
                diastolicPie.Marks.Font.Bold = true;
                diastolicPie.Colors.Clear();
                diastolicPie.Colors.Add(m_BPLoadChartsViewModel.BrachialBelowThresholdColor.Color);
                diastolicPie.Colors.Add(m_BPLoadChartsViewModel.BrachialAboveThresholdColor.Color);
            }
            AwakeDiastolic.Series.Clear();
            AwakeDiastolic.Series.Add(diastolicPie);
            AwakeDiastolic.Legend.Visible = false;
            AwakeDiastolic.Header.Visible = false;

            //Central Systolic Pie chart
            var centralSystolicPie = new Pie
            {
                Chart = AwakeCSystolic.Chart,
                UsePatterns = true
            };
            // First of three ordered checks for the awake central chart: no central readings, then
            // no awake readings, then no awake central threshold; the first one that matches picks
            // the message.
            if ((ABPStudyDataHelper.Instance.CentralBPDataReadings == null || ABPStudyDataHelper.Instance.CentralBPDataReadings.Count == 0))
            {
                string calculationAlertMessage = m_Localization.GetLocalizedValue("BP_Load_No_CBP_Data_Available", "Unable to calculate: \n no cBP data available", typeof(Resources));
                calculationAlertMessage = calculationAlertMessage.Replace("\\n", "\n");
                centralSystolicPie.Add(new int[1]);
                centralSystolicPie.Marks = null;
                AwakeCSystolic.Height = 140;
                AwakeCSystolic.Width = 200;
                centralSystolicPie.Colors.Clear();
                centralSystolicPie.Colors.Add(System.Windows.Media.Colors.LightGray);
                GetAnnotation(AwakeCSystolic, calculationAlertMessage);
            }
            else if (m_BPLoadChartsViewModel.AwakeSummaryData.ValidRecordCount == 0)
            {
                // This check uses the brachial awake summary count, not the awake central summary,
                // so having no awake brachial readings also blocks the central pie.
                string calculationAlertMessage = m_Localization.GetLocalizedValue("BP_Load_No_Data_Available", "Unable to calculate: \n no data available", typeof(Resources));
                calculationAlertMessage = calculationAlertMessage.Replace("\\n", "\n");
                centralSystolicPie.Add(new int[1]);
                centralSystolicPie.Marks = null;
                AwakeCSystolic.Height = 140;
                AwakeCSystolic.Width = 200;
                centralSystolicPie.Colors.Clear();
                centralSystolicPie.Colors.Add(System.Windows.Media.Colors.LightGray);
                GetAnnotation(AwakeCSystolic, calculationAlertMessage);
            }
            else if (m_BPLoadChartsViewModel.CentralAwakeSystolicThreshold.Contains("--"))
            {
                // Only the awake central threshold is checked here; the asleep threshold does not
                // affect this chart.
                string calculationAlertMessage = m_Localization.GetLocalizedValue("BP_Load_No_Threshold_Set", "Unable to calculate: \n no threshold set", typeof(Resources));
                calculationAlertMessage = calculationAlertMessage.Replace("\\n", "\n");
                centralSystolicPie.Add(new int[1]);
                centralSystolicPie.Marks = null;
                AwakeCSystolic.Height = 140;
                AwakeCSystolic.Width = 200;
                centralSystolicPie.Colors.Clear();
                centralSystolicPie.Colors.Add(System.Windows.Media.Colors.LightGray);
                GetAnnotation(AwakeCSystolic, calculationAlertMessage);
            }
            else
            {
                //Remove the Calculation Alert message if the central BP details are available.
                if (ann != null)
                {
                    AwakeSystolic.Chart.Tools.Remove(ann);
                }
                // Values come from the awake central summary: an above value of 40 gives slices
                // [60, 40].
                int aboveValue = m_BPLoadChartsViewModel.AwakeCentralSummaryData.PercentageOfRecordsAboveSystolicThreshold;
                int belowValue = 100 - aboveValue;
                centralSystolicPie.Add(new[] { belowValue, aboveValue });
                centralSystolicPie.Marks.Style = MarksStyles.Percent;
                centralSystolicPie.Marks.FontSeriesColor = true;
                centralSystolicPie.Marks.Font.Bold = true;
                centralSystolicPie.Colors.Clear();
                centralSystolicPie.Colors.Add(m_BPLoadChartsViewModel.CentralBelowThresholdColor.Color);
                centralSystolicPie.Colors.Add(m_BPLoadChartsViewModel.CentralAboveThresholdColor.Color); 
            }
            
            // Shared tail that installs whichever awake central pie was built.
            AwakeCSystolic.Series.Clear();
            AwakeCSystolic.Series.Add(centralSystolicPie);
            AwakeCSystolic.Legend.Visible = false;
            AwakeCSystolic.Header.Visible = false;
           
        }

        /// <summary>
        /// DrawAsleepPieCharts
        /// </summary>
        private void DrawAsleepPieCharts()
        {
            //Systolic Pie chart
            var systolicPie = new Pie
            {
                Chart = AsleepSystolic.Chart,
                UsePatterns = true
            };

            //Calculation Error Alert reference
            Annotation ann = null;
            // Computed once here and reused by the asleep central check further down, instead of
            // reading the helper again.
            bool isCentralReadingsNull = ABPStudyDataHelper.Instance.CentralBPDataReadings == null ||
                                         ABPStudyDataHelper.Instance.CentralBPDataReadings.Count == 0;
            // The asleep summary count decides the systolic chart; exact zero gives the message.
            if (m_BPLoadChartsViewModel.AsleepSummaryData.ValidRecordCount == 0)
            {
                string calculationAlertMessage = m_Localization.GetLocalizedValue("BP_Load_No_Data_Available", "Unable to calculate: \n no data available", typeof(Resources));
                calculationAlertMessage = calculationAlertMessage.Replace("\\n", "\n");
                systolicPie.Add(new int[1]);
                systolicPie.Marks = null;
                AsleepSystolic.Height = 140;
                AsleepSystolic.Width = 200;
                systolicPie.Colors.Clear();
                systolicPie.Colors.Add(System.Windows.Media.Colors.LightGray);
                // Kept in ann for the later asleep branches.
                ann = GetAnnotation(AsleepSystolic, calculationAlertMessage);
            }
            else
            {
                //Remove the Calculation Alert message if there is data.
                if (ann != null)
                {
                    AsleepSystolic.Chart.Tools.Remove(ann);
                }
                // Asleep systolic split: an above value of 8 gives slices [92, 8].
                int aboveValue = m_BPLoadChartsViewModel.AsleepSummaryData.PercentageOfRecordsAboveSystolicThreshold;
                int belowValue = 100 - aboveValue;
                systolicPie.Add(new[] { belowValue, aboveValue });
                systolicPie.Marks.Style = MarksStyles.Percent;
                systolicPie.Marks.FontSeriesColor = true;
                systolicPie.Marks.Font.Bold = true;
                systolicPie.Colors.Clear();
                systolicPie.Colors.Add(m_BPLoadChartsViewModel.BrachialBelowThresholdColor.Color);
                systolicPie.Colors.Add(m_BPLoadChartsViewModel.BrachialAboveThresholdColor.Color); 
            }
            // Replaces the asleep systolic series with the pie built above.
            AsleepSystolic.Series.Clear();
            AsleepSystolic.Series.Add(systolicPie);
            AsleepSystolic.Legend.Visible = false;
            AsleepSystolic.Header.Visible = false;

            //Diastolic Pie chart
            var diastolicPie = new Pie
            {
                Chart = AsleepDiastolic.Chart,
                UsePatterns = true
            };
           
            // The same asleep count decides the diastolic chart, so both asleep brachial charts
            // show data or both show the message.
            if (m_BPLoadChartsViewModel.AsleepSummaryData.ValidRecordCount == 0)
            {
                string calculationAlertMessage = m_Localization.GetLocalizedValue("BP_Load_No_Data_Available", "Unable to calculate: \n no data available", typeof(Resources));
                calculationAlertMessage = calculationAlertMessage.Replace("\\n", "\n");
                diastolicPie.Add(new int[1]);
                diastolicPie.Marks = null;
                AsleepDiastolic.Height = 140;
                AsleepDiastolic.Width = 200;
                diastolicPie.Colors.Clear();
                diastolicPie.Colors.Add(System.Windows.Media.Colors.LightGray);
                ann = GetAnnotation(AsleepDiastolic, calculationAlertMessage);
            }
            else
            {
                //Remove the Calculation Alert message if there is data.
                if (ann != null)
                {
                    AsleepDiastolic.Chart.Tools.Remove(ann);
                }
                // Asleep diastolic split: an above value of 15 gives slices [85, 15].
                int aboveValue = m_BPLoadChartsViewModel.AsleepSummaryData.PercentageOfRecordsAboveDiastolicThreshold;
                int belowValue = 100 - aboveValue;
                diastolicPie.Add(new[] { belowValue, aboveValue });
                diastolicPie.Marks.Style = MarksStyles.Percent;
                diastolicPie.Marks.FontSeriesColor = true;
                diastolicPie.Marks.Font.Bold = true;
                diastolicPie.Colors.Clear();
                diastolicPie.Colors.Add(m_BPLoadChartsViewModel.BrachialBelowThresholdColor.Color);
                diastolicPie.Colors.Add(m_BPLoadChartsViewModel.BrachialAboveThresholdColor.Color); 
            }
            AsleepDiastolic.Series.Clear();
            AsleepDiastolic.Series.Add(diastolicPie);
            AsleepDiastolic.Legend.Visible = false;
            AsleepDiastolic.Header.Visible = false;

            //Central Systolic Pie chart
            var centralSystolicPie = new Pie
            {
                Chart = AsleepCSystolic.Chart,               
                UsePatterns = true
            };
            
          
            // Same three-step order as the awake central chart, using the flag computed at the
            // start of this method.
            if (isCentralReadingsNull)
            {
                string calculationAlertMessage = m_Localization.GetLocalizedValue("BP_Load_No_CBP_Data_Available", "Unable to calculate: \n no cBP data available", typeof(Resources));
                calculationAlertMessage = calculationAlertMessage.Replace("\\n", "\n");
                centralSystolicPie.Add(new int[1]);
                centralSystolicPie.Marks = null;
                AsleepCSystolic.Height = 140;
                AsleepCSystolic.Width = 200;
                centralSystolicPie.Colors.Clear();
                centralSystolicPie.Colors.Add(System.Windows.Media.Colors.LightGray);
                GetAnnotation(AsleepCSystolic, calculationAlertMessage);
            }
            else if (m_BPLoadChartsViewModel.AsleepSummaryData.ValidRecordCount == 0)
            {
                // As in the awake case, the brachial asleep count is checked here, not the central
                // one.
                string calculationAlertMessage = m_Localization.GetLocalizedValue("BP_Load_No_Data_Available", "Unable to calculate: \n no data available", typeof(Resources));
                calculationAlertMessage = calculationAlertMessage.Replace("\\n", "\n");
                centralSystolicPie.Add(new int[1]);
                centralSystolicPie.Marks = null;
                AsleepCSystolic.Height = 140;
                AsleepCSystolic.Width = 200;
                centralSystolicPie.Colors.Clear();
                centralSystolicPie.Colors.Add(System.Windows.Media.Colors.LightGray);
                GetAnnotation(AsleepCSystolic, calculationAlertMessage);
            }
            else if (m_BPLoadChartsViewModel.CentralAsleepSystolicThreshold.Contains("--"))
            {
                // Only the asleep central threshold matters for this chart.
                string calculationAlertMessage = m_Localization.GetLocalizedValue("BP_Load_No_Threshold_Set", "Unable to calculate: \n no threshold set", typeof(Resources));
                calculationAlertMessage = calculationAlertMessage.Replace("\\n", "\n");
                centralSystolicPie.Add(new int[1]);
                centralSystolicPie.Marks = null;
                AsleepCSystolic.Height = 140;
                AsleepCSystolic.Width = 200;
                centralSystolicPie.Colors.Clear();
                centralSystolicPie.Colors.Add(System.Windows.Media.Colors.LightGray);
                GetAnnotation(AsleepCSystolic, calculationAlertMessage);
            }
            else
            {
                //Remove the Calculation Alert message if the central BP details are available.
                if (ann != null)
                {
                    AsleepCSystolic.Chart.Tools.Remove(ann);
                }
                // Values come from the asleep central summary, with the complement rule: an above
                // value of 33 gives slices [67, 33].
                int aboveValue = m_BPLoadChartsViewModel.AsleepCentralSummaryData.PercentageOfRecordsAboveSystolicThreshold;
                int belowValue = 100 - aboveValue;
                centralSystolicPie.Add(new[] { belowValue, aboveValue });
                centralSystolicPie.Marks.Style = MarksStyles.Percent;
                centralSystolicPie.Marks.FontSeriesColor = true;
                centralSystolicPie.Marks.Font.Bold = true;
                centralSystolicPie.Colors.Clear();
                centralSystolicPie.Colors.Add(m_BPLoadChartsViewModel.CentralBelowThresholdColor.Color);
                centralSystolicPie.Colors.Add(m_BPLoadChartsViewModel.CentralAboveThresholdColor.Color);  
            }
           
            // Shared tail that installs the asleep central pie, whichever branch built it.
            AsleepCSystolic.Series.Clear();
            AsleepCSystolic.Series.Add(centralSystolicPie);
            AsleepCSystolic.Legend.Visible = false;
            AsleepCSystolic.Header.Visible = false;

        }

        /// <summary>
        /// This methods creates the text message annotation shown in the pie charts
        /// </summary>
        /// <param name="chart">The chart containing the annotation</param>
        /// <param name="message">The message to be displayed</param>
        private Annotation GetAnnotation(TChart chart, string message)
        {
            // Fixed vertical offset in pixels, 50 from the top of the chart; with Left at 45, this
            // places the text over the chart area set to 140 by 200 by the callers.
            double cBPMessageTop = 50;
            bool isCentralReadingsNull;
           

            if (ABPStudyDataHelper.Instance.CentralBPDataReadings != null)
                isCentralReadingsNull = ABPStudyDataHelper.Instance.CentralBPDataReadings.Count == 0;
            else isCentralReadingsNull = true;

            

            // The annotation is built on the given chart's inner Chart, which is how it ends up
            // among that chart's tools, where the cleanup in DrawPieCharts finds it. Pixel units
            // make Top and Left absolute offsets rather than percentages.
            var calculationErrorAlertMessage = new Annotation(chart.Chart)
            {
                PositionUnits = PositionUnits.Pixels
            };
            // A small fixed font size so that the two-line message fits inside the reduced chart
            // size.
            calculationErrorAlertMessage.Shape.Font.Size = 8;
            // Borrows the font family of the threshold text block on this view so the message
            // matches the surrounding text.
            calculationErrorAlertMessage.Shape.Font.Name = aboveThresholdTextBlock.FontFamily.ToString();
            calculationErrorAlertMessage.Top = cBPMessageTop;
            calculationErrorAlertMessage.Left = 45;

            //adding the text to the chart
            calculationErrorAlertMessage.Text = message;
            // Left alignment keeps both lines of the message starting at the same x offset of 45.
            calculationErrorAlertMessage.TextAlign = TextAlignment.Left;
            // Text that runs past the annotation's shape is clipped instead of drawn over the rest
            // of the chart.
            calculationErrorAlertMessage.ClipText = true;

            // Brachial callers keep the result in ann; the central callers ignore it, relying on
            // the annotation already being attached to the chart.
            return calculationErrorAlertMessage;
        }
    }
}
