/*
 * Popupable user control code-behind; its constructor only builds the markup-declared layout
 * through InitializeComponent.
 */
#region

using System.Windows.Controls;
using ElsaFen.LANDENEX.PatientInformation.ViewModel;
using ElsaFen.LANDENEX.WindowLauncher;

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
