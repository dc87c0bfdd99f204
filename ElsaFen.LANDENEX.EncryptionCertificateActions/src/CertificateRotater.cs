/*
 * Rotates the database encryption certificate after the user confirms. Rotation runs under a wait
 * cursor, and a completion message follows.
 */
using System.Windows.Input;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.Encrypter.Certificate;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.EncryptionCertificateActions.Properties;
using Cursors = System.Windows.Input.Cursors;

namespace ElsaFen.LANDENEX.EncryptionCertificateActions
{
    public static class CertificateRotater
    {
        public static void RotateCertificate()
        {
            // Only an explicit No cancels. Any other dialog result goes on to rotate.
            if (ShowRotateCertificateConfirmationMessage() == WpfMessageBoxResult.No)
            {
                return;
            }

            RotateCertificateWithSpinner();
            ShowRotateCertificateCompletedMessage();
        }

        private static WpfMessageBoxResult ShowRotateCertificateConfirmationMessage()
        {
            return WpfMessageBox.Show(LocalizationManager.Instance().Translate(nameof(Resources.RotateCertificateConfirmation), Resources.RotateCertificateConfirmation, typeof(Resources)), null, null, WpfMessageBoxButton.YesNo);
        }

        private static void RotateCertificateWithSpinner()
        {
            try
            {
                // The cursor is reset in finally. If the rotation throws, the exception skips the
                // completion message.
                Mouse.OverrideCursor = Cursors.Wait;
                DatabaseEncrypter.RotateCertificate();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private static void ShowRotateCertificateCompletedMessage()
        {
            WpfMessageBox.Show(LocalizationManager.Instance().Translate(nameof(Resources.RotateCertificateCompleted), Resources.RotateCertificateCompleted, typeof(Resources)));
        }
    }
}
