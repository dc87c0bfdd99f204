/*
 * A repeat button that carries an arrow direction as a dependency property, so a style or template
 * can bind to it and draw the matching arrow. The static constructor registers that property with
 * a Down default. It also points the default style key at this type, so WPF looks up a theme style
 * keyed to ArrowRepeatButton instead of RepeatButton's.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;

namespace ElsaFen.LANDENEX.NumericUpDownUserControl
{
    public class ArrowRepeatButton : RepeatButton
    {
        #region DependencyProperty
        private static readonly DependencyProperty ButtonArrowTypeProperty
            ;
        #endregion //DependencyProperty

        #region Class constructor
        static ArrowRepeatButton()
        {
            ButtonArrowTypeProperty = DependencyProperty.Register
                ("ButtonArrowType", typeof(ButtonArrowType),
                      typeof(ArrowRepeatButton), 
                      new FrameworkPropertyMetadata(
                          ButtonArrowType.Down));
            
            DefaultStyleKeyProperty.OverrideMetadata(
                       typeof(ArrowRepeatButton),
                       new FrameworkPropertyMetadata(
                           typeof(ArrowRepeatButton)));
         }
        #endregion //Class constructor

        #region Properties

        /// <summary>
        /// CLR wrapper that reads and writes through the dependency property, so values set by
        /// styles, bindings or the default show up here too.
        /// </summary>
        public ButtonArrowType ButtonArrowType
        {
            get
            {
                return (ButtonArrowType)GetValue(ButtonArrowTypeProperty);
            }
            set
            {
                SetValue(ButtonArrowTypeProperty, value);
            }
        }
        #endregion //properties
    }
}
