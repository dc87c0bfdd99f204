/*
 * AutoMapper profile that turns an encrypted patient program into a patient. The program first
 * passes through the decryption action, and five properties whose names differ between the two
 * types are mapped explicitly.
 */
using AutoMapper;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.PatientInformation.Maps
{
  class EncryptedPatientProfile : Profile
  {
    public EncryptedPatientProfile()
    {
      // Members not listed below are left to AutoMapper's same-name matching.
      CreateMap<LANDENEXPatientProgram, LANDENEXPatient>()
          .BeforeMap<DecryptPatientProgramAction>()

          .ForMember(patient => patient.AddressLine1,
              map => { map.MapFrom(program => program.Address1); })
          .ForMember(patient => patient.AddressLine2,
              map => { map.MapFrom(program => program.Address2); })
          .ForMember(patient => patient.AddressLine3,
              map => { map.MapFrom(program => program.Address3); })
          .ForMember(patient => patient.InsurancStatus,
              map => { map.MapFrom(program => program.InsuranceStatus); })
          .ForMember(patient => patient.InsuranceId,
              map => { map.MapFrom(program => program.InsuranceID); })
        ;
    }
  }
}
