/*
 * Generates, installs, finds, exports and imports the certificates that protect the Always
 * Encrypted keys, all in the current user's personal store named by CertificateLocation. A new
 * certificate is self-signed with an exportable 4096-bit key, so it can later be written to a
 * password-protected PFX file and imported elsewhere. Lookups go by thumbprint.
 */
namespace ElsaFen.LANDENEX.Encrypter.Certificate
{
    using System;
    using System.IO;
    using System.Security.Cryptography.X509Certificates;

    using Pluralsight.Crypto;

    public static class StoreCertificate
    {
        private const string DISTINGUISHED_NAME = "CN=LANDENEX Always Encrypted Certificate";

        public static CertificateLocation InstallCertificate()
        {
            var certificate = GenerateCertificate();
            // The location is taken from the generated certificate, so its thumbprint matches the
            // entry the store will hold.
            var location = CertificateLocation.MakeFromThumbprint(certificate.Thumbprint);

            InstallCertificateToStore(certificate);

            return location;
        }

        private static X509Certificate2 GenerateCertificate()
        {
            using (var cryptContext = new CryptContext())
            {
                cryptContext.Open();
                return cryptContext.CreateSelfSignedCertificate(new SelfSignedCertProperties
                {
                    IsPrivateKeyExportable = true,
                    KeyBitLength = 4096,
                    Name = new X500DistinguishedName(DISTINGUISHED_NAME),
                    ValidFrom = DateTime.Today.AddDays(-1),
                    ValidTo = DateTime.Today.AddYears(10),
                });
            }
        }

        private static void InstallCertificateToStore(X509Certificate2 certificate)
        {
            using (var store = new X509Store(CertificateLocation.STORE_NAME, CertificateLocation.STORE_LOCATION))
            {
                store.Open(OpenFlags.ReadWrite);
                store.Add(certificate);
                store.Close();
            }
        }

        public static bool IsCertificateInStore(CertificateLocation location)
        {
            return IsCertificateInStore(FindCertificate(location));
        }

        public static bool IsCertificateInStore(X509Certificate2Collection x509Certificate2Collection)
        {
            // True only when exactly one certificate matches; zero matches give false.
            return x509Certificate2Collection.Count == 1;
        }

        private static X509Certificate2Collection FindCertificate(CertificateLocation location)
        {
            X509Certificate2Collection collection;
            using (var store = new X509Store(CertificateLocation.STORE_NAME, CertificateLocation.STORE_LOCATION))
            {
                store.Open(OpenFlags.ReadOnly);
                // validOnly false keeps self-signed certificates, which do not chain to a trusted
                // root, in the results.
                collection = store.Certificates.Find(X509FindType.FindByThumbprint, location.Thumbprint(), false);
                store.Close();
            }
            return collection;
        }

        public static void ExportCertificate(string certificatePath, string password, CertificateLocation location)
        {
            var certificates = FindCertificate(location);
            if (!IsCertificateInStore(certificates))
            {
                throw new NoCertificateInCollectionException();
            }

            // The PFX is protected by the password and includes the private key, because both
            // generated and imported keys are marked exportable.
            var exported = certificates.Export(X509ContentType.Pfx, password);
            // Overwrites any existing file at the path.
            File.WriteAllBytes(certificatePath, exported);
        }

        public static void ImportCertificate(string certificateFilePath, string password)
        {
            var certificates = new X509Certificate2Collection();
            // Exportable lets the certificate be exported again; PersistKeySet keeps the private
            // key after the collection is released, so the store entry can still unwrap keys.
            certificates.Import(
                certificateFilePath,
                password,
                X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
            var certEnum = certificates.GetEnumerator();
            // Every certificate in the file is added, not only the first.
            while (certEnum.MoveNext())
            {
                InstallCertificateToStore(certEnum.Current);
            }
        }
    }
}
