/*
 * Attached property that copies one margin onto every direct child of a panel whenever the
 * property's value changes on that panel.
 */
using System.Windows;
using System.Windows.Controls;

namespace ElsaFen.LANDENEX.Helper
{
    public class MarginSetter
    {
        public static readonly DependencyProperty MarginProperty =
            DependencyProperty.RegisterAttached("Margin",
            typeof(Thickness), typeof(MarginSetter),
            new UIPropertyMetadata(new Thickness(), CreateThicknesForChildren));

        public static Thickness GetMargin(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(MarginProperty);
        }

        public static void SetMargin(DependencyObject obj, Thickness value)
        {
            obj.SetValue(MarginProperty, value);
        }

        /// <summary>
        /// Runs only when the value changes; senders that are not panels are ignored, and only the
        /// children present at that moment receive the margin.
        /// </summary>
        public static void CreateThicknesForChildren(
           object sender, DependencyPropertyChangedEventArgs e)
        {
            Panel panel = sender as Panel;
            if (panel == null)
            {
                return;
            }

            foreach (var element in panel.Children)
            {
                FrameworkElement fe = element as FrameworkElement;
                if (fe != null)
                {
                    // Each child's own Margin is overwritten with the panel's value.
                    fe.Margin = GetMargin(panel);
                }
            }
        }
    }

}
