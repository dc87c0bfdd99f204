/*
 * Defines the Patient entity that Entity Framework maps to the LANDENEXModel "Patient" type and that
 * WCF can send as a data contract. Each scalar property keeps a private backing field. Its setter
 * wraps the assignment in ReportPropertyChanging and ReportPropertyChanged, so the object
 * context's change tracker and any PropertyChanging or PropertyChanged listeners see the edit. The
 * setter also passes the value through StructuralObject.SetValidValue, which enforces the
 * nullability declared in the property's EdmScalarProperty attribute. The three collection
 * properties have no fields of their own; they read and seed collections held by the inherited
 * RelationshipManager under the association names in their attributes. New objects come from
 * CreatePatient or the parameterless constructor, and both run the constructor's group-name step
 * first.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Data.EntityClient;
using ElsaFen.LANDENEX.Encrypter.Factory;

namespace ElsaFen.LANDENEX.Schemas
{
    /// <summary>
    /// Serializable allows formatter-based serialization. DataContract with IsReference=true makes
    /// the data contract serializer write each Patient once per graph and refer back to it
    /// afterwards, so repeated or circular links through the navigation collections are written as
    /// references rather than copied again. The EdmEntityType names must match the conceptual model
    /// exactly, because Entity Framework finds this class through them when it materializes query
    /// results.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="Patient")]
    public class Patient : EntityObject
    {
        /// <summary>
        /// Sets only the columns the model declares non-nullable, so the result meets the
        /// required-value rules; every other column keeps its default, which is null for strings
        /// and nullable numbers. It goes through the public setters, so passing null for
        /// externalPatientID, firstName, middleName, lastName or createdBy throws in SetValidValue
        /// before anything is returned, while an empty string is accepted. patientID is stored as
        /// given, and nothing here checks it against existing keys.
        /// </summary>
        public static Patient CreatePatient(Int64 patientID, String externalPatientID, String firstName, String middleName, String lastName, Boolean isInUse, String createdBy, DateTime createdOn)
        {
            // Calling the constructor first means GroupName already holds the encrypted default
            // before the other fields are filled in.
            Patient patient = new Patient();
            // The key is assigned while the object is not yet attached to any context, so the
            // key-change guard that applies to tracked entities cannot fire here.
            patient.PatientID = patientID;
            patient.ExternalPatientID = externalPatientID;
            patient.FirstName = firstName;
            patient.MiddleName = middleName;
            patient.LastName = lastName;
            patient.IsInUse = isInUse;
            patient.CreatedBy = createdBy;
            patient.CreatedOn = createdOn;
            return patient;
        }

        /// <summary>
        /// Runs for every new instance, including those built by CreatePatient and those Entity
        /// Framework creates when it materializes rows; for materialized rows, the stored GroupName
        /// then replaces this default. The value is the encrypter's output, not the plain text, so
        /// code that compares GroupName with a group name must first pass that name through the
        /// same encrypter. Data contract and binary deserialization do not call this constructor,
        /// so a deserialized Patient takes GroupName only from the serialized data.
        /// </summary>
        public Patient()
        {
            // If the factory or the encrypter throws, construction fails, and no Patient can then
            // be created either in code or by a query that materializes one.
            this.GroupName = EncrypterFactory.GetDatabaseEncrypter().Encrypt<string>("Unassigned");
        }

        #region Primitive Properties
        /// <summary>
        /// Entity key of the record. EntityKeyProperty=true tells Entity Framework to build the
        /// EntityKey from this value, so changing it on an entity that is tracked in any state
        /// other than Added makes ReportPropertyChanging throw.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int64 PatientID
        {
            get
            {
                return _PatientID;
            }
            set
            {
                // This is the only setter that does nothing when the value is unchanged. The
                // setters below raise both change notifications even when the same value is
                // assigned again.
                if (_PatientID != value)
                {
                    ReportPropertyChanging("PatientID");
                    // For an Int64 there is no null case, so SetValidValue returns the value as it
                    // is.
                    _PatientID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PatientID");
                }
            }
        }
        /// <summary>
        /// Backing field for the key; writing it directly skips both change notifications, so the
        /// tracker never learns of the change.
        /// </summary>
        private Int64 _PatientID;
        #endregion


        #region Primitive Properties
        /// <summary>
        /// Nullable column, so null may be assigned even though the constructor starts it with an
        /// encrypted value. The setter stores whatever it is given without encrypting it, so a
        /// caller that wants a value in the same form as the default must encrypt it first.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String GroupName
        {
            get
            {
                return _GroupName;
            }
            set
            {
                // The changing report must come before the assignment, because on a tracked entity
                // it is where Entity Framework captures the original value; assigning first would
                // lose the old value.
                ReportPropertyChanging("GroupName");
                _GroupName = StructuralObject.SetValidValue(value, true);
                // On a tracked entity, the changed report is what marks the property modified and
                // raises PropertyChanged; if it were skipped, the new value would not be written
                // when changes are saved.
                ReportPropertyChanged("GroupName");
            }
        }
        private String _GroupName;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Required column: SetValidValue with false throws on null after PropertyChanging has
        /// already been raised, leaves the old value in place, and never raises PropertyChanged.
        /// Nothing here checks uniqueness or format.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String ExternalPatientID
        {
            get
            {
                return _ExternalPatientID;
            }
            set
            {
                ReportPropertyChanging("ExternalPatientID");
                _ExternalPatientID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ExternalPatientID");
            }
        }
        private String _ExternalPatientID;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Required like ExternalPatientID: an empty string passes and null throws.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String FirstName
        {
            get
            {
                return _FirstName;
            }
            set
            {
                ReportPropertyChanging("FirstName");
                _FirstName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("FirstName");
            }
        }
        private String _FirstName;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Declared non-nullable, so a patient with no middle name needs an empty string rather
        /// than null, both here and in CreatePatient.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String MiddleName
        {
            get
            {
                return _MiddleName;
            }
            set
            {
                ReportPropertyChanging("MiddleName");
                _MiddleName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("MiddleName");
            }
        }
        private String _MiddleName;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Required, with the same null rule as the other name fields.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String LastName
        {
            get
            {
                return _LastName;
            }
            set
            {
                ReportPropertyChanging("LastName");
                _LastName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("LastName");
            }
        }
        private String _LastName;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Optional contact numbers Phone1 and Phone2, stored as free text; this class checks
        /// neither format nor length.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Phone1
        {
            get
            {
                return _Phone1;
            }
            set
            {
                ReportPropertyChanging("Phone1");
                _Phone1 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Phone1");
            }
        }
        private String _Phone1;
        #endregion
    
        #region Primitive Properties
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Phone2
        {
            get
            {
                return _Phone2;
            }
            set
            {
                ReportPropertyChanging("Phone2");
                _Phone2 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Phone2");
            }
        }
        private String _Phone2;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Free-text demographics: Race and Gender accept any string or null, and no set of allowed
        /// values is enforced here.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Race
        {
            get
            {
                return _Race;
            }
            set
            {
                ReportPropertyChanging("Race");
                _Race = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Race");
            }
        }
        private String _Race;
        #endregion
    
        #region Primitive Properties
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Gender
        {
            get
            {
                return _Gender;
            }
            set
            {
                ReportPropertyChanging("Gender");
                _Gender = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Gender");
            }
        }
        private String _Gender;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Kept as a string rather than a DateTime, so nothing here parses it or checks that it is
        /// a real date. Code that needs a date must parse it and handle text that does not parse.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Birthdate
        {
            get
            {
                return _Birthdate;
            }
            set
            {
                ReportPropertyChanging("Birthdate");
                _Birthdate = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Birthdate");
            }
        }
        private String _Birthdate;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Height and Weight are also strings with no number or unit check. Comparing or computing
        /// with them requires parsing first, and this class does not record a unit.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Height
        {
            get
            {
                return _Height;
            }
            set
            {
                ReportPropertyChanging("Height");
                _Height = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Height");
            }
        }
        private String _Height;
        #endregion
    
        #region Primitive Properties
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Weight
        {
            get
            {
                return _Weight;
            }
            set
            {
                ReportPropertyChanging("Weight");
                _Weight = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Weight");
            }
        }
        private String _Weight;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// First of ten independent, optional address lines, Address1 to Address10. Each maps to
        /// its own column and none depends on another, so a later line may be set while earlier
        /// ones stay null.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Address1
        {
            get
            {
                return _Address1;
            }
            set
            {
                ReportPropertyChanging("Address1");
                _Address1 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Address1");
            }
        }
        private String _Address1;
        #endregion
    
        #region Primitive Properties
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Address2
        {
            get
            {
                return _Address2;
            }
            set
            {
                ReportPropertyChanging("Address2");
                _Address2 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Address2");
            }
        }
        private String _Address2;
        #endregion
    
        #region Primitive Properties
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Address3
        {
            get
            {
                return _Address3;
            }
            set
            {
                ReportPropertyChanging("Address3");
                _Address3 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Address3");
            }
        }
        private String _Address3;
        #endregion
    
        #region Primitive Properties
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Address4
        {
            get
            {
                return _Address4;
            }
            set
            {
                ReportPropertyChanging("Address4");
                _Address4 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Address4");
            }
        }
        private String _Address4;
        #endregion
    
        #region Primitive Properties
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Address5
        {
            get
            {
                return _Address5;
            }
            set
            {
                ReportPropertyChanging("Address5");
                _Address5 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Address5");
            }
        }
        private String _Address5;
        #endregion
    
        #region Primitive Properties
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Address6
        {
            get
            {
                return _Address6;
            }
            set
            {
                ReportPropertyChanging("Address6");
                _Address6 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Address6");
            }
        }
        private String _Address6;
        #endregion
    
        #region Primitive Properties
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Address7
        {
            get
            {
                return _Address7;
            }
            set
            {
                ReportPropertyChanging("Address7");
                _Address7 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Address7");
            }
        }
        private String _Address7;
        #endregion
    
        #region Primitive Properties
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Address8
        {
            get
            {
                return _Address8;
            }
            set
            {
                ReportPropertyChanging("Address8");
                _Address8 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Address8");
            }
        }
        private String _Address8;
        #endregion
    
        #region Primitive Properties
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Address9
        {
            get
            {
                return _Address9;
            }
            set
            {
                ReportPropertyChanging("Address9");
                _Address9 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Address9");
            }
        }
        private String _Address9;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Last address line. City, State, PostalCode and Country below are kept in their own
        /// columns, apart from these lines.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Address10
        {
            get
            {
                return _Address10;
            }
            set
            {
                ReportPropertyChanging("Address10");
                _Address10 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Address10");
            }
        }
        private String _Address10;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// InsuranceID and AssuranceId are separate optional columns, and nothing here links them.
        /// The names, including their casing, must stay as they are, because the change reports and
        /// the model mapping use them exactly as written.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String InsuranceID
        {
            get
            {
                return _InsuranceID;
            }
            set
            {
                ReportPropertyChanging("InsuranceID");
                _InsuranceID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("InsuranceID");
            }
        }
        private String _InsuranceID;
        #endregion
    
        #region Primitive Properties
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String AssuranceId
        {
            get
            {
                return _AssuranceId;
            }
            set
            {
                ReportPropertyChanging("AssuranceId");
                _AssuranceId = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AssuranceId");
            }
        }
        private String _AssuranceId;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Optional free-text bed location; nothing here stops two patients from holding the same
        /// value.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Bed
        {
            get
            {
                return _Bed;
            }
            set
            {
                ReportPropertyChanging("Bed");
                _Bed = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Bed");
            }
        }
        private String _Bed;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// City, State, PostalCode and Country are optional free text with no lookup or format
        /// check.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String City
        {
            get
            {
                return _City;
            }
            set
            {
                ReportPropertyChanging("City");
                _City = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("City");
            }
        }
        private String _City;
        #endregion
    
        #region Primitive Properties
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String State
        {
            get
            {
                return _State;
            }
            set
            {
                ReportPropertyChanging("State");
                _State = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("State");
            }
        }
        private String _State;
        #endregion
    
        #region Primitive Properties
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String PostalCode
        {
            get
            {
                return _PostalCode;
            }
            set
            {
                ReportPropertyChanging("PostalCode");
                _PostalCode = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PostalCode");
            }
        }
        private String _PostalCode;
        #endregion
    
        #region Primitive Properties
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Country
        {
            get
            {
                return _Country;
            }
            set
            {
                ReportPropertyChanging("Country");
                _Country = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Country");
            }
        }
        private String _Country;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// The name, spelled as it is, appears in both the change reports and the model mapping, so
        /// renaming it means changing both, together with the model.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String InsurancStatus
        {
            get
            {
                return _InsurancStatus;
            }
            set
            {
                ReportPropertyChanging("InsurancStatus");
                _InsurancStatus = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("InsurancStatus");
            }
        }
        private String _InsurancStatus;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Required flag with no null state. An object from the parameterless constructor starts at
        /// false until it is set, while CreatePatient sets it from its argument. Nothing here ties
        /// it to the Deleted column.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Boolean IsInUse
        {
            get
            {
                return _IsInUse;
            }
            set
            {
                ReportPropertyChanging("IsInUse");
                _IsInUse = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsInUse");
            }
        }
        private Boolean _IsInUse;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Optional lower limits in four combinations: awake or asleep, systolic or diastolic. Null
        /// leaves a limit unset. The setters accept any Int32, including zero and negatives, and
        /// nothing checks that systolic exceeds diastolic; for example, AwakeSystolicLow 60 with
        /// AwakeDiastolicLow 90 is stored without complaint.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<Int32> AwakeSystolicLow
        {
            get
            {
                return _AwakeSystolicLow;
            }
            set
            {
                ReportPropertyChanging("AwakeSystolicLow");
                _AwakeSystolicLow = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AwakeSystolicLow");
            }
        }
        /// <summary>
        /// Nullable backing field, so a new object reports no limit until one is assigned.
        /// </summary>
        private Nullable<Int32> _AwakeSystolicLow;
        #endregion
    
        #region Primitive Properties
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<Int32> AwakeDiastolicLow
        {
            get
            {
                return _AwakeDiastolicLow;
            }
            set
            {
                ReportPropertyChanging("AwakeDiastolicLow");
                _AwakeDiastolicLow = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AwakeDiastolicLow");
            }
        }
        private Nullable<Int32> _AwakeDiastolicLow;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// The asleep pair is stored apart from the awake pair; setting one pair leaves the other
        /// null.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<Int32> AsleepSystolicLow
        {
            get
            {
                return _AsleepSystolicLow;
            }
            set
            {
                ReportPropertyChanging("AsleepSystolicLow");
                _AsleepSystolicLow = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AsleepSystolicLow");
            }
        }
        private Nullable<Int32> _AsleepSystolicLow;
        #endregion
    
        #region Primitive Properties
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<Int32> AsleepDiastolicLow
        {
            get
            {
                return _AsleepDiastolicLow;
            }
            set
            {
                ReportPropertyChanging("AsleepDiastolicLow");
                _AsleepDiastolicLow = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AsleepDiastolicLow");
            }
        }
        private Nullable<Int32> _AsleepDiastolicLow;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Free-text physician name rather than a link to another entity, so no relationship check
        /// applies to it.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Physician
        {
            get
            {
                return _Physician;
            }
            set
            {
                ReportPropertyChanging("Physician");
                _Physician = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Physician");
            }
        }
        private String _Physician;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Required audit field: null throws, so CreatePatient must be given a value.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                ReportPropertyChanging("CreatedBy");
                _CreatedBy = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CreatedBy");
            }
        }
        private String _CreatedBy;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Non-nullable DateTime: an object from the parameterless constructor holds
        /// DateTime.MinValue until this is set. The value is stored as passed, including its Kind,
        /// with no conversion to UTC or local time.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime CreatedOn
        {
            get
            {
                return _CreatedOn;
            }
            set
            {
                ReportPropertyChanging("CreatedOn");
                _CreatedOn = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedOn");
            }
        }
        private global::System.DateTime _CreatedOn;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Optional audit pair with ModifiedOn. Nothing in this class fills either one in when
        /// other properties change, so the caller must set both.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String ModifiedBy
        {
            get
            {
                return _ModifiedBy;
            }
            set
            {
                ReportPropertyChanging("ModifiedBy");
                _ModifiedBy = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedBy");
            }
        }
        private String _ModifiedBy;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Null means no modification time has been recorded.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> ModifiedOn
        {
            get
            {
                return _ModifiedOn;
            }
            set
            {
                ReportPropertyChanging("ModifiedOn");
                _ModifiedOn = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ModifiedOn");
            }
        }
        private Nullable<global::System.DateTime> _ModifiedOn;
        #endregion
    
        #region Primitive Properties
        /// <summary>
        /// Nullable text rather than a Boolean, and this class gives no meaning to its values.
        /// Setting it neither removes the row nor detaches related records.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Deleted
        {
            get
            {
                return _Deleted;
            }
            set
            {
                ReportPropertyChanging("Deleted");
                _Deleted = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Deleted");
            }
        }
        private String _Deleted;
        #endregion
    

        #region Navigation Properties
        /// <summary>
        /// XmlIgnore and SoapIgnore keep the collection out of XML and SOAP serialization, while
        /// DataMember keeps it in data contract messages. The getter asks the inherited
        /// RelationshipManager for the collection, which is created on first use, so it never
        /// returns null. Whether the collection holds loaded rows depends on the context and the
        /// query, not on this getter.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_PatientProgram_Patient", "PatientPrograms")]
        public EntityCollection<PatientProgram> PatientPrograms
        {
            get
            {
                // The namespace-qualified association name and the role name must match the
                // EdmRelationshipNavigationProperty attribute above; a mismatch makes the call
                // throw at runtime.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PatientProgram>("LANDENEXModel.Fk_PatientProgram_Patient", "PatientPrograms");
            }
            set
            {
                // A null assignment is ignored and the current collection stays in place. A
                // non-null collection is handed to the RelationshipManager as this Patient's end
                // of the relationship.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PatientProgram>("LANDENEXModel.Fk_PatientProgram_Patient", "PatientPrograms", value);
                }
            }
        }
        /// <summary>
        /// Same pattern as PatientPrograms. Here the role name is the singular "PatientThreshold"
        /// while the property name is plural, and the attribute, getter and setter must all use the
        /// model's role name, not the property name.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "Fk_PatientThreshold_Patient", "PatientThreshold")]
        public EntityCollection<PatientThreshold> PatientThresholds
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PatientThreshold>("LANDENEXModel.Fk_PatientThreshold_Patient", "PatientThreshold");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PatientThreshold>("LANDENEXModel.Fk_PatientThreshold_Patient", "PatientThreshold", value);
                }
            }
        }
        /// <summary>
        /// Same pattern again, with association FK_Order_Patients and role "Order". The strings in
        /// the attribute, getter and setter must stay identical for the relationship to resolve.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK_Order_Patients", "Order")]
        public EntityCollection<Order> Orders
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Order>("LANDENEXModel.FK_Order_Patients", "Order");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Order>("LANDENEXModel.FK_Order_Patients", "Order", value);
                }
            }
        }
        #endregion

    }
}
