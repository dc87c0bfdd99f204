/*
 * Backs a patient entry form. It collects demographic, insurance, group, threshold and physician
 * fields, fills them from a stored patient when an internal id is set, and saves the result
 * through the patient model. The constructor fills the reason and group lists from the patient
 * model, and GetPatient must be called after LandenexPatientId is assigned to prefill the form.
 * Save first checks that the external id is unique. It then builds a LANDENEXPatient record, saves
 * any named physicians, stores the patient and copies the returned internal id into both result
 * objects before raising Close. Cancel closes at once when IsDirty is false and otherwise asks for
 * confirmation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Patients.Models;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.PatientInformation.Properties;
using ElsaFen.LANDENEX.ViewHelper;
using ElsaFen.LANDENEX.ViewModelHelper;
using System.Windows;

namespace ElsaFen.LANDENEX.PatientInformation.ViewModel
{
    public class NewPatientViewModel : ViewModelBase
    {
        /// <summary>
        /// Source for the reason and group lists, the patient lookup, the uniqueness check and the
        /// final save.
        /// </summary>
        private readonly IPatientModel _patientModel;
        private string _addressLine1;
        private string _addressLine2;
        private string _addressLine3;
        /// <summary>
        /// Null means no birth date; SavePatient writes that as DateTime.MinValue text, and
        /// GetPatient ignores that value when loading, so an empty birth date stays empty across a
        /// save and reload.
        /// </summary>
        private DateTime? _birthDate;
        private string _city;
        private string _country;
        private GenderEnum _gender;
        private string _height;
        private string _insurancStatus;
        private string _insuranceId;

        private string _patientFirstName;
        private string _patientId;
        private string _patientLastName;
        private string _patientMidddleName;
        private string _phone1;
        private string _phone2;
        private string _postalCode;
        private string _race;

        private string _state;
        private string _todaysDate;
        private string _weight;
        /// <summary>
        /// The default pair has a null key, which SavePatient replaces with
        /// GroupsDto.Unassigned.Key.
        /// </summary>
        private KeyValuePair<string,string> _selectedGroup;
        private string _selectedReason;

        private PopUpStatus _patientWindowStatus;
        private Visibility _physicianVisibility;
        private readonly IUser _loggedUser;
        /// <summary>
        /// Used only to store physicians that have at least one name part during save.
        /// </summary>
        private readonly IPhysicianModel _physicianModel;
        private LandenexPatientInformation _landenexPatientInformation;

        /// <summary>
        /// The model fields are assigned before GetReasonForTest and LoadGroups run, since both
        /// read _patientModel; the two physician objects are created empty here and, being
        /// get-only, are the same instances read at save time.
        /// </summary>
        public NewPatientViewModel(IPatientModel patientModel, IUser loggedUser, IPhysicianModel physicianModel)
        {
            _patientModel = patientModel;
            _physicianModel = physicianModel;
            _loggedUser = loggedUser;
            PatientInformation = new LandenexPatientInformation();
            InterpretingPhysician = new Physician();
            ReferringPhysician = new Physician();

            _selectedGroup = default(KeyValuePair<string, string>);
            ReasonCollection = new ObservableCollection<string>();

            CancelCommand = new RelayCommand(p =>
            {
                ExecuteCancelCommand();
            });

            // CanSaveExecuteCommand is passed as the command's can-execute check, so Save depends
            // on a last name and an external id being present.
            SaveCommand = new RelayCommand(p =>
            {
                ExecuteSaveCommand();
            }, p => CanSaveExecuteCommand());

            _gender = GenderEnum.None;
            // Today's date is taken in UTC and shown as short date text in the current culture, so
            // near midnight it can differ from the local calendar day.
            _todaysDate = DateTime.UtcNow.ToShortDateString();
            GetReasonForTest();
            LoadGroups();
        }

      

        public override string HelpId { get { return "00075"; } }

        #region Public Property
        /// <summary>
        /// Save writes the physicians and the reason for test only while this is Visible.
        /// </summary>
        public Visibility PhysicianVisibility
        {
            get { return _physicianVisibility; }
            set { SetProperty(ref _physicianVisibility, value, () => PhysicianVisibility); }
        }
        /// <summary>
        /// Set to Ok just before the patient is stored and to Cancel when the form is cancelled.
        /// </summary>
        public PopUpStatus PatientWindowStatus
        {
            get { return _patientWindowStatus; }
            set { SetProperty(ref _patientWindowStatus, value, () => PatientWindowStatus); }
        }

        /// <summary>
        /// Record built by SavePatient; its LandenexPatientID is overwritten with the id returned
        /// by the store, and GetCreatedPatientId reads it from here.
        /// </summary>
        public LANDENEXPatient LandenexPatientInformation { get; set; }

        /// <summary>
        /// Summary filled after save with the internal and external ids, the saved physicians and
        /// the test reason.
        /// </summary>
        public LandenexPatientInformation PatientInformation
        {
            get { return _landenexPatientInformation; }
            set { SetProperty(ref _landenexPatientInformation, value, () => PatientInformation); }
        }

        public RelayCommand CancelCommand { get; set; }

        public RelayCommand SaveCommand { get; set; }

        public ObservableCollection<KeyValuePair<string, string>> GroupCollection { get; set; }

        public ObservableCollection<string> ReasonCollection { get; set; }

        public string SelectedReason
        {
            get { return _selectedReason; }
            set { SetProperty(ref _selectedReason, value, () => SelectedReason); }
        }

        /// <summary>
        /// Internal id of the patient being edited; zero or less means a new patient, and
        /// GetPatient then loads nothing.
        /// </summary>
        public long LandenexPatientId { get; set; }

        /// <summary>
        ///     External Patient Id
        /// </summary>
        public string PatientId
        {
            get { return _patientId; }
            set { SetProperty(ref _patientId, value, () => PatientId); }
        }

        public KeyValuePair<string,string> SelectedGroup
        {
            get { return _selectedGroup; }
            set { SetProperty(ref _selectedGroup, value, () => SelectedGroup); }
        }

        public string TodaysDate
        {
            get { return _todaysDate; }
            set { SetProperty(ref _todaysDate, value, () => TodaysDate); }
        }

        public string PatientFirstName
        {
            get { return _patientFirstName; }
            set { SetProperty(ref _patientFirstName, value, () => PatientFirstName); }
        }

        public string PatientMidddleName
        {
            get { return _patientMidddleName; }
            set { SetProperty(ref _patientMidddleName, value, () => PatientMidddleName); }
        }

        public string PatientLastName
        {
            get { return _patientLastName; }
            set { SetProperty(ref _patientLastName, value, () => PatientLastName); }
        }

        public GenderEnum Gender
        {
            get { return _gender; }
            set { SetProperty(ref _gender, value, () => Gender); }
        }

        public DateTime? BirthDate
        {
            get { return _birthDate; }
            set { SetProperty(ref _birthDate, value, () => BirthDate); }
        }

        public string Height
        {
            get { return _height; }
            set { SetProperty(ref _height, value, () => Height); }
        }

        public string Weight
        {
            get { return _weight; }
            set { SetProperty(ref _weight, value, () => Weight); }
        }

        public string AddressLine1
        {
            get { return _addressLine1; }
            set { SetProperty(ref _addressLine1, value, () => AddressLine1); }
        }

        public string AddressLine2
        {
            get { return _addressLine2; }
            set { SetProperty(ref _addressLine2, value, () => AddressLine2); }
        }

        public string AddressLine3
        {
            get { return _addressLine3; }
            set { SetProperty(ref _addressLine3, value, () => AddressLine3); }
        }

        public string City
        {
            get { return _city; }
            set { SetProperty(ref _city, value, () => City); }
        }

        public string State
        {
            get { return _state; }
            set { SetProperty(ref _state, value, () => State); }
        }

        public string PostalCode
        {
            get { return _postalCode; }
            set { SetProperty(ref _postalCode, value, () => PostalCode); }
        }

        public string Country
        {
            get { return _country; }
            set { SetProperty(ref _country, value, () => Country); }
        }

        public string Phone1
        {
            get { return _phone1; }
            set { SetProperty(ref _phone1, value, () => Phone1); }
        }

        public string Phone2
        {
            get { return _phone2; }
            set { SetProperty(ref _phone2, value, () => Phone2); }
        }

        public string Race
        {
            get { return _race; }
            set { SetProperty(ref _race, value, () => Race); }
        }

        public string InsuranceId
        {
            get { return _insuranceId; }
            set { SetProperty(ref _insuranceId, value, () => InsuranceId); }
        }

        public string InsurancStatus
        {
            get { return _insurancStatus; }
            set { SetProperty(ref _insurancStatus, value, () => InsurancStatus); }
        }

        /// <summary>
        /// Form objects whose name fields feed SavePhysician and GetPhysician.
        /// </summary>
        public Physician InterpretingPhysician { get; }

        public Physician ReferringPhysician { get; }

        public string AssuranceId { get; set; }
        /// <summary>
        /// Low blood-pressure thresholds copied unchanged between the stored record and the form;
        /// null stays null in both directions.
        /// </summary>
        public int? AwakeSystolicLow { get; set; }
        public int? AwakeDiastolicLow { get; set; }
        public int? AsleepSystolicLow { get; set; }
        public int? AsleepDiastolicLow { get; set; }
        public string Bed { get; set; }
        public string Physician { get; set; }
        #endregion

        /// <summary>
        /// Returns 0 until a save has assigned LandenexPatientInformation.
        /// </summary>
        public long GetCreatedPatientId()
        {
            return LandenexPatientInformation?.LandenexPatientID ?? 0;
        }
        /// <summary>
        /// Whitespace-only input counts as empty: a last name of "  " gives false even when a
        /// patient id is set.
        /// </summary>
        private bool CanSaveExecuteCommand()
        {
            string lastName = string.IsNullOrWhiteSpace(PatientLastName) ? string.Empty : PatientLastName.Trim();
            string patientId = string.IsNullOrWhiteSpace(PatientId) ? string.Empty : PatientId.Trim();
            return !string.IsNullOrWhiteSpace(lastName) && !string.IsNullOrWhiteSpace(patientId);
        }

        /// <summary>
        /// When the external id is taken, the message is shown, nothing is stored and the form
        /// stays open.
        /// </summary>
        public void ExecuteSaveCommand()
        {
            if (IsPatientUnique())
            {
                SavePatient();
            }
        }

        private bool IsPatientUnique()
        {
            // The current internal id is passed along with the external id to the model's
            // uniqueness check.
            if (_patientModel.IsExternalPatientIdUnique(LandenexPatientId, PatientId))
            {
                return true;
            }
            LocalizationData localization = new LocalizationData();

            WpfMessageBox.Show(localization.GetLocalizedValue("Patient_Information_ID_Not_Unique_Message", "The chosen identifier is not unique. Chose another identifier.", typeof(Resources)), string.Empty);
            return false;
        }

        /// <summary>
        /// ReasonCollection stays empty when the model returns null or no reasons.
        /// </summary>
        private void GetReasonForTest()
        {
            var reasonsForTest = _patientModel.GetReasonsForTest();
            if (reasonsForTest == null || reasonsForTest.Count <= 0)
            {
                return;
            }
            reasonsForTest.ToList().ForEach(i => ReasonCollection.Add(i));
        }

        private void ExecuteCancelCommand()
        {
            // With IsDirty false the form closes without asking; otherwise only a Yes answer
            // closes it, and any other answer keeps it open with its data.
            if (IsDirty == false)
            {
                _patientWindowStatus = PopUpStatus.Cancel;
                RaiseClose(null, EventArgs.Empty);
                return;
            }
            LocalizationData localization = new LocalizationData();
            string title = localization.GetLocalizedValue("NewPatient_Title", "Patient Information", typeof(Resources));
            if (WpfMessageBox.Show(localization.GetLocalizedValue("Patient_Information_Cancel_Message", "Are you sure you want to cancel?", typeof(Resources)), title, null, WpfMessageBoxButton.YesNo, WpfMessageBoxImage.Question) !=
                WpfMessageBoxResult.Yes)
            {
                return;
            }
            _patientWindowStatus = PopUpStatus.Cancel;
            RaiseClose(null, EventArgs.Empty);
        }


        /// <summary>
        /// Prefills the form from the stored patient with the id in LandenexPatientId; nothing
        /// changes when the id is not positive or no patient is found.
        /// </summary>
        public void GetPatient()
        {
            if (LandenexPatientId <= 0)
            {
                return;
            }
            var temp = _patientModel.GetPatientByLandenexPatientID(LandenexPatientId);
            if (temp == null)
            {
                return;
            }
            PatientId = temp.ExternalPatientId;
            PatientFirstName = temp.PatientFirstName;
            PatientMidddleName = temp.PatientMiddleName;
            PatientLastName = temp.PatientLastName;

            // Text that does not parse under the current culture, or that parses to
            // DateTime.MinValue (what SavePatient writes for no birth date), leaves BirthDate as
            // it was.
            DateTime birthDate;
            if (DateTime.TryParse(temp.BirthDate, Thread.CurrentThread.CurrentCulture, System.Globalization.DateTimeStyles.None, out birthDate) && birthDate != DateTime.MinValue)
            {
                BirthDate = birthDate;
            }
            Height = temp.Height;
            Weight = temp.Weight;
            AddressLine1 = temp.AddressLine1;
            AddressLine2 = temp.AddressLine2;
            AddressLine3 = temp.AddressLine3;
            City = temp.City;
            State = temp.State;
            PostalCode = temp.PostalCode;
            Country = temp.Country;
            Phone1 = temp.Phone1;
            Phone2 = temp.Phone2;
            Race = temp.Race;
            InsuranceId = temp.InsuranceId;
            InsurancStatus = temp.InsurancStatus;

            // The stored group name goes through the same conversion LoadGroups uses, so the
            // loaded group comes out in the same key/value form as the list entries.
            SelectedGroup = GroupsDto.GetGroupKeyValuePair(temp.GroupName);
            GenderEnum gender;
            // Matching ignores letter case; on a failed parse TryParse yields the enum's zero
            // value, and that value is still assigned to Gender.
            Enum.TryParse(temp.Gender, true, out gender);
            Gender = gender;
            AssuranceId = temp.AssuranceId;
            Bed = temp.Bed;
            AwakeSystolicLow = temp.AwakeSystolicLowThreshold;
            AwakeDiastolicLow = temp.AwakeDiastolicLowThreshold;
            AsleepSystolicLow = temp.AsleepSystolicLowThreshold;
            AsleepDiastolicLow = temp.AsleepDiastolicLowThreshold;
            Physician = temp.Physician;
        }

        /// <summary>
        /// Physicians are saved first so their ids go into the record. The patient is stored next,
        /// and the returned id is copied into LandenexPatientInformation and PatientInformation
        /// before Close is raised.
        /// </summary>
        private void SavePatient()
        {
            // A null BirthDate is stored as DateTime.MinValue text in the current culture. A null
            // or empty group key becomes GroupsDto.Unassigned.Key, and any other key is trimmed.
            LANDENEXPatient patient = new LANDENEXPatient
            {
                LandenexPatientID = LandenexPatientId,
                ExternalPatientId = PatientId,
                PatientFirstName = PatientFirstName,
                PatientMiddleName = PatientMidddleName,
                PatientLastName = PatientLastName,
                BirthDate = BirthDate == null
                    ? DateTime.MinValue.ToString(Thread.CurrentThread.CurrentCulture)
                    : BirthDate.Value.ToString(Thread.CurrentThread.CurrentCulture),
                Gender = Gender.ToString(),
                Height = Height,
                Weight = Weight,
                AddressLine1 = AddressLine1,
                AddressLine2 = AddressLine2,
                AddressLine3 = AddressLine3,
                City = City,
                State = State,
                PostalCode = PostalCode,
                Country = Country,
                Phone1 = Phone1,
                Phone2 = Phone2,
                Race = Race,
                InsuranceId = InsuranceId,
                InsurancStatus = InsurancStatus,
                AssuranceId = AssuranceId,
                Bed = Bed,
                Physician = Physician,
                GroupName = string.IsNullOrEmpty(SelectedGroup.Key) ? GroupsDto.Unassigned.Key : SelectedGroup.Key.Trim(),                 
                AwakeSystolicLowThreshold = AwakeSystolicLow,
                AwakeDiastolicLowThreshold = AwakeDiastolicLow,
                AsleepSystolicLowThreshold = AsleepSystolicLow,
                AsleepDiastolicLowThreshold = AsleepDiastolicLow

            };
           
            // A physician with no name parts yields null from SavePhysician and is not sent to the
            // physician model.
            if (PhysicianVisibility.Equals(Visibility.Visible))
            {
                patient.InterpretingPhysician = SavePhysician(InterpretingPhysician);
                patient.ReferringPhysician = SavePhysician(ReferringPhysician);
                patient.ReasonForTest = SelectedReason;
            }
            // Creation time is stored in UTC and the creator is the logged-in user's id.
            patient.PatientCreationDate = DateTime.UtcNow;
            patient.PatientCreatedBy = _loggedUser.UserId;
            // Assigned before the store call so that this same object receives the returned id
            // afterwards.
            LandenexPatientInformation = patient;
            PatientWindowStatus = PopUpStatus.Ok;
            long patientId = CreateNewPatient(patient);
            LandenexPatientInformation.LandenexPatientID = patientId;
            PatientInformation.LandenexPatientId = patientId;
            PatientInformation.ExternalPatientId = PatientId;
            // GetPhysician pairs the stored physician id with the names from the form, or yields
            // null when no physician was saved.
            PatientInformation.InterpretingPhysician = GetPhysician(patient.InterpretingPhysician, InterpretingPhysician);
            PatientInformation.ReferringPhysician = GetPhysician(patient.ReferringPhysician, ReferringPhysician);
            PatientInformation.TestReason = SelectedReason;
            RaiseClose(null, new EventArgs());

        }

        /// <summary>
        /// Returns null without calling the model when first, middle and last names are all null or
        /// empty; a name of a single space counts as present and is saved. The id returned by the
        /// model is kept as text in ID.
        /// </summary>
        private LANDENEXPhysician SavePhysician(Physician physician)
        {
            if (string.IsNullOrEmpty(physician.FirstName) && string.IsNullOrEmpty(physician.MiddleName) && string.IsNullOrEmpty(physician.LastName))
            {
                return null;
            }
            LANDENEXPhysician temp = new LANDENEXPhysician { FirstName = physician.FirstName, MiddleName = physician.MiddleName, LastName = physician.LastName };
            temp.ID = _physicianModel.SavePhysician(temp).ToString();
            return temp;
        }

        private long CreateNewPatient(LANDENEXPatient patient)
        {
            return _patientModel.CreateOrSavePatient(patient);
        }

        /// <summary>
        /// Builds a new object rather than returning savedPhysician, taking ID from the saved
        /// physician and the names from the form object.
        /// </summary>
        private LANDENEXPhysician GetPhysician(LANDENEXPhysician savedPhysician, Physician physician)
        {
            if (savedPhysician == null)
            {
                return null;
            }
            LANDENEXPhysician tempPhysician = new LANDENEXPhysician()
            {
                ID = savedPhysician.ID,
                FirstName = physician.FirstName,
                MiddleName = physician.MiddleName,
                LastName = physician.LastName
            };
            return tempPhysician;
        }
        /// <summary>
        /// Each stored group name is mapped through GroupsDto.GetGroupKeyValuePair, the same
        /// conversion GetPatient applies to SelectedGroup.
        /// </summary>
        private void LoadGroups()
        {
            var groupCollection = _patientModel.GetGroupNames().Select(group => GroupsDto.GetGroupKeyValuePair(@group));
            GroupCollection = new ObservableCollection<KeyValuePair<string, string>>(groupCollection);
        }
    }
}
