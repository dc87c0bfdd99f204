/*
 * AutoMapper profile that turns a LANDENEXPatient into a NewPatientViewModel. The profile's own
 * constructor arguments are fed into the view model's constructor. Members with differing names
 * are mapped explicitly, the birth-date string is parsed into a nullable date, and the gender
 * string is parsed into GenderEnum. Remaining members follow AutoMapper's same-name convention.
 */
using AutoMapper;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Domain.Patients.Models;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.PatientInformation.ViewModel;
using System;

namespace ElsaFen.LANDENEX.PatientInformation.Maps
{
    public class NewPatientProfile : Profile
    {
        public NewPatientProfile(IPatientModel patientModel, IUser loggedUser, IPhysicianModel physicianModel)
        {
            // Each ForCtorParam name must match a parameter of the NewPatientViewModel
            // constructor. The three instances captured here are handed to every view model this
            // profile creates.
            CreateMap<LANDENEXPatient, NewPatientViewModel>()
                .ForCtorParam("patientModel", opt => opt.MapFrom(p => patientModel))
                .ForCtorParam("loggedUser", opt => opt.MapFrom(p => loggedUser))
                .ForCtorParam("physicianModel", opt => opt.MapFrom(p => physicianModel))
                // Member by member
                .ForMember(viewModel => viewModel.PatientId, map => map.MapFrom(patient => patient.ExternalPatientId))
                .ForMember(viewModel => viewModel.LandenexPatientId, map => map.MapFrom(patient => patient.LandenexPatientID))
                .ForMember(viewModel => viewModel.PatientMidddleName, map => map.MapFrom(patient => patient.PatientMiddleName))
                .ForMember(viewModel => viewModel.SelectedGroup, map => map.MapFrom(patient => GroupsDto.GetGroupKeyValuePair(patient.GroupName)))
                .ForMember(viewModel => viewModel.InsurancStatus, map => map.MapFrom(patient => patient.InsurancStatus))
                .ForMember(viewModel => viewModel.AwakeSystolicLow, map => map.MapFrom(patient => patient.AwakeSystolicLowThreshold))
                .ForMember(viewModel => viewModel.AwakeDiastolicLow, map => map.MapFrom(patient => patient.AwakeDiastolicLowThreshold))
                .ForMember(viewModel => viewModel.AsleepSystolicLow, map => map.MapFrom(patient => patient.AsleepSystolicLowThreshold))
                .ForMember(viewModel => viewModel.AsleepDiastolicLow, map => map.MapFrom(patient => patient.AsleepDiastolicLowThreshold))
                .ForMember(viewModel => viewModel.BirthDate, map => map.MapFrom(patient => GetBirthdate(patient.BirthDate)))
                .ForMember(viewModel => viewModel.Gender, map => map.MapFrom(patient => GetGender(patient.Gender)));
        }

        /// <summary>
        /// Null, empty or whitespace input gives null without calling the parser. Otherwise the
        /// string goes through HelperFunctions.StringToDate.
        /// </summary>
        private static DateTime? GetBirthdate(string birthDate)
        {
            if (!string.IsNullOrWhiteSpace(birthDate))
            {
                // A patient saved without a birth date holds DateTime.MinValue.
                var date = HelperFunctions.StringToDate(birthDate);
                return date == DateTime.MinValue ? (DateTime?)null : date;
            }
            return null;
        }

        /// <summary>
        /// Enum.TryParse matches member names case-sensitively and also accepts numeric strings.
        /// Null, empty or unmatched text fails the parse and yields GenderEnum.Unknown.
        /// </summary>
        private GenderEnum GetGender(string gender)
        {
            GenderEnum genderEnum;
            return !Enum.TryParse(gender, out genderEnum) ? GenderEnum.Unknown : genderEnum;
        }
    }
}
