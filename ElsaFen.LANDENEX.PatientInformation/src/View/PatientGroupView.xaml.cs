/*
 * Popupable user control code-behind with a constructor that only calls InitializeComponent for
 * its markup layout.
 */
#region

using System.Windows;
using System.Windows.Controls;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.WindowLauncher;

#endregion

namespace ElsaFen.LANDENEX.PatientInformation.View
{
    public partial class PatientGroupView : PopupableUserControl
    {
        public PatientGroupView()
        {
            InitializeComponent();
        }
    }
}
