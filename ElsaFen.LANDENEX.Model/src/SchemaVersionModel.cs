/*
 * Reads the most recent schema version through a schema-version database context that the
 * constructor gets once from the factory and keeps for the object's lifetime.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Model.DBContextFactory;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;

namespace ElsaFen.LANDENEX.Model
{
    public class SchemaVersionModel
    {
        private readonly ISchemaVersionDBContext patientDbContext;

        public SchemaVersionModel()
        {
            patientDbContext = DbContextFactory.GetSchemaVersionDBContext();
        }

        public SchemaVersion GetLastSchemaVersion()
        {
            return patientDbContext.GetLastSchemaVersion();
        }
    }
}
