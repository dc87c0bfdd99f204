/*
 * Holds the help URL for the unavailable-connection dialog and offers a command that copies it to
 * the clipboard.
 */
using ElsaFen.LANDENEX.ViewModelHelper.Properties;

namespace ElsaFen.LANDENEX.ViewModelHelper.ViewModel
{
    public class UnavailableInternetConnectionViewModel
    {
        public string HelpUrl { get; set; }

        public UnavailableInternetConnectionViewModel()
        {
            
        }

        public UnavailableInternetConnectionViewModel(string helpUrl)
        {
            HelpUrl = helpUrl;
        }

        public RelayCommand CopyCommand
        {
            // A new command object is created on every read, and its parameter is ignored.
            get { return new RelayCommand(command => ExecuteCopyCommand()); }
        }

        private void ExecuteCopyCommand()
        {
            // HelpUrl must be non-null here, because Clipboard.SetText rejects null.
            System.Windows.Clipboard.SetText(HelpUrl);
        }
        
    }
}
