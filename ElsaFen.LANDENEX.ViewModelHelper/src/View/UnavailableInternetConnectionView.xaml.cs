/*
 * Dialog shown when help can't be opened online, bound to a view model holding the help URL. Its
 * handlers make the read-only URL box select all its text on a click. A press on the text area of
 * an unfocused box is swallowed and focus is set instead, so GotFocus then selects everything.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ElsaFen.LANDENEX.ViewModelHelper.Properties;
using ElsaFen.LANDENEX.ViewModelHelper.ViewModel;

namespace ElsaFen.LANDENEX.ViewModelHelper.View
{
    /// <summary>
    /// Interaction logic for UnavailableInternetConnectionView.xaml
    /// </summary>
    public partial class UnavailableInternetConnectionView : Window
    {
        public UnavailableInternetConnectionView(string helpUrl)
        {
            InitializeComponent();

            DataContext = new UnavailableInternetConnectionViewModel(helpUrl);
        }

        private void HelpUrlTextBox_GotFocus(object sender, RoutedEventArgs e)
        {

            var textBox = sender as TextBox;
            textBox.Focus();
            textBox.SelectAll();
        }

        /// <summary>
        /// Mouse event handler. Selectively handles mouse button events when 
        /// the TextBox is not keyboard focused.
        /// http://www.codeproject.com/Tips/337767/WPF-TextBox-in-a-ReadOnly-Mode-GotFocus-not-fired
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectivelyHandleMouseButton(object sender,
            MouseButtonEventArgs e)
        {
            var textBox = (sender as TextBox);
            // TextBoxView is the internal WPF element that draws the text, so it is matched by
            // type name, and clicks on other parts of the box are left alone.
            if (textBox != null && (!textBox.IsKeyboardFocusWithin && e.OriginalSource.GetType().Name == "TextBoxView"))
            {
                e.Handled = true;
                textBox.Focus();
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
