/*
 * Exception reporting that a required field has no value. Its message fills the Required_Field
 * resource format with the field code first and the field name second.
 */
using System;
using ElsaFen.LANDENEX.GDTProtocol.Properties;

namespace ElsaFen.LANDENEX.GDTProtocol.Exceptions
{
    public class RequiredFieldException : Exception
    {
        public RequiredFieldException(int fieldCode, string fieldName) : base(GetFormattedMessage(fieldCode, fieldName))
        {

        }

        private static string GetFormattedMessage(int fieldCode, string fieldName)
        {
            return string.Format(Resources.Required_Field, fieldCode, fieldName);
        }
    }
}
