/*
 * Handles a single button whose click sends the shared error dialog a long multi-line body, a
 * one-line import-failure summary and a short caption.
 */
using System;
using ElsaFen.LANDENEX.WindowLauncher;
using System.Windows.Controls;
using System.Windows;
using ElsaFen.LANDENEX.ErrorDialog;
using ElsaFen.LANDENEX.ViewModelHelper;
using System.Data.SqlClient;

namespace ElsaFen.LANDENEX.AccuWinPro.View
{
    /// <summary>
    /// Interaction logic for SandboxView.xaml
    /// </summary>
    public partial class SandboxView : PopupableUserControl
    {
        public SandboxView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Wired from the XAML Click attribute; it ignores sender and event arguments and shows the
        /// same content on every click.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {

            // The engine is reached through its static Instance property rather than constructed
            // here.
            ErrorDialogEngine dialog = ErrorDialogEngine.Instance;

            // The first argument joins sixteen identical lines, each ending in
            // Environment.NewLine, so the text spans sixteen lines with a trailing break; the
            // other two are fixed strings about an LANDENEX v3 Patient file import and "Import Error".
            dialog.ShowErrorDialog(
                "fdskfsjdaflkdsjagj  jlfkdasjfldsakjfksdla" + Environment.NewLine+ "fdskfsjdaflkdsjagj  jlfkdasjfldsakjfksdla" + Environment.NewLine + "fdskfsjdaflkdsjagj  jlfkdasjfldsakjfksdla" + Environment.NewLine
                + "fdskfsjdaflkdsjagj  jlfkdasjfldsakjfksdla" + Environment.NewLine + "fdskfsjdaflkdsjagj  jlfkdasjfldsakjfksdla" + Environment.NewLine + "fdskfsjdaflkdsjagj  jlfkdasjfldsakjfksdla" + Environment.NewLine
                + "fdskfsjdaflkdsjagj  jlfkdasjfldsakjfksdla" + Environment.NewLine + "fdskfsjdaflkdsjagj  jlfkdasjfldsakjfksdla" + Environment.NewLine + "fdskfsjdaflkdsjagj  jlfkdasjfldsakjfksdla" + Environment.NewLine
                + "fdskfsjdaflkdsjagj  jlfkdasjfldsakjfksdla" + Environment.NewLine + "fdskfsjdaflkdsjagj  jlfkdasjfldsakjfksdla" + Environment.NewLine + "fdskfsjdaflkdsjagj  jlfkdasjfldsakjfksdla" + Environment.NewLine
                + "fdskfsjdaflkdsjagj  jlfkdasjfldsakjfksdla" + Environment.NewLine + "fdskfsjdaflkdsjagj  jlfkdasjfldsakjfksdla" + Environment.NewLine + "fdskfsjdaflkdsjagj  jlfkdasjfldsakjfksdla" + Environment.NewLine + "fdskfsjdaflkdsjagj  jlfkdasjfldsakjfksdla" + Environment.NewLine, 
                "An error occured while importing the LANDENEX v3 Patient file.", "Import Error");
        }
    }
}
