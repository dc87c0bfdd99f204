/*
 * Contract of the patient-group context. The models (Model) reach the database through it without
 * depending on the Entity Framework contexts of this assembly.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.Model.DBContextOperationContracts
{
    public interface IGroupDbContext
    {
        bool MovePatientsToGroup(string groupName, Collection<long> patientIdCollection, string userId);
        Collection<LandenexGroupDetail> GetLandenexGroupDetails(bool isRetrieve = false);
        Collection<string> GetLandenexGroupName();
        Collection<LandenexGroupDetail> GetPatients();
        bool UpdateGroup(GroupOperations groupOperation, string oldGroupName, string newGroupName, string userId);
        IEnumerable<LandenexGroupDetail> GetAllPatientsSummary();
    }
}
