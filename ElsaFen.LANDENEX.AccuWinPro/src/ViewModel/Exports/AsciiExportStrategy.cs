/*
 * Plain-text export strategy. It plugs into ExportStrategy in three ways: it reports whether ASCII
 * export is switched on in ExportButtonContainer, it gives the inherited path helper the ASCII
 * name pattern and extension, and it hands the patient program to AsciiFileWriter.
 */
using ElsaFen.LANDENEX.Configuration.Services;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Files;
using ElsaFen.LANDENEX.Export.FileWriters;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;

namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports
{
    public class AsciiExportStrategy : ExportStrategy
    {
        /// <summary>
        /// The extension is stored without a leading dot and passed to the path helper exactly as
        /// written.
        /// </summary>
        private const string asciiFileExtension = @"asc";
        
        public AsciiExportStrategy(PatientProgramPlaceholderService patientProgramPlaceholderService,
                                   UniqueFileService uniqueFileService, LANDENEXPatientProgram patientProgram,
                                   ExportButtonContainer exportButtonContainer)
            : base(patientProgramPlaceholderService, uniqueFileService, patientProgram, exportButtonContainer)
        {
        }

        public override bool IsExportEnabled()
        {
            return ExportButtonContainer.IsExportAsciiEnabled;
        }

        protected override string GetFullPath()
        {
            return ReplacePlaceholderAndCreatePath(ExportButtonContainer.AsciiFilename, asciiFileExtension);
        }

        protected override void WriteFile(string fullPath)
        {
            // A new StatisticsCalculationsModel is built on every call and passed to the writer
            // together with the program, so the strategy keeps no statistics object between
            // exports.
            AsciiFileWriter.Create().Write(fullPath, PatientProgram, new StatisticsCalculationsModel());
        }
    }
}
