/*
 * One-way WPF converter that greys out the blank-field placeholder: it returns the colour name
 * "Gray" when the bound string equals the localized "Blank_Field" text, and "Black" otherwise.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.PatientInformation.Properties;

namespace ElsaFen.LANDENEX.PatientInformation.Converter
{
    public class BlankColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var localizationData = new LocalizationData();
            var blankKeyValue = localizationData.GetLocalizedValue("Blank_Field", "(blank)", typeof(Resources));
            // The cast throws for a non-string value. Null passes the cast and does not equal the
            // placeholder, so it gets Black.
            return (string)value == blankKeyValue ? "Gray" : "Black";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
