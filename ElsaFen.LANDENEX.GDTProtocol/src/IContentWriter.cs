/*
 * Declares appending coded fields to a StringBuilder, with overloads for text, string lists,
 * numbers at a given index, enums, dates, times and floats.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ElsaFen.LANDENEX.GDTProtocol
{
    public interface IContentWriter
    {
        void WriteContent(StringBuilder builder, int code, string value);
        void WriteNumericContentAt(StringBuilder builder, int code, int value, int atIndex);
        /// <summary>
        /// Enum, date, time and float overloads take nullable values, so callers can pass an absent
        /// field and leave its handling to the implementation.
        /// </summary>
        void WriteEnumContent<TEnum>(StringBuilder builder, int code, TEnum? value) where TEnum : struct, System.Enum;
        void WriteDateContent(StringBuilder builder, int code, DateTime? value);
        void WriteTimeContent(StringBuilder builder, int code, DateTime? value);
        void WriteContent(StringBuilder builder, int code, float? value);
        void WriteContent(StringBuilder builder, int code, IEnumerable<string> values);
    }
}
