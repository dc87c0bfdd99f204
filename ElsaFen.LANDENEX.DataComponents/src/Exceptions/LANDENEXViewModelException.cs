using System;
using System.Runtime.Serialization;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Wraps an error raised in a view model; the message is that of the wrapped exception.
    /// </summary>
    [Serializable]
    public class LANDENEXViewModelException : Exception
    {
        public LANDENEXViewModelException(Exception innerException)
            : base(innerException == null ? null : innerException.Message, innerException)
        {
        }

        protected LANDENEXViewModelException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
