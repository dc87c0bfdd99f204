/*
 * Keeps an in-memory list of every patient and answers group queries by filtering that list. The
 * constructor asks IGroupModel once for DefaultGroups.All, and later reads and edits touch only
 * that snapshot, not the model. The remove methods find a patient by external id and take studies
 * or orders out of that patient's own collections, so later Studies and Worklist queries see the
 * change.
 */
using System.Collections.Generic;
using System.Linq;
using ElsaFen.LANDENEX.Domain.Groups.Models;

namespace ElsaFen.LANDENEX.Domain.Groups.Services
{
    using ElsaFen.LANDENEX.DataComponents;

    public class PatientGroupsService
    {
        private readonly IGroupModel _groupModel;
        private readonly List<Patients> _patients;

        public PatientGroupsService(IGroupModel groupModel)
        {
            _groupModel = groupModel;
            // Loaded once here, so patients added elsewhere later appear only if passed to
            // UpdatePatient.
            _patients = _groupModel.GetPatientsByGroup(DefaultGroups.All).ToList();
        }

        public IEnumerable<Patients> GetPatientsByGroup(DefaultGroups defaultGroups, string subGroupName = "")
        {
            switch (defaultGroups)
            {
                case DefaultGroups.All:
                    // Returns the live list itself, so callers see later updates and could change
                    // it.
                    return _patients;
                case DefaultGroups.Groups:
                    // Where is deferred, so each filter reads the list when it is enumerated, not
                    // when it is returned.
                    return _patients.Where(patient => patient.GroupName == subGroupName);
                case DefaultGroups.Studies:
                    return _patients.Where(patient => patient.Studies.Any());
                case DefaultGroups.Unassigned:
                    // Matches the group name against the enum member's text, "Unassigned".
                    return _patients.Where(patient => patient.GroupName == DefaultGroups.Unassigned.ToString());
                case DefaultGroups.Worklist:
                    return _patients.Where(patient => patient.Orders.Any());
                default:
                    // AllPatientsGroup and Custom share values with All and Groups and use those
                    // cases; AllSites, SearchGroup and Default reach here and get an empty list.
                    return new List<Patients>();
            }
        }

        public void RemoveStudiesFromPatientByExternalId(string externalId, IEnumerable<long> studies)
        {
            var patient = GetPatient(externalId);
            // An unknown external id is ignored without error.
            if (patient == null) return;
            foreach (var studyId in studies)
            {
                // Each id removes at most one study, so a repeated id removes a second match if
                // one exists.
                var study = patient.Studies.FirstOrDefault(s => s.PatientProgramId == studyId);
                if (study != null)
                {
                    patient.Studies.Remove(study);
                }
            }
        }

        public void RemoveOrdersFromPatientByExternalId(string externalId, IEnumerable<int> orderIds)
        {
            var patient = GetPatient(externalId);
            if (patient == null) return;

            foreach (var orderId in orderIds)
            {
                var order = patient.Orders.FirstOrDefault(o => o.Id == orderId);
                if (order != null)
                {
                    patient.Orders.Remove(order);
                }
            }
        }

        public void UpdatePatient(Patients patient)
        {
            var index = _patients.FindIndex(p => p.Id == patient.Id);
            // Adds the patient when no entry has its Id, otherwise replaces that entry.
            if (index < 0) _patients.Add(patient);
            else _patients[index] = patient;
        }

        private Patients GetPatient(string externalId)
        {
            return _patients.FirstOrDefault(patient => patient.ActualPatientId == externalId);
        }
    }
}
