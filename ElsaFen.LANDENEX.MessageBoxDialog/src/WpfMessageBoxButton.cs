/*
 * Lists the button sets a message box dialog can show.
 */
namespace ElsaFen.LANDENEX.MessageBoxDialog
{
    public enum WpfMessageBoxButton
    {
        OK,
        Ok = OK,
        OKCancel,
        YesNo,
        /// <summary>
        /// A "Continue" button (result CloseMiddle) and a "Close" button (result Close).
        /// </summary>
        CloseContinue,
    }
}
