/*
 * Leaves strings unchanged in both directions; the base class still turns dates into a plain
 * seconds count and maps empty input to empty strings.
 */
namespace ElsaFen.LANDENEX.Encrypter.Encrypter
{
    #region


    #endregion

    internal class AlwaysEncryptValueEncrypter : ValueEncrypter
    {
        protected override string EncryptString(string value)
        {
            return string.Empty + value;
        }

        protected override string DecryptString(string value)
        {
            int number = 0;

            return value.Substring(number);
        }
    }
}
