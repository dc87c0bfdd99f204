using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Xml.Serialization;


namespace ElsaFen.LANDENEX.Schemas
{
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="PatientProgram")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PatientProgram : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new PatientProgram object.
        /// </summary>
        /// <param name="patientProgramID">Initial value of the PatientProgramID property.</param>
        /// <param name="patientID">Initial value of the PatientID property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        /// <param name="createdOn">Initial value of the CreatedOn property.</param>
        public static PatientProgram CreatePatientProgram(global::System.Int64 patientProgramID, global::System.Int64 patientID, global::System.String createdBy, global::System.DateTime createdOn)
        {
            PatientProgram patientProgram = new PatientProgram();
            patientProgram.PatientProgramID = patientProgramID;
            patientProgram.PatientID = patientID;
            patientProgram.CreatedBy = createdBy;
            patientProgram.CreatedOn = createdOn;
            return patientProgram;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 PatientProgramID
        {
            get
            {
                return _PatientProgramID;
            }
            set
            {
                if (_PatientProgramID != value)
                {
                    OnPatientProgramIDChanging(value);
                    ReportPropertyChanging("PatientProgramID");
                    _PatientProgramID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PatientProgramID");
                    OnPatientProgramIDChanged();
                }
            }
        }
        private global::System.Int64 _PatientProgramID;
        partial void OnPatientProgramIDChanging(global::System.Int64 value);
        partial void OnPatientProgramIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 PatientID
        {
            get
            {
                return _PatientID;
            }
            set
            {
                OnPatientIDChanging(value);
                ReportPropertyChanging("PatientID");
                _PatientID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PatientID");
                OnPatientIDChanged();
            }
        }
        private global::System.Int64 _PatientID;
        partial void OnPatientIDChanging(global::System.Int64 value);
        partial void OnPatientIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String TestReason
        {
            get
            {
                return _TestReason;
            }
            set
            {
                OnTestReasonChanging(value);
                ReportPropertyChanging("TestReason");
                _TestReason = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TestReason");
                OnTestReasonChanged();
            }
        }
        private global::System.String _TestReason;
        partial void OnTestReasonChanging(global::System.String value);
        partial void OnTestReasonChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> PatientProgramMedicationID
        {
            get
            {
                return _PatientProgramMedicationID;
            }
            set
            {
                OnPatientProgramMedicationIDChanging(value);
                ReportPropertyChanging("PatientProgramMedicationID");
                _PatientProgramMedicationID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PatientProgramMedicationID");
                OnPatientProgramMedicationIDChanged();
            }
        }
        private Nullable<global::System.Int64> _PatientProgramMedicationID;
        partial void OnPatientProgramMedicationIDChanging(Nullable<global::System.Int64> value);
        partial void OnPatientProgramMedicationIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> InterpretingPhysicianID
        {
            get
            {
                return _InterpretingPhysicianID;
            }
            set
            {
                OnInterpretingPhysicianIDChanging(value);
                ReportPropertyChanging("InterpretingPhysicianID");
                _InterpretingPhysicianID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("InterpretingPhysicianID");
                OnInterpretingPhysicianIDChanged();
            }
        }
        private Nullable<global::System.Int64> _InterpretingPhysicianID;
        partial void OnInterpretingPhysicianIDChanging(Nullable<global::System.Int64> value);
        partial void OnInterpretingPhysicianIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> ReferringPhysicianID
        {
            get
            {
                return _ReferringPhysicianID;
            }
            set
            {
                OnReferringPhysicianIDChanging(value);
                ReportPropertyChanging("ReferringPhysicianID");
                _ReferringPhysicianID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ReferringPhysicianID");
                OnReferringPhysicianIDChanged();
            }
        }
        private Nullable<global::System.Int64> _ReferringPhysicianID;
        partial void OnReferringPhysicianIDChanging(Nullable<global::System.Int64> value);
        partial void OnReferringPhysicianIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PhysicianIntepretations
        {
            get
            {
                return _PhysicianIntepretations;
            }
            set
            {
                OnPhysicianIntepretationsChanging(value);
                ReportPropertyChanging("PhysicianIntepretations");
                _PhysicianIntepretations = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PhysicianIntepretations");
                OnPhysicianIntepretationsChanged();
            }
        }
        private global::System.String _PhysicianIntepretations;
        partial void OnPhysicianIntepretationsChanging(global::System.String value);
        partial void OnPhysicianIntepretationsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CurrentMedication
        {
            get
            {
                return _CurrentMedication;
            }
            set
            {
                OnCurrentMedicationChanging(value);
                ReportPropertyChanging("CurrentMedication");
                _CurrentMedication = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CurrentMedication");
                OnCurrentMedicationChanged();
            }
        }
        private global::System.String _CurrentMedication;
        partial void OnCurrentMedicationChanging(global::System.String value);
        partial void OnCurrentMedicationChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String History
        {
            get
            {
                return _History;
            }
            set
            {
                OnHistoryChanging(value);
                ReportPropertyChanging("History");
                _History = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("History");
                OnHistoryChanged();
            }
        }
        private global::System.String _History;
        partial void OnHistoryChanging(global::System.String value);
        partial void OnHistoryChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ThresholdType
        {
            get
            {
                return _ThresholdType;
            }
            set
            {
                OnThresholdTypeChanging(value);
                ReportPropertyChanging("ThresholdType");
                _ThresholdType = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ThresholdType");
                OnThresholdTypeChanged();
            }
        }
        private global::System.String _ThresholdType;
        partial void OnThresholdTypeChanging(global::System.String value);
        partial void OnThresholdTypeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ThresholdAwakeTime
        {
            get
            {
                return _ThresholdAwakeTime;
            }
            set
            {
                OnThresholdAwakeTimeChanging(value);
                ReportPropertyChanging("ThresholdAwakeTime");
                _ThresholdAwakeTime = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ThresholdAwakeTime");
                OnThresholdAwakeTimeChanged();
            }
        }
        private global::System.String _ThresholdAwakeTime;
        partial void OnThresholdAwakeTimeChanging(global::System.String value);
        partial void OnThresholdAwakeTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ThresholdSleepTime
        {
            get
            {
                return _ThresholdSleepTime;
            }
            set
            {
                OnThresholdSleepTimeChanging(value);
                ReportPropertyChanging("ThresholdSleepTime");
                _ThresholdSleepTime = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ThresholdSleepTime");
                OnThresholdSleepTimeChanged();
            }
        }
        private global::System.String _ThresholdSleepTime;
        partial void OnThresholdSleepTimeChanging(global::System.String value);
        partial void OnThresholdSleepTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String AwakeTime
        {
            get
            {
                return _AwakeTime;
            }
            set
            {
                OnAwakeTimeChanging(value);
                ReportPropertyChanging("AwakeTime");
                _AwakeTime = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AwakeTime");
                OnAwakeTimeChanged();
            }
        }
        private global::System.String _AwakeTime;
        partial void OnAwakeTimeChanging(global::System.String value);
        partial void OnAwakeTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SleepTime
        {
            get
            {
                return _SleepTime;
            }
            set
            {
                OnSleepTimeChanging(value);
                ReportPropertyChanging("SleepTime");
                _SleepTime = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("SleepTime");
                OnSleepTimeChanged();
            }
        }
        private global::System.String _SleepTime;
        partial void OnSleepTimeChanging(global::System.String value);
        partial void OnSleepTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String StudyName
        {
            get
            {
                return _StudyName;
            }
            set
            {
                OnStudyNameChanging(value);
                ReportPropertyChanging("StudyName");
                _StudyName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("StudyName");
                OnStudyNameChanged();
            }
        }
        private global::System.String _StudyName;
        partial void OnStudyNameChanging(global::System.String value);
        partial void OnStudyNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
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
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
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
                _Note1 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Note1");
                OnNote1Changed();
            }
        }
        private global::System.String _Note1;
        partial void OnNote1Changing(global::System.String value);
        partial void OnNote1Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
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
                _Note2 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Note2");
                OnNote2Changed();
            }
        }
        private global::System.String _Note2;
        partial void OnNote2Changing(global::System.String value);
        partial void OnNote2Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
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
        /// No Metadata Documentation available.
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
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String QCReadingCapturePercent
        {
            get
            {
                return _QCReadingCapturePercent;
            }
            set
            {
                OnQCReadingCapturePercentChanging(value);
                ReportPropertyChanging("QCReadingCapturePercent");
                _QCReadingCapturePercent = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("QCReadingCapturePercent");
                OnQCReadingCapturePercentChanged();
            }
        }
        private global::System.String _QCReadingCapturePercent;
        partial void OnQCReadingCapturePercentChanging(global::System.String value);
        partial void OnQCReadingCapturePercentChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String QCReadingCapturePerHoure
        {
            get
            {
                return _QCReadingCapturePerHoure;
            }
            set
            {
                OnQCReadingCapturePerHoureChanging(value);
                ReportPropertyChanging("QCReadingCapturePerHoure");
                _QCReadingCapturePerHoure = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("QCReadingCapturePerHoure");
                OnQCReadingCapturePerHoureChanged();
            }
        }
        private global::System.String _QCReadingCapturePerHoure;
        partial void OnQCReadingCapturePerHoureChanging(global::System.String value);
        partial void OnQCReadingCapturePerHoureChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SpoonedState
        {
            get
            {
                return _SpoonedState;
            }
            set
            {
                OnSpoonedStateChanging(value);
                ReportPropertyChanging("SpoonedState");
                _SpoonedState = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("SpoonedState");
                OnSpoonedStateChanged();
            }
        }
        private global::System.String _SpoonedState;
        partial void OnSpoonedStateChanging(global::System.String value);
        partial void OnSpoonedStateChanged();
    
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
                _Deleted = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Deleted");
                OnDeletedChanged();
            }
        }
        private global::System.String _Deleted;
        partial void OnDeletedChanging(global::System.String value);
        partial void OnDeletedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String StudyReference
        {
            get
            {
                return _StudyReference;
            }
            set
            {
                OnStudyReferenceChanging(value);
                ReportPropertyChanging("StudyReference");
                _StudyReference = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("StudyReference");
                OnStudyReferenceChanged();
            }
        }
        private global::System.String _StudyReference;
        partial void OnStudyReferenceChanging(global::System.String value);
        partial void OnStudyReferenceChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_PatientProgram_AdditionalTimePeriod_Patient_Program", "PatientProgramAdditionalTimePeriod")]
        public EntityCollection<PatientProgramAdditionalTimePeriod> PatientProgramAdditionalTimePeriods
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PatientProgramAdditionalTimePeriod>("LANDENEXModel.Fk_PatientProgram_AdditionalTimePeriod_Patient_Program", "PatientProgramAdditionalTimePeriod");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PatientProgramAdditionalTimePeriod>("LANDENEXModel.Fk_PatientProgram_AdditionalTimePeriod_Patient_Program", "PatientProgramAdditionalTimePeriod", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK__PatientPr__Patie__4CA06362", "PatientProgramBrachialBPdata")]
        public EntityCollection<PatientProgramBrachialBPdata> PatientProgramBrachialBPdatas
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PatientProgramBrachialBPdata>("LANDENEXModel.FK__PatientPr__Patie__4CA06362", "PatientProgramBrachialBPdata");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PatientProgramBrachialBPdata>("LANDENEXModel.FK__PatientPr__Patie__4CA06362", "PatientProgramBrachialBPdata", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK__PatientPr__Patie__4D94879B", "PatientProgramCentralBPData")]
        public EntityCollection<PatientProgramCentralBPData> PatientProgramCentralBPDatas
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PatientProgramCentralBPData>("LANDENEXModel.FK__PatientPr__Patie__4D94879B", "PatientProgramCentralBPData");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PatientProgramCentralBPData>("LANDENEXModel.FK__PatientPr__Patie__4D94879B", "PatientProgramCentralBPData", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK__PatientPr__Patie__4F7CD00D", "PatientProgramCentralWaveformBPData")]
        public EntityCollection<PatientProgramCentralWaveformBPData> PatientProgramCentralWaveformBPDatas
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PatientProgramCentralWaveformBPData>("LANDENEXModel.FK__PatientPr__Patie__4F7CD00D", "PatientProgramCentralWaveformBPData");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PatientProgramCentralWaveformBPData>("LANDENEXModel.FK__PatientPr__Patie__4F7CD00D", "PatientProgramCentralWaveformBPData", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK_PatientProgramDoseResponseSequences_PatientPrograms", "PatientProgramDoseResponseSequences")]
        public EntityCollection<PatientProgramDoseResponseSequence> PatientProgramDoseResponseSequences
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PatientProgramDoseResponseSequence>("LANDENEXModel.FK_PatientProgramDoseResponseSequences_PatientPrograms", "PatientProgramDoseResponseSequences");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PatientProgramDoseResponseSequence>("LANDENEXModel.FK_PatientProgramDoseResponseSequences_PatientPrograms", "PatientProgramDoseResponseSequences", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK__PatientPr__Patie__52593CB8", "PatientProgramEventCode")]
        public EntityCollection<PatientProgramEventCode> PatientProgramEventCodes
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PatientProgramEventCode>("LANDENEXModel.FK__PatientPr__Patie__52593CB8", "PatientProgramEventCode");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PatientProgramEventCode>("LANDENEXModel.FK__PatientPr__Patie__52593CB8", "PatientProgramEventCode", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_PatientProgram_PatientProgramMedication", "PatientProgramMedication")]
        public PatientProgramMedication PatientProgramMedication
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgramMedication>("LANDENEXModel.Fk_PatientProgram_PatientProgramMedication", "PatientProgramMedication").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgramMedication>("LANDENEXModel.Fk_PatientProgram_PatientProgramMedication", "PatientProgramMedication").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PatientProgramMedication> PatientProgramMedicationReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgramMedication>("LANDENEXModel.Fk_PatientProgram_PatientProgramMedication", "PatientProgramMedication");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PatientProgramMedication>("LANDENEXModel.Fk_PatientProgram_PatientProgramMedication", "PatientProgramMedication", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK_ProgramMonitorConfigurationSettings_PatientPrograms", "PatientProgramMonitorConfiguration")]
        public EntityCollection<PatientProgramMonitorConfiguration> PatientProgramMonitorConfigurations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PatientProgramMonitorConfiguration>("LANDENEXModel.FK_ProgramMonitorConfigurationSettings_PatientPrograms", "PatientProgramMonitorConfiguration");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PatientProgramMonitorConfiguration>("LANDENEXModel.FK_ProgramMonitorConfigurationSettings_PatientPrograms", "PatientProgramMonitorConfiguration", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK__PatientPr__Patie__4E88ABD4", "PatientProgramPreStudyBPReading")]
        public EntityCollection<PatientProgramPreStudyBPReading> PatientProgramPreStudyBPReadings
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PatientProgramPreStudyBPReading>("LANDENEXModel.FK__PatientPr__Patie__4E88ABD4", "PatientProgramPreStudyBPReading");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PatientProgramPreStudyBPReading>("LANDENEXModel.FK__PatientPr__Patie__4E88ABD4", "PatientProgramPreStudyBPReading", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_PatientProgram_Interpreting_PhysicianID", "Physicians")]
        public Physician Physician
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Physician>("LANDENEXModel.Fk_PatientProgram_Interpreting_PhysicianID", "Physicians").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Physician>("LANDENEXModel.Fk_PatientProgram_Interpreting_PhysicianID", "Physicians").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Physician> PhysicianReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Physician>("LANDENEXModel.Fk_PatientProgram_Interpreting_PhysicianID", "Physicians");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Physician>("LANDENEXModel.Fk_PatientProgram_Interpreting_PhysicianID", "Physicians", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_PatientProgram_Patient", "Patients")]
        public Patient Patient
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Patient>("LANDENEXModel.Fk_PatientProgram_Patient", "Patients").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Patient>("LANDENEXModel.Fk_PatientProgram_Patient", "Patients").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Patient> PatientReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Patient>("LANDENEXModel.Fk_PatientProgram_Patient", "Patients");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Patient>("LANDENEXModel.Fk_PatientProgram_Patient", "Patients", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_PatientProgram_Referring_PhysicianID", "Physicians")]
        public Physician Physician1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Physician>("LANDENEXModel.Fk_PatientProgram_Referring_PhysicianID", "Physicians").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Physician>("LANDENEXModel.Fk_PatientProgram_Referring_PhysicianID", "Physicians").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Physician> Physician1Reference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Physician>("LANDENEXModel.Fk_PatientProgram_Referring_PhysicianID", "Physicians");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Physician>("LANDENEXModel.Fk_PatientProgram_Referring_PhysicianID", "Physicians", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_PatientProgram_TimeSlice_Patient_Program", "PatientProgramTimeSlice")]
        public EntityCollection<PatientProgramTimeSlice> PatientProgramTimeSlice
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PatientProgramTimeSlice>("LANDENEXModel.Fk_PatientProgram_TimeSlice_Patient_Program", "PatientProgramTimeSlice");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PatientProgramTimeSlice>("LANDENEXModel.Fk_PatientProgram_TimeSlice_Patient_Program", "PatientProgramTimeSlice", value);
                }
            }
        }

        #endregion
    }

    #endregion

    
}
