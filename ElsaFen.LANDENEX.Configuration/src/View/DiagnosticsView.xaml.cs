/*
 * Code-behind for the diagnostics screen, a PopupableUserControl whose constructor only loads its
 * XAML layout.
 */
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.Configuration.View
{
    /// <summary>
    /// Interaction logic for DiagnosticsView.xaml
    /// </summary>
    public partial class DiagnosticsView : PopupableUserControl
    {
        public DiagnosticsView()
        {
            InitializeComponent();
        }
    }
}
