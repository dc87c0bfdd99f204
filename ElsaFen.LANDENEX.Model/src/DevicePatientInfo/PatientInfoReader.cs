using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Model.DevicePatientInfo
{
  /// <summary>
  /// Reads a patient block whose last three characters are its checksum.
  /// </summary>
  public class PatientInfoReader : IPatientInfoReader
  {
    /// <summary>
    /// See definition in the interface
    /// </summary>
    public LANDENEXPatient GetPatientInfoFromMonitorConfiguration(LANDENEXPatient patientInfo, string patientInfoWithChecksum)
    {
      string patientInfoText = patientInfoWithChecksum != null && patientInfoWithChecksum.Length > PatientInfoBlock.ChecksumLength
        ? patientInfoWithChecksum.Substring(0, patientInfoWithChecksum.Length - PatientInfoBlock.ChecksumLength)
        : string.Empty;
      return PatientInfoBlock.Fill(patientInfo, patientInfoText, PatientInfoBlock.Getters.Length);
    }
  }
}
