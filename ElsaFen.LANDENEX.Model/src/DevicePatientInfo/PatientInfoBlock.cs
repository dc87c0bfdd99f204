using System;
using System.Collections.Generic;
using System.Linq;

using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Model.DevicePatientInfo
{
  /// <summary>
  /// The patient block of the monitor's scratchpad: the characters before the quality control
  /// block (offset 528). Fields end in '#', unused characters stay '\0', and the last three
  /// characters hold the checksum HelperFunctions.CalculateCRC writes. Blocks written before the
  /// study reference existed carry the first nine fields and no checksum.
  /// </summary>
  internal static class PatientInfoBlock
  {
    public const int Offset = 0;

    public const int Length = 528;

    public const char Separator = '#';

    public const int ChecksumLength = 3;

    /// <summary>
    /// Field order in the block; the legacy block ends after Note2.
    /// </summary>
    public static readonly Func<LANDENEXPatient, string>[] Getters =
    {
      p => p.ExternalPatientId, p => p.PatientFirstName, p => p.PatientMiddleName, p => p.PatientLastName,
      p => p.BirthDate, p => p.SiteNumber, p => p.StudyNumber, p => p.Note1, p => p.Note2, p => p.StudyReference
    };

    public static readonly Action<LANDENEXPatient, string>[] Setters =
    {
      (p, v) => p.ExternalPatientId = v, (p, v) => p.PatientFirstName = v, (p, v) => p.PatientMiddleName = v, (p, v) => p.PatientLastName = v,
      (p, v) => p.BirthDate = v, (p, v) => p.SiteNumber = v, (p, v) => p.StudyNumber = v, (p, v) => p.Note1 = v, (p, v) => p.Note2 = v,
      (p, v) => p.StudyReference = v
    };

    public const int LegacyFieldCount = 9;

    /// <summary>
    /// Splits the block's text into its fields, dropping the padding the device or the writer left.
    /// </summary>
    public static IList<string> GetFields(string block)
    {
      var text = (block ?? string.Empty).Replace("\0", string.Empty).Replace("ÿ", string.Empty);
      return text.Split(Separator).ToList();
    }

    /// <summary>
    /// Fills the first fieldCount fields of the patient from the block text.
    /// </summary>
    public static LANDENEXPatient Fill(LANDENEXPatient patientInfo, string block, int fieldCount)
    {
      var patient = patientInfo ?? new LANDENEXPatient();
      var fields = GetFields(block);
      for (int i = 0; i < fieldCount; i++)
      {
        Setters[i](patient, i < fields.Count - 1 ? fields[i] : string.Empty);
      }

      return patient;
    }
  }
}
