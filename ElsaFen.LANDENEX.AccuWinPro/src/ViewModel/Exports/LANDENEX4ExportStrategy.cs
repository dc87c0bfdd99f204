/*
 * Exports the patient program as a landenex4 file, named from the configured file name after
 * placeholder replacement. The writer gets an exporter built from the encryption settings. The
 * data written is a new patient data container with a clone of the program added to its studies.
 */
using ElsaFen.LANDENEX.Configuration.Services;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Files;
using ElsaFen.LANDENEX.Export.Exporters;
using ElsaFen.LANDENEX.Export.FileWriters;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;

namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports
{
    public class LANDENEX4ExportStrategy : ExportStrategy
    {
        private const string landenex4FileExtension = "landenex4";
        private readonly ExportEncryptionContainer _exportEncryptionContainer;

        public LANDENEX4ExportStrategy(PatientProgramPlaceholderService patientProgramPlaceholderService,
            UniqueFileService uniqueFileService, LANDENEXPatientProgram patientProgram,
            ExportButtonContainer exportButtonContainer,
            ExportEncryptionContainer exportEncryptionContainer) : base(patientProgramPlaceholderService,
            uniqueFileService,
            patientProgram, exportButtonContainer)
        {
            _exportEncryptionContainer = exportEncryptionContainer;
        }

        public override bool IsExportEnabled() => ExportButtonContainer.IsExportLANDENEX4Enabled;

        protected override string GetFullPath() => ReplacePlaceholderAndCreatePath(ExportButtonContainer.LANDENEX4Filename, landenex4FileExtension);

        protected override void WriteFile(string fullPath)
        {
            // A factory and an exporter are created on every write, from the encryption container
            // passed at construction.
            var exporterFactory = new ExporterFactory(_exportEncryptionContainer);
            var pdObject = new PatientData();

            pdObject.Studies.Add(PatientProgram.Clone());

            LANDENEX4FileWriter.Create(exporterFactory.MakeExporter()).Write(fullPath, pdObject);
        }
    }
}
