/*
 * Template name dialog of the program template import; the same dialog as the program monitor's
 * SaveTemplateDialogView: the text box keeps letters and digits only.
 */
using ElsaFen.LANDENEX.WindowLauncher;
using System.Windows.Controls;
using System.Windows.Input;

namespace ElsaFen.LANDENEX.Import.View
{
    public partial class SaveAsTemplateDialogView : PopupableUserControl
    {
        public SaveAsTemplateDialogView()
        {
            InitializeComponent();
            lblTemplateName.Text = Properties.Resources.Template_Name;
            btnSave.Content = Properties.Resources.OK;
            btnCancel.Content = Properties.Resources.Cancel_Content;
            // Focus is set once the control has loaded, so the user can type the name straight
            // away.
            Loaded += (s, e) => txtTemplateName.Focus();
        }

        /// <summary>
        /// Typed text is blocked unless its first character is a letter or digit. Empty or
        /// whitespace input is always blocked, so spaces never reach the box. Only the first
        /// character of a composition is checked; TextChanged below removes anything else that gets
        /// in.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string text = e.Text;
            if (!string.IsNullOrWhiteSpace(text))
            {
                e.Handled = !char.IsLetterOrDigit(text[0]);
                return;
            }
            e.Handled = true;
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                // Assigning Text raises TextChanged again. The second pass finds nothing to remove
                // and leaves the text unchanged, so the handler does not loop.
                textBox.Text = LeaveOnlyLettersAndDigits(textBox.Text);
            }
        }

        /// <summary>
        /// Every occurrence of each non-letter, non-digit character is removed, so "ab-c d!"
        /// becomes "abcd". char.IsLetterOrDigit checks Unicode categories, so accented letters such
        /// as "é" are kept.
        /// </summary>
        private static string LeaveOnlyLettersAndDigits(string inString)
        {
            string result = inString;
            foreach (char character in inString.ToCharArray())
            {
                if (!char.IsLetterOrDigit(character))
                {
                    result = result.Replace(character.ToString(), "");
                }
            }
            return result;
        }
    }
}
