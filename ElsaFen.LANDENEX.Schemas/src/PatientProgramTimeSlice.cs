/*
 * Stores one named time slice of a patient programme as an Entity Framework entity, with its start
 * and end held as strings and a Guid record identifier kept beside the numeric key. Setters wrap
 * each write in change reports to the base EntityObject, so an attached context tracks the edit.
 * The PatientPrograms navigation and PatientProgramsReference reach the same programme through one
 * relationship and role name. Every scalar column is required, so the factory must be given all of
 * them.
 */
namespace ElsaFen.LANDENEX.Schemas
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityType(NamespaceName="LANDENEXModel", Name="PatientProgramTimeSlice")]
    [DataContract(IsReference=true)]
    [Serializable]
    public class PatientProgramTimeSlice : EntityObject
    {
        /// <summary>
        /// Key setter. The guard skips notification when the value is unchanged, so re-assigning
        /// the current key on a tracked entity does not trigger Entity Framework's key-change
        /// rejection.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        public long PatientProgramTimeSliceID
        {
            get
            {
                return this._PatientProgramTimeSliceID;
            }
            set
            {
                if (this._PatientProgramTimeSliceID != value)
                {
                    this.ReportPropertyChanging("PatientProgramTimeSliceID");
                    this._PatientProgramTimeSliceID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PatientProgramTimeSliceID");
                }
            }
        }
        private long _PatientProgramTimeSliceID;
        /// <summary>
        /// Has no equality guard, so assigning the same number still marks the property as
        /// modified. The PatientPrograms navigation is not updated from it.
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
        /// A Guid is a value type, so SetValidValue has nothing null to reject. Nothing in this
        /// class generates one; the caller supplies it through this setter or the factory.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public Guid RecordID
        {
            get
            {
                return this._RecordID;
            }
            set
            {
                this.ReportPropertyChanging("RecordID");
                this._RecordID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("RecordID");
            }
        }
        private Guid _RecordID;
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string TimeSliceName
        {
            get
            {
                return this._TimeSliceName;
            }
            set
            {
                this.ReportPropertyChanging("TimeSliceName");
                this._TimeSliceName = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("TimeSliceName");
            }
        }
        private string _TimeSliceName;
        /// <summary>
        /// Start and end are plain required strings, and null throws after ReportPropertyChanging
        /// has run. No format is checked, and nothing here checks that StartTime comes before
        /// EndTime.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string StartTime
        {
            get
            {
                return this._StartTime;
            }
            set
            {
                this.ReportPropertyChanging("StartTime");
                this._StartTime = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("StartTime");
            }
        }
        private string _StartTime;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public string EndTime
        {
            get
            {
                return this._EndTime;
            }
            set
            {
                this.ReportPropertyChanging("EndTime");
                this._EndTime = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("EndTime");
            }
        }
        private string _EndTime;
        /// <summary>
        /// Despite its plural name, this returns the single related programme, or null if the
        /// reference is not loaded. It is excluded from XML and SOAP output and kept for
        /// data-contract output.
        /// </summary>
        [SoapIgnore]
        [XmlIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("LANDENEXModel", "Fk_PatientProgram_TimeSlice_Patient_Program", "PatientProgram")]
        public PatientProgram PatientPrograms
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.Fk_PatientProgram_TimeSlice_Patient_Program", "PatientProgram").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.Fk_PatientProgram_TimeSlice_Patient_Program", "PatientProgram").Value = value;
            }
        }
        /// <summary>
        /// Returns the underlying reference so the programme can be loaded explicitly. The setter
        /// only acts on a non-null value, so assigning null does not clear the link.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public EntityReference<PatientProgram> PatientProgramsReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.Fk_PatientProgram_TimeSlice_Patient_Program", "PatientProgram");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PatientProgram>("LANDENEXModel.Fk_PatientProgram_TimeSlice_Patient_Program", "PatientProgram", value);
                }
            }
        }
        /// <summary>
        /// Creates a detached slice with every column set. Because all scalar columns here are
        /// required, any null string argument throws from its setter.
        /// </summary>
        public static PatientProgramTimeSlice CreatePatientProgramTimeSlice(long patientProgramTimeSliceID, long patientProgramID, Guid recordID, string timeSliceName, string startTime, string endTime)
        {
            return new PatientProgramTimeSlice { PatientProgramTimeSliceID = patientProgramTimeSliceID, PatientProgramID = patientProgramID, RecordID = recordID, TimeSliceName = timeSliceName, StartTime = startTime, EndTime = endTime };
        }
    }
}
