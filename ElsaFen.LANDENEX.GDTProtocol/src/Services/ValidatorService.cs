/*
 * Field checks handed to the section writers, each throwing an exception that carries the field
 * code and property name.
 */
using System;
using ElsaFen.LANDENEX.GDTProtocol.Exceptions;

namespace ElsaFen.LANDENEX.GDTProtocol.Services
{
    public class ValidatorService : IValidatorService
    {
        public void ValidateLength(string value, int fieldCode, string propertyName, int maxLength)
        {
            // Null passes, because the lifted comparison with a null length is false; e.g. "ABCDE"
            // with maxLength 4 throws.
            if (value?.Length > maxLength)
            {
                throw new InvalidLengthException(fieldCode, propertyName, maxLength);
            }
        }

        public void ValidateRequired(string value, int fieldCode, string propertyName)
        {
            // Whitespace-only strings count as present.
            if (string.IsNullOrEmpty(value))
            {
                throw new RequiredFieldException(fieldCode, propertyName);
            }
        }

        public void ValidateRequired(Uri value, int fieldCode, string propertyName)
        {
            // Only null fails for a Uri.
            if (value == null)
            {
                throw new RequiredFieldException(fieldCode, propertyName);
            }
        }
    }
}
