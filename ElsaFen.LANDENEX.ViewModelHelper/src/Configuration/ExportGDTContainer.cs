/*
 * Holds the GDT export settings as notifying properties, split into two groups by XML
 * serialization attributes. The import and export folders and files and the enabled flag are
 * marked XmlIgnore, so XmlSerializer neither writes nor reads them and they must be filled some
 * other way. DefaultTestId, GDTVersion, MethodSpecificField, CloseAfterExport and ValidateField
 * are written as XML attributes. Every setter goes through SetProperty with a lambda naming its
 * property.
 */
using System;
using System.Xml.Serialization;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    /// <summary>
    /// GDT settings. The folders, files and the enabled flag come from the export configuration
    /// (export.config), the rest from the configuration XML.
    /// </summary>
    [Serializable]
    public class ExportGDTContainer : NotifyPropertyChangedBase
    {
        private string m_importFolderPath;
        private string m_importFile;
        private string m_exportFolderPath;
        private string m_exportFile;
        /// <summary>
        /// Starts as an empty string, and XmlSerializer keeps this initial value when the attribute
        /// is absent, so DefaultTestId is never null after reading a file without it.
        /// </summary>
        private string m_defaultTestId = string.Empty;
        private bool m_isExportGDTEnabled;
        private bool m_isCloseAfterExport;
        /// <summary>
        /// Defaults to true, so field validation stays on unless the document carries ValidateField
        /// set to false.
        /// </summary>
        private bool m_shouldValidateField = true;
        /// <summary>
        /// Has no initial value, so GDTVersion stays null when the attribute is missing.
        /// </summary>
        private string m_gdtVersion;
        private string m_methodSpecificField;

        /// <summary>
        /// Because XmlSerializer skips it, this property stays null after deserialization until
        /// something else sets it, as do ImportFile and the export paths.
        /// </summary>
        [XmlIgnore]
        public string ImportFolderPath
        {
            get
            {
                return m_importFolderPath;
            }
            set
            {
                SetProperty(ref m_importFolderPath, value, () => ImportFolderPath);
            }
        }

        [XmlIgnore]
        public string ImportFile
        {
            get
            {
                return m_importFile;
            }
            set
            {
                SetProperty(ref m_importFile, value, () => ImportFile);
            }
        }

        [XmlIgnore]
        public string ExportFolderPath
        {
            get
            {
                return m_exportFolderPath;
            }
            set
            {
                SetProperty(ref m_exportFolderPath, value, () => ExportFolderPath);
            }
        }

        [XmlIgnore]
        public string ExportFile
        {
            get
            {
                return m_exportFile;
            }
            set
            {
                SetProperty(ref m_exportFile, value, () => ExportFile);
            }
        }

        /// <summary>
        /// Also skipped by XmlSerializer, so it reads false after deserialization until it is set
        /// from elsewhere.
        /// </summary>
        [XmlIgnore]
        public bool IsExportGDTEnabled
        {
            get
            {
                return m_isExportGDTEnabled;
            }
            set
            {
                SetProperty(ref m_isExportGDTEnabled, value, () => IsExportGDTEnabled);
            }
        }

        [XmlAttribute("DefaultTestId")]
        public string DefaultTestId
        {
            get
            {
                return m_defaultTestId;
            }
            set
            {
                SetProperty(ref m_defaultTestId, value, () => DefaultTestId);
            }
        }

        /// <summary>
        /// The GDT version the result file (6310) carries: as configured, or the one of the last GDT request (6302/6311).
        /// </summary>
        [XmlAttribute("GDTVersion")]
        public string GDTVersion
        {
            get
            {
                return m_gdtVersion;
            }
            set
            {
                SetProperty(ref m_gdtVersion, value, () => GDTVersion);
            }
        }

        /// <summary>
        /// The device and method-specific field (8402) the result file carries: as configured, or the one of the last GDT request.
        /// </summary>
        [XmlAttribute("MethodSpecificField")]
        public string MethodSpecificField
        {
            get
            {
                return m_methodSpecificField;
            }
            set
            {
                SetProperty(ref m_methodSpecificField, value, () => MethodSpecificField);
            }
        }

        /// <summary>
        /// The XML attribute name differs from the property name. Renaming the property keeps the
        /// file format, but changing the attribute string stops existing files from being read into
        /// this property.
        /// </summary>
        [XmlAttribute("CloseAfterExport")]
        public bool IsCloseAfterExport
        {
            get
            {
                return m_isCloseAfterExport;
            }
            set
            {
                SetProperty(ref m_isCloseAfterExport, value, () => IsCloseAfterExport);
            }
        }

        /// <summary>
        /// As with CloseAfterExport, files use the attribute name ValidateField, not the property
        /// name.
        /// </summary>
        [XmlAttribute("ValidateField")]
        public bool ShouldValidateField
        {
            get
            {
                return m_shouldValidateField;
            }
            set
            {
                SetProperty(ref m_shouldValidateField, value, () => ShouldValidateField);
            }
        }
    }
}
