/*
 * Writes one patient program as a GDT 6310 file in code page 437, creating the target folder
 * first. Write maps the program and tries a validated write. A missing required field ends with an
 * OK message box, while a length error offers to write again without validation. The
 * do-not-show-again box in that dialog is stored in the shared export GDT settings, so ticking it
 * also turns off field validation for later writes.
 */
using System.Text;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Wrappers;
using ElsaFen.LANDENEX.GDTProtocol;
using ElsaFen.LANDENEX.GDTProtocol.Exceptions;
using ElsaFen.LANDENEX.GDTProtocol.GDT6310;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model.Mappers;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.MessageBoxDialog.ViewModel;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using Resources = ElsaFen.LANDENEX.Export.Properties.Resources;

namespace ElsaFen.LANDENEX.Export.FileWriters
{
	public class GDTFileWriter
	{
		private readonly IGDTWriter _gdtWriter;
		private readonly IFileWrapper _fileWrapper;
		private readonly IDirectoryWrapper _directoryWrapper;
		private readonly IPathWrapper _pathWrapper;
		private readonly ExportGDTContainer _exportGDTContainer;

		/// <summary>
		/// Wires in the production writer, the file-system wrappers and the GDT export settings
		/// taken from the application configuration.
		/// </summary>
		public static GDTFileWriter Create()
		{
			return new GDTFileWriter(GDTWriter.Create(), new FileWrapper(), new DirectoryWrapper(), new PathWrapper(), LandenexConfiguration.Instance.LandenexExport.ExportGDTContainer);
		}

		public GDTFileWriter(IGDTWriter gdtWriter, IFileWrapper fileWrapper, IDirectoryWrapper directoryWrapper, IPathWrapper pathWrapper, ExportGDTContainer exportGDTContainer)
		{
			_gdtWriter = gdtWriter;
			_fileWrapper = fileWrapper;
			_directoryWrapper = directoryWrapper;
			_pathWrapper = pathWrapper;
			_exportGDTContainer = exportGDTContainer;
		}

		/// <summary>
		/// Returns true once the file is written, and false when the user is shown a failure or
		/// declines the retry.
		/// </summary>
		public bool Write(string path, LANDENEXPatientProgram patientProgram, LinkedPDF linkedPDF)
		{
			_directoryWrapper.CreateDirectory(_pathWrapper.GetDirectoryName(path));
			File6310 file6310 = LANDENEXPatientProgramMapper.MapToFile6310(patientProgram, _exportGDTContainer.DefaultTestId, linkedPDF, _exportGDTContainer.GDTVersion, _exportGDTContainer.MethodSpecificField);
			try
			{
				WriteFile(path, file6310, _exportGDTContainer.ShouldValidateField);
			}
			catch (RequiredFieldException e)
			{
				ShowGDTExportFailedMessageBox(e.Message, WpfMessageBoxButton.OK);
				return false;
			}
			catch (InvalidLengthException ex)
			{
				return ShowRetryExportGDT(path, file6310, ex.Message);
			}
			return true;
		}

		private bool ShowRetryExportGDT(string path, File6310 file6310, string message)
		{
			var doNotShowAgainResult = ShowGDTExportFailedMessageBox(message, WpfMessageBoxButton.YesNo);
			// This runs whichever button is pressed; a ticked box sets ShouldValidateField to
			// false in the shared settings.
			_exportGDTContainer.ShouldValidateField = !doNotShowAgainResult.IsDonotShowAgainChecked;
			if (doNotShowAgainResult.MessageBoxResult == WpfMessageBoxResult.Yes)
			{
				// The retry skips validation, and an exception thrown here is not caught by
				// Write's handlers.
				WriteFile(path, file6310, shouldValidateField: false);
				return true;
			}
			return false;
		}

		private static DoNotShowAgainResult ShowGDTExportFailedMessageBox(string message, WpfMessageBoxButton buttons)
		{
			// The dialog title comes from the GDT_Export_Failed resource key.
			return DoNotShowAgainView.Show(new LocalizationData().GetLocalizedValue("GDT_Export_Failed", "GDT File Export failed", typeof(Resources)), message, buttons);
		}

		private void WriteFile(string path, File6310 file6310, bool shouldValidateField)
		{
			string content = _gdtWriter.WriteFile(file6310, shouldValidateField);
			_fileWrapper.Write(path, content, Encoding.GetEncoding(437)); //Supports exporting characters like ° 
		}
	}
}
