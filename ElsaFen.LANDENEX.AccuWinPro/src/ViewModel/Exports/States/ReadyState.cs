/*
 * Marks the export button ready; of these five states, this is the only one that enables the
 * button.
 */
namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports.States
{
    class ReadyState : IExportState
    {
        public void UpdateExportButton(IExportButtonStateContext context)
        {
            context.IsExportButtonEnabled = true;            
            context.ExportButtonState = ExportButtonState.Ready;
        }
    }
}
