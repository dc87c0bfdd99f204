/*
 * Declares a control derived from PopupableUserControl whose only code is a constructor that loads
 * its XAML layout.
 */
using System.Resources;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Xml.XPath;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.WindowLauncher;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.Logger;

namespace ElsaFen.LANDENEX.UserManagement.View
{
    /// <summary>
    /// Interaction logic for AdminToolsControl.xaml
    /// </summary>
    public partial class AdminToolsControl : PopupableUserControl
    {
        public AdminToolsControl()
        {
            // Loads the compiled XAML and assigns its named elements, so those fields stay null
            // until this call returns.
            InitializeComponent();
        }
    }
}
