/*
 * Code-behind for a popupable view that holds no state and adds nothing beyond its XAML layout.
 */
using ElsaFen.LANDENEX.CommonFunctions.Models.GroupManagment;
using ElsaFen.LANDENEX.ModelHelper;
using ElsaFen.LANDENEX.WindowLauncher;
namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// Interaction logic for GroupWindow.xaml
    /// </summary>
    public partial class GroupWindow : PopupableUserControl
    {
        public GroupWindow()
        {
            // Builds the element tree from the matching XAML file.
            InitializeComponent();
        }
    }
}
