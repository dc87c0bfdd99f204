using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace ElsaFen.LANDENEX.Model.Mappers
{
  using ElsaFen.LANDENEX.CommonFunctions;
  using ElsaFen.LANDENEX.DataComponents;
  using ElsaFen.LANDENEX.Domain.Helpers;
  using ElsaFen.LANDENEX.GDTProtocol.GDT6310;
  using ElsaFen.LANDENEX.Helper;
  using ElsaFen.LANDENEX.GDTProtocol.Models;

  /// <summary>
  /// Maps a study to a GDT 6310 (study data transfer) file: the patient, one test with the
  /// configured test id, the study's summary values (the means of the whole study, the awake and
  /// the asleep period and the valid-reading count) and the linked PDF report as archive file.
  /// The GDT version and the device and method-specific field (8402) are the ones the GDT request
  /// or the configuration holds.
  /// </summary>
  public static class LANDENEXPatientProgramMapper
  {
    public static File6310 MapToFile6310(LANDENEXPatientProgram patientProgram, string defaultTestId, LinkedPDF linkedPDF, string gdtVersion, string methodSpecificField)
    {
      var file = new File6310();
      file.Header.GDTFile = GDTFile.StudyDataTransfer;
      file.Header.GDTVersion = gdtVersion;

      DateTime? studyDate = ParseDate(patientProgram.StudyStartDateDate);
      file.Patient.Id = patientProgram.ExternalPatientID;
      file.Patient.Name = patientProgram.PatientLastName;
      file.Patient.FirstName = patientProgram.PatientFirstName;
      file.Patient.BirthDate = ParseDate(patientProgram.BirthDate);
      Gender gender;
      file.Patient.Gender = Enum.TryParse(patientProgram.Gender, true, out gender) ? gender : (Gender?)null;
      file.Patient.HeightInCm = ParseNumber(patientProgram.Height);
      file.Patient.WeightInKg = ParseNumber(patientProgram.Weight);
      file.Patient.MethodSpecificField = methodSpecificField;
      file.Patient.TreatmentDate = studyDate;

      var test = new Test { Id = defaultTestId, ReadingDate = studyDate };
      file.Tests.Add(test);
      AddSummary(file, test, patientProgram);

      if (linkedPDF != null)
      {
        file.ArchiveFile.Attribute = linkedPDF.Id;
        file.ArchiveFile.Format = Path.GetExtension(linkedPDF.Reference.LocalPath).TrimStart('.').ToUpperInvariant();
        file.ArchiveFile.Information = Path.GetFileName(linkedPDF.Reference.LocalPath);
        file.ArchiveFile.Reference = linkedPDF.Reference;
      }

      return file;
    }

    // The summary values the ASCII export writes, under its names: the systolic and diastolic means
    // of the whole study (also the test's result), the awake and the asleep period, and the count of
    // valid readings.
    private static void AddSummary(File6310 file, Test test, LANDENEXPatientProgram patientProgram)
    {
      var model = new StatisticsCalculationsModel();
      var readings = new BPDataConverter().ConvertDataToBPRecord(patientProgram.BrachialBPData, patientProgram.BPDataEventCodes).ToList();
      DateTime awake = (string.IsNullOrEmpty(patientProgram.ThresholdAwakeTime) ? patientProgram.AwakeTime : patientProgram.ThresholdAwakeTime).StringToDate();
      DateTime asleep = (string.IsNullOrEmpty(patientProgram.ThresholdSleepTime) ? patientProgram.SleepTime : patientProgram.ThresholdSleepTime).StringToDate();
      var periods = new[]
      {
        Tuple.Create("Total", (TimeRange)null, StatisticType.Overall),
        Tuple.Create("Awake", new TimeRange { DtStart = awake, DtEnd = asleep }, StatisticType.Awake),
        Tuple.Create("Asleep", new TimeRange { DtStart = asleep, DtEnd = awake }, StatisticType.Asleep)
      };

      foreach (var period in periods)
      {
        var valid = model.GetValidBpReadings(readings, period.Item2, period.Item3);
        var sys = new BPReadingsStatistic { BPParameterType = BPParameters.Sys };
        var dia = new BPReadingsStatistic { BPParameterType = BPParameters.Dia };
        model.FillBPReadingsStatistics(sys, valid, StatisticType.BrachialDependentCalculations);
        model.FillBPReadingsStatistics(dia, valid, StatisticType.BrachialDependentCalculations);
        string sysMean = sys.DisplayMean ?? "--", diaMean = dia.DisplayMean ?? "--";

        file.Categories.Add(new Category { Name = period.Item1 + " Sys Mean", Content = sysMean });
        file.Categories.Add(new Category { Name = period.Item1 + " Dia Mean", Content = diaMean });
        file.Patient.Results.Add(string.Format("{0} Sys/Dia Mean {1}/{2} mmHg", period.Item1, sysMean, diaMean));
        if (period.Item2 == null)
        {
          test.ResultValue = sys.DisplayMean != null ? (float?)sys.Mean : null;
          test.Unit = "mmHg";
          file.Patient.ResultTexts.Add("Valid Readings " + valid.Count);
        }
      }
    }

    private static float? ParseNumber(string value)
    {
      float number;
      return float.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out number) ? number : (float?)null;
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
