/*
 * Shows the export as in progress and blocks the button so it cannot be pressed again.
 */
namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports.States
{
    class InProgressState : IExportState
    {
        public void UpdateExportButton(IExportButtonStateContext context)
        {
            context.IsExportButtonEnabled = false ;
            context.ExportButtonState = ExportButtonState.InProgress;
        }
    }
}
