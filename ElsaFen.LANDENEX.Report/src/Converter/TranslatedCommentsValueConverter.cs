using System;
using System.Globalization;
using System.Windows.Data;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Report.Properties;

namespace ElsaFen.LANDENEX.Converter
{
    /// <summary>
    /// Shows a reading comment in the current language: a comment that is a resource key (an event marker
    /// name, for example) is translated; any other comment is shown as the user wrote it.
    /// </summary>
    public class TranslatedCommentsValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var comment = value as string;
            if (string.IsNullOrEmpty(comment))
            {
                return value;
            }

            var provider = LocalizationManager.Instance().LocalizationProvider;
            var translated = provider == null ? null : provider.Translate(comment, typeof(Resources)) as string;
            return string.IsNullOrEmpty(translated) ? comment : translated;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
