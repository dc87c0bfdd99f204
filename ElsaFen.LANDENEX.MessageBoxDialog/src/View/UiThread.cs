/*
 * Runs a dialog on the application's UI thread, so that callers on worker threads can show it too.
 */
using System;
using System.Linq;
using System.Windows;

namespace ElsaFen.LANDENEX.MessageBoxDialog.View
{
    internal static class UiThread
    {
        public static T Invoke<T>(Func<T> show)
        {
            Application application = Application.Current;
            return application == null ? show() : application.Dispatcher.Invoke(show);
        }

        /// <summary>
        /// Makes the application's active window the owner of a dialog, so the dialog stays in front of it.
        /// </summary>
        public static void SetOwner(Window dialog, Window owner)
        {
            owner = owner ?? Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && w != dialog);
            if (owner != null)
            {
                dialog.Owner = owner;
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }
    }
}
