/*
 * Stops startup from continuing without the Always Encrypted certificate, but only when the
 * connection string helper reports that Always Encrypted is in use. It looks up the expected
 * certificate location, and while the store lacks it, asks the user whether to import one.
 * Declining throws; accepting runs the importer and checks the store again.
 */
using System;
using System.Windows.Forms;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.Encrypter.Certificate;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.EncryptionCertificateActions.Properties;

namespace ElsaFen.LANDENEX.EncryptionCertificateActions
{
    public static class CertificateChecker
    {
        public static void CheckCertificate()
        {
            if (!ConnectionStringHelper.UseSqlAlwaysEncrypted())
            {
                return;
            }

            var currentCertificateLocation = DatabaseEncrypter.GetCurrentCertificateLocation();
            // The store is checked again after each import attempt because the importer can return
            // without importing anything if the user cancels.
            while (!StoreCertificate.IsCertificateInStore(currentCertificateLocation))
            {
                if (!ShowMissingCertificateDialog(currentCertificateLocation))
                {
                    // Declining is the only way out of the loop other than the certificate
                    // appearing, so the caller receives the key path.
                    throw new EncryptionCertificateNotFoundException(currentCertificateLocation.KeyPath());
                }

                CertificateImporter.ImportCertificate();
            }
        }

        private static bool ShowMissingCertificateDialog(CertificateLocation certificateLocation)
        {
            // The translated text carries a [THUMBPRINT] placeholder, which is replaced by the
            // expected certificate's thumbprint.
            string message = LocalizationManager.Instance()
                        .Translate(nameof(Resources.MissingCertificate), Resources.MissingCertificate, typeof(Resources))
                        .Replace("[THUMBPRINT]", certificateLocation.Thumbprint());
            return WpfMessageBox.Show(message, null, null, WpfMessageBoxButton.YesNo) == WpfMessageBoxResult.Yes;
        }
    }
}
