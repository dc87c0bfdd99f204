/*
 * Backs the Standard tab: patient fields, awake and asleep hours, their brachial and central
 * intervals, and a list of special periods. Setting a brachial interval rebuilds the matching
 * central choices and resets the central selection, so the constructor must fill TimeIntervals and
 * None before assigning those intervals. Adding or removing a special period raises
 * CollectionChanged, which hooks each new period's PropertyChanged and rebuilds TimeSlices from
 * the current list. Check Patient opens a New Patient window filled from the fields and, when a
 * patient was created, runs a search by patient ID through PatientSearcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.PatientInformation.View;
using ElsaFen.LANDENEX.PatientInformation.ViewModel;
using ElsaFen.LANDENEX.ViewHelper;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.ProgramMonitor.ViewModel
{
    /// <summary>
    /// Standard tab: patient, study reference, awake/asleep hours with their intervals and the
    /// special time periods.
    /// </summary>
    public class StandardViewModel : ViewModelBase, IStandardViewModel
    {
        private long _landenexPatientId;
        private string _patientId;
        private string _studyReference;
        private string _dateOfBirth;
        private string _patientLastName;
        private string _patientMiddleName;
        private string _patientFirstName;
        private string _checkPatientButtonText;
        /// <summary>
        /// The enable flags all start true, so the tab opens editable with every button active.
        /// </summary>
        private bool _areFieldsEnabled = true;
        private bool _isPatientIdFieldEnabled = true;
        private bool _isStudyRefFieldEnabled = true;
        private bool _isCheckPatientButtonEnabled = true;
        private bool _isProgrammingButtonEnabled = true;
        private string _awakeTimeHour;
        private string _sleepTimeHour;
        private string _awakeTimeBBPInterval;
        private string _awakeTimeCBPInterval;
        private string _sleepTimeBBPInterval;
        private string _sleepTimeCBPInterval;
        /// <summary>
        /// Both collections stay null until the constructor assigns the brachial intervals, whose
        /// setters build them.
        /// </summary>
        private Collection<string> _awakeCentralIntervalCollection;
        private Collection<string> _sleepCentralIntervalCollection;

        /// <summary>
        /// cbpVisibility is handed to every special period; specialPeriodsLimit caps how many can
        /// be added. None is set first because the interval collections and CentralIntervals both
        /// take it as their "nothing" entry.
        /// </summary>
        public StandardViewModel(Visibility cbpVisibility, byte specialPeriodsLimit)
        {
            CBPVisibility = cbpVisibility;
            None = LocalizationExtensions.Translate("None", "None", null);
            TimeIntervals = new TimeIntervalCollection();
            TimeIntervals.FillIntervalCollection(None, LocalizationExtensions.Translate("mins", "mins", null));
            TimeIntervals.FillHourValueCollection(None);
            AdditionalTimePeriods = new ObservableCollection<AdditionalTimePeriod>();
            TimeSlices = new ObservableCollection<TimeRange>();
            // Subscribed before any period exists, so every added period gets its PropertyChanged
            // hook.
            AdditionalTimePeriods.CollectionChanged += OnAdditionalTimePeriodsChanged;
            // CanExecute compares the count with the limit, so a limit of 0 keeps the command
            // disabled, and with a limit of 3 the fourth add is refused.
            AddTimePeriodCommand = new RelayCommand(p => AddTimePeriod(), p => AdditionalTimePeriods.Count < specialPeriodsLimit);
            // A parameter that is not an AdditionalTimePeriod becomes null, and then nothing is
            // removed.
            RemoveTimePeriodCommand = new RelayCommand(p => AdditionalTimePeriods.Remove(p as AdditionalTimePeriod));
            _checkPatientButtonText = LocalizationExtensions.Translate("Check Patient", "Check_Patient", null);
            // Each hour setter also raises a change for SleepInterval.
            AwakeTimeHour = "7:00";
            SleepTimeHour = "22:00";
            // These indexes need IntervalCollection to hold at least six entries from the fill
            // above. Each assignment runs the brachial setter, which builds the central collection
            // that the next two lines index, so this order is required.
            AwakeTimeBBPInterval = TimeIntervals.IntervalCollection[3];
            SleepTimeBBPInterval = TimeIntervals.IntervalCollection[5];
            AwakeTimeCBPInterval = AwakeCentralIntervalCollection[0];
            SleepTimeCBPInterval = SleepCentralIntervalCollection[0];
            // The searcher is given this view model, so the results of a search come back through
            // its properties.
            PatientSearcher = new PatientSearcher(this, PatientModel.Create(), OrderModel.Create());
            CheckPatientCommand = new RelayCommand(p => ExecuteCheckPatient());
        }

        public RelayCommand CheckPatientCommand { get; private set; }
        public RelayCommand AddTimePeriodCommand { get; private set; }
        public RelayCommand RemoveTimePeriodCommand { get; private set; }

        /// <summary>
        /// What the time slicer draws: the asleep stretch and one slice per special period.
        /// </summary>
        public ObservableCollection<TimeRange> TimeSlices { get; private set; }
        /// <summary>
        /// Built anew on every read, running from the sleep hour to the awake hour, so bindings see
        /// a new value after the hour setters raise SleepInterval.
        /// </summary>
        public TimeRange SleepInterval { get { return new TimeRange { DtStart = AdditionalTimePeriod.ToDateTime(SleepTimeHour), DtEnd = AdditionalTimePeriod.ToDateTime(AwakeTimeHour) }; } }

        public PatientSearcher PatientSearcher { get; private set; }

        public TimeIntervalCollection TimeIntervals { get; private set; }

        public ObservableCollection<AdditionalTimePeriod> AdditionalTimePeriods { get; private set; }

        public Visibility CBPVisibility { get; private set; }

        public string None { get; private set; }

        public long LandenexPatientId { get { return _landenexPatientId; } set { SetProperty(ref _landenexPatientId, value, () => LandenexPatientId); } }
        public string PatientId { get { return _patientId; } set { SetProperty(ref _patientId, value, () => PatientId); } }
        public string StudyReference { get { return _studyReference; } set { SetProperty(ref _studyReference, value, () => StudyReference); } }
        public string DateOfBirth { get { return _dateOfBirth; } set { SetProperty(ref _dateOfBirth, value, () => DateOfBirth); } }
        public string PatientLastName { get { return _patientLastName; } set { SetProperty(ref _patientLastName, value, () => PatientLastName); } }
        public string PatientMiddleName { get { return _patientMiddleName; } set { SetProperty(ref _patientMiddleName, value, () => PatientMiddleName); } }
        public string PatientFirstName { get { return _patientFirstName; } set { SetProperty(ref _patientFirstName, value, () => PatientFirstName); } }
        public string CheckPatientButtonText { get { return _checkPatientButtonText; } set { SetProperty(ref _checkPatientButtonText, value, () => CheckPatientButtonText); } }
        public bool AreFieldsEnabled { get { return _areFieldsEnabled; } set { SetProperty(ref _areFieldsEnabled, value, () => AreFieldsEnabled); } }
        public bool IsPatientIdFieldEnabled { get { return _isPatientIdFieldEnabled; } set { SetProperty(ref _isPatientIdFieldEnabled, value, () => IsPatientIdFieldEnabled); } }
        public bool IsStudyRefFieldEnabled { get { return _isStudyRefFieldEnabled; } set { SetProperty(ref _isStudyRefFieldEnabled, value, () => IsStudyRefFieldEnabled); } }
        public bool IsCheckPatientButtonEnabled { get { return _isCheckPatientButtonEnabled; } set { SetProperty(ref _isCheckPatientButtonEnabled, value, () => IsCheckPatientButtonEnabled); } }
        public bool IsProgrammingButtonEnabled { get { return _isProgrammingButtonEnabled; } set { SetProperty(ref _isProgrammingButtonEnabled, value, () => IsProgrammingButtonEnabled); } }
        /// <summary>
        /// SleepInterval is raised on every assignment, even when SetProperty finds the value
        /// unchanged.
        /// </summary>
        public string AwakeTimeHour { get { return _awakeTimeHour; } set { SetProperty(ref _awakeTimeHour, value, () => AwakeTimeHour); NotifyPropertyChange("SleepInterval"); } }
        public string SleepTimeHour { get { return _sleepTimeHour; } set { SetProperty(ref _sleepTimeHour, value, () => SleepTimeHour); NotifyPropertyChange("SleepInterval"); } }
        public string AwakeTimeCBPInterval { get { return _awakeTimeCBPInterval; } set { SetProperty(ref _awakeTimeCBPInterval, value, () => AwakeTimeCBPInterval); } }
        public string SleepTimeCBPInterval { get { return _sleepTimeCBPInterval; } set { SetProperty(ref _sleepTimeCBPInterval, value, () => SleepTimeCBPInterval); } }
        public Collection<string> AwakeCentralIntervalCollection { get { return _awakeCentralIntervalCollection; } set { SetProperty(ref _awakeCentralIntervalCollection, value, () => AwakeCentralIntervalCollection); } }
        public Collection<string> SleepCentralIntervalCollection { get { return _sleepCentralIntervalCollection; } set { SetProperty(ref _sleepCentralIntervalCollection, value, () => SleepCentralIntervalCollection); } }

        /// <summary>
        /// A new brachial interval rebuilds the central choices, which are multiples of it.
        /// </summary>
        public string AwakeTimeBBPInterval
        {
            get { return _awakeTimeBBPInterval; }
            set
            {
                // SetProperty's result is ignored, so assigning the same value still rebuilds the
                // choices and resets the central selection to the first entry.
                SetProperty(ref _awakeTimeBBPInterval, value, () => AwakeTimeBBPInterval);
                // For "15 mins" the helper receives 15; for "None" or an unparsable text it
                // receives 0.
                AwakeCentralIntervalCollection = CentralIntervals(value, None);
                AwakeTimeCBPInterval = AwakeCentralIntervalCollection[0];
            }
        }

        public string SleepTimeBBPInterval
        {
            get { return _sleepTimeBBPInterval; }
            set
            {
                // Mirrors the awake setter: the asleep central choices are rebuilt and the asleep
                // central selection goes back to the first entry.
                SetProperty(ref _sleepTimeBBPInterval, value, () => SleepTimeBBPInterval);
                SleepCentralIntervalCollection = CentralIntervals(value, None);
                SleepTimeCBPInterval = SleepCentralIntervalCollection[0];
            }
        }

        /// <summary>
        /// A patient not in the database: New Patient opens filled from the fields; the patient it
        /// creates is then searched like a typed patient ID, which keeps its id.
        /// </summary>
        private async void ExecuteCheckPatient()
        {
            // A date of birth that DateTime.TryParse rejects, including an empty one, is passed on
            // as null.
            DateTime birthDate;
            // Only the patient ID is trimmed; the names are copied exactly as typed.
            var patientViewModel = new NewPatientViewModel(PatientModel.Create(), AuthEngine.Instance.LANDENEXLoggedInUser, new PhysicianModel())
            {
                PatientId = PatientId?.Trim(),
                PatientFirstName = PatientFirstName,
                PatientMidddleName = PatientMiddleName,
                PatientLastName = PatientLastName,
                BirthDate = DateTime.TryParse(DateOfBirth, out birthDate) ? birthDate : (DateTime?)null
            };
            new ChildWindowLauncherFacade().LaunchChildWindow(LocalizationExtensions.Translate("Patient Information", "NewPatient_Title", typeof(Properties.Resources)), patientViewModel, new NewPatient());
            // The created id is read after the launch call returns; a value of 0 or less means no
            // patient was created, and the fields are left as they were.
            if (patientViewModel.GetCreatedPatientId() > 0)
            {
                // The dialog's ID replaces the typed one. PatientIdChanged is called before the
                // search so the searcher treats it as a freshly entered ID.
                PatientId = patientViewModel.PatientId;
                PatientSearcher.PatientIdChanged();
                await PatientSearcher.ExecuteSearchByPatientId();
            }
        }

        /// <summary>
        /// A new special period starts as the hour after the awake start, at the awake brachial interval.
        /// </summary>
        private void AddTimePeriod()
        {
            // Id and ColorIndex follow the count, so the first period gets 1; after removing one
            // of three periods, the next added period gets 3 again.
            var period = new AdditionalTimePeriod(TimeIntervals.IntervalCollection, CBPVisibility)
            {
                Id = AdditionalTimePeriods.Count + 1,
                ColorIndex = AdditionalTimePeriods.Count + 1,
                TimeSlice = new TimeRange { DtStart = AdditionalTimePeriod.ToDateTime(AwakeTimeHour), DtEnd = AdditionalTimePeriod.ToDateTime(AwakeTimeHour).AddHours(1) }
            };
            // The new period's brachial interval is set to the current awake brachial value.
            period.BrachialInterval.IntervalValue = AwakeTimeBBPInterval;
            // Adding raises CollectionChanged, which hooks the period and refreshes the slices.
            AdditionalTimePeriods.Add(period);
        }

        private void OnAdditionalTimePeriodsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NewItems is null for removals and resets, so the empty list lets the loop run
            // uniformly. Any property change on a period, not only its slice, triggers a refresh.
            foreach (AdditionalTimePeriod period in e.NewItems ?? new List<AdditionalTimePeriod>())
            {
                period.PropertyChanged += (s, a) => RefreshTimeSlices();
            }
            // Runs for every kind of change, so a removal also drops that period's slice.
            RefreshTimeSlices();
        }

        private void RefreshTimeSlices()
        {
            // Rebuilt from scratch in list order; a handler still attached to a removed period
            // only rebuilds from the current list.
            TimeSlices.Clear();
            foreach (AdditionalTimePeriod period in AdditionalTimePeriods.Where(p => p.TimeSlice != null))
            {
                TimeSlices.Add(period.TimeSlice);
            }
        }

        /// <summary>
        /// These four toggle the bound enable flags for the Check Patient and programming buttons.
        /// </summary>
        public void DisableCheckPatientButton() { IsCheckPatientButtonEnabled = false; }
        public void EnableCheckPatientButton() { IsCheckPatientButtonEnabled = true; }
        public void DisableProgrammingButton() { IsProgrammingButtonEnabled = false; }
        public void EnableProgrammingButton() { IsProgrammingButtonEnabled = true; }

        /// <summary>
        /// With several orders the most recent one (highest id) is taken.
        /// </summary>
        public LANDENEXOrder GetSelectedOrder(IEnumerable<LANDENEXOrder> orders)
        {
            // An empty sequence gives null. Among orders with ids 4, 9 and 7, the order with id 9
            // is returned.
            return orders.OrderByDescending(o => o.Id).FirstOrDefault();
        }

        /// <summary>
        /// The central choices of a brachial interval: "None", then its multiples, which the monitor reads by their index.
        /// </summary>
        public static Collection<string> CentralIntervals(string brachialInterval, string none)
        {
            // The brachial text is reduced to whole minutes before the central values are built.
            return HelperFunctions.GetCentralIntervalValues(GetMinutes(brachialInterval), none);
        }

        /// <summary>
        /// "15 mins" gives 15; "None" gives 0.
        /// </summary>
        public static int GetMinutes(string interval)
        {
            int minutes;
            // Only the text before the first space is parsed: null gives 0, and " 15" gives 0
            // because its first token is empty.
            return interval != null && int.TryParse(interval.Split(' ')[0], out minutes) ? minutes : 0;
        }
    }
}
