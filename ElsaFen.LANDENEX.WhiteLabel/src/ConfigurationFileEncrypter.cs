/*
 * Writes a ConfigurationData as AES-encrypted JSON to a file and reads such a file back as JSON
 * text. Key and IV come from a fixed password and salt, so every instance derives the same pair
 * and a file written by one instance decrypts with another. The instance owns its AES object and
 * must be disposed.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace ElsaFen.LANDENEX.WhiteLabel
{
    internal class ConfigurationFileEncrypter : IDisposable
    {
        private readonly SymmetricAlgorithm _symmetricAlgorithm;

        public ConfigurationFileEncrypter()
        {
            var key = new Rfc2898DeriveBytes("CONFIGURATION_PASSWORD_PLACEHOLDER", Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
            _symmetricAlgorithm = Aes.Create();
            // Successive GetBytes calls continue one derived stream, so the key must be taken
            // before the IV; with the AES defaults that is 32 key bytes, then 16 IV bytes.
            _symmetricAlgorithm.Key = key.GetBytes(_symmetricAlgorithm.KeySize/8);
            _symmetricAlgorithm.IV = key.GetBytes(_symmetricAlgorithm.BlockSize/8);
        }

        public void Dispose()
        {
            _symmetricAlgorithm.Dispose();
        }

        public void EncryptFile(ConfigurationData data, string filePath)
        {
            using (var encryptedStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            using (var cryptoStream = new CryptoStream(encryptedStream, _symmetricAlgorithm.CreateEncryptor(), CryptoStreamMode.Write))
            using (var writer = new StreamWriter(cryptoStream))
            {
                writer.Write(JsonConvert.SerializeObject(data));
            }
        }

        public string DecryptFile(string filePath)
        {
            using (var encryptedStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            using (var cryptoStream = new CryptoStream(encryptedStream, _symmetricAlgorithm.CreateDecryptor(), CryptoStreamMode.Read))
            using (var reader = new StreamReader(cryptoStream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
