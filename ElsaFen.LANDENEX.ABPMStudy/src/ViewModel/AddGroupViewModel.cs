/*
 * Backs a dialog that collects a new group name and reports the outcome through IsOk. When
 * constructed for adding, it can preload existing group names from GroupModel into Groups, which
 * the view can offer as choices. Ok is enabled once the name has non-whitespace text. On Ok, the
 * name is checked case-insensitively against ExistingGroups, but only when the drop-down is not
 * shown. Ok and Cancel both set IsOk before raising close, so the caller should read IsOk once the
 * dialog has closed.
 */
#region @ Using Directives...

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using ElsaFen.LANDENEX.ABPMStudy.Properties;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;

#endregion

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    internal class AddGroupViewModel : ViewModelBase
    {
        #region @ Fields...

        /// <summary>
        /// Stays null unless the constructor is called with isAdd true and GroupModel returns at
        /// least one name.
        /// </summary>
        private List<string> _groups;

        private bool _isShowDropDown;

        private bool _isFocus;
        #endregion

        #region @ Properties...

        private string _groupName = string.Empty;
        public string GroupName
        {
            get { return _groupName; }
            set { SetProperty(ref _groupName, value, () => GroupName); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is ok.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is ok; otherwise, <c>false</c>.
        /// </value>
        public bool IsOk { get; set; }

        /// <summary>
        /// Ok command.
        /// </summary>
        /// <value>
        /// The ok command.
        /// </value>
        public RelayCommand OkCommand
        {
            // A new RelayCommand is built on every read; its can-execute check keeps Ok disabled
            // while GroupName is empty or whitespace.
            get { return new RelayCommand(command => this.ExecuteOkCommand(), command => this.CanExecuteOkCommand()); }
        }

        public RelayCommand CancelCommand
        {
            get { return new RelayCommand(command => this.ExecuteCancelCommand()); }
        }

        public bool IsShowDropDown
        {
            get { return _isShowDropDown; }
            set
            {
                SetProperty(ref _isShowDropDown, value, () => IsShowDropDown);
            }
        }

        public bool IsFocus
        {
            get { return _isFocus; }
            set
            {
                SetProperty(ref _isFocus, value, () => IsFocus);
            }
        }

        public List<string> Groups
        {
            get { return _groups; }
            set { SetProperty(ref _groups, value, () => Groups); }
        }

        /// <summary>
        /// Filled by the caller; when it is null or empty, Ok accepts any non-empty name without a
        /// duplicate check.
        /// </summary>
        public Collection<string> ExistingGroups { get; set; }

        #endregion

        #region @ CTOR...
        
        /// <summary>
        /// IsFocus starts true so the view can focus the name box as soon as the dialog opens.
        /// </summary>
        public AddGroupViewModel(bool isAdd = false)
        {
            IsFocus = true;
            if (isAdd)
            {
                Collection<string> listLandenexGroups = new GroupModel().GetLandenexGroupName();

                // A null or empty result leaves Groups null rather than an empty list.
                if (listLandenexGroups != null && listLandenexGroups.Count > 0)
                {
                    Groups = new List<string>();
                    listLandenexGroups.ToList().ForEach(c =>
                    {
                        Groups.Add(c);
                    });
                }
            }
        }

        #endregion

        #region @ Methods...

        /// <summary>
        /// Accepts the group name unless it already exists.
        /// </summary>
        private void ExecuteOkCommand()
        {
            // IsFocus is cleared first, so setting it back to true on a duplicate below is a real
            // change the view can react to.
            IsFocus = false;
            if (!string.IsNullOrEmpty(GroupName))
            {
                // The duplicate check runs only when the drop-down is hidden; with the drop-down
                // shown, any non-empty name is accepted.
                if (!IsShowDropDown && ExistingGroups != null && ExistingGroups.Count > 0)
                {
                    // Matching ignores case, so with ExistingGroups holding "Ward A", the name
                    // "ward a" is found as a duplicate, the message is shown and the dialog stays
                    // open with IsOk unchanged.
                    string tempGroupName = ExistingGroups.FirstOrDefault(c => c.Equals(this.GroupName, StringComparison.OrdinalIgnoreCase));
                    if (tempGroupName != null && tempGroupName.Count() > 0)
                    {
                        IsFocus = true;
                        ElsaFen.LANDENEX.MessageBoxDialog.View.WpfMessageBox.Show(string.Format(LocalizationManager.Instance().Translate("Group_Already_Exists", "Group_Already_Exists", typeof(Properties.Resources)), this.GroupName));
                        return;
                    }
                }

                // IsOk is set before RaiseClose so a caller handling the close already sees the
                // accepted result.
                this.IsOk = true;
                this.RaiseClose(null, new EventArgs());
            }
        }

        /// <summary>
        /// Determines whether the ok command can execute.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if a group name has been entered; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecuteOkCommand()
        {
            return !string.IsNullOrWhiteSpace(GroupName);
        }

        /// <summary>
        /// Closes the dialog without accepting.
        /// </summary>
        private void ExecuteCancelCommand()
        {
            this.IsOk = false;
            this.RaiseClose(null, new EventArgs());
        }

        #endregion

        
    }
}
