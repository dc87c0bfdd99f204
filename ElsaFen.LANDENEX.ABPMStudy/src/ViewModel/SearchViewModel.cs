/*
 *      Class:      SearchViewModel
 *      Description: This class contain methods which help to search for specific patient.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /*
       <summary>
       This class contain methods which help to search for specific patient.
       <summary>
       <remarks>
       </remarks>
    */

    public class SearchViewModel : ViewModelBase
    {
        #region Private members
        /// <summary>
        /// Only the Key is passed to the search. Until the user chooses a group, this is the
        /// default pair, whose key is null.
        /// </summary>
        private KeyValuePair<string, string> m_GroupName;
        private string m_FirstName;
        private string m_LastName;
        private string m_MiddleName;
        private string m_PatientId;
        private string m_TestDateFrom;
        private string m_TestDateTo;
        #endregion

        #region public members

        #region Acquire members

        /// <summary>
        /// Filled once in the constructor from the groups the model returns. It is not refreshed
        /// afterwards.
        /// </summary>
        public Collection<KeyValuePair<string, string>> GroupCollection { get; set; }
        /// <summary>
        /// True only after the OK command has run the search. The caller checks it after the close
        /// event to decide whether to use PatientCollection.
        /// </summary>
        public bool IsSearch { get; set; }
        /// <summary>
        /// Starts empty and is replaced by the search result when the user presses OK.
        /// </summary>
        public Collection<Patients> PatientCollection { get; set; }
        public KeyValuePair<string, string> GroupName
        {
            get { return m_GroupName; }
            set { SetProperty(ref m_GroupName, value, () => GroupName); }
        }

        public string FirstName
        {
            get { return m_FirstName; }
            set
            {
                SetProperty(ref m_FirstName, value, () => FirstName);
            }
        }

        public string LastName
        {
            get { return m_LastName; }
            set
            {
                SetProperty(ref m_LastName, value, () => LastName);
            }
        }

        public string MiddleName
        {
            get { return m_MiddleName; }
            set
            {
                SetProperty(ref m_MiddleName, value, () => MiddleName);
            }
        }

        public string PatientId
        {
            get { return m_PatientId; }
            set
            {
                SetProperty(ref m_PatientId, value, () => PatientId);
            }
        }

        public string TestDateFrom
        {
            get { return m_TestDateFrom; }
            set
            {
                // Non-empty input is parsed with HelperFunctions.StringToDate and stored again as
                // a short date string in the current culture, so the search always receives one
                // date format. Null or empty input is stored as it is.
                if (!string.IsNullOrEmpty(value))
                {
                    value = HelperFunctions.StringToDate(value).ToShortDateString();
                }
                SetProperty(ref m_TestDateFrom, value, () => TestDateFrom);
            }
        }

        public string TestDateTo
        {
            get { return m_TestDateTo; }
            set
            {
                // Normalized the same way as TestDateFrom: non-empty text becomes a short date
                // string, while null or empty stays unchanged.
                if (!string.IsNullOrEmpty(value)) value = HelperFunctions.StringToDate(value).ToShortDateString();
                SetProperty(ref m_TestDateTo, value, () => TestDateTo);
            }
        }
        public RelayCommand OkCommand { get; set; }
        public RelayCommand CancelCommand { get; set; }
        #endregion
        #endregion

        #region Constructor
        public SearchViewModel()
        {
            // Each group name from the model becomes a key/value pair through
            // GroupsDto.GetGroupKeyValuePair.
            var landenexContinuousModel = new GroupModel();
            GroupCollection = new Collection<KeyValuePair<string, string>>();
            landenexContinuousModel.GetLandenexGroupName().ToList().ForEach(c => { GroupCollection.Add(GroupsDto.GetGroupKeyValuePair(c)); });
            PatientCollection = new Collection<Patients>();
            IsSearch = false;
            // The backing fields are set directly, which bypasses SetProperty and the date parsing
            // in the setters. Text criteria start as empty strings rather than null.
            m_GroupName = new KeyValuePair<string, string>();
            m_FirstName = String.Empty;
            m_LastName = String.Empty;
            m_MiddleName = String.Empty;
            m_PatientId = String.Empty;
            m_TestDateFrom = String.Empty;
            m_TestDateTo = String.Empty;
            OkCommand = new RelayCommand((c) => ExecuteOkCommand());
            CancelCommand = new RelayCommand((c) => ExecuteCancelCommand());
        }
        #endregion
        #region Methods
        /// <summary>
        /// This method will execute when you close the window by clicking on cancel button.
        /// </summary>
        private void ExecuteCancelCommand()
        {
            try
            {
                // Cleared on cancel so that any earlier PatientCollection is not taken as a fresh
                // result.
                IsSearch = false;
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
        /// <summary>
        /// This method will execute when you  click on ok button.
        /// </summary>
        private void ExecuteOkCommand()
        {
            try
            {
                // A new GroupModel carries the current criteria into GetPatientBySearch. Only the
                // selected group's key is sent.
                var landenexContinuousModel = new GroupModel
                {
                    PatientId = PatientId,
                    FirstName = FirstName,
                    MiddleName = MiddleName,
                    LastName = LastName,
                    GroupName = GroupName.Key,
                    TestDateFrom = TestDateFrom,
                    TestDateTo = TestDateTo
                };

                // Load the patient collection.
                PatientCollection = landenexContinuousModel.GetPatientBySearch(false);
                // This is set only after the search returns. If GetPatientBySearch throws,
                // IsSearch stays false and the window stays open.
                IsSearch = true;
                // The view model passes itself as the sender, so the handler can read
                // PatientCollection from the sender.
                RaiseClose(this, new EventArgs());
            }
            catch (LANDENEXModelException)
            {
                // Model exceptions are rethrown as they are; other exceptions are wrapped in
                // LANDENEXViewModelException.
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }
        #endregion
    }
}
