using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Why retrieving a study from the monitor failed.
    /// </summary>
    public enum RetrieveDataResponseErrorCode
    {
        OpenPortFailed,
        NoDataInMonitor,
        MonitorNotActivated,
        PatientInformationFailed,
        InitializeFailed,
        PatientHasFutureId,
        UnKnownError,
        CannotRetrieveDataFromMonitor
    }

    /// <summary>
    /// Result of a retrieval step.
    /// </summary>
    public class RetrieveDataMessage
    {
        public bool IsSuccessful { get; set; }

        public RetrieveDataResponseErrorCode ErrorCode { get; set; }
    }

    /// <summary>
    /// Progress of retrieving or saving a study.
    /// </summary>
    public class RetrieveDataEventArgs : EventArgs
    {
        public double MaximumProgress { get; set; }

        public double PercentageOfProgress { get; set; }

        public string OperationInProgress { get; set; }

        public RetrieveDataMessage Message { get; set; }
    }
}
