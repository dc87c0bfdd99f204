/*
 * Backs a dialog whose only action, the OK command, raises the close request with null sender. Any
 * failure is wrapped in LANDENEXViewModelException.
 */
using ElsaFen.LANDENEX.ViewModelHelper;
using System;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel
{
    public class SandboxViewModel : ViewModelBase
    {
        public RelayCommand OkCommand { get; set; }

        public SandboxViewModel()
        {
            // The command parameter is ignored.
            OkCommand = new RelayCommand((c) => ExecuteSandboxCommand());
        }

        public override string HelpId => "00066";

        private void ExecuteSandboxCommand()
        {
            try
            {
                RaiseClose(null, new EventArgs());
            }
            catch (Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
        }
    }
}
