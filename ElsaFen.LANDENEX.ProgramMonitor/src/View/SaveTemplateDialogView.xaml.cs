/*
 * Keeps the dialog's text box to letters and digits in two layers. Typed input is rejected unless
 * its first character is a letter or digit. Every text change then strips any other character,
 * which also catches text that arrives without typing, such as a paste.
 */
using ElsaFen.LANDENEX.WindowLauncher;
using System.Windows.Controls;
using System.Windows.Input;

namespace ElsaFen.LANDENEX.ProgramMonitor.View
{
    public partial class SaveTemplateDialogView : PopupableUserControl
    {
        public SaveTemplateDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the first character is checked, so a composed input like "a-" gets through here and
        /// its "-" is removed by TextBox_TextChanged.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string text = e.Text;
            if (!string.IsNullOrWhiteSpace(text))
            {
                char firstChar = text[0];
                e.Handled = !char.IsLetterOrDigit(firstChar);
                return;
            }
            // Empty or whitespace-only input is always blocked, so spaces can never be typed.
            e.Handled = true;
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.Text = LeaveOnlyNumbers(textBox.Text);
            }
        }

        private string LeaveOnlyNumbers(string inString)
        {
            string result = inString;
            foreach (char character in inString.ToCharArray())
            {
                if (!char.IsLetterOrDigit(character))
                {
                    // Replace removes every occurrence at once, so "a-b-c" loses both dashes on
                    // the first "-" and gives "abc".
                    result = result.Replace(character.ToString(), "");
                }
            }
            return result;
        }
    }
}
