/*
 * Copies the demographics of the open study's patient program from the shared ABPStudyDataHelper
 * into editable properties and writes them back on save. One button toggles between edit and save:
 * the first press enables the controls, the second saves and disables them, and Cancel reloads the
 * stored values. Saving updates the program object in place and recalculates the age from the
 * birth date. It then stores the patient and records an audit entry of the changed fields. Finally
 * it raises PatientInfoUpdated and calls the export reset callback.
 */
using System;
using System.Globalization;
using System.Xml.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.DifferenceEngine;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// View model of the patient information tab: the patient's details of the open study; Edit unlocks them, Save
    /// writes them into the study and the database and tells the study header.
    /// </summary>
    public class PatientInfoViewModel : ViewModelBase
    {
        /// <summary>
        /// Called at the end of each save.
        /// </summary>
        private readonly Action m_ResetExportButtonState;
        private bool m_IsEnabledControls;
        private string m_EditContent;
        private string m_FirstName;
        private string m_MiddleName;
        private string m_LastName;
        private string m_ExternalPatientId;
        private DateTime? m_BirthDate;
        private string m_Gender;
        private string m_Height;
        private string m_Weight;
        private string m_Race;
        private string m_Address;
        private string m_Phone;

        public PatientInfoViewModel(Action resetExportButtonState)
        {
            m_ResetExportButtonState = resetExportButtonState;
            EditCommand = new RelayCommand(p => ExecuteEditCommand());
            // Cancel is enabled only in edit mode.
            CancelCommand = new RelayCommand(p => ExecuteCancelCommand(), p => IsEnabledControls);
            // Also sets the initial "Edit" caption, since this class computes the caption only in
            // this setter.
            IsEnabledControls = false;
            Load();
        }

        /// <summary>
        /// Raised only after a save, with the name, external id, age and test date as written.
        /// </summary>
        public event Action<PatientInfoEventArgs> PatientInfoUpdated;

        public RelayCommand EditCommand { get; private set; }

        public RelayCommand CancelCommand { get; private set; }

        public bool IsEnabledControls
        {
            get { return m_IsEnabledControls; }
            set
            {
                // The caption is computed before the flag is stored: "Save" in edit mode and
                // "Edit" otherwise, each localized with an English fallback.
                EditContent = value
                    ? LocalizationManager.Instance().Translate("Save_Content", "Save", typeof(Properties.Resources)).ToString()
                    : LocalizationManager.Instance().Translate("Edit_Content", "Edit", typeof(Properties.Resources)).ToString();
                SetProperty(ref m_IsEnabledControls, value, () => IsEnabledControls);
            }
        }

        public string EditContent
        {
            get { return m_EditContent; }
            set { SetProperty(ref m_EditContent, value, () => EditContent); }
        }

        public string FirstName { get { return m_FirstName; } set { SetProperty(ref m_FirstName, value, () => FirstName); } }

        public string MiddleName { get { return m_MiddleName; } set { SetProperty(ref m_MiddleName, value, () => MiddleName); } }

        public string LastName { get { return m_LastName; } set { SetProperty(ref m_LastName, value, () => LastName); } }

        public string ExternalPatientId { get { return m_ExternalPatientId; } set { SetProperty(ref m_ExternalPatientId, value, () => ExternalPatientId); } }

        public DateTime? BirthDate { get { return m_BirthDate; } set { SetProperty(ref m_BirthDate, value, () => BirthDate); } }

        public string Gender { get { return m_Gender; } set { SetProperty(ref m_Gender, value, () => Gender); } }

        public string Height { get { return m_Height; } set { SetProperty(ref m_Height, value, () => Height); } }

        public string Weight { get { return m_Weight; } set { SetProperty(ref m_Weight, value, () => Weight); } }

        public string Race { get { return m_Race; } set { SetProperty(ref m_Race, value, () => Race); } }

        public string Address { get { return m_Address; } set { SetProperty(ref m_Address, value, () => Address); } }

        public string Phone { get { return m_Phone; } set { SetProperty(ref m_Phone, value, () => Phone); } }

        private void Load()
        {
            // With no program loaded, the fields stay null and Save also returns early.
            var program = ABPStudyDataHelper.Instance.LANDENEXPatientProgram;
            if (program == null)
            {
                return;
            }

            FirstName = program.PatientFirstName;
            MiddleName = program.PatientMiddleName;
            LastName = program.PatientLastName;
            ExternalPatientId = program.ExternalPatientID;
            // A blank birth date becomes null instead of being parsed.
            BirthDate = string.IsNullOrWhiteSpace(program.BirthDate) ? (DateTime?)null : program.BirthDate.StringToDate();
            Gender = program.Gender;
            Height = program.Height;
            Weight = program.Weight;
            Race = program.Race;
            Address = program.Address;
            // Only the first phone number is shown and saved.
            Phone = program.Phone1;
        }

        private void ExecuteEditCommand()
        {
            // In edit mode a press saves first and then the toggle leaves edit mode; outside edit
            // mode it only enables the controls. The toggle happens even when Save returns early.
            if (IsEnabledControls)
            {
                Save();
            }

            IsEnabledControls = !IsEnabledControls;
        }

        private void ExecuteCancelCommand()
        {
            // Reloading discards unsaved edits.
            Load();
            IsEnabledControls = false;
        }

        private void Save()
        {
            var program = ABPStudyDataHelper.Instance.LANDENEXPatientProgram;
            if (program == null)
            {
                return;
            }

            // The snapshot taken here, before any field is assigned, is the "before" side of the
            // audit diff below.
            var before = program.Clone();
            program.PatientFirstName = FirstName;
            program.PatientMiddleName = MiddleName;
            program.PatientLastName = LastName;
            program.ExternalPatientID = ExternalPatientId;
            // Stored as a short date string in the current culture; a cleared birth date is stored
            // as an empty string.
            program.BirthDate = BirthDate.HasValue ? BirthDate.Value.ToShortDateString() : string.Empty;
            program.Gender = Gender;
            program.Height = Height;
            program.Weight = Weight;
            program.Race = Race;
            program.Address = Address;
            program.Phone1 = Phone;
            if (BirthDate.HasValue)
            {
                // Age in whole years. For a patient born on 15 June, on 1 March 24 calendar years
                // later, age starts at 24. The birth date is later than today minus 24 years, so
                // the result is 23. Without a birth date, Age keeps its stored value.
                var today = DateTime.Today;
                int age = today.Year - BirthDate.Value.Year;
                program.Age = BirthDate.Value.Date > today.AddYears(-age) ? age - 1 : age;
            }

            // The diff is taken before the save, so the audit describes exactly what is being
            // written.
            XElement diffElement = new CompareObjects().GetDifferenceinXML(before, program.Clone());
            PatientModel.Create().SavePatient(program);
            // When nothing changed, no audit entry is written, but the patient is still saved and
            // the event still raised.
            if (diffElement.HasElements)
            {
                LogAudit(ActionType.Modified,
                         AuditableEvent.PatientDemographicsEdited,
                         new XElement("AuditBody", diffElement),
                         program.ExternalPatientID,
                         string.Format("{0} {1} {2}", program.PatientLastName, program.PatientFirstName, program.PatientMiddleName),
                         program.StudyName,
                         program.StudyNumber);
            }

            PatientInfoUpdated?.Invoke(new PatientInfoEventArgs
            {
                PatientName = string.Join(" ", new[] { FirstName, MiddleName, LastName }).Replace("  ", " ").Trim(),
                ExternalPatientId = ExternalPatientId,
                Age = program.Age.ToString(CultureInfo.CurrentCulture),
                StudyDate = program.TestDate
            });
            m_ResetExportButtonState?.Invoke();
        }
    }
}
