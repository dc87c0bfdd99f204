using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ElsaFen.LANDENEX.ControlExtentions
{
    public class TextBoxAttached : DependencyObject
    {
        public static readonly DependencyProperty MaxDisplayLengthProperty = 
            DependencyProperty.RegisterAttached(
                "MaxDisplayLength", typeof(int), typeof(TextBoxAttached), 
                new PropertyMetadata(0, PropertyChangedCallback));

        private static readonly IEnumerable<object> TriggerProperties = new[]
        {
            Control.FontSizeProperty,
            Control.FontFamilyProperty,
            Control.FontWeightProperty,
            Control.FontStyleProperty,
            Control.FontStretchProperty,
            TextBox.MaxLengthProperty,
            MaxDisplayLengthProperty,
            Control.PaddingProperty
        };

        public static void SetMaxDisplayLength(DependencyObject element, int value)
        {
            element.SetValue(MaxDisplayLengthProperty, value);
        }

        public static int GetMaxDisplayLength(DependencyObject element)
        {
            return (int)element.GetValue(MaxDisplayLengthProperty);
        }

        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (TriggerProperties.Contains(dependencyPropertyChangedEventArgs.Property) && dependencyObject is TextBox)
            {
                AjustSize(dependencyObject as TextBox, (int)dependencyPropertyChangedEventArgs.NewValue);
            }
        }

        private static void AjustSize(TextBox textBox, int lenght)
        {
            if (lenght == 0)
            {
                if (textBox.MaxLength > 0)
                    lenght = textBox.MaxLength;
                else
                    return;
            }

            textBox.Width = CalcWidthFromLength(textBox, lenght);
        }

        private static double CalcWidthFromLength(TextBox textBox, int length)
        {
            var formattedText = new FormattedText(
                "A",
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(textBox.FontFamily, textBox.FontStyle, textBox.FontWeight, textBox.FontStretch),
                textBox.FontSize,
                Brushes.Black);

            return Math.Round(formattedText.Width) * length;
        }
    }
}
