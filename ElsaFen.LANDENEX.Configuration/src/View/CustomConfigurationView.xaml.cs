/*
 * Code-behind for the custom configuration screen, a PopupableUserControl whose constructor only
 * loads the XAML layout.
 */
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.Configuration.View
{
    /// <summary>
    /// Interaction logic for CustomConfigurationView.xaml
    /// </summary>
    public partial class CustomConfigurationView : PopupableUserControl
    {
        public CustomConfigurationView()
        {
            InitializeComponent();
        }
    }
}
