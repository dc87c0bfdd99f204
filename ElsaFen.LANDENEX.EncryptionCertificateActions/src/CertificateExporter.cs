/*
 * Guides the user through exporting the current certificate to a .pfx file. The steps run in
 * order: pick a target file, enter a protecting password, export under a wait cursor, then show a
 * completion message. ExportCertificate returns false if either prompt is cancelled or left empty,
 * and true only after the export has run. An exception from the export propagates, so no
 * completion message is shown.
 */
using System.Windows.Input;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.Encrypter.Certificate;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.EncryptionCertificateActions.Properties;
using Cursors = System.Windows.Input.Cursors;

namespace ElsaFen.LANDENEX.EncryptionCertificateActions
{
    public static class CertificateExporter
    {
        public static bool ExportCertificate()
        {
            var selectedFile = ShowSaveFileDialog();
            if (string.IsNullOrEmpty(selectedFile))
            {
                return false;
            }

            var password = ShowPasswordDialog();
            // An empty password is treated the same as cancelling, so the export never runs with
            // an empty password.
            if (string.IsNullOrEmpty(password))
            {
                return false;
            }

            ExportCertificateWithSpinner(selectedFile, password);

            ShowExportCompletedMessage();

            return true;
        }

        private static string ShowSaveFileDialog()
        {
            using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog
                {
                    Filter = "*Personal Information Exchange (*.pfx)|*.pfx",
                    RestoreDirectory = true
                })
            {
                // Any result other than OK yields null, which ExportCertificate treats as a
                // cancel.
                return saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK ? null : saveFileDialog.FileName;
            }
        }

        private static string ShowPasswordDialog()
        {
            return PasswordViewHelper.Show(Resources.EnterPasswordToEncryptCertificate);
        }

        private static void ExportCertificateWithSpinner(string selectedFile, string password)
        {
            try
            {
                // The wait cursor is cleared in the finally block, so it is reset even when the
                // export throws.
                Mouse.OverrideCursor = Cursors.Wait;
                DatabaseEncrypter.ExportCertificate(selectedFile, password);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private static void ShowExportCompletedMessage()
        {
            WpfMessageBox.Show(Resources.ExportCompleted);
        }
    }
}
