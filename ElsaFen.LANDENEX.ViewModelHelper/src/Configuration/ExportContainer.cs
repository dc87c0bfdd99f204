/*
 * Gathers six export-related settings objects (GDT, XML, ASCII, encryption, button state and PDF)
 * under one XML node. The constructor creates every child, so none is null after construction.
 * During deserialization, XmlSerializer replaces a child only when its element is present;
 * otherwise the default instance stays.
 */
using System.Xml.Serialization;
using System; 

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    [Serializable]
    public class ExportContainer : NotifyPropertyChangedBase
    {
        private ExportEncryptionContainer _exportEncryptionContainer;
        private ExportASCIIContainer _exportASCIIContainer;
        private ExportGDTContainer _exportGDTContainer;
        private ExportXMLContainer _exportXMLContainer;
        private ExportButtonContainer _exportButtonContainer;
        private ExportPDFContainer _exportPDFContainer;

        /// <summary>
        /// Each named element below maps one child to XML. Changing one of these names stops
        /// existing XML written under the current name from loading into that child, which then
        /// keeps its default.
        /// </summary>
        [XmlElement("ExportGDT")]
        public ExportGDTContainer ExportGDTContainer
        {
            get
            {
                return _exportGDTContainer;
            }
            set
            {
                SetProperty(ref _exportGDTContainer, value, () => ExportGDTContainer);
            }
        }

        [XmlElement("ExportXML")]
        public ExportXMLContainer ExportXMLContainer
        {
            get
            {
                return _exportXMLContainer;
            }
            set
            {
                SetProperty(ref _exportXMLContainer, value, () => ExportXMLContainer);
            }
        }

        [XmlElement("ExportASCII")]
        public ExportASCIIContainer ExportASCIIContainer
        {
            get
            {
                return _exportASCIIContainer;
            }
            set
            {
                SetProperty(ref _exportASCIIContainer, value, () => ExportASCIIContainer);
            }
        }

        [XmlElement("ExportEncryption")]
        public ExportEncryptionContainer ExportEncryptionContainer
        {
            get
            {
                return _exportEncryptionContainer;
            }
            set
            {
                SetProperty(ref _exportEncryptionContainer, value, () => ExportEncryptionContainer);
            }
        }

        /// <summary>
        /// No XmlElement name is given, so this child is written as an element called
        /// ExportButtonContainer. Inside it, only IsExportApiEnabled is persisted.
        /// </summary>
        public  ExportButtonContainer ExportButtonContainer
        {
            get
            {
                return _exportButtonContainer;
            }
            set
            {
                SetProperty(ref _exportButtonContainer, value, () => ExportButtonContainer);
            }
        }

        [XmlElement("ExportPDF")]
        public ExportPDFContainer ExportPDFContainer
        {
            get
            {
                return _exportPDFContainer;
            }
            set
            {
                SetProperty(ref _exportPDFContainer, value, () => ExportPDFContainer);
            }
        }

        /// <summary>
        /// Each child starts as a new default instance. Replacing one later through its setter
        /// swaps in a whole new object, so references still held to the old child no longer see
        /// later changes.
        /// </summary>
        public ExportContainer()
        {
            _exportASCIIContainer = new ExportASCIIContainer();
            _exportGDTContainer = new ExportGDTContainer();
            _exportXMLContainer = new ExportXMLContainer();
            _exportEncryptionContainer = new ExportEncryptionContainer();
            _exportButtonContainer = new ExportButtonContainer();
            _exportPDFContainer = new ExportPDFContainer();
        }        
    }
}
