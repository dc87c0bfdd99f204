namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// IMainUiContract Interface.
    /// </summary>
    public interface IMainUiContract
    {
        /// <summary>
        /// SetBusyCursor
        /// </summary>
        /// <param name="isBusy">isBusy</param>
        void SetBusyCursor(bool isBusy);
    }
}
