using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Why talking to the monitor failed.
    /// </summary>
    public enum DeviceCommunicationResponseErrorCode
    {
        NoError,
        DeviceNotFoundOrInitialized,
        InvalidPort,
        FailedToOpenPort,
        FailedToWakeUpDevice
    }

    /// <summary>
    /// Progress of programming the monitor.
    /// </summary>
    public class UploadProgressEventArgs : EventArgs
    {
        public string ConfirmationMessage { get; set; }

        public bool IsOperationSuccessful { get; set; }

        public string OperationInProgress { get; set; }

        public int PercentageOfProgress { get; set; }

        public DeviceCommunicationResponseErrorCode ResponseErrorCode { get; set; }
    }
}
