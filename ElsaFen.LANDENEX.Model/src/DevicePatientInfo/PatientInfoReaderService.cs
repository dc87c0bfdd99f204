/*
 * Picks the reader for the patient block of a downloaded monitor configuration and runs it. The
 * block is the first 528 characters of the scratchpad; the checksum validator decides between the
 * current and the legacy reader, and the chosen reader fills a new patient from the same block
 * text.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.DeviceCommunication;
using ElsaFen.LANDENEX.Model.Checksum;

namespace ElsaFen.LANDENEX.Model.DevicePatientInfo
{
  /// <summary>
  /// Reads the patient stored in a downloaded monitor configuration: a block whose checksum
  /// matches goes to the current reader, any other to the legacy reader.
  /// </summary>
  public class PatientInfoReaderService
  {
    private readonly IPatientInfoReaderFactory patientInfoReaderFactory;

    private readonly IChecksumValidator checksumValidator;

    public PatientInfoReaderService(IPatientInfoReaderFactory patientInfoReaderFactory, IChecksumValidator checksumValidator)
    {
      this.patientInfoReaderFactory = patientInfoReaderFactory;
      this.checksumValidator = checksumValidator;
    }

    public static PatientInfoReaderService Create()
    {
      return new PatientInfoReaderService(new PatientInfoReaderFactory(), new ChecksumValidator());
    }

    public LANDENEXPatient GetPatientInfoFromMonitorConfiguration(TM250Params monitorConfiguration)
    {
      var scratchpad = monitorConfiguration.TO250ScratchpadEx;
      // A missing or too short scratchpad gives an empty block, which fails validation and goes to
      // the legacy reader, whose fields all come out empty.
      string block = scratchpad == null || scratchpad.Length < PatientInfoBlock.Offset + PatientInfoBlock.Length
        ? string.Empty
        : new string(scratchpad, PatientInfoBlock.Offset, PatientInfoBlock.Length);

      // Validation sums all but the last three characters, masks the sum to one byte and compares
      // it with those three parsed as hex; a sum of 0x1234 needs "034".
      IPatientInfoReader reader = this.checksumValidator.Validate(block)
        ? this.patientInfoReaderFactory.CreatePatientInfoReader()
        : this.patientInfoReaderFactory.CreateLegacyPatientInfoReader();

      return reader.GetPatientInfoFromMonitorConfiguration(new LANDENEXPatient(), block);
    }
  }
}
