/*
 * Code-behind for the advanced settings control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace ElsaFen.LANDENEX.ProgramMonitor.View
{
    public partial class AdvancedView : UserControl
    {
        public AdvancedView()
        {
            InitializeComponent();
        }
    }
}
