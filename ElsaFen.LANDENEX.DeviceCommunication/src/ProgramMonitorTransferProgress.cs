namespace ElsaFen.LANDENEX.DeviceCommunication
{
    /// <summary>
    /// Operation codes (wParam of the DLL's task update message) that end an upload to the
    /// monitor; the numbers are those of Helper.DeviceMessages WP_UPLOAD_COMPLETE and WP_ABORT.
    /// </summary>
    public enum ProgramMonitorTransferProgress
    {
        TransferSucceeded = 5,
        TransferFailed = 16
    }
}
