/*
 * Backs a dialog that lets the user pick another study of the current patient, for example to
 * compare it with the study open in this session. The constructor loads the list at once, so the
 * window opens already filled. The OK, Cancel and double-click commands record the outcome in
 * Result and then raise the close event. The caller reads Result and SelectedStudy after the
 * dialog closes. Double-click closes only when a study is selected, while OK closes even with no
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;
namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// This class contains methods for comparing studies.
    /// </summary>
    public class CompareStudyViewModel : ViewModelBase
    {
        #region Private members

        /// <summary>
        /// Bound to the list selection. It stays null until the user picks a row, and the
        /// double-click command checks for that.
        /// </summary>
        private PatientStudy m_SelectedStudy;
        private IList<PatientStudy> m_StudyList;

        #endregion

        #region Public members
        #region Acquire members

        public RelayCommand CancelCommand { get; set; }
        public RelayCommand OkCommand { get; set; }
        public RelayCommand MouseDoubleClickCommand { get; set; }
        /// <summary>
        /// Set by LoadStudyList. It is true only when the patient has at least one study outside
        /// the current program, so the view can tell an empty dialog apart from a filled one.
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Read by the caller once the dialog has closed. It keeps the enum default,
        /// DialogResult.None, until one of the commands assigns it.
        /// </summary>
        public DialogResult Result
        {
            get;
            set;

        }

        public override string HelpId
        {
            get
            {
                return "00026";
            }
        }

        #endregion


        #endregion

        #region Constructor
        public CompareStudyViewModel()
        {
            IsValid = false;
            // The commands ignore their parameter. LoadStudyList runs last, so an exception thrown
            // while loading leaves the constructor, and no view model is created.
            OkCommand = new RelayCommand((p) => ExecuteOKCommand());
            CancelCommand = new RelayCommand((p) => ExecuteCancelCommand());
            MouseDoubleClickCommand = new RelayCommand((p) => ExecuteMouseDoubleClickCommand());
            LoadStudyList();
        }

        #endregion
        #region Methods

        #region  ICommands Methods
        private void ExecuteCancelCommand()
        {
            try
            {
                // Result is assigned before RaiseClose so that whatever handles the close event
                // already sees Cancel.
                Result = DialogResult.Cancel;
                RaiseClose(null, new EventArgs());
            }
            catch (LANDENEXModelException)
            {
                // Model exceptions pass through unchanged; any other exception is wrapped in the
                // view-model exception type.
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }
        #endregion

        #region  Properties
        public PatientStudy SelectedStudy
        {
            get
            {
                return m_SelectedStudy;
            }
            set
            {
                SetProperty(ref m_SelectedStudy, value, () => SelectedStudy);
            }
        }
        #endregion
        #region Private Method
        /// <summary>
        /// This method will execute when you click on  ok command
        /// </summary>
        private void ExecuteOKCommand()
        {
            try
            {
                Result = DialogResult.OK;
                RaiseClose(null, new EventArgs());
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

        #endregion
        /// <summary>
        /// This property will hold the collection of study
        /// </summary>
        public IList<PatientStudy> StudyList
        {
            get
            {
                return m_StudyList;
            }
            set
            {
                SetProperty(ref m_StudyList, value, () => StudyList);
            }
        }
      
        /// <summary>
        /// This method will load the list of study in the current session.
        /// </summary>
        public void LoadStudyList()
        {
            try
            {
                IHourlyAveragesModel iHourlyAveragesModel = new HourlyAveragesModel(); // New instance of model
                // The patient is looked up by LandenexPatientID, but studies are filtered by
                // program. For example, with studies under programs 5 and 7 and program 7 open,
                // only the studies of program 5 remain.
                var id = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientProgramID; // Get Id of patient current session
                StudyList = iHourlyAveragesModel.GetPatientStudiesByPatient(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.LandenexPatientID).ToList()
                    .FindAll(p => p.PatientProgramId != id);
                // The list comes from List.FindAll and is never null here, so Count is always
                // readable.
                IsValid = StudyList.Count > 0;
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

        private void ExecuteMouseDoubleClickCommand()
        {
            // Without a selection, the double-click is ignored and the dialog stays open.
            if (SelectedStudy != null)
            {
                Result = DialogResult.OK;
                RaiseClose(null, new EventArgs());
            }
        }
        #endregion
    }
}
