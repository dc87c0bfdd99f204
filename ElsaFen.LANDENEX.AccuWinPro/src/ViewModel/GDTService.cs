/*
 * Handles GDT requests. When /gdt is on the command line and the import is not cancelled, it reads
 * the configured import file, stores the request's GDT version and method-specific field in the
 * export configuration, and acts on the file type. A 6311 file opens the matching stored study or
 * offers to retrieve data from the monitor; a 6302 file records the patient id in GdtId and starts
 * monitor programming through IGDTCommand. The known GDT errors are shown in a message box instead
 * of propagating.
 */
namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel
{
	using System;
	using System.Linq;
	using DataComponents;
	using Domain.Helpers;
	using GDTProtocol.Exceptions;
	using GDTProtocol.GDT6302;
	using GDTProtocol.GDT6311;
	using Import;
	using Import.GDTImport;
	using Localization;
	using Model;
	using Model.Mappers;
	using MessageBoxDialog;
	using AppConfig;
	using System.IO;

	public class GDTService
	{
		private readonly IGDTCommand _gdtCommand;
		private readonly GDTImportService _gdtImportService;

		public GDTService(IGDTCommand gdtCommand)
		{
			_gdtCommand = gdtCommand;
			_gdtImportService = GDTImportService.Create();
		}

		public string GdtId { get; set; }

		public bool IsGDTCancelled { get; set; }

		public void ImportGDTFileFromCommandLine()
		{
			if (!IsGDTInCommandLine())
				return;
			TryImportGDTFile();
		}

		private bool IsGDTInCommandLine()
		{
			// ToLower makes the match case-insensitive, so /GDT also counts; IsGDTCancelled
			// suppresses the import even when the flag is present.
			return !IsGDTCancelled && Environment.GetCommandLineArgs().Any((a) => a.ToLower() == "/gdt");
		}

		public void TryImportGDTFile()
		{
			// Only these five exception types are caught; any other exception from the import
			// propagates to the caller.
			try
			{
				ImportGDTFile();
			}
			catch (UnsupportedGDTFileTypeException ex)
			{
				ElsaFen.LANDENEX.MessageBoxDialog.View.WpfMessageBox.Show(ex.Message);
			}
			catch (InvalidGDTFileTypeException ex)
			{
				ElsaFen.LANDENEX.MessageBoxDialog.View.WpfMessageBox.Show(ex.Message);
			}
			catch (ParseFailedException ex)
			{
				ElsaFen.LANDENEX.MessageBoxDialog.View.WpfMessageBox.Show(ex.Message);
			}
			catch (ReconciliationCancelledException)
			{
				ElsaFen.LANDENEX.MessageBoxDialog.View.WpfMessageBox.Show(Properties.Resources.ReconciliationCancelled);
			}
			catch (InvalidCodeException ex)
			{
				ElsaFen.LANDENEX.MessageBoxDialog.View.WpfMessageBox.Show(ex.Message);
			}
		}

		private void ImportGDTFile()
		{
			string path = CheckFolderAndGetGDTFilePath();
			// A null path means the folder or file check failed and the user has already been
			// told.
			if (string.IsNullOrEmpty(path)) return;
			var gdtFile = _gdtImportService.ImportFile(path);
			switch (gdtFile)
			{
				case File6311 file6311:
					KeepRequestFields(file6311.Header.GDTVersion, file6311.Patient.MethodSpecificField);
					OpenStudyForFile6311(file6311);
					break;
				case File6302 file6302:
					KeepRequestFields(file6302.Header.GDTVersion, file6302.Patient.MethodSpecificField);
					OpenProgrammingWindowForFile6302(file6302);
					break;
				// Any other parsed type is rejected here and then reported by TryImportGDTFile.
				default:
					throw new UnsupportedGDTFileTypeException(gdtFile.GetType());
			}
		}

		// The result file (6310) answers with the GDT version and the device and method-specific field of the request.
		private static void KeepRequestFields(string gdtVersion, string methodSpecificField)
		{
			var gdtConfiguration = LandenexConfiguration.Instance.LandenexExport.ExportGDTContainer;
			// Empty request values leave the configured ones untouched.
			if (!string.IsNullOrEmpty(gdtVersion)) gdtConfiguration.GDTVersion = gdtVersion;
			if (!string.IsNullOrEmpty(methodSpecificField)) gdtConfiguration.MethodSpecificField = methodSpecificField;
		}

		private string CheckFolderAndGetGDTFilePath()
		{
			bool isAvailableFolder = true;
			string importFolder = LandenexConfiguration.Instance.LandenexExport.ExportGDTContainer.ImportFolderPath;
			if (!Directory.Exists(importFolder)) isAvailableFolder = false;
			string importFile = LandenexConfiguration.Instance.LandenexExport.ExportGDTContainer.ImportFile;
			// Both the folder and the combined file path must exist. Empty or null settings become
			// empty strings before Path.Combine, so folder "in" with file "req.gdt" gives
			// "in\req.gdt", while a missing file name gives just the folder, which File.Exists
			// rejects.
			string gdtFilePath = Path.Combine((string.IsNullOrEmpty(importFolder) ?"":importFolder), (string.IsNullOrEmpty(importFile)?"":importFile));
			if (!File.Exists(gdtFilePath)) isAvailableFolder = false;
			if (!isAvailableFolder)
            {
				string info = new LocalizationData().GetLocalizedValue("Invalid_File_Supplied", "GDT : The supplied file or folder path are incorrect.", typeof(ElsaFen.LANDENEX.AccuWinPro.Properties.Resources));
				ElsaFen.LANDENEX.MessageBoxDialog.View.WpfMessageBox.Show(info);
				return null;
			}
            return gdtFilePath;
        }

        private void OpenStudyForFile6311(File6311 file6311)
		{
			var patient = GetPatientWithStudiesById(file6311.Patient.Id);
			// Retrieval is offered both when no patient matches the id and when the patient exists
			// but no study lies near the file's dates.
			if (patient != null)
			{
				if (!TryOpenStudyWindow(file6311, patient))
					AskToRetrieveFromDevice(file6311);
			}
			else
			{
				AskToRetrieveFromDevice(file6311);
			}
		}

		private Patients GetPatientWithStudiesById(string patientIdFromFile6311)
		{
			var groupModel = new GroupModel();
			// This loads every patient of the all-patients group and matches ActualPatientId
			// exactly; the first match wins.
			var patients = groupModel.GetPatientsByGroup(Domain.Groups.Models.DefaultGroups.AllPatientsGroup, "");
			return patients.FirstOrDefault(p => p.ActualPatientId == patientIdFromFile6311);
		}

		private void OpenProgrammingWindowForFile6302(File6302 file6302)
		{
			// A missing patient section leaves GdtId null.
			GdtId = file6302.Patient?.Id;
			_gdtCommand.ExecuteProgramMonitorCommand();
		}

		private void AskToRetrieveFromDevice(File6311 file6311)
		{
			// Declining the prompt ends handling with no retrieval.
			if (!ShowNoStudyFoundMessageBox())
				return;
			var patient = LANDENEXPatientMapper.MapFromFile6311(file6311);
			_gdtCommand.ExecuteRetrieveDataCommand(patient);
		}

		private bool TryOpenStudyWindow(File6311 file6311, Patients patient)
		{
			var studyFromTrtDate = FindPatientStudyByDate(patient, file6311.Patient.TreatmentDate);
			// The treatment date is tried first; the reading date is used only when that finds no
			// study.
			var study = studyFromTrtDate ?? FindPatientStudyByDate(patient, file6311.Patient.ReadingDate);
			if (study == null) return false;

			_gdtCommand.OpenStudyWindow(study.PatientProgramId);
			return true;
		}

		private PatientStudy FindPatientStudyByDate(Patients patient, DateTime? date)
		{
			// A missing date matches nothing.
			if (!date.HasValue)
				return null;
			return patient.Studies.FirstOrDefault(study => IsOneDayOrLessForStartDateOrEndDate(study, date.Value));
		}

		private bool IsOneDayOrLessForStartDateOrEndDate(PatientStudy study, DateTime treatmentDate)
		{
			var startDate = study.StartDate.StringToDate();
			var endDate = study.EndDate.StringToDate();
			// Only calendar dates are compared, so times of day are ignored. For example, a study
			// from 3 to 10 March matches 2, 4, 9 or 11 March, but not 6 March, since neither
			// boundary is within one day of it.
			return Math.Abs((startDate.Date - treatmentDate.Date).TotalDays) <= 1 || Math.Abs((endDate.Date - treatmentDate.Date).TotalDays) <= 1;
		}

		private bool ShowNoStudyFoundMessageBox()
		{
			string message = Helper.LocalizationHelper.Translate("No matching study found in BP Data. Do you want to retrieve from the monitor?", "No_Study_Found",typeof(ElsaFen.LANDENEX.AccuWinPro.Properties.Resources));
			// Only an explicit Yes returns true.
			return ElsaFen.LANDENEX.MessageBoxDialog.View.WpfMessageBox.Show(message, null, null, MessageBoxDialog.WpfMessageBoxButton.YesNo) == MessageBoxDialog.WpfMessageBoxResult.Yes;
		}
	}
}
