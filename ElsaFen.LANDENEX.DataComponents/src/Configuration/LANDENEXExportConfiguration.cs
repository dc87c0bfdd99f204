namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Export button and GDT settings of a named configuration (kept as JSON beside the database
    /// configuration).
    /// </summary>
    public class LANDENEXExportConfiguration
    {
        public string AsciiFilename { get; set; }

        public string LANDENEX4Filename { get; set; }

        public string PDFFilename { get; set; }

        public string XMLFilename { get; set; }

        public string ButtonFolderPath { get; set; }

        public string ExportGDTFile { get; set; }

        public string ExportGDTFolderPath { get; set; }

        public string ImportGDTFile { get; set; }

        public string ImportGDTFolderPath { get; set; }

        public bool IsExportAsciiEnabled { get; set; }

        public bool IsExportLANDENEX4Enabled { get; set; }

        public bool IsExportPDFEnabled { get; set; }

        public bool IsExportXMLEnabled { get; set; }

        public bool IsExportGDTEnabled { get; set; }
    }
}
