using System.Windows.Controls;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// The study screen: header, tab buttons and the content of the selected tab (ABPMainDisplayViewModel).
    /// </summary>
    public partial class ABPMainDisplayView : UserControl
    {
        public ABPMainDisplayView()
        {
            InitializeComponent();
        }
    }
}
