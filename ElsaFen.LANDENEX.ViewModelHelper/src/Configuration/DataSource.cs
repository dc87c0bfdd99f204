/*
 * Holds four boolean options for one data source. Each is persisted as an XML attribute named
 * after its property and defaults to false when the attribute is absent.
 */
using System.Xml.Serialization;
using System;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    [Serializable]
    public class DataSource : NotifyPropertyChangedBase 
    {
        /// <summary>
        /// Three of these names repeat switches in DataParamterOptionsContainer. Nothing in these
        /// classes keeps the two copies in step, so each is saved and read on its own.
        /// </summary>
        private bool m_heartRate;
        private bool m_morningSurge;
        private bool m_smoothnessIndex;
        private bool m_coefficientOfVariation;

        /// <summary>
        /// Written as a boolean attribute, so the XML value must be an XML boolean (true, false, 1
        /// or 0) for deserialization to succeed.
        /// </summary>
        [XmlAttribute("HeartRate")]
        public bool HeartRate
        {
            get
            {
                return m_heartRate;
            }
            set
            {
                SetProperty(ref m_heartRate, value, () => HeartRate);
            }
        }
        
        [XmlAttribute("MorningSurge")]
        public bool MorningSurge
        {
            get
            {
                return m_morningSurge;
            }
            set
            {
                SetProperty(ref m_morningSurge, value, () => MorningSurge);
            }
        }

        [XmlAttribute("SmoothnessIndex")]
        public bool SmoothnessIndex
        {
            get
            {
                return m_smoothnessIndex;
            }
            set
            {
                SetProperty(ref m_smoothnessIndex, value, () => SmoothnessIndex);
            }
        }               

        [XmlAttribute("CoefficientOfVariation")]
        public bool CoefficientOfVariation
        {
            get
            {
                return m_coefficientOfVariation;
            }
            set
            {
                SetProperty(ref m_coefficientOfVariation, value, () => CoefficientOfVariation);
            }
        }   

    }
}
