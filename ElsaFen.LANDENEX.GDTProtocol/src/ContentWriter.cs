/*
 * Builds GDT lines into a shared StringBuilder, each made of the field code, the value and CRLF.
 * Every line is prefixed by a three-digit length that counts the whole line, including the prefix
 * itself. Typed overloads convert dates, times, enums and floats to text and skip missing values,
 * so absent optional fields produce no line. WriteNumericContentAt instead inserts a five-digit
 * number at a given position, so a value known only after the rest is written can be placed
 * earlier in the text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ElsaFen.LANDENEX.GDTProtocol
{
    public class ContentWriter : IContentWriter
    {
        /// <summary>
        /// Width of the length prefix, added to the line's own length because the prefix counts
        /// itself.
        /// </summary>
        private const int LineLength = 3;

        public void WriteContent(StringBuilder builder, int code, string value)
        {
            // Null or empty strings write nothing, so optional text fields leave no line.
            if (IsNotNullOrEmpty(value))
            {
                var line = string.Format("{0}{1}\r\n", code, value);
                builder.Append(AddContentLength(line));
            }
        }

        public void WriteNumericContentAt(StringBuilder builder, int code, int value, int atIndex)
        {
            // The value is zero-padded to five digits, e.g. code 8100 with 1234 gives
            // "810001234\r\n", 11 characters plus 3, so "014810001234\r\n" is inserted at atIndex.
            var line = string.Format("{0}{1}\r\n", code, CalculateFileSizeFormatted(value));
            builder.Insert(atIndex, AddContentLength(line));
        }

        public void WriteEnumContent<TEnum>(StringBuilder builder, int code, TEnum? value) where TEnum : struct, Enum
        {
            if (value.HasValue)
            {
                // The enum is written as its integer value, not its name.
                var line = string.Format("{0}{1}\r\n", code, ConvertEnumToInt(value.Value));
                builder.Append(AddContentLength(line));
            }
        }

        private int ConvertEnumToInt<TEnum>(TEnum value)
        {
            // Boxing then unboxing to int only works for int-backed enums; other underlying types
            // throw InvalidCastException.
            return (int)(object)value;
        }

        public void WriteDateContent(StringBuilder builder, int code, DateTime? value)
        {
            // A value whose date equals DateTime.MinValue's date is treated as unset and skipped.
            if (value.HasValue && value.Value.Date != DateTime.MinValue.Date)
            {
                var line = string.Format("{0}{1}\r\n", code, ConvertDateToString(value.Value));
                builder.Append(AddContentLength(line));
            }
        }

        private string ConvertDateToString(DateTime value)
        {
            return value.ToString("ddMMyyyy", CultureInfo.InvariantCulture);
        }

        public void WriteTimeContent(StringBuilder builder, int code, DateTime? value)
        {
            // A time of exactly midnight matches DateTime.MinValue's time of day, so it is treated
            // as unset and not written.
            if (value.HasValue && value.Value.TimeOfDay != DateTime.MinValue.TimeOfDay)
            {
                var line = string.Format("{0}{1}\r\n", code, ConvertTimeToString(value.Value));
                builder.Append(AddContentLength(line));
            }
        }

        private string ConvertTimeToString(DateTime value)
        {
            return value.ToString("HHmmss", CultureInfo.InvariantCulture);
        }

        public void WriteContent(StringBuilder builder, int code, float? value)
        {
            if (value.HasValue)
            {
                var line = string.Format("{0}{1}\r\n", code, ConvertFloatToString(value.Value));
                builder.Append(AddContentLength(line));
            }
        }

        private string ConvertFloatToString(float value)
        {
            // The invariant culture writes a dot as the decimal separator.
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public void WriteContent(StringBuilder builder, int code, IEnumerable<string> values)
        {
            foreach (var value in values)
            {
                // Each entry gets its own line under the same code; null or empty entries are
                // skipped by the string overload.
                WriteContent(builder, code, value);
            }
        }

        private string AddContentLength(string content)
        {
            return CalculateContentLengthFormatted(content) + content;
        }

        private string CalculateContentLengthFormatted(string content)
        {
            // Example: "3101ABC\r\n" has 9 characters, plus 3 for the prefix gives 12, written as
            // "012".
            return string.Format("{0:D3}", content.Length + LineLength);
        }

        private string CalculateFileSizeFormatted(int fileSize)
        {
            return string.Format("{0:D5}", fileSize);
        }

        private bool IsNotNullOrEmpty(string value)
        {
            return !string.IsNullOrEmpty(value);
        }
    }
}
