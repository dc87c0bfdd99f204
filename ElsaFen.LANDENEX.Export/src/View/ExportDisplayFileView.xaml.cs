using System.Windows.Forms;
using ElsaFen.LANDENEX.Export.ViewContract;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.Export.View
{
    /// <summary>
    /// Interaction logic for ExportDisplayFileView.xaml: the export choices for the chosen studies,
    /// and the messages of the export.
    /// </summary>
    public partial class ExportDisplayFileView : PopupableUserControl, IExportMessage
    {
        public ExportDisplayFileView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// To display the message in message box
        /// </summary>
        /// <param name="message">string value</param>
        public void DisplayMessage(string message)
        {
            WpfMessageBox.Show(message);
        }

        /// <summary>
        /// To display the confirm message and returns the new FileName
        /// </summary>
        /// <param name="message">set the message for display</param>
        /// <param name="fileName">set the file name for saving the file to the selected directory</param>
        /// <param name="fileExtension">set the file extension</param>
        /// <returns>returns the filename </returns>
        public string ConfirmAndGetNewFileName(string message, string fileName, string fileExtension)
        {
            if (WpfMessageBox.Show(message, "Confirm", null, WpfMessageBoxButton.OKCancel, WpfMessageBoxImage.None, null) == WpfMessageBoxResult.OK)
            {
                using (SaveFileDialog fileLocation = new SaveFileDialog { Filter = "Files (* " + fileExtension + ")|" + fileExtension })
                {
                    if (fileLocation.ShowDialog() != DialogResult.Cancel && string.IsNullOrEmpty(fileLocation.FileName) == false)
                    {
                        fileName = fileLocation.FileName;
                    }
                    else
                    {
                        fileName = string.Empty;
                    }
                }
            }

            return fileName;
        }
    }
}
