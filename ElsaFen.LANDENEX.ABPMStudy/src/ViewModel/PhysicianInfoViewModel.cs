/*
 * Backs the physician-information screen of an ABPM study. It loads a physician detail record for
 * the current patient program from the physician model, spreads it into bindable properties and
 * lookup lists, and writes the edited state back on save. Edit mode is a toggle: the first press
 * of the edit command unlocks the controls, and the second saves, copies the values into the
 * shared patient program held by ABPStudyDataHelper, and logs an audit entry when the diff against
 * the last loaded or saved record is non-empty. Choosing the suspected white coat hypertension
 * reason enables the pre-study BP readings section and includes those readings in the save.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Linq;

using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.DifferenceEngine;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.ViewHelper;
using ElsaFen.LANDENEX.ViewModelHelper;
using Action = System.Action;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// The methods with try blocks share one pattern: LANDENEXModelException is rethrown unchanged,
    /// and any other exception is wrapped in LANDENEXViewModelException.
    /// </summary>
    public class PhysicianInfoViewModel : ViewModelBase
    {
        /// <summary>
        /// False means view mode, so the controls start locked and the constructor sets the button
        /// label to Edit to match.
        /// </summary>
        private bool _isEnabledControls = false;
        private bool _isEnableBpReading;

        /// <summary>
        /// Loaded from the stored record. SavePhysician derives the saved flag from the reason text
        /// and does not read this field.
        /// </summary>
        private bool _isSuspectedWhiteCoatHypertension = false;

        private string _selectedMedicationText;

        private string _selectedDosageText;

        private string _selectedFrequencyText;

        private string _patientProgramId;

        private string _selectedReasonText;

        private string _currentMedicationText;

        private string _patientHistory;

        private string _physicianInterpretation;

        private string _patientId;

        /// <summary>
        /// Compared case-insensitively with reason text when enabling readings and reordering
        /// reasons, and with the upper-cased reason when saving, so any casing of the phrase
        /// counts.
        /// </summary>
        private const string SuspectedWhiteCoatHypertension = "SUSPECTED WHITE COAT HYPERTENSION";

        /// <summary>
        /// Baseline record, set on load, on cancel and after each save to a clone of what was
        /// saved. SavePhysician diffs against it for the audit entry, and EnablePreBPreading reads
        /// its stored pre-study readings.
        /// </summary>
        private LandenexPhysicianDetail _theLandenexPhysicianDetail;

        private Physician _referringPhysician;

        private Physician _interpretingPhysician;

        private PreStudyBpReadings _preStudyBpReadings;

        /// <summary>
        /// Created in the constructor and used both to load and to save the record.
        /// </summary>
        private readonly ElsaFen.LANDENEX.Model.IPhysicianModel _physicianModel;

        private ObservableCollection<string> _medication;

        private ObservableCollection<string> _dosage;

        private ObservableCollection<string> _frequency;

        private ObservableCollection<string> _reasonForTest;

        private RelayCommand _addMedicationCommand;

        private RelayCommand _deleteMedicationCommand;

        private RelayCommand _addReasonCommand;

        private RelayCommand _cancelCommand;

        /// <summary>
        /// Label of the edit/save button, kept in step with IsEnabledControls by that property's
        /// setter.
        /// </summary>
        private string _editContent = String.Empty;

        public override string HelpId
        {
            get { return "00073"; }
        }

        /// <summary>
        /// The callback runs after each save made through the edit command and may be null. The
        /// lookup collections must exist before GetphysicianInfo runs, because loading clears and
        /// refills them, so the load is the last step.
        /// </summary>
        public PhysicianInfoViewModel(Action resetExportButtonState)
        {
            _resetExportButtonState = resetExportButtonState;
            PreStudyBpReadings = new PreStudyBpReadings();
            // These physician objects are created once. Loading later overwrites only their name
            // fields, so bindings to the objects stay attached.
            ReferringPhysician = new Physician();
            InterPretingPhysician = new Physician();
            _physicianModel = new ElsaFen.LANDENEX.Model.PhysicianModel();
            CancelCommand = new RelayCommand(c => ExecuteCancelCommand());
            _addMedicationCommand = new RelayCommand(p => ExecuteAddMedicationCommand(), p => CanExecuteAddMedicationCommand());
            _addReasonCommand = new RelayCommand(p => ExecuteAddReasonCommand(), p => CanExecuteAddReasonCommand());
            _reasonForTest = new ObservableCollection<string>();
            _medication = new ObservableCollection<string>();
            _dosage = new ObservableCollection<string>();
            _frequency = new ObservableCollection<string>();
            EditCommand = new RelayCommand(p => ExecuteEditCommand());
            EditContent = LocalizationManager.Instance().Translate("Edit_Content", "Edit", typeof(Properties.Resources)).ToString();
            GetphysicianInfo();
        }

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand; }
            set { SetProperty(ref _cancelCommand, value, () => CancelCommand); }
        }

        public Physician ReferringPhysician
        {
            get { return _referringPhysician; }
            set { SetProperty(ref _referringPhysician, value, () => ReferringPhysician); }
        }

        public Physician InterPretingPhysician
        {
            get { return _interpretingPhysician; }
            set { SetProperty(ref _interpretingPhysician, value, () => InterPretingPhysician); }
        }

        public bool IsEnableBpReading
        {
            get { return _isEnableBpReading; }
            set { SetProperty(ref _isEnableBpReading, value, () => IsEnableBpReading); }
        }

        public string PhysicianInterpretation
        {
            get { return _physicianInterpretation; }
            set {
                // Line breaks are collapsed by SetDocumentValues before storing, so the stored
                // value can differ from the one assigned.
                var val = SetDocumentValues(value);
                SetProperty(ref _physicianInterpretation, val, () => PhysicianInterpretation); }
        }

        public string PatientHistory
        {
            get { return _patientHistory; }
            set {
                // Line breaks are collapsed the same way as for PhysicianInterpretation.
                var val = SetDocumentValues(value);
                SetProperty(ref _patientHistory, val, () => PatientHistory); }
        }

        public string CurrentMedicationText
        {
            get
            {
                // Each read strips one trailing line break by removing the last two characters,
                // which is "\r\n" when Environment.NewLine is that pair. The field itself is
                // changed without a change notification, and a value ending in two breaks loses
                // one per read.
                if (!String.IsNullOrEmpty(_currentMedicationText) && _currentMedicationText.EndsWith(Environment.NewLine))
                {
                    _currentMedicationText = _currentMedicationText.Remove(_currentMedicationText.Length - 2);
                }
                return _currentMedicationText;
            }
            set {
                // Assigned text goes through SetDocumentValues, so "a\r\rb" is stored as "a\rb".
                var val = SetDocumentValues(value);
                SetProperty(ref _currentMedicationText, val, () => CurrentMedicationText); }
        }

        public string SelectedReasonText
        {
            get { return _selectedReasonText; }
            set
            {
                // The field is set first so that EnablePreBPreading sees the new reason. Clearing
                // the reason turns the BP readings section off.
                SetProperty(ref _selectedReasonText, value, () => SelectedReasonText);
                EnablePreBPreading(SelectedReasonText);
            }
        }

        public RelayCommand AddReasonCommand
        {
            get { return _addReasonCommand; }
            set { SetProperty(ref _addReasonCommand, value, () => AddReasonCommand); }
        }

        public ObservableCollection<string> ReasonForTest
        {
            get { return _reasonForTest; }
            set { SetProperty(ref _reasonForTest, value, () => ReasonForTest); }
        }

        public RelayCommand DeleteMedicationCommand
        {
            get { return _deleteMedicationCommand; }
            set { SetProperty(ref _deleteMedicationCommand, value, () => DeleteMedicationCommand); }
        }

        public string PatientProgramId
        {
            get { return _patientProgramId; }
            set { SetProperty(ref _patientProgramId, value, () => PatientProgramId); }
        }

        public string PatientId
        {
            get { return _patientId; }
            set { SetProperty(ref _patientId, value, () => PatientId); }
        }

        public RelayCommand AddMedicationCommand
        {
            get { return _addMedicationCommand; }
            set { SetProperty(ref _addMedicationCommand, value, () => AddMedicationCommand); }
        }

        public ObservableCollection<string> Frequency
        {
            get { return _frequency; }
            set { SetProperty(ref _frequency, value, () => Frequency); }
        }

        public ObservableCollection<string> Dosage
        {
            get { return _dosage; }
            set { SetProperty(ref _dosage, value, () => Dosage); }
        }

        public ObservableCollection<string> Medication
        {
            get { return _medication; }
            set { SetProperty(ref _medication, value, () => Medication); }
        }

        public string SelectedFrequencyText
        {
            get { return _selectedFrequencyText; }
            set { SetProperty(ref _selectedFrequencyText, value, () => SelectedFrequencyText); }
        }

        public string SelectedDosageText
        {
            get { return _selectedDosageText; }
            set { SetProperty(ref _selectedDosageText, value, () => SelectedDosageText); }
        }

        public string SelectedMedicationText
        {
            get { return _selectedMedicationText; }
            set { SetProperty(ref _selectedMedicationText, value, () => SelectedMedicationText); }
        }

        public bool IsEnabledControls
        {
            get { return _isEnabledControls; }
            set
            {
                // The label is switched before the flag changes, so the button reads Save while
                // the controls are unlocked and Edit while they are locked.
                EditContent = value
                    ? LocalizationManager.Instance().Translate("Save_Content", "Save", typeof(Properties.Resources)).ToString()
                    : LocalizationManager.Instance().Translate("Edit_Content", "Edit", typeof(Properties.Resources)).ToString();
                SetProperty(ref _isEnabledControls, value, () => IsEnabledControls);
            }
        }

        public bool IsSuspectedWhiteCoatHypertension
        {
            get { return _isSuspectedWhiteCoatHypertension; }
            set { SetProperty(ref _isSuspectedWhiteCoatHypertension, value, () => IsSuspectedWhiteCoatHypertension); }
        }

        public RelayCommand EditCommand { get; set; }

        public PreStudyBpReadings PreStudyBpReadings
        {
            get { return _preStudyBpReadings; }
            set { SetProperty(ref _preStudyBpReadings, value, () => PreStudyBpReadings); }
        }

        public string EditContent
        {
            get { return _editContent; }
            set { SetProperty(ref _editContent, value, () => EditContent); }
        }

        /// <summary>
        /// Discards unsaved edits by re-reading the record for the current patient program and
        /// reloading every property. Setting IsEnabledControls directly, rather than through the
        /// edit command, leaves edit mode without calling SavePhysician.
        /// </summary>
        private void ExecuteCancelCommand()
        {
            try
            {
                _theLandenexPhysicianDetail = new LandenexPhysicianDetail();
                _theLandenexPhysicianDetail = _physicianModel.GetPhysicianDetails(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientProgramID);
                LoadPhysicianInfo();
                IsEnabledControls = false;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
        }

        private void ExecuteAddReasonCommand()
        {
            try
            {
                // A null, empty or whitespace-only reason adds nothing and leaves the selection as
                // it is.
                var reason = !string.IsNullOrEmpty(SelectedReasonText) ? SelectedReasonText.Trim() : string.Empty;
                if (string.IsNullOrEmpty(reason))
                {
                    return;
                }
                // FirstOrDefault returns null when nothing matches, so the trimmed reason is added
                // only if no entry equals it ignoring case. For example, "Dizziness" is skipped
                // when "DIZZINESS" is already listed.
                if (string.IsNullOrEmpty(ReasonForTest.FirstOrDefault(c => c.Equals(reason.Trim(), StringComparison.OrdinalIgnoreCase))))
                {
                    ReasonForTest.Add(reason.Trim());
                }
                // Clearing the selection also runs EnablePreBPreading with an empty reason, which
                // turns the BP readings section off.
                SelectedReasonText = string.Empty;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
        }

        /// <summary>
        /// Supplied by the constructor's caller and invoked after a save. When it is null, nothing
        /// is notified.
        /// </summary>
        readonly Action _resetExportButtonState;

        /// <summary>
        /// Each call flips the mode. Going from view to edit returns at once. Going from edit back
        /// to view saves first and only then invokes the callback, so the callback never runs on
        /// the unlock press and is skipped if the save throws.
        /// </summary>
        private void ExecuteEditCommand()
        {
            IsEnabledControls = !IsEnabledControls;
            if (IsEnabledControls) { return; }

            SavePhysician();
            if (_resetExportButtonState != null) { _resetExportButtonState(); }
        }

        /// <summary>
        /// Builds one medication line from the three selections, each trimmed and followed by two
        /// spaces, since space.PadRight(2) on an empty string yields two spaces. For "Aspirin", "81
        /// mg" and "Daily", the line is "Aspirin  81 mg  Daily  ".
        /// </summary>
        private void ExecuteAddMedicationCommand()
        {
            try
            {
                var space = string.Empty;
                var medication = new StringBuilder();

                medication.Append(string.IsNullOrEmpty(SelectedMedicationText) ? string.Empty : SelectedMedicationText.Trim());
                medication.Append(space.PadRight(2));

                medication.Append(string.IsNullOrEmpty(SelectedDosageText) ? string.Empty : SelectedDosageText.Trim());
                medication.Append(space.PadRight(2));

                medication.Append(string.IsNullOrEmpty(SelectedFrequencyText) ? string.Empty : SelectedFrequencyText.Trim());
                medication.Append(space.PadRight(2));

                // The first line is stored with its trailing spaces. Later lines are trimmed and
                // joined with a bare "\r", so adding "Metformin" with no dosage or frequency gives
                // "Aspirin  81 mg  Daily  \rMetformin". A line that trims to empty leaves the text
                // unchanged.
                if (string.IsNullOrEmpty(CurrentMedicationText))
                {
                    CurrentMedicationText = medication.ToString();
                }
                else
                {
                    CurrentMedicationText = string.IsNullOrEmpty(medication.ToString().Trim())
                        ? CurrentMedicationText
                        : CurrentMedicationText + "\r" + medication.ToString().Trim();
                }
                // Runs after the line is built, because it clears the three selections that the
                // line was read from.
                UpdateMedicationList();
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
        }

        /// <summary>
        /// Enables adding a medication only when the name has non-whitespace text. Dosage and
        /// frequency may be blank.
        /// </summary>
        private bool CanExecuteAddMedicationCommand()
        {
            try
            {
                var medicationText = !string.IsNullOrEmpty(SelectedMedicationText) ? SelectedMedicationText.Trim() : string.Empty;
                return !string.IsNullOrEmpty(medicationText);
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
        }

        /// <summary>
        /// Applies the same rule to the reason: whitespace-only text keeps the command disabled.
        /// </summary>
        private bool CanExecuteAddReasonCommand()
        {
            try
            {
                var reasonText = !string.IsNullOrEmpty(SelectedReasonText) ? SelectedReasonText.Trim() : string.Empty;
                return !string.IsNullOrEmpty(reasonText.Trim());
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
        }

        /// <summary>
        /// For each of medication, dosage and frequency, a non-empty trimmed selection is added to
        /// its lookup list unless an entry already matches it ignoring case, and the selection is
        /// then cleared. A blank selection leaves both the list and the selection alone. A match
        /// equals the non-empty text, so IsNullOrEmpty on FirstOrDefault's result is true only when
        /// nothing matched.
        /// </summary>
        private void UpdateMedicationList()
        {
            try
            {
                var medicationText = !string.IsNullOrEmpty(SelectedMedicationText) ? SelectedMedicationText.Trim() : string.Empty;
                if (!string.IsNullOrEmpty(medicationText))
                {
                    if (string.IsNullOrEmpty(Medication.FirstOrDefault(c => c.Equals(medicationText.Trim(), StringComparison.OrdinalIgnoreCase))))
                    {
                        Medication.Add(medicationText.Trim());
                    }
                    SelectedMedicationText = string.Empty;
                }

                var dosageText = !string.IsNullOrEmpty(SelectedDosageText) ? SelectedDosageText.Trim() : string.Empty;
                if (!string.IsNullOrEmpty(dosageText))
                {
                    if (string.IsNullOrEmpty(Dosage.FirstOrDefault(c => c.Equals(dosageText, StringComparison.OrdinalIgnoreCase))))
                    {
                        Dosage.Add(dosageText.Trim());
                    }
                    SelectedDosageText = string.Empty;
                }

                var frequencyText = !string.IsNullOrEmpty(SelectedFrequencyText) ? SelectedFrequencyText.Trim() : string.Empty;
                if (!string.IsNullOrEmpty(frequencyText))
                {
                    if (string.IsNullOrEmpty(Frequency.FirstOrDefault(c => c.Equals(frequencyText, StringComparison.OrdinalIgnoreCase))))
                    {
                        Frequency.Add(frequencyText.Trim());
                    }
                    SelectedFrequencyText = string.Empty;
                }
            }
            catch(LANDENEXModelException)
            {
                throw;
            }
            catch(Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
        }

        /// <summary>
        /// Collapses doubled line breaks in three ordered passes: "\r\r" to "\r", then "\r\n\r" to
        /// "\n", then "\n\n" to "\n". Null or empty input is returned as is. For example,
        /// "a\r\n\r\nb" has no "\r\r", becomes "a\n\nb" in the second pass and "a\nb" in the third.
        /// Each Replace scans once and does not rescan its output, so "\r\r\r" becomes "\r\r", not
        /// "\r".
        /// </summary>
        private string SetDocumentValues(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            
            var changedValue = value;
            try
            {
                if (changedValue.Contains("\r\r"))
                {
                    changedValue = changedValue.Replace("\r\r", "\r");
                }

                if (changedValue.Contains("\r\n\r"))
                {
                    changedValue = changedValue.Replace("\r\n\r", "\n");
                }

                if (changedValue.Contains("\n\n"))
                {
                    changedValue = changedValue.Replace("\n\n", "\n");
                }
                return changedValue;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
        }

        /// <summary>
        /// Replaces a lookup list with the record's list only when the record's list has items, so
        /// an empty list in the record keeps what the view model already holds. The record's four
        /// collections are enumerated with Any, so they must not be null. Reasons are reordered
        /// after loading so the suspected white coat entry comes first.
        /// </summary>
        private void GetMedicationMasters(LandenexPhysicianDetail theLandenexPhysicianDetailArg)
        {
            if (theLandenexPhysicianDetailArg == null)
                return;

            try
            {
                if (theLandenexPhysicianDetailArg.Medication.Any())
                {
                    Medication.Clear();
                    theLandenexPhysicianDetailArg.Medication.ToList().ForEach(c => Medication.Add(c));
                }
                if (theLandenexPhysicianDetailArg.Reasons.Any())
                {
                    ReasonForTest.Clear();
                    theLandenexPhysicianDetailArg.Reasons.ToList().ForEach(c => ReasonForTest.Add(c));
                    UpdateReasonList();
                }
                if (theLandenexPhysicianDetailArg.Frequency.Any())
                {
                    Frequency.Clear();
                    theLandenexPhysicianDetailArg.Frequency.ToList().ForEach(c => Frequency.Add(c));
                }
                if (theLandenexPhysicianDetailArg.Dosage.Any())
                {
                    Dosage.Clear();
                    theLandenexPhysicianDetailArg.Dosage.ToList().ForEach(c => Dosage.Add(c));
                }
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
        }

        /// <summary>
        /// Moves the entry that matches the constant ignoring case to index 0 and keeps its stored
        /// casing. For example, ["Dizziness", "suspected white coat hypertension"] becomes
        /// ["suspected white coat hypertension", "Dizziness"]. With no match, the list is
        /// untouched.
        /// </summary>
        private void UpdateReasonList()
        {
            if (ReasonForTest == null) { return; }
            // move suspected whitecoat to top of the list
            var reason = SuspectedWhiteCoatHypertension;
            reason = ReasonForTest.FirstOrDefault(c => c.Equals(reason, StringComparison.OrdinalIgnoreCase));
            if (!string.IsNullOrWhiteSpace(reason))
            {
                // IndexOf finds the first ordinal-equal entry. FirstOrDefault already returned the
                // first case-insensitive match, so the entry removed is that same one.
                ReasonForTest.RemoveAt(ReasonForTest.IndexOf(reason));
                ReasonForTest.Insert(0, reason);
            }
        }

        /// <summary>
        /// Loads the record for the program currently held by ABPStudyDataHelper. With no current
        /// program, nothing is loaded and the properties keep their constructor defaults.
        /// </summary>
        private void GetphysicianInfo()
        {
            try
            {
                var landenexPatientProgram = ABPStudyDataHelper.Instance.LANDENEXPatientProgram;
                if (landenexPatientProgram == null || _physicianModel == null) return;
                _theLandenexPhysicianDetail = _physicianModel.GetPhysicianDetails(landenexPatientProgram.PatientProgramID);
                LoadPhysicianInfo();
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
        }

        /// <summary>
        /// Order matters. The lookup lists are filled first, and the baseline record is already in
        /// place when SelectedReasonText is set, so that setter can load the stored pre-study
        /// readings if the reason is suspected white coat hypertension.
        /// </summary>
        private void LoadPhysicianInfo()
        {
            if (_theLandenexPhysicianDetail == null) return;

            try
            {
                GetMedicationMasters(_theLandenexPhysicianDetail);

                IsSuspectedWhiteCoatHypertension = _theLandenexPhysicianDetail.IsSuspectedWhiteCoatHypertension;

                PatientHistory = _theLandenexPhysicianDetail.History;

                SelectedReasonText = _theLandenexPhysicianDetail.Reason;

                ReferringPhysician.FirstName = _theLandenexPhysicianDetail.ReferringPhysician.FirstName;

                ReferringPhysician.MiddleName = _theLandenexPhysicianDetail.ReferringPhysician.MiddleName;

                ReferringPhysician.LastName = _theLandenexPhysicianDetail.ReferringPhysician.LastName;

                InterPretingPhysician.FirstName = _theLandenexPhysicianDetail.InterPretingPhysician.FirstName;

                InterPretingPhysician.MiddleName = _theLandenexPhysicianDetail.InterPretingPhysician.MiddleName;

                InterPretingPhysician.LastName = _theLandenexPhysicianDetail.InterPretingPhysician.LastName;

                PhysicianInterpretation = _theLandenexPhysicianDetail.PhysicianInterpretation;

                CurrentMedicationText = string.Empty;
                CurrentMedicationText = string.IsNullOrEmpty(_theLandenexPhysicianDetail.PatientCurrentMedication) ? string.Empty : _theLandenexPhysicianDetail.PatientCurrentMedication.Trim();
                // Re-runs the readings check when the stored flag is set. The flag and the reason
                // are read from the record separately, and EnablePreBPreading still enables
                // readings only when the reason text matches.
                if (IsSuspectedWhiteCoatHypertension)
                {
                    EnablePreBPreading(SelectedReasonText);
                }
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
        }

        /// <summary>
        /// Builds a new record from the current screen state. The patient and program ids come from
        /// the shared patient program, and the reason is the trimmed selected reason or empty.
        /// </summary>
        private void SavePhysician()
        {
            try
            {
                var theLandenexPhysicianDetail = new LandenexPhysicianDetail();
                var reason = string.Empty;
                if (!string.IsNullOrEmpty(SelectedReasonText))
                {
                    reason = SelectedReasonText.Trim();
                    if (!string.IsNullOrEmpty(ReasonForTest.FirstOrDefault(c => c.Equals(reason, StringComparison.OrdinalIgnoreCase))))
                    {
                        theLandenexPhysicianDetail.Reasons.Add(reason.Trim());
                    }
                }

                theLandenexPhysicianDetail.Reason = reason;
                theLandenexPhysicianDetail.PatientId = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.LandenexPatientID;

                theLandenexPhysicianDetail.PatientProgrmId = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientProgramID;

                theLandenexPhysicianDetail.History = PatientHistory;

                theLandenexPhysicianDetail.PhysicianInterpretation = PhysicianInterpretation;

                theLandenexPhysicianDetail.ReferringPhysician.FirstName = ReferringPhysician.FirstName;

                theLandenexPhysicianDetail.ReferringPhysician.MiddleName = ReferringPhysician.MiddleName;

                theLandenexPhysicianDetail.ReferringPhysician.LastName = ReferringPhysician.LastName;

                theLandenexPhysicianDetail.InterPretingPhysician.FirstName = InterPretingPhysician.FirstName;

                theLandenexPhysicianDetail.InterPretingPhysician.MiddleName = InterPretingPhysician.MiddleName;

                theLandenexPhysicianDetail.InterPretingPhysician.LastName = InterPretingPhysician.LastName;

                theLandenexPhysicianDetail.PatientCurrentMedication = CurrentMedicationText;

                // The flag is derived from the reason rather than from
                // IsSuspectedWhiteCoatHypertension. For example, " suspected white coat
                // hypertension " trims and upper-cases to the constant, which gives true.
                theLandenexPhysicianDetail.IsSuspectedWhiteCoatHypertension = !string.IsNullOrEmpty(reason) && reason.Trim().ToUpperInvariant().Equals(SuspectedWhiteCoatHypertension);

                theLandenexPhysicianDetail.Frequency = new System.Collections.ObjectModel.Collection<string>(Frequency);

                theLandenexPhysicianDetail.Medication = new System.Collections.ObjectModel.Collection<string>(Medication);

                theLandenexPhysicianDetail.Dosage = new System.Collections.ObjectModel.Collection<string>(Dosage);

                theLandenexPhysicianDetail.Reasons = new System.Collections.ObjectModel.Collection<string>(ReasonForTest);

                // Pre-study readings are saved and attached only when the derived flag is true.
                if (theLandenexPhysicianDetail.IsSuspectedWhiteCoatHypertension)
                {
                    theLandenexPhysicianDetail.LandenexPreStudyBpReadingCollection = _preStudyBpReadings.SavePreBpReading(theLandenexPhysicianDetail.PatientProgrmId);
                }

                // The diff is taken against the baseline before saving. The clone is taken before
                // the model call, so the next baseline is the state as built here. If the save
                // throws, the baseline, the shared program and the audit log all stay as they
                // were.
                XElement diffElement = new CompareObjects().GetDifferenceinXML(_theLandenexPhysicianDetail, theLandenexPhysicianDetail);
                var savedLandenexPhysicianDetail = theLandenexPhysicianDetail.Clone();
                _physicianModel.SavePhysician(theLandenexPhysicianDetail);
                _theLandenexPhysicianDetail = savedLandenexPhysicianDetail;
                UpdateLandenexPatientProgram();

                // An audit entry is written only when the diff has child elements. It is wrapped
                // in an AuditBody element and carries the patient's external id, the name in "Last
                // First Middle" order, and the study name and number.
                if (diffElement != null && diffElement.HasElements)
                {
                    XElement newElement = new XElement("AuditBody", diffElement);
                    // write to audit manager
                    base.LogAudit(ActionType.Modified,
                                  AuditableEvent.AttributeChanged,
                                  newElement,
                                  ABPStudyDataHelper.Instance.LANDENEXPatientProgram.ExternalPatientID.ToString(),
                                  string.Format("{0} {1} {2}",
                                                ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientLastName, ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientFirstName, ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientMiddleName),
                                  ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyName,
                                  ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyNumber);
                }
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
        }

        /// <summary>
        /// Copies the saved history, medication, interpretation, reason and both physicians' names
        /// into the shared patient program, so other views that read ABPStudyDataHelper see them
        /// without reloading. A physician's names are skipped if the view model's object for it is
        /// null.
        /// </summary>
        private void UpdateLandenexPatientProgram()
        {
            try
            {
                ABPStudyDataHelper.Instance.LANDENEXPatientProgram.History = PatientHistory;
                ABPStudyDataHelper.Instance.LANDENEXPatientProgram.CurrentMedication = CurrentMedicationText;
                ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PhysicianIntepretations = PhysicianInterpretation;
                ABPStudyDataHelper.Instance.LANDENEXPatientProgram.TestReason = SelectedReasonText;

                if (ReferringPhysician != null)
                {
                    ABPStudyDataHelper.Instance.LANDENEXPatientProgram.ReferringPhysician.FirstName = ReferringPhysician.FirstName;
                    ABPStudyDataHelper.Instance.LANDENEXPatientProgram.ReferringPhysician.LastName = ReferringPhysician.LastName;
                    ABPStudyDataHelper.Instance.LANDENEXPatientProgram.ReferringPhysician.MiddleName = ReferringPhysician.MiddleName;
                }

                if (InterPretingPhysician != null)
                {
                    ABPStudyDataHelper.Instance.LANDENEXPatientProgram.InterpretingPhysician.FirstName = InterPretingPhysician.FirstName;
                    ABPStudyDataHelper.Instance.LANDENEXPatientProgram.InterpretingPhysician.LastName = InterPretingPhysician.LastName;
                    ABPStudyDataHelper.Instance.LANDENEXPatientProgram.InterpretingPhysician.MiddleName = InterPretingPhysician.MiddleName;
                }
            }
            catch(LANDENEXModelException)
            {
                throw;
            }
            catch(Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
        }

        /// <summary>
        /// Turns the readings section off first, so a null, empty or non-matching reason leaves it
        /// off. A trimmed, case-insensitive match with the constant turns it on and, when a
        /// baseline record exists, loads that record's stored readings into PreStudyBpReadings.
        /// </summary>
        private void EnablePreBPreading(string reason)
        {
            try
            {
                this.IsEnableBpReading = false;
                if (string.IsNullOrEmpty(reason)) return;

                if (string.Compare(reason.Trim(), SuspectedWhiteCoatHypertension, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    this.IsEnableBpReading = true;
                    if (_theLandenexPhysicianDetail != null)
                    {
                        PreStudyBpReadings.LoadPreStudyBpReading(_theLandenexPhysicianDetail.LandenexPreStudyBpReadingCollection);
                    }
                }
                else
                {
                    this.IsEnableBpReading = false;
                }
            }
            catch(LANDENEXModelException)
            {
                throw;
            }
            catch(Exception e)
            {
                throw new LANDENEXViewModelException(e);
            }
        }
    }
}
