/*
 * Writes a GDT file for the patient program to the folder and file name set in the GDT settings.
 * It passes along the PDF link built by the PDF strategy, which is null when PDF export is
 * disabled.
 */
using ElsaFen.LANDENEX.Configuration.Services;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Files;
using ElsaFen.LANDENEX.Export.FileWriters;
using ElsaFen.LANDENEX.Model.Mappers;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using System.IO;

namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports
{
    public class GDTExportStrategy : ExportStrategy
    {
        private readonly ExportGDTContainer _exportGDTContainer;
        private readonly LinkedPDF _linkedPDF;

        public GDTExportStrategy(PatientProgramPlaceholderService patientProgramPlaceholderService, UniqueFileService uniqueFileService, LANDENEXPatientProgram patientProgram, ExportButtonContainer exportButtonContainer, 
            ExportGDTContainer exportGDTContainer, LinkedPDF linkedPDF) : base(patientProgramPlaceholderService, uniqueFileService, patientProgram, exportButtonContainer)
        {
            _exportGDTContainer = exportGDTContainer;
            _linkedPDF = linkedPDF;
        }

        public override bool IsExportEnabled() => _exportGDTContainer.IsExportGDTEnabled;

        /// <summary>
        /// Unlike the other strategies, no placeholders are replaced here: the configured name is
        /// used as it stands and then made unique by the base class.
        /// </summary>
        protected override string GetFullPath() => Path.Combine(_exportGDTContainer.ExportFolderPath, _exportGDTContainer.ExportFile);

        protected override void WriteFile(string fullPath) => GDTFileWriter.Create().Write(fullPath, PatientProgram, _linkedPDF);
    }
}
