  /*
   * Converts parsed GDT 6302 and 6311 files into LANDENEXPatient objects by copying patient fields
   * and turning non-string values into text. Birth dates are formatted with the current thread's
   * culture, so the resulting string depends on which thread runs the mapping.
   */
  using System.Threading;

namespace ElsaFen.LANDENEX.Model.Mappers
{
  using ElsaFen.LANDENEX.DataComponents;
  using ElsaFen.LANDENEX.GDTProtocol.GDT6302;
  using ElsaFen.LANDENEX.GDTProtocol.GDT6311;

  public static class LANDENEXPatientMapper
  {
    /// <summary>
    /// Gender, height, weight and insurance status are turned into text with parameterless
    /// ToString, so they follow each type's default formatting.
    /// </summary>
    public static LANDENEXPatient MapFromFile6302(File6302 file)
    {
      var patient = new LANDENEXPatient()
      {
        
        ExternalPatientId = file.Patient.Id, 
        PatientFirstName = file.Patient.FirstName, 
        PatientLastName = file.Patient.Name, 
        BirthDate = file.Patient.BirthDate.ToString(Thread.CurrentThread.CurrentCulture),
        Gender = file.Patient.Gender.ToString(), 
        Height = file.Patient.HeightInCm.ToString(), 
        Weight = file.Patient.WeightInKg.ToString(),
        PostalCode = file.Patient.Residence,
        AddressLine1 = file.Patient.Street,
        InsurancStatus = file.Patient.InsuranceStatus.ToString()
      };
      return patient;
    }

    public static LANDENEXPatient MapFromFile6311(File6311 file)
    {
      // The 6311 birth date is nullable. A missing date gives a null BirthDate instead of failing
      // on Value. Only id, names and birth date are set, so all other patient fields keep their
      // defaults.
      var birthDate = file.Patient.BirthDate != null ? file.Patient.BirthDate.Value.ToString(Thread.CurrentThread.CurrentCulture) : null;
      var patient = new LANDENEXPatient()
      {
        
        ExternalPatientId = file.Patient.Id, 
        PatientFirstName = file.Patient.FirstName, 
        PatientLastName = file.Patient.Name, 
        BirthDate = birthDate
      };
      return patient;
    }
  }
}
