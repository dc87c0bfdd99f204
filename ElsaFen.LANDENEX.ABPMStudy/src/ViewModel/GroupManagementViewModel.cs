/*
 * Builds a tree of groups, each holding the patients assigned to it, and lets the user add, rename
 * and delete groups or move checked patients to another group. Each patient in the tree is a
 * SubGroup node that carries only a display name, so a dictionary maps the nodes back to the
 * Patients records they came from. Every command writes through a new GroupModel and then rebuilds
 * the whole tree from the database, which also discards the selection and check state. Add, rename
 * and move open a GroupWindow child window, and the command acts only when the dialog reports OK
 * with a non-blank name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Groups.Models;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.WindowLauncher;
using ElsaFen.LANDENEX.ABPMStudy.View;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// View model of group management: the group tree (groups with their patients); add, rename and delete groups,
    /// move the checked patients to a group.
    /// </summary>
    public class GroupManagementViewModel : ViewModelBase
    {
        private ObservableCollection<MainGroup> m_Groups;
        private MainGroup m_SelectedGroup;
        /// <summary>
        /// Filled by NewSubGroup while the tree is built; the move command resolves the checked
        /// nodes through it to get patient ids.
        /// </summary>
        private readonly Dictionary<SubGroup, Patients> m_SubGroupPatients = new Dictionary<SubGroup, Patients>();

        public GroupManagementViewModel()
        {
            AddGroupCommand = new RelayCommand(p => ExecuteAddGroupCommand());
            RenameGroupCommand = new RelayCommand(p => ExecuteRenameGroupCommand(), p => SelectedGroup != null);
            DeleteGroupCommand = new RelayCommand(p => ExecuteDeleteGroupCommand(), p => SelectedGroup != null);
            // Move is enabled only when a group is selected and at least one patient under it is
            // checked.
            MovePatientsCommand = new RelayCommand(p => ExecuteMovePatientsCommand(), p => SelectedGroup != null && SelectedGroup.SubGroups.Any(s => s.IsSelected));
            CloseCommand = new RelayCommand(p => RaiseClose(this, EventArgs.Empty));
            LoadGroups();
        }

        public RelayCommand AddGroupCommand { get; private set; }

        public RelayCommand RenameGroupCommand { get; private set; }

        public RelayCommand DeleteGroupCommand { get; private set; }

        public RelayCommand MovePatientsCommand { get; private set; }

        public RelayCommand CloseCommand { get; private set; }

        public ObservableCollection<MainGroup> Groups
        {
            get { return m_Groups; }
            private set { SetProperty(ref m_Groups, value, () => Groups); }
        }

        public MainGroup SelectedGroup
        {
            get { return m_SelectedGroup; }
            set { SetProperty(ref m_SelectedGroup, value, () => SelectedGroup); }
        }

        private static string UserId
        {
            // The user id sent with every group change below.
            get { return AuthEngine.Instance.LANDENEXLoggedInUser.UserId; }
        }

        private void LoadGroups()
        {
            var model = new GroupModel();
            // Every patient, with or without a study, under its group.
            var patients = model.GetPatientsByGroup(DefaultGroups.All).ToList();
            // One MainGroup per group name. Patients are matched to a group by name, ignoring
            // case, so a patient whose GroupName is "cardio" appears under "Cardio", and a patient
            // whose group name matches no listed group appears nowhere.
            Groups = new ObservableCollection<MainGroup>(model.GetLandenexGroupName().Select(name => new MainGroup
            {
                MainGroupName = name,
                MainGroupDisplayName = name,
                SubGroups = new ObservableCollection<SubGroup>(patients
                    .Where(p => string.Equals(p.GroupName, name, StringComparison.OrdinalIgnoreCase))
                    .Select(NewSubGroup))
            }));
        }

        private SubGroup NewSubGroup(Patients patient)
        {
            // Join puts a space between the two parts even when one is empty or null, and Trim
            // removes it. For example, last name "Doe" with a null first name gives "Doe".
            var subGroup = new SubGroup { SubGroupName = string.Join(" ", new[] { patient.PatientLastName, patient.PatientFirstName }).Trim() };
            m_SubGroupPatients[subGroup] = patient;
            return subGroup;
        }

        private AddGroupViewModel AskGroupName(string title, string current)
        {
            // IsOk and GroupName are read right after the launch call returns, so the result
            // depends on the dialog having closed by then.
            var addGroup = new AddGroupViewModel { GroupName = current, ExistingGroups = new Collection<string>(Groups.Select(g => g.MainGroupName).ToList()) };
            new ChildWindowLauncherFacade().LaunchChildWindow(title, addGroup, new GroupWindow());
            // Returns null on cancel or a blank name; callers treat null as nothing to do.
            return addGroup.IsOk && !string.IsNullOrWhiteSpace(addGroup.GroupName) ? addGroup : null;
        }

        private void ExecuteAddGroupCommand()
        {
            var title = new LocalizationData("Add_Group", "Add Group", typeof(Properties.Resources));
            var result = AskGroupName(title.Value.ToString(), string.Empty);
            if (result != null)
            {
                // Add sends an empty old name, and the new name goes as entered, without the trim
                // the move path applies.
                new GroupModel().UpdateGroup(GroupOperations.Add, string.Empty, result.GroupName, UserId);
                LoadGroups();
            }
        }

        private void ExecuteRenameGroupCommand()
        {
            var title = new LocalizationData("Rename_Group", "Rename Group", typeof(Properties.Resources));
            var result = AskGroupName(title.Value.ToString(), SelectedGroup.MainGroupName);
            if (result != null)
            {
                // Rename sends the old name, then the new one.
                new GroupModel().UpdateGroup(GroupOperations.Rename, SelectedGroup.MainGroupName, result.GroupName, UserId);
                LoadGroups();
            }
        }

        private void ExecuteMovePatientsCommand()
        {
            var title = new LocalizationData("Move_Patients", "Move to Group", typeof(Properties.Resources));
            // The move dialog is built with the constructor flag and IsShowDropDown set; its
            // GroupName is trimmed before use.
            var moveGroup = new AddGroupViewModel(true) { IsShowDropDown = true };
            new ChildWindowLauncherFacade().LaunchChildWindow(title.Value.ToString(), moveGroup, new GroupWindow());
            if (!moveGroup.IsOk || string.IsNullOrWhiteSpace(moveGroup.GroupName))
            {
                return;
            }

            // Every node in the current tree was registered in the dictionary when the tree was
            // built, so each checked node resolves to its patient.
            var patients = SelectedGroup.SubGroups.Where(s => s.IsSelected).Select(s => m_SubGroupPatients[s]).ToList();
            new GroupModel().MovePatientsToGroup(moveGroup.GroupName.Trim(), new Collection<long>(patients.Select(p => p.Id).ToList()), UserId);
            // One audit entry per moved patient, with the external id and the name as "Last First
            // Middle".
            foreach (var patient in patients)
            {
                LogAudit(ActionType.Modify,
                         AuditableEvent.PatientTransferred,
                         new XElement("AuditBody", new XElement("Patient", new XAttribute("Id", patient.ActualPatientId ?? string.Empty))),
                         patient.ActualPatientId,
                         string.Format("{0} {1} {2}", patient.PatientLastName, patient.PatientFirstName, patient.PatientMiddleName));
            }

            LoadGroups();
        }

        private void ExecuteDeleteGroupCommand()
        {
            // Delete runs without a confirmation prompt and sends the unassigned group's key in
            // the new-name slot.
            new GroupModel().UpdateGroup(GroupOperations.Delete, SelectedGroup.MainGroupName, GroupsDto.Unassigned.Key, UserId);
            LoadGroups();
        }
    }
}
