/*
 * Holds one patient program's monitor configuration as an Entity Framework entity, and every
 * scalar change passes through the ObjectContext change tracker. Each setter runs the same steps
 * in order: a partial Changing hook, then ReportPropertyChanging, then a write of the backing
 * field through StructuralObject.SetValidValue, then ReportPropertyChanged, then a partial Changed
 * hook. That order lets the tracker capture the old value before the write and notify listeners
 * after it. The factory method fills the key and the columns that cannot be null. The link to the
 * owning PatientProgram has no field of its own; it lives in the RelationshipManager and is
 * reached through two navigation properties that use the same relationship and role names.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel;
namespace ElsaFen.LANDENEX.Schemas
{
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="PatientProgramMonitorConfiguration")]
    public partial class PatientProgramMonitorConfiguration : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new PatientProgramMonitorConfiguration object.
        /// </summary>
        /// <param name="programMonitorConfigSettingsID">Initial value of the ProgramMonitorConfigSettingsID property.</param>
        /// <param name="patientProgramId">Initial value of the PatientProgramId property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        /// <param name="createdOn">Initial value of the CreatedOn property.</param>
        /// <param name="cbpLockoutPeriod">Initial value of the CbpLockoutPeriod property.</param>
        public static PatientProgramMonitorConfiguration CreatePatientProgramMonitorConfiguration(global::System.Int64 programMonitorConfigSettingsID, global::System.Int64 patientProgramId, global::System.String createdBy, global::System.DateTime createdOn,global::System.String cbpLockoutPeriod)
        {
            // Builds a detached entity with only five values set: the key, the parent program id,
            // the two creation audit fields and the lockout period. Every other column stays at
            // its default, which is null for all the remaining properties because each of them is
            // a nullable type or a string. The assignments go through the public setters, so any
            // Changing or Changed hook that exists elsewhere in this partial class also fires
            // during construction.
            PatientProgramMonitorConfiguration patientprogrammonitorconfiguration = new PatientProgramMonitorConfiguration();
            // The key field starts at 0 on a new instance, and the key setter only reports when
            // the value differs. So passing 0 here raises no change events and calls no hooks.
            // Passing 12 runs the full notify-and-write sequence.
            patientprogrammonitorconfiguration.ProgramMonitorConfigSettingsID = programMonitorConfigSettingsID;
            patientprogrammonitorconfiguration.PatientProgramId = patientProgramId;
            // The CreatedBy setter rejects null with a ConstraintException. A null createdBy
            // therefore throws here, before CreatedOn and the lockout period are assigned, and the
            // half-built instance is discarded with the exception.
            patientprogrammonitorconfiguration.CreatedBy = createdBy;
            patientprogrammonitorconfiguration.CreatedOn = createdOn;
            // cbpLockoutPeriod is the second string that must not be null, and it is assigned
            // last. A null value fails only after the other four values are already stored on an
            // instance that is never returned.
            patientprogrammonitorconfiguration.CbpLockoutPeriod = cbpLockoutPeriod;
            return patientprogrammonitorconfiguration;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// EntityKeyProperty=true makes this column the entity key. The context identifies the
        /// tracked instance by it, so two tracked instances of this type must not share a value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ProgramMonitorConfigSettingsID
        {
            get
            {
                return _ProgramMonitorConfigSettingsID;
            }
            set
            {
                // Only the key setter compares before reporting; assigning the value it already
                // holds skips the reports and hooks entirely. For entities attached to a context,
                // the change tracker refuses a key change at ReportPropertyChanging. This guard
                // therefore lets code reassign an unchanged key, for example when copying all
                // values onto an attached instance, without tripping that check.
                if (_ProgramMonitorConfigSettingsID != value)
                {
                    // The Changing hook runs before any report, so an implementation in another
                    // part of this partial class sees the incoming value while the field still
                    // holds the old one. If no such implementation exists, the language drops the
                    // call.
                    OnProgramMonitorConfigSettingsIDChanging(value);
                    // ReportPropertyChanging must come before the field write so the state manager
                    // records the value being replaced as the original. If the order were swapped,
                    // the tracker would capture the new value as the original and lose the real
                    // one.
                    ReportPropertyChanging("ProgramMonitorConfigSettingsID");
                    // For an Int64, SetValidValue returns the value unchanged and makes no range
                    // check. It is called so that every property follows one form.
                    _ProgramMonitorConfigSettingsID = StructuralObject.SetValidValue(value);
                    // Reported after the write so change listeners and the tracker read the new
                    // key when they are notified; the Changed hook below then runs last.
                    ReportPropertyChanged("ProgramMonitorConfigSettingsID");
                    OnProgramMonitorConfigSettingsIDChanged();
                }
            }
        }
        /// <summary>
        /// The backing field defaults to 0 on a new instance, which is why a factory call with 0
        /// raises no change events.
        /// </summary>
        private global::System.Int64 _ProgramMonitorConfigSettingsID;
        partial void OnProgramMonitorConfigSettingsIDChanging(global::System.Int64 value);
        partial void OnProgramMonitorConfigSettingsIDChanged();
    
        /// <summary>
        /// Not part of the key, and declared as not nullable; as an Int64 it can never hold null,
        /// so an instance whose value is never set keeps 0.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 PatientProgramId
        {
            get
            {
                return _PatientProgramId;
            }
            set
            {
                // This setter, like all the remaining ones, has no equality check. Assigning the
                // current value again still runs both reports and both hooks, so the property can
                // be marked modified and sent in an update even though nothing differs.
                OnPatientProgramIdChanging(value);
                ReportPropertyChanging("PatientProgramId");
                _PatientProgramId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PatientProgramId");
                OnPatientProgramIdChanged();
            }
        }
        /// <summary>
        /// Defaults to 0; the factory always sets it, so a factory-built instance carries the
        /// parent program id given by the caller.
        /// </summary>
        private global::System.Int64 _PatientProgramId;
        partial void OnPatientProgramIdChanging(global::System.Int64 value);
        partial void OnPatientProgramIdChanged();
    
        /// <summary>
        /// Optional number; the IsNullable=true attribute matches the Nullable&lt;Int64&gt; type,
        /// so null is a legal stored value. The factory never sets it, so it stays null until
        /// assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> PatientID
        {
            get
            {
                return _PatientID;
            }
            set
            {
                OnPatientIDChanging(value);
                ReportPropertyChanging("PatientID");
                // SetValidValue for a nullable value type passes null and non-null values through
                // unchanged.
                _PatientID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PatientID");
                OnPatientIDChanged();
            }
        }
        private global::System.Nullable<global::System.Int64> _PatientID;
        partial void OnPatientIDChanging(global::System.Nullable<global::System.Int64> value);
        partial void OnPatientIDChanged();
    
        /// <summary>
        /// String columns marked IsNullable=true call SetValidValue with true, which accepts null.
        /// An empty string is also stored as given, because this class does no trimming and no
        /// length check.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SiteNumber
        {
            get
            {
                return _SiteNumber;
            }
            set
            {
                OnSiteNumberChanging(value);
                ReportPropertyChanging("SiteNumber");
                _SiteNumber = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("SiteNumber");
                OnSiteNumberChanged();
            }
        }
        private global::System.String _SiteNumber;
        partial void OnSiteNumberChanging(global::System.String value);
        partial void OnSiteNumberChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String StudyNumber
        {
            get
            {
                return _StudyNumber;
            }
            set
            {
                OnStudyNumberChanging(value);
                ReportPropertyChanging("StudyNumber");
                _StudyNumber = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("StudyNumber");
                OnStudyNumberChanged();
            }
        }
        private global::System.String _StudyNumber;
        partial void OnStudyNumberChanging(global::System.String value);
        partial void OnStudyNumberChanged();
    
        /// <summary>
        /// Held as free text. Nothing here limits it to a fixed set of values, so any comparison
        /// against expected values is left to the code that reads it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String IntervalType
        {
            get
            {
                return _IntervalType;
            }
            set
            {
                OnIntervalTypeChanging(value);
                ReportPropertyChanging("IntervalType");
                _IntervalType = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("IntervalType");
                OnIntervalTypeChanged();
            }
        }
        private global::System.String _IntervalType;
        partial void OnIntervalTypeChanging(global::System.String value);
        partial void OnIntervalTypeChanged();
    
        /// <summary>
        /// Settings such as this one, MaxPressure and RetryAttempts are stored as strings, so
        /// nothing is parsed on assignment. A value like "abc" is accepted here and only fails
        /// wherever a caller converts it to a number.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String MinTimeBetweenReading
        {
            get
            {
                return _MinTimeBetweenReading;
            }
            set
            {
                OnMinTimeBetweenReadingChanging(value);
                ReportPropertyChanging("MinTimeBetweenReading");
                _MinTimeBetweenReading = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("MinTimeBetweenReading");
                OnMinTimeBetweenReadingChanged();
            }
        }
        private global::System.String _MinTimeBetweenReading;
        partial void OnMinTimeBetweenReadingChanging(global::System.String value);
        partial void OnMinTimeBetweenReadingChanged();
    
        /// <summary>
        /// No comparison against a minimum or against any other setting is made on assignment; each
        /// setter here stands alone and touches only its own field.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String MaxPressure
        {
            get
            {
                return _MaxPressure;
            }
            set
            {
                OnMaxPressureChanging(value);
                ReportPropertyChanging("MaxPressure");
                _MaxPressure = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("MaxPressure");
                OnMaxPressureChanged();
            }
        }
        private global::System.String _MaxPressure;
        partial void OnMaxPressureChanging(global::System.String value);
        partial void OnMaxPressureChanged();
    
        /// <summary>
        /// Kept as text like the neighbouring settings; "3" and an empty string are both stored
        /// without complaint, and an empty string is not turned into null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String RetryAttempts
        {
            get
            {
                return _RetryAttempts;
            }
            set
            {
                OnRetryAttemptsChanging(value);
                ReportPropertyChanging("RetryAttempts");
                _RetryAttempts = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("RetryAttempts");
                OnRetryAttemptsChanged();
            }
        }
        private global::System.String _RetryAttempts;
        partial void OnRetryAttemptsChanging(global::System.String value);
        partial void OnRetryAttemptsChanged();
    
        /// <summary>
        /// ManualReading through DisplayResults hold device option values as text. Each setter
        /// writes only its own field, so changing one option never resets or updates another.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ManualReading
        {
            get
            {
                return _ManualReading;
            }
            set
            {
                OnManualReadingChanging(value);
                ReportPropertyChanging("ManualReading");
                _ManualReading = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ManualReading");
                OnManualReadingChanged();
            }
        }
        private global::System.String _ManualReading;
        partial void OnManualReadingChanging(global::System.String value);
        partial void OnManualReadingChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String AudibleAlerts
        {
            get
            {
                return _AudibleAlerts;
            }
            set
            {
                OnAudibleAlertsChanging(value);
                ReportPropertyChanging("AudibleAlerts");
                _AudibleAlerts = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AudibleAlerts");
                OnAudibleAlertsChanged();
            }
        }
        private global::System.String _AudibleAlerts;
        partial void OnAudibleAlertsChanging(global::System.String value);
        partial void OnAudibleAlertsChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String EventMarking
        {
            get
            {
                return _EventMarking;
            }
            set
            {
                OnEventMarkingChanging(value);
                ReportPropertyChanging("EventMarking");
                _EventMarking = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("EventMarking");
                OnEventMarkingChanged();
            }
        }
        private global::System.String _EventMarking;
        partial void OnEventMarkingChanging(global::System.String value);
        partial void OnEventMarkingChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DayNightButton
        {
            get
            {
                return _DayNightButton;
            }
            set
            {
                OnDayNightButtonChanging(value);
                ReportPropertyChanging("DayNightButton");
                _DayNightButton = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DayNightButton");
                OnDayNightButtonChanged();
            }
        }
        private global::System.String _DayNightButton;
        partial void OnDayNightButtonChanging(global::System.String value);
        partial void OnDayNightButtonChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DisplayResults
        {
            get
            {
                return _DisplayResults;
            }
            set
            {
                OnDisplayResultsChanging(value);
                ReportPropertyChanging("DisplayResults");
                _DisplayResults = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DisplayResults");
                OnDisplayResultsChanged();
            }
        }
        private global::System.String _DisplayResults;
        partial void OnDisplayResultsChanging(global::System.String value);
        partial void OnDisplayResultsChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String AdvanceType
        {
            get
            {
                return _AdvanceType;
            }
            set
            {
                OnAdvanceTypeChanging(value);
                ReportPropertyChanging("AdvanceType");
                _AdvanceType = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AdvanceType");
                OnAdvanceTypeChanged();
            }
        }
        private global::System.String _AdvanceType;
        partial void OnAdvanceTypeChanging(global::System.String value);
        partial void OnAdvanceTypeChanged();
    
        /// <summary>
        /// Stored as text, so whatever sign or format the caller uses is kept exactly as assigned;
        /// there is no conversion to a TimeSpan or offset type here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String TimeZoneDiff
        {
            get
            {
                return _TimeZoneDiff;
            }
            set
            {
                OnTimeZoneDiffChanging(value);
                ReportPropertyChanging("TimeZoneDiff");
                _TimeZoneDiff = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TimeZoneDiff");
                OnTimeZoneDiffChanged();
            }
        }
        private global::System.String _TimeZoneDiff;
        partial void OnTimeZoneDiffChanging(global::System.String value);
        partial void OnTimeZoneDiffChanged();
    
        /// <summary>
        /// Despite its Is prefix, this is a string and not a Boolean. The class does no conversion,
        /// so every reader and writer must agree on its text form.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String IsQualityControlAdded
        {
            get
            {
                return _IsQualityControlAdded;
            }
            set
            {
                OnIsQualityControlAddedChanging(value);
                ReportPropertyChanging("IsQualityControlAdded");
                _IsQualityControlAdded = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("IsQualityControlAdded");
                OnIsQualityControlAddedChanged();
            }
        }
        private global::System.String _IsQualityControlAdded;
        partial void OnIsQualityControlAddedChanging(global::System.String value);
        partial void OnIsQualityControlAddedChanged();
    
        /// <summary>
        /// QCReviewPeriodStart and QCReviewPeriodEnd are separate strings with independent setters.
        /// Nothing in this class parses them as dates or compares one with the other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String QCReviewPeriodStart
        {
            get
            {
                return _QCReviewPeriodStart;
            }
            set
            {
                OnQCReviewPeriodStartChanging(value);
                ReportPropertyChanging("QCReviewPeriodStart");
                _QCReviewPeriodStart = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("QCReviewPeriodStart");
                OnQCReviewPeriodStartChanged();
            }
        }
        private global::System.String _QCReviewPeriodStart;
        partial void OnQCReviewPeriodStartChanging(global::System.String value);
        partial void OnQCReviewPeriodStartChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String QCReviewPeriodEnd
        {
            get
            {
                return _QCReviewPeriodEnd;
            }
            set
            {
                OnQCReviewPeriodEndChanging(value);
                ReportPropertyChanging("QCReviewPeriodEnd");
                _QCReviewPeriodEnd = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("QCReviewPeriodEnd");
                OnQCReviewPeriodEndChanged();
            }
        }
        private global::System.String _QCReviewPeriodEnd;
        partial void OnQCReviewPeriodEndChanging(global::System.String value);
        partial void OnQCReviewPeriodEndChanged();
    
        /// <summary>
        /// This percentage is text, while the ScheduledReadingCapturedResult that follows is a
        /// nullable Boolean. The class computes neither from the other, so keeping the pair
        /// consistent rests on the code that assigns them.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ScheduledReadingCapturedPercent
        {
            get
            {
                return _ScheduledReadingCapturedPercent;
            }
            set
            {
                OnScheduledReadingCapturedPercentChanging(value);
                ReportPropertyChanging("ScheduledReadingCapturedPercent");
                _ScheduledReadingCapturedPercent = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ScheduledReadingCapturedPercent");
                OnScheduledReadingCapturedPercentChanged();
            }
        }
        private global::System.String _ScheduledReadingCapturedPercent;
        partial void OnScheduledReadingCapturedPercentChanging(global::System.String value);
        partial void OnScheduledReadingCapturedPercentChanged();
    
        /// <summary>
        /// Nullable&lt;bool&gt; gives three states: true, false, and null when never assigned.
        /// SetValidValue passes all three through, so null is not turned into false.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> ScheduledReadingCapturedResult
        {
            get
            {
                return _ScheduledReadingCapturedResult;
            }
            set
            {
                OnScheduledReadingCapturedResultChanging(value);
                ReportPropertyChanging("ScheduledReadingCapturedResult");
                _ScheduledReadingCapturedResult = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ScheduledReadingCapturedResult");
                OnScheduledReadingCapturedResultChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _ScheduledReadingCapturedResult;
        partial void OnScheduledReadingCapturedResultChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnScheduledReadingCapturedResultChanged();
    
        /// <summary>
        /// Same text-plus-result pattern as the scheduled-reading pair: this value is a string, and
        /// the Boolean after it is stored separately, with no link enforced here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ReadingsRequiredPerHour
        {
            get
            {
                return _ReadingsRequiredPerHour;
            }
            set
            {
                OnReadingsRequiredPerHourChanging(value);
                ReportPropertyChanging("ReadingsRequiredPerHour");
                _ReadingsRequiredPerHour = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ReadingsRequiredPerHour");
                OnReadingsRequiredPerHourChanged();
            }
        }
        private global::System.String _ReadingsRequiredPerHour;
        partial void OnReadingsRequiredPerHourChanging(global::System.String value);
        partial void OnReadingsRequiredPerHourChanged();
    
        /// <summary>
        /// Null, true and false are all stored as given; nothing derives this value from
        /// ReadingsRequiredPerHour on assignment.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> ReadingsRequiredPerHourResult
        {
            get
            {
                return _ReadingsRequiredPerHourResult;
            }
            set
            {
                OnReadingsRequiredPerHourResultChanging(value);
                ReportPropertyChanging("ReadingsRequiredPerHourResult");
                _ReadingsRequiredPerHourResult = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ReadingsRequiredPerHourResult");
                OnReadingsRequiredPerHourResultChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _ReadingsRequiredPerHourResult;
        partial void OnReadingsRequiredPerHourResultChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnReadingsRequiredPerHourResultChanged();
    
        /// <summary>
        /// Another text value whose matching result flag follows as a separate nullable Boolean;
        /// the two setters do not call each other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String HoursContainingValidReadings
        {
            get
            {
                return _HoursContainingValidReadings;
            }
            set
            {
                OnHoursContainingValidReadingsChanging(value);
                ReportPropertyChanging("HoursContainingValidReadings");
                _HoursContainingValidReadings = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("HoursContainingValidReadings");
                OnHoursContainingValidReadingsChanged();
            }
        }
        private global::System.String _HoursContainingValidReadings;
        partial void OnHoursContainingValidReadingsChanging(global::System.String value);
        partial void OnHoursContainingValidReadingsChanged();
    
        /// <summary>
        /// Nullable Boolean stored unchanged; a fresh instance holds null until some caller assigns
        /// it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> HoursContainingValidReadingsResult
        {
            get
            {
                return _HoursContainingValidReadingsResult;
            }
            set
            {
                OnHoursContainingValidReadingsResultChanging(value);
                ReportPropertyChanging("HoursContainingValidReadingsResult");
                _HoursContainingValidReadingsResult = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("HoursContainingValidReadingsResult");
                OnHoursContainingValidReadingsResultChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _HoursContainingValidReadingsResult;
        partial void OnHoursContainingValidReadingsResultChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnHoursContainingValidReadingsResultChanged();
    
        /// <summary>
        /// Stored as text like the other option fields; the class runs no timer or scheduling from
        /// it and only keeps the value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String StartStudyInFiveMinutes
        {
            get
            {
                return _StartStudyInFiveMinutes;
            }
            set
            {
                OnStartStudyInFiveMinutesChanging(value);
                ReportPropertyChanging("StartStudyInFiveMinutes");
                _StartStudyInFiveMinutes = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("StartStudyInFiveMinutes");
                OnStartStudyInFiveMinutesChanged();
            }
        }
        private global::System.String _StartStudyInFiveMinutes;
        partial void OnStartStudyInFiveMinutesChanging(global::System.String value);
        partial void OnStartStudyInFiveMinutesChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SphygmoCor
        {
            get
            {
                return _SphygmoCor;
            }
            set
            {
                OnSphygmoCorChanging(value);
                ReportPropertyChanging("SphygmoCor");
                _SphygmoCor = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("SphygmoCor");
                OnSphygmoCorChanged();
            }
        }
        private global::System.String _SphygmoCor;
        partial void OnSphygmoCorChanging(global::System.String value);
        partial void OnSphygmoCorChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Version
        {
            get
            {
                return _Version;
            }
            set
            {
                OnVersionChanging(value);
                ReportPropertyChanging("Version");
                _Version = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Version");
                OnVersionChanged();
            }
        }
        private global::System.String _Version;
        partial void OnVersionChanging(global::System.String value);
        partial void OnVersionChanged();
    
        /// <summary>
        /// Required column. Passing false to SetValidValue makes a null assignment throw a
        /// ConstraintException after the Changing hook and ReportPropertyChanging have already run.
        /// The field keeps its previous value because the write never happens. An empty string
        /// passes the check.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                OnCreatedByChanging(value);
                ReportPropertyChanging("CreatedBy");
                _CreatedBy = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CreatedBy");
                OnCreatedByChanged();
            }
        }
        private global::System.String _CreatedBy;
        partial void OnCreatedByChanging(global::System.String value);
        partial void OnCreatedByChanged();
    
        /// <summary>
        /// A non-nullable DateTime. If never assigned, it stays at DateTime.MinValue, and
        /// SetValidValue does not reject that value. The factory always sets it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime CreatedOn
        {
            get
            {
                return _CreatedOn;
            }
            set
            {
                OnCreatedOnChanging(value);
                ReportPropertyChanging("CreatedOn");
                _CreatedOn = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedOn");
                OnCreatedOnChanged();
            }
        }
        private global::System.DateTime _CreatedOn;
        partial void OnCreatedOnChanging(global::System.DateTime value);
        partial void OnCreatedOnChanged();
    
        /// <summary>
        /// The modification audit fields are optional, and no setter in this class updates them.
        /// Changing any other property leaves ModifiedBy and ModifiedOn untouched, so whatever code
        /// saves the change has to assign them itself.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ModifiedBy
        {
            get
            {
                return _ModifiedBy;
            }
            set
            {
                OnModifiedByChanging(value);
                ReportPropertyChanging("ModifiedBy");
                _ModifiedBy = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedBy");
                OnModifiedByChanged();
            }
        }
        private global::System.String _ModifiedBy;
        partial void OnModifiedByChanging(global::System.String value);
        partial void OnModifiedByChanged();
    
        /// <summary>
        /// Null on a new instance and after the factory; a value appears here only when a caller
        /// assigns one.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> ModifiedOn
        {
            get
            {
                return _ModifiedOn;
            }
            set
            {
                OnModifiedOnChanging(value);
                ReportPropertyChanging("ModifiedOn");
                _ModifiedOn = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ModifiedOn");
                OnModifiedOnChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _ModifiedOn;
        partial void OnModifiedOnChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnModifiedOnChanged();
    
        /// <summary>
        /// A string flag, not a Boolean. This class never filters, hides or removes anything based
        /// on it; setting it just stores the text and reports the change like any other column.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Deleted
        {
            get
            {
                return _Deleted;
            }
            set
            {
                OnDeletedChanging(value);
                ReportPropertyChanging("Deleted");
                _Deleted = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Deleted");
                OnDeletedChanged();
            }
        }
        private global::System.String _Deleted;
        partial void OnDeletedChanging(global::System.String value);
        partial void OnDeletedChanged();
        
        /// <summary>
        /// Null, true and false are all stored as given. No checksum is computed or compared in
        /// this class; it only keeps a result that a caller supplies.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Boolean> QualityControlChecksumMatched
        {
            get
            {
                return _QualityControlChecksumMatched;
            }
            set
            {
                OnQualityControlChecksumMatchedChanging(value);
                ReportPropertyChanging("QualityControlChecksumMatched");
                _QualityControlChecksumMatched = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("QualityControlChecksumMatched");
                OnQualityControlChecksumMatchedChanged();
            }
        }
        private global::System.Nullable<global::System.Boolean> _QualityControlChecksumMatched;
        partial void OnQualityControlChecksumMatchedChanging(global::System.Nullable<global::System.Boolean> value);
        partial void OnQualityControlChecksumMatchedChanged();
        
        /// <summary>
        /// Device model and serial number are optional strings stored as assigned, with no format
        /// check and no uniqueness check in this class.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DeviceModel
        {
            get
            {
                return _DeviceModel;
            }
            set
            {
                OnDeviceModelChanging(value);
                ReportPropertyChanging("DeviceModel");
                _DeviceModel = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DeviceModel");
                OnDeviceModelChanged();
            }
        }
        private global::System.String _DeviceModel;
        partial void OnDeviceModelChanging(global::System.String value);
        partial void OnDeviceModelChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DeviceSerialNumber
        {
            get
            {
                return _DeviceSerialNumber;
            }
            set
            {
                OnDeviceSerialNumberChanging(value);
                ReportPropertyChanging("DeviceSerialNumber");
                _DeviceSerialNumber = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DeviceSerialNumber");
                OnDeviceSerialNumberChanged();
            }
        }
        private global::System.String _DeviceSerialNumber;
        partial void OnDeviceSerialNumberChanging(global::System.String value);
        partial void OnDeviceSerialNumberChanged();
        /// <summary>
        /// The four firmware version strings are independent and nullable. No format or ordering
        /// check is made on assignment, so comparing two versions needs parsing by whoever reads
        /// them.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String FirmwareVersionUI
        {
            get
            {
                return _FirmwareVersionUI;
            }
            set
            {
                OnFirmwareVersionUIChanging(value);
                ReportPropertyChanging("FirmwareVersionUI");
                _FirmwareVersionUI = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("FirmwareVersionUI");
                OnFirmwareVersionUIChanged();
            }
        }
        private global::System.String _FirmwareVersionUI;
        partial void OnFirmwareVersionUIChanging(global::System.String value);
        partial void OnFirmwareVersionUIChanged();
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String FirmwareVersionBP
        {
            get
            {
                return _FirmwareVersionBP;
            }
            set
            {
                OnFirmwareVersionBPChanging(value);
                ReportPropertyChanging("FirmwareVersionBP");
                _FirmwareVersionBP = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("FirmwareVersionBP");
                OnFirmwareVersionBPChanged();
            }
        }
        private global::System.String _FirmwareVersionBP;
        partial void OnFirmwareVersionBPChanging(global::System.String value);
        partial void OnFirmwareVersionBPChanged();
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String FirmwareVersionCBP
        {
            get
            {
                return _FirmwareVersionCBP;
            }
            set
            {
                OnFirmwareVersionCBPChanging(value);
                ReportPropertyChanging("FirmwareVersionCBP");
                _FirmwareVersionCBP = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("FirmwareVersionCBP");
                OnFirmwareVersionCBPChanged();
            }
        }
        private global::System.String _FirmwareVersionCBP;
        partial void OnFirmwareVersionCBPChanging(global::System.String value);
        partial void OnFirmwareVersionCBPChanged();
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String FirmwareVersionSafety
        {
            get
            {
                return _FirmwareVersionSafety;
            }
            set
            {
                OnFirmwareVersionSafetyChanging(value);
                ReportPropertyChanging("FirmwareVersionSafety");
                _FirmwareVersionSafety = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("FirmwareVersionSafety");
                OnFirmwareVersionSafetyChanged();
            }
        }
        private global::System.String _FirmwareVersionSafety;
        partial void OnFirmwareVersionSafetyChanging(global::System.String value);
        partial void OnFirmwareVersionSafetyChanged();
        /// <summary>
        /// The second required string, next to CreatedBy. It is one of the factory's parameters
        /// because SetValidValue with false throws a ConstraintException on null. Any code path
        /// that builds this entity without the factory must assign it before saving, or it stays
        /// null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String CbpLockoutPeriod
        {
            get
            {
                return _CbpLockoutPeriod;
            }
            set
            {
                OnCbpLockoutPeriodChanging(value);
                ReportPropertyChanging("CbpLockoutPeriod");
                _CbpLockoutPeriod = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CbpLockoutPeriod");
                OnCbpLockoutPeriodChanged();
            }
        }
        private global::System.String _CbpLockoutPeriod;
        partial void OnCbpLockoutPeriodChanging(global::System.String value);
        partial void OnCbpLockoutPeriodChanged();
        /// <summary>
        /// Like the other Is-named columns, this status is text; "true", "1" or an empty string are
        /// all stored as given, and nothing converts them.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String IsCbpEnabledStatus
        {
            get
            {
                return _IsCbpEnabledStatus;
            }
            set
            {
                OnIsCbpEnabledStatusChanging(value);
                ReportPropertyChanging("IsCbpEnabledStatus");
                _IsCbpEnabledStatus = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("IsCbpEnabledStatus");
                OnIsCbpEnabledStatusChanged();
            }
        }
        private global::System.String _IsCbpEnabledStatus;
        partial void OnIsCbpEnabledStatusChanging(global::System.String value);
        partial void OnIsCbpEnabledStatusChanged();
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String IsIncludeCbpStatus
        {
            get
            {
                return _IsIncludeCbpStatus;
            }
            set
            {
                OnIsIncludeCbpStatusChanging(value);
                ReportPropertyChanging("IsIncludeCbpStatus");
                _IsIncludeCbpStatus = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("IsIncludeCbpStatus");
                OnIsIncludeCbpStatusChanged();
            }
        }
        private global::System.String _IsIncludeCbpStatus;
        partial void OnIsIncludeCbpStatusChanging(global::System.String value);
        partial void OnIsIncludeCbpStatusChanged();
        /// <summary>
        /// An optional status string with its own setter; changing it has no effect on the CBP
        /// status or lockout fields.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String BluetoothEnabledStatus
        {
            get
            {
                return _BluetoothEnabledStatus;
            }
            set
            {
                OnBluetoothEnabledStatusChanging(value);
                ReportPropertyChanging("BluetoothEnabledStatus");
                _BluetoothEnabledStatus = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("BluetoothEnabledStatus");
                OnBluetoothEnabledStatusChanged();
            }
        }
        private global::System.String _BluetoothEnabledStatus;
        partial void OnBluetoothEnabledStatusChanging(global::System.String value);
        partial void OnBluetoothEnabledStatusChanged();
        /// <summary>
        /// Stored separately from CbpLockoutPeriod. Unlike that property, this one accepts null,
        /// and the class does not tie the two together or check one against the other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String IsCbpPeriodLockout
        {
            get
            {
                return _IsCbpPeriodLockout;
            }
            set
            {
                OnIsCbpPeriodLockoutChanging(value);
                ReportPropertyChanging("IsCbpPeriodLockout");
                _IsCbpPeriodLockout = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("IsCbpPeriodLockout");
                OnIsCbpPeriodLockoutChanged();
            }
        }
        private global::System.String _IsCbpPeriodLockout;
        partial void OnIsCbpPeriodLockoutChanging(global::System.String value);
        partial void OnIsCbpPeriodLockoutChanged();
        #endregion


        #region Navigation Properties
    
        /// <summary>
        /// XmlIgnore and SoapIgnore keep the related program out of XML and SOAP serialization,
        /// while DataMember keeps it in DataContract output. Because this class is marked
        /// IsReference, the DataContract serializer writes a repeated instance of it as a reference
        /// instead of a second copy.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK_ProgramMonitorConfigurationSettings_PatientPrograms", "PatientPrograms")]
        public PatientProgram PatientProgram
        {
            get
            {
                // Reads the related entity from the RelationshipManager rather than from a field.
                // The relationship name and role string here must match the model and the
                // reference property below exactly; a mismatch fails only at runtime.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK_ProgramMonitorConfigurationSettings_PatientPrograms", "PatientPrograms").Value;
            }
            // Assigning Value relates this entity to the given program in the state manager, or
            // removes the relationship when the value is null. It uses the same relationship
            // manager entry that PatientProgramReference exposes.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK_ProgramMonitorConfigurationSettings_PatientPrograms", "PatientPrograms").Value = value;
            }
        }
        /// <summary>
        /// BrowsableAttribute(false) hides the reference object from designer property grids.
        /// DataMember still includes it in DataContract serialization, which carries the
        /// relationship across a service boundary.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PatientProgram> PatientProgramReference
        {
            get
            {
                // Returns the EntityReference itself rather than its Value. Callers can then use
                // members such as Load, IsLoaded or EntityKey on the same relationship entry that
                // the PatientProgram property reads and writes.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK_ProgramMonitorConfigurationSettings_PatientPrograms", "PatientPrograms");
            }
            set
            {
                // A null assignment is ignored, so the existing reference entry stays in place.
                // InitializeRelatedReference attaches a non-null reference, such as one rebuilt by
                // the DataContract serializer, to this entity's relationship manager under the
                // same relationship and role names.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PatientProgram>("LANDENEXModel.FK_ProgramMonitorConfigurationSettings_PatientPrograms", "PatientPrograms", value);
                }
            }
        }

        #endregion
    }
}
