/*
 * Produces the PDF by handing its unique path to a request handler supplied from outside, so the
 * file itself is written by whoever handles that request. It also builds the link that the GDT
 * export carries, using the same naming and uniqueness steps as the export itself.
 */
using ElsaFen.LANDENEX.Configuration.Services;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Files;
using ElsaFen.LANDENEX.Model.Mappers;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using System;

namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports
{
    public class PdfExportStrategy : ExportStrategy
    {
        private const string pdfFileExternsion = "pdf";
        private readonly EventHandler<ExportPdfEventArgs> _exportPdfRequestAction;

        public PdfExportStrategy(PatientProgramPlaceholderService patientProgramPlaceholderService, UniqueFileService uniqueFileService, LANDENEXPatientProgram patientProgram, ExportButtonContainer exportButtonContainer, 
            EventHandler<ExportPdfEventArgs> exportPdfRequestAction) : base(patientProgramPlaceholderService, uniqueFileService, patientProgram, exportButtonContainer)
        {
            _exportPdfRequestAction = exportPdfRequestAction;
        }

        public override bool IsExportEnabled() => ExportButtonContainer.IsExportPDFEnabled;

        protected override string GetFullPath() => ReplacePlaceholderAndCreatePath(ExportButtonContainer.PDFFilename, pdfFileExternsion);

        protected override void WriteFile(string fullPath)
        {
            ExportPdfEventArgs e = new ExportPdfEventArgs{ FullPath = fullPath };
            // Any exception the handler throws is caught by the base class and reported as an
            // export failure.
            _exportPdfRequestAction(this, e);
        }

        public LinkedPDF GetLinkedPDF()
        {
            // When PDF export is off, this null is passed on to the GDT strategy as its link.
            if (!IsExportEnabled()) return null;
            return new LinkedPDF("000001", new Uri(GetUniqueFullPath()));
        }
    }
}
