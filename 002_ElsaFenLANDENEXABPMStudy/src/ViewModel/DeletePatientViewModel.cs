using System;
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Localization;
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
        private readonly long m_OpenPatientId;
        private ObservableCollection<Patients> m_PatientCollection;

        public DeletePatientViewModel(long openPatientId)
        {
            m_OpenPatientId = openPatientId;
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
            var patients = new GroupModel().GetPatients()
                .GroupBy(p => p.PatientId)
                .Select(g => g.First())
                .Where(p => p.PatientId != m_OpenPatientId)
                .Select(p => new Patients
                {
                    Id = p.PatientId,
                    ActualPatientId = p.ExternalPatientId,
                    GroupName = p.GroupName,
                    PatientFirstName = p.PatientFirstName,
                    PatientMiddleName = p.PatientMiddleName,
                    PatientLastName = p.PatientLastName,
                    PatientBirthdate = p.PatientBirthdate,
                    Name = string.Join(" ", new[] { p.PatientLastName, p.PatientFirstName }).Trim()
                });
            PatientCollection = new ObservableCollection<Patients>(patients);
        }

        private void ExecuteDeleteCommand()
        {
            var selected = PatientCollection.Where(p => p.IsSelected && p.Id != m_OpenPatientId).Select(p => p.Id).ToList();
            if (selected.Count == 0)
            {
                return;
            }

            var question = LocalizationManager.Instance().Translate("Delete_Patient_Confirmation", "Are you sure you want to delete the selected patients and their studies?", typeof(Properties.Resources)).ToString();
            if (WpfMessageBox.Show(question, string.Empty, null, WpfMessageBoxButton.YesNo) != WpfMessageBoxResult.Yes)
            {
                return;
            }

            PatientModel.Create().DeletePatient(new Collection<long>(selected));
            LoadPatients();
        }
    }
}
