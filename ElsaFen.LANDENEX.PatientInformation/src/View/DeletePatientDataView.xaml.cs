/*
 * Popupable user control code-behind whose constructor only calls InitializeComponent to build the
 * layout declared in its markup.
 */
#region

using System.Windows.Controls;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.WindowLauncher;

#endregion

namespace ElsaFen.LANDENEX.PatientInformation.View
{
    /// <summary>
    /// Delete Patient Data View
    /// </summary>
    public partial class DeletePatientDataView : PopupableUserControl
    {
        public DeletePatientDataView()
        {
            InitializeComponent();
        }
    }
}
