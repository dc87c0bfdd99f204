/*
 * Sizes a TextBox's Width to fit a given number of characters, set through the attached
 * MaxDisplayLength property. Setting the property on a TextBox applies a width at once and hooks
 * Loaded and Unloaded. While the box is loaded, value-changed handlers on its font, MaxLength and
 * padding properties recompute the width from the current MaxDisplayLength. The width is the
 * rounded width of one "A" in the box's current typeface and size, times the length. A length of
 * zero falls back to MaxLength, and if that is also zero the width is left as it is.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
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

        /// <summary>
        /// Typed as object so it can be searched with the Property of the change arguments, and the
        /// subscription loop filters it back to DependencyProperty.
        /// </summary>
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
                var textBox = dependencyObject as TextBox;
                // An already loaded box will not raise Loaded again for this change, so its
                // triggers are hooked here directly.
                if (textBox.IsLoaded) SubscribeTriggers(textBox, true);
                // Removing before adding keeps a single handler per box however often the property
                // is set.
                textBox.Loaded -= OnTextBoxLoaded;
                textBox.Loaded += OnTextBoxLoaded;
                textBox.Unloaded -= OnTextBoxUnloaded;
                textBox.Unloaded += OnTextBoxUnloaded;
                AjustSize(textBox, (int)dependencyPropertyChangedEventArgs.NewValue);
            }
        }

        private static void OnTextBoxLoaded(object sender, RoutedEventArgs e)
        {
            SubscribeTriggers((TextBox)sender, true);
            // Recomputes on load so that changes made while unloaded, when no triggers were
            // hooked, are applied.
            OnTriggerPropertyChanged(sender, e);
        }

        private static void OnTextBoxUnloaded(object sender, RoutedEventArgs e)
        {
            SubscribeTriggers((TextBox)sender, false);
        }

        // The descriptor holds the text box strongly, so the handlers are kept only while it is loaded.
        private static void SubscribeTriggers(TextBox textBox, bool subscribe)
        {
            // MaxDisplayLength is skipped because its own metadata callback already recomputes the
            // width.
            foreach (var property in TriggerProperties.OfType<DependencyProperty>().Where(p => p != MaxDisplayLengthProperty))
            {
                var descriptor = DependencyPropertyDescriptor.FromProperty(property, typeof(TextBox));
                // Removing first keeps a repeated subscribe from adding a second handler.
                descriptor.RemoveValueChanged(textBox, OnTriggerPropertyChanged);
                if (subscribe) descriptor.AddValueChanged(textBox, OnTriggerPropertyChanged);
            }
        }

        private static void OnTriggerPropertyChanged(object sender, EventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
                AjustSize(textBox, GetMaxDisplayLength(textBox));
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

            // For example, an "A" measuring 7.4 units rounds to 7, and a length of 10 gives a
            // width of 70.
            return Math.Round(formattedText.Width) * length;
        }
    }
}
