/*
 * Thrown by the v3 file reader when a wrapper call reports failure; it carries only a message.
 */
namespace ElsaFen.LANDENEX.Import.Helper.Exceptions
{
    using System;

    public class AWPv3PatientFileReaderException : Exception
    {
        public AWPv3PatientFileReaderException(string message)
            : base(message)
        {
        }
    }
}
