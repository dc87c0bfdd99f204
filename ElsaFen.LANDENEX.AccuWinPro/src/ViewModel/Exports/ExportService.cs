/*
 * Builds five export strategies once, when the service is constructed, and runs them in a fixed
 * order whenever an export is triggered. The PDF strategy is created first because the GDT
 * strategy receives the PDF link, which is computed while the list is built. All strategies share
 * one placeholder service, one unique-file service and the same patient program and export
 * settings. ExecuteExport skips everything when no strategy is enabled. Otherwise it hands the
 * failure callback to each strategy, exports, and may then close the application.
 */
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.Configuration.Services;
using ElsaFen.LANDENEX.Domain.Files;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports
{
    public class ExportService
    {
        /// <summary>
        /// Handed to every strategy at export time, so whatever it holds when ExecuteExport runs is
        /// what gets subscribed.
        /// </summary>
        public Action ExportFailed;

        private readonly Action _closeApplication;
        private readonly EventHandler<ExportPdfEventArgs> _exportPdfRequestAction;
        private readonly PatientProgramPlaceholderService _patientProgramPlaceholderService;
        private readonly UniqueFileService _uniqueFileService;
        private readonly IEnumerable<ExportStrategy> _exportStrategies;

        /// <summary>
        /// Neither delegate is invoked here: the close action runs after the exports, and the PDF
        /// handler goes to the PDF strategy to produce the file.
        /// </summary>
        public ExportService(Action closeApplicationAction, EventHandler<ExportPdfEventArgs> exportPdfRequestAction)
        {
            _closeApplication = closeApplicationAction;
            _exportPdfRequestAction = exportPdfRequestAction;
            _patientProgramPlaceholderService = new PatientProgramPlaceholderService();
            _uniqueFileService = UniqueFileService.Create();
            _exportStrategies = CreateExportStrategies();
        }

        public void ExecuteExport()
        {
            // With every strategy disabled the method returns here, so the close-after-export
            // setting is not applied either.
            if (HasNoExportConfigured()) return;

            // Each strategy catches its own write errors, so one failure does not stop the
            // strategies after it.
            foreach (var exportStrategy in _exportStrategies)
            {
                exportStrategy.ExportFailed += ExportFailed;
                exportStrategy.Export();
            }
            // Runs whenever the GDT settings ask for it, whether or not any strategy reported a
            // failure.
            if(LandenexConfiguration.Instance.LandenexExport.ExportGDTContainer.IsCloseAfterExport) _closeApplication();
        }

        private IEnumerable<ExportStrategy> CreateExportStrategies()
        {
            // The PDF link is resolved now, at construction, not when the export later runs. It is
            // null when PDF export is disabled.
            var pdfExportStrategy = CreatePdfExportStrategy();
            return new List<ExportStrategy>()
            {
                pdfExportStrategy,
                CreateGDTExportStrategy(pdfExportStrategy.GetLinkedPDF()),
                CreateAsciiExportStrategy(),
                CreateLANDENEX4ExportStrategy(),
                CreateXMLExportStrategy()
            };
        }

        private GDTExportStrategy CreateGDTExportStrategy(Model.Mappers.LinkedPDF linkedPDF)
        {
            return new GDTExportStrategy(_patientProgramPlaceholderService, _uniqueFileService,
                ABPStudyDataHelper.Instance.LANDENEXPatientProgram,
                LandenexConfiguration.Instance.LandenexExport.ExportButtonContainer,
                LandenexConfiguration.Instance.LandenexExport.ExportGDTContainer, linkedPDF);
        }

        private AsciiExportStrategy CreateAsciiExportStrategy()
        {
            return new AsciiExportStrategy(_patientProgramPlaceholderService, _uniqueFileService,
                ABPStudyDataHelper.Instance.LANDENEXPatientProgram,
                LandenexConfiguration.Instance.LandenexExport.ExportButtonContainer);
        }

        private LANDENEX4ExportStrategy CreateLANDENEX4ExportStrategy()
        {
            return new LANDENEX4ExportStrategy(_patientProgramPlaceholderService, _uniqueFileService,
                ABPStudyDataHelper.Instance.LANDENEXPatientProgram,
                LandenexConfiguration.Instance.LandenexExport.ExportButtonContainer,
                LandenexConfiguration.Instance.LandenexExport.ExportEncryptionContainer);
        }

        private PdfExportStrategy CreatePdfExportStrategy()
        {
            return new PdfExportStrategy(_patientProgramPlaceholderService, _uniqueFileService,
                ABPStudyDataHelper.Instance.LANDENEXPatientProgram,
                LandenexConfiguration.Instance.LandenexExport.ExportButtonContainer,
                _exportPdfRequestAction);
        }

        private XMLExportStrategy CreateXMLExportStrategy()
        {
            return new XMLExportStrategy(_patientProgramPlaceholderService, _uniqueFileService,
                ABPStudyDataHelper.Instance.LANDENEXPatientProgram,
                LandenexConfiguration.Instance.LandenexExport.ExportButtonContainer);
        }

        public bool HasNoExportConfigured()
        {
            // True only when each strategy reports itself disabled. ExecuteExport asks this first.
            return _exportStrategies.All(s => !s.IsExportEnabled());
        }
    }
}
