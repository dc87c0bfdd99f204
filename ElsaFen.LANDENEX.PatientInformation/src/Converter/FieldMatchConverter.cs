/*
 * Multi-value converter that picks a comparison icon for one field of an existing patient against
 * the same field of an imported patient. It returns a BitmapImage built from one of three relative
 * image paths. Blank means null, empty or the localized "Blank_Field" placeholder text.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.PatientInformation.Properties;

namespace ElsaFen.LANDENEX.PatientInformation.Converter
{
    public class FieldMatchConverter : IMultiValueConverter
    {
        //Initialized once to increase performance.
        readonly Uri checkmarkPath = new Uri("../Images/mismatch-checkmark.png", UriKind.Relative);
        readonly Uri mergedPath = new Uri("../Images/mismatch-merge.png", UriKind.Relative);
        readonly Uri crossPath = new Uri("../Images/mismatch-cross.png", UriKind.Relative);

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {

            // The `as` casts turn any non-string value into null, which is then treated as blank.
            var patientField = values[0] as string;
            var importedPatientField = values[1] as string;

            return new BitmapImage(GetImagePath(patientField, importedPatientField));
        }
        private Uri GetImagePath(string patientField, string importedPatientField)
        {
            var localizationData = new LocalizationData();
            var blankKeyValue = localizationData.GetLocalizedValue("Blank_Field", "(blank)", typeof(Resources));

            // Equality is tested first, so two blanks, such as null and null, also get the
            // checkmark. For "Smith" vs "Smith" → checkmark, "" vs "Smith" → merge, "Smith" vs ""
            // → checkmark, and "Smith" vs "Smyth" → cross.
            if (patientField == importedPatientField) return checkmarkPath;
            if (string.IsNullOrEmpty(patientField) || patientField == blankKeyValue) return mergedPath;
            if (string.IsNullOrEmpty(importedPatientField) || importedPatientField == blankKeyValue) return checkmarkPath;
            return crossPath;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
