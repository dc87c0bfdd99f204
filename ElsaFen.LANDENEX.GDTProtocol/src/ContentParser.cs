/*
 * Reads single GDT lines laid out as a three-character length, a four-character field code and
 * then the value. For example, "01380006310" splits into length "013", code "8000" and value
 * "6310". ParseCode reads the code section into an enum for the mappers' switches. The
 * ParseContent family strips the first seven characters and converts the rest, and each typed
 * parser throws ParseFailedException with the whole line when conversion fails. The class keeps no
 * state, so one instance can be shared.
 */
using System;
using System.Globalization;
using ElsaFen.LANDENEX.GDTProtocol.Exceptions;

namespace ElsaFen.LANDENEX.GDTProtocol
{
    public class ContentParser : IContentParser
    {
        private const int LineLength = 3;
        private const int CodeLength = 4;
        /// <summary>
        /// Seven, because the value starts right after the length and code prefixes.
        /// </summary>
        private const int ContentIndex = LineLength + CodeLength;

        /// <summary>
        /// Enum.TryParse also accepts numeric strings that match no named member, so an unlisted
        /// code still yields that number and lands in a mapper's default branch. A failed parse,
        /// including the empty code from a short line, leaves default(TEnum), which is numeric
        /// zero.
        /// </summary>
        public TEnum ParseCode<TEnum>(string content) where TEnum : struct
        {
            _ = Enum.TryParse(GetCodeFromContent(content), out TEnum result);
            return result;
        }

        public string ParseContent(string content)
        {
            // Needs at least seven characters; a shorter line makes Substring throw
            // ArgumentOutOfRangeException rather than ParseFailedException.
            return content.Substring(ContentIndex);
        }

        public DateTime ParseContentAsDate(string content)
        {
            var succeeded =
                DateTime.TryParseExact(ParseContent(content), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var result);
            if (!succeeded)
            {
                throw new ParseFailedException(content);
            }

            return result;
        }

        /// <summary>
        /// With only a time in the pattern, the returned DateTime carries the current date as its
        /// date part.
        /// </summary>
        public DateTime ParseContentAsTime(string content)
        {
            var succeeded =
                DateTime.TryParseExact(ParseContent(content), "HHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var result);
            if (!succeeded)
            {
                throw new ParseFailedException(content);
            }

            return result;
        }

        public TEnum ParseContentAsEnum<TEnum>(string content) where TEnum : struct
        {
            var succeeded = Enum.TryParse(ParseContent(content), out TEnum result);
            if (!succeeded)
            {
                throw new ParseFailedException(content);
            }

            return result;
        }

        public float ParseContentAsFloat(string content)
        {
            // Commas become dots first so both decimal styles parse under the invariant culture,
            // e.g. value "175,5" gives 175.5.
            var succeeded =
                float.TryParse(ParseContent(content).Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var result);
            if (!succeeded)
            {
                throw new ParseFailedException(content);
            }

            return result;
        }

        public int ParseContentAsInt(string content)
        {
            // Unlike the other typed parsers, this one uses the current culture's integer rules.
            var succeeded = int.TryParse(ParseContent(content), out var result);
            if (!succeeded)
            {
                throw new ParseFailedException(content);
            }

            return result;
        }

        private string GetCodeFromContent(string content)
        {
            // Lines too short to hold a code yield an empty code, which ParseCode turns into the
            // enum's default instead of throwing.
            if (content.Length < ContentIndex)
            {
                return "";
            }

            return content.Substring(LineLength, CodeLength);
        }
    }
}
