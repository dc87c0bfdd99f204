/*
 * Defines the entity for one medication entry of a patient program: the medication name, dosage,
 * frequency, a current-medication value and an optional record number, all tracked by an Entity
 * Framework ObjectContext. Every scalar setter runs the partial "Changing" hook, reports the
 * coming change to the context, stores the value through StructuralObject.SetValidValue, reports
 * the completed change and runs the "Changed" hook. The factory fills only the two required
 * numbers. Related programs are reached as a collection through the relationship manager,
 * separately from the stored PatientProgramID.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ElsaFen.LANDENEX.Schemas;

namespace ElsaFen.LANDENEX.Schemas
{
    [EdmEntityTypeAttribute(NamespaceName = "LANDENEXModel", Name = "PatientProgramMedication")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class PatientProgramMedication : EntityObject
    {
        /// <summary>
        /// Only the key and PatientProgramID are required. RecordID and all four text columns stay
        /// null on the returned, still detached object.
        /// </summary>
        public static PatientProgramMedication CreatePatientProgramMedication(global::System.Int64 patientProgramMedicationID, global::System.Int64 patientProgramID)
        {
            PatientProgramMedication patientProgramMedication = new PatientProgramMedication();
            // Each assignment goes through its property setter, so change reports are raised
            // before the object is attached.
            patientProgramMedication.PatientProgramMedicationID = patientProgramMedicationID;
            patientProgramMedication.PatientProgramID = patientProgramID;
            return patientProgramMedication;
        }

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Int64 PatientProgramMedicationID
        {
            get
            {
                return _PatientProgramMedicationID;
            }
            set
            {
                // Key property guard: assigning the current value does nothing. A new object
                // already holds 0, so an ID of 0 raises no events.
                if (_PatientProgramMedicationID != value)
                {
                    OnPatientProgramMedicationIDChanging(value);
                    ReportPropertyChanging("PatientProgramMedicationID");
                    _PatientProgramMedicationID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PatientProgramMedicationID");
                    OnPatientProgramMedicationIDChanged();
                }
            }
        }
        private global::System.Int64 _PatientProgramMedicationID;
        partial void OnPatientProgramMedicationIDChanging(global::System.Int64 value);
        partial void OnPatientProgramMedicationIDChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Int64 PatientProgramID
        {
            get
            {
                return _PatientProgramID;
            }
            set
            {
                // No equality guard, so reassigning the same program number still runs both hooks
                // and both change reports.
                OnPatientProgramIDChanging(value);
                ReportPropertyChanging("PatientProgramID");
                _PatientProgramID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PatientProgramID");
                OnPatientProgramIDChanged();
            }
        }
        private global::System.Int64 _PatientProgramID;
        partial void OnPatientProgramIDChanging(global::System.Int64 value);
        partial void OnPatientProgramIDChanged();
    
        /// <summary>
        /// Optional record number. It stays null unless assigned, and SetValidValue accepts null
        /// for it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> RecordID
        {
            get
            {
                return _RecordID;
            }
            set
            {
                OnRecordIDChanging(value);
                ReportPropertyChanging("RecordID");
                _RecordID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RecordID");
                OnRecordIDChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _RecordID;
        partial void OnRecordIDChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnRecordIDChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public global::System.String Dosage
        {
            get
            {
                return _Dosage;
            }
            set
            {
                OnDosageChanging(value);
                ReportPropertyChanging("Dosage");
                // The true argument permits null, so clearing a dosage stores null instead of
                // throwing. Frequency, Medication and CurrentMedication follow the same rule.
                _Dosage = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Dosage");
                OnDosageChanged();
            }
        }
        private global::System.String _Dosage;
        partial void OnDosageChanging(global::System.String value);
        partial void OnDosageChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public global::System.String Frequency
        {
            get
            {
                return _Frequency;
            }
            set
            {
                OnFrequencyChanging(value);
                ReportPropertyChanging("Frequency");
                _Frequency = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Frequency");
                OnFrequencyChanged();
            }
        }
        private global::System.String _Frequency;
        partial void OnFrequencyChanging(global::System.String value);
        partial void OnFrequencyChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public global::System.String Medication
        {
            get
            {
                return _Medication;
            }
            set
            {
                OnMedicationChanging(value);
                ReportPropertyChanging("Medication");
                _Medication = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Medication");
                OnMedicationChanged();
            }
        }
        private global::System.String _Medication;
        partial void OnMedicationChanging(global::System.String value);
        partial void OnMedicationChanged();
    
        /// <summary>
        /// CurrentMedication is stored as nullable text like the other string columns. Nothing here
        /// checks it against Medication.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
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

        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// The relationship is exposed as a collection of PatientProgram entities, not a single
        /// reference, even though the entity also stores one PatientProgramID. XmlIgnore and
        /// SoapIgnore leave the collection out of XML and SOAP output, while DataMember keeps it
        /// for data-contract serialization.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_PatientProgram_PatientProgramMedication", "PatientPrograms")]
        public EntityCollection<PatientProgram> PatientPrograms
        {
            get
            {
                // Returns the collection the relationship manager holds for this entity. It is
                // empty until related programs are added or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PatientProgram>("LANDENEXModel.Fk_PatientProgram_PatientProgramMedication", "PatientPrograms");
            }
            set
            {
                // A null assignment is ignored and the existing collection stays. Only a non-null
                // collection is attached to this entity through InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PatientProgram>("LANDENEXModel.Fk_PatientProgram_PatientProgramMedication", "PatientPrograms", value);
                }
            }
        }

        #endregion
    }
}
