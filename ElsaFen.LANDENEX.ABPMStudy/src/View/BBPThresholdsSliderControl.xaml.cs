/*
 * A WPF user control that binds to its own BBPThresholdsViewModel and exposes three Visibility
 * dependency properties (default threshold, JNC7/AHA threshold, ESH threshold) that a host can set
 * or bind in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using ElsaFen.LANDENEX.ABPMStudy.Properties;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    public partial class BBPThresholdsSliderControl : UserControl
    {
        
        /// <summary>
        /// Each name passed to Register must match its CLR wrapper below so XAML setters and
        /// bindings resolve. No metadata is given, so each property starts at default(Visibility),
        /// which is Visible.
        /// </summary>
        private static readonly DependencyProperty DEFAULT_THRESHOLD_PROPERTY = DependencyProperty.Register("ShowDefaultThreshold", typeof(Visibility), typeof(BBPThresholdsSliderControl));
        private static readonly DependencyProperty JNC7_AHA_THRESHOLD_PROPERTY = DependencyProperty.Register("ShowJNC7AHAThreshold", typeof(Visibility), typeof(BBPThresholdsSliderControl));
        private static readonly DependencyProperty ESH_THRESHOLD_PROPERTY = DependencyProperty.Register("ShowESHThreshold", typeof(Visibility), typeof(BBPThresholdsSliderControl));

        public Visibility ShowDefaultThreshold
        {
            get { return (Visibility)GetValue(DEFAULT_THRESHOLD_PROPERTY); }
            set { SetValue(DEFAULT_THRESHOLD_PROPERTY, value); }
        }

        public Visibility ShowJNC7AHAThreshold
        {
            get { return (Visibility)GetValue(JNC7_AHA_THRESHOLD_PROPERTY); }
            set { SetValue(JNC7_AHA_THRESHOLD_PROPERTY, value); }
        }
        public Visibility ShowESHThreshold
        {
            get { return (Visibility)GetValue(ESH_THRESHOLD_PROPERTY); }
            set { SetValue(ESH_THRESHOLD_PROPERTY, value); }
        }
        
        public BBPThresholdsSliderControl()
        {
            InitializeComponent();
            // The control sets its own DataContext here, replacing any context it would inherit,
            // so bindings inside it always resolve against a fresh view model built with a null
            // argument.
            this.DataContext = new BBPThresholdsViewModel(null);
            
        }
    }
}
