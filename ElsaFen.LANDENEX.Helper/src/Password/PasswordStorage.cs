/*
 * Creates and checks salted PBKDF2 password hashes kept as colon-separated text. CreateHash draws
 * a fresh random salt, derives the hash and joins the parts. VerifyPassword first runs
 * IsPasswordAlreadyHashed to reject malformed text, then derives a hash again with the stored salt
 * and iteration count and compares the two with SlowEquals. No state is shared between calls.
 */
using System;
using System.Security.Cryptography;

namespace ElsaFen.LANDENEX.Helper.Password
{
    /// <summary>
    /// Salted PBKDF2 (HMAC-SHA1) password hashes stored as "sha1:iterations:hashBytes:salt:hash"
    /// with salt and hash in Base64.
    /// </summary>
    public static class PasswordStorage
    {
        private const string Algorithm = "sha1";
        private const int SaltBytes = 24;
        private const int HashBytes = 18;
        private const int Iterations = 64000;
        private const int SectionCount = 5;

        public static string CreateHash(string password)
        {
            if (password == null)
            {
                throw new ArgumentNullException(nameof(password));
            }

            var salt = new byte[SaltBytes];
            using (var random = new RNGCryptoServiceProvider())
            {
                random.GetBytes(salt);
            }

            var hash = Pbkdf2(password, salt, Iterations, HashBytes);
            // For example, "sha1:64000:18:" followed by 32 Base64 characters of salt, a colon and
            // 24 Base64 characters of hash, since 24 and 18 bytes need no padding.
            return string.Join(":", Algorithm, Iterations, hash.Length, Convert.ToBase64String(salt), Convert.ToBase64String(hash));
        }

        public static bool VerifyPassword(string password, string goodHash)
        {
            // The format check runs first, so int.Parse and FromBase64String below do not throw
            // for any value that passes it.
            if (password == null || !IsPasswordAlreadyHashed(goodHash))
            {
                return false;
            }

            var split = goodHash.Split(':');
            var iterations = int.Parse(split[1]);
            var storedHashSize = int.Parse(split[2]);
            var salt = Convert.FromBase64String(split[3]);
            var hash = Convert.FromBase64String(split[4]);
            if (storedHashSize != hash.Length)
            {
                return false;
            }

            // The iteration count is read from the stored text, so hashes made with another count
            // still verify.
            var testHash = Pbkdf2(password, salt, iterations, hash.Length);
            return SlowEquals(hash, testHash);
        }

        /// <summary>
        /// Whether the stored value is a hash of this format rather than a plain or encrypted password.
        /// </summary>
        public static bool IsPasswordAlreadyHashed(string storedPassword)
        {
            if (string.IsNullOrEmpty(storedPassword))
            {
                return false;
            }

            var split = storedPassword.Split(':');
            // Base64 never contains a colon, so a well-formed value splits into exactly five
            // parts.
            if (split.Length != SectionCount || split[0] != Algorithm)
            {
                return false;
            }

            int iterations, hashSize;
            // Zero or negative iterations would make Rfc2898DeriveBytes throw, so they are
            // rejected here.
            if (!int.TryParse(split[1], out iterations) || iterations < 1 || !int.TryParse(split[2], out hashSize) || hashSize < 1)
            {
                return false;
            }

            try
            {
                Convert.FromBase64String(split[3]);
                // The salt is only checked to be Base64, while the hash must decode to exactly its
                // declared length.
                return Convert.FromBase64String(split[4]).Length == hashSize;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        private static bool SlowEquals(byte[] a, byte[] b)
        {
            // The check starts from the length difference so that unequal lengths fail. It then
            // compares every shared byte without stopping early, so timing does not show where a
            // mismatch is.
            uint diff = (uint)a.Length ^ (uint)b.Length;
            for (int i = 0; i < a.Length && i < b.Length; i++)
            {
                diff |= (uint)(a[i] ^ b[i]);
            }

            return diff == 0;
        }

        private static byte[] Pbkdf2(string password, byte[] salt, int iterations, int outputBytes)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, iterations))
            {
                return pbkdf2.GetBytes(outputBytes);
            }
        }
    }
}
