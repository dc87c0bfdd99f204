/*
 * Reads the newest schema version recorded in the LANDENEXSys database and returns it as a
 * SchemaVersion data object.
 */
using System.Linq;    
using ElsaFen.LANDENEX.CommonFunctions;   
using ElsaFen.LANDENEX.DataComponents;    
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;   
using ElsaFen.LANDENEX.Encrypter.Factory;     
using ElsaFen.LANDENEX.Encrypter.Encrypter;    

namespace ElsaFen.LANDENEX.Schemas    
{
    public class SchemaVersionDBContext : ISchemaVersionDBContext 
    {
        private readonly string connectionString;

        public SchemaVersionDBContext()
        {
            connectionString = ConnectionStringHelper.ConnectionString("LANDENEXSysModel", "LANDENEXSys");
        }

        public DataComponents.SchemaVersion GetLastSchemaVersion()
        {
            using (var landenexSysEntities = new LANDENEXSysEntities(connectionString))
            {
                // Newest means the highest Major, then Minor, then Revision, so 2.0.1 beats 1.9.9
                // and 2.1.0 beats 2.0.9. First throws if the table has no rows.
                var schemaVersion = landenexSysEntities.SchemaVersion.OrderByDescending(s => s.Major).ThenByDescending(s => s.Minor)
                    .ThenByDescending(
                    s => s.Revision).First();

                // Copied into a plain object so that nothing tied to the disposed context is
                // returned.
                return new DataComponents.SchemaVersion()
                {
                    Major = schemaVersion.Major,
                    Minor = schemaVersion.Minor,
                    Revision = schemaVersion.Revision,
                    Applied = schemaVersion.Applied,
                    Comment = schemaVersion.Comment
                };
            }
        }
    }
}
