/*
 * Exception for an unrecognized field code; its message fills the Invalid_Code resource format
 * with the whole content line.
 */
using System;
using ElsaFen.LANDENEX.GDTProtocol.Properties;

namespace ElsaFen.LANDENEX.GDTProtocol.Exceptions
{
    public class InvalidCodeException : Exception
    {
        public InvalidCodeException(string content) : base(GetMessage(content))
        {

        }

        private static string GetMessage(string content)
        {
            return string.Format(Resources.Invalid_Code, content);
        }
    }
}
