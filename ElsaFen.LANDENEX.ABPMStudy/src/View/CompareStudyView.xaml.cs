/*
 * Code-behind for a WPF view; its constructor only loads the XAML layout via InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    public partial class CompareStudyView : PopupableUserControl
    {
        public CompareStudyView()
        {
            InitializeComponent();
        }
    }
}
