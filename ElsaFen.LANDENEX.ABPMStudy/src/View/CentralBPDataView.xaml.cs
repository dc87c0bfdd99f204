/*
 * A user control that draws two TeeChart graphs from a CentralWaveformBPData: the average central
 * pressure pulse, drawn only when CentralErrorCode is 0, and the measured brachial cuff waveform.
 * On Loaded it takes a CentralBPDataViewModel from the DataContext, registers itself as that
 * model's CBPView, subscribes to its selection event, styles both charts and draws them. Each
 * selection event replaces the data and redraws. The two Get…Image methods draw the same data into
 * a chart the caller supplies. DisposeUI unsubscribes and nulls the charts, after which this
 * instance can no longer draw.
 */
using Steema.TeeChart.WPF.Drawing;
using Steema.TeeChart.WPF.Styles;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Graph.View;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using System.Windows.Media;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// Interaction logic for CentralBPDataView.xaml
    /// </summary>
    public partial class CentralBPDataView : UserControl, ICBPView
    {
        /// <summary>
        /// Holds only the graph built for the most recent average-waveform draw; DisposeUI disposes
        /// it. The brachial graph is never stored.
        /// </summary>
        private CBPGraph mCBPGraph;
        private LANDENEX.DataComponents.CentralWaveformBPData mLANDENEXCentralWaveformBPData;
        private ABPMStudy.ViewModel.CentralBPDataViewModel mCentralBPDataViewModel;
        /// <summary>
        /// Sampling rate used to turn sample counts into time, e.g. 256 samples span 256 / 128 = 2
        /// s.
        /// </summary>
        private const double SAMPLESPERSECOND = 128.0;

        public CentralBPDataView()
        {
            InitializeComponent();
            averageCentralWaveformChart.Legend.Visible = false;
            averageCentralWaveformChart.Aspect.View3D = false;
            measuredBrachialWaveformChart.Legend.Visible = false;
            measuredBrachialWaveformChart.Aspect.View3D = false;
            averageCentralWaveformChart.Header.Text = GetLocalizedString("AverageCentralWaveformHeader", "Average CentralWaveformHeader");
            measuredBrachialWaveformChart.Header.Text = GetLocalizedString("MeasuredBrachialWaveformHeader", "Measured Brachial Waveform");
            // Data and styling are applied on Loaded because the DataContext and view model are
            // read there, not in the constructor.
            this.Loaded += new RoutedEventHandler(CentralBPDataView_Loaded);
        }

        /// <summary>
        /// Empties both charts so a reload starts clean: tools and custom bottom-axis labels on the
        /// average chart, and all series on both charts.
        /// </summary>
        public void ClearAll()
        {
            averageCentralWaveformChart.AutoRepaint = true;

            averageCentralWaveformChart.Tools.Clear();
            averageCentralWaveformChart.Chart.Tools.Clear();

            averageCentralWaveformChart.Chart.Series.RemoveAllSeries();
            measuredBrachialWaveformChart.Chart.Series.RemoveAllSeries();

            averageCentralWaveformChart.Chart.Series.Clear();
            measuredBrachialWaveformChart.Chart.Series.Clear();

            averageCentralWaveformChart.Chart.Axes.Bottom.Labels.Items.Clear();

            averageCentralWaveformChart.UpdateLayout();
            measuredBrachialWaveformChart.UpdateLayout();
        }

        /// <summary>
        /// Updates the average central waveform.
        /// </summary>
        /// <param name="chart">The chart.</param>
        public void GetAverageWaveformImage(Steema.TeeChart.WPF.TChart chart)
        {
            chart.Panel.Color = Colors.White;
            chart.Panel.Gradient.Visible = false;
            chart.Panel.Bevel.Outer = BevelStyles.None;

            // The data field is read without a null check, so this needs Loaded or a selection
            // event to have set it. With a nonzero error code the supplied chart stays empty apart
            // from its styling.
            if (mLANDENEXCentralWaveformBPData.CentralErrorCode == 0)
            {
                LoadAverageCentralWaveform(chart);
            }
        }

        /// <summary>
        /// Updates the measure brachial.
        /// </summary>
        /// <param name="chart">The chart.</param>
        public void GetMeasureBrachialImage(Steema.TeeChart.WPF.TChart chart)
        {
            chart.Panel.Color = Colors.White;
            chart.Panel.Bevel.Outer = BevelStyles.None;
            chart.Panel.Gradient.Visible = false;
            // Unlike the average waveform, the brachial waveform is drawn whatever the error code.
            LoadMeasuredBrachicalWaveform(chart);
        }

        /// <summary>
        /// Dispose all the Graphs and Chart
        /// </summary>
        public void DisposeUI()
        {
            this.Loaded -= new RoutedEventHandler(CentralBPDataView_Loaded);

            // Assumes Loaded has run, since mCentralBPDataViewModel is only assigned there.
            mCentralBPDataViewModel.LandenexCentralSelectionChanged -= CentralBPDataViewModel_LandenexCentralSelectionChanged;

            if (averageCentralWaveformChart != null)
            {
                averageCentralWaveformChart.Series.RemoveAllSeries();
                averageCentralWaveformChart.Series.Clear();
            }
            if (measuredBrachialWaveformChart != null)
            {
                measuredBrachialWaveformChart.Series.RemoveAllSeries();
                measuredBrachialWaveformChart.Series.Clear();
            }

            // With the chart fields null, ClearAll and LoadGraphData can no longer run on this
            // instance.
            averageCentralWaveformChart = null;
            measuredBrachialWaveformChart = null;

            if (mCBPGraph != null)
            {
                mCBPGraph.DisposeChart();
            }
            mCBPGraph = null;
        }

        #region Helper Methods

        /// <summary>
        /// Handles the Loaded event of the view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void CentralBPDataView_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching from any earlier view model first means a repeated Loaded neither
            // subscribes the handler twice nor keeps listening to an old model.
            if (mCentralBPDataViewModel != null)
            {
                mCentralBPDataViewModel.LandenexCentralSelectionChanged -= CentralBPDataViewModel_LandenexCentralSelectionChanged;
            }
            mCentralBPDataViewModel = this.DataContext as ABPMStudy.ViewModel.CentralBPDataViewModel;
            // The DataContext must be a CentralBPDataViewModel; otherwise the as-cast yields null
            // and this line throws.
            mCentralBPDataViewModel.CBPView = this;
            mCentralBPDataViewModel.LandenexCentralSelectionChanged += new EventHandler<LandenexCentralWaveformEventArgs>(CentralBPDataViewModel_LandenexCentralSelectionChanged);
            mLANDENEXCentralWaveformBPData = mCentralBPDataViewModel.LANDENEXCentralWaveformBPData;

            averageCentralWaveformChart.Chart.Panel.Bevel.Outer = BevelStyles.None;
            measuredBrachialWaveformChart.Chart.Panel.Bevel.Outer = BevelStyles.None;

            measuredBrachialWaveformChart.Panel.Color = Colors.Transparent;
            averageCentralWaveformChart.Panel.Color = Colors.Transparent;
            // Chart labels, titles and headers take the font family of cSysTextBlock so chart text
            // matches the surrounding UI.
            Steema.TeeChart.WPF.Drawing.ChartFont font = new Steema.TeeChart.WPF.Drawing.ChartFont()
            {
                Name = cSysTextBlock.FontFamily.ToString()
            };

            measuredBrachialWaveformChart.Axes.Left.Labels.Font = font;
            measuredBrachialWaveformChart.Axes.Bottom.Labels.Font = font;

            averageCentralWaveformChart.Axes.Left.Labels.Font = font;
            averageCentralWaveformChart.Axes.Bottom.Labels.Font = font;

            measuredBrachialWaveformChart.Axes.Left.Title.Font = font;
            measuredBrachialWaveformChart.Axes.Bottom.Title.Font = font;

            averageCentralWaveformChart.Axes.Left.Title.Font = font;
            averageCentralWaveformChart.Axes.Bottom.Title.Font = font;

            averageCentralWaveformChart.Header.Font = font;
            measuredBrachialWaveformChart.Header.Font = font;

            averageCentralWaveformChart.Header.Color = Colors.Black;
            measuredBrachialWaveformChart.Header.Color = Colors.Black;
            LoadGraphData();
        }

        /// <summary>
        /// Loads the graph data.
        /// </summary>
        private void LoadGraphData()
        {
            // When there is no data the charts are not cleared, so any earlier series stay visible
            // and only the layout is refreshed.
            if (mLANDENEXCentralWaveformBPData != null)
            {
                ClearAll();
                if (mLANDENEXCentralWaveformBPData.CentralErrorCode == 0)
                {
                    LoadAverageCentralWaveform(averageCentralWaveformChart);
                }
                LoadMeasuredBrachicalWaveform(measuredBrachialWaveformChart);
            }

            averageCentralWaveformChart.UpdateLayout();
            measuredBrachialWaveformChart.UpdateLayout();
        }

        void CentralBPDataViewModel_LandenexCentralSelectionChanged(object sender, LandenexCentralWaveformEventArgs e)
        {
            // The event carries the new selection's data, which replaces the field before the full
            // redraw.
            mLANDENEXCentralWaveformBPData = e.CentralWaveformData;
            LoadGraphData();
        }

        #region Graph Helper Methods

        /// <summary>
        /// Loads the average central waveform.
        /// </summary>
        /// <param name="chart">The chart.</param>
        private void LoadAverageCentralWaveform(Steema.TeeChart.WPF.TChart chart)
        {
            // Nothing is drawn when the data, the pulse list or its samples are missing, and
            // mCBPGraph then keeps its previous value.
            if (mLANDENEXCentralWaveformBPData != null && mLANDENEXCentralWaveformBPData.CentralAveragePressurePulse != null && mLANDENEXCentralWaveformBPData.CentralAveragePressurePulse.Count > 0)
            {
                mCBPGraph = new CBPGraph(chart);

                // The division is done in double before truncation, e.g. 100 samples give 100 /
                // 128 × 1000 = 781.25, stored as 781 ms.
                int ms = (int)((mLANDENEXCentralWaveformBPData.CentralAveragePressurePulse.Count / SAMPLESPERSECOND) * 1000);

                double[] data = new double[mLANDENEXCentralWaveformBPData.CentralAveragePressurePulse.Count];

                for (int i = 0; i < mLANDENEXCentralWaveformBPData.CentralAveragePressurePulse.Count; i++)
                {
                    data[i] = mLANDENEXCentralWaveformBPData.CentralAveragePressurePulse[i];
                }

                mCBPGraph.SetXAxis("ms", 0, ms, 200);
                mCBPGraph.SetXAxisLabels(0, ms, 200);

                // The Y range pads diastolic and systolic by 5 mmHg and rounds outward to tens,
                // e.g. diastolic 78 gives 73, rounded down to 70, and systolic 121 gives 126,
                // rounded up to 130.
                int min = RoundDown(mLANDENEXCentralWaveformBPData.CentralDaistolic - 5, 10);
                int max = mLANDENEXCentralWaveformBPData.CentralSystolic + 5;
                int roundUpValue = RoundUp(max, 10);
                mCBPGraph.SetYAxis("mmHg", min, roundUpValue, 10);
                mCBPGraph.AddLineSeries(data, Colors.Red, true);
            }
        }

        /// <summary>
        /// Always moves to the next multiple, so an exact multiple still grows by one step (120
        /// becomes 130, 126 becomes 130). A multiple of 0 throws DivideByZeroException.
        /// </summary>
        private int RoundUp(int toRound, int multiple)
        {
            int result = multiple - (toRound % multiple) + toRound;
            return result;
        }
        /// <summary>
        /// Because C# % keeps the dividend's sign, negative values round toward zero, e.g.
        /// RoundDown(-3, 10) is 0, while 73 becomes 70.
        /// </summary>
        private int RoundDown(int toRound, int multiple)
        {
            int result = toRound - (toRound % multiple);
            return result;
        }
        /// <summary>
        /// Loads the measured brachial waveform.
        /// </summary>
        /// <param name="chart">The chart.</param>
        private void LoadMeasuredBrachicalWaveform(Steema.TeeChart.WPF.TChart chart)
        {
            // Same guard as the average waveform: no data or an empty cuff waveform leaves the
            // chart untouched.
            if (mLANDENEXCentralWaveformBPData != null && mLANDENEXCentralWaveformBPData.MeasuredBrachialCuffWaveform != null && mLANDENEXCentralWaveformBPData.MeasuredBrachialCuffWaveform.Count > 0)
            {
                CBPGraph graph = new CBPGraph(chart);

                int numberOfPoints = mLANDENEXCentralWaveformBPData.MeasuredBrachialCuffWaveform.Count;

                // Truncated to whole seconds, e.g. 700 samples give 700 / 128 ≈ 5.47, so the value
                // passed is 5.
                int sec = (int)(mLANDENEXCentralWaveformBPData.MeasuredBrachialCuffWaveform.Count / SAMPLESPERSECOND);

                double[] data = new double[numberOfPoints];

                for (int i = 0; i < numberOfPoints; i++)
                {
                    data[i] = mLANDENEXCentralWaveformBPData.MeasuredBrachialCuffWaveform[i];
                }


                // The axis title is translated with "seconds" as the default text.
                graph.SetXAxis(LocalizationManager.Instance().Translate("ABPDataGraph_Central_Sec", "seconds", typeof(ABPMStudy.Properties.Resources)).ToString(), 0, sec, 1);
                // The left axis is hidden, so the brachial chart shows no amplitude scale.
                chart.Axes.Left.Visible = false;
                graph.AddLineSeries(data, Colors.Black, false);
            }
        }

        /// <summary>
        /// A new LocalizationData is made on each call and looked up against the assembly's
        /// Resources type with the given default text.
        /// </summary>
        private string GetLocalizedString(string key, string value)
        {
            LocalizationData localizationData = new ElsaFen.LANDENEX.Localization.LocalizationData();
            return localizationData.GetLocalizedValue(key, value, typeof(Properties.Resources));
        }

        #endregion Graph Helper Methods

        #endregion Helper Methods
    }
}
