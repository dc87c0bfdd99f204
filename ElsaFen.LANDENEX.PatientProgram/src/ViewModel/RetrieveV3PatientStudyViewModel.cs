/*
 * Runs one retrieval of a patient study on a background worker, which starts as soon as the view
 * model is constructed. The worker matches the patient in the response built for Patient to a
 * local record through Yes/No prompts and child dialogs, then saves the passed studies under the
 * chosen program id. While each dialog runs on the UI dispatcher, the worker thread blocks on a
 * shared ManualResetEvent, so the matching loop can read the dialog's outcome in order. Progress
 * from the PatientProgramMonitor is mapped onto OperationInProgress and the progress values, and
 * the Cancel command forwards to the monitor. When the worker completes, an audit entry is logged
 * if a program id was produced, RetrieveCompleted and close are raised, and the worker and event
 * are disposed, so each instance serves a single retrieval.
 */
namespace ElsaFen.LANDENEX.PatientProgram.ViewModel
{
    using ElsaFen.LANDENEX.CommonFunctions;
    using ElsaFen.LANDENEX.DataComponents;
    using ElsaFen.LANDENEX.Domain.Groups.Models;
    using ElsaFen.LANDENEX.Domain.Patients.Models;
    using ElsaFen.LANDENEX.Domain.Patients.Services;
    using ElsaFen.LANDENEX.Helper;
    using ElsaFen.LANDENEX.Localization;
    using ElsaFen.LANDENEX.Logger;
    using ElsaFen.LANDENEX.MessageBoxDialog;
    using ElsaFen.LANDENEX.MessageBoxDialog.View;
    using ElsaFen.LANDENEX.Model;
    using ElsaFen.LANDENEX.Model.DevicePatientInfo;
    using ElsaFen.LANDENEX.PatientInformation.ViewModel;
    using ElsaFen.LANDENEX.PatientInformation.View;
    using ElsaFen.LANDENEX.ViewModelHelper;
    using ElsaFen.LANDENEX.WindowLauncher;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Xml.Linq;
    using ElsaFen.LANDENEX.PatientProgram.Properties;
    /// <summary>
    /// ViewModel for Retrieve V3 patient study 
    /// </summary>
    public class RetrieveV3PatientStudyViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Patient Progam object
        /// </summary>
        private readonly PatientProgramMonitor _patientProgramMonitor;

        /// <summary>
        /// The patient service
        /// </summary>
        private readonly PatientService _patientService;

        /// <summary>
        /// The operation in progress
        /// </summary>
        private string operationInProgress;

        /// <summary>
        /// The study discarded
        /// </summary>
        private bool studyDiscarded;

        /// <summary>
        /// The flag to check if patient detials should be got from device
        /// </summary>
        private bool isImportNewPatientInfo;

        /// <summary>
        /// Patient program
        /// </summary>
        private IList<LANDENEXPatientProgram> studies;
        /// <summary>
        /// Blocks the worker thread in both dialog methods until the action dispatched to the UI
        /// thread has run LaunchChildWindow and called Set; each method resets it before
        /// dispatching, and it is disposed when the worker completes.
        /// </summary>
        private readonly ManualResetEvent resetEvent = new ManualResetEvent(false);

        /// <summary>
        /// Created on first use by CancelCommand and then reused, so both delegates are bound once
        /// per instance.
        /// </summary>
        private RelayCommand cancelCommand;

        /// <summary>
        /// The LANDENEX patient information
        /// </summary>
        private LandenexPatientInformation landenexPatientInformation;

        /// <summary>
        /// The worker thread to retrieve data
        /// </summary>
        private readonly BackgroundWorker retrieveDataWorker;
        #endregion Fields

        #region Events

        /// <summary>
        /// Progress changed event will be raised when progress is changed
        /// </summary>
        public event EventHandler<CustomEventArgs> ProgressChanged;

        /// <summary>
        /// Retrieve completed event will be raised when the retrieval has finished
        /// </summary>
        public event EventHandler RetrieveCompleted;
        #endregion Events

        #region Properties

        /// <summary>
        /// Gets or sets the operation in progress
        /// </summary>
        public string OperationInProgress
        {
            get
            {
                return this.operationInProgress;
            }

            set
            {
                // Holds the localized status text; the monitor progress handler writes it,
                // including the translated abort text after a user cancel.
                this.SetProperty(ref this.operationInProgress, value, () => this.OperationInProgress);
            }
        }

        /// <summary>
        /// Gets or sets LandenexPatientInformation to get landenexPatientId and externalPatientId
        /// </summary>
        /// <value>The complete landenex patient information.</value>
        public LandenexPatientInformation LandenexPatientInformation
        {
            get
            {
                return this.landenexPatientInformation;
            }

            set
            {
                // Filled by the patient dialogs, either from the group dialog's PatientInformation
                // or from the new-patient view model before its window opens; completion reads it
                // for the ids in the audit entry.
                this.SetProperty(ref this.landenexPatientInformation, value, () => this.LandenexPatientInformation);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the worker is busy.
        /// </summary>
        public bool IsWorkerBusy { get; set; }

        /// <summary>
        /// Gets or sets the patient
        /// </summary>
        /// <value>The patient.</value>
        public LANDENEXPatient Patient { get; set; }

        /// <summary>
        /// Gets or sets the program id.
        /// </summary>
        /// <value>
        /// The program id.
        /// </value>
        public long ProgramId { get; set; }

        /// <summary>
        /// Gets Help Id
        /// </summary>
        public override string HelpId
        {
            get { return "00009"; }
        }

        /// <summary>
        /// Gets the cancel command to close the pop up.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                // The command can run only while EnableCancel is true, and CancelExecute sets
                // EnableCancel to false.
                if (this.cancelCommand == null)
                {
                    this.cancelCommand = new RelayCommand(
                  p => this.CancelExecute(),
                  p => this.CancelCanExecute());
                }

                return this.cancelCommand;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable cancel].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable cancel]; otherwise, <c>false</c>.
        /// </value>
        public bool EnableCancel { get; set; }
        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RetrieveV3PatientStudyViewModel"/> class.
        /// </summary>
        /// <param name="patient">LANDENEX patient</param>
        /// <param name="studies">list of LANDENEX patient program</param>
        public RetrieveV3PatientStudyViewModel(LANDENEXPatient patient, IList<LANDENEXPatientProgram> studies = null)
        {
            try
            {
                this._patientService = new PatientService(PatientModel.Create());
                // Cancel starts enabled; once CancelExecute clears it, the progress handler
                // suppresses error boxes and treats a "User_Cancel" step as the user's own abort.
                this.EnableCancel = true;
                this._patientProgramMonitor = new PatientProgramMonitor();
                // The completion handler removes this subscription, so monitor progress reaches
                // this view model only for the span of one retrieval.
                this._patientProgramMonitor.RetrieveDataProgessChanged += this.PatientProgramModelRetrieveDataProgessChanged;
                this.Patient = patient;
                // An empty list is left as null, so later checks treat null and empty alike and
                // the save step needs at least one study.
                if (studies != null && studies.Count > 0)
                {
                    this.studies = studies;
                }

                this.retrieveDataWorker = new BackgroundWorker { WorkerSupportsCancellation = true };
                this.retrieveDataWorker.DoWork += this.RetrieveDataFromMonitor;
                this.retrieveDataWorker.RunWorkerCompleted += this.RetrieveDataworker_RunWorkerCompleted;
                // The worker starts inside the constructor and runs on another thread, so handlers
                // attached to ProgressChanged or RetrieveCompleted after construction can miss
                // what the worker raises first.
                this.retrieveDataWorker.RunWorkerAsync();
            }
            catch (LANDENEXModelException)
            {
                // Model exceptions are rethrown unchanged, so only other exceptions get wrapped by
                // the catch below.
                throw;
            }
            catch (Exception ex)
            {
                // Since Patient last Study cannot throw exception to UI hence the exceptions are cathced and wrapped as ViewModelExceptions.                                           
                throw new LANDENEXViewModelException(ex);
            }
        }

        /// <summary>
        /// Only calls CancelAsync on the worker; unlike CancelExecute it does not call the monitor.
        /// </summary>
        public void StopRetrieve()
        {
            this.retrieveDataWorker.CancelAsync();
        }
        #endregion Constructor

        #region EventHandler
        /// <summary>
        /// Retrieve the patient information and patient programs from BP Module
        /// </summary>
        /// <param name="sender"> The sender value</param>
        /// <param name="e">The event arguments</param>
        private void RetrieveDataFromMonitor(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Sets this worker thread's UI culture from the localization model so that texts
                // translated on this thread use the chosen language.
                LocalizationModel localizationModel = new LocalizationModel();
                CultureInfo culture = localizationModel.GetCurrentCulture();
                Thread.CurrentThread.CurrentUICulture = culture;

                // The flag is raised on the worker thread rather than before RunWorkerAsync, so
                // for a short time after construction it can still read false.
                this.IsWorkerBusy = true;
                // Stays 0 until a prompt branch returns a positive id; any value of 0 or less
                // keeps the loop below running.
                long programId = 0;

                PatientInformationResponse patientInformationResponse = this.GetPatientInformation();

                // A null response ends the work with a null result, so the completion handler
                // leaves ProgramId unchanged and writes no audit entry.
                if (patientInformationResponse == null)
                {
                    e.Result = null;
                    return;
                }

                this.studyDiscarded = false;
                // The prompts repeat until a positive id comes back or the user agrees to discard
                // the study. Example: the user answers No, closes the patient list without a
                // choice, then answers No to Discard Study; this returns 0 with studyDiscarded
                // still false, so the same prompt appears again. Closing a prompt without choosing
                // Yes or No also returns 0.
                while (programId <= 0 && !this.studyDiscarded)
                {
                    switch (patientInformationResponse.ResponseCode)
                    {
                        case PatientInformationResponseCode.NoMatchingPatientFound:
                            programId = this.NoPatientFound(patientInformationResponse);
                            break;
                        case PatientInformationResponseCode.OneMatchingPatientFound:
                            programId = this.OnePatientFound(patientInformationResponse);
                            break;
                        default:
                            // Any other response code reaches the general catch and is wrapped as
                            // a LANDENEXViewModelException; the worker then hands it to the
                            // completion handler as e.Error.
                            throw new NotSupportedException();
                    }
                }

                // A loop that ended by discard leaves programId at 0 when no patient was chosen,
                // and saving is then skipped.
                if (programId != 0)
                {
                    ImportModel importModel = new ImportModel();
                    // Without studies nothing is saved and e.Result stays unset, so completion
                    // writes no audit entry and leaves ProgramId unchanged.
                    if (this.studies != null && this.studies.Count > 0)
                    {
                        // Display Saving Patient Study                                      
                        string savingPatientStudyMessage = LocalizationManager.Instance().Translate("Saving_Patient_Study", "Saving_Patient_Study", typeof(Resources));
                        // The event is raised directly on the worker thread with a null sender, so
                        // its handlers run on that thread.
                        this.OnProgressChanged(new CustomEventArgs { Result = true, Message = savingPatientStudyMessage });
                        // The import flag goes to the save as the last prompt or dialog set it.
                        // Only a true return sets the result, and clearing studies afterwards
                        // stops the same studies from being saved again.
                        if (importModel.SavePatientProgramData(programId, this.studies, this.isImportNewPatientInfo))
                        {
                            e.Result = programId;
                            this.studies = null;
                        }
                    }
                }

                // The flag is cleared only when the method finishes normally; an exception leaves
                // it as the dialogs set it.
                this.isImportNewPatientInfo = false;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Since Patient last Study cannot throw exception to UI hence the exceptions are cathced and wrapped as ViewModelExceptions.                
                throw new LANDENEXViewModelException(ex);
            }
        }

        /// <summary>
        /// If the found record has a positive id, asks whether it is the right patient; otherwise
        /// asks whether this is a new patient. Yes sets the import flag and opens the
        /// patient-information dialog through CreatePatient, with the first study's fields applied.
        /// No opens the patient list. Any other answer returns 0, so the caller's loop asks again.
        /// </summary>
        private long NoPatientFound(PatientInformationResponse patientInformationResponse)
        {
            string message;
            var localizationData = new LocalizationData();
            if (patientInformationResponse.FoundPatient.LandenexPatientID > 0)
            {
                // The localized template gets the first, middle and last name and the external id
                // as format arguments 0 to 3. A literal backslash-n in the resource text becomes a
                // real line break before formatting.
                message = string.Format(localizationData.GetLocalizedValue("RIGHT_PATIENT",
                            "IS_THIS_RIGHT_PATIENT",
                            typeof(Resources)).Replace(@"\n", "\n"),
                            patientInformationResponse.FoundPatient.PatientFirstName,
                            patientInformationResponse.FoundPatient.PatientMiddleName,
                            patientInformationResponse.FoundPatient.PatientLastName,
                            patientInformationResponse.FoundPatient.ExternalPatientId);
            }
            else
            {
                message = localizationData.GetLocalizedValue("IS_THIS_NEW_PATIENT", "IS_THIS_NEW_PATIENT", typeof(Resources));
            }

            WpfMessageBoxResult result = WpfMessageBox.Show(message,
                   null,
                   null,
                   WpfMessageBoxButton.YesNo,
                   WpfMessageBoxImage.None);

            switch (result)
            {
                case WpfMessageBoxResult.Yes:
                    this.isImportNewPatientInfo = true;
                    return this.CreatePatient(patientInformationResponse);
                case WpfMessageBoxResult.No:
                    this.isImportNewPatientInfo = false;
                    return this.SelectPatientFromPatientList(patientInformationResponse);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Shows the same right-patient prompt as NoPatientFound, but clears the import flag first.
        /// So Yes opens the patient-information dialog for the found record without study fields,
        /// and No goes to the patient list.
        /// </summary>
        private long OnePatientFound(PatientInformationResponse patientInformationResponse)
        {
            this.isImportNewPatientInfo = false;
            var patient = patientInformationResponse.FoundPatient;
            var localizationData = new LocalizationData();
            long programId;
            WpfMessageBoxResult result = WpfMessageBox.Show(string.Format(localizationData.GetLocalizedValue("RIGHT_PATIENT",
                               "IS_THIS_RIGHT_PATIENT",
                               typeof(Resources)).Replace(@"\n", "\n"),
                               patient.PatientFirstName,
                               patient.PatientMiddleName,
                               patient.PatientLastName,
                               patient.ExternalPatientId),
                   null,
                   null,
                   WpfMessageBoxButton.YesNo,
                   WpfMessageBoxImage.None);

            switch (result)
            {
                case WpfMessageBoxResult.Yes:
                    programId = this.CreatePatient(patientInformationResponse);
                    break;
                case WpfMessageBoxResult.No:
                    programId = this.SelectPatientFromPatientList(patientInformationResponse);
                    break;
                default:
                    // Closing the prompt gives 0, which makes the caller's loop ask again.
                    programId = 0;
                    break;
            }

            return programId;
        }

        private void OnProgressChanged(CustomEventArgs eventArgs)
        {
            // Handlers get a null sender and must take everything they need from the event
            // arguments.
            this.ProgressChanged?.Invoke(null, eventArgs);
        }

        private PatientInformationResponse GetPatientInformation()
        {
            // The response is built from Patient; RetrieveDataFromMonitor calls this once per run,
            // before its prompt loop.
            var response = new PatientInformationResponseBuilder().GetResponse(this.Patient);
            return response;
        }

        /// <summary>
        /// Opens the patient list. Without a selection it offers to discard and returns the
        /// non-positive id, so the loop either ends on discard or asks again. With a selection, the
        /// chosen id goes into the found patient, and unless the list dialog created a new patient,
        /// CreatePatient then opens the patient-information dialog for that record.
        /// </summary>
        private long SelectPatientFromPatientList(PatientInformationResponse patientInformationResponse)
        {
            long programId = this.SelectPatientFromPatientList();
            if (programId <= 0)
            {
                if (this.DiscardStudy())
                {
                    this.retrieveDataWorker.CancelAsync();
                }
                return programId;
            }

            // The patient-information dialog loads its record by this id, so overwriting it makes
            // the dialog show the patient picked from the list rather than the matched one.
            patientInformationResponse.FoundPatient.LandenexPatientID = programId;
            // The flag was just set from the list dialog's IsNewPatient, so a patient created in
            // that dialog is returned directly without a second dialog.
            if (!this.isImportNewPatientInfo)
            {
                programId = this.CreatePatient(patientInformationResponse);
            }
            return programId;
        }

        /// <summary>
        /// Returns the dialog's id when it is positive. Otherwise it offers to discard: if refused
        /// it returns 0 so the loop asks again; if accepted it requests worker cancellation and
        /// returns the non-positive id, and the loop ends on studyDiscarded.
        /// </summary>
        private long CreatePatient(PatientInformationResponse patientInformationResponse)
        {
            long programId = this.CreateNewPatient(patientInformationResponse.FoundPatient);
            if (programId <= 0)
            {
                if (!this.DiscardStudy())
                {
                    return 0;
                }

                this.retrieveDataWorker.CancelAsync();
            }
            return programId;
        }

        /// <summary>
        /// Must run off the UI thread, as it does on the worker. It dispatches the group dialog to
        /// the UI dispatcher and then blocks on resetEvent; on the UI thread that wait would keep
        /// the dispatched action from ever running.
        /// </summary>
        private long SelectPatientFromPatientList()
        {
            long programId = 0;

            // The event stays signaled after an earlier dialog's Set, so without this reset the
            // wait below would return at once, before this dialog has run.
            this.resetEvent.Reset();
            PatientGroupViewModel patientGroupViewModel = new PatientGroupViewModel(0, false, 0, default(DefaultGroups))
            {
                SelectStudy = false,
                IsDeleteEnabled = false,
                CreateNewPatientVisibility = Visibility.Visible
            };

            // Only the first study prefills the import patient offered in the list dialog; any
            // other studies are not read here.
            if (this.studies != null && this.studies.Count > 0)
            {
                patientGroupViewModel.ImportLandenexPatient = new LANDENEXPatient();
                patientGroupViewModel.PatientRetrieval = PatientRetrievalFlow.SelectPatientDialog;
                LANDENEXPatientProgram patientProgram = this.studies[0];
                patientGroupViewModel.ImportLandenexPatient.ExternalPatientId = patientProgram.ExternalPatientID;
                patientGroupViewModel.ImportLandenexPatient.PatientFirstName = patientProgram.PatientFirstName;
                patientGroupViewModel.ImportLandenexPatient.PatientMiddleName = patientProgram.PatientMiddleName;
                patientGroupViewModel.ImportLandenexPatient.PatientLastName = patientProgram.PatientLastName;
                if (!string.IsNullOrWhiteSpace(patientProgram.BirthDate))
                {
                    // BirthDate must hold text that long.Parse accepts; anything else throws and
                    // ends the run as a view-model exception. The number is converted by
                    // BPDataConverter and formatted with this thread's CurrentCulture.
                    long programBirthDate = long.Parse(patientProgram.BirthDate);
                    patientGroupViewModel.ImportLandenexPatient.BirthDate =
                        BPDataConverter.GetDateTimeWithRespectToReference(programBirthDate).ToString(Thread.CurrentThread.CurrentCulture);
                }

                patientGroupViewModel.ImportLandenexPatient.AddressLine1 = patientProgram.Address1;
                patientGroupViewModel.ImportLandenexPatient.AddressLine2 = patientProgram.Address2;
                patientGroupViewModel.ImportLandenexPatient.AddressLine3 = patientProgram.Address3;
                patientGroupViewModel.ImportLandenexPatient.City = patientProgram.City;
                patientGroupViewModel.ImportLandenexPatient.State = patientProgram.State;
                patientGroupViewModel.ImportLandenexPatient.Country = patientProgram.Country;
                patientGroupViewModel.ImportLandenexPatient.PostalCode = patientProgram.PostalCode;
                patientGroupViewModel.ImportLandenexPatient.Phone1 = patientProgram.Phone1;
                patientGroupViewModel.ImportLandenexPatient.Phone2 = patientProgram.Phone2;
                patientGroupViewModel.ImportLandenexPatient.GroupName = patientProgram.GroupName;
                patientGroupViewModel.ImportLandenexPatient.Race = patientProgram.Race;
                patientGroupViewModel.ImportLandenexPatient.InsuranceId = patientProgram.InsuranceID;
                patientGroupViewModel.ImportLandenexPatient.InsurancStatus = patientProgram.InsuranceStatus;
                patientGroupViewModel.ImportLandenexPatient.Height = patientProgram.Height;
                patientGroupViewModel.ImportLandenexPatient.Weight = patientProgram.Weight;
                patientGroupViewModel.ImportLandenexPatient.AssuranceId = patientProgram.AssuranceId;
                patientGroupViewModel.ImportLandenexPatient.Bed = patientProgram.Bed;
                patientGroupViewModel.ImportLandenexPatient.AwakeSystolicLowThreshold = patientProgram.AwakeSystolicLowThreshold;
                patientGroupViewModel.ImportLandenexPatient.AwakeDiastolicLowThreshold = patientProgram.AwakeDiastolicLowThreshold;
                patientGroupViewModel.ImportLandenexPatient.AsleepSystolicLowThreshold = patientProgram.AsleepSystolicLowThreshold;
                patientGroupViewModel.ImportLandenexPatient.AsleepDiastolicLowThreshold = patientProgram.AsleepDiastolicLowThreshold;
                patientGroupViewModel.ImportLandenexPatient.Physician = patientProgram.Physician;
            }

            patientGroupViewModel.PhysicianVisibility = Visibility.Collapsed;

            LocalizationData localizationData = new LocalizationData(
                "Group_Window_Title",
                "Select Patient",
                typeof(Resources));

            // IsNewPatient and PatientInformation are copied inside the dispatched action after
            // LaunchChildWindow returns and before Set releases the worker.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                ChildWindowLauncherFacade facade = new ChildWindowLauncherFacade();
                var title = localizationData.Value.ToString();
                facade.LaunchChildWindow(title, patientGroupViewModel, new PatientGroupView());
                this.isImportNewPatientInfo = patientGroupViewModel.IsNewPatient;
                this.LandenexPatientInformation = patientGroupViewModel.PatientInformation;
                this.resetEvent.Set();
            }));
            this.resetEvent.WaitOne();

            // An id comes back only when the window closed with OK and a record with a positive Id
            // was selected; every other outcome returns 0.
            if (patientGroupViewModel.WindowStatus == PopUpStatus.OK)
            {
                if (patientGroupViewModel.SelectedPatients != null && patientGroupViewModel.SelectedPatients.Id > 0)
                {
                    programId = patientGroupViewModel.SelectedPatients.Id;
                }
            }

            return programId;
        }

        /// <summary>
        /// Stores the answer in studyDiscarded, which ends the prompt loop, and also returns it;
        /// only Yes counts as discard, so closing the box keeps the study.
        /// </summary>
        private bool DiscardStudy()
        {
            LocalizationData localizationData = new LocalizationData();
            WpfMessageBoxResult result1 = WpfMessageBox.Show(
                localizationData.GetLocalizedValue("Discard_Study", "Discard Study?", typeof(Resources)),
                null,
                null,
                WpfMessageBoxButton.YesNo,
                WpfMessageBoxImage.None);

            this.studyDiscarded = result1 == WpfMessageBoxResult.Yes;
            return this.studyDiscarded;
        }

        /// <summary>
        /// Returns 0 without opening a dialog when the patient service reports the record as in use
        /// for the patient being retrieved. Otherwise it loads the record into a
        /// NewPatientViewModel, overlays the first study's fields when importing new patient info,
        /// runs the dialog on the UI dispatcher while this thread waits, and returns the id the
        /// dialog reports.
        /// </summary>
        private long CreateNewPatient(LANDENEXPatient patient)
        {
            LocalizationData localizationData = new LocalizationData();
            // The null and positive-id checks guard only this in-use test; the load below reads
            // the patient's fields directly, so patient must not be null.
            if (patient != null && patient.LandenexPatientID > 0 && this._patientService.IsPatientInUse(patient.LandenexPatientID, this.Patient.LandenexPatientID))
            {
                this.WindowStatus = PopUpStatus.Cancel;
                WpfMessageBox.Show(
                    localizationData.GetLocalizedValue("Patient_In_Use_Message", "Study for this patient is currently in use. Please try again later", typeof(Resources)),
                    null,
                    null,
                    WpfMessageBoxButton.OK,
                    WpfMessageBoxImage.None);

                return 0;
            }

            // Reset before dispatching for the same reason as in SelectPatientFromPatientList: a
            // leftover signal would release the wait early.
            this.resetEvent.Reset();
            NewPatientViewModel newPatientViewModel = CreateNewPatienViewModelThenLoadFromDatabase(patient);

            // Study fields replace the loaded values only when new patient info is being imported
            // and at least one study exists; only the first study is read.
            if (this.isImportNewPatientInfo && this.studies != null && this.studies.Count > 0)
            {
                LANDENEXPatientProgram patientProgram = this.studies[0];
                if (patientProgram != null)
                {
                    // BirthDate is cleared first, so a study with a blank birth date leaves the
                    // field empty instead of keeping the loaded date.
                    newPatientViewModel.BirthDate = null;
                    string programBirthDate = patientProgram.BirthDate;
                    if (!string.IsNullOrWhiteSpace(programBirthDate))
                    {
                        long birthDate = long.Parse(programBirthDate);
                        newPatientViewModel.BirthDate = BPDataConverter.GetDateTimeWithRespectToReference(birthDate);
                    }

                    newPatientViewModel.PatientId = patientProgram.ExternalPatientID;
                    newPatientViewModel.PatientFirstName = patientProgram.PatientFirstName;
                    newPatientViewModel.PatientMidddleName = patientProgram.PatientMiddleName;
                    newPatientViewModel.PatientLastName = patientProgram.PatientLastName;
                    newPatientViewModel.AddressLine1 = patientProgram.Address1;
                    newPatientViewModel.AddressLine2 = patientProgram.Address2;
                    newPatientViewModel.AddressLine3 = patientProgram.Address3;
                    newPatientViewModel.City = patientProgram.City;
                    newPatientViewModel.State = patientProgram.State;
                    newPatientViewModel.Country = patientProgram.Country;
                    newPatientViewModel.PostalCode = patientProgram.PostalCode;
                    newPatientViewModel.Phone1 = patientProgram.Phone1;
                    newPatientViewModel.Phone2 = patientProgram.Phone2;
                    // The group is looked up by the study's group name through GroupsDto rather
                    // than copied as text.
                    newPatientViewModel.SelectedGroup = GroupsDto.GetGroupKeyValuePair(patientProgram.GroupName);
                    newPatientViewModel.Race = patientProgram.Race;
                    newPatientViewModel.InsuranceId = patientProgram.InsuranceID;
                    newPatientViewModel.InsurancStatus = patientProgram.InsuranceStatus;
                    newPatientViewModel.Height = patientProgram.Height;
                    newPatientViewModel.Weight = patientProgram.Weight;
                    newPatientViewModel.AssuranceId = patientProgram.AssuranceId;
                    newPatientViewModel.Bed = patientProgram.Bed;
                    newPatientViewModel.AwakeSystolicLow = patientProgram.AwakeSystolicLowThreshold;
                    newPatientViewModel.AwakeDiastolicLow = patientProgram.AwakeDiastolicLowThreshold;
                    newPatientViewModel.AsleepSystolicLow = patientProgram.AsleepSystolicLowThreshold;
                    newPatientViewModel.AsleepDiastolicLow = patientProgram.AsleepDiastolicLowThreshold;
                    newPatientViewModel.Physician = patientProgram.Physician;
                }
            }

            newPatientViewModel.PhysicianVisibility = Visibility.Collapsed;
            this.LandenexPatientInformation = newPatientViewModel.PatientInformation;

            // The window is launched on the UI thread, and Set runs only after LaunchChildWindow
            // returns, so the id read below comes after the dialog call.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var facade = new ChildWindowLauncherFacade();
                facade.LaunchChildWindow(localizationData.GetLocalizedValue("NewPatient_Title",
                    "Patient Information",
                    typeof(Resources)),
                    newPatientViewModel,
                    new NewPatient());
                this.resetEvent.Set();
            }));
            this.resetEvent.WaitOne();

            // A result of 0 or less makes CreatePatient offer to discard the study.
            return newPatientViewModel.GetCreatedPatientId();
        }

        /// <summary>
        /// Sets the external id, names and LANDENEX id from the passed patient before calling
        /// GetPatient. That id is the one SelectPatientFromPatientList wrote in when the user
        /// picked a record from the list.
        /// </summary>
        private static NewPatientViewModel CreateNewPatienViewModelThenLoadFromDatabase(LANDENEXPatient patient)
        {
            NewPatientViewModel newPatientViewModel = new NewPatientViewModel(PatientModel.Create(), AuthEngine.Instance.LANDENEXLoggedInUser, new PhysicianModel())
            {
                PatientId = patient.ExternalPatientId,
                PatientFirstName = patient.PatientFirstName,
                PatientMidddleName = patient.PatientMiddleName,
                PatientLastName = patient.PatientLastName,
                LandenexPatientId = patient.LandenexPatientID
            };

            newPatientViewModel.GetPatient();
            return newPatientViewModel;
        }
        #endregion EventHandler

        #region Methods

        /// <summary>
        /// Progress changed from Patient module will be mapped to Retrieve Patient Study VM
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RetrieveDataEventArgs"/> instance containing the event data.</param>
        private void PatientProgramModelRetrieveDataProgessChanged(object sender, RetrieveDataEventArgs e)
        {
            try
            {
                var localizationData = new LocalizationData();
                // A failed step shows the text found under its error code, unless the user has
                // already cancelled. In both cases it requests worker cancellation and returns
                // before the progress values are updated.
                if (e.Message != null && e.Message.IsSuccessful == false)
                {
                    if (this.EnableCancel)
                    {
                        WpfMessageBox.Show(
                            localizationData.GetLocalizedValue(e.Message.ErrorCode.ToString(), e.Message.ErrorCode.ToString(), typeof(Resources)),
                        null,
                        null,
                        WpfMessageBoxButton.OK,
                        WpfMessageBoxImage.None);
                    }
                    this.retrieveDataWorker.CancelAsync();
                    return;
                }

                // The operation key is used both as the resource key and as the fallback text.
                this.OperationInProgress = localizationData.GetLocalizedValue(e.OperationInProgress, e.OperationInProgress, typeof(Resources));
                // After CancelExecute, a "User_Cancel" step closes the monitor's port, replaces
                // the status with the translated abort text and requests worker cancellation; the
                // progress values below are still copied.
                if (!this.EnableCancel && e.OperationInProgress == "User_Cancel")
                {
                    this._patientProgramMonitor.ClosePortForMonitor();
                    string userCancelled = LocalizationManager.Instance().Translate(Resources.WP_Abort, "User cancel", typeof(Resources));
                    this.OperationInProgress = userCancelled;
                    this.StopRetrieve();
                }

                this.CurrentProgress = e.PercentageOfProgress;
                this.MaximunProgress = e.MaximumProgress;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Since Patient last Study cannot throw exception to UI hence the exceptions are cathced and wrapped as ViewModelExceptions.                          
                throw new LANDENEXViewModelException(ex);
            }
        }

        /// <summary>
        /// Called after background worker thread completed its work to notify that operation is completed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void RetrieveDataworker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.IsWorkerBusy = false;
                // Error and Cancelled are checked before e.Result because reading Result throws
                // when the work failed or was cancelled. A null or blank result, as after a
                // discard or a failed save, skips both ProgramId and the audit entry.
                if (e.Error == null && !e.Cancelled && e.Result != null && !string.IsNullOrWhiteSpace(e.Result.ToString()))
                {
                    // DoWork only ever stores a boxed long in Result, so this unboxing cast
                    // matches.
                    this.ProgramId = (long)e.Result;
                    //// Log Audit
                    string externalPatientId = string.Empty;
                    string landenexPatientId = string.Empty;
                    if (this.LandenexPatientInformation != null)
                    {
                        externalPatientId = this.LandenexPatientInformation.ExternalPatientId;
                        landenexPatientId = this.LandenexPatientInformation.LandenexPatientId.ToString();
                    }

                    // Example: external id "A12" and LANDENEX id 7 give an AuditBody element
                    // holding Patient with Id="A12" and LANDENEXId="7". The ?? keeps a null
                    // external id out of XAttribute, which rejects null values.
                    XElement patientDetailsInResult = new XElement("AuditBody");
                    patientDetailsInResult.Add(new XElement(
                        "Patient",
                        new XAttribute("Id", externalPatientId ?? string.Empty),
                        new XAttribute("LANDENEXId", landenexPatientId)));
                    this.LogAudit(ActionType.Success, AuditableEvent.RetrieveStudySuccess, patientDetailsInResult, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                // These steps run for success, discard, cancellation and DoWork errors alike: an
                // error is not rethrown, RetrieveCompleted is raised with null sender and args,
                // and close is raised.
                this._patientProgramMonitor.RetrieveDataProgessChanged -= this.PatientProgramModelRetrieveDataProgessChanged;
                this.RetrieveCompleted?.Invoke(null, null);
                this.RaiseClose(this, new EventArgs());
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Since Patient last Study cannot throw exception to UI hence the exceptions are cathced and wrapped as ViewModelExceptions.                         
                throw new LANDENEXViewModelException(ex);
            }
            finally
            {
                // Cleanup makes the instance single-use: the worker and resetEvent are disposed,
                // so no further run or dialog wait can happen. Removing the progress handler a
                // second time does nothing if it is already gone.
                if (this.retrieveDataWorker != null)
                {
                    this.retrieveDataWorker.DoWork -= this.RetrieveDataFromMonitor;
                    this.retrieveDataWorker.Dispose();
                }

                if (this._patientProgramMonitor != null)
                {
                    this._patientProgramMonitor.RetrieveDataProgessChanged -= this.PatientProgramModelRetrieveDataProgessChanged;
                }

                this.resetEvent.Dispose();
            }
        }

        /// <summary>
        /// Checks if Cancel Command is enabled
        /// </summary>
        /// <returns> Indicates if Cancel Command is enabled</returns>
        private bool CancelCanExecute()
        {
            return this.EnableCancel;
        }

        /// <summary>
        /// Method should cancel the operation
        /// </summary>
        private void CancelExecute()
        {
            try
            {
                // Once the worker has finished there is nothing to cancel, so the command does
                // nothing.
                if (this.retrieveDataWorker == null || !this.retrieveDataWorker.IsBusy)
                {
                    return;
                }

                // Clearing EnableCancel disables the command and switches the progress handler to
                // its user-cancel handling; the stop itself is requested from the monitor, not the
                // worker.
                this.EnableCancel = false;
                if (this._patientProgramMonitor != null)
                {
                    this._patientProgramMonitor.Cancel();
                }
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Since Patient last Study cannot throw exception to UI hence the exceptions are cathced and wrapped as ViewModelExceptions.                        
                throw new LANDENEXViewModelException(ex);
            }
        }
        #endregion Methods
    }
}
