using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.Export.View
{
    /// <summary>
    /// Interaction logic for ExportFromDatabaseView.xaml: the list of patients with studies to choose from.
    /// </summary>
    public partial class ExportFromDatabaseView : PopupableUserControl
    {
        public ExportFromDatabaseView()
        {
            this.InitializeComponent();
        }
    }
}
