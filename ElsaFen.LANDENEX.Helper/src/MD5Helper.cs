/*
 * Returns the MD5 digest of a string's ASCII bytes as lowercase hex.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ElsaFen.LANDENEX.Helper
{
    public sealed class MD5Helper
    {
        //Calculate and return the message digest
        public static string MD5Encrypt(string input)
        {
            StringBuilder builder = new StringBuilder();
            // Null or empty input yields an empty string instead of a digest.
            if (String.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                byte[] encodingArray = md5.ComputeHash(Encoding.ASCII.GetBytes(input));
                for (int index = 0; index < encodingArray.Length; index++)
                {
                    // Format x2 writes each byte as two lowercase hex digits, so the 16-byte
                    // digest becomes 32 characters.
                    builder.Append(encodingArray[index].ToString("x2"));
                }
            }
            return builder.ToString();
        }
    }
}
