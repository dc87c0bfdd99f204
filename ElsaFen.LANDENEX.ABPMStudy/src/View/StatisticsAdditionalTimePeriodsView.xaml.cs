/*
 * Code-behind for a plain WPF UserControl whose only code loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// Interaction logic for StatisticsAdditionalTimePeriodsView.xaml
    /// </summary>
    public partial class StatisticsAdditionalTimePeriodsView : UserControl
    {
        public StatisticsAdditionalTimePeriodsView()
        {
            // Creates the elements declared in the XAML, so any later constructor code can use
            // them.
            InitializeComponent();
        }
    }
}
