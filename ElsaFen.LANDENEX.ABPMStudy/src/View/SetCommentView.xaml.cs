/*
 * Code-behind for a WPF view deriving from PopupableUserControl, adding no logic beyond loading
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// Interaction logic for SetCommentView.xaml
    /// </summary>
    public partial class SetCommentView : PopupableUserControl
    {
        public SetCommentView()
        {
            // Builds the elements declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
