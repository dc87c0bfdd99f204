using System.Collections.Generic;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// Studies of a patient for the hourly averages comparison.
    /// </summary>
    public interface IHourlyAveragesModel
    {
        IList<PatientStudy> GetPatientStudiesByPatient(long patientId);
    }
}
