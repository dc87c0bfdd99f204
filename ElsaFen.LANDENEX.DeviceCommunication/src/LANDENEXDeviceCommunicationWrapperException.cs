using System;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
    /// <summary>
    /// A failure inside a call of the monitor DLL wrapper.
    /// </summary>
    [Serializable]
    public class LANDENEXDeviceCommunicationWrapperException : Exception
    {
        public LANDENEXDeviceCommunicationWrapperException(Exception innerException)
            : base(innerException?.Message, innerException)
        {
        }
    }
}
