/*
 * Lets the launcher drive a pop-up window through this contract rather than through the concrete
 * WPF window.
 */
namespace ElsaFen.LANDENEX.WindowLauncher
{
    public interface IChildWindow
    {
        object DataContext { get; set; }
        void Show();
        bool? ShowDialog();
        string Title { get; set; }
        void Close();
        PopupableUserControl UserControlContent { get; set; }
        void SetCursorBusy(bool isBusy);
        /// <summary>
        /// This must run before Show or ShowDialog.
        /// </summary>
        void InitializeWindow();
    }
}
