// Stand-in for the EntityFramework.Verify library (not served by any registry): lists the tables and
// columns of one or more SQL Server databases from INFORMATION_SCHEMA.COLUMNS.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace EntityFramework.Verify
{
    /// <summary>A table of a database with the columns it has.</summary>
    public class SqlTable
    {
        public string Database { get; set; }
        public string Schema { get; set; }
        public string Table { get; set; }
        public ISet<string> Columns { get; set; }
    }

    public interface ISqlTableRepository
    {
        IEnumerable<SqlTable> GetTables(int maxDegreeOfParallelism);
    }

    public class MultiConnectionSqlTableRepository : ISqlTableRepository
    {
        private const string ColumnsQuery =
            "SELECT TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS ORDER BY TABLE_SCHEMA, TABLE_NAME, ORDINAL_POSITION";

        private readonly string databaseName;
        private readonly string[] connectionStrings;

        /// <summary>
        /// Each connection string names one database (its initial catalog); a connection string that
        /// names none is taken to reach <paramref name="databaseName"/>.
        /// </summary>
        public MultiConnectionSqlTableRepository(string databaseName, string[] connectionStrings)
        {
            this.databaseName = databaseName;
            this.connectionStrings = connectionStrings ?? new string[0];
        }

        /// <summary>Reads the databases, at most <paramref name="maxDegreeOfParallelism"/> at a time.</summary>
        public IEnumerable<SqlTable> GetTables(int maxDegreeOfParallelism)
        {
            var tables = new ConcurrentBag<SqlTable>();
            Parallel.ForEach(connectionStrings, new ParallelOptions { MaxDegreeOfParallelism = Math.Max(1, maxDegreeOfParallelism) }, connectionString =>
            {
                var builder = new SqlConnectionStringBuilder(connectionString);
                var database = string.IsNullOrEmpty(builder.InitialCatalog) ? databaseName : builder.InitialCatalog;
                foreach (var table in ReadTables(connectionString, database))
                {
                    tables.Add(table);
                }
            });
            return tables.ToList();
        }

        private static IEnumerable<SqlTable> ReadTables(string connectionString, string database)
        {
            var tables = new Dictionary<string, SqlTable>(StringComparer.OrdinalIgnoreCase);
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand(ColumnsQuery, connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var schema = reader.GetString(0);
                        var name = reader.GetString(1);
                        SqlTable table;
                        if (!tables.TryGetValue(schema + "." + name, out table))
                        {
                            table = new SqlTable { Database = database, Schema = schema, Table = name, Columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase) };
                            tables.Add(schema + "." + name, table);
                        }

                        table.Columns.Add(reader.GetString(2));
                    }
                }
            }

            return tables.Values;
        }
    }
}
