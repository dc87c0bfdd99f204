using System;
using System.Globalization;
using System.Threading;

namespace ElsaFen.LANDENEX.Model.Mappers
{
  using ElsaFen.LANDENEX.DataComponents;
  using ElsaFen.LANDENEX.GDTProtocol.GDT6310;
  using ElsaFen.LANDENEX.GDTProtocol.Models;

  /// <summary>
  /// Maps a study to a GDT 6310 (study data transfer) file: the patient, one test with the
  /// configured test id, and the linked PDF report as archive file.
  /// </summary>
  public static class LANDENEXPatientProgramMapper
  {
    private const string GDTVersion = "02.10";

    private const string MethodSpecificField = "LZBD";

    private const string PdfFormat = "PDF";

    private const string ArchiveInformation = "ABPM report";

    public static File6310 MapToFile6310(LANDENEXPatientProgram patientProgram, string defaultTestId, LinkedPDF linkedPDF)
    {
      var file = new File6310();
      file.Header.GDTFile = GDTFile.StudyDataTransfer;
      file.Header.GDTVersion = GDTVersion;

      DateTime? studyDate = ParseDate(patientProgram.StudyStartDateDate);
      file.Patient.Id = patientProgram.ExternalPatientID;
      file.Patient.Name = patientProgram.PatientLastName;
      file.Patient.FirstName = patientProgram.PatientFirstName;
      file.Patient.BirthDate = ParseDate(patientProgram.BirthDate);
      file.Patient.MethodSpecificField = MethodSpecificField;
      file.Patient.TreatmentDate = studyDate;

      file.Tests.Add(new Test { Id = defaultTestId, ReadingDate = studyDate });

      if (linkedPDF != null)
      {
        file.ArchiveFile.Attribute = linkedPDF.Id;
        file.ArchiveFile.Format = PdfFormat;
        file.ArchiveFile.Information = ArchiveInformation;
        file.ArchiveFile.Reference = linkedPDF.Reference;
      }

      return file;
    }

    private static DateTime? ParseDate(string date)
    {
      DateTime value;
      if (string.IsNullOrWhiteSpace(date)
          || !(DateTime.TryParse(date, Thread.CurrentThread.CurrentCulture, DateTimeStyles.None, out value)
               || DateTime.TryParse(date, CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out value)))
      {
        return null;
      }

      return value;
    }
  }
}
