using System;
using System.Runtime.Serialization;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Wraps an error raised in a database context; the message is that of the wrapped exception.
    /// </summary>
    [Serializable]
    public class LANDENEXDbContextException : Exception
    {
        public LANDENEXDbContextException(Exception innerException)
            : base(innerException == null ? null : innerException.Message, innerException)
        {
        }

        protected LANDENEXDbContextException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
