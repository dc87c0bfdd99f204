/*
 * The object context of the audit database in the form the EF designer generates: built from a
 * connection string whose metadata names the embedded AuditTrailModel.csdl/.ssdl/.msl, one
 * ObjectSet per entity set and AddTo where entries are inserted.
 */
using System.Data.Objects;
using System.Data.Objects.DataClasses;

[assembly: EdmSchemaAttribute()]

namespace ElsaFen.LANDENEX.AuditTrail
{
    /// <summary>
    /// The audit database (AuditTrail): audit entries and the fields they can be searched by.
    /// </summary>
    public partial class AuditTrailEntities : ObjectContext
    {
        /// <summary>
        /// Opens the model named by the connection string (its metadata names the embedded AuditTrailModel
        /// model files) with the entity container AuditTrailEntities.
        /// </summary>
        public AuditTrailEntities(string connectionString) : base(connectionString, "AuditTrailEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
            OnContextCreated();
        }

        partial void OnContextCreated();

        public ObjectSet<AuditTrail> AuditTrails
        {
            get
            {
                if ((_AuditTrails == null))
                {
                    _AuditTrails = base.CreateObjectSet<AuditTrail>("AuditTrails");
                }
                return _AuditTrails;
            }
        }
        private ObjectSet<AuditTrail> _AuditTrails;

        public ObjectSet<AuditTrailSearchCriteria> AuditTrailSearchCriteria
        {
            get
            {
                if ((_AuditTrailSearchCriteria == null))
                {
                    _AuditTrailSearchCriteria = base.CreateObjectSet<AuditTrailSearchCriteria>("AuditTrailSearchCriteria");
                }
                return _AuditTrailSearchCriteria;
            }
        }
        private ObjectSet<AuditTrailSearchCriteria> _AuditTrailSearchCriteria;

        public void AddToAuditTrails(AuditTrail auditTrail)
        {
            base.AddObject("AuditTrails", auditTrail);
        }
    }
}
