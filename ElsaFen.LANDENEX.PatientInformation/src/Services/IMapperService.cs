/*
 * Contract for patient mapping. The two Map overloads are chosen by argument type.
 * MapFromEncrypted takes the same program type as Map, so callers choose between them by name.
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
    public interface IMapperService
    {
        LANDENEXPatient MapFromEncrypted(LANDENEXPatientProgram program);
        LANDENEXPatient Map(LANDENEXPatientProgram program);
        NewPatientViewModel Map(LANDENEXPatient patient);
    }
}
