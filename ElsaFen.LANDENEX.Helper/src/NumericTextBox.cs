/*
 * Attached bool property that restricts a text box's typed input to numeric characters. Setting it
 * to true hooks two preview handlers onto the TextBox, and setting it back to false unhooks them.
 * Other element types are ignored.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ElsaFen.LANDENEX.Helper
{
    public class NumericTextBox : DependencyObject
    {
        public static readonly DependencyProperty IsNumericProperty =
            DependencyProperty.RegisterAttached("IsNumeric", typeof(bool), typeof(NumericTextBox),
                new PropertyMetadata(false, (s, e) =>
                {
                    var target = s as TextBox;

                    if (target != null)
                    {
                        // Handlers are removed only on a true-to-false change, the only case in
                        // which they were attached.
                        if ((bool)e.OldValue && !((bool)e.NewValue))
                        {
                            target.PreviewTextInput -= TargetTextbox_PreviewTextInput;
                            target.PreviewKeyDown -= TargetTextbox_PreviewKeyDown;
                        }

                        if ((bool)e.NewValue)
                        {
                            target.PreviewTextInput += TargetTextbox_PreviewTextInput;
                            target.PreviewKeyDown += TargetTextbox_PreviewKeyDown;
                        }

                    }
                }));

        public static bool GetIsNumeric(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsNumericProperty);
        }

        public static void SetIsNumeric(DependencyObject obj, bool value)
        {
            obj.SetValue(IsNumericProperty, value);
        }

        private static void TargetTextbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space is stopped at key-down, so it is rejected before any text input is handled.
            e.Handled = e.Key == Key.Space;
        }

        private static void TargetTextbox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only the first character is tested; char.IsNumber also accepts non-ASCII digits and
            // numeric symbols such as fractions.
            var input = e.Text.ToString()[0];
            e.Handled = !(char.IsNumber(input));
        }
    }
}
