/*
 * A user control that plots a DosageResponseSequence on two TeeChart charts: brachial values and
 * central cSYS, cAP and cPP, all drawn through a shared DosageResponseGraphHelper. On Loaded it
 * styles both charts, takes a DoseResponseStatisticsViewModel from the DataContext, registers
 * itself as that model's DosageResponseUi and draws the model's selected sequence. Later redraws
 * come through RefreshGraphs, which clears and rebuilds both charts. DisposeGraphs clears the
 * charts, unsubscribes axis label handlers and drops the helper and chart references, so no
 * refresh may follow it.
 */
using Steema.TeeChart.WPF;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Graph.View;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// Interaction logic for DoseResponseStatisticsView.xaml
    /// </summary>
    public partial class DoseResponseStatisticsView : UserControl, ElsaFen.LANDENEX.ABPMStudy.ViewModel.IDosageResponse
    {
        /// <summary>
        /// One helper serves every draw call for this view; DisposeGraphs unsubscribes its axis
        /// label handlers and then nulls it.
        /// </summary>
        private DosageResponseGraphHelper m_DosageResponseGraphHelper = new DosageResponseGraphHelper();
        private DosageResponseSequence m_SelectedSequence;
        private DoseResponseStatisticsViewModel m_DoseResponseStatisticsViewModel = null;
        /// <summary>
        /// X-axis title shared by the brachial chart and the cPP series.
        /// </summary>
        const string XAXISTITLE = @"Time";

        public DoseResponseStatisticsView()
        {
            InitializeComponent();
            brachicalChart.Aspect.View3D = false;
            brachicalChart.Legend.Color = Colors.White;
            brachicalChart.Legend.Visible = true;

            centralChart.Aspect.View3D = false;
            centralChart.Legend.Visible = true;
            this.Loaded += new RoutedEventHandler(DoseResponseStatisticsView_Loaded);
        }

        private void DoseResponseStatisticsView_Loaded(object sender, RoutedEventArgs e)
        {
            brachicalChart.Panel.Bevel.Outer = Steema.TeeChart.WPF.Drawing.BevelStyles.None;
            centralChart.Panel.Bevel.Outer = Steema.TeeChart.WPF.Drawing.BevelStyles.None;

            // Header text uses the font family of the sequenceName element so it matches the
            // surrounding UI.
            Steema.TeeChart.WPF.Drawing.ChartFont font = new Steema.TeeChart.WPF.Drawing.ChartFont()
            {
                Name = sequenceName.FontFamily.ToString()
            };

            brachicalChart.Panel.Color = Colors.Transparent;
            centralChart.Panel.Color = Colors.Transparent;
            brachicalChart.Header.Font = font;
            centralChart.Header.Font = font;


            brachicalChart.Header.Color = Colors.Black;
            centralChart.Header.Color = Colors.Black;

            brachicalChart.Legend.Alignment = LegendAlignments.Top;
            centralChart.Legend.Alignment = LegendAlignments.Top;
            m_DoseResponseStatisticsViewModel = this.DataContext as DoseResponseStatisticsViewModel;
            // If the DataContext is not a DoseResponseStatisticsViewModel, nothing is registered
            // or drawn.
            if (m_DoseResponseStatisticsViewModel != null)
            {
                m_DoseResponseStatisticsViewModel.DosageResponseUi = this;
                this.RefreshGraphs(m_DoseResponseStatisticsViewModel.SelectedSequence);
            }
        }

        public void RefreshGraphs(DosageResponseSequence selectedSequence)
        {
            // Clearing first keeps series from the previous sequence from piling up on the charts.
            ClearAllGraphs();
            // The sequence must be non-null, because its data point lists are read below.
            m_SelectedSequence = selectedSequence;

            const string yAxisTitle = @"mmHg,bpm";

            m_DosageResponseGraphHelper.DrawBrachicalSeriesbrachicalChart(brachicalChart, m_SelectedSequence, XAXISTITLE, yAxisTitle);
            
            m_DosageResponseGraphHelper.LoadAixGraph(centralChart, m_SelectedSequence);

            // Three central series are added in order: cSYS, cAP and cPP. Only the last call
            // passes axis titles, and each has its own colour and pointer style.
            m_DosageResponseGraphHelper.LoadChartSeries(centralChart, m_SelectedSequence.CSysDataPoints, string.Empty, @"", @"cSYS        ", Colors.Black, Steema.TeeChart.WPF.Styles.PointerStyles.Circle);
            m_DosageResponseGraphHelper.LoadChartSeries(centralChart, m_SelectedSequence.ApDataPoints, string.Empty, @"", @"cAP        ", Colors.Transparent, Steema.TeeChart.WPF.Styles.PointerStyles.Circle);
            m_DosageResponseGraphHelper.LoadChartSeries(centralChart, m_SelectedSequence.CppDataPoints, XAXISTITLE, @"mmHg", @"cPP      ", Colors.White, Steema.TeeChart.WPF.Styles.PointerStyles.Triangle);
            

            // Axis format, range and title are applied only after all three series have been
            // added.
            m_DosageResponseGraphHelper.SetXAxisAsDateTime(centralChart, "HH");
            m_DosageResponseGraphHelper.SetAxisMinMax(centralChart);
            m_DosageResponseGraphHelper.SetTitle(centralChart, "Central");
        }

        public void DisposeGraphs()
        {
            ClearAllGraphs();
            // Axis label handlers are removed while the helper and charts are still referenced,
            // because both are nulled just after.
            m_DosageResponseGraphHelper.UnSubscribeAxisLabelEvent(brachicalChart);
            m_DosageResponseGraphHelper.UnSubscribeAxisLabelEvent(centralChart);
            m_DosageResponseGraphHelper = null;

            brachicalChart = null;
            centralChart = null;
        }

        private void ClearAllGraphs()
        {
            // Only the Series collections are cleared; headers, legends and axis settings from the
            // Loaded handler remain.
            brachicalChart.Series.Clear();
            centralChart.Series.Clear();
        }
    }
}
