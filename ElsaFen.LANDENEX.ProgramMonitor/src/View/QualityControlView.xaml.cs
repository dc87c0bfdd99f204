/*
 * Only loads its XAML layout of two combo boxes and three NumericUpDown fields.
 */
using System.Windows.Controls;

namespace ElsaFen.LANDENEX.ProgramMonitor.View
{
    public partial class QualityControlView : UserControl
    {
        public QualityControlView()
        {
            InitializeComponent();
        }
    }
}
