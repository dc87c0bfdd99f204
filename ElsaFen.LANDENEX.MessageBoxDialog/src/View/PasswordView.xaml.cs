/*
 * A small modal window that shows a prompt and asks for a password.
 */
using System.Windows;

namespace ElsaFen.LANDENEX.MessageBoxDialog.View
{
    public partial class PasswordView : Window
    {
        public PasswordView(string prompt)
        {
            InitializeComponent();
            PromptText.Text = prompt;
        }

        public string Password
        {
            get { return PasswordBox.Password; }
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
