using System;
using System.Runtime.Serialization;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Wraps an error raised in a model class; the message is that of the wrapped exception.
    /// </summary>
    [Serializable]
    public class LANDENEXModelException : Exception
    {
        public LANDENEXModelException(Exception innerException)
            : base(innerException == null ? null : innerException.Message, innerException)
        {
        }

        protected LANDENEXModelException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
