using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.ProgramTemplate.View
{
    /// <summary>
    /// Interaction logic for ProgramTemplateUi.xaml: the checkbox list of program templates.
    /// </summary>
    public partial class ProgramTemplateUi : PopupableUserControl
    {
        public ProgramTemplateUi()
        {
            InitializeComponent();
        }
    }
}
