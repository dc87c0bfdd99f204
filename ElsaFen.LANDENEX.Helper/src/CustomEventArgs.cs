using System;

namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Progress or outcome of a long operation: a result and a message to show.
    /// </summary>
    public class CustomEventArgs : EventArgs
    {
        public object Result { get; set; }

        public string Message { get; set; }
    }
}
