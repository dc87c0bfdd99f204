/*
 * Base UserControl for content hosted in a ChildWindow, adding a name.
 */
using System.Windows.Controls;

namespace ElsaFen.LANDENEX.WindowLauncher
{
    public class PopupableUserControl : UserControl
    {
        public string UserControlName { get; set; }        
    }
}
