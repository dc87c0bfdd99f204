/*
 * Holds a certificate thumbprint and converts it to and from the key path used by the certificate
 * store provider, which is "CurrentUser/My/" followed by the thumbprint.
 */
namespace ElsaFen.LANDENEX.Encrypter.Certificate
{
    #region

    using System.Security.Cryptography.X509Certificates;

    #endregion

    public class CertificateLocation
    {
        public const StoreName STORE_NAME = StoreName.My;

        public const StoreLocation STORE_LOCATION = StoreLocation.CurrentUser;

        private readonly string thumbprint;

        private CertificateLocation(string thumbprint)
        {
            this.thumbprint = thumbprint;
        }

        public static CertificateLocation MakeFromThumbprint(string thumbprint)
        {
            return new CertificateLocation(thumbprint);
        }

        public static CertificateLocation MakeFromKeyPath(string keyPath)
        {
            // Strips the first 15 characters, the prefix length, without checking them:
            // "CurrentUser/My/ABC" gives "ABC", and a shorter path throws.
            return new CertificateLocation(keyPath.Substring(KeyPathPrefix.Length));
        }

        public string Thumbprint()
        {
            return this.thumbprint;
        }

        public string KeyPath()
        {
            return KeyPathPrefix + this.thumbprint;
        }

        /// <summary>
        /// The enum names give "CurrentUser/My/", the same store as the constants above.
        /// </summary>
        private static readonly string KeyPathPrefix = string.Format("{0}/{1}/", StoreLocation.CurrentUser, StoreName.My);
    }
}
