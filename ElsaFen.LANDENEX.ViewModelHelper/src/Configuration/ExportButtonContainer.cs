/*
 * Holds on/off flags for API, ASCII, XML, LANDENEX4 and PDF export, a file name for each of the
 * last four, and a folder path. Only IsExportApiEnabled lacks XmlIgnore, so it is the only value
 * written to or read from XML, as an element named after the property. Everything else lives only
 * as long as the instance does.
 */
using System.Xml.Serialization;
using System;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    [Serializable]
    public class ExportButtonContainer : NotifyPropertyChangedBase
    {
        private bool _isExportApiEnabled;
        private bool _isExportAsciiEnabled;
        private bool _isExportXMLEnabled;
        private bool _isExportLANDENEX4Enabled;
        private bool _isExportPDFEnabled;
        /// <summary>
        /// The file names and folder path start null. Because XML ignores them, they return to null
        /// on every load, and callers must handle null before using them as paths.
        /// </summary>
        private string _asciiFileName;
        private string _xmlFilename;
        private string _landenex4Filename;
        private string _pdfFilename;
        private string _exchangeFolderPath;

        /// <summary>
        /// Has no XML attribute, so XmlSerializer writes it as a child element called
        /// IsExportApiEnabled, and its value survives a save and load.
        /// </summary>
        public bool IsExportApiEnabled
        {
            get
            {
                return _isExportApiEnabled;
            }
            set
            {
                SetProperty(ref _isExportApiEnabled, value, () => IsExportApiEnabled);
            }
        }

        /// <summary>
        /// The blank line after the attribute does not matter; XmlIgnore still applies to
        /// IsExportAsciiEnabled.
        /// </summary>
        [XmlIgnore]

        public bool IsExportAsciiEnabled
        {
            get
            {
                return _isExportAsciiEnabled;
            }
            set
            {
                SetProperty(ref _isExportAsciiEnabled, value, () => IsExportAsciiEnabled);
            }
        }

        [XmlIgnore]
        public bool IsExportXMLEnabled
        {
            get
            {
                return _isExportXMLEnabled;
            }
            set
            {
                SetProperty(ref _isExportXMLEnabled, value, () => IsExportXMLEnabled);
            }
        }

        /// <summary>
        /// Every enable flag except the API one goes back to false after each load, because none of
        /// them is serialized.
        /// </summary>
        [XmlIgnore]
        public bool IsExportLANDENEX4Enabled
        {
            get
            {
                return _isExportLANDENEX4Enabled;
            }
            set
            {
                SetProperty(ref _isExportLANDENEX4Enabled, value, () => IsExportLANDENEX4Enabled);
            }
        }

        [XmlIgnore]
        public bool IsExportPDFEnabled
        {
            get
            {
                return _isExportPDFEnabled;
            }
            set
            {
                SetProperty(ref _isExportPDFEnabled, value, () => IsExportPDFEnabled);
            }
        }

        [XmlIgnore]
        public string AsciiFilename
        {
            get
            {
                return _asciiFileName;
            }
            set
            {
                SetProperty(ref _asciiFileName, value, () => AsciiFilename);
            }
        }

        [XmlIgnore]
        public string XMLFilename
        {
            get
            {
                return _xmlFilename;
            }
            set
            {
                SetProperty(ref _xmlFilename, value, () => XMLFilename);
            }
        }

        [XmlIgnore]
        public string LANDENEX4Filename
        {
            get
            {
                return _landenex4Filename;
            }
            set
            {
                SetProperty(ref _landenex4Filename, value, () => LANDENEX4Filename);
            }
        }

        [XmlIgnore]
        public string PDFFilename
        {
            get
            {
                return _pdfFilename;
            }
            set
            {
                SetProperty(ref _pdfFilename, value, () => PDFFilename);
            }
        }

        /// <summary>
        /// FolderPath reads and writes the _exchangeFolderPath field, and the change notification
        /// names FolderPath rather than the field.
        /// </summary>
        [XmlIgnore]
        public string FolderPath
        {
            get
            {
                return _exchangeFolderPath;
            }
            set
            {
                SetProperty(ref _exchangeFolderPath, value, () => FolderPath);
            }
        }
    }
}
