/*
 * Describes one report format. Its name, title, title font and page selection are saved as XML
 * attributes and a ReportPages element, while the XmlIgnore flags drive how its name is shown and
 * edited in a list and are never stored. Every setter goes through SetProperty, so it raises
 * PropertyChanged on each assignment and sets IsDirty only when the value really changes. The XML
 * reader calls these same setters, so a freshly loaded format is already dirty when any loaded
 * value differs from its default.
 */
using System;
using System.Xml.Serialization;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    /// <summary>
    /// One report format: its name, title, title font and pages, plus the editing state of its
    /// name in the configuration list.
    /// </summary>
    [Serializable]
    public class ReportDataCollection : NotifyPropertyChangedBase
    {
        private string m_name;
        private string m_reportTitle;
        /// <summary>
        /// Font size and weight are kept as strings, not as numbers or font types, so whatever text
        /// is read from the file is stored as it stands.
        /// </summary>
        private string m_selectedReportTitleFontSize;
        private string m_selectedReportTitleFontWeight;
        private bool m_isStandardReportFormat;
        private bool m_isEditTextBoxFocus;
        private bool m_isTextBoxVisibile;
        /// <summary>
        /// The text block starts visible and the text box hidden. The two flags are set
        /// independently, and nothing in this class keeps them opposite.
        /// </summary>
        private bool m_isTextBlockVisibile = true;
        private ReportPages m_reportPages;
        /// <summary>
        /// A new value is made for each instance, including each one the XML reader creates. It is
        /// therefore not kept across save and load, and only tells apart objects that exist at the
        /// same time. Two formats with the same Name still get different values.
        /// </summary>
        private readonly Guid m_guidName = Guid.NewGuid();

        [XmlAttribute("Name")]
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                SetProperty(ref m_name, value, () => Name);
            }
        }

        [XmlAttribute("ReportTitle")]
        public string ReportTitle
        {
            get
            {
                return m_reportTitle;
            }
            set
            {
                SetProperty(ref m_reportTitle, value, () => ReportTitle);
            }
        }

        [XmlAttribute("ReportTitleFontSize")]
        public string SelectedReportTitleFontSize
        {
            get
            {
                return m_selectedReportTitleFontSize;
            }
            set
            {
                SetProperty(ref m_selectedReportTitleFontSize, value, () => SelectedReportTitleFontSize);
            }
        }

        [XmlAttribute("ReportTitleFontWeight")]
        public string SelectedReportTitleFontWeight
        {
            get
            {
                return m_selectedReportTitleFontWeight;
            }
            set
            {
                SetProperty(ref m_selectedReportTitleFontWeight, value, () => SelectedReportTitleFontWeight);
            }
        }

        [XmlElement("ReportPages")]
        public ReportPages ReportPages
        {
            get
            {
                return m_reportPages;
            }
            set
            {
                SetProperty(ref m_reportPages, value, () => ReportPages);
            }
        }

        /// <summary>
        /// Set for the formats of the default configuration, which cannot be deleted.
        /// </summary>
        [XmlIgnore]
        public bool IsStandardReportFormat
        {
            get
            {
                return m_isStandardReportFormat;
            }
            set
            {
                SetProperty(ref m_isStandardReportFormat, value, () => IsStandardReportFormat);
            }
        }

        [XmlIgnore]
        public bool IsEditTextBoxFocus
        {
            get
            {
                return m_isEditTextBoxFocus;
            }
            set
            {
                SetProperty(ref m_isEditTextBoxFocus, value, () => IsEditTextBoxFocus);
            }
        }

        [XmlIgnore]
        public bool IsTextBoxVisibile
        {
            get
            {
                return m_isTextBoxVisibile;
            }
            set
            {
                SetProperty(ref m_isTextBoxVisibile, value, () => IsTextBoxVisibile);
            }
        }

        [XmlIgnore]
        public bool IsTextBlockVisibile
        {
            get
            {
                return m_isTextBlockVisibile;
            }
            set
            {
                SetProperty(ref m_isTextBlockVisibile, value, () => IsTextBlockVisibile);
            }
        }

        /// <summary>
        /// Identifies this format in the list while it is being edited.
        /// </summary>
        [XmlIgnore]
        public Guid GuidName
        {
            get
            {
                return m_guidName;
            }
        }

        /// <summary>
        /// Creates the pages object, so a new format, or one read without a ReportPages element,
        /// has all page flags false rather than a null ReportPages.
        /// </summary>
        public ReportDataCollection()
        {
            m_reportPages = new ReportPages();
        }
    }
}
