/*
 * Code-behind for the study retrieval progress view. Its Cancel button asks the bound
 * RetrievePatientStudyViewModel to stop retrieving.
 */
using System.Windows;
using ElsaFen.LANDENEX.PatientProgram.ViewModel;
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.PatientProgram.View
{
    /// <summary>
    /// Progress of a study retrieval from the monitor
    /// </summary>
    public partial class RetrievePatientStudy : PopupableUserControl
    {
        public RetrievePatientStudy()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With no DataContext, or one of another type, the click does nothing.
        /// </summary>
        private void CancelClick(object sender, RoutedEventArgs e)
        {
            (DataContext as RetrievePatientStudyViewModel)?.StopRetrieve();
        }
    }
}
