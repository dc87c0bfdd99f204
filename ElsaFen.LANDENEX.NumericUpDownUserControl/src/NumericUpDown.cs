/*
 * Keeps a decimal Value and a template TextBox in step, with the up and down buttons and arrow
 * keys in between. Typed text becomes Value only when ReadText runs, on Enter, on losing focus or
 * before a step; Value is then clamped to Minimum..Maximum by coercion, and any change of Value or
 * of a format property rewrites the text through UpdateText. The number format is the current
 * culture's, with the separator and negative sign replaced as the properties choose; reading and
 * writing both use it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace ElsaFen.LANDENEX.NumericUpDownUserControl
{
    /// <summary>
    /// A numeric text field with up/down arrow buttons (template in Themes/Generic.xaml).
    /// The value stays within Minimum..Maximum and is shown with DecimalPlaces digits,
    /// the chosen decimal separator and the chosen negative sign and side.
    /// </summary>
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_UpButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_DownButton", Type = typeof(ButtonBase))]
    public class NumericUpDown : Control, IFrameTxtBoxCtrl
    {
        /// <summary>
        /// Binds two way by default; every set passes CoerceValue, so a bound source can never push
        /// a value outside the range into the control.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(decimal), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(0m, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnFormatChanged, CoerceValue));

        /// <summary>
        /// Changing either bound re-coerces Value: with Value 80 and Maximum set to 50, Value
        /// becomes 50.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(decimal), typeof(NumericUpDown), new FrameworkPropertyMetadata(0m, OnRangeChanged));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(decimal), typeof(NumericUpDown), new FrameworkPropertyMetadata(100m, OnRangeChanged));

        /// <summary>
        /// Has no callback; it is read only when a button or arrow key steps, with the sign flipped
        /// for down.
        /// </summary>
        public static readonly DependencyProperty IncrementProperty = DependencyProperty.Register(
            "Increment", typeof(decimal), typeof(NumericUpDown), new FrameworkPropertyMetadata(1m));

        /// <summary>
        /// A negative count is treated as zero when the text is written.
        /// </summary>
        public static readonly DependencyProperty DecimalPlacesProperty = DependencyProperty.Register(
            "DecimalPlaces", typeof(int), typeof(NumericUpDown), new FrameworkPropertyMetadata(0, OnFormatChanged));

        public static readonly DependencyProperty DecimalSeparatorTypeProperty = DependencyProperty.Register(
            "DecimalSeparatorType", typeof(DecimalSeparatorType), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(DecimalSeparatorType.System_Defined, OnFormatChanged));

        public static readonly DependencyProperty NegativeSignTypeProperty = DependencyProperty.Register(
            "NegativeSignType", typeof(NegativeSignType), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(NegativeSignType.System_Defined, OnFormatChanged));

        public static readonly DependencyProperty NegativeSignSideProperty = DependencyProperty.Register(
            "NegativeSignSide", typeof(NegativeSignSide), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(NegativeSignSide.System_Defined, OnFormatChanged));

        /// <summary>
        /// Null until the template is applied or when the template lacks PART_TextBox; ReadText and
        /// UpdateText then do nothing.
        /// </summary>
        private TextBox m_TextBox;

        static NumericUpDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericUpDown),
                new FrameworkPropertyMetadata(typeof(NumericUpDown)));
        }

        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public decimal Minimum
        {
            get { return (decimal)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public decimal Maximum
        {
            get { return (decimal)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public decimal Increment
        {
            get { return (decimal)GetValue(IncrementProperty); }
            set { SetValue(IncrementProperty, value); }
        }

        public int DecimalPlaces
        {
            get { return (int)GetValue(DecimalPlacesProperty); }
            set { SetValue(DecimalPlacesProperty, value); }
        }

        public DecimalSeparatorType DecimalSeparatorType
        {
            get { return (DecimalSeparatorType)GetValue(DecimalSeparatorTypeProperty); }
            set { SetValue(DecimalSeparatorTypeProperty, value); }
        }

        public NegativeSignType NegativeSignType
        {
            get { return (NegativeSignType)GetValue(NegativeSignTypeProperty); }
            set { SetValue(NegativeSignTypeProperty, value); }
        }

        public NegativeSignSide NegativeSignSide
        {
            get { return (NegativeSignSide)GetValue(NegativeSignSideProperty); }
            set { SetValue(NegativeSignSideProperty, value); }
        }

        public TextBox TextBox
        {
            get { return m_TextBox; }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Unhooks the previous TextBox when the template is applied again, so its events no
            // longer reach this control.
            if (m_TextBox != null)
            {
                m_TextBox.LostFocus -= OnTextBoxLostFocus;
                m_TextBox.PreviewKeyDown -= OnTextBoxPreviewKeyDown;
            }

            m_TextBox = GetTemplateChild("PART_TextBox") as TextBox;
            if (m_TextBox != null)
            {
                m_TextBox.LostFocus += OnTextBoxLostFocus;
                m_TextBox.PreviewKeyDown += OnTextBoxPreviewKeyDown;
            }

            var upButton = GetTemplateChild("PART_UpButton") as ButtonBase;
            if (upButton != null)
                upButton.Click += (s, e) => Step(Increment);

            var downButton = GetTemplateChild("PART_DownButton") as ButtonBase;
            if (downButton != null)
                downButton.Click += (s, e) => Step(-Increment);

            // Writes the current Value into the new TextBox, since a Value set before the template
            // existed produced no text.
            UpdateText();
        }

        /// <summary>
        /// Reads the typed text first so the step starts from it: text "12" with Value 10 and
        /// Increment 1 gives 13, then coercion clamps it.
        /// </summary>
        private void Step(decimal delta)
        {
            ReadText();
            Value += delta;
        }

        /// <summary>
        /// Up and Down step and Enter commits; they are marked handled so the TextBox does not also
        /// act on them, while any other key returns unhandled and reaches the TextBox as typing.
        /// </summary>
        private void OnTextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up)
                Step(Increment);
            else if (e.Key == Key.Down)
                Step(-Increment);
            else if (e.Key == Key.Enter)
                ReadText();
            else
                return;

            e.Handled = true;
        }

        private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            ReadText();
        }

        /// <summary>
        /// Takes the typed text as the value; text that is not a number restores the shown value.
        /// </summary>
        private void ReadText()
        {
            if (m_TextBox == null)
                return;

            var format = GetNumberFormat();
            var text = m_TextBox.Text.Trim();
            // A sign is accepted at either end whatever NegativeSignSide says, and every
            // occurrence of it is removed before parsing.
            var isNegative = text.StartsWith(format.NegativeSign, StringComparison.Ordinal)
                             || text.EndsWith(format.NegativeSign, StringComparison.Ordinal);
            if (isNegative)
                text = text.Replace(format.NegativeSign, string.Empty).Trim();

            decimal typed;
            // Only digits and the decimal separator parse; group separators, a sign or inner
            // spaces fail, leaving Value unchanged.
            if (decimal.TryParse(text, NumberStyles.AllowDecimalPoint, format, out typed))
                Value = isNegative ? -typed : typed;

            // Runs whether or not parsing worked, because a clamped value or an unchanged Value
            // fires no property callback to rewrite the text.
            UpdateText();
        }

        private void UpdateText()
        {
            if (m_TextBox == null)
                return;

            var format = GetNumberFormat();
            var places = Math.Max(0, DecimalPlaces);
            // Rounds first, then formats the absolute value with fixed places: -3.456 with two
            // places gives "3.46", then the sign is put before or after it.
            var digits = Math.Abs(Math.Round(Value, places)).ToString("F" + places, format);

            if (Value >= 0)
                m_TextBox.Text = digits;
            else
                m_TextBox.Text = IsSignSuffix(format) ? digits + format.NegativeSign : format.NegativeSign + digits;
        }

        /// <summary>
        /// With System_Defined, culture patterns 3 ("n-") and 4 ("n -") put the sign after the
        /// number; all other patterns put it before.
        /// </summary>
        private bool IsSignSuffix(NumberFormatInfo format)
        {
            if (NegativeSignSide == NegativeSignSide.System_Defined)
                return format.NumberNegativePattern == 3 || format.NumberNegativePattern == 4;

            return NegativeSignSide == NegativeSignSide.Suffix;
        }

        private NumberFormatInfo GetNumberFormat()
        {
            // Works on a clone so the changes stay local to this control and never touch the
            // culture's own format.
            var format = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();

            if (DecimalSeparatorType == DecimalSeparatorType.Point)
                format.NumberDecimalSeparator = ".";
            else if (DecimalSeparatorType == DecimalSeparatorType.Comma)
                format.NumberDecimalSeparator = ",";

            // Only Minus replaces the sign; any other choice keeps the culture's negative sign.
            if (NegativeSignType == NegativeSignType.Minus)
                format.NegativeSign = "-";

            return format;
        }

        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            var control = (NumericUpDown)d;
            var value = (decimal)baseValue;

            // Minimum is tested before Maximum, so a value below Minimum always comes back as
            // Minimum.
            if (value < control.Minimum)
                return control.Minimum;

            if (value > control.Maximum)
                return control.Maximum;

            return value;
        }

        private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(ValueProperty);
        }

        /// <summary>
        /// Shared by Value and the three format properties, so the text follows each of them.
        /// </summary>
        private static void OnFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NumericUpDown)d).UpdateText();
        }
    }
}
