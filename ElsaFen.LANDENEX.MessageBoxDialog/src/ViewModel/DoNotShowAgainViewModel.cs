/*
 * A message box with a "do not display again" check box. The pressed button closes the given window.
 */
using System.Windows;

namespace ElsaFen.LANDENEX.MessageBoxDialog.ViewModel
{
    public class DoNotShowAgainViewModel : WpfMessageBoxViewModel
    {
        public DoNotShowAgainViewModel(Window window, string title, string content, WpfMessageBoxButton buttons)
            : base(title, content, buttons)
        {
            CloseRequested += (sender, e) => window.Close();
        }

        public bool IsDonotShowAgainChecked { get; set; }
    }
}
