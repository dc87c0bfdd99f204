namespace ElsaFen.LANDENEX.Encrypter.Encrypter
{
    public interface IValueEncrypter
    {
        /// <summary>
        /// Method to encrypt any value
        /// </summary>
        /// <param name="value">
        ///     Value which need to be encrypted
        /// </param>
        /// <returns>
        ///     Return encrypted value
        /// </returns>
        string Encrypt<T>(T value);

        /// <summary>
        /// Method to decrypt encrypted value
        /// </summary>
        /// <param name="value">
        ///     Encrypted value which need to be decrypted
        /// </param>
        /// <returns>
        ///     Return decrypted  value
        /// </returns>
        string Decrypt(string value);

        /// <summary>
        /// Method to encrypt date.
        /// </summary>
        /// <param name="value">
        /// Value which need to be encrypted
        /// </param>
        /// <returns>
        /// Return encrypted value
        /// </returns>
        string EncryptDate(string value);

        /// <summary>
        /// Method to decrypt date to string.
        /// </summary>
        /// <param name="value">
        /// Encrypted value which need to be decrypted
        /// </param>
        /// <returns>
        /// Return decrypted  value
        /// </returns>
        string DecryptDate(string value);
    }
}
