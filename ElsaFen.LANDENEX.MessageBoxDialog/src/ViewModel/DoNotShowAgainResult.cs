/*
 * The answer of a "do not show again" message box: the pressed button and the state of the check box.
 */
namespace ElsaFen.LANDENEX.MessageBoxDialog.ViewModel
{
    public class DoNotShowAgainResult
    {
        public bool IsDonotShowAgainChecked { get; set; }

        public WpfMessageBoxResult MessageBoxResult { get; set; }
    }
}
