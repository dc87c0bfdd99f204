/*
 * Marks the export as succeeded and leaves the button disabled afterwards.
 */
namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports.States
{
    class SuccessState : IExportState
    {
        public void UpdateExportButton(IExportButtonStateContext context)
        {
            context.IsExportButtonEnabled = false;
            context.ExportButtonState = ExportButtonState.Success;
        }
    }
}
