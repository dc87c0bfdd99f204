/*
 * Certificate tools screen (rotate, import, export the database encryption certificate) for the
 * CertificateToolsViewModel of EncryptionCertificateActions.
 */
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.AccuWinPro.View
{
    public partial class CertificateToolsView : PopupableUserControl
    {
        public CertificateToolsView()
        {
            InitializeComponent();
        }
    }
}
