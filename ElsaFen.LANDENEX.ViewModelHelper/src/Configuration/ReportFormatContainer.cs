/*
 * Keeps the list of report formats and which one is selected. Only the list and the selected name
 * are saved. The selected object itself is ignored by the XML writer, so after loading,
 * SelectedReportFormatName is null until something sets it from the list, while
 * SelectedReportFomatName already holds the saved name.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    /// <summary>
    /// The report formats and the selected one. Only the name of the selected format is stored.
    /// </summary>
    [Serializable]
    public class ReportFormatContainer : NotifyPropertyChangedBase
    {
        private ObservableCollection<ReportDataCollection> m_reportCollection;
        private ObservableCollection<string> m_reportNameList;
        private ReportDataCollection m_selectedReportFormatName;
        private string m_selectedReportFomatName = string.Empty;

        /// <summary>
        /// With XmlElement on a collection, each format is written as its own ReportFormat element
        /// directly inside this container's element, with no wrapping list element.
        /// </summary>
        [XmlElement("ReportFormat")]
        public ObservableCollection<ReportDataCollection> ReportCollection
        {
            get
            {
                return m_reportCollection;
            }
            set
            {
                SetProperty(ref m_reportCollection, value, () => ReportCollection);
            }
        }

        /// <summary>
        /// Name of the selected report format.
        /// </summary>
        [XmlAttribute("SelectedReportFormat")]
        public string SelectedReportFomatName
        {
            get
            {
                return m_selectedReportFomatName;
            }
            set
            {
                SetProperty(ref m_selectedReportFomatName, value, () => SelectedReportFomatName);
            }
        }

        /// <summary>
        /// The selected report format; selecting one also keeps its name for saving.
        /// </summary>
        [XmlIgnore]
        public ReportDataCollection SelectedReportFormatName
        {
            get
            {
                return m_selectedReportFormatName;
            }
            set
            {
                SetProperty(ref m_selectedReportFormatName, value, () => SelectedReportFormatName);
                // A null selection leaves the saved name as it was, so clearing the selection does
                // not clear the name that will be saved. A non-null selection copies its Name,
                // which may itself be null.
                if (value != null)
                {
                    SelectedReportFomatName = value.Name;
                }
            }
        }

        /// <summary>
        /// Not saved and starts empty. Nothing in this class fills it from ReportCollection or
        /// keeps the two in step.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<string> ReportNameList
        {
            get
            {
                return m_reportNameList;
            }
            set
            {
                SetProperty(ref m_reportNameList, value, () => ReportNameList);
            }
        }

        public ReportFormatContainer()
        {
            m_reportCollection = new ObservableCollection<ReportDataCollection>();
            m_reportNameList = new ObservableCollection<string>();
        }
    }
}
