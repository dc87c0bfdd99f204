using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ABPMStudy.Properties;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// class Declaration for StudyDetail View model 
    /// </summary>
    public class StudyDetailViewModel : ViewModelBase
    {

        #region Private Variable

        /// <summary>
        /// Model Class Object
        /// </summary>
        private readonly PatientModel _thePatientModel;

        /// <summary>
        /// Whether To Use Main SEl
        /// </summary>
        private bool _isMainSelected;

        /// <summary>
        /// Field determining the Visibility of Check box
        /// </summary>
        private Visibility _checkBoxVisibility;

        /// <summary>
        /// StudyDetail Collection
        /// </summary>
        private ObservableCollection<PatientStudy> _landenexStudyDetailCollection;

        /// <summary>
        /// Selected Study
        /// </summary>
        private PatientStudy _selectedStudy;

        /// <summary>
        /// Current Study Id
        /// </summary>
        private readonly string _currentStudyId = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the StudyDetailViewModel
        /// </summary>
        /// <exception cref="LANDENEXViewModelException"> Wraps all the exceptions thrown</exception>
        public StudyDetailViewModel()
        {
            //// do nothing
        }

        /// <summary>
        /// Initializes a new instance of the StudyDetailViewModel
        /// </summary>
        /// <exception cref="LANDENEXViewModelException"> Wraps all the exceptions thrown</exception>
        /// <param name="patientsViewModels">Value field</param>
        /// <param name="theStudyStatus">StudyStatus</param>
        /// <param name="CurrentPatientProgramId">CurrentPatientProgramId</param>
        public StudyDetailViewModel(IEnumerable<PatientStudy> patientsViewModels, StudyStatus theStudyStatus, string CurrentPatientProgramId) 
        {
            //// Step 1.Initialize a property LandenexStudyDetailCollection to new instance
            LandenexStudyDetailCollection = new ObservableCollection<PatientStudy>();
            //// Step 2.set Check Box Visibility as Collapsed
            _checkBoxVisibility = Visibility.Collapsed;
            //// Step 3.call private method SetVisibility
            SetVisibility(theStudyStatus);
            //// Step 4.IsMainSelected is False
            IsMainSelected = false;
            //// Step 5.Initialize SelectedStudy as new PatientStudy
            _selectedStudy = new PatientStudy();
            //// Step 6.Initialize _thePatientModel
            _thePatientModel = PatientModel.Create();
            //// Step 7.Initialize _currentStudyId as CurrentPatientProgramId
            _currentStudyId = CurrentPatientProgramId;
            //// Step 8.if patientsViewModels is not null 
            if (patientsViewModels != null && patientsViewModels.Any())
            {
                //// Step 8.1 Add the element from patientsViewModels to LandenexStudyDetailCollection
                patientsViewModels.ToList().ForEach(c => LandenexStudyDetailCollection.Add(c));
                //// Step 8.2 Set first element of LandenexStudyDetailCollection as SelectedStudy
                SelectedStudy = LandenexStudyDetailCollection[0];
            }
            //// Step 9.Check to see if the Status is Detail Collection
            if (theStudyStatus == StudyStatus.StudyDetailCollection)
            {
                //// Step 9.1 set the flag UpdatedByChild to False
                UpdatedByChild = false;
                //// Step 9.2 for each element of LandenexStudyDetailCollection add event SettingsUpdated to Patient_SettingsUpdated method
                foreach (var patients in LandenexStudyDetailCollection)
                {
                    patients.SettingsUpdated += Patient_SettingsUpdated;
                }
            }
            //// Step 10.Initialize an RelayCommand object for DeleteCommand
            DeleteCommand = new RelayCommand((p) => ExecuteDeleteCommand(), (p) => CanExecuteDeleteCommand());

            //// Step 11.Initialize an RelayCommand object for CancelCommand
            CancelCommand = new RelayCommand((p) => ExecuteCancelCommand());

            //// Step 12.Initialize MouseDoubleClickCommand property with relay command object
            MouseDoubleClickCommand = new RelayCommand(p => ExecuteMouseDoubleClickCommand());

            //// Step 13.Initialize GridReturnKeyCommand with RelayCommand object
            GridReturnKeyCommand = new RelayCommand(p => ExecuteGridReturnKeyCommand());
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets LandenexStudyDetailCollection
        /// </summary>
        /// <exception cref="LANDENEXViewModelException"> Wraps all the exceptions thrown</exception>
        public ObservableCollection<PatientStudy> LandenexStudyDetailCollection
        {
            get
            {
                return _landenexStudyDetailCollection;
            }

            set
            {
                SetProperty(ref _landenexStudyDetailCollection, value, () => LandenexStudyDetailCollection);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether updated by child.
        /// </summary>
        /// <exception cref="LANDENEXViewModelException"> Wraps all the exceptions thrown</exception>
        public bool UpdatedByChild { get; set; }

        /// <summary>
        /// Gets or sets CancelCommand
        /// </summary>
        /// <exception cref="LANDENEXViewModelException"> Wraps all the exceptions thrown</exception>
        public RelayCommand CancelCommand { get; set; }
        /// <summary>
        /// Gets or sets DeleteCommand
        /// </summary>
        /// <exception cref="LANDENEXViewModelException"> Wraps all the exceptions thrown</exception>
        public RelayCommand DeleteCommand { get; set; }
      
        /// <summary>
        /// Gets or sets Mouse Double Click Command
        /// </summary>
        /// <exception cref="LANDENEXViewModelException"> Wraps all the exceptions thrown</exception>
        public RelayCommand MouseDoubleClickCommand { get; set; }

        /// <summary>
        /// Gets or sets Grid Return Key Command
        /// </summary>
        /// <exception cref="LANDENEXViewModelException"> Wraps all the exceptions thrown</exception>
        public RelayCommand GridReturnKeyCommand { get; set; }

        /// <summary>
        /// Gets or sets CurrentStudyStatus
        /// </summary>
        /// <exception cref="LANDENEXViewModelException"> Wraps all the exceptions thrown</exception>
        public StudyStatus CurrentStudyStatus { get; set; }

        /// <summary>
        /// Gets or sets SelectedStudy (Selected Study)
        /// </summary>
        /// <exception cref="LANDENEXViewModelException"> Wraps all the exceptions thrown</exception>
        public PatientStudy SelectedStudy
        {
            get
            {
                return _selectedStudy;
            }

            set
            {
                SetProperty(ref _selectedStudy, value, () => SelectedStudy);
            }
        }

        /// <summary>
        /// Gets or sets whether Checkbox is Visible or not
        /// </summary>
        /// <exception cref="LANDENEXViewModelException"> Wraps all the exceptions thrown</exception>
        public Visibility CheckBoxVisibility
        {
            get
            {
                return _checkBoxVisibility;
            }

            set
            {
                SetProperty(ref _checkBoxVisibility, value, () => CheckBoxVisibility);
            }
        }

        /// <summary>
        /// Gets or sets whether Is Main Selected or not
        /// </summary>
        /// <exception cref="LANDENEXViewModelException"> Wraps all the exceptions thrown</exception>
        public bool IsMainSelected
        {
            get
            {
                return _isMainSelected;
            }

            set
            {
                SetProperty(ref _isMainSelected, value, () => IsMainSelected);
                UpdateCollection();
            }
        }
        #endregion

        #region Private Method

        /// <summary>
        /// This method to raise the command changed() evenet from inside the project
        /// as requery suggested event is not raised in case of Delete button
        /// </summary>
        /// <param name="sender">represent sender object of the event</param>
        /// <param name="e">Represent the event argumnet object for the event</param>
        private void Patient_SettingsUpdated(object sender, EventArgs e)
        {
            //// Step 2.Try to Cast Object Sender as PatientStudy 
            var patientStudy = (sender as PatientStudy);

            //// Step 3.If patientStudy is not null and IsStudySelected is false
            if (patientStudy != null)
            {
                if (patientStudy.IsStudySelected == false)
                {
                    //// Step 3.1 set UpdatedByChild to true
                    UpdatedByChild = true;

                    //// Step 3.2 set IsMainSelected to false
                    IsMainSelected = false;

                    //// Step 3.3 Return
                    return;
                }
            }

            //// Step 4.if count of all studies in collection with Is StudySelected  as True is equal count of LandenexStudyDetailCollection
            if (LandenexStudyDetailCollection.Where(c => c.IsStudySelected == true).Count() == LandenexStudyDetailCollection.Count)
            {
                //// Step 4.1 set UpdatedByChild  as True
                UpdatedByChild = true;

                //// Step 4.2 set IsMainSelected  as True
                IsMainSelected = true;
            }
        }

        /// <summary>
        /// This method does Mouse Double Click.
        /// </summary>
        /// <exception cref="LANDENEXViewModelException">
        /// Wraps all the exceptions thrown
        /// </exception>
        private void ExecuteMouseDoubleClickCommand()
        {
            //// Step 1.Call private method ExecuteOkCommand
            ExecuteOkCommand();
        }

        /// <summary>
        /// This method does Grid Return Key Command.
        /// </summary>
        /// <exception cref="LANDENEXViewModelException">
        /// Wraps all the exceptions thrown
        /// </exception>
        private void ExecuteGridReturnKeyCommand()
        {
            //// Step 1.Call private method ExecuteOkCommand
            ExecuteOkCommand();
        }

        /// <summary>
        /// This method does OK Command.
        /// </summary>
        /// <exception cref="LANDENEXViewModelException">
        /// Wraps all the exceptions thrown
        /// </exception>
        private void ExecuteOkCommand()
        {
            //// Step 1.Try to 
            try
            {
                //// Step 1.1 check CurrentStatus
                switch (CurrentStudyStatus)
                {
                    //// Step 1.1.1 case is Study List
                    case StudyStatus.StudyList:
                        //// Step 1.1.1.1 Invoke RaisecLOSE Event
                        RaiseClose(null, new System.EventArgs());
                        break;
                    //// Step 1.1.2 case is Study Detail Collection
                    case StudyStatus.StudyDetailCollection:
                        //// Step 1.1.2.1 Call private method DeleteStudie
                        DeleteStudy();
                        break;
                }
            }
            //// Step 2.Catch LANDENEXModelException 
            catch (LANDENEXModelException)
            {
                //// Step 2.2 Re-Throw the Exception to the Invoker
                throw;
            }
            //// Step 3.Catch Exception
            catch (Exception clrException)
            {
                //// Step 3.2 Send the Wrapped Exception to the Invoker
                throw new LANDENEXViewModelException(clrException);
            }
        }

        /// <summary>
        /// This method Sets Visibility.
        /// </summary>
        /// <param name="theStudyStatus">Illustrate theStudyStatus</param>
        /// <exception cref="System.Exception">Raises exception in case of any error occurs while executing this method</exception>
        private void SetVisibility(StudyStatus theStudyStatus)
        {
            //// Step 1.Try to 
            try
            {
                //// Step 1.1 Check the theStudyStatus
                switch (theStudyStatus)
                {
                    //// Step 1.1.1 Case is StudyList
                    case StudyStatus.StudyList:
                        //// Step 1.1.1.1 set CheckBoxVisibility to Visibility.Collapsed
                        CheckBoxVisibility = Visibility.Collapsed;
                        break;
                    //// Step 1.1.2 Case is StudyDetailCollection
                    case StudyStatus.StudyDetailCollection:
                        //// // Step 1.1.2.1 set CheckBoxVisibility to Visibility.Visible
                        CheckBoxVisibility = Visibility.Visible;
                        break;
                    default:
                        break;
                }

                //// Step 1.2 set CurrentStudyStatus to theStudyStatus
                CurrentStudyStatus = theStudyStatus;
            }
            //// Step 2 Catch exception
            catch (Exception)
            {
                //// Step 2.2 Throw the exception to the Invoker
                throw;
            }
        }

        /// <summary>
        /// This method Executes
        /// Cancel Command.
        /// </summary>
        /// <exception cref="LANDENEXViewModelException">
        /// Wraps all the exceptions thrown
        /// </exception>
        private void ExecuteCancelCommand()
        {
            //// Step 1.Try to 
            try
            {
                //// Step 1.1 Set CurrentStudyStatus as Cancel
                CurrentStudyStatus = StudyStatus.Cancel;

                //// Step 1.2 Invoke RaiseClose Event
                RaiseClose(null, new EventArgs());
            }

            //// Step 2.Catch LANDENEXModelException 
            catch (LANDENEXModelException)
            {
                //// Step 2.2 Re-Throw the Exception to the Invoker
                throw;
            }

            //// Step 3.Catch Exception
            catch (Exception clrException)
            {
                //// Step 3.2 Send the Wrapped Exception to the Invoker
                throw new LANDENEXViewModelException(clrException);
            }
        }

        /// <summary>
        /// This method Can Execute
        /// Delete Command.
        /// </summary>
        /// <returns>True if Delete Command is can execute</returns>
        /// <exception cref="LANDENEXViewModelException">
        /// Wraps all the exceptions thrown
        /// </exception>
        private bool CanExecuteDeleteCommand()
        {
            //// Step 1.Try to 
            try
            {
                //// Step 1.1 check CurrentStudyStatus
                switch (CurrentStudyStatus)
                {
                        //// Step 1.1.1 Case is StudyList
                    case StudyStatus.StudyList:
                        //// Step 1.1.1.1 Return True if SelectedStudy is not null else False
                        return SelectedStudy != null;

                        //// Step 1.1.2 Case is StudyDetailCollection
                    case StudyStatus.StudyDetailCollection:

                        //// Step 1.1.2.1 Get the Enumerable object of LandenexStudyDetailCollection where IsStudySelected as True
                        var foundStudy = LandenexStudyDetailCollection.Where(c => c.IsStudySelected == true);

                        //// Step 1.1.2.2 Return True if foundStudy is not null and any study found else False
                        return foundStudy != null && foundStudy.Any();

                    default:
                        return false;
                }
            }
            //// Step 2.Catch LANDENEXModelException 
            catch (LANDENEXModelException)
            {
                //// Step 2.2 Re-Throw the Exception to the Invoker
                throw;
            }
            //// Step 3.Catch Exception
            catch (Exception clrException)
            {
                //// Step 3.2 Send the Wrapped Exception to the Invoker
                throw new LANDENEXViewModelException(clrException);
            }
        }

        /// <summary>
        /// This method Executes
        /// Delete Command.
        /// </summary>
        /// <exception cref="LANDENEXViewModelException">
        /// Wraps all the exceptions thrown
        /// </exception>
        private void ExecuteDeleteCommand()
        {
            //// Step 1.Call private method ExecuteOkCommand
            ExecuteOkCommand();
        }

        /// <summary>
        /// This method deletes Study.
        /// </summary>
        /// <exception cref="LANDENEXViewModelException">
        /// Wraps all the exceptions thrown
        /// </exception>
        private void DeleteStudy()
        {
            //// Step 1.Try to 
            try
            {
                //// Step 1.1 Initialize LocalizationData object
                var localizationData = new LocalizationData("Study_Detail_Title", "Study Detail", typeof(Resources));

                //// Step 1.2 Get the Enumerable object of LandenexStudyDetailCollection where Patient Program Id is equal to _currentStudyId and IsStudySelected is True 
                var isPatientCurrenStudyId =
                       LandenexStudyDetailCollection.Where(
                           c => c.PatientProgramId.ToString().Equals(_currentStudyId) && c.IsStudySelected.Equals(true));

                //// Step 1.3 if isPatientCurrenStudyId collection is not null and its count is greater than 0
                if (isPatientCurrenStudyId != null && isPatientCurrenStudyId.Count() > 0)
                {
                    //// Step 1.3.1 Show delete message that Study {0} is open,you can not delete the study
                    WpfMessageBox.Show(
                            string.Format(new LocalizationData("Delete_Study", "Study {0} is open,you can not delete the study", typeof(Resources)).Value.ToString(),
                                isPatientCurrenStudyId.FirstOrDefault().StudyNumber), localizationData.Value.ToString());
                    //// Step 1.3.2 Return
                    return;
                }

                //// Step 1.4 Get the Enumerable object of LandenexStudyDetailCollection where Patient Program Id is equal to ComparisionStudyID and IsStudySelected is True 
                var isPatientComparisionStudyId =
                     LandenexStudyDetailCollection.Where(
                         c => c.PatientProgramId == ABPStudyDataHelper.Instance.ComparisionStudyID && c.IsStudySelected.Equals(true));

                //// Step 1.5 if isPatientComparisionStudyId collection is not null and its count is greater than 0
                if (isPatientComparisionStudyId != null && isPatientComparisionStudyId.Count() > 0)
                {
                    //// Step 1.5.1 Get the first study
                    var patientStudy = isPatientComparisionStudyId.FirstOrDefault();
                    if (patientStudy != null)
                    {
                        //// Step 1.5.2 Set IsStudySelected as False
                        patientStudy.IsStudySelected = false;
                    }

                    //// Step 1.5.3 Show message that Study is open in Comparision
                    WpfMessageBox.Show(new LocalizationData("Comparision_Study", "Study is open in Comparision", typeof(Resources)).Value.ToString(), localizationData.Value.ToString());

                    //// Step 1.5.4 Return
                    return;
                }

                //// Step 1.6 Initialize objct of collection that contains patient program id
                var theCollection = new Collection<long>();

                //// Step 1.7 If IsMainSelected
                if (IsMainSelected)
                {
                    //// Step 1.7.1 Add the PatientProgramId in theCollection
                    LandenexStudyDetailCollection.ToList().ForEach(c => theCollection.Add(c.PatientProgramId));
                }
                else
                {
                    //// Step 1.7.2 Add the PatientProgramId where IsStudySelected is True in theCollection
                    LandenexStudyDetailCollection.Where(c => c.IsStudySelected.Equals(true)).ToList().ForEach(c => theCollection.Add(c.PatientProgramId));
                }

                //// Step 1.8 If theCollection is not null and its count is not equal to zero
                if (theCollection.Any())
                {
                    //// Step 1.8.1 Ask for confirmation that About to delete study are you sure?
                    if (WpfMessageBox.Show(string.Format(new LocalizationData("Study_Delete_Confirmation", "About to delete study are you sure?", typeof(Resources)).ToString()), null, null, WpfMessageBoxButton.YesNo) == WpfMessageBoxResult.Yes)
                    {
                        //// Step 1.8.1.1 Delete the Study
                        _thePatientModel.DeleteStudy(theCollection);
                        //// Step 1.8.1.2 Invoke RaiseClose Event
                        RaiseClose(this, new EventArgs());
                    }
                }
            }
            //// Step 2.Catch LANDENEXModelException 
            catch (LANDENEXModelException)
            {
                //// Step 2.2 Re-Throw the Exception to the Invoker
                throw;
            }
            //// Step 3.Catch Exception
            catch (Exception clrException)
            {
                //// Step 3.2 Send the Wrapped Exception to the Invoker
                throw new LANDENEXViewModelException(clrException);
            }
        }

        /// <summary>
        /// This method updates Collection
        /// </summary>
        /// <exception cref="LANDENEXViewModelException">
        /// Wraps all the exceptions thrown
        /// </exception>
        private void UpdateCollection()
        {
            //// Step 1.Try
            try
            {
                //// Step 1.1 If LandenexStudyDetailCollection is not null and LandenexStudyDetailCollection has any element
                if(LandenexStudyDetailCollection != null && LandenexStudyDetailCollection.Any())
                {
                    //// Step 1.1.1 If UpdatedByChild is False
                    if (UpdatedByChild.Equals(false))
                    {
                        //// Step 1.1.2 Set IsStudySelected as IsMainSelected for all items in LandenexStudyDetailCollection
                        LandenexStudyDetailCollection.ToList().ForEach(c => c.IsStudySelected = IsMainSelected);
                    }
                }

                //// Step 1.2 Set UpdatedByChild as False
                UpdatedByChild = false;
            }
            //// Step 2.Catch LANDENEXModelException 
            catch (LANDENEXModelException)
            {
                //// Step 2.2 Re-Throw the Exception to the Invoker
                throw;
            }
            //// Step 3.Catch Exception
            catch (Exception clrException)
            {
                //// Step 3.2 Send the Wrapped Exception to the Invoker
                throw new LANDENEXViewModelException(clrException);
            }
        }

        #endregion
    }
}
