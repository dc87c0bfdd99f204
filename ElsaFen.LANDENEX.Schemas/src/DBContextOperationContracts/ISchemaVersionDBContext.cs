/*
 * Contract of the schema-version context. The models (Model) reach the database through it without
 * depending on the Entity Framework contexts of this assembly.
 */
namespace ElsaFen.LANDENEX.Model.DBContextOperationContracts
{
    public interface ISchemaVersionDBContext
    {
        DataComponents.SchemaVersion GetLastSchemaVersion();
    }
}
