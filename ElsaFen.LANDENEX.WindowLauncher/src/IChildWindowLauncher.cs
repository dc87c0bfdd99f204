/*
 * Used by callers to configure and show a child window, which has no InitializeWindow because Show
 * and ShowDialog call it.
 */
namespace ElsaFen.LANDENEX.WindowLauncher
{
    public interface IChildWindowLauncher
    {
        object DataContext { get; set; }
        string Title { get; set; }
        void Show();
        bool? ShowDialog();
        void Close();
        PopupableUserControl UserControlContent { get; set; }
        void SetCursorBusy(bool isBusy);
    }
}
