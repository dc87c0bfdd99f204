/*
 * Adds a string extension that turns null into an empty string.
 */
using System;

namespace ElsaFen.LANDENEX.Domain.Extensions
{
    public static class String
    {
        public static string StringEmptyIfNull(this string value)
        {
            return value ?? string.Empty;
        }
    }
}
