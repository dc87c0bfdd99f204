using System;
using System.Runtime.Serialization;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Wraps an error raised in a helper class; the message is that of the wrapped exception.
    /// </summary>
    [Serializable]
    public class LANDENEXHelperException : Exception
    {
        public LANDENEXHelperException(Exception innerException)
            : base(innerException == null ? null : innerException.Message, innerException)
        {
        }

        protected LANDENEXHelperException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
