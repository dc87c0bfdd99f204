/*
 * Code-behind for the preferences screen, a PopupableUserControl whose constructor only loads its
 * XAML layout.
 */
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.Configuration.View
{
    /// <summary>
    /// Interaction logic for PreferenceView.xaml
    /// </summary>
    public partial class PreferenceView : PopupableUserControl
    {
        public PreferenceView()
        {
            InitializeComponent();
        }
    }
}
