/*
 * Holds the logged-in user name in a LoggedInUser dependency property that a parent can bind;
 * until set or bound it reads the default string "Test".
 */
using System.Windows.Controls;
using System.Windows;

namespace ElsaFen.LANDENEX.AccuWinPro.View
{
    /// <summary>
    /// Interaction logic for StatusBarView.xaml
    /// </summary>
    public partial class StatusBarView : UserControl
    {
        /// <summary>
        /// Registered under the name LoggedInUser, so XAML bindings use that name while the wrapper
        /// property below reads and writes this field.
        /// </summary>
        public static DependencyProperty LoggedInUserPropperty = DependencyProperty.Register("LoggedInUser", typeof(string), typeof(StatusBarView), new UIPropertyMetadata("Test"));

        public StatusBarView()
        {
            InitializeComponent();
        }

        public string LoggedInUser
        {
            get { return (string)GetValue(LoggedInUserPropperty); }
            set { SetValue(LoggedInUserPropperty, value); }
        }
    }
}
