/*
 * Turns an object into its serialized bytes and computes an uppercase hex SHA-256 digest of a
 * stream.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace ElsaFen.LANDENEX.Domain.Serialization
{
    /// <summary>
    /// Checksums over serialized objects, stored in exported files and checked on import.
    /// </summary>
    public static class CheckSumGenerator
    {
        public static byte[] ObjectToByteArray(object obj)
        {
            using (var stream = (MemoryStream)obj.SerializeToStream())
            {
                return stream.ToArray();
            }
        }

        public static string CalculateChecksum(Stream stream)
        {
            using (var sha256 = new SHA256CryptoServiceProvider())
            {
                // ComputeHash reads from the stream's current position to its end; the 32-byte
                // hash becomes 64 hex characters once the dashes are removed.
                return BitConverter.ToString(sha256.ComputeHash(stream)).Replace("-", string.Empty);
            }
        }
    }
}
