/*
 * Asks, when the installer finds a database already present, whether to overwrite it or only update it.
 */
using System.Collections.Generic;
using ElsaFen.LANDENEX.MessageBoxDialog.Properties;

namespace ElsaFen.LANDENEX.MessageBoxDialog.View
{
    public static class OverwriteConfirmationMessageBox
    {
        public enum ConfirmationResult
        {
            /// <summary>"Overwrite" was pressed.</summary>
            Yes,
            /// <summary>"Update only" was pressed, or the box was closed.</summary>
            No,
        }

        public static ConfirmationResult ShowConfirmation()
        {
            var buttonText = new Dictionary<WpfMessageBoxResult, string>
            {
                { WpfMessageBoxResult.Yes, Resources.Overwrite },
                { WpfMessageBoxResult.No, Resources.UpdateOnly },
            };
            return WpfMessageBox.Show(Resources.DatabasePresent, Resources.Confirm, null, WpfMessageBoxButton.YesNo,
                WpfMessageBoxImage.Question, buttonText) == WpfMessageBoxResult.Yes
                ? ConfirmationResult.Yes
                : ConfirmationResult.No;
        }
    }
}
