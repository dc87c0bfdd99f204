/*
 * Code-behind for the patient form: the birth-date picker shows dates in the current UI culture,
 * and a birth date later than now is clamped to the current time when the picker loses focus.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

using System.Windows;
using ElsaFen.LANDENEX.Localization;
using System.Windows.Markup;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// Interaction logic for PatientInfoView.xaml
    /// </summary>
    public partial class PatientInfoView : UserControl
    {
        public PatientInfoView()
        {
            InitializeComponent();
            txtBirthDate.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.Name);
        }

        private void TxtBirthDate_LostFocus(object sender, RoutedEventArgs e)
        {
            DatePicker picker = sender as DatePicker;

            if (picker != null)
            {
                // A null SelectedDate compares false here, so a cleared date is left alone.
                if (picker.SelectedDate > DateTime.Now)
                {
                    picker.SelectedDate = DateTime.Now;
                }
            }
        }
    }
}
