using System;
using System.Xml.Serialization;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    /// <summary>
    /// PDF export setting: the report format the export button prints.
    /// </summary>
    [Serializable]
    public class ExportPDFContainer : NotifyPropertyChangedBase
    {
        private string m_reportName = string.Empty;

        [XmlAttribute("ReportName")]
        public string ReportName
        {
            get
            {
                return m_reportName;
            }
            set
            {
                SetProperty(ref m_reportName, value, () => ReportName);
            }
        }
    }
}
