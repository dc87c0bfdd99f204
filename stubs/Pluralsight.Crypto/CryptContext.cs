// Replacement for the Pluralsight.Crypto library (not served by any registry), written from its callers in Encrypter:
// makes self-signed RSA certificates. The key, the certificate and its PKCS#12 packing are done by BouncyCastle, so it
// works where the framework's own certificate making does not (Mono).
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace Pluralsight.Crypto
{
    public class CryptContext : IDisposable
    {
        private const string SignatureAlgorithm = "SHA256WITHRSA";
        private const string KeyAlias = "key";

        private SecureRandom random;

        /// <summary>
        /// Opens the context; certificates can be made from then on until it is disposed.
        /// </summary>
        public void Open()
        {
            random = new SecureRandom();
        }

        /// <summary>
        /// Makes a new RSA key and a certificate for it, signed by that key.
        /// </summary>
        /// <returns>The certificate together with its private key.</returns>
        public X509Certificate2 CreateSelfSignedCertificate(SelfSignedCertProperties properties)
        {
            if (random == null)
            {
                throw new InvalidOperationException("The context is not open.");
            }

            var keyGenerator = new RsaKeyPairGenerator();
            keyGenerator.Init(new KeyGenerationParameters(random, properties.KeyBitLength));
            AsymmetricCipherKeyPair keys = keyGenerator.GenerateKeyPair();

            X509Name name = X509Name.GetInstance(Asn1Object.FromByteArray(properties.Name.RawData));
            var generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(new BigInteger(64, random).Add(BigInteger.One));
            generator.SetIssuerDN(name);
            generator.SetSubjectDN(name);
            generator.SetNotBefore(properties.ValidFrom.ToUniversalTime());
            generator.SetNotAfter(properties.ValidTo.ToUniversalTime());
            generator.SetPublicKey(keys.Public);
            Org.BouncyCastle.X509.X509Certificate certificate =
                generator.Generate(new Asn1SignatureFactory(SignatureAlgorithm, keys.Private, random));

            return ToX509Certificate2(certificate, keys.Private, properties.IsPrivateKeyExportable);
        }

        private X509Certificate2 ToX509Certificate2(
            Org.BouncyCastle.X509.X509Certificate certificate,
            AsymmetricKeyParameter privateKey,
            bool isPrivateKeyExportable)
        {
            Pkcs12Store store = new Pkcs12StoreBuilder().Build();
            store.SetKeyEntry(KeyAlias, new AsymmetricKeyEntry(privateKey), new[] { new X509CertificateEntry(certificate) });

            // The PKCS#12 data only carries the key over to the framework's certificate, so a one-time password will do.
            string password = Convert.ToBase64String(SecureRandom.GetNextBytes(random, 24));
            var flags = X509KeyStorageFlags.PersistKeySet;
            if (isPrivateKeyExportable)
            {
                flags |= X509KeyStorageFlags.Exportable;
            }

            using (var stream = new MemoryStream())
            {
                store.Save(stream, password.ToCharArray(), random);
                return new X509Certificate2(stream.ToArray(), password, flags);
            }
        }

        public void Dispose()
        {
            random = null;
        }
    }
}
