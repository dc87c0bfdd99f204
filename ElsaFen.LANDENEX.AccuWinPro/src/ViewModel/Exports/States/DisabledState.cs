/*
 * Puts the export button into the disabled state and makes it not clickable.
 */
namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports.States
{
    class DisabledState : IExportState
    {
        public void UpdateExportButton(IExportButtonStateContext context)
        {
            context.ExportButtonState = ExportButtonState.Disabled;
            context.IsExportButtonEnabled = false;
        }
    }
}
