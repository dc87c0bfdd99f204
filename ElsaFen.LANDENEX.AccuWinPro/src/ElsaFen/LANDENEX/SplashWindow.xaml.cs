/*
 * Wraps a WPF window whose two public calls show it without blocking and later close it for good.
 */
using System.Windows;

namespace ElsaFen.LANDENEX
{
    public partial class SplashWindow : Window
    {
        /// <summary>
        /// The default constructor.
        /// </summary>
        public SplashWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Show the splash window.
        /// </summary>
        public void BeginDisplay()
        {
            // Non-modal, so this returns at once and startup work continues.
            Show();
        }

        /// <summary>
        /// Close this window.
        /// </summary>
        public void EndDisplay()
        {
            // A closed window cannot be shown again, so showing it again needs a new instance.
            Close();
        }

    }
}
