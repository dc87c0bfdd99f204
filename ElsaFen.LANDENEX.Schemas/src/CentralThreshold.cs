/*
 * An Entity Framework entity holding one row of waking and sleeping central blood-pressure limits,
 * keyed by ThresholdID and mapped to the CentralThreshold type of the LANDENEXModel model. Every scalar
 * setter runs the same sequence: a partial hook, a changing notice to the entity's change tracker,
 * storing the value, a changed notice, and a second hook. As a result, a context that tracks the
 * object knows which columns to write on save. The static factory fills every non-nullable column,
 * while the audit fields, IsAwakeActive and Deleted are left null. PatientThresholds exposes the
 * linked rows through the relationship manager rather than a field. The DataContract with
 * IsReference lets WCF send the object together with its linked rows.
 */
using System;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ElsaFen.LANDENEX.Schemas
{
    [EdmEntityTypeAttribute(NamespaceName="LANDENEXModel", Name="CentralThreshold")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class CentralThreshold : EntityObject
    {
        /// <summary>
        /// Builds a detached instance and assigns each required column through its property setter,
        /// so the normal change sequence runs for each one. Nullable members stay null until set
        /// afterwards. The instance belongs to no context, so the caller must add or attach it
        /// before anything is saved. For example, passing 0 for thresholdID leaves the key
        /// untouched, because the key setter skips values equal to the current one, which starts at
        /// 0.
        /// </summary>
        public static CentralThreshold CreateCentralThreshold(global::System.Int64 thresholdID, global::System.Int32 cPPAwake, global::System.Int32 cAPAwake, global::System.Int32 cAIXAwake, global::System.Int32 cAIX75Awake, global::System.Int32 cPPAsleep, global::System.Int32 cAPAsleep, global::System.Int32 cAIXAsleep, global::System.Int32 cAIX75Asleep, global::System.Int32 centralAwakeSystolic, global::System.Int32 centralAsleepSystolic, global::System.Boolean isGlobal)
        {
            CentralThreshold centralThreshold = new CentralThreshold();
            centralThreshold.ThresholdID = thresholdID;
            centralThreshold.CPPAwake = cPPAwake;
            centralThreshold.CAPAwake = cAPAwake;
            centralThreshold.CAIXAwake = cAIXAwake;
            centralThreshold.CAIX75Awake = cAIX75Awake;
            centralThreshold.CPPAsleep = cPPAsleep;
            centralThreshold.CAPAsleep = cAPAsleep;
            centralThreshold.CAIXAsleep = cAIXAsleep;
            centralThreshold.CAIX75Asleep = cAIX75Asleep;
            centralThreshold.CentralAwakeSystolic = centralAwakeSystolic;
            centralThreshold.CentralAsleepSystolic = centralAsleepSystolic;
            centralThreshold.IsGlobal = isGlobal;
            return centralThreshold;
        }

        #region Primitive Properties
        /// <summary>
        /// Entity key of the row. It cannot be null, so an instance that has not been assigned a
        /// key reports 0.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ThresholdID
        {
            get
            {
                return _ThresholdID;
            }
            set
            {
                // Only the key setter compares against the stored value first. Entity Framework
                // rejects a change to the key of a tracked entity, so this check lets code assign
                // the same ID again without ever reaching that rejection.
                if (_ThresholdID != value)
                {
                    // The order matters here: the Changing hook and ReportPropertyChanging run
                    // while the field still holds the old value, so the tracker can record the
                    // original. ReportPropertyChanged and the Changed hook run only after the new
                    // value is stored.
                    OnThresholdIDChanging(value);
                    ReportPropertyChanging("ThresholdID");
                    // For a value type, SetValidValue hands the value back as is. The call keeps
                    // every setter in the same shape as the nullable and string ones.
                    _ThresholdID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ThresholdID");
                    OnThresholdIDChanged();
                }
            }
        }
        /// <summary>
        /// Backing field for the key. Nothing writes it directly except the setter above.
        /// </summary>
        private global::System.Int64 _ThresholdID;
        /// <summary>
        /// Partial method hooks; calling one that has no implementing declaration does nothing, and
        /// the argument is not evaluated.
        /// </summary>
        partial void OnThresholdIDChanging(global::System.Int64 value);
        partial void OnThresholdIDChanged();

        /// <summary>
        /// First of the waking limits. Like every non-key column, it is a required int, so a limit
        /// that was never set reads as 0 rather than as missing.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CPPAwake
        {
            get
            {
                return _CPPAwake;
            }
            set
            {
                // There is no equality check, so assigning the value a property already holds
                // still sends changing and changed notices to a tracking context.
                OnCPPAwakeChanging(value);
                ReportPropertyChanging("CPPAwake");
                _CPPAwake = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CPPAwake");
                OnCPPAwakeChanged();
            }
        }
        private global::System.Int32 _CPPAwake;
        partial void OnCPPAwakeChanging(global::System.Int32 value);
        partial void OnCPPAwakeChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CAPAwake
        {
            get
            {
                return _CAPAwake;
            }
            set
            {
                OnCAPAwakeChanging(value);
                ReportPropertyChanging("CAPAwake");
                _CAPAwake = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CAPAwake");
                OnCAPAwakeChanged();
            }
        }
        private global::System.Int32 _CAPAwake;
        partial void OnCAPAwakeChanging(global::System.Int32 value);
        partial void OnCAPAwakeChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CAIXAwake
        {
            get
            {
                return _CAIXAwake;
            }
            set
            {
                OnCAIXAwakeChanging(value);
                ReportPropertyChanging("CAIXAwake");
                _CAIXAwake = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CAIXAwake");
                OnCAIXAwakeChanged();
            }
        }
        private global::System.Int32 _CAIXAwake;
        partial void OnCAIXAwakeChanging(global::System.Int32 value);
        partial void OnCAIXAwakeChanged();

        /// <summary>
        /// Required int like the other waking limits, with the same setter sequence.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CAIX75Awake
        {
            get
            {
                return _CAIX75Awake;
            }
            set
            {
                OnCAIX75AwakeChanging(value);
                ReportPropertyChanging("CAIX75Awake");
                _CAIX75Awake = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CAIX75Awake");
                OnCAIX75AwakeChanged();
            }
        }
        private global::System.Int32 _CAIX75Awake;
        partial void OnCAIX75AwakeChanging(global::System.Int32 value);
        partial void OnCAIX75AwakeChanged();

        /// <summary>
        /// First of the sleeping limits. It mirrors the waking group one for one, so any change to
        /// a waking column usually needs the matching sleeping column changed too.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CPPAsleep
        {
            get
            {
                return _CPPAsleep;
            }
            set
            {
                OnCPPAsleepChanging(value);
                ReportPropertyChanging("CPPAsleep");
                _CPPAsleep = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CPPAsleep");
                OnCPPAsleepChanged();
            }
        }
        private global::System.Int32 _CPPAsleep;
        partial void OnCPPAsleepChanging(global::System.Int32 value);
        partial void OnCPPAsleepChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CAPAsleep
        {
            get
            {
                return _CAPAsleep;
            }
            set
            {
                OnCAPAsleepChanging(value);
                ReportPropertyChanging("CAPAsleep");
                _CAPAsleep = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CAPAsleep");
                OnCAPAsleepChanged();
            }
        }
        private global::System.Int32 _CAPAsleep;
        partial void OnCAPAsleepChanging(global::System.Int32 value);
        partial void OnCAPAsleepChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CAIXAsleep
        {
            get
            {
                return _CAIXAsleep;
            }
            set
            {
                OnCAIXAsleepChanging(value);
                ReportPropertyChanging("CAIXAsleep");
                _CAIXAsleep = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CAIXAsleep");
                OnCAIXAsleepChanged();
            }
        }
        private global::System.Int32 _CAIXAsleep;
        partial void OnCAIXAsleepChanging(global::System.Int32 value);
        partial void OnCAIXAsleepChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CAIX75Asleep
        {
            get
            {
                return _CAIX75Asleep;
            }
            set
            {
                OnCAIX75AsleepChanging(value);
                ReportPropertyChanging("CAIX75Asleep");
                _CAIX75Asleep = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CAIX75Asleep");
                OnCAIX75AsleepChanged();
            }
        }
        private global::System.Int32 _CAIX75Asleep;
        partial void OnCAIX75AsleepChanging(global::System.Int32 value);
        partial void OnCAIX75AsleepChanged();

        /// <summary>
        /// Systolic limit for the waking period. Like the other limits, it is stored as a whole
        /// number, so fractional limits cannot be held.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CentralAwakeSystolic
        {
            get
            {
                return _CentralAwakeSystolic;
            }
            set
            {
                OnCentralAwakeSystolicChanging(value);
                ReportPropertyChanging("CentralAwakeSystolic");
                _CentralAwakeSystolic = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CentralAwakeSystolic");
                OnCentralAwakeSystolicChanged();
            }
        }
        private global::System.Int32 _CentralAwakeSystolic;
        partial void OnCentralAwakeSystolicChanging(global::System.Int32 value);
        partial void OnCentralAwakeSystolicChanged();

        /// <summary>
        /// Systolic limit for the sleeping period, the counterpart of CentralAwakeSystolic.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CentralAsleepSystolic
        {
            get
            {
                return _CentralAsleepSystolic;
            }
            set
            {
                OnCentralAsleepSystolicChanging(value);
                ReportPropertyChanging("CentralAsleepSystolic");
                _CentralAsleepSystolic = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CentralAsleepSystolic");
                OnCentralAsleepSystolicChanged();
            }
        }
        private global::System.Int32 _CentralAsleepSystolic;
        partial void OnCentralAsleepSystolicChanging(global::System.Int32 value);
        partial void OnCentralAsleepSystolicChanged();

        /// <summary>
        /// Required flag. Because it is a plain bool, every row is either global or not; there is
        /// no unknown state.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsGlobal
        {
            get
            {
                return _IsGlobal;
            }
            set
            {
                OnIsGlobalChanging(value);
                ReportPropertyChanging("IsGlobal");
                _IsGlobal = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsGlobal");
                OnIsGlobalChanged();
            }
        }
        private global::System.Boolean _IsGlobal;
        partial void OnIsGlobalChanging(global::System.Boolean value);
        partial void OnIsGlobalChanged();

        /// <summary>
        /// Nullable flag with three states: true, false, or null. The factory never sets it, so new
        /// instances start as null, and readers must treat null as its own case instead of assuming
        /// false.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> IsAwakeActive
        {
            get
            {
                return _IsAwakeActive;
            }
            set
            {
                OnIsAwakeActiveChanging(value);
                ReportPropertyChanging("IsAwakeActive");
                _IsAwakeActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsAwakeActive");
                OnIsAwakeActiveChanged();
            }
        }
        private Nullable<global::System.Boolean> _IsAwakeActive;
        partial void OnIsAwakeActiveChanging(Nullable<global::System.Boolean> value);
        partial void OnIsAwakeActiveChanged();

        /// <summary>
        /// Audit field, left empty by the factory. Nothing in this class fills it automatically, so
        /// whoever saves the entity must set it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                OnCreatedByChanging(value);
                ReportPropertyChanging("CreatedBy");
                // Passing true allows null. With false, SetValidValue would throw for a null
                // string, and this column is declared nullable.
                _CreatedBy = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedBy");
                OnCreatedByChanged();
            }
        }
        private global::System.String _CreatedBy;
        partial void OnCreatedByChanging(global::System.String value);
        partial void OnCreatedByChanged();

        /// <summary>
        /// Audit timestamp stored as a nullable DateTime. It is never set automatically here, so it
        /// stays null unless assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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

        /// <summary>
        /// Audit field for the last change. It is independent of CreatedBy and is not copied from
        /// it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ModifiedBy
        {
            get
            {
                return _ModifiedBy;
            }
            set
            {
                OnModifiedByChanging(value);
                ReportPropertyChanging("ModifiedBy");
                // Null is accepted for the same reason as CreatedBy.
                _ModifiedBy = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedBy");
                OnModifiedByChanged();
            }
        }
        private global::System.String _ModifiedBy;
        partial void OnModifiedByChanging(global::System.String value);
        partial void OnModifiedByChanged();

        /// <summary>
        /// Companion timestamp to ModifiedBy. Neither field is updated when other properties
        /// change, so keeping them current is up to the caller.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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
        /// Stored as a nullable string, not a bool. The class puts no rule on its content, so any
        /// string or null can be saved.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Deleted
        {
            get
            {
                return _Deleted;
            }
            set
            {
                OnDeletedChanging(value);
                ReportPropertyChanging("Deleted");
                // Null is allowed here, matching the column's IsNullable setting.
                _Deleted = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Deleted");
                OnDeletedChanged();
            }
        }
        private global::System.String _Deleted;
        partial void OnDeletedChanging(global::System.String value);
        partial void OnDeletedChanged();

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// Kept out of XML and SOAP serialization but included as a WCF data member. With
        /// IsReference on the class, a back link from a PatientThreshold to this row is written as
        /// a reference, not as a repeated copy of the object.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK_PatientThreshold_CentralThreshold", "PatientThreshold")]
        public EntityCollection<PatientThreshold> PatientThresholds
        {
            get
            {
                // Nothing is cached in a field. Each read goes to the relationship manager, which
                // returns the collection for this relationship end. Whether the related rows are
                // actually present depends on how the entity was loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PatientThreshold>("LANDENEXModel.FK_PatientThreshold_CentralThreshold", "PatientThreshold");
            }
            set
            {
                // A null value is ignored, so the existing collection stays in place. A non-null
                // collection is handed to the relationship manager to become this end of the
                // relationship, which is how a deserialized list gets connected to the entity.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PatientThreshold>("LANDENEXModel.FK_PatientThreshold_CentralThreshold", "PatientThreshold", value);
                }
            }
        }
        #endregion
    }
}
