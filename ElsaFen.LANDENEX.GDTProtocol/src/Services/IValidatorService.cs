/*
 * Declares checks of a string's maximum length and of a string or Uri being present, each given
 * its field code and property name.
 */
using System;

namespace ElsaFen.LANDENEX.GDTProtocol.Services
{
    public interface IValidatorService
    {
        void ValidateLength(string value, int fieldCode, string propertyName, int maxLength);
        void ValidateRequired(string value, int fieldCode, string propertyName);
        void ValidateRequired(Uri value, int fieldCode, string propertyName);
    }
}
