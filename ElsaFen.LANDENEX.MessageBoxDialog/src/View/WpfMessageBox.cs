/*
 * Shows a modal message box with a text, a caption, an icon and a set of buttons, and returns the button
 * pressed. It can be called from any thread; the box is shown on the application's UI thread.
 */
using System.Collections.Generic;
using System.Windows;
using ElsaFen.LANDENEX.MessageBoxDialog.ViewModel;

namespace ElsaFen.LANDENEX.MessageBoxDialog.View
{
    public static class WpfMessageBox
    {
        /// <param name="owner">The window the box belongs to; null for the application's active window.</param>
        /// <param name="customButtonText">Texts that replace the standard text of the buttons with these results.</param>
        public static WpfMessageBoxResult Show(string text, string caption = null, Window owner = null,
            WpfMessageBoxButton button = WpfMessageBoxButton.OK, WpfMessageBoxImage messageBoxImage = WpfMessageBoxImage.None,
            Dictionary<WpfMessageBoxResult, string> customButtonText = null)
        {
            return UiThread.Invoke(() =>
            {
                var model = new WpfMessageBoxViewModel(caption, text, button, messageBoxImage, customButtonText);
                var window = new WpfMessageBoxView(model);
                UiThread.SetOwner(window, owner);
                window.ShowDialog();
                return model.MessageBoxResult;
            });
        }

        public static WpfMessageBoxResult Show(string text, string caption, WpfMessageBoxButton wpfMessageBoxButton,
            WpfMessageBoxImage wpfMessageBoxImage, Dictionary<WpfMessageBoxResult, string> customButtonText = null)
        {
            return Show(text, caption, null, wpfMessageBoxButton, wpfMessageBoxImage, customButtonText);
        }
    }
}
