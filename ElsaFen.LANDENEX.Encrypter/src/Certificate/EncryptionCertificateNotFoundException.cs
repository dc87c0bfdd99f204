/*
 * Exception whose message names the key path of a certificate that could not be found.
 */
namespace ElsaFen.LANDENEX.Encrypter.Certificate
{
    #region

    using System;

    #endregion

    public class EncryptionCertificateNotFoundException : Exception
    {
        public EncryptionCertificateNotFoundException(string keyPath)
            : base(string.Format("Encryption certificate with key path {0} not found.", keyPath))
        {
        }
    }
}
