namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports.States
{
    /// <summary>
    /// What the one-click export button shows.
    /// </summary>
    public enum ExportButtonState
    {
        Disabled,
        Ready,
        InProgress,
        Success,
        Failed
    }
}
