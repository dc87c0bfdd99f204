/*
 * Shows the shared error dialog: a caption, a one-line message and the full details (e.g. the
 * exception text) in a scrollable box that can be copied. Calls from other threads are marshalled
 * to the UI thread.
 */
using System;
using System.Windows;
using ElsaFen.LANDENEX.ErrorDialog.Properties;

namespace ElsaFen.LANDENEX.ErrorDialog
{
    public sealed class ErrorDialogEngine
    {
        private static readonly ErrorDialogEngine _instance = new ErrorDialogEngine();

        private ErrorDialogEngine()
        {
        }

        public static ErrorDialogEngine Instance
        {
            get { return _instance; }
        }

        public void ShowErrorDialog(Exception exception)
        {
            if (exception == null) return;
            ShowErrorDialog(exception.ToString(), exception.Message, Resources.Error);
        }

        public void ShowErrorDialog(string details, string message, string caption)
        {
            var application = Application.Current;
            if (application != null && !application.Dispatcher.CheckAccess())
            {
                application.Dispatcher.Invoke(new Action(() => ShowErrorDialog(details, message, caption)));
                return;
            }

            var window = new ErrorDialogWindow(details, message, caption);
            if (application != null && application.MainWindow != null && application.MainWindow.IsVisible)
            {
                window.Owner = application.MainWindow;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            window.ShowDialog();
        }
    }
}
