/*
 * Dialog state for choosing a patient from a tree of groups, optionally choosing one of that
 * patient's studies, and opening the search, new-patient and delete-data dialogs. The constructor
 * builds five fixed main groups plus one subgroup per stored group name, listens to their
 * IsSelected changes and selects an initial group. Every group change goes through SelectGroup,
 * which reloads PatientCollection and clears the selection. Search results live in an extra group
 * that is added on the first search. The OK and new-patient paths fill SelectedPatient,
 * PatientInformation and IsNewPatient before raising Close, so callers read those, WindowStatus
 * and StudyStatus after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Groups.Models;
using ElsaFen.LANDENEX.Domain.Groups.Services;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.PatientInformation.Properties;
using ElsaFen.LANDENEX.PatientInformation.Services;
using ElsaFen.LANDENEX.PatientInformation.View;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.PatientInformation.ViewModel
{
    /// <summary>
    ///     Select a patient (and one of the patient's studies) from the group tree; search, create or
    ///     delete patient data from here.
    /// </summary>
    public class PatientGroupViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed on to the study and delete-data dialogs.
        /// </summary>
        private readonly long _currentStudyId;
        private readonly long _currentPatientId;
        private readonly PatientGroupsService _patientGroupsService;
        private readonly LocalizationData _localization = new LocalizationData();
        /// <summary>
        /// Stays null until the first search that returns; it is then created once and reused, so
        /// the tree holds at most one search group.
        /// </summary>
        private MainGroup _searchGroup;
        /// <summary>
        /// Starts empty, so showing SearchGroup before any search lists nothing instead of failing
        /// on null.
        /// </summary>
        private Collection<Patients> _searchResults = new Collection<Patients>();
        private ObservableCollection<Patients> _patientCollection;
        private Patients _selectedPatients;
        private Visibility _createNewPatientVisibility = Visibility.Collapsed;
        /// <summary>
        /// Together with _selectedSubGroup, records the last SelectGroup arguments so
        /// ExecuteDeleteCommand can reload the same list.
        /// </summary>
        private DefaultGroups _selectedGroup;
        private string _selectedSubGroup;

        /// <param name="currentStudyId">study open in the main window (0: none); it can't be deleted</param>
        /// <param name="isOpenStudy">open a study: pick a study of the patient and allow deleting patient data</param>
        /// <param name="currentPatientId">patient of the open study, selected in the list when shown</param>
        /// <param name="defaultGroup">group shown first; Default and SearchGroup show the group last chosen</param>
        public PatientGroupViewModel(long currentStudyId, bool isOpenStudy, long currentPatientId, DefaultGroups defaultGroup)
        {
            _currentStudyId = currentStudyId;
            _currentPatientId = currentPatientId;
            SelectStudy = isOpenStudy;
            // Deleting is offered only when opening a study; DeleteCommand's CanExecute also reads
            // this flag.
            IsDeleteEnabled = isOpenStudy;
            PhysicianVisibility = Visibility.Visible;
            PatientRetrieval = PatientRetrievalFlow.GetStudy;
            PatientInformation = new LandenexPatientInformation();
            // Both outcomes start as Cancel and change only when OK, new patient or delete
            // succeeds.
            WindowStatus = PopUpStatus.Cancel;
            StudyStatus = StudyStatus.Cancel;

            // OK needs a row chosen. Delete additionally needs IsDeleteEnabled.
            OkCommand = new RelayCommand(p => ExecuteOkCommand(), p => SelectedPatients != null);
            CancelCommand = new RelayCommand(p => ExecuteCancelCommand());
            SearchCommand = new RelayCommand(p => ExecuteSearchCommand());
            NewPatientCommand = new RelayCommand(p => ExecuteNewPatientCommand());
            DeleteCommand = new RelayCommand(p => ExecuteDeleteCommand(), p => IsDeleteEnabled && SelectedPatients != null);

            var groupModel = new GroupModel();
            // The service is created before SelectInitialGroup, because SelectGroup reads patients
            // through it. It shares the GroupModel that supplies group names and the last selected
            // group.
            _patientGroupsService = new PatientGroupsService(groupModel);
            LoadGroups(groupModel.GetLandenexGroupName());
            SelectInitialGroup(defaultGroup, groupModel);
        }

        public override string HelpId => "00014";

        public ObservableCollection<MainGroup> Groups { get; private set; }

        public ObservableCollection<Patients> PatientCollection
        {
            get { return _patientCollection; }
            set { SetProperty(ref _patientCollection, value, () => PatientCollection); }
        }

        /// <summary>
        ///     The row chosen in the patient list
        /// </summary>
        public Patients SelectedPatients
        {
            get { return _selectedPatients; }
            set { SetProperty(ref _selectedPatients, value, () => SelectedPatients); }
        }

        /// <summary>
        ///     The chosen patient as read from the database when the dialog is confirmed
        /// </summary>
        public LANDENEXPatient SelectedPatient { get; set; }

        public bool SelectStudy { get; set; }

        public bool IsDeleteEnabled { get; set; }

        public Visibility CreateNewPatientVisibility
        {
            get { return _createNewPatientVisibility; }
            set { SetProperty(ref _createNewPatientVisibility, value, () => CreateNewPatientVisibility); }
        }

        /// <summary>
        ///     Whether the new-patient dialog shows the physicians and test reason
        /// </summary>
        public Visibility PhysicianVisibility { get; set; }

        /// <summary>
        ///     The patient read from the monitor or an imported file; a new patient starts from its fields
        /// </summary>
        public LANDENEXPatient ImportLandenexPatient { get; set; }

        public PatientRetrievalFlow PatientRetrieval { get; set; }

        /// <summary>
        ///     True when the patient was created in this dialog
        /// </summary>
        public bool IsNewPatient { get; private set; }

        public LandenexPatientInformation PatientInformation { get; private set; }

        public long CurrentPatientProgramId { get; private set; }

        /// <summary>
        ///     Save when patient data was deleted in this dialog, else Open when a study was chosen, else Cancel
        /// </summary>
        public StudyStatus StudyStatus { get; private set; }

        public RelayCommand OkCommand { get; }

        public RelayCommand CancelCommand { get; }

        public RelayCommand SearchCommand { get; }

        public RelayCommand NewPatientCommand { get; }

        public RelayCommand DeleteCommand { get; }

        private string Translate(string key, string defaultValue)
        {
            return _localization.GetLocalizedValue(key, defaultValue, typeof(Resources));
        }

        private void LoadGroups(IEnumerable<string> groupNames)
        {
            // The "Groups" node must stay last, because the next step takes Groups.Last() as the
            // node that receives the stored group names.
            Groups = new ObservableCollection<MainGroup>
            {
                NewGroup(DefaultGroups.All, Translate("All_Patients", "All Patients")),
                NewGroup(DefaultGroups.Studies, Translate("Patients_With_Studies", "Patients with Studies")),
                NewGroup(DefaultGroups.Worklist, Translate("Worklist", "Worklist")),
                NewGroup(DefaultGroups.Unassigned, Translate("Unassigned", "Unassigned")),
                NewGroup(DefaultGroups.Groups, Translate("Groups", "Groups"))
            };
            var groups = Groups.Last();
            // Stored group names become subgroups, except a name equal to the Unassigned key
            // ignoring case (for example "UNASSIGNED"), which already has its own main node.
            groups.SubGroups = new Collection<SubGroup>(groupNames
                .Where(name => !string.Equals(name, GroupsDto.Unassigned.Key, StringComparison.OrdinalIgnoreCase))
                .Select(name => new SubGroup { SubGroupName = name }).ToList());
            foreach (var subGroup in groups.SubGroups)
            {
                subGroup.PropertyChanged += SubGroup_PropertyChanged;
            }
        }

        private MainGroup NewGroup(DefaultGroups group, string displayName)
        {
            // MainGroupName holds the enum name so MainGroup_PropertyChanged can parse it back;
            // only the display name is localized.
            var mainGroup = new MainGroup { MainGroupName = group.ToString(), MainGroupDisplayName = displayName, IsFocusable = true, SubGroups = new Collection<SubGroup>() };
            mainGroup.PropertyChanged += MainGroup_PropertyChanged;
            return mainGroup;
        }

        private void SelectInitialGroup(DefaultGroups defaultGroup, GroupModel groupModel)
        {
            switch (defaultGroup)
            {
                case DefaultGroups.Default:
                case DefaultGroups.SearchGroup:
                    // The last saved choice is restored as follows. An empty value shows All. A
                    // defined enum name other than Groups, such as "Worklist", shows that group.
                    // Anything else is taken as a subgroup name under Groups. Enum.TryParse also
                    // accepts numbers, so a value like "42" parses but fails IsDefined and is
                    // treated as a subgroup name.
                    var last = groupModel.GetLastSelectedGroup();
                    DefaultGroups lastGroup;
                    if (string.IsNullOrWhiteSpace(last))
                    {
                        SelectGroup(DefaultGroups.All, null);
                    }
                    else if (Enum.TryParse(last, out lastGroup) && Enum.IsDefined(typeof(DefaultGroups), lastGroup) && lastGroup != DefaultGroups.Groups)
                    {
                        SelectGroup(lastGroup, null);
                    }
                    else
                    {
                        SelectGroup(DefaultGroups.Groups, last);
                    }
                    break;
                // AllSites has no list of its own here and shows All.
                case DefaultGroups.AllSites:
                    SelectGroup(DefaultGroups.All, null);
                    break;
                default:
                    SelectGroup(defaultGroup, null);
                    break;
            }

            // The open study's patient is preselected only if it appears in the loaded list. The >
            // 0 test keeps an id of 0, meaning no patient, from matching. Every branch above has
            // called SelectGroup, so PatientCollection is set.
            SelectedPatients = PatientCollection.FirstOrDefault(p => p.Id == _currentPatientId && _currentPatientId > 0);
        }

        private void MainGroup_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var mainGroup = (MainGroup)sender;
            DefaultGroups group;
            // Only a node becoming selected counts. The IsSelected change raised when the previous
            // node is deselected is ignored.
            if (e.PropertyName == nameof(MainGroup.IsSelected) && mainGroup.IsSelected && Enum.TryParse(mainGroup.MainGroupName, out group))
            {
                SelectGroup(group, null);
                // Saving goes through SaveLastSelectedGroup, which skips the search group.
                SaveLastSelectedGroup(mainGroup.MainGroupName);
            }
        }

        private void SubGroup_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var subGroup = (SubGroup)sender;
            if (e.PropertyName == nameof(SubGroup.IsSelected) && subGroup.IsSelected)
            {
                SelectGroup(DefaultGroups.Groups, subGroup.SubGroupName);
                SaveLastSelectedGroup(subGroup.SubGroupName);
            }
        }

        private static void SaveLastSelectedGroup(string name)
        {
            // Search results exist only in this dialog's _searchResults, so their group name is
            // never stored for a later restore.
            if (name != DefaultGroups.SearchGroup.ToString())
            {
                new GroupModel().SaveLastSelectedGroup(name);
            }
        }

        private void SelectGroup(DefaultGroups group, string subGroupName)
        {
            _selectedGroup = group;
            _selectedSubGroup = subGroupName;
            // SearchGroup shows the cached search results. Other groups are queried, with a null
            // subgroup name sent as an empty string.
            var patients = group == DefaultGroups.SearchGroup
                ? _searchResults
                : _patientGroupsService.GetPatientsByGroup(group, subGroupName ?? string.Empty);
            PatientCollection = new ObservableCollection<Patients>(patients);
            // The previous row may not be in the new list, so the selection is cleared. This also
            // disables OK and Delete through their CanExecute.
            SelectedPatients = null;
        }

        private void ExecuteOkCommand()
        {
            if (SelectedPatients == null)
            {
                return;
            }

            if (SelectStudy)
            {
                // The study dialog's results are read right after LaunchChildWindow returns. A
                // cancel, no study, or a PatientProgramId of 0 or less keeps this dialog open.
                var studyDetail = new StudyDetailViewModel(SelectedPatients, _patientGroupsService, StudyStatus.View, _currentStudyId);
                new ChildWindowLauncherFacade().LaunchChildWindow(Translate("Select_Study_Title", "Select Study"), studyDetail, new StudyDetail());
                if (studyDetail.CurrentStudyStatus == StudyStatus.Cancel || studyDetail.SelectedStudy == null || studyDetail.SelectedStudy.PatientProgramId <= 0)
                {
                    return;
                }

                CurrentPatientProgramId = studyDetail.SelectedStudy.PatientProgramId;
                // Save from an earlier delete in this dialog takes precedence over Open, so the
                // caller still learns that data changed.
                if (StudyStatus != StudyStatus.Save)
                {
                    StudyStatus = StudyStatus.Open;
                }
            }

            // SelectedPatient is re-read from the database by the row's LANDENEX id, while
            // PatientInformation takes both ids straight from the list row.
            SelectedPatient = PatientModel.Create().GetPatientByLandenexPatientID(SelectedPatients.Id);
            PatientInformation.LandenexPatientId = SelectedPatients.Id;
            PatientInformation.ExternalPatientId = SelectedPatients.ActualPatientId;
            IsNewPatient = false;
            WindowStatus = PopUpStatus.Ok;
            RaiseClose(this, EventArgs.Empty);
        }

        private void ExecuteCancelCommand()
        {
            WindowStatus = PopUpStatus.Cancel;
            RaiseClose(this, EventArgs.Empty);
        }

        private void ExecuteSearchCommand()
        {
            var search = new SearchViewModel();
            new ChildWindowLauncherFacade().LaunchChildWindow(Translate("Search_Title", "Search Patient"), search, new SearchView());
            if (!search.IsSearch)
            {
                return;
            }

            // A search that returns a null collection shows an empty result group.
            _searchResults = search.PatientCollection ?? new Collection<Patients>();
            if (_searchGroup == null)
            {
                _searchGroup = NewGroup(DefaultGroups.SearchGroup, Translate("Search_Results", "Search Results"));
                Groups.Add(_searchGroup);
            }

            // After a search the list switches to the results and the selection is cleared.
            SelectGroup(DefaultGroups.SearchGroup, null);
        }

        private void ExecuteNewPatientCommand()
        {
            // With an imported patient, the new-patient dialog starts from a mapped copy of its
            // fields. Otherwise it starts empty for the logged-in user.
            var newPatient = ImportLandenexPatient != null
                ? AutoMapperService.Create().Map(ImportLandenexPatient)
                : new NewPatientViewModel(PatientModel.Create(), AuthEngine.Instance.LANDENEXLoggedInUser, new PhysicianModel());
            // The id is reset to 0; the created id is read back afterwards through
            // GetCreatedPatientId.
            newPatient.LandenexPatientId = 0;
            newPatient.PhysicianVisibility = PhysicianVisibility;
            new ChildWindowLauncherFacade().LaunchChildWindow(Translate("NewPatient_Title", "Patient Information"), newPatient, new NewPatient());

            var createdPatientId = newPatient.GetCreatedPatientId();
            // Only an OK close that produced a positive patient id counts as created.
            if (newPatient.PatientWindowStatus != PopUpStatus.Ok || createdPatientId <= 0)
            {
                return;
            }

            IsNewPatient = true;
            PatientInformation = newPatient.PatientInformation;
            SelectedPatient = newPatient.LandenexPatientInformation;
            // The new patient is not in PatientCollection, so a list row is built from the
            // dialog's fields for callers that read SelectedPatients.
            SelectedPatients = new Patients
            {
                Id = createdPatientId,
                ActualPatientId = newPatient.PatientId,
                PatientFirstName = newPatient.PatientFirstName,
                PatientMiddleName = newPatient.PatientMidddleName,
                PatientLastName = newPatient.PatientLastName
            };
            WindowStatus = PopUpStatus.Ok;
            RaiseClose(this, EventArgs.Empty);
        }

        private void ExecuteDeleteCommand()
        {
            var deleteData = new DeletePatientDataViewModel(_patientGroupsService, SelectedPatients, _currentStudyId);
            new ChildWindowLauncherFacade().LaunchChildWindow(Translate("Delete_Patient_Data_Title", "Delete Patient Data"), deleteData, new DeletePatientDataView());
            // A canceled delete leaves StudyStatus and the list unchanged.
            if (deleteData.IsCanceled)
            {
                return;
            }

            // Save stays set for the rest of the dialog, and a later study choice does not lower
            // it to Open.
            StudyStatus = StudyStatus.Save;
            // The id is kept before reloading, since SelectGroup clears SelectedPatients. The row
            // is then found again in the reloaded list, or left null if the patient no longer
            // appears there.
            var selectedId = SelectedPatients.Id;
            SelectGroup(_selectedGroup, _selectedSubGroup);
            SelectedPatients = PatientCollection.FirstOrDefault(p => p.Id == selectedId);
        }
    }
}
