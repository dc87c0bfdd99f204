/*
 * Groups the parameter-option settings and the patient-file settings into one XML-serializable
 * node. When either child is replaced, the setter passes it to the base class's SetProperty. The
 * constructor creates the options child but not the patient-file child.
 */
using System.Xml.Serialization;
using System;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    [Serializable]
    public class DataContainer : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Null after construction. It gets a value only when assigned, or when the DataPatientFile
        /// element is read during deserialization.
        /// </summary>
        private DataPatientFilesContainer m_dataPatientFilesContainer;
        private DataParamterOptionsContainer m_dataParamterOptionsContainer;

        [XmlElement("ParameterOptions")]
        public DataParamterOptionsContainer DataParamterOptionsContainer
        {
            get
            {
                return m_dataParamterOptionsContainer;
            }
            set
            {
                SetProperty(ref m_dataParamterOptionsContainer, value, () => DataParamterOptionsContainer);
            }
        }

        [XmlElement("DataPatientFile")]
        public DataPatientFilesContainer DataPatientFilesContainer
        {
            get
            {
                return m_dataPatientFilesContainer;
            }
            set
            {
                SetProperty(ref m_dataPatientFilesContainer, value, () => DataPatientFilesContainer);
            }
        }

        public DataContainer()
        {
            m_dataParamterOptionsContainer = new DataParamterOptionsContainer();
        }
    }
}
