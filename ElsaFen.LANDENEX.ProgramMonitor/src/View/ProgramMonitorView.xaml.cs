/*
 * Code-behind for the program monitor view: it loads the view's XAML and gives the popup-capable
 * base control the name "ProgramMonitor".
 */
using System.Windows;
using System.Windows.Controls;
using ElsaFen.LANDENEX.ProgramMonitor.ViewModel;
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.ProgramMonitor.View
{
    #region  --Class ProgramMonitorView--

    public partial class ProgramMonitorView : PopupableUserControl
    {
        #region  --Constructors--

        public ProgramMonitorView()
        {
            InitializeComponent();
            UserControlName = "ProgramMonitor";
        }

        #endregion
    }

    #endregion
}
