using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Model.DevicePatientInfo
{
  /// <summary>
  /// Interface to read the patient information
  /// </summary>
  public interface IPatientInfoReader
  {
    /// <summary>
    /// Gets the patient information from MonitorConfiguration.
    /// </summary>
    /// <param name="patientInfo">The patient information.</param>
    /// <param name="patientInfoWithChecksum">The patient information with checksum.</param>
    LANDENEXPatient GetPatientInfoFromMonitorConfiguration(LANDENEXPatient patientInfo, string patientInfoWithChecksum);
  }
}
