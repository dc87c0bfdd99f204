/*
 * Imports GDT files of type 6302 or 6311 and, through ImportFile, deletes the file once the import
 * returns. ImportFile first reads the file as code page 437 only to classify it. The type-specific
 * method then reads it twice more: once to find the used-type field, and again in the encoding
 * that field names. It validates the type and passes the text to the interpreter. For 6302 files
 * the result is also mapped to a patient and saved, with a reconciliation step when stored data
 * differs. Any exception stops the flow before deletion, so the file stays on disk.
 */
using System;
using System.Text;
using ElsaFen.LANDENEX.Domain.Files;
using ElsaFen.LANDENEX.Domain.Patients.Models;
using ElsaFen.LANDENEX.Domain.Wrappers;
using ElsaFen.LANDENEX.GDTProtocol;
using ElsaFen.LANDENEX.GDTProtocol.GDT6302;
using ElsaFen.LANDENEX.GDTProtocol.GDT6311;
using ElsaFen.LANDENEX.GDTProtocol.Models;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Model.Mappers;
using ElsaFen.LANDENEX.PatientInformation.Services;

namespace ElsaFen.LANDENEX.Import.GDTImport
{
    public class GDTImportService
    {
        /// <summary>
        /// Wires up the default implementation of every dependency; use the constructor to supply
        /// others.
        /// </summary>
        public static GDTImportService Create()
        {
            return new GDTImportService(new FileWrapper(), new GDTInterpreter(), PatientModel.Create(),
             DeleteFileService.Create(), PatientReconciliationService.Create());
        }

        private readonly IFileWrapper _fileWrapper;
        private readonly IGDTInterpreter _gdtInterpreter;
        private readonly IPatientModel _patientModel;
        private readonly IDeleteFileService _deleteFileService;

        private readonly IPatientReconciliationService _reconciliationService;



        public GDTImportService(IFileWrapper fileWrapper, IGDTInterpreter gdtInterpreter, IPatientModel patientModel,
         IDeleteFileService deleteFileService,IPatientReconciliationService reconciliationService)
        {
            _fileWrapper = fileWrapper;
            _gdtInterpreter = gdtInterpreter;
            _patientModel = patientModel;
            _deleteFileService = deleteFileService;
            _reconciliationService = reconciliationService;
        }


        public IGDTFile ImportFile(string filePath)
        {
            var gdtFileType = GetFileType(filePath);
            var gdtFileObject = ImportCorrectFile(filePath, gdtFileType);
            // Reached only when the import did not throw, so a failed or cancelled import leaves
            // the file in place. The returned task is not awaited here, so deletion may finish
            // after this method returns.
            _deleteFileService.DeleteFileAsync(filePath);
            return gdtFileObject;
        }

        private IGDTFile ImportCorrectFile(string filePath, GDTFile type)
        {
            IGDTFile gdtFileObject;
            switch (type)
            {
                case GDTFile.File6302:
                    gdtFileObject = ImportFile6302(filePath);
                    break;
                case GDTFile.File6311:
                    gdtFileObject = ImportFile6311(filePath);
                    break;
                default:
                    // Reached when the file is neither 6302 nor 6311; the exception propagates out
                    // of ImportFile before the delete call.
                    throw new UnsupportedGDTFileTypeException(type);
            }
            return gdtFileObject;
        }

        public File6302 ImportFile6302(string filePath)
        {
            // This code-page 437 read only serves to read the used-type field. The next read uses
            // the encoding that field names; for example, a file marked M is re-read as
            // Windows-1252.
            var fileContent = ReadFile(filePath, Encoding.GetEncoding(437));
            var encoding = GetEncodingFromUsedType(fileContent);
            var gdtFileContentInAscii = ReadFile(filePath, encoding);
            ValidateFileType(gdtFileContentInAscii);
            var file = _gdtInterpreter.Interpret6302File(gdtFileContentInAscii);
            var patient = LANDENEXPatientMapper.MapFromFile6302(file);
            // Saving happens before returning, so a cancelled reconciliation throws out of this
            // method and no file object is returned.
            CreateOrSavePatient(patient);

            return file;
        }

        private void CreateOrSavePatient(DataComponents.LANDENEXPatient patient)
        {
            // PatientExists dereferences this result, so for an unknown external id the lookup
            // must return an object, not null.
            var actualPatient = _patientModel.GetPatientByExternalId(patient.ExternalPatientId);
            if (PatientExists(actualPatient))
            {
                // Copying the stored id ties the incoming data to the existing record before
                // comparing and saving.
                patient.LandenexPatientID = actualPatient.LandenexPatientID;
                if (!_reconciliationService.Match(actualPatient, patient))
                {
                    var reconciliation = 
                        _reconciliationService.DisplayMisMatches(actualPatient, patient,
                            Properties.Resources.GDT_File_Import);
                    if (reconciliation.Cancelled)
                    {
                        // Throwing here skips the save and, when called through ImportFile, the
                        // deletion too.
                        throw new ReconciliationCancelledException();
                    }
                    // The merged result replaces the incoming data entirely, with the id chosen
                    // during reconciliation.
                    patient = reconciliation.MergedPatient;
                    patient.LandenexPatientID = reconciliation.PatientId;
                }
            }
            _patientModel.CreateOrSavePatient(patient);
        }

        private static bool PatientExists(DataComponents.LANDENEXPatient actualPatient)
        {
            // Ids of 0 or below count as no match; for example, an id of 0 skips reconciliation
            // and passes the incoming data straight to CreateOrSavePatient.
            return actualPatient.LandenexPatientID > 0;
        }

        public File6311 ImportFile6311(string filePath)
        {
            var fileContent = ReadFile(filePath, Encoding.GetEncoding(437));
            var encoding = GetEncodingFromUsedType(fileContent);
            var gdtFileContentInAscii = ReadFile(filePath, encoding);
            ValidateFileType(gdtFileContentInAscii);
            // Unlike the 6302 path, no patient is mapped or saved for this type.
            return _gdtInterpreter.Interpret6311File(gdtFileContentInAscii);
        }

        private string ReadFile(string filePath, Encoding encoding)
        {
            return _fileWrapper.Read(filePath, encoding);
        }

        private void ValidateFileType(string gdtFileContent)
        {
            // Checks the type again on the re-decoded text; anything other than 6302 or 6311
            // throws.
            var gdtFileType = _gdtInterpreter.GetGDTFileType(gdtFileContent);
            switch (gdtFileType)
            {
                case GDTFile.File6302:
                case GDTFile.File6311:
                    return;
                default:
                    throw new UnsupportedGDTFileTypeException(gdtFileType);
            }
        }

        private Encoding GetEncodingFromUsedType(string fileContent)
        {
            var currentCodePageType = _gdtInterpreter.GetUsedType(fileContent);

            // D and Unknown both fall back to code page 437, the one used for the first read; any
            // other UsedType value throws.
            switch (currentCodePageType)
            {
                case UsedType.A:
                    return Encoding.ASCII;

                case UsedType.D:
                    return Encoding.GetEncoding(437);

                case UsedType.M:
                    return Encoding.GetEncoding(1252);
                case UsedType.Unknown:
                    return Encoding.GetEncoding(437);
                default:
                    throw new InvalidOperationException();
            }
        }

        private GDTFile GetFileType(string filePath)
        {
            // Reads the whole file just to classify it; the type-specific import reads it again.
            var content = ReadFile(filePath, Encoding.GetEncoding(437));
            return _gdtInterpreter.GetGDTFileType(content);
        }
    }

    /// <summary>
    /// Signals that reconciliation came back Cancelled; ImportFile lets it propagate, so the file
    /// is not deleted.
    /// </summary>
    public class ReconciliationCancelledException : Exception
    {
        public ReconciliationCancelledException()
        {
        }
    }

    public class UnsupportedGDTFileTypeException : Exception
    {
        public UnsupportedGDTFileTypeException(GDTFile gdtFile) 
            : base(GetMessageByGDTFile(gdtFile))
        {
        }

        public UnsupportedGDTFileTypeException(Type gdtFileType)
            : base(GetMessageByType(gdtFileType))
        {
        }

        private static string GetMessageByGDTFile(GDTFile gdtFile)
        {
            // The localized text is formatted with the file type as {0}; if the resource lacks
            // that placeholder, string.Format ignores the extra argument.
            return string.Format(new LocalizationData().GetLocalizedValue("Unsupported_GDT_File_Type", 
                $"Unsupported gdt file type {gdtFile}", typeof(Properties.Resources)), gdtFile);
        }

        private static string GetMessageByType(Type gdtFileType)
        {
            return string.Format(new LocalizationData().GetLocalizedValue("Unsupported_GDT_File_Type",
                $"Unsupported gdt file type {gdtFileType}", typeof(Properties.Resources)), gdtFileType);
        }
    }
}
