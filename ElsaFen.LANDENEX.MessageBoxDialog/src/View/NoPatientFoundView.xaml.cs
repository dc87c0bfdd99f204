/*
 * Shows the patient details of a retrieved study for which no patient was found and asks whether to
 * create a new patient, select one from the database, or cancel. Cancelling asks whether to discard the
 * study. A window closed without an answer gives CancelledNo.
 */
using System.Windows;
using ElsaFen.LANDENEX.MessageBoxDialog.ViewModel;

namespace ElsaFen.LANDENEX.MessageBoxDialog.View
{
    public partial class NoPatientFoundView : Window
    {
        public NoPatientFoundView(NoPatientFoundViewModelDTO patient)
        {
            InitializeComponent();
            DataContext = patient;
        }

        public NoPatientFoundResolution Resolution { get; private set; }

        public static NoPatientFoundResolution Show(NoPatientFoundViewModelDTO patient)
        {
            return UiThread.Invoke(() =>
            {
                var window = new NoPatientFoundView(patient);
                UiThread.SetOwner(window, null);
                window.ShowDialog();
                return window.Resolution;
            });
        }

        private void OnCreateNewPatient(object sender, RoutedEventArgs e)
        {
            Answer(NoPatientFoundResolution.CreateNewPatient);
        }

        private void OnSelectFromDatabase(object sender, RoutedEventArgs e)
        {
            Answer(NoPatientFoundResolution.SelectFromDatabase);
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            bool discard = WpfMessageBox.Show(Properties.Resources.cancellation_message, Properties.Resources.Confirm, this, WpfMessageBoxButton.YesNo,
                WpfMessageBoxImage.Question) == WpfMessageBoxResult.Yes;
            Answer(discard ? NoPatientFoundResolution.CancelledYes : NoPatientFoundResolution.CancelledNo);
        }

        private void Answer(NoPatientFoundResolution resolution)
        {
            Resolution = resolution;
            Close();
        }
    }
}
