/*
 * Defines the entity for one device event code recorded against a patient program, tracked by an
 * Entity Framework ObjectContext. Each scalar setter follows the same sequence: call the optional
 * partial "Changing" hook, tell the context the property is about to change, store the value
 * through StructuralObject.SetValidValue, tell the context it changed, then call the "Changed"
 * hook. The factory method fills every non-nullable column through those setters, so a new object
 * has already raised change reports before it is attached. The event time is kept as six separate
 * integers, and the owning program is reached through the relationship manager rather than a
 * stored field.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ElsaFen.LANDENEX.Schemas;

namespace ElsaFen.LANDENEX.Schemas
{
    [EdmEntityTypeAttribute(NamespaceName = "LANDENEXModel", Name = "PatientProgramEventCode")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class PatientProgramEventCode : EntityObject
    {
        /// <summary>
        /// Sets every non-nullable column in one call and leaves LastBpReadingCount, Data and
        /// SymbolId at null. The result is a detached object; it still has to be added to a context
        /// to be saved.
        /// </summary>
        public static PatientProgramEventCode CreatePatientProgramEventCode(long patientProgramEventCodeID, int index, long patientProgramID, int code, int subCode, int dataLength, long crc32, int year, int month, int day, int hour, int minute, int second, bool isNormalized)
        {
            // The object initializer runs after the parameterless constructor and assigns in the
            // order written, so each property setter and its change reporting runs once per
            // assignment.
            return new PatientProgramEventCode
                       {
                           PatientProgramEventCodeID = patientProgramEventCodeID,
                           Index = index,
                           PatientProgramID = patientProgramID,
                           Code = code,
                           SubCode = subCode,
                           DataLength = dataLength,
                           Crc32 = crc32,
                           Year = year,
                           Month = month,
                           Day = day,
                           Hour = hour,
                           Minute = minute,
                           Second = second,
                           IsNormalized = isNormalized
                       };
        }

        #region Primitive Properties
        
        /// <summary>
        /// This is the entity key. It is the only setter in this class that compares the new value
        /// with the old one before reporting a change.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Int64 PatientProgramEventCodeID
        {
            get
            {
                return _PatientProgramEventCodeID;
            }
            set
            {
                // If the value is unchanged, nothing is reported and neither hook runs. For
                // example, a new object already holds 0, so calling the factory with an ID of 0
                // raises no change events for this property.
                if (_PatientProgramEventCodeID != value)
                {
                    // The hook runs before ReportPropertyChanging, so a partial implementation
                    // sees the incoming value while the field still holds the old one.
                    OnPatientProgramEventCodeIDChanging(value);
                    ReportPropertyChanging("PatientProgramEventCodeID");
                    // The change is reported before the value is stored and confirmed afterwards,
                    // so the context records both the original and the current value. Reordering
                    // these calls would break that change tracking.
                    _PatientProgramEventCodeID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PatientProgramEventCodeID");
                    OnPatientProgramEventCodeIDChanged();
                }
            }
        }
        private global::System.Int64 _PatientProgramEventCodeID;
        /// <summary>
        /// If no other part of this partial class implements these hook methods, C# removes both
        /// the declarations and their calls, so the setter costs nothing extra.
        /// </summary>
        partial void OnPatientProgramEventCodeIDChanging(global::System.Int64 value);
        partial void OnPatientProgramEventCodeIDChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Int32 Index
        {
            get
            {
                return _Index;
            }
            set
            {
                // No equality check here, unlike the key. Assigning the value the property already
                // holds still runs both hooks and both change reports.
                OnIndexChanging(value);
                ReportPropertyChanging("Index");
                _Index = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Index");
                OnIndexChanged();
            }
        }
        private global::System.Int32 _Index;
        partial void OnIndexChanging(global::System.Int32 value);
        partial void OnIndexChanged();
    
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
                // Only the foreign-key number is stored here. The PatientProgram navigation
                // property further down is a separate route to the same link and goes through the
                // relationship manager.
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
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Int32 Code
        {
            get
            {
                return _Code;
            }
            set
            {
                OnCodeChanging(value);
                ReportPropertyChanging("Code");
                _Code = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Code");
                OnCodeChanged();
            }
        }
        private global::System.Int32 _Code;
        partial void OnCodeChanging(global::System.Int32 value);
        partial void OnCodeChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Int32 SubCode
        {
            get
            {
                return _SubCode;
            }
            set
            {
                OnSubCodeChanging(value);
                ReportPropertyChanging("SubCode");
                _SubCode = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SubCode");
                OnSubCodeChanged();
            }
        }
        private global::System.Int32 _SubCode;
        partial void OnSubCodeChanging(global::System.Int32 value);
        partial void OnSubCodeChanged();
    
        /// <summary>
        /// Nullable column. The factory never sets it, so it stays null until assigned directly.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> LastBpReadingCount
        {
            get
            {
                return _LastBpReadingCount;
            }
            set
            {
                OnLastBpReadingCountChanging(value);
                ReportPropertyChanging("LastBpReadingCount");
                // For a nullable int, SetValidValue accepts null, so clearing the count is
                // allowed.
                _LastBpReadingCount = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastBpReadingCount");
                OnLastBpReadingCountChanged();
            }
        }
        private Nullable<global::System.Int32> _LastBpReadingCount;
        partial void OnLastBpReadingCountChanging(Nullable<global::System.Int32> value);
        partial void OnLastBpReadingCountChanged();
    
        /// <summary>
        /// Stored as given. Nothing in this class checks it against the length of Data.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Int32 DataLength
        {
            get
            {
                return _DataLength;
            }
            set
            {
                OnDataLengthChanging(value);
                ReportPropertyChanging("DataLength");
                _DataLength = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DataLength");
                OnDataLengthChanged();
            }
        }
        private global::System.Int32 _DataLength;
        partial void OnDataLengthChanging(global::System.Int32 value);
        partial void OnDataLengthChanged();
    
        /// <summary>
        /// Declared as a 64-bit integer, so any unsigned 32-bit value up to 4294967295 fits without
        /// turning negative.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Int64 Crc32
        {
            get
            {
                return _Crc32;
            }
            set
            {
                OnCrc32Changing(value);
                ReportPropertyChanging("Crc32");
                _Crc32 = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Crc32");
                OnCrc32Changed();
            }
        }
        private global::System.Int64 _Crc32;
        partial void OnCrc32Changing(global::System.Int64 value);
        partial void OnCrc32Changed();
    
        /// <summary>
        /// Year, Month, Day, Hour, Minute and Second are independent columns, and none of the
        /// setters checks ranges. A Month of 13 is stored as given, and building a DateTime from
        /// these fields later would then throw.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Int32 Year
        {
            get
            {
                return _Year;
            }
            set
            {
                OnYearChanging(value);
                ReportPropertyChanging("Year");
                _Year = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Year");
                OnYearChanged();
            }
        }
        private global::System.Int32 _Year;
        partial void OnYearChanging(global::System.Int32 value);
        partial void OnYearChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Int32 Month
        {
            get
            {
                return _Month;
            }
            set
            {
                OnMonthChanging(value);
                ReportPropertyChanging("Month");
                _Month = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Month");
                OnMonthChanged();
            }
        }
        private global::System.Int32 _Month;
        partial void OnMonthChanging(global::System.Int32 value);
        partial void OnMonthChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Int32 Day
        {
            get
            {
                return _Day;
            }
            set
            {
                OnDayChanging(value);
                ReportPropertyChanging("Day");
                _Day = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Day");
                OnDayChanged();
            }
        }
        private global::System.Int32 _Day;
        partial void OnDayChanging(global::System.Int32 value);
        partial void OnDayChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Int32 Hour
        {
            get
            {
                return _Hour;
            }
            set
            {
                OnHourChanging(value);
                ReportPropertyChanging("Hour");
                _Hour = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Hour");
                OnHourChanged();
            }
        }
        private global::System.Int32 _Hour;
        partial void OnHourChanging(global::System.Int32 value);
        partial void OnHourChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Int32 Minute
        {
            get
            {
                return _Minute;
            }
            set
            {
                OnMinuteChanging(value);
                ReportPropertyChanging("Minute");
                _Minute = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Minute");
                OnMinuteChanged();
            }
        }
        private global::System.Int32 _Minute;
        partial void OnMinuteChanging(global::System.Int32 value);
        partial void OnMinuteChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Int32 Second
        {
            get
            {
                return _Second;
            }
            set
            {
                OnSecondChanging(value);
                ReportPropertyChanging("Second");
                _Second = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Second");
                OnSecondChanged();
            }
        }
        private global::System.Int32 _Second;
        partial void OnSecondChanging(global::System.Int32 value);
        partial void OnSecondChanged();
    
        /// <summary>
        /// Nullable text column. The factory leaves it null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public global::System.String Data
        {
            get
            {
                return _Data;
            }
            set
            {
                OnDataChanging(value);
                ReportPropertyChanging("Data");
                // The second argument marks the property as nullable, so SetValidValue stores null
                // instead of throwing.
                _Data = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Data");
                OnDataChanged();
            }
        }
        private global::System.String _Data;
        partial void OnDataChanging(global::System.String value);
        partial void OnDataChanged();
    
        /// <summary>
        /// Non-nullable, so a newly constructed object holds false until the factory or a caller
        /// assigns it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsNormalized
        {
            get
            {
                return _IsNormalized;
            }
            set
            {
                OnIsNormalizedChanging(value);
                ReportPropertyChanging("IsNormalized");
                _IsNormalized = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsNormalized");
                OnIsNormalizedChanged();
            }
        }
        private global::System.Boolean _IsNormalized;
        partial void OnIsNormalizedChanging(global::System.Boolean value);
        partial void OnIsNormalizedChanged();
    
        /// <summary>
        /// Optional column. The factory leaves it null, and the setter stores null without
        /// complaint.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> SymbolId
        {
            get
            {
                return _SymbolId;
            }
            set
            {
                OnSymbolIdChanging(value);
                ReportPropertyChanging("SymbolId");
                _SymbolId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SymbolId");
                OnSymbolIdChanged();
            }
        }
        private Nullable<global::System.Int32> _SymbolId;
        partial void OnSymbolIdChanging(Nullable<global::System.Int32> value);
        partial void OnSymbolIdChanged();

        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// XmlIgnore and SoapIgnore leave the related program out of XML and SOAP serialization,
        /// while DataMember keeps it for data-contract serialization. IsReference on the class
        /// keeps object identity intact when the graph is serialized that way.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("LANDENEXModel", "FK__PatientPr__Patie__52593CB8", "PatientPrograms")]
        public PatientProgram PatientProgram
        {
            get
            {
                // Returns the reference's Value. It is null when no program is related or the
                // related program has not been loaded into the context.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK__PatientPr__Patie__52593CB8", "PatientPrograms").Value;
            }
            // Assigning Value changes the relationship through the relationship manager. The
            // context tracks that change alongside the scalar PatientProgramID column.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK__PatientPr__Patie__52593CB8", "PatientPrograms").Value = value;
            }
        }
        
        /// <summary>
        /// Exposes the reference object itself, so callers can check whether it is loaded or load
        /// it, which the PatientProgram property cannot do. BrowsableAttribute(false) hides it from
        /// property grids.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PatientProgram> PatientProgramReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PatientProgram>("LANDENEXModel.FK__PatientPr__Patie__52593CB8", "PatientPrograms");
            }
            set
            {
                // A null assignment is ignored, so the existing reference stays in place. Only a
                // non-null reference is attached to this entity through
                // InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PatientProgram>("LANDENEXModel.FK__PatientPr__Patie__52593CB8", "PatientPrograms", value);
                }
            }
        }

        #endregion
    }
}
