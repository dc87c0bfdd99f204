/*
 * Asks the user for a value in a small modal window: here a password, with a prompt and a title.
 */
namespace ElsaFen.LANDENEX.MessageBoxDialog.View
{
    public static class WpfInputBox
    {
        /// <summary>
        /// Shows the password window on the application's UI thread.
        /// </summary>
        /// <returns>The password entered; null when the user cancels.</returns>
        public static string PromptPassword(string content, string title)
        {
            return UiThread.Invoke(() =>
            {
                var view = new PasswordView(content) { Title = title };
                UiThread.SetOwner(view, null);
                return view.ShowDialog() == true ? view.Password : null;
            });
        }
    }
}
