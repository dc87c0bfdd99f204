/*
 * Toolbar button of the main window: a Button showing an image above a caption.
 * ImageSource and Text are dependency properties so the toolbar can bind them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace ElsaFen.LANDENEX.ToolBarButton
{
    /// <summary>
    /// Builds its content in code rather than from a template: a vertical stack of a 32×32 image
    /// above a wrapping, centred caption, each bound back to this button's own dependency
    /// properties.
    /// </summary>
    public class LANDENEXButton : Button
    {
        /// <summary>
        /// Defaults to null, so the image stays empty until a source is set or bound.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(LANDENEXButton), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to an empty string, so an unset caption shows nothing rather than null.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(LANDENEXButton), new PropertyMetadata(string.Empty));

        public LANDENEXButton()
        {
            var image = new Image { Width = 32, Height = 32, HorizontalAlignment = HorizontalAlignment.Center };
            // Source = this binds to the button itself, not to its DataContext, so the image
            // follows ImageSource whatever DataContext the toolbar gives the button.
            image.SetBinding(Image.SourceProperty, new Binding("ImageSource") { Source = this });

            var caption = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, TextAlignment = TextAlignment.Center, TextWrapping = TextWrapping.Wrap };
            caption.SetBinding(TextBlock.TextProperty, new Binding("Text") { Source = this });

            var panel = new StackPanel { Orientation = Orientation.Vertical };
            panel.Children.Add(image);
            panel.Children.Add(caption);
            Content = panel;
            Margin = new Thickness(2);
            Padding = new Thickness(4, 2, 4, 2);
            // 64 is twice the 32-pixel image width, so a short caption never shrinks the button to
            // the image alone.
            MinWidth = 64;
        }

        /// <summary>
        /// WPF bindings and styles set the dependency property directly and bypass these wrappers,
        /// so any logic added to them would be skipped.
        /// </summary>
        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }
}
