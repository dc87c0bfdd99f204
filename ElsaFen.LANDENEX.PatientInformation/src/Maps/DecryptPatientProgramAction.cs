/*
 * AutoMapper before-map step for the program-to-patient map: it builds one object encrypter from
 * the database encrypter and hands each incoming program to its Decrypt call.
 */
using AutoMapper;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Encrypter.Encrypter;
using ElsaFen.LANDENEX.Encrypter.Factory;

namespace ElsaFen.LANDENEX.PatientInformation.Maps
{
  class DecryptPatientProgramAction : IMappingAction<LANDENEXPatientProgram, LANDENEXPatient>
  {
    readonly IObjectEncrypter encrypter = new ObjectEncrypter(EncrypterFactory.GetDatabaseEncrypter());

    public void Process(LANDENEXPatientProgram source, LANDENEXPatient destination)
    {
      encrypter.Decrypt(source);
    }
  }
}
