/*
 * Puts AutoMapper behind IMapperService with three conversions: an encrypted program to a patient,
 * a plain program to a patient, and a patient to the new-patient view model. Every call builds a
 * fresh configuration and mapper from a single profile, so nothing is cached between calls.
 */
using AutoMapper;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Patients.Models;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.PatientInformation.Maps;
using ElsaFen.LANDENEX.PatientInformation.ViewModel;

namespace ElsaFen.LANDENEX.PatientInformation.Services
{
  public class AutoMapperService : IMapperService
  {
    public readonly IPatientModel _patientModel;
    public readonly IUser _loggedUser;
    public readonly IPhysicianModel _physicianModel;

    /// <summary>
    /// The logged-in user is read once, when the service is created; this instance keeps that user
    /// afterwards.
    /// </summary>
    public static AutoMapperService Create()
    {
      return new AutoMapperService(PatientModel.Create(), AuthEngine.Instance.LANDENEXLoggedInUser, new PhysicianModel());
    }

    public AutoMapperService(IPatientModel patientModel, IUser loggedUser, IPhysicianModel physicianModel)
    {
      _patientModel = patientModel;
      _loggedUser = loggedUser;
      _physicianModel = physicianModel;
    }

    public LANDENEXPatient MapFromEncrypted(LANDENEXPatientProgram program)
    {
      // Unlike Map, this profile runs the decryption action before any member is copied.
      var config = new MapperConfiguration(cfg => cfg.AddProfile<EncryptedPatientProfile>());
      var mapper = config.CreateMapper();
      return mapper.Map<LANDENEXPatient>(program);
    }

    public LANDENEXPatient Map(LANDENEXPatientProgram program)
    {
      var config = new MapperConfiguration(cfg => cfg.AddProfile<PatientProfile>());
      var mapper = config.CreateMapper();
      return mapper.Map<LANDENEXPatient>(program);
    }

    public NewPatientViewModel Map(LANDENEXPatient patient)
    {
      // The profile is added as an instance because it needs the patient model, user and physician
      // model that this service holds.
      var configuration =
        new MapperConfiguration(
            cfg =>
                cfg.AddProfile(new NewPatientProfile(_patientModel, _loggedUser, _physicianModel)));
      var mapper = configuration.CreateMapper();

      return mapper.Map<NewPatientViewModel>(patient);
    }
  }
}
