namespace ElsaFen.LANDENEX.Model.DevicePatientInfo
{
  /// <summary>
  /// Factory will create the patient information reader.
  /// </summary>
  public interface IPatientInfoReaderFactory
  {
    /// <summary>
    /// Creates the legacy patient information reader.
    /// </summary>
    /// <returns>PatientInfoReader instance</returns>
    IPatientInfoReader CreateLegacyPatientInfoReader();

    /// <summary>
    /// Creates the patient information reader.
    /// </summary>
    /// <returns>PatientInfoReader instance</returns>
    IPatientInfoReader CreatePatientInfoReader();
  }
}
