/*
 * Moves one patient study into the local database, either by downloading it from a monitor on a
 * port or by importing it from an encrypted file. Work runs inline through Run or on a
 * BackgroundWorker through RunAsync. In the background case every dialog is sent to the WPF
 * dispatcher while the worker thread waits on a ManualResetEvent, and the presence of that event
 * also marks asynchronous mode. The worker builds a patient information response, then loops
 * through the match dialogs and reconciliation until it has a patient id or the study is
 * discarded, and then saves the downloaded study or the imported data. CompleteRetrieve reports
 * the outcome, writes log and audit entries, raises RetrieveCompleted, closes the window and
 * releases the worker and the monitor subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Xml.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Groups.Models;
using ElsaFen.LANDENEX.Domain.Orders.Services;
using ElsaFen.LANDENEX.Domain.Patients.Models;
using ElsaFen.LANDENEX.Domain.Patients.Services;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.MessageBoxDialog.ViewModel;
using ElsaFen.LANDENEX.PatientInformation.Services;
using ElsaFen.LANDENEX.PatientInformation.View;
using ElsaFen.LANDENEX.PatientInformation.ViewModel;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.WindowLauncher;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.Model.DevicePatientInfo;

namespace ElsaFen.LANDENEX.PatientProgram.ViewModel
{
    public class RetrievePatientStudyViewModel : ViewModelBase
    {
        private readonly PatientProgramModel _patientProgramModel;
        private readonly PatientProgramMonitor _patientProgramMonitor;
        private readonly PatientService _patientService;
        /// <summary>
        /// RunAsync creates this event, and the worker's completion handler disposes it and sets it
        /// to null. While it is null the instance runs synchronously and RunOnUiThread calls each
        /// action inline.
        /// </summary>
        private System.Threading.ManualResetEvent resetEvent;
        private string operationInProgress;
        /// <summary>
        /// The monitor uses this port for both the patient lookup and the study download; a null
        /// argument is stored as an empty string.
        /// </summary>
        private readonly string selectedPort;
        /// <summary>
        /// Set when the user confirms a discard, either through DiscardStudy or through the Discard
        /// choice of the no-patient dialog; it ends the patient selection loop.
        /// </summary>
        private bool studyDiscarded;
        /// <summary>
        /// True when the chosen patient was newly created rather than picked from the existing
        /// list. It controls IsImport, is passed to the import save, and is reset after each
        /// import.
        /// </summary>
        private bool isImportNewPatientInfo;
        /// <summary>
        /// Filled only in the import flow when at least one study is given, and cleared after a
        /// successful import save, so a repeated ImportPatient call saves nothing.
        /// </summary>
        private IList<LANDENEXPatientProgram> _encryptedImportedStudies;
        private LandenexPatientInformation landenexPatientInformation;
        private BackgroundWorker retrieveDataWorker;
        private readonly System.IntPtr windowHandle;
        /// <summary>
        /// Second patient to reconcile against. Only RunAsync sets it; Run clears it, so that
        /// reconciliation step is skipped.
        /// </summary>
        private LANDENEXPatient _patientToCompare;
        private readonly IMapperService _mapper;

        /// <summary>
        /// Creates its own mapper, patient service, program model and monitor, so each instance
        /// keeps separate state for a single transfer.
        /// </summary>
        public RetrievePatientStudyViewModel(string selectedPort, System.IntPtr windowHandle, IList<LANDENEXPatientProgram> encryptedImportedStudies = null, PatientRetrievalFlow patientRetrievalFlow = PatientRetrievalFlow.GetStudy)
        {
            _mapper = AutoMapperService.Create();
            _patientService = new PatientService(PatientModel.Create());
            this.windowHandle = windowHandle;
            EnableCancel = true;
            _patientProgramModel = new PatientProgramModel();
            _patientProgramMonitor = new PatientProgramMonitor();
            // CompleteRetrieve detaches this handler again, so monitor progress reaches this
            // instance for one run only.
            _patientProgramMonitor.RetrieveDataProgessChanged += this.PatientProgramModel_RetrieveDataProgessChanged;
            this.selectedPort = selectedPort ?? string.Empty;
            PatientRetrieval = patientRetrievalFlow;
            ImportedPatient = new LANDENEXPatient();
            // Outside the import flow, or when the study list is null or empty, ImportedPatient
            // stays an empty patient; in the GetStudy flow the monitor's found patient replaces it
            // later.
            if (patientRetrievalFlow != PatientRetrievalFlow.ImportLANDENEXFile || encryptedImportedStudies == null || encryptedImportedStudies.Count <= 0)
            {
                return;
            }
            _encryptedImportedStudies = encryptedImportedStudies;
            // Only the first study supplies the patient details, while ImportPatient later saves
            // every study in the list.
            ImportedPatient = _mapper.MapFromEncrypted(_encryptedImportedStudies.First().Clone());
        }

        /// <summary>
        /// ImportPatient raises this with a null sender just before the import save starts.
        /// </summary>
        public event EventHandler<CustomEventArgs> ProgressChanged;
        /// <summary>
        /// CompleteRetrieve raises this with a null sender and null arguments before it asks the
        /// window to close.
        /// </summary>
        public event EventHandler RetrieveCompleted;

        public string OperationInProgress
        {
            get { return operationInProgress; }
            set { SetProperty(ref operationInProgress, value, () => OperationInProgress); }
        }

        public LandenexPatientInformation LandenexPatientInformation
        {
            get { return landenexPatientInformation; }
            set { SetProperty(ref landenexPatientInformation, value, () => LandenexPatientInformation); }
        }

        /// <summary>
        /// Set to true when retrieval begins and back to false in CompleteRetrieve.
        /// </summary>
        public bool IsWorkerBusy { get; set; }

        /// <summary>
        /// Fixed at construction. It decides where the patient information comes from, what is
        /// saved once a patient is chosen, the reconciliation dialog title, physician visibility
        /// and the audit event type.
        /// </summary>
        public PatientRetrievalFlow PatientRetrieval { get; }

        public LANDENEXPatient ImportedPatient { get; set; }

        /// <summary>
        /// Only CompleteRetrieve sets this, on success. It holds the saved program id for GetStudy
        /// and the patient id for an import.
        /// </summary>
        public long ProgramId { get; set; }

        public override string HelpId => @"00009";

        /// <summary>
        /// Starts as true. RetrievePatient sets it to false just before saving the downloaded
        /// study; after that, monitor failures are no longer shown and only a "User_Cancel" step
        /// stops the transfer.
        /// </summary>
        public bool EnableCancel { get; set; }

        private bool IsRunSynchronously => resetEvent == null;

        /// <summary>
        /// Holds the last progress text or failure text, which is appended in parentheses to "Study
        /// not downloaded" when a GetStudy run ends without an id.
        /// </summary>
        private string operationInProgressOrFailuerMessage = string.Empty;

        /// <summary>
        /// The comparison patient is stored before the worker starts so that the worker thread
        /// reads it. The event must exist before RunWorkerAsync because dialogs shown from the
        /// worker wait on it.
        /// </summary>
        public void RunAsync(LANDENEXPatient patientToCompare)
        {
            _patientToCompare = patientToCompare;
            resetEvent = new System.Threading.ManualResetEvent(false);
            retrieveDataWorker = new BackgroundWorker()
            {
                WorkerSupportsCancellation = true
            };
            retrieveDataWorker.DoWork += RetrieveDataFromMonitor;
            // The completion handler passes the worker's result to CompleteRetrieve: a program id
            // for GetStudy, a patient id for an import.
            retrieveDataWorker.RunWorkerCompleted += RetrieveDataworker_RunWorkerCompleted;
            retrieveDataWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs the whole retrieval on the calling thread. With no reset event, dialogs open
        /// inline, and because e is null no result object is filled.
        /// </summary>
        public void Run()
        {
            _patientToCompare = null;
            RetrieveDataFromMonitor(null, null);
        }

        /// <summary>
        /// Only requests cancellation of a started worker; after Run no worker exists, so this does
        /// nothing.
        /// </summary>
        public void StopRetrieve()
        {
            retrieveDataWorker?.CancelAsync();
        }

        private void RetrieveDataFromMonitor(object sender, DoWorkEventArgs e)
        {
            // A worker thread does not take the UI thread's culture on its own, so the configured
            // UI culture is applied before any localized text is built here.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new LocalizationModel().GetCurrentCulture();
            IsWorkerBusy = true;
            long selectedPatientId = 0;
            // A null response, from an unknown flow or a monitor read that returned nothing, ends
            // the work with a null result.
            var patientInformationResponse = GetPatientInformation();
            if (patientInformationResponse == null)
            {
                if (e != null)
                {
                    e.Result = null;
                }
                return;
            }

            studyDiscarded = false;
            // Each pass reuses the same response and shows the matching dialog again, until a
            // positive patient id is chosen or the study is discarded. Response codes other than
            // no-match and one-match throw InvalidOperationException.
            while (selectedPatientId <= 0 && !studyDiscarded)
            {
                selectedPatientId = patientInformationResponse.ResponseCode switch
                {
                    PatientInformationResponseCode.NoPatientFound => NoPatientFound(patientInformationResponse, ref studyDiscarded),
                    PatientInformationResponseCode.OnePatientFound => OnePatientFound(patientInformationResponse),
                    _ => throw new InvalidOperationException(),
                };
                // The chosen patient is reconciled first against ImportedPatient and then, only if
                // a positive id remains, against the RunAsync comparison patient. The loop breaks
                // early when reconciling a positive, already stored patient ends in a confirmed
                // discard. A patient newly created on the no-match path skips reconciliation. If
                // reconciliation only returns a non-positive id, the loop shows the dialog again.
                if (!PatientIsNotSelected(selectedPatientId)
                 && !NewlyCreatedPatient(patientInformationResponse)
                 && (!PatientReconciliation(ImportedPatient, ref selectedPatientId)
                    || selectedPatientId > 0 && !PatientReconciliation(_patientToCompare, ref selectedPatientId)))
                {
                    break;
                }
            }

            // When no patient was chosen nothing is saved; e.Result keeps its default null, which
            // the completion handler treats as no id.
            if (selectedPatientId <= 0)
            {
                return;
            }

            // The patient dialogs or the creation step set LandenexPatientInformation; the chosen
            // id is written into it because the download and the audit record read it from there.
            LandenexPatientInformation.LandenexPatientId = selectedPatientId;
            switch (PatientRetrieval)
            {
                case PatientRetrievalFlow.GetStudy:
                    // For GetStudy the result is the saved program id, or null when the download
                    // returned no study.
                    var study = RetrievePatient(patientInformationResponse);
                    GetOrdersAndSaveStudy(selectedPatientId, study);
                    if (e != null)
                    {
                        e.Result = study?.PatientProgramID;
                    }
                    return;
                case PatientRetrievalFlow.ImportLANDENEXFile:
                    // For an import the result is the patient id when the background save
                    // succeeded, otherwise null.
                    var importedPatientId = ImportPatient(selectedPatientId);
                    if (e != null)
                    {
                        e.Result = importedPatientId;
                    }
                    return;
            }
        }

        /// <summary>
        /// Returns false only when reconciliation was cancelled and the user then confirms the
        /// discard. A null comparison patient, a match, or a declined discard returns true.
        /// selectedPatientId is replaced by the id that reconciliation settles on.
        /// </summary>
        private bool PatientReconciliation(DataComponents.LANDENEXPatient patientToCompare, ref long selectedPatientId)
        {
            if (patientToCompare == null)
            {
                return true;
            }

            selectedPatientId = CheckPatientReconciliation(selectedPatientId, patientToCompare, out var cancelled);
            return !cancelled || !DiscardStudy();
        }

        private static bool PatientIsNotSelected(long selectedPatientId)
        {
            return selectedPatientId <= 0;
        }

        /// <summary>
        /// True only for a no-match response whose found patient is missing or has id 0, which
        /// marks a patient that is not yet stored.
        /// </summary>
        private static bool NewlyCreatedPatient(PatientInformationResponse patientInformationResponse)
        {
            return patientInformationResponse.ResponseCode == PatientInformationResponseCode.NoPatientFound
                ? (patientInformationResponse.FoundPatient?.LandenexPatientID ?? 0) == 0
                : false;
        }

        /// <summary>
        /// When the stored patient matches, the id comes back unchanged and no dialog appears.
        /// Otherwise the mismatch dialog runs on the UI thread with a title chosen by the flow, and
        /// the merged patient is saved unless the dialog was cancelled. Both the returned id and
        /// the cancelled flag come from the dialog output.
        /// </summary>
        private long CheckPatientReconciliation(long selectedPatientId, LANDENEXPatient imported, out bool cancelled)
        {
            var patientModel = PatientModel.Create();
            var reconcillationService = new PatientReconciliationService(_mapper);
            var patientFromDatabase = patientModel.GetPatientByLandenexPatientID(selectedPatientId);
            if (reconcillationService.Match(patientFromDatabase, imported))
            {
                cancelled = false;
                return selectedPatientId;
            }

            var output = new PatientReconciliationOutput();
            void action()
            {
                var screenName = PatientRetrieval switch
                {
                    PatientRetrievalFlow.GetStudy => PatientProgram.Properties.Resources.Study_Retrieval,
                    PatientRetrievalFlow.ImportLANDENEXFile => PatientProgram.Properties.Resources.Landenex_File_Import,
                    _ => null,
                };
                output = reconcillationService.DisplayMisMatches(patientFromDatabase, imported, screenName);
                if (!output.Cancelled && output.MergedPatient != null)
                {
                    patientModel.CreateOrSavePatient(output.MergedPatient);
                }
            }
            RunOnUiThread(action);
            cancelled = output.Cancelled;
            return output.PatientId;
        }

        private void GetOrdersAndSaveStudy(long patientId, LANDENEXPatientProgram study)
        {
            if (study == null)
            {
                return;
            }
            var orderModel = OrderModel.Create();
            // An order that matches both the study's patient id and its study reference is applied
            // at once, with no dialog.
            var order = orderModel.GetOrder(study.LandenexPatientID, study.StudyReference);

            if (order != null)
            {
                TransferOrderInformationToStudy(study, order);
                return;
            }

            // Without an exact match, orders are searched by study reference alone and then by the
            // chosen patient id. If both searches are empty, the study reference is only
            // normalized and saved.
            var orders = orderModel.GetOrdersByStudyReference(study.StudyReference);
            if (HasNoOrder(orders))
            {
                orders = orderModel.GetOrdersByPatientId(patientId);
                if (HasNoOrder(orders))
                {
                    TransferStudyReferenceToPatient(study);
                    return;
                }
            }

            // When there are candidate orders the user picks one on the UI thread; closing without
            // a choice leaves the study as RetrievePatient saved it.
            RunOnUiThread(() =>
            {
                var viewModel = new SelectStudyViewModel(orders);
                new ChildWindowLauncherFacade()
                    .LaunchChildWindow(new LocalizationData("Select_Order", "Select Order", typeof(PatientProgram.Properties.Resources)).Value.ToString(), viewModel, new SelectStudyView());
                if (viewModel.SelectedOrder == null)
                {
                    return;
                }
                TransferOrderInformationToStudy(study, viewModel.SelectedOrder);
            });

            bool HasNoOrder(IEnumerable<LANDENEXOrder> orderList)
            {
                return orderList == null || !orderList.Any();
            }
        }

        /// <summary>
        /// Copies both physicians and the order's descriptive fields onto the study and saves it,
        /// then deletes the order so it cannot be applied to another study.
        /// </summary>
        private void TransferOrderInformationToStudy(LANDENEXPatientProgram study, LANDENEXOrder order)
        {
            var physicianModel = new PhysicianModel();
            study.InterpretingPhysician = physicianModel.GetById(order.InterpretingPhysicianId);
            study.ReferringPhysician = physicianModel.GetById(order.ReferringPhysicianId);
            study.StudyReference = IncrementalDefaultStudyReferenceGenerator.GetDisplayedStudyReference(order.StudyReference);
            study.StudyNumber = order.StudyNumber;
            study.SiteNumber = order.SiteNumber;
            study.Note1 = order.Note1;
            study.Note2 = order.Note2;
            study.TestReason = order.ReasonForTest;
            PatientModel.Create().SavePatient(study);
            OrderModel.Create().DeleteOrders(new[] { order.Id });
        }

        /// <summary>
        /// Applies the same reference normalization as an order transfer, for a study that has no
        /// order to take a reference from.
        /// </summary>
        private void TransferStudyReferenceToPatient(LANDENEXPatientProgram study)
        {
            study.StudyReference = IncrementalDefaultStudyReferenceGenerator.GetDisplayedStudyReference(study.StudyReference);
            PatientModel.Create().SavePatient(study);
        }

        /// <summary>
        /// AddPatient opens the new-patient panel and SelectFromList opens the patient list.
        /// Discard sets the flag through the ref parameter, which is the field itself when called
        /// from the loop, and returns 0. Any other result returns 0, so the loop asks again.
        /// </summary>
        private long NoPatientFound(PatientInformationResponse patientInformationResponse, ref bool studyDiscarded)
        {
            // The name joins first, middle and last names with single spaces, so a missing middle
            // name gives two spaces, as in "Ann  Lee".
            var dto = new NoPatientFoundViewModelDTO
            {
                ID = patientInformationResponse.ExternalPatientId,
                BirthDate = GetBirthDate(patientInformationResponse.BirthDate)?.ToShortDateString(),
                Name = $"{patientInformationResponse.PatientFirstName} {patientInformationResponse.PatientMiddleName} {patientInformationResponse.PatientLastName}",
                StudyRef = patientInformationResponse.StudyReference
            };
            var result = NoPatientFoundView.Show(dto);
            switch (result)
            {
                case NoPatientFoundResolution.AddPatient:
                    isImportNewPatientInfo = true;
                    return this.CreatePatient(patientInformationResponse);
                case NoPatientFoundResolution.SelectFromList:
                    isImportNewPatientInfo = false;
                    return this.SelectPatientFromPatientList(patientInformationResponse);
                case NoPatientFoundResolution.Discard:
                    isImportNewPatientInfo = false;
                    studyDiscarded = true;
                    return 0;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// AddNew creates the patient without opening the panel, saving the view model directly.
        /// SelectPatient opens the patient list. Any other result returns 0, so the loop shows the
        /// dialog again.
        /// </summary>
        private long OnePatientFound(PatientInformationResponse patientInformationResponse)
        {
            isImportNewPatientInfo = false;
            var dto = new PatientMatchFoundDTO
            {
                ID = patientInformationResponse.ExternalPatientId,
                BirthDate = GetBirthDate(patientInformationResponse.BirthDate)?.ToShortDateString(),
                Name = $"{patientInformationResponse.PatientFirstName} {patientInformationResponse.PatientMiddleName} {patientInformationResponse.PatientLastName}",
                StudyRef = patientInformationResponse.StudyReference
            };
            var result = PatientMatchFoundView.Show(dto);
            switch (result)
            {
                case PatientMatchFoundResolution.AddNew:
                    return this.CreatePatient(patientInformationResponse, false);
                case PatientMatchFoundResolution.SelectPatient:
                    return this.SelectPatientFromPatientList(patientInformationResponse);
                default:
                    return 0;
            }
        }

        private DateTime? GetBirthDate(string birthDate)
        {
            // Null or empty text gives null. Any other text goes to DateTime.Parse, which uses the
            // thread's current culture and throws on text it cannot parse.
            return string.IsNullOrEmpty(birthDate) ? (DateTime?)null : DateTime.Parse(birthDate);
        }

        /// <summary>
        /// Downloads the study for the chosen patient and turns null fields from the response into
        /// empty strings. Cancel is disabled before the save, and a program id of 0 from the save
        /// counts as a failure: an error box is shown and cancellation is requested. The study is
        /// read back by program id, so callers get the stored record.
        /// </summary>
        private LANDENEXPatientProgram RetrievePatient(PatientInformationResponse patientInformationResponse)
        {
            LANDENEXPatientProgram study = this._patientProgramMonitor.RetrievePatientProgramFromMonitor(this.LandenexPatientInformation, this.selectedPort, this.windowHandle, LandenexDiagnostics.Instance.IsExtraInfoEnabled);
            if (study == null)
            {
                return null;
            }

            study.SiteNumber = patientInformationResponse.SiteNumber ?? string.Empty;
            study.StudyNumber = patientInformationResponse.StudyNumber ?? string.Empty;
            study.Note1 = !string.IsNullOrEmpty(patientInformationResponse.Note1) ? patientInformationResponse.Note1 : string.Empty;
            study.Note2 = !string.IsNullOrEmpty(patientInformationResponse.Note2) ? patientInformationResponse.Note2 : string.Empty;

            this.EnableCancel = false;
            study.PatientProgramID = this._patientProgramModel.SavePatientProgram(study, AuthEngine.Instance.LANDENEXLoggedInUser.UserId, this._patientProgramMonitor, true);
            if (study.PatientProgramID == 0)
            {
                WpfMessageBox.Show(new LocalizationData().GetLocalizedValue(RetrieveDataResponseErrorCode.CannotRetrieveDataFromMonitor.ToString(),
                    RetrieveDataResponseErrorCode.CannotRetrieveDataFromMonitor.ToString(), typeof(PatientProgram.Properties.Resources)));
                this.retrieveDataWorker?.CancelAsync();
            }

            return new ABPMStudyModel().GetPatientBPbyPatientProgram(study.PatientProgramID);
        }

        /// <summary>
        /// Saves the imported studies; run in the background, it returns the patient id for the worker to complete with.
        /// </summary>
        private long? ImportPatient(long selectedPatientId)
        {
            // Stays null unless a background save succeeds.
            long? importedPatientId = null;
            var importModel = new ImportModel();
            if (_encryptedImportedStudies != null && _encryptedImportedStudies.Count > 0)
            {
                var message = LocalizationManager.Instance().Translate("Saving_Patient_Study", "Saving_Patient_Study", typeof(PatientProgram.Properties.Resources));
                OnProgressChanged(new CustomEventArgs { Result = true, Message = message });
                if (importModel.SavePatientProgramData(selectedPatientId, _encryptedImportedStudies, isImportNewPatientInfo))
                {
                    // In synchronous mode completion runs here directly; in background mode the id
                    // is returned and RunWorkerCompleted completes the run. Clearing the list
                    // keeps the same studies from being saved twice.
                    if (IsRunSynchronously) this.CompleteRetrieve(selectedPatientId); else importedPatientId = selectedPatientId;
                    this._encryptedImportedStudies = null;
                }
                else if (IsRunSynchronously)
                {
                    // A failed synchronous save completes with null; a failed background save
                    // returns null, which the worker passes on.
                    this.CompleteRetrieve(null);
                }
            }

            // Reset whether or not a save ran, so a later run starts from "not a new patient".
            isImportNewPatientInfo = false;
            return importedPatientId;
        }

        private void OnProgressChanged(CustomEventArgs eventArgs)
        {
            ProgressChanged?.Invoke(null, eventArgs);
        }

        /// <summary>
        /// Any flow other than GetStudy or an import gives null, which ends the retrieval without a
        /// result.
        /// </summary>
        private PatientInformationResponse GetPatientInformation()
        {
            return PatientRetrieval switch
            {
                PatientRetrievalFlow.GetStudy => RetrievePatientFromMonitor(),
                PatientRetrievalFlow.ImportLANDENEXFile => new PatientInformationResponseBuilder().GetResponse(ImportedPatient),
                _ => null,
            };
        }

        /// <summary>
        /// On success, ImportedPatient becomes the monitor's found patient, with names and birth
        /// date taken from the response, so reconciliation compares the stored patient against the
        /// data on the monitor.
        /// </summary>
        private PatientInformationResponse RetrievePatientFromMonitor()
        {
            var patientInformation = _patientProgramMonitor.GetPatientInfoFromMonitor(selectedPort, windowHandle, LandenexDiagnostics.Instance.IsExtraInfoEnabled);
            if (patientInformation != null)
            {
                ImportedPatient = patientInformation.FoundPatient;
                ImportedPatient.PatientFirstName = patientInformation.PatientFirstName;
                ImportedPatient.PatientMiddleName = patientInformation.PatientMiddleName;
                ImportedPatient.PatientLastName = patientInformation.PatientLastName;
                ImportedPatient.BirthDate = patientInformation.BirthDate;
            }
            return patientInformation;
        }

        private long SelectPatientFromPatientList(PatientInformationResponse patientInformationResponse)
        {
            var result = SelectPatientFromPatientList();
            // With no selection the user is asked to discard. Declining returns the non-positive
            // id, so the loop reopens the dialog. Confirming records the "Study_Discarded" text
            // for the final message and requests cancellation.
            if (result <= 0)
            {
                if (!DiscardStudy())
                {
                    return result;
                }
                var message = LocalizationManager.Instance().Translate("Study_Discarded", "Study_Discarded", typeof(PatientProgram.Properties.Resources));
                operationInProgressOrFailuerMessage = message;
                retrieveDataWorker?.CancelAsync();
                return result;
            }

            // The picked id is written back into the response's found patient, so CreatePatient
            // opens that stored patient.
            patientInformationResponse.FoundPatient.LandenexPatientID = result;
            // An existing patient picked from the list still goes through the new-patient panel,
            // loaded from the database, and the id that panel yields replaces the selection.
            if (!isImportNewPatientInfo)
            {
                result = this.CreatePatient(patientInformationResponse);
            }

            return result;
        }

        /// <summary>
        /// A positive id is returned as it is. Otherwise the user is asked to discard: yes requests
        /// cancellation and returns the non-positive result, no returns 0. Either way the loop sees
        /// no patient and repeats unless the discard flag ends it.
        /// </summary>
        private long CreatePatient(PatientInformationResponse patientInformationResponse, bool shouldOpenPanel = true)
        {
            var result = CreateNewPatient(patientInformationResponse.FoundPatient, shouldOpenPanel);
            if (result > 0)
            {
                return result;
            }
            if (DiscardStudy())
            {
                retrieveDataWorker?.CancelAsync();
                return result;
            }

            result = 0;
            return result;
        }

        private long SelectPatientFromPatientList()
        {
            // Stays 0 unless the window closes with OK and a selected patient with a positive id.
            var result = 0L;
            var viewModel = new PatientGroupViewModel(0, false, 0, DefaultGroups.Default)
            {
                SelectStudy = false,
                IsDeleteEnabled = false,
                CreateNewPatientVisibility = Visibility.Visible
            };
            // The list enters import mode only when there are studies to import.
            if (_encryptedImportedStudies != null
                && _encryptedImportedStudies.Count > 0
                && PatientRetrieval == PatientRetrievalFlow.ImportLANDENEXFile)
            {
                viewModel.PatientRetrieval = PatientRetrievalFlow.ImportLANDENEXFile;
            }

            viewModel.ImportLandenexPatient = ImportedPatient;
            viewModel.PhysicianVisibility = PatientRetrieval == PatientRetrievalFlow.ImportLANDENEXFile ? Visibility.Collapsed : Visibility.Visible;
            var data = new LocalizationData("Group_Window_Title", "Select Patient", typeof(PatientProgram.Properties.Resources));
            void action()
            {
                new ChildWindowLauncherFacade()
                    .LaunchChildWindow(data.Value.ToString(), viewModel, new PatientGroupView());
                // The window reports whether a new patient was created and supplies the patient
                // information used later for the download and the audit record.
                isImportNewPatientInfo = viewModel.IsNewPatient;
                LandenexPatientInformation = viewModel.PatientInformation;
            }
            RunOnUiThread(action);

            if (viewModel.WindowStatus == PopUpStatus.OK && viewModel.SelectedPatients != null && viewModel.SelectedPatients.Id > 0)
            {
                result = viewModel.SelectedPatients.Id;
            }
            return result;
        }

        /// <summary>
        /// Reset comes before the dispatch so that a signal left by an earlier call cannot release
        /// WaitOne early. The worker thread then blocks until the action has finished on the UI
        /// thread.
        /// </summary>
        private void RunOnUiThread(Action action)
        {
            if (IsRunSynchronously)
            {
                action();
                return;
            }

            resetEvent.Reset();
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                action();
                resetEvent.Set();
            }));
            resetEvent.WaitOne();
        }

        /// <summary>
        /// Shows a Yes/No box and stores the answer in studyDiscarded, so a "No" clears an earlier
        /// discard flag.
        /// </summary>
        private bool DiscardStudy()
        {
            var localizations = new LocalizationData();
            var discard = WpfMessageBox.Show(localizations.GetLocalizedValue("Discard_Study", "Discard Study?", typeof(PatientProgram.Properties.Resources)),
                    button: WpfMessageBoxButton.YesNo);
            studyDiscarded = discard == WpfMessageBoxResult.Yes;
            return studyDiscarded;
        }

        private long CreateNewPatient(LANDENEXPatient patient, bool shouldOpenPanel)
        {
            var localizationData = new LocalizationData();
            // A stored patient that is already in use blocks creation: this window's status
            // becomes Cancel, a message is shown and 0 is returned.
            if (patient != null && patient.LandenexPatientID > 0 && this._patientService.IsPatientInUse(patient.LandenexPatientID, ImportedPatient.LandenexPatientID))
            {
                WindowStatus = PopUpStatus.Cancel;
                WpfMessageBox.Show(localizationData.GetLocalizedValue("Patient_In_Use_Message",
                "Study for this patient is currently in use. Please try again later",
                typeof(PatientProgram.Properties.Resources)));
                return 0;
            }

            // A new patient in the import flow is mapped from the imported data. Every other case
            // starts from the found patient's fields and then loads the stored record by id.
            var patientViewModel = IsImport()
                                ? CreateNewPatientViewModel(ImportedPatient)
                                : CreateNewPatientViewModelThenTryLoadFromDatabase(patient);

            patientViewModel.PhysicianVisibility = PatientRetrieval == PatientRetrievalFlow.ImportLANDENEXFile ? Visibility.Collapsed : Visibility.Visible;
            LandenexPatientInformation = patientViewModel.PatientInformation;
            // The found patient's external id replaces the view model's, and it is null when no
            // patient was given.
            LandenexPatientInformation.ExternalPatientId = patient?.ExternalPatientId;
            // Opening the panel lets the user edit and save on the UI thread; without the panel
            // the save runs directly here. Either way the returned id is whatever the view model
            // created, and callers treat a non-positive id as failure.
            if (shouldOpenPanel)
            {
                RunOnUiThread(() =>
                {
                    new ChildWindowLauncherFacade()
                        .LaunchChildWindow(localizationData.GetLocalizedValue(
                            "NewPatient_Title", "Patient Information",
                            typeof(PatientProgram.Properties.Resources)), patientViewModel, new NewPatient());
                });
            }
            else
            {
                patientViewModel.ExecuteSaveCommand();
            }
            return patientViewModel.GetCreatedPatientId();
        }

        private NewPatientViewModel CreateNewPatientViewModelThenTryLoadFromDatabase(LANDENEXPatient patient)
        {
            var patientViewModel = new NewPatientViewModel(PatientModel.Create(), AuthEngine.Instance.LANDENEXLoggedInUser, new PhysicianModel())
            {
                PatientId = patient?.ExternalPatientId,
                PatientFirstName = patient?.PatientFirstName,
                PatientMidddleName = patient?.PatientMiddleName,
                PatientLastName = patient?.PatientLastName,
                BirthDate = GetBirthDate(patient?.BirthDate),
                LandenexPatientId = patient?.LandenexPatientID ?? 0
            };
            patientViewModel.GetPatient();
            return patientViewModel;
        }

        private NewPatientViewModel CreateNewPatientViewModel(LANDENEXPatient patient)
        {
            return _mapper.Map(patient);
        }

        private bool IsImport()
        {
            // True only when the patient is new, studies are present and the flow is an import.
            return isImportNewPatientInfo
                && _encryptedImportedStudies != null
                && _encryptedImportedStudies.Count > 0
                && PatientRetrieval == PatientRetrievalFlow.ImportLANDENEXFile;
        }

        private void PatientProgramModel_RetrieveDataProgessChanged(object sender, RetrieveDataEventArgs e)
        {
            // While cancel is enabled, the stored message is cleared at each update and then
            // replaced by the failure text or the current step.
            if (EnableCancel)
            {
                operationInProgressOrFailuerMessage = string.Empty;
            }

            var localizations = new LocalizationData();
            // A failed step is shown only while cancelling is allowed, but cancellation is
            // requested in both cases, and the progress values are left as they were.
            if ((e.Message != null) && (!e.Message.IsSuccessful))
            {
                if (EnableCancel)
                {
                    var message = localizations.GetLocalizedValue(e.Message.ErrorCode.ToString(),
                        e.Message.ErrorCode.ToString(), typeof(PatientProgram.Properties.Resources));
                    operationInProgressOrFailuerMessage = message;

                    WpfMessageBox.Show(message);
                }
                retrieveDataWorker?.CancelAsync();
                return;
            }

            OperationInProgress = localizations.GetLocalizedValue(e.OperationInProgress, e.OperationInProgress,
                typeof(PatientProgram.Properties.Resources));
            if (EnableCancel)
            {
                operationInProgressOrFailuerMessage = OperationInProgress;
            }
            else if (e.OperationInProgress == "User_Cancel")
            {
                // Once cancel is disabled, a "User_Cancel" step closes the monitor port, records
                // the abort text as both messages and stops the worker.
                this._patientProgramMonitor.ClosePortForMonitor();
                var message = LocalizationManager.Instance().Translate(
                    PatientProgram.Properties.Resources.WP_Abort,
                    "User cancel", typeof(PatientProgram.Properties.Resources));
                operationInProgressOrFailuerMessage = message;
                OperationInProgress = message;
                StopRetrieve();
            }

            // The progress values are updated for every successful step, including the user-cancel
            // step.
            CurrentProgress = e.PercentageOfProgress;
            MaximunProgress = e.MaximumProgress;
        }

        private void RetrieveDataworker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error and cancellation are checked first because reading e.Result in either state
            // throws; both end with null. Disposing and clearing the event afterwards puts the
            // instance back into synchronous mode.
            CompleteRetrieve(e.Error == null && !e.Cancelled ? (long?)e.Result : null);
            resetEvent?.Dispose();
            resetEvent = null;
        }

        private void CompleteRetrieve(long? programId)
        {
            try
            {
                IsWorkerBusy = false;

                // A non-null id counts as success. It is stored, GetStudy writes a log event, and
                // both flows write an audit record with the external and internal patient ids,
                // which are empty when there is no patient information. For example, external id
                // "A12" and id 42 give Patient Id="A12" LANDENEXId="42".
                if (programId != null && !string.IsNullOrWhiteSpace(programId.ToString()))
                {
                    ProgramId = programId.Value;
                    if (PatientRetrieval == PatientRetrievalFlow.GetStudy)
                    {
                        LogEvent(LANDENEXEvent.RetrieveData);
                    }
                    var externalPatientId = string.Empty;
                    var patientId = string.Empty;
                    if (LandenexPatientInformation != null)
                    {
                        externalPatientId = LandenexPatientInformation.ExternalPatientId;
                        patientId = LandenexPatientInformation.LandenexPatientId.ToString();
                    }
                    var auditBody = new XElement("AuditBody");
                    auditBody.Add(new XElement("Patient", new XAttribute("Id", externalPatientId ?? string.Empty), new XAttribute("LANDENEXId", patientId)));

                    var eventType = PatientRetrieval == PatientRetrievalFlow.ImportLANDENEXFile ? AuditableEvent.Import : AuditableEvent.Retrieve;
                    LogAudit(ActionType.UserAccess, eventType, auditBody);
                }
                else if (this.PatientRetrieval == PatientRetrievalFlow.GetStudy)
                {
                    // Only a GetStudy run without an id is reported here; an import without an id
                    // shows nothing at this point.
                    var message = LocalizationManager.Instance().Translate("Study_not_downloaded",
                        "Study not downloaded", typeof(PatientProgram.Properties.Resources));

                    WpfMessageBox.Show(message + "\n(" + operationInProgressOrFailuerMessage + ")");
                }

                // Detaching before RetrieveCompleted keeps late monitor progress away from this
                // instance. The finally block detaches again, so the handler is removed even if
                // the code above throws.
                _patientProgramMonitor.RetrieveDataProgessChanged -= PatientProgramModel_RetrieveDataProgessChanged;
                RetrieveCompleted?.Invoke(null, null);
                RaiseClose(this, new EventArgs());
            }
            finally
            {
                if (retrieveDataWorker != null)
                {
                    // The work handler is detached before the worker is disposed.
                    retrieveDataWorker.DoWork -= RetrieveDataFromMonitor;
                    retrieveDataWorker.Dispose();
                }

                if (_patientProgramMonitor != null)
                {
                    _patientProgramMonitor.RetrieveDataProgessChanged -= this.PatientProgramModel_RetrieveDataProgessChanged;
                }
            }
        }

        private static void LogEvent(LANDENEXEvent landenexEvent)
        {
            // Falls back to "AppDefault" as the user name when no user is logged in.
            var userName = AuthEngine.Instance.LANDENEXLoggedInUser != null ? AuthEngine.Instance.LANDENEXLoggedInUser.UserName : "AppDefault";
            Log.Instance.Write(landenexEvent.Description(), userName);
        }
    }
}
