namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports.States
{
    /// <summary>
    /// The export button the states act on.
    /// </summary>
    public interface IExportButtonStateContext
    {
        ExportButtonState ExportButtonState { get; set; }

        bool IsExportButtonEnabled { get; set; }
    }
}
