/*
 * Code-behind for a popupable view whose constructor only loads its XAML markup.
 */
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// Interaction logic for GroupManagement.xaml
    /// </summary>
    public partial class GroupManagement : PopupableUserControl
    {
        public GroupManagement()
        {
            InitializeComponent();
        }
    }
}
