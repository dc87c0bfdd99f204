/*
 * Shows the patient details of a retrieved study for which one patient was found and asks whether that
 * is the right patient (Yes) or another one is to be picked from the list (No). A window closed without
 * an answer gives Yes, the enum's default.
 */
using System.Windows;
using ElsaFen.LANDENEX.MessageBoxDialog.ViewModel;

namespace ElsaFen.LANDENEX.MessageBoxDialog.View
{
    public partial class PatientMatchFoundView : Window
    {
        public PatientMatchFoundView(PatientMatchFoundDTO patient)
        {
            InitializeComponent();
            DataContext = patient;
        }

        public PatientMatchFoundResolution Resolution { get; private set; }

        public static PatientMatchFoundResolution Show(PatientMatchFoundDTO patient)
        {
            return UiThread.Invoke(() =>
            {
                var window = new PatientMatchFoundView(patient);
                UiThread.SetOwner(window, null);
                window.ShowDialog();
                return window.Resolution;
            });
        }

        private void OnYes(object sender, RoutedEventArgs e)
        {
            Resolution = PatientMatchFoundResolution.Yes;
            Close();
        }

        private void OnNo(object sender, RoutedEventArgs e)
        {
            Resolution = PatientMatchFoundResolution.No;
            Close();
        }
    }
}
