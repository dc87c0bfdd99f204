/*
 * Backs a dialog that edits a study's awake and asleep times and its brachial and central
 * blood-pressure thresholds. The constructor loads the patient's stored brachial thresholds and
 * the standard and global reference sets through ABPMStudyModel, caching the reference sets on the
 * shared ABPStudyDataHelper, and seeds two hour sliders from the helper's sleep times. Slider
 * values are hours in half-hour steps; their setters convert them to times, update the awake and
 * asleep interval objects and notify the TimeRangeObserver. OK saves times first and thresholds
 * second, each copying into the helper, persisting through the model and writing audit and event
 * log entries, then marks the study dirty and raises close; Cancel only sets the status and
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewHelper;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    public class ThresholdSettingsWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// The two mode flags are given opposite values by InitializeThreshold when a stored
        /// threshold exists; if none is returned, both stay false.
        /// </summary>
        private bool _useGlobalThresholds;
        private bool _useCustomThresholds;
        private BBPThresholdsViewModel _globalBBPThresholdViewModel;
        private BBPThresholdsViewModel _customBBPThresholdViewModel;
        private ThresholdSettingsControlViewModel _centralThresholdViewModel;
        private PopUpStatus _popUpStatus;
        private bool _brachialThresholdTabSelected;
        private bool _timesTabSelected;

        /// <summary>
        /// Set to Ok by ExecuteOkCommand or to Cancel by ExecuteCancelCommand, in each case just
        /// before RaiseClose, so it already holds the outcome when the close is raised.
        /// </summary>
        public PopUpStatus PopUpStatus
        {
            get { return _popUpStatus; }
            set { SetProperty(ref _popUpStatus, value, () => PopUpStatus); }
        }

        /// <summary>
        /// Optional callback run by ExecuteOkCommand after both saves; it is skipped when null.
        /// </summary>
        public Action ResetExportButtonState { get; set; }
        /// <summary>
        /// Fixed by the constructor argument, Visible when true and Collapsed otherwise; nothing in
        /// this class changes it afterwards.
        /// </summary>
        public Visibility CentralBloodPressureVisibility { get; private set; }
        public RelayCommand CancelCommand { get; set; }
        public RelayCommand OkCommand { get; set; }
        /// <summary>
        /// Receives the awake and asleep intervals each time either slider value changes; the
        /// constructor creates it before the slider values are first assigned.
        /// </summary>
        public TimeRangeObserver TimeRangeObserver { get; set; }

        public override string HelpId
        {
            // The help topic follows the selected tab: "00018" while the times tab is selected,
            // "00019" for any other tab.
            get { return TimesTabSelected ? "00018" : "00019"; }
        }

        /// <summary>
        /// THIS IS THE PATIENT PROGRAM ID OF THE UNCONSENTED PATIENT THAT MAY OR MAY NOT BE SAVED.
        /// FOR CONSENTED PATIENTS, THIS SHOULD BE SET TO 0
        /// </summary>
        public long ProgramId { get; set; }

        /// <summary>
        /// Slider value for the end of sleep, in hours with half-hour steps, so 6.5 means 06:30; it
        /// is loaded from and saved as the helper's AwakeTime.
        /// </summary>
        private double m_AsleepTimeEnd;

        public double AsleepTimeEnd
        {
            get { return m_AsleepTimeEnd; }
            set
            {
                SetProperty(ref m_AsleepTimeEnd, value, () => AsleepTimeEnd);
                // The end of sleep drives the awake interval's selected hour, written as hour and
                // minute without zero padding, so 6.5 gives "6:30" and 22 gives "22:0".
                DateTime tempVar = ConvertToDateTime(value);
                AwakeIntervals.SelectedHour = tempVar.Hour + ":" + tempVar.Minute;
                // Notified after both the stored value and the interval text are updated, so
                // observers see the new hour.
                NotifyTimeRangeObservers();
            }
        }

        /// <summary>
        /// Slider value for the start of sleep on the same hour scale; loaded from and saved as the
        /// helper's AsleepTime.
        /// </summary>
        private double m_AsleepTimeStart;

        public double AsleepTimeStart
        {
            get { return m_AsleepTimeStart; }
            set
            {
                SetProperty(ref m_AsleepTimeStart, value, () => AsleepTimeStart);
                DateTime tempVar = ConvertToDateTime(value);
                // Same conversion as AsleepTimeEnd but feeding AsleepIntervals; for example 22.5
                // becomes "22:30".
                AsleepIntervals.SelectedHour = tempVar.Hour + ":" + tempVar.Minute;
                NotifyTimeRangeObservers();
            }
        }

        /// <summary>
        /// Both interval objects must exist before either time setter runs, because those setters
        /// write SelectedHour on them with no null check.
        /// </summary>
        private TimeIntervals m_AwakeIntervals;

        public TimeIntervals AwakeIntervals
        {
            get { return m_AwakeIntervals; }
            set { SetProperty(ref m_AwakeIntervals, value, () => AwakeIntervals); }
        }

        private TimeIntervals m_AsleepIntervals;

        public TimeIntervals AsleepIntervals
        {
            get { return m_AsleepIntervals; }
            set { SetProperty(ref m_AsleepIntervals, value, () => AsleepIntervals); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use custom values].
        /// </summary>
        /// <value><c>true</c> if [use custom values]; otherwise, <c>false</c>.</value>
        public bool UseCustomThresholds
        {
            // SaveThresholds branches only on UseGlobalThresholds; this flag is set but not read
            // anywhere in this class.
            get { return _useCustomThresholds; }
            set { SetProperty(ref _useCustomThresholds, value, () => UseCustomThresholds); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use global values].
        /// </summary>
        /// <value><c>true</c> if [use global values]; otherwise, <c>false</c>.</value>
        public bool UseGlobalThresholds
        {
            // On OK this decides which brachial view model, global or custom, is copied into
            // ABPStudyDataHelper, and whether a brachial standard is attached to the saved
            // threshold.
            get { return _useGlobalThresholds; }
            set { SetProperty(ref _useGlobalThresholds, value, () => UseGlobalThresholds); }
        }

        /// <summary>
        /// Gets or sets the central threshold view model.
        /// </summary>
        /// <value>
        /// The central threshold view model.
        /// </value>
        public ThresholdSettingsControlViewModel CentralThresholdViewModel
        {
            // Created by InitializeThreshold whatever the brachial result; SaveThresholds reads
            // its mode, its time period and its awake and asleep slider groups.
            get { return _centralThresholdViewModel; }
            set { SetProperty(ref _centralThresholdViewModel, value, () => CentralThresholdViewModel); }
        }

        /// <summary>
        /// Gets or sets the BBP threshold view model.
        /// </summary>
        public BBPThresholdsViewModel GlobalBBPThresholdViewModel
        {
            // Holds the stored threshold when it is global, otherwise the helper's
            // GlobalBrachialThreshold; its values are saved when UseGlobalThresholds is true.
            get { return _globalBBPThresholdViewModel; }
            set { SetProperty(ref _globalBBPThresholdViewModel, value, () => GlobalBBPThresholdViewModel); }
        }

        /// <summary>
        /// Gets or sets the BBP threshold view model.
        /// </summary>
        public BBPThresholdsViewModel CustomBBPThresholdViewModel
        {
            // Holds the stored threshold when it is custom, otherwise the Default standard set;
            // its values are saved when UseGlobalThresholds is false.
            get { return _customBBPThresholdViewModel; }
            set { SetProperty(ref _customBBPThresholdViewModel, value, () => CustomBBPThresholdViewModel); }
        }

        /// <summary>
        /// Gets or sets a value that whether the brachial threshold tab is selected.
        /// </summary>
        public bool BrachialThresholdTabSelected
        {
            get { return _brachialThresholdTabSelected; }
            set { SetProperty(ref _brachialThresholdTabSelected, value, () => BrachialThresholdTabSelected); }
        }

        /// <summary>
        /// Gets or sets a value that whether the times tab is selected.
        /// </summary>
        public bool TimesTabSelected
        {
            // Besides tab selection, this flag chooses the HelpId topic.
            get { return _timesTabSelected; }
            set { SetProperty(ref _timesTabSelected, value, () => TimesTabSelected); }
        }

        /// <summary>
        /// Initializes a new instance of the ThresholdSettingsWindowViewModel class.
        /// </summary>
        /// <param name="isCentralBloodPressureVisible">Sets the CentralBloodPressureVisibility property.</param>
        public ThresholdSettingsWindowViewModel(bool isCentralBloodPressureVisible)
        {
            CentralBloodPressureVisibility = isCentralBloodPressureVisible ? Visibility.Visible : Visibility.Collapsed;
            // Model exceptions pass through unchanged; any other failure is wrapped in
            // LANDENEXViewModelException, the same pattern LogEvent uses.
            try
            {
                CancelCommand = new RelayCommand(p => ExecuteCancelCommand());
                OkCommand = new RelayCommand(p => ExecuteOkCommand());
                InitializeThreshold();
                // The observer and both interval objects are created before the two time
                // properties are assigned, because those setters write to the intervals and notify
                // the observer; assigning the times first would dereference null intervals.
                TimeRangeObserver = new TimeRangeObserver();
                AwakeIntervals = new TimeIntervals();
                AsleepIntervals = new TimeIntervals();
                // AsleepTime feeds the start slider and AwakeTime the end slider; ConvertToDouble
                // rounds down to the half hour, so 06:45 loads as 6.5.
                AsleepTimeStart = ConvertToDouble(ABPStudyDataHelper.Instance.AsleepTime);
                AsleepTimeEnd = ConvertToDouble(ABPStudyDataHelper.Instance.AwakeTime);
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
        /// Opens one model for every read: the patient's stored thresholds, the Default, JNC7_AHA
        /// and ESH standard sets and the global set, the last four cached on ABPStudyDataHelper.
        /// The model is disposed before any view model is built from these values.
        /// </summary>
        private void InitializeThreshold()
        {
            BPThreshold bpThreshold;
            using (var model = new ABPMStudyModel())
            {
                bpThreshold = model.GetBPThresholds(
                    ABPStudyDataHelper.Instance.LANDENEXPatientProgram.LandenexPatientID);
                ABPStudyDataHelper.Instance.BrachialDefaultThreshold = model.GetStandardBrachialThresholds(BrachialBPStandard.Default);
                ABPStudyDataHelper.Instance.BrachialJNC7AHAThreshold = model.GetStandardBrachialThresholds(BrachialBPStandard.JNC7_AHA);
                ABPStudyDataHelper.Instance.BrachialESHThreshold = model.GetStandardBrachialThresholds(BrachialBPStandard.ESH);
                ABPStudyDataHelper.Instance.GlobalBrachialThreshold = model.GetGlobalBpThresholds();
            }

            // With no stored threshold, neither brachial view model nor either mode flag is set
            // here.
            if (bpThreshold != null)
            {
                // The stored threshold fills the tab matching its own mode; the other tab is
                // filled from a reference set, the Default standard for custom and the global set
                // for global.
                if (bpThreshold.IsGlobal)
                {
                    GlobalBBPThresholdViewModel = new BBPThresholdsViewModel(bpThreshold);
                    CustomBBPThresholdViewModel = new BBPThresholdsViewModel(ABPStudyDataHelper.Instance.BrachialDefaultThreshold);
                }
                else
                {
                    CustomBBPThresholdViewModel = new BBPThresholdsViewModel(bpThreshold);
                    GlobalBBPThresholdViewModel = new BBPThresholdsViewModel(ABPStudyDataHelper.Instance.GlobalBrachialThreshold);
                }
                // The flags are set as complements, so exactly one mode is active after a
                // successful load.
                UseGlobalThresholds = bpThreshold.IsGlobal;
                UseCustomThresholds = !bpThreshold.IsGlobal;
            }
            CentralThresholdViewModel = new ThresholdSettingsControlViewModel();
        }

        /// <summary>
        /// Maps a clock time to the slider scale: the hour, plus 0.5 when the minutes are 30 or
        /// more. For 22:45 the hour parses to 22 and 45 &gt;= 30 adds 0.5, giving 22.5; 07:10 gives
        /// 7.0. Date and seconds are ignored, and a failed parse returns 0.
        /// </summary>
        public double ConvertToDouble(DateTime value)
        {
            var result = 0d;

            if (double.TryParse(value.Hour.ToString(), out result))
            {
                if (value.Minute >= 30)
                    result = result + 0.5;
                return result;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Times are saved before thresholds, each save writing the helper, persisting and auditing
        /// on its own. Afterwards the study is flagged dirty and ProgramId is cleared to 0 before
        /// the status is set and the window is closed.
        /// </summary>
        private void ExecuteOkCommand()
        {
            SaveAwakeAsleepTime();
            SaveThresholds();

            ABPStudyDataHelper.Instance.IsDirty = true;
            ProgramId = 0;
            PopUpStatus = PopUpStatus.Ok;

            if (ResetExportButtonState != null)
            {
                ResetExportButtonState();
            }

            RaiseClose(null, new EventArgs());
        }

        /// <summary>
        /// Converts both slider values back to times and records an audit field for each time whose
        /// HH:mm text differs from the helper's current value, then overwrites the helper. For
        /// example, helper AwakeTime 07:00 with AsleepTimeEnd 6.5 yields an AwakeTime entry with
        /// old "07:00" and new "06:30".
        /// </summary>
        private void SaveAwakeAsleepTime()
        {
            DateTime awakeTime = ConvertToDateTime(AsleepTimeEnd);
            DateTime asleepTime = ConvertToDateTime(AsleepTimeStart);


            List<AuditField> auditFields = new List<AuditField>();

            // The old text is read before the helper is overwritten; reading it afterwards would
            // make every comparison equal and no audit field would ever be added.
            string stringOldValue = Convert.ToString(ABPStudyDataHelper.Instance.AwakeTime.ToString("HH:mm"));
            string stringNewValue = Convert.ToString(awakeTime.ToString("HH:mm"));
            // The comparison ignores case, and a blank text on either side skips the entry.
            if (!string.IsNullOrWhiteSpace(stringOldValue) && !string.IsNullOrWhiteSpace(stringNewValue) && string.Compare(stringOldValue, stringNewValue, true) != 0)
            {
                auditFields.Add(new AuditField
                {
                    Field = "AwakeTime",
                    OldValue = stringOldValue,
                    NewValue = stringNewValue
                });
            }

            stringOldValue = Convert.ToString(ABPStudyDataHelper.Instance.AsleepTime.ToString("HH:mm"));
            stringNewValue = Convert.ToString(asleepTime.ToString("HH:mm"));
            if (!string.IsNullOrWhiteSpace(stringOldValue) && !string.IsNullOrWhiteSpace(stringNewValue) && string.Compare(stringOldValue, stringNewValue, true) != 0)
            {
                auditFields.Add(new AuditField
                {
                    Field = "AsleepTime",
                    OldValue = stringOldValue,
                    NewValue = stringNewValue
                });
            }
            // The helper takes the new times even when there is no saved patient program; only the
            // database write and the audit depend on the id.
            ABPStudyDataHelper.Instance.AwakeTime = awakeTime;
            ABPStudyDataHelper.Instance.AsleepTime = asleepTime;

            using (var model = new ABPMStudyModel())
            {
                long patientProgramId = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientProgramID;
                // Only a positive PatientProgramID is written to the database and audited;
                // otherwise the new times stay on the helper alone.
                if (patientProgramId > 0)
                {
                    model.UpdateAwakeAsleepTime(ABPStudyDataHelper.Instance.AwakeTime, ABPStudyDataHelper.Instance.AsleepTime,
                                                patientProgramId);

                    // Each name part falls back to an empty string when the patient program is
                    // null, giving last, first and middle names separated by single spaces.
                    string patientName = string.Format("{0} {1} {2}", (ABPStudyDataHelper.Instance.LANDENEXPatientProgram != null ? ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientLastName : string.Empty),
                                    (ABPStudyDataHelper.Instance.LANDENEXPatientProgram != null ? ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientFirstName : string.Empty), (ABPStudyDataHelper.Instance.LANDENEXPatientProgram != null ?
                                                                     ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientMiddleName : string.Empty));

                    // No audit entry is logged when neither time changed.
                    if (auditFields.Count > 0)
                    {
                        LogAudit(ActionType.Updated,
                            AuditableEvent.Awake_AsleepTimes,
                            auditFields,
                            ABPStudyDataHelper.Instance.LANDENEXPatientProgram != null ? ABPStudyDataHelper.Instance.LANDENEXPatientProgram.ExternalPatientID : string.Empty,
                            patientName,
                            ABPStudyDataHelper.Instance.LANDENEXPatientProgram != null ? ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyName : string.Empty,
                            ABPStudyDataHelper.Instance.LANDENEXPatientProgram != null ? ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyNumber : string.Empty);
                    }
                }
            }
            // The event is written whether or not anything was persisted.
            LogEvent(LANDENEXEvent.LANDENEX0020);
        }

        /// <summary>
        /// Copies the chosen brachial and central thresholds into ABPStudyDataHelper, then persists
        /// both with one UpdateThresholds call and logs one audit entry with every collected field.
        /// Each audit builder runs before the matching helper values are overwritten, because it
        /// reads the old values from those same helper objects.
        /// </summary>
        private void SaveThresholds()
        {
            List<AuditField> auditFields = new List<AuditField>();

            // The brachial mode change is audited only when it differs from the helper's current
            // mode.
            if (ABPStudyDataHelper.Instance.UseGlobalThresholds != UseGlobalThresholds)
            {
                auditFields.Add(new AuditField
                {
                    Field = "BrachialThreshold",
                    OldValue = ABPStudyDataHelper.Instance.UseGlobalThresholds ? "Global" : "Custom",
                    NewValue = UseGlobalThresholds ? "Global" : "Custom",
                });
            }

            ABPStudyDataHelper.Instance.UseGlobalThresholds = UseGlobalThresholds;
            if (UseGlobalThresholds)
            {
                // Old values and the old standard are read here, so this call must stay before the
                // assignments below and before SelectedBrachialBPStandard changes.
                BuildBrachialThresholdAudit(ABPStudyDataHelper.Instance.BrachialThreshold, GlobalBBPThresholdViewModel, auditFields);
                ABPStudyDataHelper.Instance.BrachialThreshold.AwakeSystolic = GlobalBBPThresholdViewModel.AwakeSysValue;
                ABPStudyDataHelper.Instance.BrachialThreshold.AwakeDiastolic = GlobalBBPThresholdViewModel.AwakeDiaValue;
                ABPStudyDataHelper.Instance.BrachialThreshold.AsleepSystolic = GlobalBBPThresholdViewModel.AsleepSysValue;
                ABPStudyDataHelper.Instance.BrachialThreshold.AsleepDiastolic = GlobalBBPThresholdViewModel.AsleepDiaValue;
                // The recorded standard follows the global tab's selection, checked as JNC7_AHA,
                // then ESH, otherwise Custom.
                if (GlobalBBPThresholdViewModel.IsJNC7AHAGlobalStandardSelected)
                {
                    ABPStudyDataHelper.Instance.SelectedBrachialBPStandard = BrachialBPStandard.JNC7_AHA;
                }
                else if (GlobalBBPThresholdViewModel.IsESHGlobalStandardSelected)
                {
                    ABPStudyDataHelper.Instance.SelectedBrachialBPStandard = BrachialBPStandard.ESH;
                }
                else
                {
                    ABPStudyDataHelper.Instance.SelectedBrachialBPStandard = BrachialBPStandard.Custom;
                }
            }
            else
            {
                BuildBrachialThresholdAudit(ABPStudyDataHelper.Instance.BrachialThreshold, CustomBBPThresholdViewModel, auditFields);
                ABPStudyDataHelper.Instance.BrachialThreshold.AwakeSystolic = CustomBBPThresholdViewModel.AwakeSysValue;
                ABPStudyDataHelper.Instance.BrachialThreshold.AwakeDiastolic = CustomBBPThresholdViewModel.AwakeDiaValue;
                ABPStudyDataHelper.Instance.BrachialThreshold.AsleepSystolic = CustomBBPThresholdViewModel.AsleepSysValue;
                ABPStudyDataHelper.Instance.BrachialThreshold.AsleepDiastolic = CustomBBPThresholdViewModel.AsleepDiaValue;
                // In custom mode the standard becomes Custom when the Default standard is selected
                // or the previous standard was ESH or JNC7_AHA; any other previous value is kept.
                if (CustomBBPThresholdViewModel.IsDefaultStandardSelected ||
                    ABPStudyDataHelper.Instance.SelectedBrachialBPStandard.Equals(BrachialBPStandard.ESH) ||
                    ABPStudyDataHelper.Instance.SelectedBrachialBPStandard.Equals(BrachialBPStandard.JNC7_AHA))
                {
                    ABPStudyDataHelper.Instance.SelectedBrachialBPStandard = BrachialBPStandard.Custom;
                }
            }

            // Unlike the brachial mode, the central mode and time period entries are added on
            // every save, even when old and new match.
            auditFields.Add(new AuditField
            {
                Field = "CentralThreshold",
                OldValue = ABPStudyDataHelper.Instance.CentralThreshold.IsGlobal ? "Global" : "Custom",
                NewValue = CentralThresholdViewModel.UseGlobalThresholds ? "Global" : "Custom",
            });
            auditFields.Add(new AuditField
            {
                Field = "CentralThresholdAwakeAsleep",
                OldValue = ABPStudyDataHelper.Instance.UseCentralAwake ? TimePeriodDto.Awake.Key : TimePeriodDto.Asleep.Key,
                NewValue = CentralThresholdViewModel.TimePeriod.Equals(TimePeriodDto.Awake) ? TimePeriodDto.Awake.Key : TimePeriodDto.Asleep.Key,
            });

            // True only when the central time period equals Awake; any other period counts as
            // asleep both here and in the audit text above.
            ABPStudyDataHelper.Instance.UseCentralAwake = CentralThresholdViewModel.TimePeriod.Equals(TimePeriodDto.Awake);
            if (CentralThresholdViewModel.UseGlobalThresholds)
            {
                // The helper's current central values serve as the old audit values, so this runs
                // before they are replaced.
                BuildCentralThresholdAudit(ABPStudyDataHelper.Instance.CentralThreshold,
                                           CentralThresholdViewModel.AwakeCentralThreshold.Global,
                                           CentralThresholdViewModel.AsleepCentralThreshold.Global,
                                           auditFields);
                ABPStudyDataHelper.Instance.CentralThreshold.AwakeSystolic = CentralThresholdViewModel.AwakeCentralThreshold.Global.CsysValue;
                ABPStudyDataHelper.Instance.CentralThreshold.AsleepSystolic = CentralThresholdViewModel.AsleepCentralThreshold.Global.CsysValue;
                ABPStudyDataHelper.Instance.CentralThreshold.AwakeCpp = CentralThresholdViewModel.AwakeCentralThreshold.Global.CppValue;
                ABPStudyDataHelper.Instance.CentralThreshold.AsleepCpp = CentralThresholdViewModel.AsleepCentralThreshold.Global.CppValue;
                ABPStudyDataHelper.Instance.CentralThreshold.AwakeCap = CentralThresholdViewModel.AwakeCentralThreshold.Global.CapValue;
                ABPStudyDataHelper.Instance.CentralThreshold.AsleepCap = CentralThresholdViewModel.AsleepCentralThreshold.Global.CapValue;
                ABPStudyDataHelper.Instance.CentralThreshold.AwakeCaix = CentralThresholdViewModel.AwakeCentralThreshold.Global.CaIxValue;
                ABPStudyDataHelper.Instance.CentralThreshold.AsleepCaix = CentralThresholdViewModel.AsleepCentralThreshold.Global.CaIxValue;
                // Caix and Caix75 are both filled from the same CaIx slider value, here and in the
                // custom branch.
                ABPStudyDataHelper.Instance.CentralThreshold.AwakeCaix75 = CentralThresholdViewModel.AwakeCentralThreshold.Global.CaIxValue;
                ABPStudyDataHelper.Instance.CentralThreshold.AsleepCaix75 = CentralThresholdViewModel.AsleepCentralThreshold.Global.CaIxValue;
                // This IsGlobal becomes the old mode shown in the next save's CentralThreshold
                // audit entry.
                ABPStudyDataHelper.Instance.CentralThreshold.IsGlobal = true;
            }
            else
            {
                BuildCentralThresholdAudit(ABPStudyDataHelper.Instance.CentralThreshold,
                                           CentralThresholdViewModel.AwakeCentralThreshold.Custom,
                                           CentralThresholdViewModel.AsleepCentralThreshold.Custom,
                                           auditFields);
                ABPStudyDataHelper.Instance.CentralThreshold.AwakeSystolic = CentralThresholdViewModel.AwakeCentralThreshold.Custom.CsysValue;
                ABPStudyDataHelper.Instance.CentralThreshold.AsleepSystolic = CentralThresholdViewModel.AsleepCentralThreshold.Custom.CsysValue;
                ABPStudyDataHelper.Instance.CentralThreshold.AwakeCpp = CentralThresholdViewModel.AwakeCentralThreshold.Custom.CppValue;
                ABPStudyDataHelper.Instance.CentralThreshold.AsleepCpp = CentralThresholdViewModel.AsleepCentralThreshold.Custom.CppValue;
                ABPStudyDataHelper.Instance.CentralThreshold.AwakeCap = CentralThresholdViewModel.AwakeCentralThreshold.Custom.CapValue;
                ABPStudyDataHelper.Instance.CentralThreshold.AsleepCap = CentralThresholdViewModel.AsleepCentralThreshold.Custom.CapValue;
                ABPStudyDataHelper.Instance.CentralThreshold.AwakeCaix = CentralThresholdViewModel.AwakeCentralThreshold.Custom.CaIxValue;
                ABPStudyDataHelper.Instance.CentralThreshold.AsleepCaix = CentralThresholdViewModel.AsleepCentralThreshold.Custom.CaIxValue;
                ABPStudyDataHelper.Instance.CentralThreshold.AwakeCaix75 = CentralThresholdViewModel.AwakeCentralThreshold.Custom.CaIxValue;
                ABPStudyDataHelper.Instance.CentralThreshold.AsleepCaix75 = CentralThresholdViewModel.AsleepCentralThreshold.Custom.CaIxValue;
                ABPStudyDataHelper.Instance.CentralThreshold.IsGlobal = false;
            }

            using (var model = new ABPMStudyModel())
            {
                // A new brachial threshold carries the mode and the four values just written to
                // the helper, while the central threshold is passed as the helper's own object.
                BPThreshold bpThreshold = new BPThreshold()
                {
                    IsGlobal = UseGlobalThresholds,
                    AwakeSystolic = ABPStudyDataHelper.Instance.BrachialThreshold.AwakeSystolic,
                    AwakeDiastolic = ABPStudyDataHelper.Instance.BrachialThreshold.AwakeDiastolic,
                    AsleepSystolic = ABPStudyDataHelper.Instance.BrachialThreshold.AsleepSystolic,
                    AsleepDiastolic = ABPStudyDataHelper.Instance.BrachialThreshold.AsleepDiastolic
                };
                // The standard is attached only in global mode; in custom mode it is left unset
                // here.
                if (UseGlobalThresholds)
                {
                    bpThreshold.BrachialBPStandard = ABPStudyDataHelper.Instance.SelectedBrachialBPStandard;
                }
                model.UpdateThresholds(
                    bpThreshold,
                    ABPStudyDataHelper.Instance.CentralThreshold,
                    ABPStudyDataHelper.Instance.LANDENEXPatientProgram.LandenexPatientID);

                // The audit entry is logged on every save, since the central mode and time period
                // fields always make the list non-empty.
                string patientName = string.Format("{0} {1} {2}", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientLastName,
                                                                    ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientFirstName,
                                                                    ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientMiddleName);

                LogAudit(ActionType.Updated, AuditableEvent.ABPMThreshold,
                            auditFields,
                            ABPStudyDataHelper.Instance.LANDENEXPatientProgram.ExternalPatientID,
                            patientName,
                            ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyName, ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyNumber);
            }
            LogEvent(LANDENEXEvent.LANDENEX0021);
        }

        /// <summary>
        /// Cancel writes nothing back; the helper, the database and the audit log are left as they
        /// were, and only the status and the close event change.
        /// </summary>
        private void ExecuteCancelCommand()
        {
            PopUpStatus = PopUpStatus.Cancel;
            RaiseClose(null, new EventArgs());
        }

        /// <summary>
        /// Turns a slider value into a time by building an hour:minute text and parsing it with
        /// HelperFunctions.StringToDate. 24 is first mapped to 0 so the end of the scale reads as
        /// midnight. The invariant culture keeps the decimal point a '.', so 6.5 splits into "6"
        /// and "5" and yields "6:30"; 22 yields "22:00", and any fraction other than .5, such as
        /// 7.25, is also written as ":00".
        /// </summary>
        private DateTime ConvertToDateTime(double value)
        {
            if (value == 24)
            {
                value = 0;
            }

            string strTime;
            string[] values = value.ToString(CultureInfo.InvariantCulture).Split('.');
            if (values.Count() > 1)
            {
                if (values[1] == "5")
                {
                    strTime = values[0] + ":30";
                }
                else
                {
                    strTime = values[0] + ":00";
                }
            }
            else
            {
                strTime = values[0] + ":00";
            }
            return HelperFunctions.StringToDate(strTime);
        }

        /// <summary>
        /// Notifies the time range observers.
        /// </summary>
        public void NotifyTimeRangeObservers()
        {
            if (TimeRangeObserver != null)
            {
                TimeRangeObserver.UpdateTimeSlice(AwakeIntervals, AsleepIntervals, new ObservableCollection<SpecialTime>());
            }
        }

        /// <summary>
        /// Adds four value entries comparing the helper's current brachial threshold with the
        /// chosen view model, whether or not they differ, plus a standard entry when one of the
        /// three standards is selected. SaveThresholds calls it with either the global or the
        /// custom view model. Nothing is added when either argument is null.
        /// </summary>
        private void BuildBrachialThresholdAudit(BPThreshold bPThreshold, BBPThresholdsViewModel globalThreshold, List<AuditField> fields)
        {
            if (bPThreshold != null && globalThreshold != null)
            {
                // Checked in the order JNC7_AHA, ESH, Default; the first selected one gives its
                // localized name, and none selected gives an empty string, which skips the
                // standard entry.
                var strStandard = globalThreshold.IsJNC7AHAGlobalStandardSelected ? GetThresholdStandard("JNC7_AHA")
                    : globalThreshold.IsESHGlobalStandardSelected ? GetThresholdStandard("ESH")
                    : globalThreshold.IsDefaultStandardSelected ? GetThresholdStandard("Default")
                    : string.Empty;

                fields.Add(new AuditField
                {
                    Field = "BrachialAwakeSystolic",
                    NewValue = Convert.ToString(globalThreshold.AwakeSysValue),
                    OldValue = Convert.ToString(bPThreshold.AwakeSystolic),
                });
                fields.Add(new AuditField
                {
                    Field = "BrachialAwakeDiastolic",
                    NewValue = Convert.ToString(globalThreshold.AwakeDiaValue),
                    OldValue = Convert.ToString(bPThreshold.AwakeDiastolic),
                });
                fields.Add(new AuditField
                {
                    Field = "BrachialAsleepSystolic",
                    NewValue = Convert.ToString(globalThreshold.AsleepSysValue),
                    OldValue = Convert.ToString(bPThreshold.AsleepSystolic),
                });
                fields.Add(new AuditField
                {
                    Field = "BrachialAsleepDiastolic",
                    NewValue = Convert.ToString(globalThreshold.AsleepDiaValue),
                    OldValue = Convert.ToString(bPThreshold.AsleepDiastolic),
                });
                if (!string.IsNullOrWhiteSpace(strStandard))
                {
                    // The new value is the translated name while the old value is the enum name of
                    // the helper's current standard, which SaveThresholds has not yet changed at
                    // this point.
                    fields.Add(new AuditField
                    {
                        Field = "BrachialBpStandard",
                        NewValue = strStandard,
                        OldValue = Convert.ToString(ABPStudyDataHelper.Instance.SelectedBrachialBPStandard),
                    });
                }
            }
        }
        /// <summary>
        /// Looks the key up through LocalizationManager against this assembly's
        /// Properties.Resources; a blank key returns an empty string without any lookup.
        /// </summary>
        private string GetThresholdStandard(string key)
        {
            string strStandard = string.Empty;
            if (!string.IsNullOrWhiteSpace(key))
            {
                strStandard = LocalizationManager.Instance().Translate(key, string.Empty, typeof(Properties.Resources)).ToString();
            }

            return strStandard;
        }

        /// <summary>
        /// Adds four entries per period, systolic, pulse pressure, augmentation index and
        /// augmentation pressure, pairing each slider value with the helper's current central
        /// value. A value of -1 on either side is written as "--", so a slider at -1 against a
        /// stored 90 logs new "--" and old "90". A period is skipped when its slider group is null,
        /// and everything when the threshold is null.
        /// </summary>
        private void BuildCentralThresholdAudit(BPThreshold bPThreshold, UseThresholdSilderViewModel awakeThreshold, UseThresholdSilderViewModel asleepThreshold, List<AuditField> fields)
        {
            if (bPThreshold != null)
            {
                if (awakeThreshold != null)
                {
                    fields.Add(new AuditField
                    {
                        Field = "CentralAwakeSystolic",
                        NewValue = awakeThreshold.CsysValue.Equals(-1) ? "--" : Convert.ToString(awakeThreshold.CsysValue),
                        OldValue = bPThreshold.AwakeSystolic.Equals(-1) ? "--" : Convert.ToString(bPThreshold.AwakeSystolic),
                    });
                    fields.Add(new AuditField
                    {
                        Field = "CentralAwakePulsePressure",
                        NewValue = awakeThreshold.CppValue.Equals(-1) ? "--" : Convert.ToString(awakeThreshold.CppValue),
                        OldValue = bPThreshold.AwakeCpp.Equals(-1) ? "--" : Convert.ToString(bPThreshold.AwakeCpp),
                    });
                    fields.Add(new AuditField
                    {
                        Field = "CentralAwakeAugmentationIndex",
                        NewValue = awakeThreshold.CaIxValue.Equals(-1) ? "--" : Convert.ToString(awakeThreshold.CaIxValue),
                        OldValue = bPThreshold.AwakeCaix.Equals(-1) ? "--" : Convert.ToString(bPThreshold.AwakeCaix),
                    });
                    fields.Add(new AuditField
                    {
                        Field = "CentralAwakeAugmentationPressure",
                        NewValue = awakeThreshold.CapValue.Equals(-1) ? "--" : Convert.ToString(awakeThreshold.CapValue),
                        OldValue = bPThreshold.AwakeCap.Equals(-1) ? "--" : Convert.ToString(bPThreshold.AwakeCap),
                    });
                }
                if (asleepThreshold != null)
                {
                    fields.Add(new AuditField
                    {
                        Field = "CentralAsleepSystolic",
                        NewValue = asleepThreshold.CsysValue.Equals(-1) ? "--" : Convert.ToString(asleepThreshold.CsysValue),
                        OldValue = bPThreshold.AsleepSystolic.Equals(-1) ? "--" : Convert.ToString(bPThreshold.AsleepSystolic),
                    });
                    fields.Add(new AuditField
                    {
                        Field = "CentralAsleepPulsePressure",
                        NewValue = asleepThreshold.CppValue.Equals(-1) ? "--" : Convert.ToString(asleepThreshold.CppValue),
                        OldValue = bPThreshold.AsleepCpp.Equals(-1) ? "--" : Convert.ToString(bPThreshold.AsleepCpp),
                    });
                    fields.Add(new AuditField
                    {
                        Field = "CentralAsleepAugmentationIndex",
                        NewValue = asleepThreshold.CaIxValue.Equals(-1) ? "--" : Convert.ToString(asleepThreshold.CaIxValue),
                        OldValue = bPThreshold.AsleepCaix.Equals(-1) ? "--" : Convert.ToString(bPThreshold.AsleepCaix),
                    });
                    fields.Add(new AuditField
                    {
                        Field = "CentralAsleepAugmentationPressure",
                        NewValue = asleepThreshold.CapValue.Equals(-1) ? "--" : Convert.ToString(asleepThreshold.CapValue),
                        OldValue = bPThreshold.AsleepCap.Equals(-1) ? "--" : Convert.ToString(bPThreshold.AsleepCap),
                    });
                }
            }
        }

        #region LogEvents
        /// <summary>
        /// Writes the event's description under the logged-in user's name, or "AppDefault" when no
        /// user is logged in. Model exceptions pass through; any other failure is wrapped in
        /// LANDENEXViewModelException.
        /// </summary>
        private void LogEvent(LANDENEXEvent landenexEvent)
        {
            try
            {
                string userName = AuthEngine.Instance.LANDENEXLoggedInUser != null ? AuthEngine.Instance.LANDENEXLoggedInUser.UserName : "AppDefault";
                Log.Instance.Write(landenexEvent.Description(), userName);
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
    }
}
