/*
 * Entity Framework entity that defines one field audit entries can be searched by: its key, field
 * name, data type, allowed operators and optional possible values. Every setter wraps its
 * assignment in change-notification calls so the ObjectContext tracks edits, and
 * StructuralObject.SetValidValue enforces each column's nullability. The factory method fills the
 * four required members and leaves PossibleValues null.
 */
namespace ElsaFen.LANDENEX.AuditTrail
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(IsReference=true)]
    [EdmEntityType(NamespaceName="AuditTrailModel", Name="AuditTrailSearchCriteria")]
    public class AuditTrailSearchCriteria : EntityObject
    {
        private long _SearchCriteriaId;
        private string _SearchField;
        private string _FieldDataType;
        private string _Operators;
        private string _PossibleValues;

        /// <summary>
        /// PossibleValues is not set here; it stays null, which its mapping allows. Passing null
        /// for any string argument makes the matching setter throw.
        /// </summary>
        public static AuditTrailSearchCriteria CreateAuditTrailSearchCriteria(long searchCriteriaId, string searchField, string fieldDataType, string operators)
        {
            return new AuditTrailSearchCriteria { SearchCriteriaId = searchCriteriaId, SearchField = searchField, FieldDataType = fieldDataType, Operators = operators };
        }

        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        public long SearchCriteriaId
        {
            get
            {
                return this._SearchCriteriaId;
            }
            set
            {
                // Only a different value raises notifications, so assigning the current key again
                // leaves change tracking untouched.
                if (this._SearchCriteriaId != value)
                {
                    // The changing call must come before the assignment and the changed call after
                    // it, so the tracker sees the old value before it is replaced.
                    this.ReportPropertyChanging("SearchCriteriaId");
                    this._SearchCriteriaId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("SearchCriteriaId");
                }
            }
        }

        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string SearchField
        {
            get
            {
                return this._SearchField;
            }
            set
            {
                // Unlike the key, this setter reports a change even when the new value equals the
                // old one.
                this.ReportPropertyChanging("SearchField");
                // The false argument rejects null and throws, matching IsNullable=false on this
                // property.
                this._SearchField = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("SearchField");
            }
        }

        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string FieldDataType
        {
            get
            {
                return this._FieldDataType;
            }
            set
            {
                this.ReportPropertyChanging("FieldDataType");
                this._FieldDataType = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("FieldDataType");
            }
        }

        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string Operators
        {
            get
            {
                return this._Operators;
            }
            set
            {
                this.ReportPropertyChanging("Operators");
                this._Operators = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Operators");
            }
        }

        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string PossibleValues
        {
            get
            {
                return this._PossibleValues;
            }
            set
            {
                this.ReportPropertyChanging("PossibleValues");
                // The true argument allows null, so a field can have no list of possible values.
                this._PossibleValues = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("PossibleValues");
            }
        }
    }
}
