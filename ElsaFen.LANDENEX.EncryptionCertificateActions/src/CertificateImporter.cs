/*
 * Imports a certificate from a .pfx file through DatabaseEncrypter. The file is chosen once, and
 * the password is asked for repeatedly until the import succeeds or the user cancels. Both
 * CertificateChecker's missing-certificate loop and the tools view model call this. Cancelling at
 * either prompt returns silently with nothing imported and no return value, so callers that need
 * the certificate must check the store themselves, as CertificateChecker does.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Input;
using ElsaFen.LANDENEX.Import.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.Encrypter.Certificate;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.EncryptionCertificateActions.Properties;
using Cursors = System.Windows.Input.Cursors;

namespace ElsaFen.LANDENEX.EncryptionCertificateActions
{
    public static class CertificateImporter
    {
        public static void ImportCertificate()
        {
            var selectedFile = ShowOpenFileDialog();
            if (string.IsNullOrEmpty(selectedFile))
            {
                return;
            }

            bool isWrongPassword;
            // Only the password prompt repeats. The selected file stays fixed for every retry.
            do
            {
                var password = ShowPasswordDialog();
                if (string.IsNullOrEmpty(password))
                {
                    return;
                }

                // A false result comes only from a CryptographicException, and it is reported to
                // the user as a wrong password.
                isWrongPassword = !ImportCertificateWithSpinner(selectedFile, password);
                if (isWrongPassword)
                {
                    ShowWrongPasswordMessage();
                }
            } while (isWrongPassword);

            // This is reached only after a successful import, because every cancel path returns
            // earlier.
            ShowImportCertificateCompletedMessage();
        }

        private static string ShowOpenFileDialog()
        {
            // With a single selection, FirstOrDefault gives the chosen path, or null when nothing
            // is chosen.
            return PathBrowserHelper.BrowseFiles(new PathBrowserParameters
                {
                    Title = LocalizationManager.Instance().Translate(nameof(Resources.ImportCertificate), Resources.ImportCertificate, typeof(Resources)),
                    Multiselect = false,
                    FileExtension = "*.pfx",
                    FileType = "Personal Information Exchange"
                }).FirstOrDefault();
        }

        private static string ShowPasswordDialog()
        {
            return PasswordViewHelper.Show(LocalizationManager.Instance().Translate(nameof(Resources.EnterPasswordToDecryptCertificate),
                Resources.EnterPasswordToDecryptCertificate, typeof(Resources)));
        }

        /// <summary>
        /// Returns true on success and false only for a CryptographicException. Any other exception
        /// propagates out of ImportCertificate.
        /// </summary>
        private static bool ImportCertificateWithSpinner(string selectedFile, string password)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                DatabaseEncrypter.ImportCertificate(selectedFile, password);
                return true;
            }
            catch (CryptographicException)
            {
                return false;
            }
            finally
            {
                // This runs on every path, including both returns, so the wait cursor never stays
                // set.
                Mouse.OverrideCursor = null;
            }
        }

        private static void ShowWrongPasswordMessage()
        {
            WpfMessageBox.Show(LocalizationManager.Instance().Translate(nameof(Resources.WrongPassword), Resources.WrongPassword, typeof(Resources)));
        }

        private static void ShowImportCertificateCompletedMessage()
        {
            WpfMessageBox.Show(LocalizationManager.Instance().Translate(nameof(Resources.ImportCompleted), Resources.ImportCompleted, typeof(Resources)));
        }
    }
}
