/*
 * Gives a window's data context and title, and shows or closes it.
 */
namespace ElsaFen.LANDENEX.Helper
{
    public interface IChildWindowLauncher
    {
        object DataContext { get; set; }
        string Title { get; set; }
        void Show();
        bool? ShowDialog();
        void Close();
    }
}
