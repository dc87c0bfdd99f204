namespace ElsaFen.LANDENEX.ViewModelHelper
{
    /// <summary>
    /// A view model told by its child window that the window has been loaded.
    /// </summary>
    public interface INotifyInitialized
    {
        void Initialized();
    }
}
