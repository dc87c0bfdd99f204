/*
 * Code-behind for a landing page with no behaviour beyond loading its XAML in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace ElsaFen.LANDENEX.AccuWinPro.View
{
    /// <summary>
    /// Interaction logic for LandingPageView.xaml
    /// </summary>
    public partial class LandingPageView : UserControl
    {
        public LandingPageView()
        {
            this.InitializeComponent();
        }
    }
}
