/*
 * Connects the patient ID and study reference boxes to the view model's PatientSearcher. Each text
 * change notifies it of the edit, and leaving a box runs a search by that field. Pressing Enter
 * moves focus onward, so it also triggers the search. Every handler does nothing when DataContext
 * is not a StandardViewModel.
 */
using ElsaFen.LANDENEX.ProgramMonitor.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ElsaFen.LANDENEX.ProgramMonitor.View
{
    public partial class StandardView : UserControl
    {
        public StandardView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Event handlers must be async void. The search starts only after focus has left the box,
        /// and it runs each time focus leaves, even if the text has not changed.
        /// </summary>
        private async void StudyRefLostFocus(object sender, RoutedEventArgs e)
        {
            StandardViewModel viewModel = this.DataContext as StandardViewModel;
            if (viewModel != null)
            {
                await viewModel.PatientSearcher.ExecuteSearchByStudyRef();
            }
        }

        private async void PatientIDLostFocus(object sender, RoutedEventArgs e)
        {
            StandardViewModel viewModel = this.DataContext as StandardViewModel;
            if (viewModel != null)
            {
                await viewModel.PatientSearcher.ExecuteSearchByPatientId();
            }
        }

        /// <summary>
        /// Moving focus instead of accepting Enter makes the box lose focus, which raises
        /// PatientIDLostFocus and starts the patient ID search. The cast assumes this handler is
        /// attached only to a TextBox.
        /// </summary>
        private void PatientIDPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);
                ((TextBox)sender).MoveFocus(request);
            }
        }

        /// <summary>
        /// Same as the patient ID box: Enter moves focus, and StudyRefLostFocus then runs the study
        /// reference search.
        /// </summary>
        private void StudyReferencePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);
                ((TextBox)sender).MoveFocus(request);
            }
        }

        private void StandardViewLoaded(object sender, RoutedEventArgs e)
        {
            // Focus starts in the patient ID box, so the first focus loss there begins the search
            // flow.
            txtPatientId.Focus();
        }

        private void PatientIDTextChanged(object sender, TextChangedEventArgs e)
        {
            StandardViewModel viewModel = this.DataContext as StandardViewModel;
            if (viewModel != null)
            {
                // Runs on every keystroke, before the search that runs on focus loss.
                viewModel.PatientSearcher.PatientIdChanged();
            }
        }

        private void StudyRefTextChanged(object sender, TextChangedEventArgs e)
        {
            StandardViewModel viewModel = this.DataContext as StandardViewModel;
            if (viewModel != null)
            {
                viewModel.PatientSearcher.StudyRefChanged();
            }
        }
    }
}
