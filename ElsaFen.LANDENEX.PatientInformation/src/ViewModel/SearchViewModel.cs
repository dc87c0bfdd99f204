/*
 * Collects patient search criteria, runs the search on OK and then closes, leaving the results and
 * a success flag on the view model. Group choices come from a GroupModel at construction. On OK
 * the criteria are copied into a new GroupModel, whose GetPatientBySearch call receives
 * IsContains. After Close, IsSearch is true only when OK ran the search without throwing, and
 * PatientCollection then holds the returned results.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.PatientInformation.Properties;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.PatientInformation.ViewModel
{
    public class SearchViewModel : ViewModelBase
    {
        bool _isContains;
        /// <summary>
        /// The setter also raises a change for EnableFieldsNotForContains, because that property is
        /// computed from this one and has no setter to raise its own change.
        /// </summary>
        public bool IsContains
        {
            get { return _isContains; }
            set
            {
                _isContains = value;
                NotifyPropertyChange("IsContains");
                NotifyPropertyChange("EnableFieldsNotForContains");
            }
        }

        /// <summary>
        /// Always the opposite of IsContains.
        /// </summary>
        public bool EnableFieldsNotForContains
        {
            get
            {
                return !IsContains;
            }
        }
        public Collection<KeyValuePair<string, string>> GroupCollection { get; set; }

        public bool IsSearch { get; set; }

        /// <summary>
        /// Empty until OK runs, then replaced by the collection the search returns.
        /// </summary>
        public Collection<Patients> PatientCollection { get; set; }

        /// <summary>
        /// Default pair with a null key until a group is chosen; only the key is sent to the
        /// search.
        /// </summary>
        private KeyValuePair<string, string> _groupName;

        public KeyValuePair<string, string> GroupName
        {
            get
            {
                return _groupName;
            }
            set
            {
                SetProperty(ref _groupName, value, () => GroupName);
            }
        }
        string _firstName;

        public string FirstName
            {
            get { return _firstName; }
            set
            {
                SetProperty(ref _firstName, value, () => FirstName);
            }
        }

        string _lastName;

        public string LastName
            {
            get { return _lastName; }
            set
            {
                SetProperty(ref _lastName, value, () => LastName);
            }
        }

        string _middleName;

        public string MiddleName
            {
            get { return _middleName; }
            set
            {
                SetProperty(ref _middleName, value, () => MiddleName);
            }
        }

        string _patientId;

        public string PatientId
            {
            get { return _patientId; }
            set
            {
                SetProperty(ref _patientId, value, () => PatientId);
            }
        }

        DateTime? _testDateFrom;

        public DateTime? TestDateFrom
            {
            get { return _testDateFrom; }
            set
            {
                SetProperty(ref _testDateFrom, value, () => TestDateFrom);
            }
        }

        DateTime? _testDateTo;

        public DateTime? TestDateTo
            {
            get { return _testDateTo; }
            set
            {
                SetProperty(ref _testDateTo, value, () => TestDateTo);
            }
        }

        public RelayCommand OkCommand { get; set; }

        public RelayCommand CancelCommand { get; set; }

        /// <summary>
        /// The backing fields are set directly, so the search starts from empty names and id, no
        /// dates and the default group.
        /// </summary>
        public SearchViewModel()
        {
            IsContains = false;
            GroupModel groupModel = new GroupModel();
            GroupCollection = new Collection<KeyValuePair<string, string>>();
            var groupCollection = groupModel.GetLandenexGroupName();
            // Each group name is converted to a key/value pair through
            // GroupsDto.GetGroupKeyValuePair.
            groupCollection.ToList().ForEach(c => GroupCollection.Add(GroupsDto.GetGroupKeyValuePair(c)));
            PatientCollection = new Collection<Patients>();

            IsSearch = false;
            _groupName = default(KeyValuePair<string, string>);
            _firstName = string.Empty;
            _lastName = string.Empty;
            _middleName = string.Empty;
            _patientId = string.Empty;
            _testDateFrom = default(DateTime?);
            _testDateTo = default(DateTime?);
            OkCommand = new RelayCommand(c =>
            {
                ExecuteOkCommand();
            });
            CancelCommand = new RelayCommand(c =>
            {
                ExecuteCancelCommand();
            });
        }

        /// <summary>
        /// Closes with IsSearch false, which marks that no search was run on this close.
        /// </summary>
        private void ExecuteCancelCommand()
        {
            IsSearch = false;
            RaiseClose(this, new EventArgs());
        }

        /// <summary>
        /// Dates are sent as current-culture text and stay null when unset; names, id and group key
        /// are sent as they are, including empty strings or a null key.
        /// </summary>
        private void ExecuteOkCommand()
        {
            // Model exceptions pass through unchanged and any other exception is wrapped in
            // LANDENEXViewModelException; in both cases IsSearch is not set and Close is not
            // raised.
            try
            {
                GroupModel searchModel = new GroupModel()
                {
                    PatientId = PatientId,
                    FirstName = FirstName,
                    MiddleName = MiddleName,
                    LastName = LastName,
                    GroupName = GroupName.Key,
                    TestDateFrom = TestDateFrom?.ToString(Thread.CurrentThread.CurrentCulture),
                    TestDateTo =  TestDateTo?.ToString(Thread.CurrentThread.CurrentCulture)
                };
                PatientCollection = searchModel.GetPatientBySearch(IsContains);
                IsSearch = true;
                RaiseClose(this, new EventArgs());
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }
    }
}
