/*
 * A WPF user control that hosts a Report Viewer control named LandenexReport and drives it through
 * its own buttons. When the control loads, it installs a ReportViewerCustomMessages instance as
 * the viewer's toolbar text. It then asks the LandenexReportViewModel found in its DataContext to
 * generate the report into that viewer. The click handlers change the zoom mode or step the
 * current page within bounds. ReportViewerCustomMessages supplies localized text for the find and
 * zoom labels and returns null for every other message.
 */
using System;
using Microsoft.Reporting.WinForms;
using ElsaFen.LANDENEX.Report.ViewModel;
using ElsaFen.LANDENEX.WindowLauncher;
using System.Windows;
using ElsaFen.LANDENEX.Localization;

namespace ElsaFen.LANDENEX.Report.Properties
{
    /// <summary>
    /// Interaction logic for ReportViewer.xaml
    /// </summary>
    public partial class ReportViewer : PopupableUserControl
    {
        /// <summary>
        /// Report setup is attached to Loaded rather than done here, so it waits until the control
        /// is in the visual tree and the DataContext inherited from the parent can be read. WPF can
        /// raise Loaded again when the control is re-added to a tree, and each time the messages
        /// are replaced and the report is generated again.
        /// </summary>
        public ReportViewer()
        {
            InitializeComponent();
            Loaded += ReportViewer_Loaded;
        }
        
        private void ReportViewer_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The messages are assigned before the report is generated, so the viewer uses the
                // localized labels from its first render.
                var messages = new ReportViewerCustomMessages();
                LandenexReport.Messages = messages;

                //Load current page data source
                var viewModel = DataContext as LandenexReportViewModel;
                viewModel?.GenerateReport(LandenexReport, false, false, false);
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Percent mode takes its scale from ZoomPercent. Setting the value to 100 and then
        /// switching the mode displays the report at actual size even if the viewer was in another
        /// mode before.
        /// </summary>
        private void HundredPercent_Click(object sender, RoutedEventArgs e)
        {
            LandenexReport.ZoomPercent = 100;
            LandenexReport.ZoomMode = ZoomMode.Percent;
        }

        /// <summary>
        /// Fits the page width to the viewer and leaves ZoomPercent unchanged.
        /// </summary>
        private void PageWidth_Click(object sender, RoutedEventArgs e)
        {
            LandenexReport.ZoomMode = ZoomMode.PageWidth;
        }

        /// <summary>
        /// Fits a whole page into the viewer and leaves ZoomPercent unchanged.
        /// </summary>
        private void FullPage_Click(object sender, RoutedEventArgs e)
        {
            LandenexReport.ZoomMode = ZoomMode.FullPage;
        }

        /// <summary>
        /// Page numbers start at 1, and the guard keeps the page from going below it. For example,
        /// a click on page 1 does nothing, and a click on page 3 moves to page 2.
        /// </summary>
        private void PrevPage_Click(object sender, RoutedEventArgs e)
        {
            if(LandenexReport.CurrentPage > 1){
                LandenexReport.CurrentPage -= 1;
            }
        }

        /// <summary>
        /// The total is read on every click instead of being cached, so the upper bound follows the
        /// report as it is currently rendered. With 5 pages, a click on page 4 moves to page 5, and
        /// a further click on page 5 does nothing.
        /// </summary>
        private void NextPage_Click(object sender, RoutedEventArgs e)
        {
            var totalPages = LandenexReport.GetTotalPages();

            if (LandenexReport.CurrentPage < totalPages)
            {
                LandenexReport.CurrentPage += 1;
            }
        }
        
    }

    /// <summary>
    /// The Report Viewer reads each of these properties to label its own toolbar, menus and
    /// prompts. Only the find, find-next and two zoom labels are looked up in the application's
    /// resources, and every other property returns null.
    /// </summary>
    public class ReportViewerCustomMessages : IReportViewerMessages
    {
        /// <summary>
        /// One lookup helper per messages instance, shared by all the localized properties below.
        /// </summary>
        readonly LocalizationData localizationData = new LocalizationData();


        public string FindButtonText
        {
            get
            {
                // The first argument is the resource key and the second is the English text passed
                // to the lookup as its default.
                string text = GetLocalizedString("Find", "Find");
                return text;
            }
        }
        public string FindNextButtonText
        {
            get
            {
                // The key "Next" serves the find-next button, not page navigation.
                string text = GetLocalizedString("Next", "Next");
                return text;
            }
        }
        public string ZoomToPageWidth
        {
            get
            {
                // Resource keys use underscores, while the default text has a space, so the key
                // and the fallback differ here.
                string text = GetLocalizedString("Page_Width", "Page Width");
                return text;
            }
        }

        public string ZoomToWholePage
        {
            get
            {
                // Same pattern as the page-width label, with "Whole_Page" as the key and "Whole
                // Page" as the fallback.
                string text = GetLocalizedString("Whole_Page", "Whole Page");
                return text;
            }
        }



        /// <summary>
        /// From here on, every property returns null, so no localized text is supplied for these
        /// labels, tooltips and prompts.
        /// </summary>
        public string BackButtonToolTip
        {
            get
            {
                return null;
            }
        }

        public string BackMenuItemText
        {
            get
            {
                return null;
            }
        }

        public string ChangeCredentialsText
        {
            get
            {
                return null;
            }
        }

        public string CurrentPageTextBoxToolTip
        {
            get
            {
                return null;
            }
        }

        public string DocumentMapButtonToolTip
        {
            get
            {
                return null;
            }
        }

        public string DocumentMapMenuItemText
        {
            get
            {
                return null;
            }
        }

        public string ExportButtonToolTip
        {
            get
            {
                return null;
            }
        }

        public string ExportMenuItemText
        {
            get
            {
                return null;
            }
        }

        public string FalseValueText
        {
            get
            {
                return null;
            }
        }

        public string FindButtonToolTip
        {
            get
            {
                return null;
            }
        }

        public string FindNextButtonToolTip
        {
            get
            {
                return null;
            }
        }

        public string FirstPageButtonToolTip
        {
            get
            {
                return null;
            }
        }

        public string LastPageButtonToolTip
        {
            get
            {
                return null;
            }
        }

        public string NextPageButtonToolTip
        {
            get
            {
                return null;
            }
        }









        public string NoMoreMatches
        {
            get
            {
                return null;
            }
        }

        public string NullCheckBoxText
        {
            get
            {
                return null;
            }
        }

        public string NullCheckBoxToolTip
        {
            get
            {
                return null;
            }
        }

        public string NullValueText
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null like its neighbours, so no localized page-count text is supplied.
        /// </summary>
        public string PageOf
        {
            get
            {
                return null;
            }
        }

        public string PageSetupButtonToolTip
        {
            get
            {
                return null;
            }
        }

        public string PageSetupMenuItemText
        {
            get
            {
                return null;
            }
        }

        public string ParameterAreaButtonToolTip
        {
            get
            {
                return null;
            }
        }

        public string PasswordPrompt
        {
            get
            {
                return null;
            }
        }

        public string PreviousPageButtonToolTip
        {
            get
            {
                return null;
            }
        }

        public string PrintButtonToolTip
        {
            get
            {
                return null;
            }
        }

        public string PrintLayoutButtonToolTip
        {
            get
            {
                return null;
            }
        }

        public string PrintLayoutMenuItemText
        {
            get
            {
                return null;
            }
        }

        public string PrintMenuItemText
        {
            get
            {
                return null;
            }
        }

        public string ProgressText
        {
            get
            {
                return null;
            }
        }

        public string RefreshButtonToolTip
        {
            get
            {
                return null;
            }
        }

        public string RefreshMenuItemText
        {
            get
            {
                return null;
            }
        }

        public string SearchTextBoxToolTip
        {
            get
            {
                return null;
            }
        }

        public string SelectAValue
        {
            get
            {
                return null;
            }
        }

        public string SelectAll
        {
            get
            {
                return null;
            }
        }

        public string StopButtonToolTip
        {
            get
            {
                return null;
            }
        }

        public string StopMenuItemText
        {
            get
            {
                return null;
            }
        }

        public string TextNotFound
        {
            get
            {
                return null;
            }
        }

        public string TotalPagesToolTip
        {
            get
            {
                return null;
            }
        }

        public string TrueValueText
        {
            get
            {
                return null;
            }
        }

        public string UserNamePrompt
        {
            get
            {
                return null;
            }
        }

        public string ViewReportButtonText
        {
            get
            {
                return null;
            }
        }

        public string ViewReportButtonToolTip
        {
            get
            {
                return null;
            }
        }

        public string ZoomControlToolTip
        {
            get
            {
                return null;
            }
        }

        public string ZoomMenuItemText
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The last property, and like the others after the zoom labels it returns null.
        /// </summary>
        public string FoundResultText
        {
            get 
            { 
              return null; 
            }
        }

        /// <summary>
        /// Resolves the key against the project's Resources type through LocalizationData, passing
        /// the default text along. A null or empty result is turned into null, so the property
        /// gives the same answer as the properties that are not localized. For example, if the
        /// lookup returns an empty string for "Find", FindButtonText returns null rather than an
        /// empty label.
        /// </summary>
        private string GetLocalizedString(string key, string defaultValue)
        {
            var value = localizationData.GetLocalizedValue(key, defaultValue, typeof(Resources));
            if (string.IsNullOrEmpty(value)) return null;
            return value;
        }
        
    }
}
