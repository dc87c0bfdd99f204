/*
 * Marks the export button as failed and keeps it unclickable until another state is applied.
 */
namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports.States
{
    class FailedState : IExportState
    {
        public void UpdateExportButton(IExportButtonStateContext context)
        {                        
            context.ExportButtonState = ExportButtonState.Failed;
            context.IsExportButtonEnabled = false;
        }
    }
}
