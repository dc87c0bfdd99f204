/*
 * Lists every patient except the one whose id the constructor receives, and deletes the checked
 * ones after a Yes/No confirmation. The list is loaded once on construction and loaded again after
 * each delete, so the collection the view binds to is replaced rather than edited in place. A
 * delete passes the ids to the patient model. It then writes an audit entry naming each deleted
 * patient and a log line with the logged-in user's name.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Groups.Models;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// View model of patient management: lists the patients and deletes the checked ones (with their studies) after a
    /// confirmation. The patient of the open study cannot be deleted.
    /// </summary>
    public class DeletePatientViewModel : ViewModelBase
    {
        /// <summary>
        /// The excluded id, used both when the list is loaded and again when the checked patients
        /// are collected for deletion.
        /// </summary>
        private readonly long m_OpenPatientId;
        private ObservableCollection<Patients> m_PatientCollection;

        public DeletePatientViewModel(long openPatientId)
        {
            m_OpenPatientId = openPatientId;
            // Delete is enabled only while at least one listed patient is checked; a null
            // collection counts as none checked.
            DeleteCommand = new RelayCommand(p => ExecuteDeleteCommand(), p => PatientCollection != null && PatientCollection.Any(c => c.IsSelected));
            CancelCommand = new RelayCommand(p => RaiseClose(this, EventArgs.Empty));
            LoadPatients();
        }

        public RelayCommand DeleteCommand { get; private set; }

        public RelayCommand CancelCommand { get; private set; }

        /// <summary>Gets the patients that can be deleted (all but the open study's patient).</summary>
        public ObservableCollection<Patients> PatientCollection
        {
            get { return m_PatientCollection; }
            private set { SetProperty(ref m_PatientCollection, value, () => PatientCollection); }
        }

        private void LoadPatients()
        {
            // For patients with ids 1, 2 and 3 and an open patient id of 2, the list shows 1 and
            // 3.
            var patients = new GroupModel().GetPatientsByGroup(DefaultGroups.All)
                .Where(p => p.Id != m_OpenPatientId);
            PatientCollection = new ObservableCollection<Patients>(patients);
        }

        private void ExecuteDeleteCommand()
        {
            // An empty selection returns before any prompt is shown.
            var selected = PatientCollection.Where(p => p.IsSelected && p.Id != m_OpenPatientId).ToList();
            if (selected.Count == 0)
            {
                return;
            }

            var question = LocalizationManager.Instance().Translate("Delete_Patient_Confirmation", "Are you sure you want to delete the selected patients and their studies?", typeof(Properties.Resources)).ToString();
            // Any answer other than Yes leaves the data untouched.
            if (WpfMessageBox.Show(question, string.Empty, null, WpfMessageBoxButton.YesNo) != WpfMessageBoxResult.Yes)
            {
                return;
            }

            PatientModel.Create().DeletePatient(new Collection<long>(selected.Select(p => p.Id).ToList()));
            // The audit body holds one Patient element per deleted patient, with an empty Id
            // attribute when the external id is null.
            LogAudit(ActionType.Delete,
                     AuditableEvent.PatientsDeleted,
                     new XElement("AuditBody", selected.Select(p => new XElement("Patient", new XAttribute("Id", p.ActualPatientId ?? string.Empty), new XAttribute("Name", p.Name)))));
            // Writes "AppDefault" as the user name when nobody is logged in.
            Log.Instance.Write(LANDENEXEvent.DeletePatient.Description(), AuthEngine.Instance.LANDENEXLoggedInUser != null ? AuthEngine.Instance.LANDENEXLoggedInUser.UserName : "AppDefault");
            // Builds a fresh collection, which drops the deleted patients and clears all check
            // marks.
            LoadPatients();
        }
    }
}
