/*
 * Exception reporting that a GDT file type differs from the expected one. Its message fills the
 * Invalid_GDT_File_Type resource format with the expected value first and the actual value second.
 */
using System;
using ElsaFen.LANDENEX.GDTProtocol.Models;
using ElsaFen.LANDENEX.GDTProtocol.Properties;

namespace ElsaFen.LANDENEX.GDTProtocol.Exceptions
{
    public class InvalidGDTFileTypeException : Exception
    {
        public InvalidGDTFileTypeException(GDTFile expected, GDTFile actual) : base(GetMessage(expected, actual))
        {

        }

        private static string GetMessage(GDTFile expected, GDTFile actual)
        {
            return string.Format(Resources.Invalid_GDT_File_Type, expected, actual);
        }
    }
}
