/*
 * The window behind ErrorDialogEngine: message, expandable details, Copy (message and details to the
 * clipboard) and OK.
 */
using System;
using System.Windows;

namespace ElsaFen.LANDENEX.ErrorDialog
{
    public partial class ErrorDialogWindow : Window
    {
        public ErrorDialogWindow(string details, string message, string caption)
        {
            InitializeComponent();
            Title = caption;
            MessageText.Text = message;
            DetailsText.Text = details;
        }

        private void OnCopy(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(MessageText.Text + Environment.NewLine + Environment.NewLine + DetailsText.Text);
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
