using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// A program template as written to a template file, with the checksum of the template.
    /// </summary>
    [Serializable]
    public class ProgramTemplateData
    {
        public ProgramConfigurationTemplate ProgramConfigurationTemplate { get; set; }

        public string Checksum { get; set; }
    }
}
