/*
 * Raised when a thumbprint lookup finds no single certificate to export.
 */
namespace ElsaFen.LANDENEX.Encrypter.Certificate
{
    using System;

    public class NoCertificateInCollectionException : Exception
    {
        public NoCertificateInCollectionException()
        {
        }
    }
}
