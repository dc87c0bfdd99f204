/*
 * Code-behind for a patient entry form shown as a popupable control: it formats the birth date
 * picker for the current UI culture and opens the calendar of any date picker wired to the handler
 * at decade level.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.PatientInformation.View
{
    /// <summary>
    /// Interaction logic for NewPatient.xaml
    /// </summary>
    public partial class NewPatient : PopupableUserControl
    {
        public NewPatient()
        {
            InitializeComponent();
            // WPF elements format dates by their Language, not the thread culture, so this sets
            // local display and parsing.
            BirthDatePicker.Language = XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentUICulture.Name);
        }

        private void DatePicker_OnCalendarOpened(object sender, System.Windows.RoutedEventArgs e)
        {
            var datePicker = (DatePicker) sender;

            // The calendar is reached through the template part PART_Popup, so the template must
            // already be applied, and its child is cast to Calendar.
            var calendar = (Calendar) ((Popup) datePicker.Template.FindName("PART_Popup", datePicker)).Child;

            // set the default to show the decades
            calendar.DisplayMode = CalendarMode.Decade;
        }
    }
}
