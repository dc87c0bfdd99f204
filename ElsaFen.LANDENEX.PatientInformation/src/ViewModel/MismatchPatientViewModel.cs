using System;
using System.Windows;
using ElsaFen.LANDENEX.Domain.Groups.Models;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Domain.Patients.Services;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.PatientInformation.Properties;
using ElsaFen.LANDENEX.PatientInformation.Services;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.WindowLauncher;
using Patients = ElsaFen.LANDENEX.DataComponents.Patients;
using MergeOptions = ElsaFen.LANDENEX.Domain.Patients.Models.MergeOptions;
using LANDENEXPatient = ElsaFen.LANDENEX.DataComponents.LANDENEXPatient;
using ElsaFen.LANDENEX.PatientInformation.View;

namespace ElsaFen.LANDENEX.PatientInformation.ViewModel
{
	/// <summary>
	///     This is the ViewModel for handling imported patient data that does not match the existing database version
	/// </summary>
	public class MismatchPatientViewModel : ViewModelBase
	{
        #region Events, Delegates

        /// <summary>
        ///     This is the event usually used from other ViewModels especially when the ViewModel is launched via popup launcher
        /// </summary>
        public event EventHandler Cancelled;

        #endregion
        #region Properties and Indexers

        /// <summary>
        ///     Status Text when the imported patient and the selected patient are mismatched
        /// </summary>
        public string ImportedPatientText { get; private set; }

        /// <summary>
        ///     Explanation Text of what are the conditions of the mismatched patient are
        /// </summary>
        public string MismatchExplanationText { get; private set; }

        /// <summary>
        ///     Button Text to instruct user to use the imported patient data
        /// </summary>
        public string UsePatientImportedSourceText { get; private set; }

        /// <summary>
        ///     Name of the imported source.
        /// </summary>
        public string ImportedSourceText { get; private set; }

        /// <summary>
        ///     This contains the selected Patient Information
        /// </summary>
        public Patient Patient
        {
            get { return _patient; }
            set { SetProperty(ref _patient, value, () => Patient); }
        }

        /// <summary>
        ///     This is the Command for handling cancel button
        /// </summary>
        public RelayCommand CancelCommand { get; }

        /// <summary>
        ///     This is the Command for handling "create new patient" situations
        /// </summary>
        public RelayCommand CreateNewPatientCommand { get; }

        /// <summary>
        ///     This is the Command for handling when user wants to import different version of the patient
        /// </summary>
        public RelayCommand ImportDifferentPatientCommand { get; }

        /// <summary>
        ///     This is the Command for handling "keep original patient data" situation
        /// </summary>
        public RelayCommand KeepPatientDataCommand { get; }

        /// <summary>
        ///     This is the Command for handling "use imported patient data" situation
        /// </summary>
        public RelayCommand UseImportedPatientCommand { get; }

        /// <summary>
        ///     This is the final patient in the database after the mismatch has been resolved
        /// </summary>
        public LANDENEXPatient MergedPatient { get; private set; }

        /// <summary>
        ///     The selected PatientId from the MismatchPatientView
        /// </summary>
        public long SelectedPatientId { get; private set; }

        /// <summary>
        ///     Gets or sets the imported patient information
        /// </summary>
        public LANDENEXPatient ImportedPatient { get; set; }

        #endregion
        #region Fields

        private readonly IMapperService _mapper;
        private Patient _patient;
        private LANDENEXPatient _patientFromDatabase;

        #endregion

        #region Constructors

        /// <summary>
        ///     This is the constructor for handling imported patient data that does not match the existing database version
        /// </summary>
        public MismatchPatientViewModel(string importedSource, LANDENEXPatient databasePatient, LANDENEXPatient importedPatient, IMapperService mapper)
        {
            LoadTranslations(importedSource);
            _mapper = mapper;
            CancelCommand = new RelayCommand(parameter => ExecuteCancelCommand());
            CreateNewPatientCommand = new RelayCommand(parameter => ExecuteCreateNewPatientCommand());
            ImportDifferentPatientCommand = new RelayCommand(parameter => ExecuteImportDifferentPatientCommand());
            KeepPatientDataCommand = new RelayCommand(parameter => ExecuteMergePatientCommand(MergeOptions.KeepOriginalPatientData));
            UseImportedPatientCommand = new RelayCommand(parameter => ExecuteMergePatientCommand(MergeOptions.UseImportedPatientData));
            _patientFromDatabase = databasePatient;
            Patient = PatientInformation.ViewModel.Patient.MapFromLANDENEXPatient(databasePatient);
            ImportedPatient = importedPatient;
            if (!string.IsNullOrWhiteSpace(importedPatient.BirthDate))
            {
                importedPatient.BirthDate = HelperFunctions.StringToDate(importedPatient.BirthDate).ToShortDateString();
            }
            Cancelled += RaiseClose;
        }

        #endregion
        #region Methods, Private

        /// <summary>
        ///     This function is used to load translations
        /// </summary>
        private void LoadTranslations(string importedSource)
        {
            var localizationData = new LocalizationData();
            var importedPatientText = localizationData.GetLocalizedValue("Imported_Patient",
                "Imported Patient ID matches existing patient in database, however, some information imported from {0} does not match the database version.", typeof(Resources));
            ImportedPatientText = string.Format(importedPatientText, importedSource);
            var mismatchExplanationText = localizationData.GetLocalizedValue("Mismatch_Explanation",
                "Select whether to keep patient information already in the database or overwrite with data imported from the {0}. Other information will be not be saved. Blank fields will be merged when data is saved.",
                typeof(Resources));
            MismatchExplanationText = string.Format(mismatchExplanationText, importedSource);
            var usePatientImportedSourceText = localizationData.GetLocalizedValue("Button_Use_Patient_Imported_Source", "use patient data in {0}", typeof(Resources));
            UsePatientImportedSourceText = string.Format(usePatientImportedSourceText, importedSource);
            ImportedSourceText = importedSource;
        }

        /// <summary>
        ///     This function is used to execute the merge patient command
        /// </summary>
        private void ExecuteMergePatientCommand(MergeOptions mergeOptions)
        {
            var merger = new PatientMergerService();
            MergedPatient = merger.Merge(_patientFromDatabase, ImportedPatient, mergeOptions);
            SelectedPatientId = _patientFromDatabase.LandenexPatientID;
            RaiseClose(this, EventArgs.Empty);
        }

        /// <summary>
        ///     This function is used to execute the import different patient command
        /// </summary>
        private void ExecuteImportDifferentPatientCommand()
        {
            var groupsVM = new PatientGroupViewModel(0, false, 0, DefaultGroups.AllSites)
            {
                SelectStudy = false,
                IsDeleteEnabled = false
            };
            var localizationData = new LocalizationData();
            var title = localizationData.GetLocalizedValue("Group_Window_Title", "Select Patient", typeof(Resources));
            var windowLauncher = new ChildWindowLauncherFacade();
            windowLauncher.LaunchChildWindow(title, groupsVM, new PatientGroupView());
            if (groupsVM.WindowStatus == PopUpStatus.OK)
            {
                Patient = PatientInformation.ViewModel.Patient.MapFromLANDENEXPatient(groupsVM.SelectedPatient);
                _patientFromDatabase = groupsVM.SelectedPatient;
            }
        }

        /// <summary>
        ///     This function is used to execute the create new patient command
        /// </summary>
        private void ExecuteCreateNewPatientCommand()
        {
            var newPatient = _mapper.Map(ImportedPatient);
            newPatient.LandenexPatientId = 0;
            newPatient.PatientId = "";
            newPatient.SelectedGroup = GroupsDto.Unassigned;
            newPatient.PhysicianVisibility = Visibility.Collapsed;
            var localizationData = new LocalizationData();
            var title = localizationData.GetLocalizedValue("NewPatient_Title", "Patient Information", typeof(Resources));
            var windowLauncher = new ChildWindowLauncherFacade();
            windowLauncher.LaunchChildWindow(title, newPatient, new NewPatient());
            if (newPatient.PatientWindowStatus == PopUpStatus.OK)
            {
                SelectedPatientId = newPatient.GetCreatedPatientId();
                RaiseClose(null, EventArgs.Empty);
            }
        }

        /// <summary>
        ///     This function is used to execute the cancel command
        /// </summary>
        private void ExecuteCancelCommand()
        {
            Cancelled?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
