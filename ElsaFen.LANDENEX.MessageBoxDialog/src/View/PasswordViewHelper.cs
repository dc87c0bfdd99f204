/*
 * Asks the user for a password with a prompt.
 */
namespace ElsaFen.LANDENEX.MessageBoxDialog.View
{
    public static class PasswordViewHelper
    {
        /// <summary>
        /// Shows the password window.
        /// </summary>
        /// <returns>The password entered; null when the user cancels.</returns>
        public static string Show(string prompt)
        {
            return WpfInputBox.PromptPassword(prompt, Properties.Resources.EnterPassword);
        }
    }
}
