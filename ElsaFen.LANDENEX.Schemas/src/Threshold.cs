/*
 * Maps a threshold row: six integer limits for awake, asleep and overall systolic and diastolic
 * pressure, a required IsGlobal string, an optional GlobalStandard, audit fields and a nullable
 * Deleted string. Every setter wraps the store in ReportPropertyChanging and ReportPropertyChanged
 * so the Entity Framework tracker and PropertyChanged listeners see the change, and SetValidValue
 * enforces the nullability each EdmScalarProperty declares. The patient thresholds linked to a
 * threshold live in a collection owned by the relationship manager rather than in a field.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ElsaFen.LANDENEX.Schemas
{
    /// <summary>
    /// This class is used to store Threshold data from the database
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "LANDENEXModel", Name = "Threshold")]
    [DataContract(IsReference = true)]
    public class Threshold : EntityObject
    {
        /// <summary>
        /// Association and role for the PatientThresholds collection; they must name the same
        /// association and role as its EdmRelationshipNavigationProperty attribute.
        /// </summary>
        private const string PatientThresholdRelationship = "LANDENEXModel.Fk_PatientThreshold_Threshold";
        private const string PatientThresholdRole = "PatientThreshold";

        private long _ThresholdID;
        /// <summary>
        /// The six limits are plain integers with no range check; SetValidValue on an int returns
        /// it unchanged, so any value, negative included, is accepted.
        /// </summary>
        private int _AwakeSystolic;
        private int _AwakeDiastolic;
        private int _AsleepSystolic;
        private int _AsleepDiastolic;
        private int _OverallSystolic;
        private int _OverallDiastolic;
        /// <summary>
        /// IsGlobal is a required string, not a bool; the null check in its setter is the only
        /// constraint placed on it.
        /// </summary>
        private string _IsGlobal;
        private string _GlobalStandard;
        private string _CreatedBy;
        /// <summary>
        /// CreatedOn is non-nullable, so an instance made with the parameterless constructor holds
        /// DateTime.MinValue until it is assigned; ModifiedOn is nullable and stays null until set.
        /// </summary>
        private DateTime _CreatedOn;
        private string _ModifiedBy;
        private DateTime? _ModifiedOn;
        private string _Deleted;

        public Threshold()
        {
        }

        /// <summary>
        /// Takes only the non-nullable columns, leaving GlobalStandard, ModifiedBy, ModifiedOn and
        /// Deleted null. A null isGlobal or createdBy throws ConstraintException from its setter,
        /// e.g. CreateThreshold(1, 135, 85, 120, 75, 130, 80, null, creator, now) fails at
        /// IsGlobal.
        /// </summary>
        public static Threshold CreateThreshold(long thresholdID, int awakeSystolic, int awakeDiastolic, int asleepSystolic, int asleepDiastolic, int overallSystolic, int overallDiastolic, string isGlobal, string createdBy, DateTime createdOn)
        {
            return new Threshold
            {
                ThresholdID = thresholdID,
                AwakeSystolic = awakeSystolic,
                AwakeDiastolic = awakeDiastolic,
                AsleepSystolic = asleepSystolic,
                AsleepDiastolic = asleepDiastolic,
                OverallSystolic = overallSystolic,
                OverallDiastolic = overallDiastolic,
                IsGlobal = isGlobal,
                CreatedBy = createdBy,
                CreatedOn = createdOn
            };
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long ThresholdID
        {
            get { return _ThresholdID; }
            set
            {
                // The guard skips reporting when the same key is reassigned; changing the key of a
                // threshold the context tracks is rejected by the tracker.
                if (_ThresholdID != value)
                {
                    ReportPropertyChanging("ThresholdID");
                    _ThresholdID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ThresholdID");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int AwakeSystolic
        {
            get { return _AwakeSystolic; }
            set
            {
                // No equality guard here: every assignment, even of an unchanged value, is
                // reported; the other five limits behave the same way.
                ReportPropertyChanging("AwakeSystolic");
                _AwakeSystolic = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AwakeSystolic");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int AwakeDiastolic
        {
            get { return _AwakeDiastolic; }
            set
            {
                ReportPropertyChanging("AwakeDiastolic");
                _AwakeDiastolic = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AwakeDiastolic");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int AsleepSystolic
        {
            get { return _AsleepSystolic; }
            set
            {
                ReportPropertyChanging("AsleepSystolic");
                _AsleepSystolic = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AsleepSystolic");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int AsleepDiastolic
        {
            get { return _AsleepDiastolic; }
            set
            {
                ReportPropertyChanging("AsleepDiastolic");
                _AsleepDiastolic = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AsleepDiastolic");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int OverallSystolic
        {
            get { return _OverallSystolic; }
            set
            {
                ReportPropertyChanging("OverallSystolic");
                _OverallSystolic = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("OverallSystolic");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int OverallDiastolic
        {
            get { return _OverallDiastolic; }
            set
            {
                ReportPropertyChanging("OverallDiastolic");
                _OverallDiastolic = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("OverallDiastolic");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string IsGlobal
        {
            get { return _IsGlobal; }
            set
            {
                ReportPropertyChanging("IsGlobal");
                // Passing false rejects null with ConstraintException, as for CreatedBy below.
                _IsGlobal = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("IsGlobal");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string GlobalStandard
        {
            get { return _GlobalStandard; }
            set
            {
                ReportPropertyChanging("GlobalStandard");
                // Passing true accepts null; ModifiedBy and Deleted below follow the same rule.
                _GlobalStandard = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("GlobalStandard");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string CreatedBy
        {
            get { return _CreatedBy; }
            set
            {
                ReportPropertyChanging("CreatedBy");
                _CreatedBy = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CreatedBy");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime CreatedOn
        {
            get { return _CreatedOn; }
            set
            {
                ReportPropertyChanging("CreatedOn");
                _CreatedOn = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedOn");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ModifiedBy
        {
            get { return _ModifiedBy; }
            set
            {
                ReportPropertyChanging("ModifiedBy");
                _ModifiedBy = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedBy");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? ModifiedOn
        {
            get { return _ModifiedOn; }
            set
            {
                ReportPropertyChanging("ModifiedOn");
                _ModifiedOn = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ModifiedOn");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Deleted
        {
            get { return _Deleted; }
            set
            {
                ReportPropertyChanging("Deleted");
                _Deleted = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Deleted");
            }
        }

        /// <summary>
        /// XmlIgnore and SoapIgnore keep the collection out of XML and SOAP output, while
        /// DataMember keeps it in DataContract serialization, where IsReference on the class lets
        /// references between thresholds and patient thresholds serialize without endless
        /// recursion.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("LANDENEXModel", "Fk_PatientThreshold_Threshold", "PatientThreshold")]
        public EntityCollection<PatientThreshold> PatientThresholds
        {
            // Returns the live collection owned by the relationship manager; adding or removing
            // PatientThreshold items on it changes the association itself.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PatientThreshold>(PatientThresholdRelationship, PatientThresholdRole); }
            set
            {
                // Null is ignored and the current collection kept; a non-null collection, such as
                // one set by DataContract deserialization, is handed to
                // InitializeRelatedCollection.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection(PatientThresholdRelationship, PatientThresholdRole, value);
                }
            }
        }
    }
}
