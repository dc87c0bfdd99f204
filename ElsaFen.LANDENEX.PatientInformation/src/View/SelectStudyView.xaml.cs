/*
 * Popupable user control whose button click handler finds the order shown beside the clicked
 * button, tells the SelectStudyViewModel data context to select it by order id, then asks that
 * view model to close the popup.
 */
#region

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ElsaFen.LANDENEX.PatientInformation.ViewModel;
using ElsaFen.LANDENEX.WindowLauncher;
using OrderDTO = ElsaFen.LANDENEX.PatientInformation.ViewModel.SelectStudyViewModel.OrderDTO;

#endregion

namespace ElsaFen.LANDENEX.PatientInformation.View
{
    /// <summary>
    /// Interaction logic for SelectStudyView.xaml
    /// </summary>
    public partial class SelectStudyView : PopupableUserControl
    {
        public SelectStudyView()
        {
            InitializeComponent();
        }
        private void SelectPatient(object sender, RoutedEventArgs e)
        {
            var openButton = sender as Button;
            if (openButton != null)
            {
                // Assumes the button sits directly inside a ContentPresenter whose Content is an
                // OrderDTO, and that DataContext is a SelectStudyViewModel.
                var cp = VisualTreeHelper.GetParent(openButton) as ContentPresenter;
                var stuff = cp.Content as OrderDTO;
                var model = DataContext as SelectStudyViewModel;
                model.SetSelectedOrder(stuff.OrderId);
                model.ExecuteClose();
            }
        }
    }
}
