using System.Windows.Forms;
using System.Windows.Media;

namespace ElsaFen.LANDENEX.Configuration.ConfigurationDataContainer
{
    /// <summary>
    /// Implements a color picker control.
    /// </summary>
    public class ColorPicker
    {
        private readonly ColorDialog colordialog;



        /// <summary>
        /// Initializes a new instance of the <see cref="ColorPicker"/> class.
        /// </summary>
        public ColorPicker()
        {
            colordialog = new ColorDialog();
        }



        /// <summary>
        /// Opens the underlaying dialog.
        /// </summary>
        /// <returns>The result of the underlaying dialog.</returns>
        public DialogResult Show()
        {
            return colordialog.ShowDialog();
        }


        /// <summary>
        /// Gets or sets the selected color of the control.
        /// </summary>
        /// The selected color.
        public SolidColorBrush SelectedColor
        {
            get
            {
                return new SolidColorBrush(Color.FromArgb(colordialog.Color.A, colordialog.Color.R, colordialog.Color.G, colordialog.Color.B));
            }

            set
            {
                colordialog.Color = System.Drawing.Color.FromArgb(value.Color.A, value.Color.R, value.Color.G, value.Color.B);
            }
        }
    }
}
