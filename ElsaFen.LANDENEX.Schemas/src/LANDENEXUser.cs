/*
 * Maps an application user row for Entity Framework and WCF: identity, role and credential
 * strings, audit timestamps, per-user file locations, a graph-type preference and a role link held
 * by the relationship manager. Each setter notifies the change tracker before and after the store,
 * and SetValidValue enforces the declared nullability, so only UserID, UserName, RoleID and
 * Password reject null. The constructor asks EncrypterFactory for the database encrypter, so that
 * factory must be usable wherever an LANDENEXUser is created, including when Entity Framework
 * materializes users from a query.
 */
using ElsaFen.LANDENEX.Encrypter.Factory;
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ElsaFen.LANDENEX.Schemas
{
    /// <summary>
    /// IsReference on the data contract preserves object identity during WCF serialization, so
    /// shared or cyclic references reached through RoleHeader are written once.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "ElsaFen.LANDENEX.Schemas", Name = "LANDENEXUser")]
    [DataContract(IsReference = true)]
    public class LANDENEXUser : EntityObject
    {
        /// <summary>
        /// Prefixed with the ElsaFen.LANDENEX.Schemas namespace used on this class rather than LANDENEXModel;
        /// it must stay identical to the association named in the attribute on RoleHeader below.
        /// </summary>
        private const string RoleRelationship = "ElsaFen.LANDENEX.Schemas.Fk_LANDENEXUser_RoleID";
        private const string RoleRole = "RoleHeader";

        private string _UserID;
        private string _UserName;
        private string _RoleID;
        private string _Password;
        private string _UserStatus;
        private string _CreatedBy;
        private DateTime? _CreatedOn;
        private string _ModifiedBy;
        private DateTime? _ModifiedOn;
        private string _ExportLocation;
        private string _ImportFileLocation;
        private string _ImportTemplateLocation;
        /// <summary>
        /// Defaults to the encrypter's output for the word Fill, not the plain word, so code
        /// reading this value gets the encrypted form.
        /// </summary>
        private string _ABPDataTabGraphType;
        private string _Deleted;
        private string _ImportV3PatientFileLocation;

        /// <summary>
        /// Constructor
        /// </summary>
        public LANDENEXUser()
        {
            // Runs for every instance, including those Entity Framework creates while loading
            // rows, so an encrypter is fetched and Encrypt called even when the loaded value
            // overwrites this default right after. The entity is not attached yet, so the setter's
            // change reports only raise events.
            ABPDataTabGraphType = EncrypterFactory.GetDatabaseEncrypter().Encrypt("Fill");
        }

        /// <summary>
        /// Sets only the four non-nullable columns; the graph type keeps its encrypted default and
        /// every other field stays null. A null argument throws ConstraintException from the
        /// matching setter, e.g. CreateLANDENEXUser(id, name, null, pwd) fails at RoleID.
        /// </summary>
        public static LANDENEXUser CreateLANDENEXUser(string userID, string userName, string roleID, string password)
        {
            return new LANDENEXUser { UserID = userID, UserName = userName, RoleID = roleID, Password = password };
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public string UserID
        {
            get { return _UserID; }
            set
            {
                // The guard lets the same UserID be reassigned without a change report; changing
                // the key of a user the context tracks is rejected by the tracker.
                if (_UserID != value)
                {
                    ReportPropertyChanging("UserID");
                    _UserID = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("UserID");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string UserName
        {
            get { return _UserName; }
            set
            {
                // Non-key setters have no equality guard, so an identical assignment still raises
                // both notifications; RoleID and Password follow the same null rule.
                ReportPropertyChanging("UserName");
                _UserName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("UserName");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string RoleID
        {
            get { return _RoleID; }
            set
            {
                ReportPropertyChanging("RoleID");
                _RoleID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("RoleID");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string Password
        {
            get { return _Password; }
            set
            {
                ReportPropertyChanging("Password");
                _Password = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Password");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string UserStatus
        {
            get { return _UserStatus; }
            set
            {
                ReportPropertyChanging("UserStatus");
                // Passing true allows null, so UserStatus and every scalar below it can be
                // cleared.
                _UserStatus = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("UserStatus");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string CreatedBy
        {
            get { return _CreatedBy; }
            set
            {
                ReportPropertyChanging("CreatedBy");
                _CreatedBy = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedBy");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? CreatedOn
        {
            // Nullable here, unlike the required CreatedOn of Threshold, so a user can exist with
            // no creation time.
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
        public string ExportLocation
        {
            get { return _ExportLocation; }
            set
            {
                ReportPropertyChanging("ExportLocation");
                _ExportLocation = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ExportLocation");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ImportFileLocation
        {
            get { return _ImportFileLocation; }
            set
            {
                ReportPropertyChanging("ImportFileLocation");
                _ImportFileLocation = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ImportFileLocation");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ImportTemplateLocation
        {
            get { return _ImportTemplateLocation; }
            set
            {
                ReportPropertyChanging("ImportTemplateLocation");
                _ImportTemplateLocation = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ImportTemplateLocation");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ABPDataTabGraphType
        {
            get { return _ABPDataTabGraphType; }
            set
            {
                ReportPropertyChanging("ABPDataTabGraphType");
                // The setter stores the value as given and neither encrypts nor decrypts it, so
                // the caller decides which form replaces the encrypted default.
                _ABPDataTabGraphType = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ABPDataTabGraphType");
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ImportV3PatientFileLocation
        {
            get { return _ImportV3PatientFileLocation; }
            set
            {
                ReportPropertyChanging("ImportV3PatientFileLocation");
                _ImportV3PatientFileLocation = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ImportV3PatientFileLocation");
            }
        }

        /// <summary>
        /// XmlIgnore and SoapIgnore keep the role out of XML and SOAP output, while DataMember
        /// keeps it in DataContract serialization.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ElsaFen.LANDENEX.Schemas", "Fk_LANDENEXUser_RoleID", "RoleHeader")]
        public RoleHeader RoleHeader
        {
            // Reads or writes Value of the single-role reference on every access; Value is null
            // when no role is loaded or attached.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RoleHeader>(RoleRelationship, RoleRole).Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RoleHeader>(RoleRelationship, RoleRole).Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<RoleHeader> RoleHeaderReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RoleHeader>(RoleRelationship, RoleRole); }
            set
            {
                // Null is ignored and the current reference kept; a non-null reference, such as
                // one set by DataContract deserialization, is passed to
                // InitializeRelatedReference.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference(RoleRelationship, RoleRole, value);
                }
            }
        }
    }
}
