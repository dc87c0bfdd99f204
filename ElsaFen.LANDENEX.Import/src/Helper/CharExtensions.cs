/*
 * Builds a string from the characters before the first NUL, or from the whole array if there is
 * none; ['A','b',0,'x'] gives "Ab".
 */
namespace ElsaFen.LANDENEX.Import.Helper
{
    using System.Linq;

    public static class CharExtensions
    {
        public static string FromNullTermintedCharArray(this char[] charArray)
        {
            return string.Join(string.Empty, charArray.TakeWhile(c => c != 0x00));
        }
    }
}
