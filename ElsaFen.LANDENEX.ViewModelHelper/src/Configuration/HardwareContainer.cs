/*
 * Holds one port name, saved as the SelectedPort attribute; setting it raises PropertyChanged and
 * sets IsDirty only when the name really changes.
 */
using System;
using System.Xml.Serialization;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    /// <summary>
    /// Hardware settings: the port the monitor is reached on.
    /// </summary>
    [Serializable]
    public class HardwareContainer : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Starts empty, not null, so a new configuration still writes an empty SelectedPort
        /// attribute.
        /// </summary>
        private string m_selectedPort = string.Empty;

        [XmlAttribute("SelectedPort")]
        public string SelectedPort
        {
            get
            {
                return m_selectedPort;
            }
            set
            {
                SetProperty(ref m_selectedPort, value, () => SelectedPort);
            }
        }
    }
}
