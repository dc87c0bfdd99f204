namespace ElsaFen.LANDENEX.Model.DevicePatientInfo
{
  /// <summary>
  /// Creates the readers of the monitor's patient block.
  /// </summary>
  public class PatientInfoReaderFactory : IPatientInfoReaderFactory
  {
    /// <summary>
    /// See definition in the interface
    /// </summary>
    public IPatientInfoReader CreateLegacyPatientInfoReader()
    {
      return new LegacyPatientInfoReader();
    }

    /// <summary>
    /// See definition in the interface
    /// </summary>
    public IPatientInfoReader CreatePatientInfoReader()
    {
      return new PatientInfoReader();
    }
  }
}
