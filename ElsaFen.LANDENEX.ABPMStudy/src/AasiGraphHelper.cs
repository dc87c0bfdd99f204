/*
 * Plots an AASI scatter chart onto a TeeChart control from an AASIGraphViewModel. InitializeGraph
 * has the view model fill its brachial or central values according to IsBpData, and BindSource
 * rebuilds every series from those values. BindSource splits the points into awake and asleep
 * series and adds systolic and diastolic slope lines taken from the same view model. The axis
 * captions are localized strings, also chosen by IsBpData.
 */
namespace ElsaFen.LANDENEX.ABPMStudy
{
    using System.Windows;
    using ElsaFen.LANDENEX.Localization;  

    /// <summary>
    /// class for AASI graph helper
    /// </summary>
    public class AasiGraphHelper
    {
        /// <summary>
        /// Local variable to hold aasi chart
        /// </summary>
        private readonly Steema.TeeChart.WPF.TChart m_AasiChart;

        /// <summary>
        /// aasi viewmodel
        /// </summary>
        private readonly ViewModel.AASIGraphViewModel m_AASIGraphViewModel;

        /// <summary>
        /// intialize the constructor
        /// </summary>
        /// <param name="aasiChart">To set aasi chart</param>
        /// <param name="aasiGraphViewModel">to set aasi viewmodel</param>
        public AasiGraphHelper(Steema.TeeChart.WPF.TChart aasiChart, ViewModel.AASIGraphViewModel aasiGraphViewModel)
        {
            this.m_AasiChart = aasiChart;
            this.m_AASIGraphViewModel = aasiGraphViewModel;
        }

        /// <summary>
        /// Plot the AASI graph
        /// </summary>
        public void InitializeGraph()
        {
            if (this.m_AASIGraphViewModel != null)
            {
                // IsBpData picks the data set: true loads brachial values, false loads central
                // values. The axis labels later follow the same flag.
                if (this.m_AASIGraphViewModel.IsBpData)
                {
                    this.m_AASIGraphViewModel.LoadBrachialValues();
                }
                else
                {
                    this.m_AASIGraphViewModel.LoadCentralValues();
                }
                // BindSource reads DataValues, SystolicSlope and DiastolicSlope, so it has to run
                // after one of the load calls has filled them.
                this.BindSource();
            }

            // BindSource has already set the titles when the view model is present; this call sets
            // them again afterwards.
            this.SetAxisTitle();

        }

        /// <summary>
        /// Dispose all the graph resources
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Binds the contain to graph
        /// </summary>
        public void BindSource()
        {
            // Every series is removed first, so repeated calls replace the plot instead of
            // stacking copies of it.
            this.m_AasiChart.Series.Clear();
            this.m_AasiChart.Series.RemoveAllSeries();

            this.m_AasiChart.Panel.Gradient.Visible = false;
            this.m_AasiChart.Panel.Color = System.Windows.Media.Colors.White;

            System.Windows.Media.Color awakeColor = System.Windows.Media.Colors.Blue;
            System.Windows.Media.Color asleepColor = System.Windows.Media.Colors.Blue;

            // Awake and asleep readings go into separate series so they can use different pointer
            // shapes: a sphere for awake and a rectangle for asleep.
            Steema.TeeChart.WPF.Styles.Points awakePoints = new Steema.TeeChart.WPF.Styles.Points();

            Steema.TeeChart.WPF.Styles.Points asleepPoints = new Steema.TeeChart.WPF.Styles.Points();

            awakePoints.Chart = this.m_AasiChart.Chart;

            asleepPoints.Chart = this.m_AasiChart.Chart;

            awakePoints.Pointer.Style = Steema.TeeChart.WPF.Styles.PointerStyles.Sphere;

            asleepPoints.Pointer.Style = Steema.TeeChart.WPF.Styles.PointerStyles.Rectangle;

            // Only the series colour of the asleep series is transparent. Because ColorEach is
            // true on both series, each point is drawn with the colour passed to Add.
            asleepPoints.Color = System.Windows.Media.Colors.Transparent;

            awakePoints.ColorEach = true;

            asleepPoints.ColorEach = true;

            // Each ChartData item goes into exactly one of the two series, depending on IsAwake.
            // If DataValues is empty, both series stay empty but are still added.
            foreach (ViewModel.ChartData data in this.m_AASIGraphViewModel.DataValues)
            {
                if (data.IsAwake)
                {
                    awakePoints.Add(data.X, data.Y, awakeColor);
                }
                else
                {
                    asleepPoints.Add(data.X, data.Y, asleepColor);
                }
            }

            this.m_AasiChart.Series.Add(awakePoints);
            this.m_AasiChart.Series.Add(asleepPoints);
            // The slope lines are added after the point series, so the series list ends with awake
            // points, asleep points, the systolic line and the diastolic line.
            this.DrawSlopeLines();
            this.SetAxisTitle();
        }

        /// <summary>
        /// set the aasi graph axis title
        /// </summary>
        private void SetAxisTitle()
        {
            // The header is cleared, so the chart shows no title above the plot.
            this.m_AasiChart.Header.Text = string.Empty;
            this.m_AasiChart.Axes.Bottom.Title.Caption = this.GetXAxisLabel();
            this.m_AasiChart.Axes.Bottom.Title.Alignment = System.Windows.TextAlignment.Right;
            // This places the bottom title 10 units in from the chart's right edge.
            this.m_AasiChart.Axes.Bottom.Title.Left = this.m_AasiChart.Width - 10;
            this.m_AasiChart.Axes.Left.Title.Top = 0;
            this.m_AasiChart.Axes.Left.Title.Caption = this.GetYAxisLabel();

            // These later assignments override the Right alignment set above, so the bottom title
            // ends up left-aligned.
            this.m_AasiChart.Axes.Bottom.Title.TextAlign = System.Windows.TextAlignment.Left;
            this.m_AasiChart.Axes.Bottom.Title.Alignment = System.Windows.TextAlignment.Left;

        }
        /// <summary>
        /// get the x axis label
        /// </summary>
        /// <returns>a return string value</returns>
        private string GetXAxisLabel()
        {
            var localization = new LocalizationData();
            // When IsBpData is false, the captions use the central keys with cSYS and cDIA text.
            // When it is true, they use the brachial keys with SYS and DIA text.
            if (!this.m_AASIGraphViewModel.IsBpData)
            {
                return localization.GetLocalizedValue("CentralXAxisLabelAasi", "cSYS(mmHg)", typeof(Properties.Resources));
            }
            else
            {
                return localization.GetLocalizedValue("BrachialXAxisLabelAasi", "SYS(mmHg)", typeof(Properties.Resources));
            }
        }

        /// <summary>
        /// get the Y axis label
        /// </summary>
        /// <returns>a return string value</returns>
        private string GetYAxisLabel()
        {
            var localization = new LocalizationData();
            if (!this.m_AASIGraphViewModel.IsBpData)
            {
                return localization.GetLocalizedValue("CentralYAxisLabelAasi", "cDIA(mmHg)", typeof(Properties.Resources));
            }
            else
            {
                return localization.GetLocalizedValue("BrachialYAxisLabelAasi", "DIA(mmHg)", typeof(Properties.Resources));
            }
        }

        /// <summary>
        /// Draw the two slope line for aasi graph
        /// </summary>
        private void DrawSlopeLines()
        {
            // Each slope line is bound to a view model collection rather than filled point by
            // point. The X and Y DataMember settings mean that every item must expose properties
            // named X and Y.
            Steema.TeeChart.WPF.Styles.Line systolicLine = new Steema.TeeChart.WPF.Styles.Line
            {
                DataSource = m_AASIGraphViewModel.SystolicSlope
            };

            systolicLine.XValues.DataMember = "X";
            systolicLine.YValues.DataMember = "Y";

            // Both lines use fixed hex colours, green for systolic and blue for diastolic. With
            // ColorEach set to false, each line is drawn in a single colour.
            systolicLine.Color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#82BC00");

            systolicLine.ColorEach = false;

            Steema.TeeChart.WPF.Styles.Line diastolicLine = new Steema.TeeChart.WPF.Styles.Line
            {
                DataSource = m_AASIGraphViewModel.DiastolicSlope
            };

            diastolicLine.XValues.DataMember = "X";
            diastolicLine.YValues.DataMember = "Y";
            diastolicLine.Color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#0055B7");
            diastolicLine.ColorEach = false;
            m_AasiChart.Series.Add(systolicLine);
            m_AasiChart.Series.Add(diastolicLine);
        }
    }
}
