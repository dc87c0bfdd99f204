#region

using System.Windows.Controls;
using ElsaFen.LANDENEX.PatientInformation.ViewModel;
using ElsaFen.LANDENEX.WindowLauncher;
using Patient = ElsaFen.LANDENEX.PatientInformation.ViewModel.MismatchPatientViewModel.Patient;

#endregion

namespace ElsaFen.LANDENEX.PatientInformation.View
{
    public partial class MismatchPatientView : PopupableUserControl
    {
        public MismatchPatientView()
        {
            InitializeComponent();
        }
    }
}
