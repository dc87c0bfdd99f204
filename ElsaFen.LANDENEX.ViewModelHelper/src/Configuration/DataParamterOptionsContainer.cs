/*
 * Holds five analysis switches and two per-source option sets, serialized as XML attributes and
 * elements. Every setter goes through the base class's SetProperty. The AASI switch is also gated
 * by the white-label feature configuration each time it is read. The constructor creates both
 * DataSource objects, so neither is null before any XML is read.
 */
using System.Xml.Serialization;
using ElsaFen.LANDENEX.WhiteLabel;
using System;
namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    [Serializable]
    public class DataParamterOptionsContainer : NotifyPropertyChangedBase
    {
        /// <summary>
        /// All five switches default to false, and nothing in this class links one to another.
        /// </summary>
        private bool m_isAASI;
        private bool m_isMorningSurge;
        private bool m_isCoefficientOfVariation;
        private bool m_isSmoothnessIndex;
        private bool m_isWhiteCoatAnalysis;
        private DataSource m_brachialDataSource;
        private DataSource m_centralDataSource;
        
        [XmlAttribute("WhiteCoatAnalysis")]
        public bool IsWhiteCoatAnalysis
        {
            get
            {
                return m_isWhiteCoatAnalysis;
            }
            set
            {
                SetProperty(ref m_isWhiteCoatAnalysis, value, () => IsWhiteCoatAnalysis);
            }
        }

        [XmlAttribute("SmoothnessIndex")]
        public bool IsSmoothnessIndex
        {
            get
            {
                return m_isSmoothnessIndex;
            }
            set
            {
                SetProperty(ref m_isSmoothnessIndex, value, () => IsSmoothnessIndex);
            }
        }
        
        [XmlAttribute("CoefficientOfVariation")]
        public bool IsCoefficientOfVariation
        {
            get
            {
                return m_isCoefficientOfVariation;
            }
            set
            {
                SetProperty(ref m_isCoefficientOfVariation, value, () => IsCoefficientOfVariation);
            }
        }

        [XmlAttribute("MorningSurge")]
        public bool IsMorningSurge
        {
            get
            {
                return m_isMorningSurge;
            }
            set
            {
                SetProperty(ref m_isMorningSurge, value, () => IsMorningSurge);
            }
        } 
        
        /// <summary>
        /// The getter returns the stored flag ANDed with Configuration.Instance.Features.AASI. For
        /// example, with the stored value true and the feature off, the property reads false.
        /// XmlSerializer writes whatever the getter returns, so saving while the feature is off
        /// persists false even if true was set.
        /// </summary>
        [XmlAttribute("AASI")]
        public bool IsAASI
        {
            get
            {
                return m_isAASI && global::ElsaFen.LANDENEX.WhiteLabel.Configuration.Instance.Features.AASI;
            }
            set
            {
                SetProperty(ref m_isAASI, value, () => IsAASI);
            }
        }

        [XmlElement("BrachialDataSource")]
        public DataSource BrachialDataSource
        {
            get
            {
                return m_brachialDataSource;
            }
            set
            {
                SetProperty(ref m_brachialDataSource, value, () => BrachialDataSource);
            }
        }

        [XmlElement("CentralDataSource")]
        public DataSource CentralDataSource
        {
            get
            {
                return m_centralDataSource;
            }
            set
            {
                SetProperty(ref m_centralDataSource, value, () => CentralDataSource);
            }
        }

        /// <summary>
        /// Both sources start as separate fresh objects with every flag false. When the XML
        /// contains BrachialDataSource or CentralDataSource, the serializer replaces the matching
        /// one.
        /// </summary>
        public DataParamterOptionsContainer()
        {
            m_brachialDataSource = new DataSource();
            m_centralDataSource = new DataSource();
        }        
    }    
}
