/*
 * Shows a modal window on the application's UI thread and returns the pressed button and the "do
 * not show again" state, both read from the view model bound to that window.
 */
using ElsaFen.LANDENEX.MessageBoxDialog.ViewModel;
using System.Windows;

namespace ElsaFen.LANDENEX.MessageBoxDialog.View
{
    public partial class DoNotShowAgainView : Window
    {

        public DoNotShowAgainView()
        {
            InitializeComponent();
        }

        public static DoNotShowAgainResult Show(string title, string content, WpfMessageBoxButton buttons)
        {
            var dispatcher = Application.Current.Dispatcher;
            return dispatcher.Invoke(() =>
            {
                var window = new DoNotShowAgainView();
                var dataContext = new DoNotShowAgainViewModel(window, title, content, buttons);

                window.DataContext = dataContext;
                // ShowDialog blocks until the window closes, so the view model's values are read
                // only after the user has answered.
                window.ShowDialog();
                return new DoNotShowAgainResult
                {
                    IsDonotShowAgainChecked = dataContext.IsDonotShowAgainChecked,
                    MessageBoxResult = dataContext.MessageBoxResult
                };
            });
        }
    }
}
