/*
 * True when the string is neither null nor empty.
 */
namespace ElsaFen.LANDENEX.Import.Helper
{
    public static class StringExtensions
    {
        public static bool ContainsData(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }
    }
}
