using System;
using System.ComponentModel;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ElsaFen.LANDENEX.Schemas
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="PatientProgramCentralBPData")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class PatientProgramCentralBPData : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new PatientProgramCentralBPData object.
        /// </summary>
        /// <param name="patientProgramCentralBPDataID">Initial value of the PatientProgramCentralBPDataID property.</param>
        /// <param name="recordID">Initial value of the RecordID property.</param>
        /// <param name="cIndex">Initial value of the CIndex property.</param>
        /// <param name="patientProgramID">Initial value of the PatientProgramID property.</param>
        /// <param name="diaryComment">Initial value of the DiaryComment property.</param>
        /// <param name="readingDate">Initial value of the ReadingDate property.</param>
        /// <param name="readingTime">Initial value of the ReadingTime property.</param>
        /// <param name="readingType">Initial value of the ReadingType property.</param>
        /// <param name="heartRate">Initial value of the HeartRate property.</param>
        /// <param name="systolic">Initial value of the Systolic property.</param>
        /// <param name="diastolic">Initial value of the Diastolic property.</param>
        /// <param name="pulsePressure">Initial value of the PulsePressure property.</param>
        /// <param name="augmentationPressure">Initial value of the AugmentationPressure property.</param>
        /// <param name="meanArterialPressure">Initial value of the MeanArterialPressure property.</param>
        /// <param name="augmentationIndex">Initial value of the AugmentationIndex property.</param>
        /// <param name="augmentationIndex_75">Initial value of the AugmentationIndex_75 property.</param>
        /// <param name="qualityControl">Initial value of the QualityControl property.</param>
        /// <param name="retryAttemp">Initial value of the RetryAttemp property.</param>
        /// <param name="errorCode">Initial value of the ErrorCode property.</param>
        /// <param name="debugCode">Initial value of the DebugCode property.</param>
        /// <param name="eventFlag">Initial value of the EventFlag property.</param>
        /// <param name="isTagged">Initial value of the IsTagged property.</param>
        public static PatientProgramCentralBPData CreatePatientProgramCentralBPData(global::System.Int64 patientProgramCentralBPDataID, global::System.Int32 recordID, global::System.Int32 cIndex, global::System.Int64 patientProgramID, global::System.String diaryComment, global::System.String readingDate, global::System.String readingTime, global::System.String readingType, global::System.String heartRate, global::System.String systolic, global::System.String diastolic, global::System.String pulsePressure, global::System.String augmentationPressure, global::System.String meanArterialPressure, global::System.String augmentationIndex, global::System.String augmentationIndex_75, global::System.String qualityControl, global::System.String retryAttemp, global::System.String errorCode, global::System.String debugCode, global::System.String eventFlag, global::System.String isTagged)
        {
            PatientProgramCentralBPData patientProgramCentralBPData = new PatientProgramCentralBPData();
            patientProgramCentralBPData.PatientProgramCentralBPDataID = patientProgramCentralBPDataID;
            patientProgramCentralBPData.RecordID = recordID;
            patientProgramCentralBPData.CIndex = cIndex;
            patientProgramCentralBPData.PatientProgramID = patientProgramID;
            patientProgramCentralBPData.DiaryComment = diaryComment;
            patientProgramCentralBPData.ReadingDate = readingDate;
            patientProgramCentralBPData.ReadingTime = readingTime;
            patientProgramCentralBPData.ReadingType = readingType;
            patientProgramCentralBPData.HeartRate = heartRate;
            patientProgramCentralBPData.Systolic = systolic;
            patientProgramCentralBPData.Diastolic = diastolic;
            patientProgramCentralBPData.PulsePressure = pulsePressure;
            patientProgramCentralBPData.AugmentationPressure = augmentationPressure;
            patientProgramCentralBPData.MeanArterialPressure = meanArterialPressure;
            patientProgramCentralBPData.AugmentationIndex = augmentationIndex;
            patientProgramCentralBPData.AugmentationIndex_75 = augmentationIndex_75;
            patientProgramCentralBPData.QualityControl = qualityControl;
            patientProgramCentralBPData.RetryAttemp = retryAttemp;
            patientProgramCentralBPData.ErrorCode = errorCode;
            patientProgramCentralBPData.DebugCode = debugCode;
            patientProgramCentralBPData.EventFlag = eventFlag;
            patientProgramCentralBPData.IsTagged = isTagged;
            return patientProgramCentralBPData;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 PatientProgramCentralBPDataID
        {
            get
            {
                return _PatientProgramCentralBPDataID;
            }
            set
            {
                if (_PatientProgramCentralBPDataID != value)
                {
                    ReportPropertyChanging("PatientProgramCentralBPDataID");
                    _PatientProgramCentralBPDataID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PatientProgramCentralBPDataID");
                }
            }
        }
        private global::System.Int64 _PatientProgramCentralBPDataID;
    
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
                ReportPropertyChanging("RecordID");
                _RecordID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RecordID");
            }
        }
        private global::System.Int32 _RecordID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CIndex
        {
            get
            {
                return _CIndex;
            }
            set
            {
                ReportPropertyChanging("CIndex");
                _CIndex = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CIndex");
            }
        }
        private global::System.Int32 _CIndex;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 PatientProgramID
        {
            get
            {
                return _PatientProgramID;
            }
            set
            {
                ReportPropertyChanging("PatientProgramID");
                _PatientProgramID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PatientProgramID");
            }
        }
        private global::System.Int64 _PatientProgramID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String DiaryComment
        {
            get
            {
                return _DiaryComment;
            }
            set
            {
                ReportPropertyChanging("DiaryComment");
                _DiaryComment = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("DiaryComment");
            }
        }
        private global::System.String _DiaryComment;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ReadingDate
        {
            get
            {
                return _ReadingDate;
            }
            set
            {
                ReportPropertyChanging("ReadingDate");
                _ReadingDate = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ReadingDate");
            }
        }
        private global::System.String _ReadingDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ReadingTime
        {
            get
            {
                return _ReadingTime;
            }
            set
            {
                ReportPropertyChanging("ReadingTime");
                _ReadingTime = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ReadingTime");
            }
        }
        private global::System.String _ReadingTime;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ReadingType
        {
            get
            {
                return _ReadingType;
            }
            set
            {
                ReportPropertyChanging("ReadingType");
                _ReadingType = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ReadingType");
            }
        }
        private global::System.String _ReadingType;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String HeartRate
        {
            get
            {
                return _HeartRate;
            }
            set
            {
                ReportPropertyChanging("HeartRate");
                _HeartRate = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("HeartRate");
            }
        }
        private global::System.String _HeartRate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Systolic
        {
            get
            {
                return _Systolic;
            }
            set
            {
                ReportPropertyChanging("Systolic");
                _Systolic = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Systolic");
            }
        }
        private global::System.String _Systolic;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Diastolic
        {
            get
            {
                return _Diastolic;
            }
            set
            {
                ReportPropertyChanging("Diastolic");
                _Diastolic = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Diastolic");
            }
        }
        private global::System.String _Diastolic;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String PulsePressure
        {
            get
            {
                return _PulsePressure;
            }
            set
            {
                ReportPropertyChanging("PulsePressure");
                _PulsePressure = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("PulsePressure");
            }
        }
        private global::System.String _PulsePressure;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String AugmentationPressure
        {
            get
            {
                return _AugmentationPressure;
            }
            set
            {
                ReportPropertyChanging("AugmentationPressure");
                _AugmentationPressure = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AugmentationPressure");
            }
        }
        private global::System.String _AugmentationPressure;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String MeanArterialPressure
        {
            get
            {
                return _MeanArterialPressure;
            }
            set
            {
                ReportPropertyChanging("MeanArterialPressure");
                _MeanArterialPressure = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("MeanArterialPressure");
            }
        }
        private global::System.String _MeanArterialPressure;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String AugmentationIndex
        {
            get
            {
                return _AugmentationIndex;
            }
            set
            {
                ReportPropertyChanging("AugmentationIndex");
                _AugmentationIndex = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AugmentationIndex");
            }
        }
        private global::System.String _AugmentationIndex;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String AugmentationIndex_75
        {
            get
            {
                return _AugmentationIndex_75;
            }
            set
            {
                ReportPropertyChanging("AugmentationIndex_75");
                _AugmentationIndex_75 = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AugmentationIndex_75");
            }
        }
        private global::System.String _AugmentationIndex_75;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String QualityControl
        {
            get
            {
                return _QualityControl;
            }
            set
            {
                ReportPropertyChanging("QualityControl");
                _QualityControl = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("QualityControl");
            }
        }
        private global::System.String _QualityControl;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String RetryAttemp
        {
            get
            {
                return _RetryAttemp;
            }
            set
            {
                ReportPropertyChanging("RetryAttemp");
                _RetryAttemp = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("RetryAttemp");
            }
        }
        private global::System.String _RetryAttemp;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ErrorCode
        {
            get
            {
                return _ErrorCode;
            }
            set
            {
                ReportPropertyChanging("ErrorCode");
                _ErrorCode = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ErrorCode");
            }
        }
        private global::System.String _ErrorCode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String DebugCode
        {
            get
            {
                return _DebugCode;
            }
            set
            {
                ReportPropertyChanging("DebugCode");
                _DebugCode = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("DebugCode");
            }
        }
        private global::System.String _DebugCode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String EventFlag
        {
            get
            {
                return _EventFlag;
            }
            set
            {
                ReportPropertyChanging("EventFlag");
                _EventFlag = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("EventFlag");
            }
        }
        private global::System.String _EventFlag;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String IsTagged
        {
            get
            {
                return _IsTagged;
            }
            set
            {
                ReportPropertyChanging("IsTagged");
                _IsTagged = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("IsTagged");
            }
        }
        private global::System.String _IsTagged;

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK__PatientPr__Patie__4D94879B", "PatientPrograms")]
        public PatientProgram PatientProgram
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK__PatientPr__Patie__4D94879B", "PatientPrograms").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK__PatientPr__Patie__4D94879B", "PatientPrograms").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PatientProgram> PatientProgramReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK__PatientPr__Patie__4D94879B", "PatientPrograms");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PatientProgram>("LANDENEXModel.FK__PatientPr__Patie__4D94879B", "PatientPrograms", value);
                }
            }
        }
        #endregion

    }
}
