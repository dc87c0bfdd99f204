/*
 * The window of a message box: the view model gives the texts and buttons, the window shows the icon
 * and closes when a button was pressed.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ElsaFen.LANDENEX.MessageBoxDialog.ViewModel;

namespace ElsaFen.LANDENEX.MessageBoxDialog.View
{
    public partial class WpfMessageBoxView : Window
    {
        /// <summary>
        /// Only a button press closes the window here: the model raises CloseRequested from its
        /// button commands, so ShowDialog returns with the model's MessageBoxResult already set.
        /// </summary>
        public WpfMessageBoxView(WpfMessageBoxViewModel model)
        {
            InitializeComponent();
            DataContext = model;
            // GetIcon gives null for None, and collapsing the image then keeps an empty icon slot
            // from taking up space beside the text.
            MessageImage.Source = GetIcon(model.Image);
            if (MessageImage.Source == null)
            {
                MessageImage.Visibility = Visibility.Collapsed;
            }

            model.CloseRequested += (sender, e) => Close();
        }

        internal static ImageSource GetIcon(WpfMessageBoxImage image)
        {
            Icon icon;
            // Each listed image maps to the matching Windows system icon; None and any other value
            // return null at once.
            switch (image)
            {
                case WpfMessageBoxImage.Error:
                    icon = SystemIcons.Error;
                    break;
                case WpfMessageBoxImage.Warning:
                    icon = SystemIcons.Warning;
                    break;
                case WpfMessageBoxImage.Information:
                    icon = SystemIcons.Information;
                    break;
                case WpfMessageBoxImage.Question:
                    icon = SystemIcons.Question;
                    break;
                default:
                    return null;
            }

            // Converts the GDI icon handle into a WPF bitmap; Int32Rect.Empty takes the whole icon
            // and FromEmptyOptions keeps its own size.
            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
