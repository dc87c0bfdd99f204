/*
 * Base for value encrypters: turns values and dates into strings before handing them to a
 * subclass's EncryptString and DecryptString. Null or empty input maps to an empty string without
 * calling the subclass.
 */
namespace ElsaFen.LANDENEX.Encrypter.Encrypter
{
    using System.Globalization;
    using System.Threading;

    using ElsaFen.LANDENEX.CommonFunctions;
    using ElsaFen.LANDENEX.Domain.Helpers;

    public abstract class ValueEncrypter : IValueEncrypter
    {
        public string Encrypt<T>(T value)
        {
            if (value != null)
            {
                // Invariant formatting keeps encrypted numbers independent of the current culture:
                // 1.5 becomes "1.5" even where the comma is the decimal separator.
                return this.EncryptString(string.Format(CultureInfo.InvariantCulture, "{0}", value));
            }

            return string.Empty;
        }

        public string Decrypt(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return this.DecryptString(value);
            }

            return string.Empty;
        }

        public string EncryptDate(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            // A date is stored as a count of seconds from BPDataConverter's reference, not as date
            // text.
            var valueInSeconds = BPDataConverter.GetTotalSecondsFromReference(HelperFunctions.StringToDate(value));

            return this.EncryptString($"{valueInSeconds}");
        }

        public string DecryptDate(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            var decryptString = this.Decrypt(value);

            if (string.IsNullOrEmpty(decryptString))
            {
                return string.Empty;
            }

            // Output is formatted in the current thread culture, so the returned text can differ
            // from the string that was originally encrypted.
            return BPDataConverter.GetDateTimeWithRespectToReference(long.Parse(decryptString))
                .ToString(Thread.CurrentThread.CurrentCulture);
        }

        protected abstract string EncryptString(string value);

        protected abstract string DecryptString(string value);
    }
}
