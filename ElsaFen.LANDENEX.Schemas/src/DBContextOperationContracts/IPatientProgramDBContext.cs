/*
 * Contract of the study-saving context. The models (Model) reach the database through it without
 * depending on the Entity Framework contexts of this assembly.
 */
using System;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Model.DBContextOperationContracts
{
    public interface IPatientProgramDBContext
    {
        event EventHandler<RetrieveDataEventArgs> RetrieveDataProgessChanged;
        long SavePatientProgram(LANDENEXPatientProgram landenexPatientProgramRaw, string userId);
        bool AddTimeSlice(LANDENEXTimeSlice newTimeSlice, long patientProgramId);
        bool UpdateTimeSlice(LANDENEXTimeSlice existingTimeSlice, long patientProgramId);
        bool DeleteTimeSlice(LANDENEXTimeSlice existingTimeSlice, long patientProgramId);
        LANDENEXMonitorConfigurationSettings GetPatientMonitorConfiguration(long programId);
    }
}
