using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.PatientProgram.View
{
    /// <summary>
    /// Quality control results of a retrieved study
    /// </summary>
    public partial class QualityControlResultsView : PopupableUserControl
    {
        public QualityControlResultsView()
        {
            InitializeComponent();
        }
    }
}
