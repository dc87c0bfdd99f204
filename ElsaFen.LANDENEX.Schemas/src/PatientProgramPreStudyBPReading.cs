/*
 * Holds one pre-study blood-pressure reading for a patient programme as an Entity Framework
 * entity, with every reading value kept as a string. Each setter reports the change to the base
 * EntityObject before and after it writes the backing field, so an attached ObjectContext marks
 * the property as modified and listeners see the edit. The PatientProgram navigation and
 * PatientProgramReference both go through the relationship manager with the same relationship and
 * role names, so they always show the same link. The static factory fills only the columns that
 * cannot be null.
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
    [EdmEntityType(NamespaceName="LANDENEXModel", Name="PatientProgramPreStudyBPReading")]
    public class PatientProgramPreStudyBPReading : EntityObject
    {
        /// <summary>
        /// Entity key. The equality guard makes assigning the current value a no-op that reports
        /// nothing. Any real change goes through ReportPropertyChanging, which Entity Framework
        /// rejects for a key of an entity it already tracks.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember]
        public long PatientProgramPreStudyBPReadingID
        {
            get
            {
                return this._PatientProgramPreStudyBPReadingID;
            }
            set
            {
                if (this._PatientProgramPreStudyBPReadingID != value)
                {
                    this.ReportPropertyChanging("PatientProgramPreStudyBPReadingID");
                    this._PatientProgramPreStudyBPReadingID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PatientProgramPreStudyBPReadingID");
                }
            }
        }
        private long _PatientProgramPreStudyBPReadingID;
        /// <summary>
        /// Unlike the key, this setter has no equality guard, so writing the same number still
        /// raises both notifications and, when attached, flags the property as modified. Nothing in
        /// this class keeps this number in step with the PatientProgram navigation.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public long PatientProgramID
        {
            get
            {
                return this._PatientProgramID;
            }
            set
            {
                this.ReportPropertyChanging("PatientProgramID");
                this._PatientProgramID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("PatientProgramID");
            }
        }
        private long _PatientProgramID;
        /// <summary>
        /// Required: SetValidValue with false throws on null. ReportPropertyChanging has already
        /// run when that happens, so the field keeps its old value and no changed notification
        /// follows. No also follows this rule.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string BPReadingAt
        {
            get
            {
                return this._BPReadingAt;
            }
            set
            {
                this.ReportPropertyChanging("BPReadingAt");
                this._BPReadingAt = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("BPReadingAt");
            }
        }
        private string _BPReadingAt;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public string No
        {
            get
            {
                return this._No;
            }
            set
            {
                this.ReportPropertyChanging("No");
                this._No = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("No");
            }
        }
        private string _No;
        /// <summary>
        /// Kept as nullable text, so any numeric comparison needs parsing first. Diastolic and
        /// BPReadingDate below follow the same rule.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string Systolic
        {
            get
            {
                return this._Systolic;
            }
            set
            {
                this.ReportPropertyChanging("Systolic");
                this._Systolic = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Systolic");
            }
        }
        private string _Systolic;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string Diastolic
        {
            get
            {
                return this._Diastolic;
            }
            set
            {
                this.ReportPropertyChanging("Diastolic");
                this._Diastolic = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Diastolic");
            }
        }
        private string _Diastolic;
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string BPReadingDate
        {
            get
            {
                return this._BPReadingDate;
            }
            set
            {
                this.ReportPropertyChanging("BPReadingDate");
                this._BPReadingDate = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("BPReadingDate");
            }
        }
        private string _BPReadingDate;
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string StudyID
        {
            get
            {
                return this._StudyID;
            }
            set
            {
                this.ReportPropertyChanging("StudyID");
                this._StudyID = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("StudyID");
            }
        }
        private string _StudyID;
        /// <summary>
        /// A nullable string rather than a boolean, so it accepts null and any text.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string Deleted
        {
            get
            {
                return this._Deleted;
            }
            set
            {
                this.ReportPropertyChanging("Deleted");
                this._Deleted = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Deleted");
            }
        }
        private string _Deleted;
        /// <summary>
        /// Left out of XML and SOAP serialization but kept for data-contract serialization, where
        /// IsReference on the class stops shared objects and back-links from being written twice or
        /// looping. The getter returns null when the reference has not been loaded.
        /// </summary>
        [XmlIgnore]
        [DataMember]
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("LANDENEXModel", "FK__PatientPr__Patie__4E88ABD4", "PatientPrograms")]
        public PatientProgram PatientProgram
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK__PatientPr__Patie__4E88ABD4", "PatientPrograms").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK__PatientPr__Patie__4E88ABD4", "PatientPrograms").Value = value;
            }
        }
        /// <summary>
        /// Exposes the EntityReference itself, which allows an explicit Load and access to its
        /// EntityKey without loading the programme. The setter only initializes the relationship
        /// from a non-null reference, so assigning null is silently ignored.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<PatientProgram> PatientProgramReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK__PatientPr__Patie__4E88ABD4", "PatientPrograms");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PatientProgram>("LANDENEXModel.FK__PatientPr__Patie__4E88ABD4", "PatientPrograms", value);
                }
            }
        }
        /// <summary>
        /// Builds a detached instance with only the non-nullable columns set. A null bPReadingAt or
        /// no throws from its setter, and the optional columns stay null.
        /// </summary>
        public static PatientProgramPreStudyBPReading CreatePatientProgramPreStudyBPReading(long patientProgramPreStudyBPReadingID, long patientProgramID, string bPReadingAt, string no)
        {
            return new PatientProgramPreStudyBPReading { PatientProgramPreStudyBPReadingID = patientProgramPreStudyBPReadingID, PatientProgramID = patientProgramID, BPReadingAt = bPReadingAt, No = no };
        }
    }
}
