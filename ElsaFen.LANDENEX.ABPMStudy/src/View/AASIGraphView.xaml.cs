namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    using System.Windows;
    using System.Windows.Controls;
    using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
    using Steema.TeeChart.WPF.Drawing;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for AASIGraphView.xaml
    /// </summary>
    /// <description>This class is used as the code behind for AASIGraphView.xaml. Mainly for initializing the graph for AASI.
    /// </description>
    // ReSharper disable once RedundantNameQualifier
    public partial class AASIGraphView : System.Windows.Controls.UserControl, IAasiContract
    {
        #region Private Members
        /// <summary>
        /// This object contains all the details of the AASI graph view model.
        /// </summary>
        private AASIGraphViewModel m_AASIGraphViewModel;

        private AasiGraphHelper m_AasiGraphHelper;
        #endregion
        #region Constructor
        /// <summary>
        /// AASIGraphView constructor.
        /// </summary>
        /// <description>This is the constructor of AASIGraphView class. The Loaded event is hooked up in this constructor.
        /// </description>
        public AASIGraphView()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(AASIGraphView_Loaded);
        }

        #endregion

        #region Event Methods
        /// <summary>
        /// Event is fired when the User Control is loaded
        /// </summary>
        /// <param name="sender">sender is an object and specifies the source of message</param>
        /// <param name="e">e is of type RoutedEventArgs. Event data for all routed events are provided by RoutedEventArgs or subclasses.</param>
        private void AASIGraphView_Loaded(object sender, RoutedEventArgs e)
        {
            this.InitializeGraph();
        }
        #endregion

        #region Private Methods


        /// <summary>
        /// Initializes the graph UI.
        /// </summary>
        /// <description>This method is used to configure the UI configuration of the Graph UI.
        /// </description>
        private void InitializeGraph()
        {
            this.AASIChart.Aspect.View3D = false;
            this.AASIChart.Legend.Visible = false;
            this.AASIChart.Zoom.Allow = false;
            this.AASIChart.Panel.Bevel.Outer = BevelStyles.None;
            var currCharFont = new ChartFont() { Name = this.legend.FontFamily.ToString() };
            this.AASIChart.Axes.Left.Labels.Font = currCharFont;
            this.AASIChart.Axes.Bottom.Labels.Font = currCharFont;
            this.AASIChart.Header.Font = currCharFont;
            this.AASIChart.Header.Font = currCharFont;
            this.AASIChart.Header.Color = Colors.Black;
            this.AASIChart.Header.Color = Colors.Black;
            this.AASIChart.Axes.Left.Title.Font = currCharFont;
            this.AASIChart.Axes.Bottom.Title.Font = currCharFont;

            if (this.m_AASIGraphViewModel != null)
            {
                this.m_AASIGraphViewModel.SelectionChanged -= new System.EventHandler(this.AASIGraphViewModel_SelectionChanged);
            }

            if (this.m_AasiGraphHelper != null)
            {
                this.m_AasiGraphHelper.Dispose();
                this.m_AasiGraphHelper = null;
            }

            ////Contains the detail of AASIGraphViewModel
            this.m_AASIGraphViewModel = this.DataContext as AASIGraphViewModel;

            if (this.m_AASIGraphViewModel != null)
            {
                this.m_AASIGraphViewModel.SelectionChanged += new System.EventHandler(this.AASIGraphViewModel_SelectionChanged);
                this.m_AASIGraphViewModel.AasiUi = this;
                this.m_AasiGraphHelper = new AasiGraphHelper(this.AASIChart, this.m_AASIGraphViewModel);
                this.m_AasiGraphHelper.InitializeGraph();
            }

        }

        private void AASIGraphViewModel_SelectionChanged(object sender, System.EventArgs e)
        {
            if (this.m_AasiGraphHelper != null)
            {
                this.m_AasiGraphHelper.InitializeGraph();
            }
        }
        #endregion

        #region IAASIGraphContract Members
        /// <summary>
        /// Clean-up in iterator.
        /// </summary>
        public void Dispose()
        {
            ////unhook the event.
            this.Loaded -= new RoutedEventHandler(AASIGraphView_Loaded);

            if (m_AasiGraphHelper != null)
            {
                this.m_AasiGraphHelper.Dispose();
                this.m_AasiGraphHelper = null;
            }

            if (this.AASIChart != null)
            {
                this.AASIChart.Series.Clear();
                this.AASIChart = null;
            }
            if (this.m_AASIGraphViewModel != null)
            {
                this.m_AASIGraphViewModel.SelectionChanged -= new System.EventHandler(this.AASIGraphViewModel_SelectionChanged);
                this.m_AASIGraphViewModel.AasiUi = null;
            }
        }

        /// <summary>
        /// Refresh the UI
        /// </summary>
        public void Refresh()
        {
            if (this.m_AasiGraphHelper != null)
            {
                this.m_AasiGraphHelper.InitializeGraph();
            }
        }

        #endregion
    }
}
