/*
 * Defines an Entity Framework entity for one prescribed monitoring program, keyed by a 64-bit
 * PrescribeID. Nearly all of its scalar settings are strings, and its two child collections are
 * reached through the relationship manager. Every property setter runs the same sequence: a
 * partial Changing hook, ReportPropertyChanging, validation through
 * StructuralObject.SetValidValue, ReportPropertyChanged and a partial Changed hook, so change
 * tracking sees each assignment. The static factory fills every non-nullable column and leaves
 * PatientID, ModifiedBy, ModifiedOn, Deleted and ReasonForTest at null. The constructor stores an
 * encrypted empty SphygmoCor, and the two IEncryptedObject methods publish the names of the
 * properties held in encrypted form.
 */
namespace ElsaFen.LANDENEX.Schemas
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using ElsaFen.LANDENEX.Encrypter.Factory;
    using ElsaFen.LANDENEX.Encrypter.Encrypter;

    /// <summary>
    /// There are no comments for ElsaFen.LANDENEX.Schemas.PatientProgramPrescribe in the schema.
    /// </summary>
    /// <KeyProperties>
    /// PrescribeID
    /// </KeyProperties>
    [EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="PatientProgramPrescribe")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PatientProgramPrescribe : EntityObject, IEncryptedObject
    {
        /// <summary>
        /// Create a new PatientProgramPrescribe object.
        /// </summary>
        /// <param name="prescribeID">Initial value of the PrescribeID property.</param>
        /// <param name="programTemplateName">Initial value of the ProgramTemplateName property.</param>
        /// <param name="siteNumber">Initial value of the SiteNumber property.</param>
        /// <param name="studyNumber">Initial value of the StudyNumber property.</param>
        /// <param name="awakeTimeHour">Initial value of the AwakeTimeHour property.</param>
        /// <param name="awakeTimeBrachialBPInterval">Initial value of the AwakeTimeBrachialBPInterval property.</param>
        /// <param name="awakeTimeCentralBPInterval">Initial value of the AwakeTimeCentralBPInterval property.</param>
        /// <param name="sleepTimeHour">Initial value of the SleepTimeHour property.</param>
        /// <param name="sleepTimeBrachialBPInterval">Initial value of the SleepTimeBrachialBPInterval property.</param>
        /// <param name="sleepTimeCentralBPInterval">Initial value of the SleepTimeCentralBPInterval property.</param>
        /// <param name="intervalType">Initial value of the IntervalType property.</param>
        /// <param name="minTimeBetweenReading">Initial value of the MinTimeBetweenReading property.</param>
        /// <param name="maxPressure">Initial value of the MaxPressure property.</param>
        /// <param name="retryAttempts">Initial value of the RetryAttempts property.</param>
        /// <param name="manualReading">Initial value of the ManualReading property.</param>
        /// <param name="audibleAlerts">Initial value of the AudibleAlerts property.</param>
        /// <param name="eventMarking">Initial value of the EventMarking property.</param>
        /// <param name="dayNightButton">Initial value of the DayNightButton property.</param>
        /// <param name="displayResults">Initial value of the DisplayResults property.</param>
        /// <param name="advanceType">Initial value of the AdvanceType property.</param>
        /// <param name="timeZoneDiff">Initial value of the TimeZoneDiff property.</param>
        /// <param name="note1">Initial value of the Note1 property.</param>
        /// <param name="note2">Initial value of the Note2 property.</param>
        /// <param name="armMeasured">Initial value of the ArmMeasured property.</param>
        /// <param name="dominant">Initial value of the Dominant property.</param>
        /// <param name="startStudyInFiveMinutes">Initial value of the StartStudyInFiveMinutes property.</param>
        /// <param name="sphygmoCor">Initial value of the SphygmoCor property.</param>
        /// <param name="isQualityControlAdded">Initial value of the IsQualityControlAdded property.</param>
        /// <param name="qCReviewPeriodStart">Initial value of the QCReviewPeriodStart property.</param>
        /// <param name="qCReviewPeriodEnd">Initial value of the QCReviewPeriodEnd property.</param>
        /// <param name="readingCapturePercent">Initial value of the ReadingCapturePercent property.</param>
        /// <param name="readingCapturePerHour">Initial value of the ReadingCapturePerHour property.</param>
        /// <param name="hoursReading">Initial value of the HoursReading property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        /// <param name="createdOn">Initial value of the CreatedOn property.</param>
        public static PatientProgramPrescribe CreatePatientProgramPrescribe(global::System.Int64 prescribeID, global::System.String programTemplateName, global::System.String siteNumber, global::System.String studyNumber, global::System.String awakeTimeHour, global::System.String awakeTimeBrachialBPInterval, global::System.String awakeTimeCentralBPInterval, global::System.String sleepTimeHour, global::System.String sleepTimeBrachialBPInterval, global::System.String sleepTimeCentralBPInterval, global::System.String intervalType, global::System.String minTimeBetweenReading, global::System.String maxPressure, global::System.String retryAttempts, global::System.String manualReading, global::System.String audibleAlerts, global::System.String eventMarking, global::System.String dayNightButton, global::System.String displayResults, global::System.String advanceType, global::System.String timeZoneDiff, global::System.String note1, global::System.String note2, global::System.String armMeasured, global::System.String dominant, global::System.String startStudyInFiveMinutes, global::System.String sphygmoCor, global::System.String isQualityControlAdded, global::System.String qCReviewPeriodStart, global::System.String qCReviewPeriodEnd, global::System.String readingCapturePercent, global::System.String readingCapturePerHour, global::System.String hoursReading, global::System.String createdBy, global::System.DateTime createdOn)
        {
            // The parameterless constructor runs first, so SphygmoCor already holds the
            // encrypter's output for an empty string before the assignment further down replaces
            // it with the sphygmoCor argument; constructing through this factory therefore calls
            // the encrypter once and then discards its result.
            PatientProgramPrescribe patientProgramPrescribe = new PatientProgramPrescribe();
            // Each argument goes through its property setter rather than the backing field, so the
            // hooks, notifications and validation all run. Every string parameter maps to a column
            // declared non-nullable, so passing null for any of them makes SetValidValue throw
            // partway through, leaving a half-filled object that is never returned.
            patientProgramPrescribe.PrescribeID = prescribeID;
            // Nothing in this factory calls the encrypter, so each property named in
            // GetEncryptedStringProperties ends up holding exactly the text the caller passed, in
            // whatever form it was supplied.
            patientProgramPrescribe.ProgramTemplateName = programTemplateName;
            patientProgramPrescribe.SiteNumber = siteNumber;
            patientProgramPrescribe.StudyNumber = studyNumber;
            // AwakeTimeHour is a plain string parameter even though GetEncryptedDateProperties
            // treats it as a date, so no date parsing or conversion happens on the way in.
            patientProgramPrescribe.AwakeTimeHour = awakeTimeHour;
            patientProgramPrescribe.AwakeTimeBrachialBPInterval = awakeTimeBrachialBPInterval;
            patientProgramPrescribe.AwakeTimeCentralBPInterval = awakeTimeCentralBPInterval;
            patientProgramPrescribe.SleepTimeHour = sleepTimeHour;
            patientProgramPrescribe.SleepTimeBrachialBPInterval = sleepTimeBrachialBPInterval;
            patientProgramPrescribe.SleepTimeCentralBPInterval = sleepTimeCentralBPInterval;
            patientProgramPrescribe.IntervalType = intervalType;
            patientProgramPrescribe.MinTimeBetweenReading = minTimeBetweenReading;
            patientProgramPrescribe.MaxPressure = maxPressure;
            patientProgramPrescribe.RetryAttempts = retryAttempts;
            patientProgramPrescribe.ManualReading = manualReading;
            patientProgramPrescribe.AudibleAlerts = audibleAlerts;
            patientProgramPrescribe.EventMarking = eventMarking;
            patientProgramPrescribe.DayNightButton = dayNightButton;
            patientProgramPrescribe.DisplayResults = displayResults;
            patientProgramPrescribe.AdvanceType = advanceType;
            patientProgramPrescribe.TimeZoneDiff = timeZoneDiff;
            // Note1 and Note2 are free text but still required: a caller with nothing to record
            // must pass an empty string, because null is rejected by the setter.
            patientProgramPrescribe.Note1 = note1;
            patientProgramPrescribe.Note2 = note2;
            patientProgramPrescribe.ArmMeasured = armMeasured;
            patientProgramPrescribe.Dominant = dominant;
            patientProgramPrescribe.StartStudyInFiveMinutes = startStudyInFiveMinutes;
            // Overwrites the default that the constructor placed in SphygmoCor; from here on the
            // object holds only the caller's value.
            patientProgramPrescribe.SphygmoCor = sphygmoCor;
            patientProgramPrescribe.IsQualityControlAdded = isQualityControlAdded;
            patientProgramPrescribe.QCReviewPeriodStart = qCReviewPeriodStart;
            patientProgramPrescribe.QCReviewPeriodEnd = qCReviewPeriodEnd;
            patientProgramPrescribe.ReadingCapturePercent = readingCapturePercent;
            patientProgramPrescribe.ReadingCapturePerHour = readingCapturePerHour;
            patientProgramPrescribe.HoursReading = hoursReading;
            patientProgramPrescribe.CreatedBy = createdBy;
            // CreatedOn is a DateTime value type, so it cannot be null, and the DateTime overload
            // of SetValidValue applies no further check; an uninitialised default DateTime would
            // be stored unchanged.
            patientProgramPrescribe.CreatedOn = createdOn;
            // The five properties the factory never assigns keep their default of null: PatientID
            // and ModifiedOn as empty nullable values, and ModifiedBy, Deleted and ReasonForTest
            // as null strings, all of which their setters would accept.
            return patientProgramPrescribe;
        }

        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for PrescribeID in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 PrescribeID
        {
            get
            {
                return _PrescribeID;
            }
            set
            {
                // Only the key setter has this equality guard. Reassigning the same identifier is
                // a complete no-op with no hooks and no notifications. Every other setter in this
                // class reports a change even when the new value equals the old one.
                if (_PrescribeID != value)
                {
                    OnPrescribeIDChanging(value);
                    ReportPropertyChanging("PrescribeID");
                    // The Int64 overload has no null case to reject, so the value passes straight
                    // through; the call keeps the key setter in the same shape as the string
                    // setters, which do validate.
                    _PrescribeID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PrescribeID");
                    OnPrescribeIDChanged();
                }
            }
        }
        /// <summary>
        /// Backing field for the entity key, named by EntityKeyProperty=true above. It is zero
        /// until assigned and is the only Int64 scalar here that cannot be null.
        /// </summary>
        private global::System.Int64 _PrescribeID;
        /// <summary>
        /// Partial method declarations with no body in this file. Another part of this partial
        /// class may implement them to validate or react to the change; if none does, the calls in
        /// the setter do nothing.
        /// </summary>
        partial void OnPrescribeIDChanging(global::System.Int64 value);
        partial void OnPrescribeIDChanged();
    
        /// <summary>
        /// There are no comments for PatientID in the schema.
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
                // No equality check here, so assigning the current value again still runs both
                // hooks and both change reports.
                OnPatientIDChanging(value);
                ReportPropertyChanging("PatientID");
                // The nullable overload accepts null, which matches IsNullable=true on the
                // attribute and explains why PatientID is not a factory parameter.
                _PatientID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PatientID");
                OnPatientIDChanged();
            }
        }
        /// <summary>
        /// Stays null on objects built by the factory until something assigns it explicitly.
        /// </summary>
        private global::System.Nullable<global::System.Int64> _PatientID;
        partial void OnPatientIDChanging(global::System.Nullable<global::System.Int64> value);
        partial void OnPatientIDChanged();
    
        /// <summary>
        /// There are no comments for ProgramTemplateName in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ProgramTemplateName
        {
            get
            {
                return _ProgramTemplateName;
            }
            set
            {
                // The Changing hook runs before any notification, so an implementation that throws
                // there stops the assignment before change tracking hears of it.
                OnProgramTemplateNameChanging(value);
                ReportPropertyChanging("ProgramTemplateName");
                // The false argument marks the string as non-nullable, so a null value throws here
                // after ReportPropertyChanging has already run. The field keeps its old value, and
                // the matching ReportPropertyChanged is never issued.
                _ProgramTemplateName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ProgramTemplateName");
                OnProgramTemplateNameChanged();
            }
        }
        /// <summary>
        /// Holds the text exactly as assigned; the setter does no encryption itself even though the
        /// name appears in GetEncryptedStringProperties.
        /// </summary>
        private global::System.String _ProgramTemplateName;
        partial void OnProgramTemplateNameChanging(global::System.String value);
        partial void OnProgramTemplateNameChanged();
    
        /// <summary>
        /// There are no comments for SiteNumber in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // Only null is rejected; an empty or whitespace-only site number passes
                // SetValidValue and is stored as given.
                _SiteNumber = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("SiteNumber");
                OnSiteNumberChanged();
            }
        }
        private global::System.String _SiteNumber;
        partial void OnSiteNumberChanging(global::System.String value);
        partial void OnSiteNumberChanged();
    
        /// <summary>
        /// There are no comments for StudyNumber in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // The validated value is written to the field before ReportPropertyChanged, so
                // anything reacting to the changed notification already reads the new StudyNumber.
                _StudyNumber = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("StudyNumber");
                OnStudyNumberChanged();
            }
        }
        private global::System.String _StudyNumber;
        partial void OnStudyNumberChanging(global::System.String value);
        partial void OnStudyNumberChanged();
    
        /// <summary>
        /// There are no comments for AwakeTimeHour in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String AwakeTimeHour
        {
            // Returns the stored string untouched. Although GetEncryptedDateProperties lists this
            // property as a date, it is typed String, so any parsing into a time is left to the
            // code reading it.
            get
            {
                return _AwakeTimeHour;
            }
            set
            {
                OnAwakeTimeHourChanging(value);
                ReportPropertyChanging("AwakeTimeHour");
                // No format check: a value that is not a valid hour or date text is accepted as
                // long as it is not null.
                _AwakeTimeHour = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AwakeTimeHour");
                OnAwakeTimeHourChanged();
            }
        }
        /// <summary>
        /// One of only two String fields named in the date list rather than the string list; the
        /// other is _SleepTimeHour.
        /// </summary>
        private global::System.String _AwakeTimeHour;
        partial void OnAwakeTimeHourChanging(global::System.String value);
        partial void OnAwakeTimeHourChanged();
    
        /// <summary>
        /// There are no comments for AwakeTimeBrachialBPInterval in the schema.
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
                // The interval is kept as text, so no range or format check happens here; any
                // non-null string is accepted, including an empty one.
                _AwakeTimeBrachialBPInterval = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AwakeTimeBrachialBPInterval");
                OnAwakeTimeBrachialBPIntervalChanged();
            }
        }
        /// <summary>
        /// Validated on its own; nothing in this class compares it with the central interval or
        /// with the sleep-time intervals.
        /// </summary>
        private global::System.String _AwakeTimeBrachialBPInterval;
        partial void OnAwakeTimeBrachialBPIntervalChanging(global::System.String value);
        partial void OnAwakeTimeBrachialBPIntervalChanged();
    
        /// <summary>
        /// There are no comments for AwakeTimeCentralBPInterval in the schema.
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
                // Required like its brachial counterpart: the factory demands it, and null throws
                // here.
                _AwakeTimeCentralBPInterval = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AwakeTimeCentralBPInterval");
                OnAwakeTimeCentralBPIntervalChanged();
            }
        }
        /// <summary>
        /// Named in the encrypted string list, as are all four awake and sleep interval fields.
        /// </summary>
        private global::System.String _AwakeTimeCentralBPInterval;
        partial void OnAwakeTimeCentralBPIntervalChanging(global::System.String value);
        partial void OnAwakeTimeCentralBPIntervalChanged();
    
        /// <summary>
        /// There are no comments for SleepTimeHour in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String SleepTimeHour
        {
            get
            {
                return _SleepTimeHour;
            }
            // Mirrors AwakeTimeHour: it is required, typed String, and listed with the date
            // properties instead of the string properties.
            set
            {
                OnSleepTimeHourChanging(value);
                ReportPropertyChanging("SleepTimeHour");
                // Nothing checks this value against AwakeTimeHour, so overlapping or reversed
                // awake and sleep times are not detected in this class.
                _SleepTimeHour = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("SleepTimeHour");
                OnSleepTimeHourChanged();
            }
        }
        private global::System.String _SleepTimeHour;
        partial void OnSleepTimeHourChanging(global::System.String value);
        partial void OnSleepTimeHourChanged();
    
        /// <summary>
        /// There are no comments for SleepTimeBrachialBPInterval in the schema.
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
                // Same rule as the awake intervals: non-null text is stored verbatim, and no
                // relationship between sleep and awake settings is enforced.
                _SleepTimeBrachialBPInterval = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("SleepTimeBrachialBPInterval");
                OnSleepTimeBrachialBPIntervalChanged();
            }
        }
        private global::System.String _SleepTimeBrachialBPInterval;
        partial void OnSleepTimeBrachialBPIntervalChanging(global::System.String value);
        partial void OnSleepTimeBrachialBPIntervalChanged();
    
        /// <summary>
        /// There are no comments for SleepTimeCentralBPInterval in the schema.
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
                // The last of the four interval setters; each of them rejects only null.
                _SleepTimeCentralBPInterval = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("SleepTimeCentralBPInterval");
                OnSleepTimeCentralBPIntervalChanged();
            }
        }
        private global::System.String _SleepTimeCentralBPInterval;
        partial void OnSleepTimeCentralBPIntervalChanging(global::System.String value);
        partial void OnSleepTimeCentralBPIntervalChanged();
    
        /// <summary>
        /// There are no comments for IntervalType in the schema.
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
                // Stored as free text with no allowed set of values enforced here, so any non-null
                // spelling is kept as written.
                _IntervalType = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("IntervalType");
                OnIntervalTypeChanged();
            }
        }
        private global::System.String _IntervalType;
        partial void OnIntervalTypeChanging(global::System.String value);
        partial void OnIntervalTypeChanged();
    
        /// <summary>
        /// There are no comments for MinTimeBetweenReading in the schema.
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
                // A timing setting held as a string, so a value such as "15" stays the two
                // characters; any arithmetic on it needs parsing first.
                _MinTimeBetweenReading = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("MinTimeBetweenReading");
                OnMinTimeBetweenReadingChanged();
            }
        }
        private global::System.String _MinTimeBetweenReading;
        partial void OnMinTimeBetweenReadingChanging(global::System.String value);
        partial void OnMinTimeBetweenReadingChanged();
    
        /// <summary>
        /// There are no comments for MaxPressure in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // Although the name refers to a pressure, the property is a string: "180" and "180
                // mmHg" would both be accepted, because only null is rejected.
                _MaxPressure = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("MaxPressure");
                OnMaxPressureChanged();
            }
        }
        private global::System.String _MaxPressure;
        partial void OnMaxPressureChanging(global::System.String value);
        partial void OnMaxPressureChanged();
    
        /// <summary>
        /// There are no comments for RetryAttempts in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // A count kept as text. Negative or non-numeric strings are not refused here.
                _RetryAttempts = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("RetryAttempts");
                OnRetryAttemptsChanged();
            }
        }
        private global::System.String _RetryAttempts;
        partial void OnRetryAttemptsChanging(global::System.String value);
        partial void OnRetryAttemptsChanged();
    
        /// <summary>
        /// There are no comments for ManualReading in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // Like the other device options that follow, this setting is a string rather than
                // a bool, so its vocabulary and letter case depend on whoever writes it.
                _ManualReading = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ManualReading");
                OnManualReadingChanged();
            }
        }
        private global::System.String _ManualReading;
        partial void OnManualReadingChanging(global::System.String value);
        partial void OnManualReadingChanged();
    
        /// <summary>
        /// There are no comments for AudibleAlerts in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // Stored as text with no fixed set of values; null is the only value the setter
                // refuses.
                _AudibleAlerts = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AudibleAlerts");
                OnAudibleAlertsChanged();
            }
        }
        private global::System.String _AudibleAlerts;
        partial void OnAudibleAlertsChanging(global::System.String value);
        partial void OnAudibleAlertsChanged();
    
        /// <summary>
        /// There are no comments for EventMarking in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // Required by the factory and listed among the encrypted strings, in the same way
                // as the neighbouring device options.
                _EventMarking = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("EventMarking");
                OnEventMarkingChanged();
            }
        }
        private global::System.String _EventMarking;
        partial void OnEventMarkingChanging(global::System.String value);
        partial void OnEventMarkingChanged();
    
        /// <summary>
        /// There are no comments for DayNightButton in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // Stored as text with no fixed set of values; null is the only value the setter
                // refuses.
                _DayNightButton = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("DayNightButton");
                OnDayNightButtonChanged();
            }
        }
        private global::System.String _DayNightButton;
        partial void OnDayNightButtonChanging(global::System.String value);
        partial void OnDayNightButtonChanged();
    
        /// <summary>
        /// There are no comments for DisplayResults in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // Stored as text with no fixed set of values; null is the only value the setter
                // refuses.
                _DisplayResults = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("DisplayResults");
                OnDisplayResultsChanged();
            }
        }
        private global::System.String _DisplayResults;
        partial void OnDisplayResultsChanging(global::System.String value);
        partial void OnDisplayResultsChanged();
    
        /// <summary>
        /// There are no comments for AdvanceType in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // Free-text setting; this class checks neither its content nor its relationship to
                // the other options.
                _AdvanceType = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AdvanceType");
                OnAdvanceTypeChanged();
            }
        }
        private global::System.String _AdvanceType;
        partial void OnAdvanceTypeChanging(global::System.String value);
        partial void OnAdvanceTypeChanged();
    
        /// <summary>
        /// There are no comments for TimeZoneDiff in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // A time offset kept as text, so its sign, units and format are not checked; being
                // non-null is the only rule.
                _TimeZoneDiff = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("TimeZoneDiff");
                OnTimeZoneDiffChanged();
            }
        }
        private global::System.String _TimeZoneDiff;
        partial void OnTimeZoneDiffChanging(global::System.String value);
        partial void OnTimeZoneDiffChanged();
    
        /// <summary>
        /// There are no comments for Note1 in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Note1
        {
            get
            {
                return _Note1;
            }
            set
            {
                OnNote1Changing(value);
                ReportPropertyChanging("Note1");
                // Free text that is still required, so clearing a note means assigning an empty
                // string; assigning null throws.
                _Note1 = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Note1");
                OnNote1Changed();
            }
        }
        private global::System.String _Note1;
        partial void OnNote1Changing(global::System.String value);
        partial void OnNote1Changed();
    
        /// <summary>
        /// There are no comments for Note2 in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Note2
        {
            get
            {
                return _Note2;
            }
            set
            {
                OnNote2Changing(value);
                ReportPropertyChanging("Note2");
                // Behaves exactly like Note1: required, encrypted-list member, and null is
                // rejected.
                _Note2 = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Note2");
                OnNote2Changed();
            }
        }
        private global::System.String _Note2;
        partial void OnNote2Changing(global::System.String value);
        partial void OnNote2Changed();
    
        /// <summary>
        /// There are no comments for ArmMeasured in the schema.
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
                // Stored as text; nothing here cross-checks it against Dominant.
                _ArmMeasured = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ArmMeasured");
                OnArmMeasuredChanged();
            }
        }
        private global::System.String _ArmMeasured;
        partial void OnArmMeasuredChanging(global::System.String value);
        partial void OnArmMeasuredChanged();
    
        /// <summary>
        /// There are no comments for Dominant in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Dominant
        {
            get
            {
                return _Dominant;
            }
            set
            {
                OnDominantChanging(value);
                ReportPropertyChanging("Dominant");
                // Required string setting; its content is not validated beyond the non-null rule.
                _Dominant = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Dominant");
                OnDominantChanged();
            }
        }
        private global::System.String _Dominant;
        partial void OnDominantChanging(global::System.String value);
        partial void OnDominantChanged();
    
        /// <summary>
        /// There are no comments for StartStudyInFiveMinutes in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // A yes/no style option held as a string rather than a bool; any non-null text is
                // accepted.
                _StartStudyInFiveMinutes = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("StartStudyInFiveMinutes");
                OnStartStudyInFiveMinutesChanged();
            }
        }
        private global::System.String _StartStudyInFiveMinutes;
        partial void OnStartStudyInFiveMinutesChanging(global::System.String value);
        partial void OnStartStudyInFiveMinutesChanged();
    
        /// <summary>
        /// There are no comments for SphygmoCor in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // The constructor also assigns this property, so this setter runs at least once
                // for every instance created through the parameterless constructor, before any
                // other value arrives.
                _SphygmoCor = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("SphygmoCor");
                OnSphygmoCorChanged();
            }
        }
        /// <summary>
        /// The only field given a value at construction, so it starts as the encrypter's output
        /// rather than null.
        /// </summary>
        private global::System.String _SphygmoCor;
        partial void OnSphygmoCorChanging(global::System.String value);
        partial void OnSphygmoCorChanged();
    
        /// <summary>
        /// There are no comments for IsQualityControlAdded in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // Held as text rather than a boolean, and required by the factory whatever its
                // content.
                _IsQualityControlAdded = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("IsQualityControlAdded");
                OnIsQualityControlAddedChanged();
            }
        }
        private global::System.String _IsQualityControlAdded;
        partial void OnIsQualityControlAddedChanging(global::System.String value);
        partial void OnIsQualityControlAddedChanged();
    
        /// <summary>
        /// There are no comments for QCReviewPeriodStart in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // The start of the review window is independent text; no ordering against
                // QCReviewPeriodEnd is checked.
                _QCReviewPeriodStart = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("QCReviewPeriodStart");
                OnQCReviewPeriodStartChanged();
            }
        }
        private global::System.String _QCReviewPeriodStart;
        partial void OnQCReviewPeriodStartChanging(global::System.String value);
        partial void OnQCReviewPeriodStartChanged();
    
        /// <summary>
        /// There are no comments for QCReviewPeriodEnd in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // Nothing ensures the end comes after QCReviewPeriodStart; both values are only
                // required to be non-null.
                _QCReviewPeriodEnd = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("QCReviewPeriodEnd");
                OnQCReviewPeriodEndChanged();
            }
        }
        private global::System.String _QCReviewPeriodEnd;
        partial void OnQCReviewPeriodEndChanging(global::System.String value);
        partial void OnQCReviewPeriodEndChanged();
    
        /// <summary>
        /// There are no comments for ReadingCapturePercent in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ReadingCapturePercent
        {
            get
            {
                return _ReadingCapturePercent;
            }
            set
            {
                OnReadingCapturePercentChanging(value);
                ReportPropertyChanging("ReadingCapturePercent");
                // A percentage held as text, so no 0 to 100 range is enforced; "150" would be
                // accepted just like "80".
                _ReadingCapturePercent = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ReadingCapturePercent");
                OnReadingCapturePercentChanged();
            }
        }
        private global::System.String _ReadingCapturePercent;
        partial void OnReadingCapturePercentChanging(global::System.String value);
        partial void OnReadingCapturePercentChanged();
    
        /// <summary>
        /// There are no comments for ReadingCapturePerHour in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ReadingCapturePerHour
        {
            get
            {
                return _ReadingCapturePerHour;
            }
            set
            {
                OnReadingCapturePerHourChanging(value);
                ReportPropertyChanging("ReadingCapturePerHour");
                // A rate kept as text; no numeric check links it to ReadingCapturePercent or
                // HoursReading.
                _ReadingCapturePerHour = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ReadingCapturePerHour");
                OnReadingCapturePerHourChanged();
            }
        }
        private global::System.String _ReadingCapturePerHour;
        partial void OnReadingCapturePerHourChanging(global::System.String value);
        partial void OnReadingCapturePerHourChanged();
    
        /// <summary>
        /// There are no comments for HoursReading in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String HoursReading
        {
            get
            {
                return _HoursReading;
            }
            set
            {
                OnHoursReadingChanging(value);
                ReportPropertyChanging("HoursReading");
                // Last of the quality-control thresholds; it is required and named in the
                // encrypted string list.
                _HoursReading = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("HoursReading");
                OnHoursReadingChanged();
            }
        }
        private global::System.String _HoursReading;
        partial void OnHoursReadingChanging(global::System.String value);
        partial void OnHoursReadingChanged();
    
        /// <summary>
        /// There are no comments for CreatedBy in the schema.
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
                // The audit user is required but does not appear in either encrypted list, so this
                // value is handled apart from the encrypted settings.
                _CreatedBy = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CreatedBy");
                OnCreatedByChanged();
            }
        }
        private global::System.String _CreatedBy;
        partial void OnCreatedByChanging(global::System.String value);
        partial void OnCreatedByChanged();
    
        /// <summary>
        /// There are no comments for CreatedOn in the schema.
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
                // A real DateTime, unlike AwakeTimeHour and SleepTimeHour. It cannot be null and
                // is not among the encrypted date properties.
                _CreatedOn = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedOn");
                OnCreatedOnChanged();
            }
        }
        private global::System.DateTime _CreatedOn;
        partial void OnCreatedOnChanging(global::System.DateTime value);
        partial void OnCreatedOnChanged();
    
        /// <summary>
        /// There are no comments for ModifiedBy in the schema.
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
                // Passing true marks this string as nullable, so null is accepted. It stays null
                // on new objects because the factory never sets it.
                _ModifiedBy = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedBy");
                OnModifiedByChanged();
            }
        }
        private global::System.String _ModifiedBy;
        partial void OnModifiedByChanging(global::System.String value);
        partial void OnModifiedByChanged();
    
        /// <summary>
        /// There are no comments for ModifiedOn in the schema.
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
                // The nullable DateTime overload accepts null, which pairs with ModifiedBy as the
                // optional half of the audit fields.
                _ModifiedOn = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ModifiedOn");
                OnModifiedOnChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _ModifiedOn;
        partial void OnModifiedOnChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnModifiedOnChanged();
    
        /// <summary>
        /// There are no comments for Deleted in the schema.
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
                // A nullable string with no fixed vocabulary in this class; both null and any text
                // are valid.
                _Deleted = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Deleted");
                OnDeletedChanged();
            }
        }
        private global::System.String _Deleted;
        partial void OnDeletedChanging(global::System.String value);
        partial void OnDeletedChanged();
    
        /// <summary>
        /// There are no comments for ReasonForTest in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ReasonForTest
        {
            get
            {
                return _ReasonForTest;
            }
            set
            {
                OnReasonForTestChanging(value);
                ReportPropertyChanging("ReasonForTest");
                // Nullable and outside both encrypted lists, unlike the required free-text fields
                // Note1 and Note2.
                _ReasonForTest = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ReasonForTest");
                OnReasonForTestChanged();
            }
        }
        private global::System.String _ReasonForTest;
        partial void OnReasonForTestChanging(global::System.String value);
        partial void OnReasonForTestChanged();
    
        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_Prescribe_Additional_TimePeriods_PrescribeID", "PrescribeAdditionalTimePeriod")]
        public EntityCollection<PrescribeAdditionalTimePeriod> PrescribeAdditionalTimePeriods
        {
            get
            {
                // Returns the collection that the relationship manager keeps for the named
                // association and target role. The two strings must match the model names given in
                // the navigation attribute above.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PrescribeAdditionalTimePeriod>("LANDENEXModel.Fk_Prescribe_Additional_TimePeriods_PrescribeID", "PrescribeAdditionalTimePeriod");
            }
            set
            {
                // Null is ignored rather than clearing anything, so assigning null leaves the
                // current related time periods in place; only a non-null collection is passed to
                // InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PrescribeAdditionalTimePeriod>("LANDENEXModel.Fk_Prescribe_Additional_TimePeriods_PrescribeID", "PrescribeAdditionalTimePeriod", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_Prescribe_Dose_Response_Sequences_PrescribeID", "PrescribeDoseResponseSequence")]
        public EntityCollection<PrescribeDoseResponseSequence> PrescribeDoseResponseSequences
        {
            get
            {
                // Same lookup as the time-period collection, but for the dose-response
                // association.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PrescribeDoseResponseSequence>("LANDENEXModel.Fk_Prescribe_Dose_Response_Sequences_PrescribeID", "PrescribeDoseResponseSequence");
            }
            set
            {
                // As with the time periods, assigning null is silently ignored, and the existing
                // related sequences remain attached.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PrescribeDoseResponseSequence>("LANDENEXModel.Fk_Prescribe_Dose_Response_Sequences_PrescribeID", "PrescribeDoseResponseSequence", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Assignment goes through the property, so the full setter sequence runs on a new,
        /// untracked object. The encrypter is fetched from the factory on every construction, so
        /// creating an instance depends on that factory being usable.
        /// </summary>
        public PatientProgramPrescribe()
        {
            // Gives the non-nullable SphygmoCor a starting value, the encrypter's output for an
            // empty string, so it is not null after construction. If the encrypter returned null,
            // the setter's validation would throw here and construction would fail.
            this.SphygmoCor = EncrypterFactory.GetDatabaseEncrypter().Encrypt("");
        }

        #region IEncryptedObject Members

        /// <summary>
        /// The names are plain string literals with no compile-time link to the properties, so
        /// renaming a property leaves a stale entry here unless it is updated by hand.
        /// </summary>
        public IEnumerable<string> GetEncryptedStringProperties()
        {
            // A new list is built on every call, so a caller that modifies the returned sequence
            // affects no later call. Its 30 entries cover every required String property except
            // AwakeTimeHour, SleepTimeHour and CreatedBy; the first two appear in the date list
            // instead.
            List<string> encryptedStringProperties = new List<string>() 
            {
                "ProgramTemplateName",
                "SiteNumber",
                "StudyNumber",
                "AwakeTimeBrachialBPInterval",
                "AwakeTimeCentralBPInterval",
                "SleepTimeBrachialBPInterval",
                "SleepTimeCentralBPInterval",
                "IntervalType",
                "MinTimeBetweenReading",
                "MaxPressure",
                "RetryAttempts",
                "ManualReading",
                "AudibleAlerts",
                "EventMarking",
                "DayNightButton",
                "DisplayResults",
                "AdvanceType",
                "TimeZoneDiff",
                "Note1",
                "Note2",
                "IsQualityControlAdded",
                "QCReviewPeriodStart",
                "QCReviewPeriodEnd",
                "ReadingCapturePercent",
                "ReadingCapturePerHour",
                "HoursReading",
                "ArmMeasured",
                "Dominant",
                "StartStudyInFiveMinutes",
                "SphygmoCor"
            };

            return encryptedStringProperties;
        }

        /// <summary>
        /// Lists the two String-typed properties whose content is treated as a date for encryption.
        /// CreatedOn and ModifiedOn, the actual DateTime properties, are not included.
        /// </summary>
        public IEnumerable<string> GetEncryptedDateProperties()
        {
            // Also rebuilt on each call. Neither entry appears in the string list, so each
            // encrypted property is named exactly once across the two methods.
            List<string> encryptedDateProperties = new List<string>() 
            {
                "AwakeTimeHour",
                "SleepTimeHour"
            };

            return encryptedDateProperties;
        }

        #endregion
    }
}
