/*
 * Exception reporting that a field value is longer than allowed. Its message fills the
 * Invalid_Length resource format with the field code, field name and maximum length, in that
 * order.
 */
using System;
using ElsaFen.LANDENEX.GDTProtocol.Properties;

namespace ElsaFen.LANDENEX.GDTProtocol.Exceptions
{
    public class InvalidLengthException : Exception
    {
        public InvalidLengthException(int fieldCode, string fieldName, int maxLength) : base(GetMessage(fieldCode, fieldName, maxLength))
        {

        }

        private static string GetMessage(int fieldCode, string fieldName, int maxLength)
        {
            return string.Format(Resources.Invalid_Length, fieldCode, fieldName, maxLength);
        }
    }
}
