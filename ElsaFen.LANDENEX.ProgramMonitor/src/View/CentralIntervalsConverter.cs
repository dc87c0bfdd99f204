using System;
using System.Globalization;
using System.Windows.Data;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.ProgramMonitor.ViewModel;

namespace ElsaFen.LANDENEX.ProgramMonitor.View
{
    /// <summary>
    /// A dose-response row's central choices from the row's brachial interval, the list its index is sent in.
    /// </summary>
    public class CentralIntervalsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return StandardViewModel.CentralIntervals(value as string, LocalizationExtensions.Translate("None", "None", null));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
