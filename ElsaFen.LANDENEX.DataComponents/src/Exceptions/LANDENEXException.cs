using System;
using System.Runtime.Serialization;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Wraps an error of the application; the message is that of the wrapped exception.
    /// </summary>
    [Serializable]
    public class LANDENEXException : Exception
    {
        public LANDENEXException(Exception innerException)
            : base(innerException == null ? null : innerException.Message, innerException)
        {
        }

        protected LANDENEXException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
