/*
 * Backs a certificate tools dialog. It offers commands to close, rotate, import and export, and a
 * CurrentCertificate label showing the current certificate's thumbprint. Rotate and export first
 * confirm that the current certificate is in the store, and show a warning instead of running when
 * it is absent. Import has no such check. The label is refreshed after rotation, but not after
 * import.
 */
using System;
using ElsaFen.LANDENEX.Encrypter.Certificate;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.EncryptionCertificateActions.Properties;

namespace ElsaFen.LANDENEX.EncryptionCertificateActions.ViewModel
{
    public class CertificateToolsViewModel : ViewModelBase
    {
        /// <summary>
        /// This is the backing field for CurrentCertificate. It is written only through the
        /// property, so change notification is raised.
        /// </summary>
        private string currentCertificate;

        public RelayCommand OkCommand { get; }

        public RelayCommand RotateCertificateCommand { get; }

        public RelayCommand ImportCertificateCommand { get; }

        public RelayCommand ExportCertificateCommand { get; }

        public string CurrentCertificate
        {
            get => currentCertificate;
            set => SetProperty(ref currentCertificate, value, () => CurrentCertificate);
        }

        public CertificateToolsViewModel()
        {
            OkCommand = new RelayCommand(c => ExecuteOkCommand());
            RotateCertificateCommand = new RelayCommand(c => ExecuteRotateCertificateCommand());
            ExportCertificateCommand = new RelayCommand(c => ExecuteExportCertificateCommand());
            ImportCertificateCommand = new RelayCommand(c => ExecuteImportCertificateCommand());

            // The label is filled in the constructor, so the thumbprint shows as soon as the
            // dialog opens.
            UpdateCurrentCertificateText();
        }

        private void ExecuteOkCommand()
        {
            // A null sender is passed. Listeners only learn that the dialog should close.
            RaiseClose(null, new EventArgs());
        }

        private void ExecuteRotateCertificateCommand()
        {
            if (!IsCertificateOnComputer(true))
            {
                return;
            }

            CertificateRotater.RotateCertificate();
            // The label is refreshed because the current certificate location is read again after
            // rotation.
            UpdateCurrentCertificateText();
        }

        private static void ExecuteExportCertificateCommand()
        {
            if (!IsCertificateOnComputer(true))
            {
                return;
            }

            CertificateExporter.ExportCertificate();
        }

        /// <summary>
        /// The flag only chooses the warning wording: true selects NoCertificateFoundExport and
        /// false selects NoCertificateFoundBackup. Both callers here pass true.
        /// </summary>
        public static bool IsCertificateOnComputer(bool fromExport)
        {
            var currentCertificateLocation = DatabaseEncrypter.GetCurrentCertificateLocation();
            if (!StoreCertificate.IsCertificateInStore(currentCertificateLocation))
            {
                DisplayCertificateNotFoundMessage(currentCertificateLocation.Thumbprint(), fromExport);
                return false;
            }
            return true;
        }

        private static void DisplayCertificateNotFoundMessage(string thumbprint, bool fromExport)
        {
            string key = fromExport ? nameof(Resources.NoCertificateFoundExport) : nameof(Resources.NoCertificateFoundBackup);
            string fallback = fromExport ? Resources.NoCertificateFoundExport : Resources.NoCertificateFoundBackup;
            // The thumbprint fills the first format argument of the translated text through
            // string.Format. CertificateChecker, by contrast, uses a [THUMBPRINT] placeholder.
            string message = string.Format(LocalizationManager.Instance().Translate(key, fallback, typeof(Resources)), thumbprint);
            WpfMessageBox.Show(message, null, null, WpfMessageBoxButton.OK, WpfMessageBoxImage.Warning);
        }

        private static void ExecuteImportCertificateCommand()
        {
            // Import runs without the store check, so a missing certificate can be brought in from
            // this dialog.
            CertificateImporter.ImportCertificate();
        }

        private void UpdateCurrentCertificateText()
        {
            var currentCertificateText = LocalizationManager.Instance().Translate(nameof(Resources.CurrentCertificate), Resources.CurrentCertificate, typeof(Resources));
            var certificateLocation = DatabaseEncrypter.GetCurrentCertificateLocation();
            // The label text is the translated CurrentCertificate text, a space, and the
            // thumbprint.
            CurrentCertificate = currentCertificateText + " " + certificateLocation.Thumbprint();
        }
    }
}
