/*
 * Defines the entity classes that Entity Framework's ObjectContext materializes and tracks for the
 * LANDENEXModel conceptual model: configurations with their detail sections, lookup lists of dosages,
 * frequencies and medications keyed by their own text, user groups, and orders tied to a patient
 * and two physicians. Every scalar setter follows the same sequence: a partial hook,
 * ReportPropertyChanging, a validated store, ReportPropertyChanged, then a second hook. That
 * sequence lets the state manager capture the original value and then mark the property modified.
 * Navigation properties have no fields of their own; they read and write through the entity's
 * RelationshipManager, using a relationship name and target role that must match the model
 * exactly. Static Create methods fill only the non-nullable properties. The data-contract and
 * serializable attributes let whole graphs cross service or binary boundaries with shared
 * references preserved.
 */
using System;
using System.ComponentModel;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ElsaFen.LANDENEX.Schemas
{
[DataContractAttribute(IsReference=true)]
[EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="Configuration")]
[Serializable()]
public partial class Configuration : EntityObject
{

    #region Factory Method

    /// <summary>
    /// Builds a detached Configuration with every non-nullable property set, leaving ModifiedBy,
    /// ModifiedOn and Deleted null. The object initializer runs each setter, so a null name, type
    /// or creator makes SetValidValue throw a ConstraintException here rather than at save time.
    /// The returned object belongs to no context until it is added to one.
    /// </summary>
    public static Configuration CreateConfiguration(long configurationID, string configurationName, string configurationType, string createdBy, global::System.DateTime createdOn)
    {
        return new Configuration
        {
           ConfigurationID = configurationID, 
           ConfigurationName = configurationName, 
           ConfigurationType = configurationType, 
           CreatedBy = createdBy, 
           CreatedOn = createdOn
            
        };
    }

    #endregion
    #region Primitive Properties

    /// <summary>
    /// This is the entity key. Unlike the non-key setters, this one compares before doing anything,
    /// so writing the current value is a no-op and raises no notifications. Once a context tracks
    /// the entity with a permanent EntityKey, the change tracker rejects changes to key members
    /// when ReportPropertyChanging is called.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    public long ConfigurationID
    {
        get
        {
            return _ConfigurationID;
        }
        set
        {
            // Equal values skip the hooks and the notifications entirely. On a fresh object whose
            // key is still 0, assigning 0, as CreateConfiguration(0, ...) does, therefore leaves
            // the object untouched.
            if (_ConfigurationID != value)
            {
                // The partial hook runs before anything is reported, while the field still holds
                // the old value. If no other declaration of this partial class implements it, the
                // call does not exist at run time.
                OnConfigurationIDChanging(value);
                // This call must come before the assignment, because the state manager takes the
                // property's current value as the original here; assigning first would lose that
                // original value.
                ReportPropertyChanging("ConfigurationID");
                // For value types, SetValidValue returns the value unchanged; the call keeps every
                // setter in the same shape.
                _ConfigurationID = StructuralObject.SetValidValue(value);
                // Marks the property modified in the state manager and raises PropertyChanged for
                // bound listeners, in that order after the field holds the new value.
                ReportPropertyChanged("ConfigurationID");
                OnConfigurationIDChanged();
            }
        }
    }
    /// <summary>
    /// Writing this field directly bypasses the hooks and change tracking; only the property setter
    /// keeps the context informed.
    /// </summary>
    private long _ConfigurationID;
    partial void OnConfigurationIDChanging(long value);
    partial void OnConfigurationIDChanged();

    /// <summary>
    /// This is a required string. It has no equality guard, so assigning the same text still runs
    /// both hooks and both notifications.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    public string ConfigurationName
    {
        get
        {
            return _ConfigurationName;
        }
        set
        {
            OnConfigurationNameChanging(value);
            ReportPropertyChanging("ConfigurationName");
            // Because isNullable is false, a null value throws a ConstraintException and the field
            // keeps its previous content. Empty text is accepted as given.
            _ConfigurationName = StructuralObject.SetValidValue(value, false);
            ReportPropertyChanged("ConfigurationName");
            OnConfigurationNameChanged();
        }
    }
    private string _ConfigurationName;
    partial void OnConfigurationNameChanging(string value);
    partial void OnConfigurationNameChanged();

    /// <summary>
    /// Follows the same required-string pattern as ConfigurationName: null is rejected, and any
    /// other text, including an empty string, is stored unchanged.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    public string ConfigurationType
    {
        get
        {
            return _ConfigurationType;
        }
        set
        {
            OnConfigurationTypeChanging(value);
            ReportPropertyChanging("ConfigurationType");
            _ConfigurationType = StructuralObject.SetValidValue(value, false);
            ReportPropertyChanged("ConfigurationType");
            OnConfigurationTypeChanged();
        }
    }
    private string _ConfigurationType;
    partial void OnConfigurationTypeChanging(string value);
    partial void OnConfigurationTypeChanged();

    /// <summary>
    /// On this entity the creator is required, whereas Group declares its CreatedBy nullable.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    public string CreatedBy
    {
        get
        {
            return _CreatedBy;
        }
        set
        {
            OnCreatedByChanging(value);
            ReportPropertyChanging("CreatedBy");
            _CreatedBy = StructuralObject.SetValidValue(value, false);
            ReportPropertyChanged("CreatedBy");
            OnCreatedByChanged();
        }
    }
    private string _CreatedBy;
    partial void OnCreatedByChanging(string value);
    partial void OnCreatedByChanged();

    /// <summary>
    /// DateTime is a value type, so this property can never be null. An instance built without the
    /// factory keeps DateTime.MinValue until the property is assigned.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    public global::System.DateTime CreatedOn
    {
        get
        {
            return _CreatedOn;
        }
        set
        {
            OnCreatedOnChanging(value);
            ReportPropertyChanging("CreatedOn");
            _CreatedOn = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("CreatedOn");
            OnCreatedOnChanged();
        }
    }
    private global::System.DateTime _CreatedOn;
    partial void OnCreatedOnChanging(global::System.DateTime value);
    partial void OnCreatedOnChanged();

    /// <summary>
    /// Passing isNullable true to SetValidValue lets null through, which matches IsNullable=true on
    /// the attribute.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public string ModifiedBy
    {
        get
        {
            return _ModifiedBy;
        }
        set
        {
            OnModifiedByChanging(value);
            ReportPropertyChanging("ModifiedBy");
            _ModifiedBy = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("ModifiedBy");
            OnModifiedByChanged();
        }
    }
    private string _ModifiedBy;
    partial void OnModifiedByChanging(string value);
    partial void OnModifiedByChanged();

    /// <summary>
    /// A nullable DateTime. Null is stored as is, and SetValidValue passes any value through
    /// unchanged.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public Nullable<global::System.DateTime> ModifiedOn
    {
        get
        {
            return _ModifiedOn;
        }
        set
        {
            OnModifiedOnChanging(value);
            ReportPropertyChanging("ModifiedOn");
            _ModifiedOn = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("ModifiedOn");
            OnModifiedOnChanged();
        }
    }
    private Nullable<global::System.DateTime> _ModifiedOn;
    partial void OnModifiedOnChanging(Nullable<global::System.DateTime> value);
    partial void OnModifiedOnChanged();

    /// <summary>
    /// Free-form nullable text. Nothing in this class interprets its content, so every query that
    /// filters on it must agree on the values used.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public string Deleted
    {
        get
        {
            return _Deleted;
        }
        set
        {
            OnDeletedChanging(value);
            ReportPropertyChanging("Deleted");
            _Deleted = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("Deleted");
            OnDeletedChanged();
        }
    }
    private string _Deleted;
    partial void OnDeletedChanging(string value);
    partial void OnDeletedChanged();

    #endregion

    #region Navigation Properties

    /// <summary>
    /// These are the one-to-many children of this configuration. XmlIgnore and SoapIgnore stop the
    /// XML serializers from following the graph, while DataMember lets the data contract serializer
    /// include it. IsReference on both classes keeps each detail's back-reference to this parent
    /// from recursing forever.
    /// </summary>
    [XmlIgnoreAttribute()]
    [SoapIgnoreAttribute()]
    [DataMemberAttribute()]
    [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK__Configura__Confi__4BAC3F29", "ConfigurationDetail")]
    public EntityCollection<ConfigurationDetail> ConfigurationDetails
    {
        get
        {
            // Returns the same tracked collection on every call, creating it on first use. Its
            // contents are only what has been loaded or added, so call Load, or include the
            // relation in the query, before relying on the count of children.
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ConfigurationDetail>("LANDENEXModel.FK__Configura__Confi__4BAC3F29", "ConfigurationDetail");
        }
        set
        {
            // A null assignment is ignored. InitializeRelatedCollection fails if this entity
            // already holds a collection for the relationship or is attached to a context, so the
            // setter fits deserialization of untracked objects.
            if ((value != null))
            {
                ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ConfigurationDetail>("LANDENEXModel.FK__Configura__Confi__4BAC3F29", "ConfigurationDetail", value);
            }
        }
    }

    #endregion

}

[DataContractAttribute(IsReference=true)]
[EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="ConfigurationDetail")]
[Serializable()]
public partial class ConfigurationDetail : EntityObject
{

    #region Factory Method

    /// <summary>
    /// Sets the key, the long ConfigurationID, the section name and the XML body. The Configuration
    /// navigation stays empty until it is set or loaded, and a null section or XML throws a
    /// ConstraintException.
    /// </summary>
    public static ConfigurationDetail CreateConfigurationDetail(long configurationDetailID, long configurationID, string configurationSection, string configurationXML)
    {
        return new ConfigurationDetail
        {
           ConfigurationDetailID = configurationDetailID, 
           ConfigurationID = configurationID, 
           ConfigurationSection = configurationSection, 
           ConfigurationXML = configurationXML
            
        };
    }

    #endregion
    #region Primitive Properties

    /// <summary>
    /// This key setter has the same guard as the one on Configuration: writing an equal value does
    /// nothing, and a different value goes through key-change checks once the entity is tracked.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    public long ConfigurationDetailID
    {
        get
        {
            return _ConfigurationDetailID;
        }
        set
        {
            if (_ConfigurationDetailID != value)
            {
                OnConfigurationDetailIDChanging(value);
                ReportPropertyChanging("ConfigurationDetailID");
                _ConfigurationDetailID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ConfigurationDetailID");
                OnConfigurationDetailIDChanged();
            }
        }
    }
    private long _ConfigurationDetailID;
    partial void OnConfigurationDetailIDChanging(long value);
    partial void OnConfigurationDetailIDChanged();

    /// <summary>
    /// Not part of this entity's key, so unlike ConfigurationDetailID it has no equality guard, and
    /// every assignment reports a change.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    public long ConfigurationID
    {
        get
        {
            return _ConfigurationID;
        }
        set
        {
            OnConfigurationIDChanging(value);
            ReportPropertyChanging("ConfigurationID");
            _ConfigurationID = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("ConfigurationID");
            OnConfigurationIDChanged();
        }
    }
    private long _ConfigurationID;
    partial void OnConfigurationIDChanging(long value);
    partial void OnConfigurationIDChanged();

    /// <summary>
    /// Required text. Null throws in SetValidValue, and any other string is stored as given.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    public string ConfigurationSection
    {
        get
        {
            return _ConfigurationSection;
        }
        set
        {
            OnConfigurationSectionChanging(value);
            ReportPropertyChanging("ConfigurationSection");
            _ConfigurationSection = StructuralObject.SetValidValue(value, false);
            ReportPropertyChanged("ConfigurationSection");
            OnConfigurationSectionChanged();
        }
    }
    private string _ConfigurationSection;
    partial void OnConfigurationSectionChanging(string value);
    partial void OnConfigurationSectionChanged();

    /// <summary>
    /// Stored and returned as plain text. Nothing here parses or checks it, so malformed XML only
    /// surfaces in whatever code later reads it.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    public string ConfigurationXML
    {
        get
        {
            return _ConfigurationXML;
        }
        set
        {
            OnConfigurationXMLChanging(value);
            ReportPropertyChanging("ConfigurationXML");
            _ConfigurationXML = StructuralObject.SetValidValue(value, false);
            ReportPropertyChanged("ConfigurationXML");
            OnConfigurationXMLChanged();
        }
    }
    private string _ConfigurationXML;
    partial void OnConfigurationXMLChanging(string value);
    partial void OnConfigurationXMLChanged();

    #endregion

    #region Navigation Properties

    /// <summary>
    /// This is the single parent at the other end of the relationship behind
    /// Configuration.ConfigurationDetails. Each side names the far role ("Configurations" here,
    /// "ConfigurationDetail" there), so the two are one association, and a change made on either
    /// side appears on both.
    /// </summary>
    [XmlIgnoreAttribute()]
    [SoapIgnoreAttribute()]
    [DataMemberAttribute()]
    [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK__Configura__Confi__4BAC3F29", "Configurations")]
    public Configuration Configuration
    {
        get
        {
            // Value is null when the parent has not been loaded, not only when none exists. Use
            // ConfigurationReference.IsLoaded, or call Load, to tell those cases apart.
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Configuration>("LANDENEXModel.FK__Configura__Confi__4BAC3F29", "Configurations").Value;
        }
        // Assigning null removes the association. Assigning a parent also adds this detail to that
        // parent's ConfigurationDetails.
        set
        {
            ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Configuration>("LANDENEXModel.FK__Configura__Confi__4BAC3F29", "Configurations").Value = value;
        }
    }
    /// <summary>
    /// Exposes the EntityReference itself for Load, IsLoaded and EntityKey, and Browsable false
    /// hides it from designer property grids. Because it is also a data member, the parent's key
    /// travels with serialized details even when the parent object does not.
    /// </summary>
    [BrowsableAttribute(false)]
    [DataMemberAttribute()]
    public EntityReference<Configuration> ConfigurationReference
    {
        get
        {
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Configuration>("LANDENEXModel.FK__Configura__Confi__4BAC3F29", "Configurations");
        }
        set
        {
            // A null assignment is ignored. The same initialization limits apply as for the
            // collection on Configuration: the entity must not already be attached or already hold
            // this relationship.
            if ((value != null))
            {
                ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Configuration>("LANDENEXModel.FK__Configura__Confi__4BAC3F29", "Configurations", value);
            }
        }
    }

    #endregion

}

[DataContractAttribute(IsReference=true)]
[EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="Dosage")]
[Serializable()]
public partial class Dosage : EntityObject
{

    #region Factory Method

    /// <summary>
    /// The only property is the key, so the text passed in is both the dosage value and its
    /// identity. The setter compares before validating, and a new object's field starts null, so
    /// CreateDosage(null) returns an entity with a null key without throwing. CreateDosage("5 mg")
    /// instead passes the guard and goes through SetValidValue.
    /// </summary>
    public static Dosage CreateDosage(string dosage1)
    {
        return new Dosage
        {
           Dosage1 = dosage1
            
        };
    }

    #endregion
    #region Primitive Properties

    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    public string Dosage1
    {
        get
        {
            return _Dosage1;
        }
        set
        {
            // String inequality compares values case-sensitively, so changing "A" to "a" counts as
            // a change and is reported as a key change.
            if (_Dosage1 != value)
            {
                OnDosage1Changing(value);
                ReportPropertyChanging("Dosage1");
                // A null that gets past the guard, meaning a non-null key being set to null, is
                // rejected here with a ConstraintException.
                _Dosage1 = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Dosage1");
                OnDosage1Changed();
            }
        }
    }
    private string _Dosage1;
    partial void OnDosage1Changing(string value);
    partial void OnDosage1Changed();

    #endregion

}

[DataContractAttribute(IsReference=true)]
[EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="Frequency")]
[Serializable()]
public partial class Frequency : EntityObject
{

    #region Factory Method

    /// <summary>
    /// Has the same shape as Dosage: one string that is both key and content, with no
    /// relationships, so each row stands alone as a lookup value.
    /// </summary>
    public static Frequency CreateFrequency(string frequency1)
    {
        return new Frequency
        {
           Frequency1 = frequency1
            
        };
    }

    #endregion
    #region Primitive Properties

    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    public string Frequency1
    {
        get
        {
            return _Frequency1;
        }
        set
        {
            // The same null-to-null and equal-text short circuit as Dosage1 applies, so
            // CreateFrequency(null) does not throw.
            if (_Frequency1 != value)
            {
                OnFrequency1Changing(value);
                ReportPropertyChanging("Frequency1");
                _Frequency1 = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Frequency1");
                OnFrequency1Changed();
            }
        }
    }
    private string _Frequency1;
    partial void OnFrequency1Changing(string value);
    partial void OnFrequency1Changed();

    #endregion

}

[DataContractAttribute(IsReference=true)]
[EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="Group")]
[Serializable()]
public partial class Group : EntityObject
{

    #region Factory Method

    /// <summary>
    /// Only GroupID and GroupName are required. Unlike Configuration, CreatedBy and CreatedOn are
    /// nullable here, and this method leaves them null.
    /// </summary>
    public static Group CreateGroup(long groupID, string groupName)
    {
        return new Group
        {
           GroupID = groupID, 
           GroupName = groupName
            
        };
    }

    #endregion
    #region Primitive Properties

    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    public long GroupID
    {
        get
        {
            return _GroupID;
        }
        set
        {
            // Guarded like the other keys, so assigning the current id is silent, and a new id on
            // a tracked group goes through key-change checks.
            if (_GroupID != value)
            {
                OnGroupIDChanging(value);
                ReportPropertyChanging("GroupID");
                _GroupID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("GroupID");
                OnGroupIDChanged();
            }
        }
    }
    private long _GroupID;
    partial void OnGroupIDChanging(long value);
    partial void OnGroupIDChanged();

    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    public string GroupName
    {
        get
        {
            return _GroupName;
        }
        set
        {
            // No guard, so reassigning the same name still notifies. A null name throws in
            // SetValidValue below.
            OnGroupNameChanging(value);
            ReportPropertyChanging("GroupName");
            _GroupName = StructuralObject.SetValidValue(value, false);
            ReportPropertyChanged("GroupName");
            OnGroupNameChanged();
        }
    }
    private string _GroupName;
    partial void OnGroupNameChanging(string value);
    partial void OnGroupNameChanged();

    /// <summary>
    /// Nullable here while Configuration requires it, so code shared between the two entities must
    /// handle a null creator on groups.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public string CreatedBy
    {
        get
        {
            return _CreatedBy;
        }
        set
        {
            OnCreatedByChanging(value);
            ReportPropertyChanging("CreatedBy");
            _CreatedBy = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("CreatedBy");
            OnCreatedByChanged();
        }
    }
    private string _CreatedBy;
    partial void OnCreatedByChanging(string value);
    partial void OnCreatedByChanged();

    /// <summary>
    /// Nullable, unlike Configuration.CreatedOn, so a group can exist with no recorded creation
    /// time.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public Nullable<global::System.DateTime> CreatedOn
    {
        get
        {
            return _CreatedOn;
        }
        set
        {
            OnCreatedOnChanging(value);
            ReportPropertyChanging("CreatedOn");
            _CreatedOn = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("CreatedOn");
            OnCreatedOnChanged();
        }
    }
    private Nullable<global::System.DateTime> _CreatedOn;
    partial void OnCreatedOnChanging(Nullable<global::System.DateTime> value);
    partial void OnCreatedOnChanged();

    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public string ModifiedBy
    {
        get
        {
            return _ModifiedBy;
        }
        set
        {
            OnModifiedByChanging(value);
            ReportPropertyChanging("ModifiedBy");
            _ModifiedBy = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("ModifiedBy");
            OnModifiedByChanged();
        }
    }
    private string _ModifiedBy;
    partial void OnModifiedByChanging(string value);
    partial void OnModifiedByChanged();

    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public Nullable<global::System.DateTime> ModifiedOn
    {
        get
        {
            return _ModifiedOn;
        }
        set
        {
            OnModifiedOnChanging(value);
            ReportPropertyChanging("ModifiedOn");
            _ModifiedOn = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("ModifiedOn");
            OnModifiedOnChanged();
        }
    }
    private Nullable<global::System.DateTime> _ModifiedOn;
    partial void OnModifiedOnChanging(Nullable<global::System.DateTime> value);
    partial void OnModifiedOnChanged();

    /// <summary>
    /// The same free-form nullable text as Configuration.Deleted, with no interpretation in this
    /// class.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public string Deleted
    {
        get
        {
            return _Deleted;
        }
        set
        {
            OnDeletedChanging(value);
            ReportPropertyChanging("Deleted");
            _Deleted = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("Deleted");
            OnDeletedChanged();
        }
    }
    private string _Deleted;
    partial void OnDeletedChanging(string value);
    partial void OnDeletedChanged();

    #endregion

}

[DataContractAttribute(IsReference=true)]
[EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="Medication")]
[Serializable()]
public partial class Medication : EntityObject
{

    #region Factory Method

    /// <summary>
    /// Works like Dosage and Frequency: the medication text is the key, so two medications
    /// differing only by case are distinct entities.
    /// </summary>
    public static Medication CreateMedication(string medication1)
    {
        return new Medication
        {
           Medication1 = medication1
            
        };
    }

    #endregion
    #region Primitive Properties

    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    public string Medication1
    {
        get
        {
            return _Medication1;
        }
        set
        {
            // A null initial field and a null argument compare equal, so CreateMedication(null)
            // skips validation and returns an entity with a null key.
            if (_Medication1 != value)
            {
                OnMedication1Changing(value);
                ReportPropertyChanging("Medication1");
                _Medication1 = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Medication1");
                OnMedication1Changed();
            }
        }
    }
    private string _Medication1;
    partial void OnMedication1Changing(string value);
    partial void OnMedication1Changed();

    #endregion

}

[DataContractAttribute(IsReference=true)]
[EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="Order")]
[Serializable()]
public partial class Order : EntityObject
{

    #region Factory Method

    /// <summary>
    /// Requires the int key, the patient's long id, a study reference and the order date as text.
    /// Expiry, physician ids, reason, site, study number and notes stay null, and a null
    /// studyReference or orderDate throws a ConstraintException.
    /// </summary>
    public static Order CreateOrder(int orderID, long patientID, string studyReference, string orderDate)
    {
        return new Order
        {
           OrderID = orderID, 
           PatientID = patientID, 
           StudyReference = studyReference, 
           OrderDate = orderDate
            
        };
    }

    #endregion
    #region Primitive Properties

    /// <summary>
    /// This key is an int, while Configuration, ConfigurationDetail and Group use long keys, so
    /// values taken from those types cannot be assumed to fit here.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    public int OrderID
    {
        get
        {
            return _OrderID;
        }
        set
        {
            // An equal value is ignored. A different value on a tracked order goes through the
            // change tracker's key-member checks.
            if (_OrderID != value)
            {
                OnOrderIDChanging(value);
                ReportPropertyChanging("OrderID");
                _OrderID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("OrderID");
                OnOrderIDChanged();
            }
        }
    }
    private int _OrderID;
    partial void OnOrderIDChanging(int value);
    partial void OnOrderIDChanged();

    /// <summary>
    /// A scalar long, separate from the Patient navigation below. It has no guard, so every
    /// assignment notifies.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    public long PatientID
    {
        get
        {
            return _PatientID;
        }
        set
        {
            OnPatientIDChanging(value);
            ReportPropertyChanging("PatientID");
            _PatientID = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("PatientID");
            OnPatientIDChanged();
        }
    }
    private long _PatientID;
    partial void OnPatientIDChanging(long value);
    partial void OnPatientIDChanged();

    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    public string StudyReference
    {
        get
        {
            return _StudyReference;
        }
        set
        {
            OnStudyReferenceChanging(value);
            ReportPropertyChanging("StudyReference");
            _StudyReference = StructuralObject.SetValidValue(value, false);
            ReportPropertyChanged("StudyReference");
            OnStudyReferenceChanged();
        }
    }
    private string _StudyReference;
    partial void OnStudyReferenceChanging(string value);
    partial void OnStudyReferenceChanged();

    /// <summary>
    /// Kept as text, not DateTime. No parsing or range check happens here, and sorting or comparing
    /// by it compares strings.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    public string OrderDate
    {
        get
        {
            return _OrderDate;
        }
        set
        {
            OnOrderDateChanging(value);
            ReportPropertyChanging("OrderDate");
            _OrderDate = StructuralObject.SetValidValue(value, false);
            ReportPropertyChanged("OrderDate");
            OnOrderDateChanged();
        }
    }
    private string _OrderDate;
    partial void OnOrderDateChanging(string value);
    partial void OnOrderDateChanged();

    /// <summary>
    /// An optional companion to OrderDate, also plain text. Null is stored, and nothing here checks
    /// it against OrderDate.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public string OrderExpiry
    {
        get
        {
            return _OrderExpiry;
        }
        set
        {
            OnOrderExpiryChanging(value);
            ReportPropertyChanging("OrderExpiry");
            _OrderExpiry = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("OrderExpiry");
            OnOrderExpiryChanged();
        }
    }
    private string _OrderExpiry;
    partial void OnOrderExpiryChanging(string value);
    partial void OnOrderExpiryChanged();

    /// <summary>
    /// Nullable, so null means no id is set. The navigation on the same-named relationship,
    /// FK_Order_InterpretingPhysician, is the Physician property, not Physician1.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public Nullable<long> InterpretingPhysicianID
    {
        get
        {
            return _InterpretingPhysicianID;
        }
        set
        {
            OnInterpretingPhysicianIDChanging(value);
            ReportPropertyChanging("InterpretingPhysicianID");
            _InterpretingPhysicianID = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("InterpretingPhysicianID");
            OnInterpretingPhysicianIDChanged();
        }
    }
    private Nullable<long> _InterpretingPhysicianID;
    partial void OnInterpretingPhysicianIDChanging(Nullable<long> value);
    partial void OnInterpretingPhysicianIDChanged();

    /// <summary>
    /// Pairs by relationship name, FK_Order_ReferringPhysician, with Physician1 below, not with
    /// Physician.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public Nullable<long> ReferringPhysicianID
    {
        get
        {
            return _ReferringPhysicianID;
        }
        set
        {
            OnReferringPhysicianIDChanging(value);
            ReportPropertyChanging("ReferringPhysicianID");
            _ReferringPhysicianID = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("ReferringPhysicianID");
            OnReferringPhysicianIDChanged();
        }
    }
    private Nullable<long> _ReferringPhysicianID;
    partial void OnReferringPhysicianIDChanging(Nullable<long> value);
    partial void OnReferringPhysicianIDChanged();

    /// <summary>
    /// Optional free text. Null passes through SetValidValue because isNullable is true.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public string ReasonForTest
    {
        get
        {
            return _ReasonForTest;
        }
        set
        {
            OnReasonForTestChanging(value);
            ReportPropertyChanging("ReasonForTest");
            _ReasonForTest = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("ReasonForTest");
            OnReasonForTestChanged();
        }
    }
    private string _ReasonForTest;
    partial void OnReasonForTestChanging(string value);
    partial void OnReasonForTestChanged();

    /// <summary>
    /// Stored as text, so leading zeros are kept and no numeric validation occurs.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public string SiteNumber
    {
        get
        {
            return _SiteNumber;
        }
        set
        {
            OnSiteNumberChanging(value);
            ReportPropertyChanging("SiteNumber");
            _SiteNumber = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("SiteNumber");
            OnSiteNumberChanged();
        }
    }
    private string _SiteNumber;
    partial void OnSiteNumberChanging(string value);
    partial void OnSiteNumberChanged();

    /// <summary>
    /// Optional text like SiteNumber, unrelated in this class to the required StudyReference.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public string StudyNumber
    {
        get
        {
            return _StudyNumber;
        }
        set
        {
            OnStudyNumberChanging(value);
            ReportPropertyChanging("StudyNumber");
            _StudyNumber = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("StudyNumber");
            OnStudyNumberChanged();
        }
    }
    private string _StudyNumber;
    partial void OnStudyNumberChanging(string value);
    partial void OnStudyNumberChanged();

    /// <summary>
    /// Note1 and Note2 are independent optional text fields with identical behaviour; nothing here
    /// orders, merges or limits them.
    /// </summary>
    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public string Note1
    {
        get
        {
            return _Note1;
        }
        set
        {
            OnNote1Changing(value);
            ReportPropertyChanging("Note1");
            _Note1 = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("Note1");
            OnNote1Changed();
        }
    }
    private string _Note1;
    partial void OnNote1Changing(string value);
    partial void OnNote1Changed();

    [DataMemberAttribute()]
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public string Note2
    {
        get
        {
            return _Note2;
        }
        set
        {
            OnNote2Changing(value);
            ReportPropertyChanging("Note2");
            _Note2 = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("Note2");
            OnNote2Changed();
        }
    }
    private string _Note2;
    partial void OnNote2Changing(string value);
    partial void OnNote2Changed();

    #endregion

    #region Navigation Properties

    /// <summary>
    /// The patient reached through FK_Order_Patients. Value reads null when the patient is not
    /// loaded, and setting it changes the association the context tracks.
    /// </summary>
    [XmlIgnoreAttribute()]
    [SoapIgnoreAttribute()]
    [DataMemberAttribute()]
    [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK_Order_Patients", "Patient")]
    public Patient Patient
    {
        get
        {
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Patient>("LANDENEXModel.FK_Order_Patients", "Patient").Value;
        }
        set
        {
            ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Patient>("LANDENEXModel.FK_Order_Patients", "Patient").Value = value;
        }
    }
    /// <summary>
    /// The raw reference, used for Load, IsLoaded and the patient's EntityKey. It is hidden from
    /// property grids but included in data contracts.
    /// </summary>
    [BrowsableAttribute(false)]
    [DataMemberAttribute()]
    public EntityReference<Patient> PatientReference
    {
        get
        {
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Patient>("LANDENEXModel.FK_Order_Patients", "Patient");
        }
        set
        {
            // A null assignment is ignored. Initialization fails on an entity that is already
            // attached or already holds this relationship.
            if ((value != null))
            {
                ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Patient>("LANDENEXModel.FK_Order_Patients", "Patient", value);
            }
        }
    }
    /// <summary>
    /// Follows FK_Order_InterpretingPhysician; the referring physician is Physician1. Both
    /// navigations target the Physician type with the same role name, so only the relationship name
    /// tells them apart, and swapping the two strings would exchange the roles without any error.
    /// </summary>
    [XmlIgnoreAttribute()]
    [SoapIgnoreAttribute()]
    [DataMemberAttribute()]
    [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK_Order_InterpretingPhysician", "Physician")]
    public Physician Physician
    {
        get
        {
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Physician>("LANDENEXModel.FK_Order_InterpretingPhysician", "Physician").Value;
        }
        set
        {
            ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Physician>("LANDENEXModel.FK_Order_InterpretingPhysician", "Physician").Value = value;
        }
    }
    /// <summary>
    /// Reference for the interpreting physician: use it for Load or IsLoaded before trusting a null
    /// from Physician.
    /// </summary>
    [BrowsableAttribute(false)]
    [DataMemberAttribute()]
    public EntityReference<Physician> PhysicianReference
    {
        get
        {
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Physician>("LANDENEXModel.FK_Order_InterpretingPhysician", "Physician");
        }
        set
        {
            // A null assignment is ignored. The same initialization limits apply as for
            // PatientReference.
            if ((value != null))
            {
                ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Physician>("LANDENEXModel.FK_Order_InterpretingPhysician", "Physician", value);
            }
        }
    }
    /// <summary>
    /// The referring physician, through FK_Order_ReferringPhysician. The same Physician object may
    /// be assigned here and to Physician, and each relationship is tracked separately.
    /// </summary>
    [XmlIgnoreAttribute()]
    [SoapIgnoreAttribute()]
    [DataMemberAttribute()]
    [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK_Order_ReferringPhysician", "Physician")]
    public Physician Physician1
    {
        get
        {
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Physician>("LANDENEXModel.FK_Order_ReferringPhysician", "Physician").Value;
        }
        set
        {
            ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Physician>("LANDENEXModel.FK_Order_ReferringPhysician", "Physician").Value = value;
        }
    }
    /// <summary>
    /// Reference for the referring physician, paired with Physician1 rather than Physician.
    /// </summary>
    [BrowsableAttribute(false)]
    [DataMemberAttribute()]
    public EntityReference<Physician> Physician1Reference
    {
        get
        {
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Physician>("LANDENEXModel.FK_Order_ReferringPhysician", "Physician");
        }
        set
        {
            // A null assignment is ignored. Initialization fails on an entity that is already
            // attached or already holds this relationship.
            if ((value != null))
            {
                ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Physician>("LANDENEXModel.FK_Order_ReferringPhysician", "Physician", value);
            }
        }
    }

    #endregion

}

}
