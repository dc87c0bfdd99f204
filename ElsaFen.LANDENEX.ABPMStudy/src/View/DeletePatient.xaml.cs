/*
 * Code-behind for a popupable view that only loads its XAML markup.
 */
using ElsaFen.LANDENEX.CommonFunctions.Models.GroupManagment;
using ElsaFen.LANDENEX.ModelHelper;
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// Interaction logic for DeletePatient.xaml
    /// </summary>
    public partial class DeletePatient : PopupableUserControl
    {
        public DeletePatient()
        {
            // Named elements from the XAML exist only after this call returns.
            InitializeComponent();
        }
    }
}
