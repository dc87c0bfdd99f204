using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.DeviceCommunication;
using ElsaFen.LANDENEX.Domain.Helpers;

namespace ElsaFen.LANDENEX.Model.DevicePatientInfo
{
  /// <summary>
  /// Writes the patient block (see PatientInfoReader) into the scratchpad of the parameters to
  /// upload, creating the scratchpad when the parameters have none.
  /// </summary>
  public class PatientInfoWriter
  {
    private const int ScratchpadLength = 924;

    public TM250Params WritePatientInfo(MonitorConfigurationParameters monitorConfigurationParameters, TM250Params parameters)
    {
      if (parameters.TO250ScratchpadEx == null)
      {
        parameters.TO250ScratchpadEx = new char[ScratchpadLength];
      }

      var patient = new LANDENEXPatient
      {
        ExternalPatientId = monitorConfigurationParameters.ExternalPatientId,
        PatientFirstName = monitorConfigurationParameters.PatientFirstName,
        PatientMiddleName = monitorConfigurationParameters.PatientMiddleName,
        PatientLastName = monitorConfigurationParameters.PatientLastName,
        BirthDate = monitorConfigurationParameters.BirthDate,
        SiteNumber = monitorConfigurationParameters.SiteNumber,
        StudyNumber = monitorConfigurationParameters.StudyNumber,
        Note1 = monitorConfigurationParameters.Note1,
        Note2 = monitorConfigurationParameters.Note2,
        StudyReference = monitorConfigurationParameters.StudyReference
      };

      // Text that does not fit before the checksum is cut off; a '#' inside a value would end
      // the field early, so it is left out.
      var block = new char[PatientInfoBlock.Length];
      int index = 0;
      foreach (var getter in PatientInfoBlock.Getters)
      {
        foreach (char ch in (getter(patient) ?? string.Empty).Replace(PatientInfoBlock.Separator.ToString(), string.Empty))
        {
          if (index < block.Length - PatientInfoBlock.ChecksumLength - 1)
          {
            block[index++] = ch;
          }
        }

        if (index < block.Length - PatientInfoBlock.ChecksumLength)
        {
          block[index++] = PatientInfoBlock.Separator;
        }
      }

      block = HelperFunctions.CalculateCRC(block, false);
      block.CopyTo(parameters.TO250ScratchpadEx, PatientInfoBlock.Offset);
      return parameters;
    }
  }
}
