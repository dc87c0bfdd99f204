namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports.States
{
    /// <summary>
    /// One state of the one-click export button; it sets the button's state and whether it is enabled.
    /// </summary>
    public interface IExportState
    {
        void UpdateExportButton(IExportButtonStateContext context);
    }
}
