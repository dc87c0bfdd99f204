/*
 * Derives from PopupableUserControl and only loads its XAML layout, a single list box.
 */
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.ProgramMonitor.View
{
    public partial class AvailableTemplatesView : PopupableUserControl
    {
        public AvailableTemplatesView()
        {
            InitializeComponent();
        }
    }
}
