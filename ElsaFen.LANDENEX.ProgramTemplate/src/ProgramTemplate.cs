using ElsaFen.LANDENEX.ViewModelHelper;


namespace ElsaFen.LANDENEX.ProgramTemplate
{
    /// <summary>
    /// Represents a selectable program template.
    /// </summary>
    public class ProgramTemplate : ViewModelBase
    {
        private bool m_IsSelected;

        /// <summary>
        /// Gets/sets the template id.
        /// </summary>
        public string TemplateID { get; set; }

        /// <summary>
        /// Gets/sets the program name.
        /// </summary>
        public string ProgramName { get; set; }

        /// <summary>
        /// Gets/sets the flag to indicate whether program parameter template is successfully saved or not.
        /// </summary>
        public bool IsSaveSuccessful { get; set; }

        /// <summary>
        /// Gets/sets the parameter selection flag.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return m_IsSelected;
            }
            set
            {
                SetProperty<bool>(ref m_IsSelected, value, "IsSelected");
            }
        }
    }
}
