using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Model.DevicePatientInfo
{
  /// <summary>
  /// Reads a patient block written without checksum: nine '#'-ended fields, no study reference.
  /// </summary>
  public class LegacyPatientInfoReader : IPatientInfoReader
  {
    /// <summary>
    /// See definition in the interface
    /// </summary>
    public LANDENEXPatient GetPatientInfoFromMonitorConfiguration(LANDENEXPatient patientInfo, string patientInfoWithChecksum)
    {
      var patient = PatientInfoBlock.Fill(patientInfo, patientInfoWithChecksum, PatientInfoBlock.LegacyFieldCount);
      patient.StudyReference = string.Empty;
      return patient;
    }
  }
}
