/*
 * Holds one flag, written by XmlSerializer as the attribute "XML". It defaults to false, so a
 * document without that attribute leaves IsXML false.
 */
using System;
using System.Xml.Serialization;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    /// <summary>
    /// Export to XML (HL7 template) setting.
    /// </summary>
    [Serializable]
    public class ExportXMLContainer : NotifyPropertyChangedBase
    {
        private bool m_isXML;

        [XmlAttribute("XML")]
        public bool IsXML
        {
            get
            {
                return m_isXML;
            }
            set
            {
                SetProperty(ref m_isXML, value, () => IsXML);
            }
        }
    }
}
