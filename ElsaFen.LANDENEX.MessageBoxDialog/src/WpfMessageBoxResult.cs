/*
 * Lists the result codes a message box dialog can return.
 */
namespace ElsaFen.LANDENEX.MessageBoxDialog
{
    public enum WpfMessageBoxResult
    {
        None,
        Ok,
        Cancel,
        /// <summary>
        /// None, Ok and Cancel take 0 to 2 implicitly, so values 3 to 5 are unassigned.
        /// </summary>
        Yes = 6,
        No = 7,
        Close = 8,
        /// <summary>
        /// The middle button of a message box, e.g. "Continue" of <see cref="WpfMessageBoxButton.CloseContinue"/>.
        /// </summary>
        CloseMiddle = 9,
        OK = Ok,
    }
}
