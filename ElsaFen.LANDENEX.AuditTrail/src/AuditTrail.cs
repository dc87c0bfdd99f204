/*
 * Entity Framework entity for one audit entry: the action and audit mode, the auditable event with
 * its description, the user it concerns and the XML document describing what changed. The engine
 * stamps who wrote the entry and when (CreatedBy, CreatedOn) as it stores it.
 */
namespace ElsaFen.LANDENEX.AuditTrail
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;

    /// <summary>
    /// The attributes bind the class to the AuditTrail entity type of the AuditTrailModel
    /// conceptual model, and DataContract with IsReference=true makes the data contract serializer
    /// keep object identity, writing a shared instance once and referring to it afterwards.
    /// </summary>
    [Serializable]
    [DataContract(IsReference=true)]
    [EdmEntityType(NamespaceName="AuditTrailModel", Name="AuditTrail")]
    public class AuditTrail : EntityObject
    {
        /// <summary>
        /// Backing fields for the mapped columns; every setter wraps its assignment in
        /// ReportPropertyChanging and ReportPropertyChanged so that the ObjectContext tracking the
        /// entry records the change and SaveChanges writes it.
        /// </summary>
        private long _AuditTrailId;
        private string _ActionTypeEnum;
        private string _AuditModeEnum;
        private long _AuditableEventId;
        private string _ChangeDescription;
        private string _UserId;
        private string _XmlAuditEventDetails;
        private string _CreatedBy;
        private DateTime _CreatedOn;

        /// <summary>
        /// Entity key of the entry (EntityKeyProperty=true), and the column GetAuditTrailRecords
        /// orders by, so entries come back in key order.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        public long AuditTrailId
        {
            get { return this._AuditTrailId; }
            set
            {
                // Only the key setter compares first, so assigning the value it already holds
                // raises no change notifications; the other setters report a change even when the
                // value is the same.
                if (this._AuditTrailId != value)
                {
                    this.ReportPropertyChanging("AuditTrailId");
                    this._AuditTrailId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AuditTrailId");
                }
            }
        }

        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string ActionTypeEnum
        {
            get { return this._ActionTypeEnum; }
            set
            {
                this.ReportPropertyChanging("ActionTypeEnum");
                // Passing false to SetValidValue rejects null: assigning null throws a
                // ConstraintException and the field keeps its old value, matching IsNullable=false
                // on the column.
                this._ActionTypeEnum = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("ActionTypeEnum");
            }
        }

        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string AuditModeEnum
        {
            get { return this._AuditModeEnum; }
            set
            {
                this.ReportPropertyChanging("AuditModeEnum");
                this._AuditModeEnum = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("AuditModeEnum");
            }
        }

        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public long AuditableEventId
        {
            get { return this._AuditableEventId; }
            set
            {
                this.ReportPropertyChanging("AuditableEventId");
                this._AuditableEventId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("AuditableEventId");
            }
        }

        /// <summary>
        /// Optional free-text description of the change.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string ChangeDescription
        {
            get { return this._ChangeDescription; }
            set
            {
                this.ReportPropertyChanging("ChangeDescription");
                // Passing true lets this property hold null; it is the only string property of the
                // entity that may be null.
                this._ChangeDescription = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ChangeDescription");
            }
        }

        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string UserId
        {
            get { return this._UserId; }
            set
            {
                this.ReportPropertyChanging("UserId");
                this._UserId = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("UserId");
            }
        }

        /// <summary>
        /// Required XML describing what changed; GetAuditTrailRecords returns just this column from
        /// each stored entry.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string XmlAuditEventDetails
        {
            get { return this._XmlAuditEventDetails; }
            set
            {
                this.ReportPropertyChanging("XmlAuditEventDetails");
                this._XmlAuditEventDetails = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("XmlAuditEventDetails");
            }
        }

        /// <summary>
        /// AuditTrailEngine.LogAuditTrail overwrites CreatedBy and CreatedOn with the logged-in
        /// user and the current time just before inserting, so values a caller puts here are not
        /// kept.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public string CreatedBy
        {
            get { return this._CreatedBy; }
            set
            {
                this.ReportPropertyChanging("CreatedBy");
                this._CreatedBy = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CreatedBy");
            }
        }

        /// <summary>
        /// Holds the UTC time written by LogAuditTrail; being a DateTime it cannot be null, and an
        /// entry never passed through LogAuditTrail keeps DateTime.MinValue.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public DateTime CreatedOn
        {
            get { return this._CreatedOn; }
            set
            {
                this.ReportPropertyChanging("CreatedOn");
                this._CreatedOn = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreatedOn");
            }
        }
    }
}
