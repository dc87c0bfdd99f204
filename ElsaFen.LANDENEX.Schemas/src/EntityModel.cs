/*
 * Two Entity Framework entity classes map rows of the LANDENEXModel conceptual model: a programme
 * template holding awake and sleep reading settings, device flags, optional quality-control review
 * values and audit fields, and a child record holding one extra timed period that points back to
 * its template by TemplateID and by a navigation reference. Every scalar setter follows the same
 * path: partial "Changing" hook, ReportPropertyChanging, SetValidValue, ReportPropertyChanged,
 * partial "Changed" hook. That path keeps the object context's change tracker in step with the
 * fields. Both classes implement IEncryptedObject by returning lists of property names, and hold
 * no encryption logic of their own beyond one constructor call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using ElsaFen.LANDENEX.Encrypter;

namespace ElsaFen.LANDENEX.Schemas
{
    #region Entities


    #region ProgramTemplate
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="ProgramTemplate")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class ProgramTemplate : EntityObject, Encrypter.Encrypter.IEncryptedObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ProgramTemplate object.
        /// </summary>
        /// <param name="templateID">Initial value of the TemplateID property.</param>
        /// <param name="templateName">Initial value of the TemplateName property.</param>
        /// <param name="awakeTimeHour">Initial value of the AwakeTimeHour property.</param>
        /// <param name="awakeTimeBrachialBPInterval">Initial value of the AwakeTimeBrachialBPInterval property.</param>
        /// <param name="awakeTimeCentralBPInterval">Initial value of the AwakeTimeCentralBPInterval property.</param>
        /// <param name="sleepTimeHour">Initial value of the SleepTimeHour property.</param>
        /// <param name="sleepTimeBrachialBPInterval">Initial value of the SleepTimeBrachialBPInterval property.</param>
        /// <param name="sleepTimeCentralBPInterval">Initial value of the SleepTimeCentralBPInterval property.</param>
        /// <param name="intervalType">Initial value of the IntervalType property.</param>
        /// <param name="minTimeBetweenReading">Initial value of the MinTimeBetweenReading property.</param>
        /// <param name="armMeasured">Initial value of the ArmMeasured property.</param>
        /// <param name="dominant">Initial value of the Dominant property.</param>
        /// <param name="startStudyInFiveMinutes">Initial value of the StartStudyInFiveMinutes property.</param>
        /// <param name="sphygmoCor">Initial value of the SphygmoCor property.</param>
        /// <param name="maxPressure">Initial value of the MaxPressure property.</param>
        /// <param name="retryAttempts">Initial value of the RetryAttempts property.</param>
        /// <param name="manualReadings">Initial value of the ManualReadings property.</param>
        /// <param name="audibleAlerts">Initial value of the AudibleAlerts property.</param>
        /// <param name="eventMarking">Initial value of the EventMarking property.</param>
        /// <param name="dayNightButton">Initial value of the DayNightButton property.</param>
        /// <param name="displayResults">Initial value of the DisplayResults property.</param>
        /// <param name="isQualityControlAdded">Initial value of the IsQualityControlAdded property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        /// <param name="createdOn">Initial value of the CreatedOn property.</param>
        public static ProgramTemplate CreateProgramTemplate(global::System.Int64 templateID, global::System.String templateName, global::System.String awakeTimeHour, global::System.String awakeTimeBrachialBPInterval, global::System.String awakeTimeCentralBPInterval, global::System.String sleepTimeHour, global::System.String sleepTimeBrachialBPInterval, global::System.String sleepTimeCentralBPInterval, global::System.String intervalType, global::System.String minTimeBetweenReading, global::System.String armMeasured, global::System.Boolean dominant, global::System.Boolean startStudyInFiveMinutes, global::System.Boolean sphygmoCor, global::System.Int32 maxPressure, global::System.Boolean retryAttempts, global::System.Boolean manualReadings, global::System.Boolean audibleAlerts, global::System.Boolean eventMarking, global::System.Boolean dayNightButton, global::System.Boolean displayResults, global::System.Boolean isQualityControlAdded, global::System.String createdBy, global::System.DateTime createdOn)
        {
            // The parameterless constructor runs first, then each required property is assigned
            // through its public setter, so every assignment raises change notifications and
            // passes the SetValidValue check. Nullable members (BrachialBPonly, the QC fields, the
            // reading counts, ModifiedBy, ModifiedOn and Deleted) are not parameters and stay
            // null. For example, CreateProgramTemplate(5, null, ...) sets TemplateID to 5, then
            // throws ConstraintException at the TemplateName assignment, and no object is
            // returned.
            ProgramTemplate programTemplate = new ProgramTemplate();
            // TemplateID goes first. A fresh object holds 0, so an argument of 7 passes the
            // setter's inequality guard and reports a change. An argument of 0 matches the field
            // and skips the setter body entirely, with no hooks and no notifications.
            programTemplate.TemplateID = templateID;
            programTemplate.TemplateName = templateName;
            programTemplate.AwakeTimeHour = awakeTimeHour;
            programTemplate.AwakeTimeBrachialBPInterval = awakeTimeBrachialBPInterval;
            programTemplate.AwakeTimeCentralBPInterval = awakeTimeCentralBPInterval;
            programTemplate.SleepTimeHour = sleepTimeHour;
            programTemplate.SleepTimeBrachialBPInterval = sleepTimeBrachialBPInterval;
            programTemplate.SleepTimeCentralBPInterval = sleepTimeCentralBPInterval;
            programTemplate.IntervalType = intervalType;
            programTemplate.MinTimeBetweenReading = minTimeBetweenReading;
            programTemplate.ArmMeasured = armMeasured;
            programTemplate.Dominant = dominant;
            programTemplate.StartStudyInFiveMinutes = startStudyInFiveMinutes;
            programTemplate.SphygmoCor = sphygmoCor;
            programTemplate.MaxPressure = maxPressure;
            programTemplate.RetryAttempts = retryAttempts;
            programTemplate.ManualReadings = manualReadings;
            programTemplate.AudibleAlerts = audibleAlerts;
            programTemplate.EventMarking = eventMarking;
            programTemplate.DayNightButton = dayNightButton;
            programTemplate.DisplayResults = displayResults;
            programTemplate.IsQualityControlAdded = isQualityControlAdded;
            // CreatedBy must be non-null or the setter throws. CreatedOn is a value type, so
            // default(DateTime) passed here is stored unchanged, with no check.
            programTemplate.CreatedBy = createdBy;
            programTemplate.CreatedOn = createdOn;
            return programTemplate;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 TemplateID
        {
            get
            {
                return _TemplateID;
            }
            set
            {
                // This is the only ProgramTemplate setter with an equality guard, because
                // TemplateID is the entity key. Entity Framework rejects a key change on a tracked
                // entity, and the guard makes assigning the same key again a no-op instead of a
                // reported change.
                if (_TemplateID != value)
                {
                    OnTemplateIDChanging(value);
                    ReportPropertyChanging("TemplateID");
                    // The Int64 overload of SetValidValue returns its argument unchanged; only the
                    // string overloads with isNullable false reject anything.
                    _TemplateID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TemplateID");
                    OnTemplateIDChanged();
                }
            }
        }
        /// <summary>
        /// Write the key only through the property. Assigning this field directly skips
        /// ReportPropertyChanging and ReportPropertyChanged, so the change tracker would never
        /// learn about the new value.
        /// </summary>
        private global::System.Int64 _TemplateID;
        /// <summary>
        /// C# drops calls to a partial method that has no implementing declaration. These hooks
        /// therefore cost nothing unless some part of this partial class implements them, and the
        /// same holds for every On...Changing and On...Changed pair below.
        /// </summary>
        partial void OnTemplateIDChanging(global::System.Int64 value);
        partial void OnTemplateIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String TemplateName
        {
            get
            {
                return _TemplateName;
            }
            set
            {
                // Unlike the key, this setter has no equality check, so assigning the current
                // value again still goes through the full notification path. The Changing hook
                // runs before the field is written and still sees the old value; the Changed hook
                // runs after and sees the new one.
                OnTemplateNameChanging(value);
                ReportPropertyChanging("TemplateName");
                // With isNullable false, SetValidValue throws ConstraintException on null. An
                // empty string is accepted. All the other required string setters in both classes
                // behave the same way.
                _TemplateName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("TemplateName");
                OnTemplateNameChanged();
            }
        }
        /// <summary>
        /// The field holds exactly what a caller assigns. This class never encrypts or decrypts it;
        /// it only names TemplateName in GetEncryptedStringProperties for code that does.
        /// </summary>
        private global::System.String _TemplateName;
        partial void OnTemplateNameChanging(global::System.String value);
        partial void OnTemplateNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String AwakeTimeHour
        {
            get
            {
                return _AwakeTimeHour;
            }
            set
            {
                OnAwakeTimeHourChanging(value);
                ReportPropertyChanging("AwakeTimeHour");
                // The hour is kept as a string rather than a number, and nothing in this class
                // parses it or checks its range, so any non-null text is stored.
                _AwakeTimeHour = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AwakeTimeHour");
                OnAwakeTimeHourChanged();
            }
        }
        private global::System.String _AwakeTimeHour;
        partial void OnAwakeTimeHourChanging(global::System.String value);
        partial void OnAwakeTimeHourChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String AwakeTimeBrachialBPInterval
        {
            get
            {
                return _AwakeTimeBrachialBPInterval;
            }
            set
            {
                OnAwakeTimeBrachialBPIntervalChanging(value);
                ReportPropertyChanging("AwakeTimeBrachialBPInterval");
                _AwakeTimeBrachialBPInterval = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AwakeTimeBrachialBPInterval");
                OnAwakeTimeBrachialBPIntervalChanged();
            }
        }
        /// <summary>
        /// The awake brachial and central intervals are separate required strings. Nothing here
        /// compares them with each other or with the sleep intervals.
        /// </summary>
        private global::System.String _AwakeTimeBrachialBPInterval;
        partial void OnAwakeTimeBrachialBPIntervalChanging(global::System.String value);
        partial void OnAwakeTimeBrachialBPIntervalChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String AwakeTimeCentralBPInterval
        {
            get
            {
                return _AwakeTimeCentralBPInterval;
            }
            set
            {
                OnAwakeTimeCentralBPIntervalChanging(value);
                ReportPropertyChanging("AwakeTimeCentralBPInterval");
                _AwakeTimeCentralBPInterval = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AwakeTimeCentralBPInterval");
                OnAwakeTimeCentralBPIntervalChanged();
            }
        }
        private global::System.String _AwakeTimeCentralBPInterval;
        partial void OnAwakeTimeCentralBPIntervalChanging(global::System.String value);
        partial void OnAwakeTimeCentralBPIntervalChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String SleepTimeHour
        {
            get
            {
                return _SleepTimeHour;
            }
            set
            {
                OnSleepTimeHourChanging(value);
                ReportPropertyChanging("SleepTimeHour");
                // The awake and sleep hours are independent values. This class enforces no order,
                // overlap rule or twenty-four-hour range between them.
                _SleepTimeHour = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("SleepTimeHour");
                OnSleepTimeHourChanged();
            }
        }
        private global::System.String _SleepTimeHour;
        partial void OnSleepTimeHourChanging(global::System.String value);
        partial void OnSleepTimeHourChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String SleepTimeBrachialBPInterval
        {
            get
            {
                return _SleepTimeBrachialBPInterval;
            }
            set
            {
                OnSleepTimeBrachialBPIntervalChanging(value);
                ReportPropertyChanging("SleepTimeBrachialBPInterval");
                _SleepTimeBrachialBPInterval = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("SleepTimeBrachialBPInterval");
                OnSleepTimeBrachialBPIntervalChanged();
            }
        }
        private global::System.String _SleepTimeBrachialBPInterval;
        partial void OnSleepTimeBrachialBPIntervalChanging(global::System.String value);
        partial void OnSleepTimeBrachialBPIntervalChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String SleepTimeCentralBPInterval
        {
            get
            {
                return _SleepTimeCentralBPInterval;
            }
            set
            {
                OnSleepTimeCentralBPIntervalChanging(value);
                ReportPropertyChanging("SleepTimeCentralBPInterval");
                _SleepTimeCentralBPInterval = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("SleepTimeCentralBPInterval");
                OnSleepTimeCentralBPIntervalChanged();
            }
        }
        private global::System.String _SleepTimeCentralBPInterval;
        partial void OnSleepTimeCentralBPIntervalChanging(global::System.String value);
        partial void OnSleepTimeCentralBPIntervalChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // IntervalType is free text, not an enum. No set of allowed values is enforced
                // here, so any spelling passes as long as it is not null.
                _IntervalType = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("IntervalType");
                OnIntervalTypeChanged();
            }
        }
        private global::System.String _IntervalType;
        partial void OnIntervalTypeChanging(global::System.String value);
        partial void OnIntervalTypeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // This is a required string like the intervals. It is never compared with the
                // awake or sleep intervals here, so a minimum larger than an interval is stored
                // without complaint.
                _MinTimeBetweenReading = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("MinTimeBetweenReading");
                OnMinTimeBetweenReadingChanged();
            }
        }
        private global::System.String _MinTimeBetweenReading;
        partial void OnMinTimeBetweenReadingChanging(global::System.String value);
        partial void OnMinTimeBetweenReadingChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ArmMeasured
        {
            get
            {
                return _ArmMeasured;
            }
            set
            {
                OnArmMeasuredChanging(value);
                ReportPropertyChanging("ArmMeasured");
                // ArmMeasured is a required encrypted string. Dominant is a separate Boolean that
                // this class never relates to it.
                _ArmMeasured = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ArmMeasured");
                OnArmMeasuredChanged();
            }
        }
        private global::System.String _ArmMeasured;
        partial void OnArmMeasuredChanging(global::System.String value);
        partial void OnArmMeasuredChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean Dominant
        {
            get
            {
                return _Dominant;
            }
            set
            {
                OnDominantChanging(value);
                ReportPropertyChanging("Dominant");
                // The Boolean overload of SetValidValue returns the value unchanged. Required
                // Boolean flags can never be null in memory, and each starts as false until the
                // factory or a caller sets it.
                _Dominant = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Dominant");
                OnDominantChanged();
            }
        }
        private global::System.Boolean _Dominant;
        partial void OnDominantChanging(global::System.Boolean value);
        partial void OnDominantChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean StartStudyInFiveMinutes
        {
            get
            {
                return _StartStudyInFiveMinutes;
            }
            set
            {
                OnStartStudyInFiveMinutesChanging(value);
                ReportPropertyChanging("StartStudyInFiveMinutes");
                // This is only a stored flag. No start time is computed or scheduled from it in
                // this class.
                _StartStudyInFiveMinutes = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("StartStudyInFiveMinutes");
                OnStartStudyInFiveMinutesChanged();
            }
        }
        private global::System.Boolean _StartStudyInFiveMinutes;
        partial void OnStartStudyInFiveMinutesChanging(global::System.Boolean value);
        partial void OnStartStudyInFiveMinutesChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean SphygmoCor
        {
            get
            {
                return _SphygmoCor;
            }
            set
            {
                OnSphygmoCorChanging(value);
                ReportPropertyChanging("SphygmoCor");
                _SphygmoCor = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SphygmoCor");
                OnSphygmoCorChanged();
            }
        }
        private global::System.Boolean _SphygmoCor;
        partial void OnSphygmoCorChanging(global::System.Boolean value);
        partial void OnSphygmoCorChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 MaxPressure
        {
            get
            {
                return _MaxPressure;
            }
            set
            {
                OnMaxPressureChanging(value);
                ReportPropertyChanging("MaxPressure");
                // Any Int32, including zero or a negative number, is stored unchanged. This setter
                // applies no range and records no unit.
                _MaxPressure = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MaxPressure");
                OnMaxPressureChanged();
            }
        }
        private global::System.Int32 _MaxPressure;
        partial void OnMaxPressureChanging(global::System.Int32 value);
        partial void OnMaxPressureChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean RetryAttempts
        {
            get
            {
                return _RetryAttempts;
            }
            set
            {
                OnRetryAttemptsChanging(value);
                ReportPropertyChanging("RetryAttempts");
                // RetryAttempts is a Boolean flag, not a count.
                _RetryAttempts = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RetryAttempts");
                OnRetryAttemptsChanged();
            }
        }
        private global::System.Boolean _RetryAttempts;
        partial void OnRetryAttemptsChanging(global::System.Boolean value);
        partial void OnRetryAttemptsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean ManualReadings
        {
            get
            {
                return _ManualReadings;
            }
            set
            {
                OnManualReadingsChanging(value);
                ReportPropertyChanging("ManualReadings");
                _ManualReadings = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ManualReadings");
                OnManualReadingsChanged();
            }
        }
        private global::System.Boolean _ManualReadings;
        partial void OnManualReadingsChanging(global::System.Boolean value);
        partial void OnManualReadingsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> BrachialBPonly
        {
            get
            {
                return _BrachialBPonly;
            }
            set
            {
                // This is a three-state value: null, true or false. The factory never sets it, so
                // templates it builds start with null, and readers must handle HasValue being
                // false.
                OnBrachialBPonlyChanging(value);
                ReportPropertyChanging("BrachialBPonly");
                _BrachialBPonly = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BrachialBPonly");
                OnBrachialBPonlyChanged();
            }
        }
        /// <summary>
        /// The schema marks this column nullable (IsNullable=true), unlike the required flags
        /// around it, which is why the field uses Nullable&lt;bool&gt; rather than bool.
        /// </summary>
        private Nullable<global::System.Boolean> _BrachialBPonly;
        partial void OnBrachialBPonlyChanging(Nullable<global::System.Boolean> value);
        partial void OnBrachialBPonlyChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean AudibleAlerts
        {
            get
            {
                return _AudibleAlerts;
            }
            set
            {
                OnAudibleAlertsChanging(value);
                ReportPropertyChanging("AudibleAlerts");
                _AudibleAlerts = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AudibleAlerts");
                OnAudibleAlertsChanged();
            }
        }
        /// <summary>
        /// AudibleAlerts, EventMarking, DayNightButton and DisplayResults are required Boolean
        /// columns. Each is a factory argument, so the factory fixes all four explicitly instead of
        /// relying on the false default.
        /// </summary>
        private global::System.Boolean _AudibleAlerts;
        partial void OnAudibleAlertsChanging(global::System.Boolean value);
        partial void OnAudibleAlertsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean EventMarking
        {
            get
            {
                return _EventMarking;
            }
            set
            {
                OnEventMarkingChanging(value);
                ReportPropertyChanging("EventMarking");
                _EventMarking = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("EventMarking");
                OnEventMarkingChanged();
            }
        }
        private global::System.Boolean _EventMarking;
        partial void OnEventMarkingChanging(global::System.Boolean value);
        partial void OnEventMarkingChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean DayNightButton
        {
            get
            {
                return _DayNightButton;
            }
            set
            {
                OnDayNightButtonChanging(value);
                ReportPropertyChanging("DayNightButton");
                _DayNightButton = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DayNightButton");
                OnDayNightButtonChanged();
            }
        }
        private global::System.Boolean _DayNightButton;
        partial void OnDayNightButtonChanging(global::System.Boolean value);
        partial void OnDayNightButtonChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean DisplayResults
        {
            get
            {
                return _DisplayResults;
            }
            set
            {
                OnDisplayResultsChanging(value);
                ReportPropertyChanging("DisplayResults");
                _DisplayResults = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DisplayResults");
                OnDisplayResultsChanged();
            }
        }
        private global::System.Boolean _DisplayResults;
        partial void OnDisplayResultsChanging(global::System.Boolean value);
        partial void OnDisplayResultsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsQualityControlAdded
        {
            get
            {
                return _IsQualityControlAdded;
            }
            set
            {
                OnIsQualityControlAddedChanging(value);
                ReportPropertyChanging("IsQualityControlAdded");
                // Nothing in this class ties this flag to the QC review fields below. Setting it
                // true does not require QCReviewPeriodStartTime or QCReviewPeriodEndTime, and
                // setting it false does not clear them.
                _IsQualityControlAdded = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsQualityControlAdded");
                OnIsQualityControlAddedChanged();
            }
        }
        private global::System.Boolean _IsQualityControlAdded;
        partial void OnIsQualityControlAddedChanging(global::System.Boolean value);
        partial void OnIsQualityControlAddedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String QCReviewPeriodStartTime
        {
            get
            {
                return _QCReviewPeriodStartTime;
            }
            set
            {
                OnQCReviewPeriodStartTimeChanging(value);
                ReportPropertyChanging("QCReviewPeriodStartTime");
                // With isNullable true, SetValidValue accepts null here. This time string is not
                // in GetEncryptedStringProperties, unlike the awake and sleep hours, so it is
                // stored as given.
                _QCReviewPeriodStartTime = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("QCReviewPeriodStartTime");
                OnQCReviewPeriodStartTimeChanged();
            }
        }
        private global::System.String _QCReviewPeriodStartTime;
        partial void OnQCReviewPeriodStartTimeChanging(global::System.String value);
        partial void OnQCReviewPeriodStartTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String QCReviewPeriodEndTime
        {
            get
            {
                return _QCReviewPeriodEndTime;
            }
            set
            {
                OnQCReviewPeriodEndTimeChanging(value);
                ReportPropertyChanging("QCReviewPeriodEndTime");
                // The end time is never compared with the start time, so an end before the start,
                // or only one of the two being set, is stored as is.
                _QCReviewPeriodEndTime = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("QCReviewPeriodEndTime");
                OnQCReviewPeriodEndTimeChanged();
            }
        }
        private global::System.String _QCReviewPeriodEndTime;
        partial void OnQCReviewPeriodEndTimeChanging(global::System.String value);
        partial void OnQCReviewPeriodEndTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> ScheduledReadingCaptured
        {
            get
            {
                return _ScheduledReadingCaptured;
            }
            set
            {
                OnScheduledReadingCapturedChanging(value);
                ReportPropertyChanging("ScheduledReadingCaptured");
                // This is a nullable count that the factory leaves null. SetValidValue accepts any
                // Int32 or null, so zero and negative values are stored unchanged.
                _ScheduledReadingCaptured = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ScheduledReadingCaptured");
                OnScheduledReadingCapturedChanged();
            }
        }
        private Nullable<global::System.Int32> _ScheduledReadingCaptured;
        partial void OnScheduledReadingCapturedChanging(Nullable<global::System.Int32> value);
        partial void OnScheduledReadingCapturedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> ReadingCapturedPerHour
        {
            get
            {
                return _ReadingCapturedPerHour;
            }
            set
            {
                OnReadingCapturedPerHourChanging(value);
                ReportPropertyChanging("ReadingCapturedPerHour");
                // No relation to the interval strings or to ScheduledReadingCaptured is computed
                // or checked here; the value is stored exactly as assigned.
                _ReadingCapturedPerHour = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ReadingCapturedPerHour");
                OnReadingCapturedPerHourChanged();
            }
        }
        private Nullable<global::System.Int32> _ReadingCapturedPerHour;
        partial void OnReadingCapturedPerHourChanging(Nullable<global::System.Int32> value);
        partial void OnReadingCapturedPerHourChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> HourContaingingReading
        {
            get
            {
                return _HourContaingingReading;
            }
            set
            {
                OnHourContaingingReadingChanging(value);
                ReportPropertyChanging("HourContaingingReading");
                // This follows the same nullable Int32 pattern as the two counts above, with no
                // range check. Keep the property name exactly as spelled, since it appears in the
                // change notification string.
                _HourContaingingReading = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("HourContaingingReading");
                OnHourContaingingReadingChanged();
            }
        }
        private Nullable<global::System.Int32> _HourContaingingReading;
        partial void OnHourContaingingReadingChanging(Nullable<global::System.Int32> value);
        partial void OnHourContaingingReadingChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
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
                // CreatedBy is required but is not named in the encrypted string list, so it is
                // stored as given.
                _CreatedBy = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CreatedBy");
                OnCreatedByChanged();
            }
        }
        private global::System.String _CreatedBy;
        partial void OnCreatedByChanging(global::System.String value);
        partial void OnCreatedByChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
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
                // CreatedOn is a DateTime, and GetEncryptedDateProperties for this class returns
                // nothing, so no date field of the template is reported as encrypted.
                _CreatedOn = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedOn");
                OnCreatedOnChanged();
            }
        }
        private global::System.DateTime _CreatedOn;
        partial void OnCreatedOnChanging(global::System.DateTime value);
        partial void OnCreatedOnChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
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
                // ModifiedBy is optional, and null is accepted. No setter in this class fills
                // ModifiedBy or ModifiedOn when other properties change, so callers must set both
                // themselves.
                _ModifiedBy = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedBy");
                OnModifiedByChanged();
            }
        }
        private global::System.String _ModifiedBy;
        partial void OnModifiedByChanging(global::System.String value);
        partial void OnModifiedByChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> ModifiedOn
        {
            get
            {
                return _ModifiedOn;
            }
            set
            {
                OnModifiedOnChanging(value);
                ReportPropertyChanging("ModifiedOn");
                // The Nullable<DateTime> overload stores null or any date unchanged.
                _ModifiedOn = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ModifiedOn");
                OnModifiedOnChanged();
            }
        }
        private Nullable<global::System.DateTime> _ModifiedOn;
        partial void OnModifiedOnChanging(Nullable<global::System.DateTime> value);
        partial void OnModifiedOnChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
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
                // Deleted is a nullable string rather than a Boolean. This class neither reads its
                // contents nor filters anything on it; any text or null is stored.
                _Deleted = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Deleted");
                OnDeletedChanged();
            }
        }
        private global::System.String _Deleted;
        partial void OnDeletedChanging(global::System.String value);
        partial void OnDeletedChanged();

        #endregion

    
        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_ProgramTemplate_Addtional_TimePeriods_TemplateID", "ProgramTemplateAddtionalTimePeriod")]
        public EntityCollection<ProgramTemplateAddtionalTimePeriod> ProgramTemplateAddtionalTimePeriods
        {
            get
            {
                // The collection belongs to the relationship manager, not to a field of this
                // class. The relationship and role names must exactly match the LANDENEXModel metadata,
                // and a typo breaks only this accessor.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ProgramTemplateAddtionalTimePeriod>("LANDENEXModel.Fk_ProgramTemplate_Addtional_TimePeriods_TemplateID", "ProgramTemplateAddtionalTimePeriod");
            }
            set
            {
                // A null assignment is ignored, so the property never reports null. A non-null
                // collection, such as one produced by DataContract deserialization, is handed to
                // InitializeRelatedCollection, which binds it to this relationship.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ProgramTemplateAddtionalTimePeriod>("LANDENEXModel.Fk_ProgramTemplate_Addtional_TimePeriods_TemplateID", "ProgramTemplateAddtionalTimePeriod", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_ProgramTemplate_Add_TimePeriods_TemplateID", "ProgramTemplateDoseResponseSequence")]
        public EntityCollection<ProgramTemplateDoseResponseSequence> ProgramTemplateDoseResponseSequences
        {
            get
            {
                // This collection uses a different relationship name from the time-period
                // collection above. Each string selects its own association, so copying one
                // accessor to write the other must change both the relationship name and the role.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ProgramTemplateDoseResponseSequence>("LANDENEXModel.Fk_ProgramTemplate_Add_TimePeriods_TemplateID", "ProgramTemplateDoseResponseSequence");
            }
            set
            {
                // As with the other collection, null is ignored and a non-null collection is bound
                // through InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ProgramTemplateDoseResponseSequence>("LANDENEXModel.Fk_ProgramTemplate_Add_TimePeriods_TemplateID", "ProgramTemplateDoseResponseSequence", value);
                }
            }
        }

        #endregion

        #region IEncryptedObject
        /// <summary>
        /// A new list is built on every call, so a caller may change what it receives without
        /// affecting later calls. The names are plain strings, and nothing checks them against the
        /// real properties when the code is built; renaming a property without editing this list
        /// silently drops it.
        /// </summary>
        public IEnumerable<string> GetEncryptedStringProperties()
        {
            List<string> encryptedProperties = new List<string>();
            // Ten required string properties are listed. CreatedBy, ModifiedBy, Deleted and both
            // QC review times are left out, so they stay as assigned. Nothing in this class
            // depends on the order of the names.
            encryptedProperties.Add("TemplateName");
            encryptedProperties.Add("AwakeTimeBrachialBPInterval");
            encryptedProperties.Add("AwakeTimeCentralBPInterval");
            encryptedProperties.Add("AwakeTimeHour");
            encryptedProperties.Add("IntervalType");
            encryptedProperties.Add("MinTimeBetweenReading");
            encryptedProperties.Add("SleepTimeBrachialBPInterval");
            encryptedProperties.Add("SleepTimeCentralBPInterval");
            encryptedProperties.Add("SleepTimeHour");
            encryptedProperties.Add("ArmMeasured");

            return encryptedProperties;
        }

        public IEnumerable<string> GetEncryptedDateProperties()
        {
            // No date property of the template is reported as encrypted. Enumerable.Empty yields
            // an empty sequence, so callers iterate zero times.
            return Enumerable.Empty<string>();
        }
        #endregion
    }

    #endregion
    
    
    #region ProgramTemplateAddtionalTimePeriod
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="ProgramTemplateAddtionalTimePeriod")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class ProgramTemplateAddtionalTimePeriod : EntityObject, Encrypter.Encrypter.IEncryptedObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ProgramTemplateAddtionalTimePeriod object.
        /// </summary>
        /// <param name="addtionalTimePeriodsID">Initial value of the AddtionalTimePeriodsID property.</param>
        /// <param name="templateID">Initial value of the TemplateID property.</param>
        /// <param name="recordID">Initial value of the RecordID property.</param>
        /// <param name="startTime">Initial value of the StartTime property.</param>
        /// <param name="endTime">Initial value of the EndTime property.</param>
        /// <param name="brachialBPInterval">Initial value of the BrachialBPInterval property.</param>
        /// <param name="centralBPInterval">Initial value of the CentralBPInterval property.</param>
        /// <param name="sequenceName">Initial value of the SequenceName property.</param>
        public static ProgramTemplateAddtionalTimePeriod CreateProgramTemplateAddtionalTimePeriod(global::System.Int64 addtionalTimePeriodsID, global::System.Int64 templateID, global::System.Int32 recordID, global::System.String startTime, global::System.String endTime, global::System.String brachialBPInterval, global::System.String centralBPInterval, global::System.String sequenceName)
        {
            // The constructor runs first and gives SequenceName the encrypter's output for an
            // empty string. The sequenceName argument then replaces that value, so for objects
            // built here the constructor's value never survives. It remains only on instances
            // created with new and not given a SequenceName afterwards.
            ProgramTemplateAddtionalTimePeriod programTemplateAddtionalTimePeriod = new ProgramTemplateAddtionalTimePeriod();
            programTemplateAddtionalTimePeriod.AddtionalTimePeriodsID = addtionalTimePeriodsID;
            // Only the scalar foreign-key value is set. The ProgramTemplate navigation reference
            // is not assigned by this factory.
            programTemplateAddtionalTimePeriod.TemplateID = templateID;
            programTemplateAddtionalTimePeriod.RecordID = recordID;
            programTemplateAddtionalTimePeriod.StartTime = startTime;
            programTemplateAddtionalTimePeriod.EndTime = endTime;
            programTemplateAddtionalTimePeriod.BrachialBPInterval = brachialBPInterval;
            programTemplateAddtionalTimePeriod.CentralBPInterval = centralBPInterval;
            programTemplateAddtionalTimePeriod.SequenceName = sequenceName;
            return programTemplateAddtionalTimePeriod;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 AddtionalTimePeriodsID
        {
            get
            {
                return _AddtionalTimePeriodsID;
            }
            set
            {
                // This is the same key guard as on the template. Assigning the current key again
                // is a no-op, which avoids reporting a key change on a tracked entity.
                if (_AddtionalTimePeriodsID != value)
                {
                    OnAddtionalTimePeriodsIDChanging(value);
                    ReportPropertyChanging("AddtionalTimePeriodsID");
                    _AddtionalTimePeriodsID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AddtionalTimePeriodsID");
                    OnAddtionalTimePeriodsIDChanged();
                }
            }
        }
        private global::System.Int64 _AddtionalTimePeriodsID;
        partial void OnAddtionalTimePeriodsIDChanging(global::System.Int64 value);
        partial void OnAddtionalTimePeriodsIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 TemplateID
        {
            get
            {
                return _TemplateID;
            }
            set
            {
                // TemplateID here is not the key, so this setter has no equality guard and always
                // reports a change, even for the same value.
                OnTemplateIDChanging(value);
                ReportPropertyChanging("TemplateID");
                _TemplateID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TemplateID");
                OnTemplateIDChanged();
            }
        }
        private global::System.Int64 _TemplateID;
        partial void OnTemplateIDChanging(global::System.Int64 value);
        partial void OnTemplateIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 RecordID
        {
            get
            {
                return _RecordID;
            }
            set
            {
                // RecordID is a required Int32. Nothing here checks that it is unique per template
                // or in sequence with other periods.
                OnRecordIDChanging(value);
                ReportPropertyChanging("RecordID");
                _RecordID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RecordID");
                OnRecordIDChanged();
            }
        }
        private global::System.Int32 _RecordID;
        partial void OnRecordIDChanging(global::System.Int32 value);
        partial void OnRecordIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String StartTime
        {
            get
            {
                return _StartTime;
            }
            set
            {
                OnStartTimeChanging(value);
                ReportPropertyChanging("StartTime");
                // StartTime is stored as a non-null string and is never parsed here.
                // GetEncryptedDateProperties names it, so it counts as a date for encryption even
                // though its type is string.
                _StartTime = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("StartTime");
                OnStartTimeChanged();
            }
        }
        private global::System.String _StartTime;
        partial void OnStartTimeChanging(global::System.String value);
        partial void OnStartTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String EndTime
        {
            get
            {
                return _EndTime;
            }
            set
            {
                OnEndTimeChanging(value);
                ReportPropertyChanging("EndTime");
                // EndTime is never compared with StartTime, and this class does not check that
                // periods of one template do not overlap.
                _EndTime = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("EndTime");
                OnEndTimeChanged();
            }
        }
        private global::System.String _EndTime;
        partial void OnEndTimeChanging(global::System.String value);
        partial void OnEndTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String BrachialBPInterval
        {
            get
            {
                return _BrachialBPInterval;
            }
            set
            {
                OnBrachialBPIntervalChanging(value);
                ReportPropertyChanging("BrachialBPInterval");
                // The brachial and central intervals of a period are required strings, both
                // reported as encrypted string properties.
                _BrachialBPInterval = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("BrachialBPInterval");
                OnBrachialBPIntervalChanged();
            }
        }
        private global::System.String _BrachialBPInterval;
        partial void OnBrachialBPIntervalChanging(global::System.String value);
        partial void OnBrachialBPIntervalChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String CentralBPInterval
        {
            get
            {
                return _CentralBPInterval;
            }
            set
            {
                OnCentralBPIntervalChanging(value);
                ReportPropertyChanging("CentralBPInterval");
                _CentralBPInterval = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CentralBPInterval");
                OnCentralBPIntervalChanged();
            }
        }
        private global::System.String _CentralBPInterval;
        partial void OnCentralBPIntervalChanging(global::System.String value);
        partial void OnCentralBPIntervalChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String SequenceName
        {
            get
            {
                return _SequenceName;
            }
            set
            {
                OnSequenceNameChanging(value);
                ReportPropertyChanging("SequenceName");
                // SequenceName is non-nullable, so the constructor's assignment and every later
                // assignment must pass the null check that SetValidValue applies.
                _SequenceName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("SequenceName");
                OnSequenceNameChanged();
            }
        }
        private global::System.String _SequenceName;
        partial void OnSequenceNameChanging(global::System.String value);
        partial void OnSequenceNameChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_ProgramTemplate_Addtional_TimePeriods_TemplateID", "ProgramTemplates")]
        public ProgramTemplate ProgramTemplate
        {
            get
            {
                // The getter returns the Value of the related reference, which is null while no
                // template is linked.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProgramTemplate>("LANDENEXModel.Fk_ProgramTemplate_Addtional_TimePeriods_TemplateID", "ProgramTemplates").Value;
            }
            // Assigning Value updates the relationship on both ends. The template's
            // ProgramTemplateAddtionalTimePeriods collection then contains this period, and
            // assigning null removes the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProgramTemplate>("LANDENEXModel.Fk_ProgramTemplate_Addtional_TimePeriods_TemplateID", "ProgramTemplates").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<ProgramTemplate> ProgramTemplateReference
        {
            get
            {
                // This returns the EntityReference object itself rather than the template, which
                // gives callers members such as Load, IsLoaded and EntityKey. It is hidden from
                // property grids by Browsable(false).
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProgramTemplate>("LANDENEXModel.Fk_ProgramTemplate_Addtional_TimePeriods_TemplateID", "ProgramTemplates");
            }
            set
            {
                // Null is ignored. A non-null reference, for example one produced by
                // deserialization, is bound to this relationship through
                // InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ProgramTemplate>("LANDENEXModel.Fk_ProgramTemplate_Addtional_TimePeriods_TemplateID", "ProgramTemplates", value);
                }
            }
        }

        #endregion

        #region Constructor
        public ProgramTemplateAddtionalTimePeriod()
        {
            // This runs for every instance, including those the factory builds and those Entity
            // Framework creates before filling loaded values, which then overwrite this one. The
            // encrypter is fetched on each construction. The value goes through the SequenceName
            // setter, so a null from Encrypt would make the constructor throw ConstraintException.
            SequenceName = Encrypter.Factory.EncrypterFactory.GetDatabaseEncrypter().Encrypt<string>("");
        }
        #endregion

        #region IEncryptedObject
        public IEnumerable<string> GetEncryptedStringProperties()
        {
            List<string> encryptedProperties = new List<string>();
            // Only the two interval strings and SequenceName are reported as encrypted strings.
            // StartTime and EndTime are listed separately as date properties instead.
            encryptedProperties.Add("BrachialBPInterval");
            encryptedProperties.Add("CentralBPInterval");
            encryptedProperties.Add("SequenceName");

            return encryptedProperties;
        }

        public IEnumerable<string> GetEncryptedDateProperties()
        {
            List<string> encryptedProperties = new List<string>();
            // Unlike the template, whose date list is empty, this entity reports two string-typed
            // properties as encrypted dates. As with the string list, the names must exactly match
            // the property names.
            encryptedProperties.Add("StartTime");
            encryptedProperties.Add("EndTime");

            return encryptedProperties;
        }
        #endregion
    }

    #endregion
    

    #endregion
}
