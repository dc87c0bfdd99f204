/*
 * Records which brachial and central thresholds a patient uses, plus optional height, unit and
 * gender and create and modify audit fields, as an Entity Framework entity. Each setter brackets
 * its write with change reports to the base EntityObject, so an attached context marks the
 * property as modified. Three navigations, to CentralThreshold, Patient and Threshold, each pair a
 * value property with an EntityReference property that share one relationship and role name in the
 * relationship manager. The scalar ID properties and those navigations are set independently, and
 * nothing in this class copies one into the other.
 */
namespace ElsaFen.LANDENEX.Schemas
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [Serializable]
    [DataContract(IsReference=true)]
    [EdmEntityType(NamespaceName="LANDENEXModel", Name="PatientThreshold")]
    public class PatientThreshold : EntityObject
    {
        /// <summary>
        /// Key setter. The guard makes assigning the same value a no-op, so Entity Framework's
        /// rejection of key changes on a tracked entity only happens on a real change.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        public long PatientThresholdID
        {
            get
            {
                return this._PatientThresholdID;
            }
            set
            {
                if (this._PatientThresholdID != value)
                {
                    this.ReportPropertyChanging("PatientThresholdID");
                    this._PatientThresholdID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PatientThresholdID");
                }
            }
        }
        private long _PatientThresholdID;
        /// <summary>
        /// Required 64-bit value with no equality guard, so assigning the same number still reports
        /// a change. Setting it does not touch the Threshold navigation.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public long ThresholdID
        {
            get
            {
                return this._ThresholdID;
            }
            set
            {
                this.ReportPropertyChanging("ThresholdID");
                this._ThresholdID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ThresholdID");
            }
        }
        private long _ThresholdID;
        /// <summary>
        /// Works like ThresholdID. A change here leaves the CentralThreshold navigation as it was,
        /// so the two can disagree until the context resolves them.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public long CentralThresholdID
        {
            get
            {
                return this._CentralThresholdID;
            }
            set
            {
                this.ReportPropertyChanging("CentralThresholdID");
                this._CentralThresholdID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CentralThresholdID");
            }
        }
        private long _CentralThresholdID;
        /// <summary>
        /// Required and unguarded. Setting it changes neither the Patient navigation nor its
        /// reference.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public long PatientID
        {
            get
            {
                return this._PatientID;
            }
            set
            {
                this.ReportPropertyChanging("PatientID");
                this._PatientID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("PatientID");
            }
        }
        private long _PatientID;
        /// <summary>
        /// Nullable, and SetValidValue stores null as is. The number carries no unit of its own and
        /// is not converted; Unit is a separate free-text field.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public int? Height
        {
            get
            {
                return this._Height;
            }
            set
            {
                this.ReportPropertyChanging("Height");
                this._Height = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Height");
            }
        }
        private int? _Height;
        /// <summary>
        /// Unit and Gender are nullable free text, and no set of allowed values is enforced here.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Unit
        {
            get
            {
                return this._Unit;
            }
            set
            {
                this.ReportPropertyChanging("Unit");
                this._Unit = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Unit");
            }
        }
        private string _Unit;
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string Gender
        {
            get
            {
                return this._Gender;
            }
            set
            {
                this.ReportPropertyChanging("Gender");
                this._Gender = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Gender");
            }
        }
        private string _Gender;
        /// <summary>
        /// Required: null throws from SetValidValue. The factory takes this as a parameter, so a
        /// record made there always has it.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string CreatedBy
        {
            get
            {
                return this._CreatedBy;
            }
            set
            {
                this.ReportPropertyChanging("CreatedBy");
                this._CreatedBy = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CreatedBy");
            }
        }
        private string _CreatedBy;
        /// <summary>
        /// A non-nullable DateTime. An instance built without the factory or this setter holds
        /// default(DateTime) until one is assigned.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public DateTime CreatedOn
        {
            get
            {
                return this._CreatedOn;
            }
            set
            {
                this.ReportPropertyChanging("CreatedOn");
                this._CreatedOn = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreatedOn");
            }
        }
        private DateTime _CreatedOn;
        /// <summary>
        /// ModifiedBy and ModifiedOn are both nullable and are not set by the factory, so a new
        /// record has neither. Nothing here assigns them together.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string ModifiedBy
        {
            get
            {
                return this._ModifiedBy;
            }
            set
            {
                this.ReportPropertyChanging("ModifiedBy");
                this._ModifiedBy = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ModifiedBy");
            }
        }
        private string _ModifiedBy;
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public DateTime? ModifiedOn
        {
            get
            {
                return this._ModifiedOn;
            }
            set
            {
                this.ReportPropertyChanging("ModifiedOn");
                this._ModifiedOn = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ModifiedOn");
            }
        }
        private DateTime? _ModifiedOn;
        /// <summary>
        /// Stored as a nullable string rather than a boolean. Both Use...Custom fields accept null
        /// and any text.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string UseBrachialCustom
        {
            get
            {
                return this._UseBrachialCustom;
            }
            set
            {
                this.ReportPropertyChanging("UseBrachialCustom");
                this._UseBrachialCustom = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("UseBrachialCustom");
            }
        }
        private string _UseBrachialCustom;
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string UseCentralCustom
        {
            get
            {
                return this._UseCentralCustom;
            }
            set
            {
                this.ReportPropertyChanging("UseCentralCustom");
                this._UseCentralCustom = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("UseCentralCustom");
            }
        }
        private string _UseCentralCustom;
        /// <summary>
        /// Returns the related central threshold, or null if it is not loaded. It is excluded from
        /// XML and SOAP output but kept for data-contract output, where IsReference handles shared
        /// objects.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("LANDENEXModel", "FK_PatientThreshold_CentralThreshold", "CentralThresholds")]
        public CentralThreshold CentralThreshold
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<CentralThreshold>("LANDENEXModel.FK_PatientThreshold_CentralThreshold", "CentralThresholds").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<CentralThreshold>("LANDENEXModel.FK_PatientThreshold_CentralThreshold", "CentralThresholds").Value = value;
            }
        }
        /// <summary>
        /// Gives direct access to the reference, for explicit loading or reading its EntityKey. A
        /// null assignment is ignored rather than clearing the link.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public EntityReference<CentralThreshold> CentralThresholdReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<CentralThreshold>("LANDENEXModel.FK_PatientThreshold_CentralThreshold", "CentralThresholds");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<CentralThreshold>("LANDENEXModel.FK_PatientThreshold_CentralThreshold", "CentralThresholds", value);
                }
            }
        }
        /// <summary>
        /// Returns the owning patient, or null if it is not loaded. It has the same serialization
        /// split as the other navigations.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("LANDENEXModel", "Fk_PatientThreshold_Patient", "Patients")]
        public Patient Patient
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Patient>("LANDENEXModel.Fk_PatientThreshold_Patient", "Patients").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Patient>("LANDENEXModel.Fk_PatientThreshold_Patient", "Patients").Value = value;
            }
        }
        /// <summary>
        /// The setter only initializes the relationship from a non-null reference.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Patient> PatientReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Patient>("LANDENEXModel.Fk_PatientThreshold_Patient", "Patients");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Patient>("LANDENEXModel.Fk_PatientThreshold_Patient", "Patients", value);
                }
            }
        }
        /// <summary>
        /// Returns the related brachial threshold row, or null when it is not loaded. This object
        /// is separate from the ThresholdID number above.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("LANDENEXModel", "Fk_PatientThreshold_Threshold", "Thresholds")]
        public Threshold Threshold
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Threshold>("LANDENEXModel.Fk_PatientThreshold_Threshold", "Thresholds").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Threshold>("LANDENEXModel.Fk_PatientThreshold_Threshold", "Thresholds").Value = value;
            }
        }
        /// <summary>
        /// Same rule as the other reference properties: null is ignored, and a non-null value
        /// initializes the relationship.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Threshold> ThresholdReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Threshold>("LANDENEXModel.Fk_PatientThreshold_Threshold", "Thresholds");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Threshold>("LANDENEXModel.Fk_PatientThreshold_Threshold", "Thresholds", value);
                }
            }
        }
        /// <summary>
        /// Fills all six non-nullable columns. A null createdBy throws, while every optional column
        /// stays null until set.
        /// </summary>
        public static PatientThreshold CreatePatientThreshold(long patientThresholdID, long thresholdID, long centralThresholdID, long patientID, string createdBy, DateTime createdOn)
        {
            return new PatientThreshold { PatientThresholdID = patientThresholdID, ThresholdID = thresholdID, CentralThresholdID = centralThresholdID, PatientID = patientID, CreatedBy = createdBy, CreatedOn = createdOn };
        }
    }
}
