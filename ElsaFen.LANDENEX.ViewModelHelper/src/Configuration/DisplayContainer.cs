/*
 * Groups the table, ABP graph and AVG graph display settings under one XML node, with each child
 * written as its own named element. Replacing a child goes through the base class's SetProperty.
 */
using System.Xml.Serialization;
using System;
namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    [Serializable]
    public class DisplayContainer : NotifyPropertyChangedBase
    {
        private DisplayTableContainer m_displayTableContainer;
        private DisplayABPGraphContainer m_displayABPGraphContainer;
        private DisplayAVGGraphContainer m_displayAVGGraphContainer;        
        
        [XmlElement("DisplayTable")]
        public DisplayTableContainer DisplayTableContainer
        {
            get
            {
                return m_displayTableContainer;
            }
            set
            {
                SetProperty(ref m_displayTableContainer, value, () => DisplayTableContainer);
            }
        }

        [XmlElement("DisplayABPGraph")]
        public DisplayABPGraphContainer DisplayABPGraphContainer
        {
            get
            {
                return m_displayABPGraphContainer;
            }
            set
            {
                SetProperty(ref m_displayABPGraphContainer, value, () => DisplayABPGraphContainer);
            }
        }
        
        /// <summary>
        /// The element name is DisplayAvgGraph, spelled with a lowercase vg that differs from the
        /// property name. XML must use this exact spelling to be read back.
        /// </summary>
        [XmlElement("DisplayAvgGraph")]
        public DisplayAVGGraphContainer DisplayAVGGraphContainer
        {
            get
            {
                return m_displayAVGGraphContainer;
            }
            set
            {
                SetProperty(ref m_displayAVGGraphContainer, value, () => DisplayAVGGraphContainer);
            }
        }                

        /// <summary>
        /// All three children exist after construction, but none of their ColorList collections is
        /// created here, so the colour lists are still null at this point.
        /// </summary>
        public DisplayContainer()
        {
            m_displayTableContainer = new DisplayTableContainer();
            m_displayABPGraphContainer = new DisplayABPGraphContainer();
            m_displayAVGGraphContainer = new DisplayAVGGraphContainer();            
        }

    }
}
