/*
 * Lists the icons a message box dialog can show beside its text.
 */
namespace ElsaFen.LANDENEX.MessageBoxDialog
{
    public enum WpfMessageBoxImage
    {
        None,
        Error,
        Warning,
        Information,
        Question,
    }
}
