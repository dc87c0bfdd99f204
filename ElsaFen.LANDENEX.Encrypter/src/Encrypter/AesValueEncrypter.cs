/*
 * AES string encryption with a key and IV derived from fixed constants, so every instance produces
 * and reads the same Base64 ciphertext. Text is written as UTF-8 through a CryptoStream and
 * returned as Base64, and decryption reverses both steps.
 */
namespace ElsaFen.LANDENEX.Encrypter.Encrypter
{
    #region

    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    #endregion

    internal class AesValueEncrypter : ValueEncrypter, IDisposable
    {
        private const string Email = "ACCUWINPRO";

        private const string Password = "<ENCRYPTION_PASSWORD>";

        private readonly SymmetricAlgorithm _symmetricAlgorithm;

        public AesValueEncrypter()
        {
            // PBKDF2 over the Password constant, using the ASCII bytes of the Email constant as
            // the salt.
            var rfc2898DeriveBytes = new Rfc2898DeriveBytes(Password, Encoding.ASCII.GetBytes(Email));

            this._symmetricAlgorithm = Aes.Create();
            // Key and IV come from one derivation stream in turn: with the AES defaults, the first
            // 32 bytes form the key and the next 16 bytes form the IV.
            this._symmetricAlgorithm.Key = rfc2898DeriveBytes.GetBytes(this._symmetricAlgorithm.KeySize / 8);
            this._symmetricAlgorithm.IV = rfc2898DeriveBytes.GetBytes(this._symmetricAlgorithm.BlockSize / 8);
        }

        public void Dispose()
        {
            this._symmetricAlgorithm.Dispose();
        }

        protected override string EncryptString(string value)
        {
            using (var stream = new MemoryStream())
            {
                using (
                    var cryptoStream = new CryptoStream(
                        stream, 
                        this._symmetricAlgorithm.CreateEncryptor(), 
                        CryptoStreamMode.Write))
                {
                    using (var streamWriter = new StreamWriter(cryptoStream))
                    {
                        streamWriter.Write(value);
                    }

                    // Read after the writer is disposed, because disposing it flushes the
                    // CryptoStream's final padded block; "abc" pads to one 16-byte block, which is
                    // 24 Base64 characters.
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
        }

        protected override string DecryptString(string value)
        {
            // Input that is not Base64 throws FormatException; wrong or damaged ciphertext usually
            // fails on padding with a CryptographicException.
            using (var memoryStream = new MemoryStream(Convert.FromBase64String(value)))
            {
                using (
                    var cryptoStream = new CryptoStream(
                        memoryStream, 
                        this._symmetricAlgorithm.CreateDecryptor(), 
                        CryptoStreamMode.Read))
                {
                    using (var streamReader = new StreamReader(cryptoStream))
                    {
                        return streamReader.ReadToEnd();
                    }
                }
            }
        }
    }
}
