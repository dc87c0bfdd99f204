using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.Localization.View
{
    /// <summary>
    /// Lets the user choose the language of the application (restarts it on save).
    /// </summary>
    public partial class LanguageSelectionView : PopupableUserControl
    {
        public LanguageSelectionView()
        {
            InitializeComponent();
        }
    }
}
