/*
 * Popup-capable user control whose code-behind only builds the content declared in its XAML
 * markup.
 */
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// Interaction logic for TimeSliceSettingsWindowView.xaml
    /// </summary>
    public partial class TimeSliceSettingsWindowView : PopupableUserControl
    {
        public TimeSliceSettingsWindowView()
        {
            InitializeComponent();
        }
    }
}
