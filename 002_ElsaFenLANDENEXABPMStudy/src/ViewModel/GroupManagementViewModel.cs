using System;
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.WindowLauncher;
using ElsaFen.LANDENEX.ABPMStudy.View;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// View model of group management: the group tree (groups with their patients); add, rename and delete groups.
    /// </summary>
    public class GroupManagementViewModel : ViewModelBase
    {
        private ObservableCollection<MainGroup> m_Groups;
        private MainGroup m_SelectedGroup;

        public GroupManagementViewModel()
        {
            AddGroupCommand = new RelayCommand(p => ExecuteAddGroupCommand());
            RenameGroupCommand = new RelayCommand(p => ExecuteRenameGroupCommand(), p => SelectedGroup != null);
            DeleteGroupCommand = new RelayCommand(p => ExecuteDeleteGroupCommand(), p => SelectedGroup != null);
            CloseCommand = new RelayCommand(p => RaiseClose(this, EventArgs.Empty));
            LoadGroups();
        }

        public RelayCommand AddGroupCommand { get; private set; }

        public RelayCommand RenameGroupCommand { get; private set; }

        public RelayCommand DeleteGroupCommand { get; private set; }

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
            get { return AuthEngine.Instance.LANDENEXLoggedInUser.UserId; }
        }

        private void LoadGroups()
        {
            var model = new GroupModel();
            var patients = model.GetPatients();
            Groups = new ObservableCollection<MainGroup>(model.GetLandenexGroupName().Select(name => new MainGroup
            {
                MainGroupName = name,
                MainGroupDisplayName = name,
                SubGroups = new ObservableCollection<SubGroup>(patients
                    .Where(p => string.Equals(p.GroupName, name, StringComparison.OrdinalIgnoreCase))
                    .GroupBy(p => p.PatientId)
                    .Select(g => new SubGroup { SubGroupName = string.Join(" ", new[] { g.First().PatientLastName, g.First().PatientFirstName }).Trim() }))
            }));
        }

        private AddGroupViewModel AskGroupName(string title, string current)
        {
            var addGroup = new AddGroupViewModel { GroupName = current, ExistingGroups = new Collection<string>(Groups.Select(g => g.MainGroupName).ToList()) };
            new ChildWindowLauncherFacade().LaunchChildWindow(title, addGroup, new GroupWindow());
            return addGroup.IsOk && !string.IsNullOrWhiteSpace(addGroup.GroupName) ? addGroup : null;
        }

        private void ExecuteAddGroupCommand()
        {
            var title = new LocalizationData("Add_Group", "Add Group", typeof(Properties.Resources));
            var result = AskGroupName(title.Value.ToString(), string.Empty);
            if (result != null)
            {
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
                new GroupModel().UpdateGroup(GroupOperations.Rename, SelectedGroup.MainGroupName, result.GroupName, UserId);
                LoadGroups();
            }
        }

        private void ExecuteDeleteGroupCommand()
        {
            new GroupModel().UpdateGroup(GroupOperations.Delete, SelectedGroup.MainGroupName, string.Empty, UserId);
            LoadGroups();
        }
    }
}
