/*
 * Groups the report format list and the report detail settings under one node, saved as the
 * ReportFormat and ReportDetails child elements. Each child is its own NotifyPropertyChangedBase,
 * so its PropertyChanged events and IsDirty flag stay on the child and are not passed up to this
 * container.
 */
using System;
using System.Xml.Serialization;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    /// <summary>
    /// Report settings: the report formats and the report details.
    /// </summary>
    [Serializable]
    public class ReportContainer : NotifyPropertyChangedBase
    {
        private ReportFormatContainer m_reportFormatContainer;
        private ReportDetailContainer m_reportDetailContainer;

        [XmlElement("ReportFormat")]
        public ReportFormatContainer ReportFormatContainer
        {
            get
            {
                return m_reportFormatContainer;
            }
            set
            {
                SetProperty(ref m_reportFormatContainer, value, () => ReportFormatContainer);
            }
        }

        [XmlElement("ReportDetails")]
        public ReportDetailContainer ReportDetailContainer
        {
            get
            {
                return m_reportDetailContainer;
            }
            set
            {
                SetProperty(ref m_reportDetailContainer, value, () => ReportDetailContainer);
            }
        }

        /// <summary>
        /// Both children are created here, so a new container, or one read from XML that lacks
        /// either element, still has non-null children holding their defaults.
        /// </summary>
        public ReportContainer()
        {
            m_reportFormatContainer = new ReportFormatContainer();
            m_reportDetailContainer = new ReportDetailContainer();
        }
    }
}
