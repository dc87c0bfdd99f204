/*
 * Popup-capable user control whose code-behind only builds the content declared in its XAML markup
 * file.
 */
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// Interaction logic for NewTimeSliceConfirmationWindowView.xaml
    /// </summary>
    public partial class NewTimeSliceConfirmationWindowView : PopupableUserControl
    {
        public NewTimeSliceConfirmationWindowView()
        {
            InitializeComponent();
        }
    }
}
