/*
 * Popup-capable about screen whose constructor only loads its XAML layout.
 */
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.AccuWinPro.View
{
    public partial class AboutView : PopupableUserControl
    {
        public AboutView()
        {
            InitializeComponent();
        }
    }
}
