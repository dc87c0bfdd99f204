/*
 * Entry points that tie certificate handling to the database keys. Install and rotation each
 * generate a fresh certificate in the current user's store and pass its location to
 * AlwaysEncryptedDatabase. Export and import move certificates into and out of that store. Each
 * method does nothing unless the database or the configuration supports Always Encrypted.
 */
namespace ElsaFen.LANDENEX.Encrypter.Certificate
{
    using ElsaFen.LANDENEX.CommonFunctions;

    public static class DatabaseEncrypter
    {
        /// <summary>
        /// Returns false and changes nothing when the database lacks support; otherwise it creates
        /// keys in both databases and returns true.
        /// </summary>
        public static bool InstallEncryption(string connectionString)
        {
            if (!ConnectionStringHelper.DatabaseSupportsAlwaysEncrypted(connectionString))
            {
                return false;
            }

            var location = StoreCertificate.InstallCertificate();
            AlwaysEncryptedDatabase.CreateAlwaysEncryptedKeys(connectionString, location);

            return true;
        }

        public static void RotateCertificate()
        {
            if (!ConnectionStringHelper.UseSqlAlwaysEncrypted())
            {
                return;
            }

            var location = StoreCertificate.InstallCertificate();

            AlwaysEncryptedDatabase.RotateAlwaysEncryptedKeys(location);
        }

        public static void ExportCertificate(string certificatePath, string password)
        {
            if (!ConnectionStringHelper.UseSqlAlwaysEncrypted())
            {
                return;
            }

            // Not null here, since the same check has already passed; the location is read from
            // the LANDENEX catalog.
            var location = GetCurrentCertificateLocation();
            StoreCertificate.ExportCertificate(certificatePath, password, location);
        }

        public static void ImportCertificate(string certificateFilePath, string password)
        {
            if (!ConnectionStringHelper.UseSqlAlwaysEncrypted())
            {
                return;
            }

            StoreCertificate.ImportCertificate(certificateFilePath, password);
        }

        public static CertificateLocation GetCurrentCertificateLocation()
        {
            return ConnectionStringHelper.UseSqlAlwaysEncrypted()
                       ? AlwaysEncryptedDatabase.GetAlwaysEncryptedCertificateLocation()
                       : null;
        }
    }
}
