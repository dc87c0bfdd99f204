/*
 * Popup-capable user control whose code-behind only builds the content declared in its XAML.
 */
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// Interaction logic for AuditTrailView.xaml
    /// </summary>
    public partial class AuditTrailView : PopupableUserControl
    {
        public AuditTrailView()
        {
            InitializeComponent();
        }
    }
}
