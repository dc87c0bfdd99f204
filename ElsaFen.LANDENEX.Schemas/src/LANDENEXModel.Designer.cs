using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ElsaFen.LANDENEX.Schemas
{
    #region Entities
 
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="Physician")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Physician : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Physician object.
        /// </summary>
        /// <param name="physicianID">Initial value of the PhysicianID property.</param>
        /// <param name="firstName">Initial value of the FirstName property.</param>
        /// <param name="middleName">Initial value of the MiddleName property.</param>
        /// <param name="lastName">Initial value of the LastName property.</param>
        public static Physician CreatePhysician(global::System.Int64 physicianID, global::System.String firstName, global::System.String middleName, global::System.String lastName)
        {
            Physician physician = new Physician();
            physician.PhysicianID = physicianID;
            physician.FirstName = firstName;
            physician.MiddleName = middleName;
            physician.LastName = lastName;
            return physician;
        }
        
        #endregion


        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 PhysicianID
        {
            get
            {
                return _PhysicianID;
            }
            set
            {
                if (_PhysicianID != value)
                {
                    OnPhysicianIDChanging(value);
                    ReportPropertyChanging("PhysicianID");
                    _PhysicianID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PhysicianID");
                    OnPhysicianIDChanged();
                }
            }
        }
        private global::System.Int64 _PhysicianID;
        partial void OnPhysicianIDChanging(global::System.Int64 value);
        partial void OnPhysicianIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String FirstName
        {
            get
            {
                return _FirstName;
            }
            set
            {
                OnFirstNameChanging(value);
                ReportPropertyChanging("FirstName");
                _FirstName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("FirstName");
                OnFirstNameChanged();
            }
        }
        private global::System.String _FirstName;
        partial void OnFirstNameChanging(global::System.String value);
        partial void OnFirstNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String MiddleName
        {
            get
            {
                return _MiddleName;
            }
            set
            {
                OnMiddleNameChanging(value);
                ReportPropertyChanging("MiddleName");
                _MiddleName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("MiddleName");
                OnMiddleNameChanged();
            }
        }
        private global::System.String _MiddleName;
        partial void OnMiddleNameChanging(global::System.String value);
        partial void OnMiddleNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String LastName
        {
            get
            {
                return _LastName;
            }
            set
            {
                OnLastNameChanging(value);
                ReportPropertyChanging("LastName");
                _LastName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("LastName");
                OnLastNameChanged();
            }
        }
        private global::System.String _LastName;
        partial void OnLastNameChanging(global::System.String value);
        partial void OnLastNameChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_PatientProgram_Interpreting_PhysicianID", "PatientPrograms")]
        public EntityCollection<PatientProgram> PatientPrograms
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PatientProgram>("LANDENEXModel.Fk_PatientProgram_Interpreting_PhysicianID", "PatientPrograms");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PatientProgram>("LANDENEXModel.Fk_PatientProgram_Interpreting_PhysicianID", "PatientPrograms", value);
                }
            }
        }
  
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_PatientProgram_Referring_PhysicianID", "PatientPrograms")]
        public EntityCollection<PatientProgram> PatientPrograms1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PatientProgram>("LANDENEXModel.Fk_PatientProgram_Referring_PhysicianID", "PatientPrograms");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PatientProgram>("LANDENEXModel.Fk_PatientProgram_Referring_PhysicianID", "PatientPrograms", value);
                }
            }
        }
  
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK_Order_InterpretingPhysician", "Order")]
        public EntityCollection<Order> Orders
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Order>("LANDENEXModel.FK_Order_InterpretingPhysician", "Order");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Order>("LANDENEXModel.FK_Order_InterpretingPhysician", "Order", value);
                }
            }
        }
  
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK_Order_ReferringPhysician", "Order")]
        public EntityCollection<Order> Orders1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Order>("LANDENEXModel.FK_Order_ReferringPhysician", "Order");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Order>("LANDENEXModel.FK_Order_ReferringPhysician", "Order", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="PrescribeAdditionalTimePeriod")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PrescribeAdditionalTimePeriod : EntityObject, ElsaFen.LANDENEX.Encrypter.Encrypter.IEncryptedObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new PrescribeAdditionalTimePeriod object.
        /// </summary>
        /// <param name="additionalTimePeriodsID">Initial value of the AdditionalTimePeriodsID property.</param>
        /// <param name="prescribeID">Initial value of the PrescribeID property.</param>
        /// <param name="startTime">Initial value of the StartTime property.</param>
        /// <param name="endTime">Initial value of the EndTime property.</param>
        /// <param name="brachialBPInterval">Initial value of the BrachialBPInterval property.</param>
        /// <param name="centralBPInterval">Initial value of the CentralBPInterval property.</param>
        /// <param name="sequenceName">Initial value of the SequenceName property.</param>
        public static PrescribeAdditionalTimePeriod CreatePrescribeAdditionalTimePeriod(global::System.Int64 additionalTimePeriodsID, global::System.Int64 prescribeID, global::System.String startTime, global::System.String endTime, global::System.String brachialBPInterval, global::System.String centralBPInterval, global::System.String sequenceName)
        {
            PrescribeAdditionalTimePeriod prescribeAdditionalTimePeriod = new PrescribeAdditionalTimePeriod();
            prescribeAdditionalTimePeriod.AdditionalTimePeriodsID = additionalTimePeriodsID;
            prescribeAdditionalTimePeriod.PrescribeID = prescribeID;
            prescribeAdditionalTimePeriod.StartTime = startTime;
            prescribeAdditionalTimePeriod.EndTime = endTime;
            prescribeAdditionalTimePeriod.BrachialBPInterval = brachialBPInterval;
            prescribeAdditionalTimePeriod.CentralBPInterval = centralBPInterval;
            prescribeAdditionalTimePeriod.SequenceName = sequenceName;
            return prescribeAdditionalTimePeriod;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 AdditionalTimePeriodsID
        {
            get
            {
                return _AdditionalTimePeriodsID;
            }
            set
            {
                if (_AdditionalTimePeriodsID != value)
                {
                    OnAdditionalTimePeriodsIDChanging(value);
                    ReportPropertyChanging("AdditionalTimePeriodsID");
                    _AdditionalTimePeriodsID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdditionalTimePeriodsID");
                    OnAdditionalTimePeriodsIDChanged();
                }
            }
        }
        private global::System.Int64 _AdditionalTimePeriodsID;
        partial void OnAdditionalTimePeriodsIDChanging(global::System.Int64 value);
        partial void OnAdditionalTimePeriodsIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 PrescribeID
        {
            get
            {
                return _PrescribeID;
            }
            set
            {
                OnPrescribeIDChanging(value);
                ReportPropertyChanging("PrescribeID");
                _PrescribeID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PrescribeID");
                OnPrescribeIDChanged();
            }
        }
        private global::System.Int64 _PrescribeID;
        partial void OnPrescribeIDChanging(global::System.Int64 value);
        partial void OnPrescribeIDChanged();
    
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
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_Prescribe_Additional_TimePeriods_PrescribeID", "PatientProgramPrescribe")]
        public PatientProgramPrescribe PatientProgramPrescribe
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgramPrescribe>("LANDENEXModel.Fk_Prescribe_Additional_TimePeriods_PrescribeID", "PatientProgramPrescribe").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgramPrescribe>("LANDENEXModel.Fk_Prescribe_Additional_TimePeriods_PrescribeID", "PatientProgramPrescribe").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PatientProgramPrescribe> PatientProgramPrescribeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgramPrescribe>("LANDENEXModel.Fk_Prescribe_Additional_TimePeriods_PrescribeID", "PatientProgramPrescribe");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PatientProgramPrescribe>("LANDENEXModel.Fk_Prescribe_Additional_TimePeriods_PrescribeID", "PatientProgramPrescribe", value);
                }
            }
        }
        #endregion
        #region Encrypted Object

        #region Constructor

        public PrescribeAdditionalTimePeriod()
        {
            //Initialize sequence name with an encrypted empty string.
            this.SequenceName = Encrypter.Factory.EncrypterFactory.GetDatabaseEncrypter().Encrypt<string>((string)"");
        }

        #endregion

        #region IEncryptedObject Members

        public IEnumerable<string> GetEncryptedStringProperties()
        {
            List<string> encryptedProperties = new List<string>
                    { 
                      "BrachialBPInterval"
                    ,   "CentralBPInterval"
                    ,   "SequenceName"
                    };

            return encryptedProperties;
        }

        public IEnumerable<string> GetEncryptedDateProperties()
        {
            List<string> encryptedepeditedProperties = new List<string>
                    { 
                       "StartTime"
                    , "EndTime"
                    };

            return encryptedepeditedProperties;
        }

        #endregion

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="PrescribeDoseResponseSequence")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PrescribeDoseResponseSequence : EntityObject, ElsaFen.LANDENEX.Encrypter.Encrypter.IEncryptedObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new PrescribeDoseResponseSequence object.
        /// </summary>
        /// <param name="doseResponseSequencesID">Initial value of the DoseResponseSequencesID property.</param>
        /// <param name="prescribeID">Initial value of the PrescribeID property.</param>
        /// <param name="duration">Initial value of the Duration property.</param>
        /// <param name="brachialBPInterval">Initial value of the BrachialBPInterval property.</param>
        /// <param name="centralBPInterval">Initial value of the CentralBPInterval property.</param>
        public static PrescribeDoseResponseSequence CreatePrescribeDoseResponseSequence(global::System.Int64 doseResponseSequencesID, global::System.Int64 prescribeID, global::System.String duration, global::System.String brachialBPInterval, global::System.String centralBPInterval)
        {
            PrescribeDoseResponseSequence prescribeDoseResponseSequence = new PrescribeDoseResponseSequence();
            prescribeDoseResponseSequence.DoseResponseSequencesID = doseResponseSequencesID;
            prescribeDoseResponseSequence.PrescribeID = prescribeID;
            prescribeDoseResponseSequence.Duration = duration;
            prescribeDoseResponseSequence.BrachialBPInterval = brachialBPInterval;
            prescribeDoseResponseSequence.CentralBPInterval = centralBPInterval;
            return prescribeDoseResponseSequence;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 DoseResponseSequencesID
        {
            get
            {
                return _DoseResponseSequencesID;
            }
            set
            {
                if (_DoseResponseSequencesID != value)
                {
                    OnDoseResponseSequencesIDChanging(value);
                    ReportPropertyChanging("DoseResponseSequencesID");
                    _DoseResponseSequencesID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DoseResponseSequencesID");
                    OnDoseResponseSequencesIDChanged();
                }
            }
        }
        private global::System.Int64 _DoseResponseSequencesID;
        partial void OnDoseResponseSequencesIDChanging(global::System.Int64 value);
        partial void OnDoseResponseSequencesIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 PrescribeID
        {
            get
            {
                return _PrescribeID;
            }
            set
            {
                OnPrescribeIDChanging(value);
                ReportPropertyChanging("PrescribeID");
                _PrescribeID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PrescribeID");
                OnPrescribeIDChanged();
            }
        }
        private global::System.Int64 _PrescribeID;
        partial void OnPrescribeIDChanging(global::System.Int64 value);
        partial void OnPrescribeIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Duration
        {
            get
            {
                return _Duration;
            }
            set
            {
                OnDurationChanging(value);
                ReportPropertyChanging("Duration");
                _Duration = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Duration");
                OnDurationChanged();
            }
        }
        private global::System.String _Duration;
        partial void OnDurationChanging(global::System.String value);
        partial void OnDurationChanged();
    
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

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_Prescribe_Dose_Response_Sequences_PrescribeID", "PatientProgramPrescribe")]
        public PatientProgramPrescribe PatientProgramPrescribe
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgramPrescribe>("LANDENEXModel.Fk_Prescribe_Dose_Response_Sequences_PrescribeID", "PatientProgramPrescribe").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgramPrescribe>("LANDENEXModel.Fk_Prescribe_Dose_Response_Sequences_PrescribeID", "PatientProgramPrescribe").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PatientProgramPrescribe> PatientProgramPrescribeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgramPrescribe>("LANDENEXModel.Fk_Prescribe_Dose_Response_Sequences_PrescribeID", "PatientProgramPrescribe");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PatientProgramPrescribe>("LANDENEXModel.Fk_Prescribe_Dose_Response_Sequences_PrescribeID", "PatientProgramPrescribe", value);
                }
            }
        }
        #endregion
        #region IEncryptedObject Members

        public IEnumerable<string> GetEncryptedStringProperties()
        {
            List<string> encryptedProperties = new List<string>
                    { 
                       "Duration"
                    , "BrachialBPInterval"
                    , "CentralBPInterval"
                    };

            return encryptedProperties;
        }

        public IEnumerable<string> GetEncryptedDateProperties()
        {
            return Enumerable.Empty<string>();
        }

        #endregion
    }

    #endregion

}
