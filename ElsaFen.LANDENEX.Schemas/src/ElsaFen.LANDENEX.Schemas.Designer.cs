namespace ElsaFen.LANDENEX.Schemas
{
    #region Entities
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="PatientProgramCentralWaveformBPData")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class PatientProgramCentralWaveformBPData : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new PatientProgramCentralWaveformBPData object.
        /// </summary>
        /// <param name="patientProgramCentralWaveformBPDataID">Initial value of the PatientProgramCentralWaveformBPDataID property.</param>
        /// <param name="patientProgramID">Initial value of the PatientProgramID property.</param>
        /// <param name="index">Initial value of the Index property.</param>
        /// <param name="year">Initial value of the Year property.</param>
        /// <param name="month">Initial value of the Month property.</param>
        /// <param name="day">Initial value of the Day property.</param>
        /// <param name="hour">Initial value of the Hour property.</param>
        /// <param name="min">Initial value of the Min property.</param>
        /// <param name="sec">Initial value of the Sec property.</param>
        /// <param name="retry">Initial value of the Retry property.</param>
        /// <param name="spare">Initial value of the Spare property.</param>
        /// <param name="systolic">Initial value of the Systolic property.</param>
        /// <param name="diastolic">Initial value of the Diastolic property.</param>
        /// <param name="centralSystolic">Initial value of the CentralSystolic property.</param>
        /// <param name="centralDaistolic">Initial value of the CentralDaistolic property.</param>
        /// <param name="centralPulsePressure">Initial value of the CentralPulsePressure property.</param>
        /// <param name="centralAugmentationPressure">Initial value of the CentralAugmentationPressure property.</param>
        /// <param name="centralAugmentationIndex">Initial value of the CentralAugmentationIndex property.</param>
        /// <param name="centralAugmentationIndex_75">Initial value of the CentralAugmentationIndex_75 property.</param>
        /// <param name="centralMeanAttrialPressure">Initial value of the CentralMeanAttrialPressure property.</param>
        /// <param name="centralHeartRate">Initial value of the CentralHeartRate property.</param>
        /// <param name="centralQualityControl">Initial value of the CentralQualityControl property.</param>
        /// <param name="centralErrorCode">Initial value of the CentralErrorCode property.</param>
        /// <param name="centralDebugCode">Initial value of the CentralDebugCode property.</param>
        /// <param name="spare2">Initial value of the Spare2 property.</param>
        /// <param name="spare3">Initial value of the Spare3 property.</param>
        /// <param name="checksum">Initial value of the Checksum property.</param>
        public static PatientProgramCentralWaveformBPData CreatePatientProgramCentralWaveformBPData(global::System.Int64 patientProgramCentralWaveformBPDataID, global::System.Int64 patientProgramID, global::System.Int32 index, global::System.String year, global::System.String month, global::System.String day, global::System.String hour, global::System.String min, global::System.String sec, global::System.String retry, global::System.String spare, global::System.String systolic, global::System.String diastolic, global::System.String centralSystolic, global::System.String centralDaistolic, global::System.String centralPulsePressure, global::System.String centralAugmentationPressure, global::System.String centralAugmentationIndex, global::System.String centralAugmentationIndex_75, global::System.String centralMeanAttrialPressure, global::System.String centralHeartRate, global::System.String centralQualityControl, global::System.String centralErrorCode, global::System.String centralDebugCode, global::System.String spare2, global::System.String spare3, global::System.String checksum)
        {
            PatientProgramCentralWaveformBPData patientProgramCentralWaveformBPData = new PatientProgramCentralWaveformBPData();
            patientProgramCentralWaveformBPData.PatientProgramCentralWaveformBPDataID = patientProgramCentralWaveformBPDataID;
            patientProgramCentralWaveformBPData.PatientProgramID = patientProgramID;
            patientProgramCentralWaveformBPData.Index = index;
            patientProgramCentralWaveformBPData.Year = year;
            patientProgramCentralWaveformBPData.Month = month;
            patientProgramCentralWaveformBPData.Day = day;
            patientProgramCentralWaveformBPData.Hour = hour;
            patientProgramCentralWaveformBPData.Min = min;
            patientProgramCentralWaveformBPData.Sec = sec;
            patientProgramCentralWaveformBPData.Retry = retry;
            patientProgramCentralWaveformBPData.Spare = spare;
            patientProgramCentralWaveformBPData.Systolic = systolic;
            patientProgramCentralWaveformBPData.Diastolic = diastolic;
            patientProgramCentralWaveformBPData.CentralSystolic = centralSystolic;
            patientProgramCentralWaveformBPData.CentralDaistolic = centralDaistolic;
            patientProgramCentralWaveformBPData.CentralPulsePressure = centralPulsePressure;
            patientProgramCentralWaveformBPData.CentralAugmentationPressure = centralAugmentationPressure;
            patientProgramCentralWaveformBPData.CentralAugmentationIndex = centralAugmentationIndex;
            patientProgramCentralWaveformBPData.CentralAugmentationIndex_75 = centralAugmentationIndex_75;
            patientProgramCentralWaveformBPData.CentralMeanAttrialPressure = centralMeanAttrialPressure;
            patientProgramCentralWaveformBPData.CentralHeartRate = centralHeartRate;
            patientProgramCentralWaveformBPData.CentralQualityControl = centralQualityControl;
            patientProgramCentralWaveformBPData.CentralErrorCode = centralErrorCode;
            patientProgramCentralWaveformBPData.CentralDebugCode = centralDebugCode;
            patientProgramCentralWaveformBPData.Spare2 = spare2;
            patientProgramCentralWaveformBPData.Spare3 = spare3;
            patientProgramCentralWaveformBPData.Checksum = checksum;
            return patientProgramCentralWaveformBPData;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 PatientProgramCentralWaveformBPDataID
        {
            get
            {
                return this._PatientProgramCentralWaveformBPDataID;
            }
            set
            {
                if (this._PatientProgramCentralWaveformBPDataID != value)
                {
                    this.OnPatientProgramCentralWaveformBPDataIDChanging(value);
                    this.ReportPropertyChanging("PatientProgramCentralWaveformBPDataID");
                    this._PatientProgramCentralWaveformBPDataID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PatientProgramCentralWaveformBPDataID");
                    this.OnPatientProgramCentralWaveformBPDataIDChanged();
                }
            }
        }
        private global::System.Int64 _PatientProgramCentralWaveformBPDataID;
        partial void OnPatientProgramCentralWaveformBPDataIDChanging(global::System.Int64 value);
        partial void OnPatientProgramCentralWaveformBPDataIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 PatientProgramID
        {
            get
            {
                return this._PatientProgramID;
            }
            set
            {
                this.OnPatientProgramIDChanging(value);
                this.ReportPropertyChanging("PatientProgramID");
                this._PatientProgramID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("PatientProgramID");
                this.OnPatientProgramIDChanged();
            }
        }
        private global::System.Int64 _PatientProgramID;
        partial void OnPatientProgramIDChanging(global::System.Int64 value);
        partial void OnPatientProgramIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 Index
        {
            get
            {
                return this._Index;
            }
            set
            {
                this.OnIndexChanging(value);
                this.ReportPropertyChanging("Index");
                this._Index = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Index");
                this.OnIndexChanged();
            }
        }
        private global::System.Int32 _Index;
        partial void OnIndexChanging(global::System.Int32 value);
        partial void OnIndexChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Year
        {
            get
            {
                return this._Year;
            }
            set
            {
                this.OnYearChanging(value);
                this.ReportPropertyChanging("Year");
                this._Year = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Year");
                this.OnYearChanged();
            }
        }
        private global::System.String _Year;
        partial void OnYearChanging(global::System.String value);
        partial void OnYearChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Month
        {
            get
            {
                return this._Month;
            }
            set
            {
                this.OnMonthChanging(value);
                this.ReportPropertyChanging("Month");
                this._Month = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Month");
                this.OnMonthChanged();
            }
        }
        private global::System.String _Month;
        partial void OnMonthChanging(global::System.String value);
        partial void OnMonthChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Day
        {
            get
            {
                return this._Day;
            }
            set
            {
                this.OnDayChanging(value);
                this.ReportPropertyChanging("Day");
                this._Day = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Day");
                this.OnDayChanged();
            }
        }
        private global::System.String _Day;
        partial void OnDayChanging(global::System.String value);
        partial void OnDayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Hour
        {
            get
            {
                return this._Hour;
            }
            set
            {
                this.OnHourChanging(value);
                this.ReportPropertyChanging("Hour");
                this._Hour = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Hour");
                this.OnHourChanged();
            }
        }
        private global::System.String _Hour;
        partial void OnHourChanging(global::System.String value);
        partial void OnHourChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Min
        {
            get
            {
                return this._Min;
            }
            set
            {
                this.OnMinChanging(value);
                this.ReportPropertyChanging("Min");
                this._Min = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Min");
                this.OnMinChanged();
            }
        }
        private global::System.String _Min;
        partial void OnMinChanging(global::System.String value);
        partial void OnMinChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Sec
        {
            get
            {
                return this._Sec;
            }
            set
            {
                this.OnSecChanging(value);
                this.ReportPropertyChanging("Sec");
                this._Sec = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Sec");
                this.OnSecChanged();
            }
        }
        private global::System.String _Sec;
        partial void OnSecChanging(global::System.String value);
        partial void OnSecChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Retry
        {
            get
            {
                return this._Retry;
            }
            set
            {
                this.OnRetryChanging(value);
                this.ReportPropertyChanging("Retry");
                this._Retry = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Retry");
                this.OnRetryChanged();
            }
        }
        private global::System.String _Retry;
        partial void OnRetryChanging(global::System.String value);
        partial void OnRetryChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Spare
        {
            get
            {
                return this._Spare;
            }
            set
            {
                this.OnSpareChanging(value);
                this.ReportPropertyChanging("Spare");
                this._Spare = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Spare");
                this.OnSpareChanged();
            }
        }
        private global::System.String _Spare;
        partial void OnSpareChanging(global::System.String value);
        partial void OnSpareChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Systolic
        {
            get
            {
                return this._Systolic;
            }
            set
            {
                this.OnSystolicChanging(value);
                this.ReportPropertyChanging("Systolic");
                this._Systolic = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Systolic");
                this.OnSystolicChanged();
            }
        }
        private global::System.String _Systolic;
        partial void OnSystolicChanging(global::System.String value);
        partial void OnSystolicChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Diastolic
        {
            get
            {
                return this._Diastolic;
            }
            set
            {
                this.OnDiastolicChanging(value);
                this.ReportPropertyChanging("Diastolic");
                this._Diastolic = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Diastolic");
                this.OnDiastolicChanged();
            }
        }
        private global::System.String _Diastolic;
        partial void OnDiastolicChanging(global::System.String value);
        partial void OnDiastolicChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CentralSystolic
        {
            get
            {
                return this._CentralSystolic;
            }
            set
            {
                this.OnCentralSystolicChanging(value);
                this.ReportPropertyChanging("CentralSystolic");
                this._CentralSystolic = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CentralSystolic");
                this.OnCentralSystolicChanged();
            }
        }
        private global::System.String _CentralSystolic;
        partial void OnCentralSystolicChanging(global::System.String value);
        partial void OnCentralSystolicChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CentralDaistolic
        {
            get
            {
                return this._CentralDaistolic;
            }
            set
            {
                this.OnCentralDaistolicChanging(value);
                this.ReportPropertyChanging("CentralDaistolic");
                this._CentralDaistolic = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CentralDaistolic");
                this.OnCentralDaistolicChanged();
            }
        }
        private global::System.String _CentralDaistolic;
        partial void OnCentralDaistolicChanging(global::System.String value);
        partial void OnCentralDaistolicChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CentralPulsePressure
        {
            get
            {
                return this._CentralPulsePressure;
            }
            set
            {
                this.OnCentralPulsePressureChanging(value);
                this.ReportPropertyChanging("CentralPulsePressure");
                this._CentralPulsePressure = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CentralPulsePressure");
                this.OnCentralPulsePressureChanged();
            }
        }
        private global::System.String _CentralPulsePressure;
        partial void OnCentralPulsePressureChanging(global::System.String value);
        partial void OnCentralPulsePressureChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CentralAugmentationPressure
        {
            get
            {
                return this._CentralAugmentationPressure;
            }
            set
            {
                this.OnCentralAugmentationPressureChanging(value);
                this.ReportPropertyChanging("CentralAugmentationPressure");
                this._CentralAugmentationPressure = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CentralAugmentationPressure");
                this.OnCentralAugmentationPressureChanged();
            }
        }
        private global::System.String _CentralAugmentationPressure;
        partial void OnCentralAugmentationPressureChanging(global::System.String value);
        partial void OnCentralAugmentationPressureChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CentralAugmentationIndex
        {
            get
            {
                return this._CentralAugmentationIndex;
            }
            set
            {
                this.OnCentralAugmentationIndexChanging(value);
                this.ReportPropertyChanging("CentralAugmentationIndex");
                this._CentralAugmentationIndex = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CentralAugmentationIndex");
                this.OnCentralAugmentationIndexChanged();
            }
        }
        private global::System.String _CentralAugmentationIndex;
        partial void OnCentralAugmentationIndexChanging(global::System.String value);
        partial void OnCentralAugmentationIndexChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CentralAugmentationIndex_75
        {
            get
            {
                return this._CentralAugmentationIndex_75;
            }
            set
            {
                this.OnCentralAugmentationIndex_75Changing(value);
                this.ReportPropertyChanging("CentralAugmentationIndex_75");
                this._CentralAugmentationIndex_75 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CentralAugmentationIndex_75");
                this.OnCentralAugmentationIndex_75Changed();
            }
        }
        private global::System.String _CentralAugmentationIndex_75;
        partial void OnCentralAugmentationIndex_75Changing(global::System.String value);
        partial void OnCentralAugmentationIndex_75Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CentralMeanAttrialPressure
        {
            get
            {
                return this._CentralMeanAttrialPressure;
            }
            set
            {
                this.OnCentralMeanAttrialPressureChanging(value);
                this.ReportPropertyChanging("CentralMeanAttrialPressure");
                this._CentralMeanAttrialPressure = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CentralMeanAttrialPressure");
                this.OnCentralMeanAttrialPressureChanged();
            }
        }
        private global::System.String _CentralMeanAttrialPressure;
        partial void OnCentralMeanAttrialPressureChanging(global::System.String value);
        partial void OnCentralMeanAttrialPressureChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CentralHeartRate
        {
            get
            {
                return this._CentralHeartRate;
            }
            set
            {
                this.OnCentralHeartRateChanging(value);
                this.ReportPropertyChanging("CentralHeartRate");
                this._CentralHeartRate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CentralHeartRate");
                this.OnCentralHeartRateChanged();
            }
        }
        private global::System.String _CentralHeartRate;
        partial void OnCentralHeartRateChanging(global::System.String value);
        partial void OnCentralHeartRateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CentralQualityControl
        {
            get
            {
                return this._CentralQualityControl;
            }
            set
            {
                this.OnCentralQualityControlChanging(value);
                this.ReportPropertyChanging("CentralQualityControl");
                this._CentralQualityControl = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CentralQualityControl");
                this.OnCentralQualityControlChanged();
            }
        }
        private global::System.String _CentralQualityControl;
        partial void OnCentralQualityControlChanging(global::System.String value);
        partial void OnCentralQualityControlChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CentralErrorCode
        {
            get
            {
                return this._CentralErrorCode;
            }
            set
            {
                this.OnCentralErrorCodeChanging(value);
                this.ReportPropertyChanging("CentralErrorCode");
                this._CentralErrorCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CentralErrorCode");
                this.OnCentralErrorCodeChanged();
            }
        }
        private global::System.String _CentralErrorCode;
        partial void OnCentralErrorCodeChanging(global::System.String value);
        partial void OnCentralErrorCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CentralDebugCode
        {
            get
            {
                return this._CentralDebugCode;
            }
            set
            {
                this.OnCentralDebugCodeChanging(value);
                this.ReportPropertyChanging("CentralDebugCode");
                this._CentralDebugCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CentralDebugCode");
                this.OnCentralDebugCodeChanged();
            }
        }
        private global::System.String _CentralDebugCode;
        partial void OnCentralDebugCodeChanging(global::System.String value);
        partial void OnCentralDebugCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Spare2
        {
            get
            {
                return this._Spare2;
            }
            set
            {
                this.OnSpare2Changing(value);
                this.ReportPropertyChanging("Spare2");
                this._Spare2 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Spare2");
                this.OnSpare2Changed();
            }
        }
        private global::System.String _Spare2;
        partial void OnSpare2Changing(global::System.String value);
        partial void OnSpare2Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Spare3
        {
            get
            {
                return this._Spare3;
            }
            set
            {
                this.OnSpare3Changing(value);
                this.ReportPropertyChanging("Spare3");
                this._Spare3 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Spare3");
                this.OnSpare3Changed();
            }
        }
        private global::System.String _Spare3;
        partial void OnSpare3Changing(global::System.String value);
        partial void OnSpare3Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Checksum
        {
            get
            {
                return this._Checksum;
            }
            set
            {
                this.OnChecksumChanging(value);
                this.ReportPropertyChanging("Checksum");
                this._Checksum = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Checksum");
                this.OnChecksumChanged();
            }
        }
        private global::System.String _Checksum;
        partial void OnChecksumChanging(global::System.String value);
        partial void OnChecksumChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String MeasuredBrachialCuffWaveform
        {
            get
            {
                return this._MeasuredBrachialCuffWaveform;
            }
            set
            {
                this.OnMeasuredBrachialCuffWaveformChanging(value);
                this.ReportPropertyChanging("MeasuredBrachialCuffWaveform");
                this._MeasuredBrachialCuffWaveform = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("MeasuredBrachialCuffWaveform");
                this.OnMeasuredBrachialCuffWaveformChanged();
            }
        }
        private global::System.String _MeasuredBrachialCuffWaveform;
        partial void OnMeasuredBrachialCuffWaveformChanging(global::System.String value);
        partial void OnMeasuredBrachialCuffWaveformChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CentralAveragePressurePulse
        {
            get
            {
                return this._CentralAveragePressurePulse;
            }
            set
            {
                this.OnCentralAveragePressurePulseChanging(value);
                this.ReportPropertyChanging("CentralAveragePressurePulse");
                this._CentralAveragePressurePulse = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("CentralAveragePressurePulse");
                this.OnCentralAveragePressurePulseChanged();
            }
        }
        private global::System.String _CentralAveragePressurePulse;
        partial void OnCentralAveragePressurePulseChanging(global::System.String value);
        partial void OnCentralAveragePressurePulseChanged();

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK__PatientPr__Patie__4F7CD00D", "PatientPrograms")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public PatientProgram PatientProgram
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK__PatientPr__Patie__4F7CD00D", "PatientPrograms").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK__PatientPr__Patie__4F7CD00D", "PatientPrograms").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<PatientProgram> PatientProgramReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK__PatientPr__Patie__4F7CD00D", "PatientPrograms");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<PatientProgram>("LANDENEXModel.FK__PatientPr__Patie__4F7CD00D", "PatientPrograms", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="PatientProgramDoseResponseSequence")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class PatientProgramDoseResponseSequence : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new PatientProgramDoseResponseSequence object.
        /// </summary>
        /// <param name="doseResponseSequenceID">Initial value of the DoseResponseSequenceID property.</param>
        /// <param name="patientProgramId">Initial value of the PatientProgramId property.</param>
        /// <param name="duration">Initial value of the Duration property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        /// <param name="createdOn">Initial value of the CreatedOn property.</param>
        public static PatientProgramDoseResponseSequence CreatePatientProgramDoseResponseSequence(global::System.Int64 doseResponseSequenceID, global::System.Int64 patientProgramId, global::System.Int32 duration, global::System.String createdBy, global::System.DateTime createdOn)
        {
            PatientProgramDoseResponseSequence patientProgramDoseResponseSequence = new PatientProgramDoseResponseSequence();
            patientProgramDoseResponseSequence.DoseResponseSequenceID = doseResponseSequenceID;
            patientProgramDoseResponseSequence.PatientProgramId = patientProgramId;
            patientProgramDoseResponseSequence.Duration = duration;
            patientProgramDoseResponseSequence.CreatedBy = createdBy;
            patientProgramDoseResponseSequence.CreatedOn = createdOn;
            return patientProgramDoseResponseSequence;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 DoseResponseSequenceID
        {
            get
            {
                return this._DoseResponseSequenceID;
            }
            set
            {
                if (this._DoseResponseSequenceID != value)
                {
                    this.OnDoseResponseSequenceIDChanging(value);
                    this.ReportPropertyChanging("DoseResponseSequenceID");
                    this._DoseResponseSequenceID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DoseResponseSequenceID");
                    this.OnDoseResponseSequenceIDChanged();
                }
            }
        }
        private global::System.Int64 _DoseResponseSequenceID;
        partial void OnDoseResponseSequenceIDChanging(global::System.Int64 value);
        partial void OnDoseResponseSequenceIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 PatientProgramId
        {
            get
            {
                return this._PatientProgramId;
            }
            set
            {
                this.OnPatientProgramIdChanging(value);
                this.ReportPropertyChanging("PatientProgramId");
                this._PatientProgramId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("PatientProgramId");
                this.OnPatientProgramIdChanged();
            }
        }
        private global::System.Int64 _PatientProgramId;
        partial void OnPatientProgramIdChanging(global::System.Int64 value);
        partial void OnPatientProgramIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 Duration
        {
            get
            {
                return this._Duration;
            }
            set
            {
                this.OnDurationChanging(value);
                this.ReportPropertyChanging("Duration");
                this._Duration = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Duration");
                this.OnDurationChanged();
            }
        }
        private global::System.Int32 _Duration;
        partial void OnDurationChanging(global::System.Int32 value);
        partial void OnDurationChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> BrachialBPInterval
        {
            get
            {
                return this._BrachialBPInterval;
            }
            set
            {
                this.OnBrachialBPIntervalChanging(value);
                this.ReportPropertyChanging("BrachialBPInterval");
                this._BrachialBPInterval = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("BrachialBPInterval");
                this.OnBrachialBPIntervalChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _BrachialBPInterval;
        partial void OnBrachialBPIntervalChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnBrachialBPIntervalChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> CentralBPInterval
        {
            get
            {
                return this._CentralBPInterval;
            }
            set
            {
                this.OnCentralBPIntervalChanging(value);
                this.ReportPropertyChanging("CentralBPInterval");
                this._CentralBPInterval = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CentralBPInterval");
                this.OnCentralBPIntervalChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _CentralBPInterval;
        partial void OnCentralBPIntervalChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnCentralBPIntervalChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CreatedBy
        {
            get
            {
                return this._CreatedBy;
            }
            set
            {
                this.OnCreatedByChanging(value);
                this.ReportPropertyChanging("CreatedBy");
                this._CreatedBy = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CreatedBy");
                this.OnCreatedByChanged();
            }
        }
        private global::System.String _CreatedBy;
        partial void OnCreatedByChanging(global::System.String value);
        partial void OnCreatedByChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime CreatedOn
        {
            get
            {
                return this._CreatedOn;
            }
            set
            {
                this.OnCreatedOnChanging(value);
                this.ReportPropertyChanging("CreatedOn");
                this._CreatedOn = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreatedOn");
                this.OnCreatedOnChanged();
            }
        }
        private global::System.DateTime _CreatedOn;
        partial void OnCreatedOnChanging(global::System.DateTime value);
        partial void OnCreatedOnChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ModifiedBy
        {
            get
            {
                return this._ModifiedBy;
            }
            set
            {
                this.OnModifiedByChanging(value);
                this.ReportPropertyChanging("ModifiedBy");
                this._ModifiedBy = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ModifiedBy");
                this.OnModifiedByChanged();
            }
        }
        private global::System.String _ModifiedBy;
        partial void OnModifiedByChanging(global::System.String value);
        partial void OnModifiedByChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> ModifiedOn
        {
            get
            {
                return this._ModifiedOn;
            }
            set
            {
                this.OnModifiedOnChanging(value);
                this.ReportPropertyChanging("ModifiedOn");
                this._ModifiedOn = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ModifiedOn");
                this.OnModifiedOnChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _ModifiedOn;
        partial void OnModifiedOnChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnModifiedOnChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Deleted
        {
            get
            {
                return this._Deleted;
            }
            set
            {
                this.OnDeletedChanging(value);
                this.ReportPropertyChanging("Deleted");
                this._Deleted = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Deleted");
                this.OnDeletedChanged();
            }
        }
        private global::System.String _Deleted;
        partial void OnDeletedChanging(global::System.String value);
        partial void OnDeletedChanged();

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK_PatientProgramDoseResponseSequences_PatientPrograms", "PatientPrograms")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public PatientProgram PatientProgram
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK_PatientProgramDoseResponseSequences_PatientPrograms", "PatientPrograms").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK_PatientProgramDoseResponseSequences_PatientPrograms", "PatientPrograms").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<PatientProgram> PatientProgramReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK_PatientProgramDoseResponseSequences_PatientPrograms", "PatientPrograms");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<PatientProgram>("LANDENEXModel.FK_PatientProgramDoseResponseSequences_PatientPrograms", "PatientPrograms", value);
                }
            }
        }

        #endregion
    }

    #endregion
}
