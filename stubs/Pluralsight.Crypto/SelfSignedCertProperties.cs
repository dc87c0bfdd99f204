// Replacement for the Pluralsight.Crypto library (not served by any registry), written from its callers in Encrypter:
// the properties of a self-signed certificate to make.
using System;
using System.Security.Cryptography.X509Certificates;

namespace Pluralsight.Crypto
{
    public class SelfSignedCertProperties
    {
        /// <summary>Subject and issuer of the certificate.</summary>
        public X500DistinguishedName Name { get; set; }

        public DateTime ValidFrom { get; set; }

        public DateTime ValidTo { get; set; }

        /// <summary>Length of the RSA key in bits.</summary>
        public int KeyBitLength { get; set; }

        /// <summary>Whether the private key of the certificate may be exported again (e.g. to a .pfx file).</summary>
        public bool IsPrivateKeyExportable { get; set; }
    }
}
