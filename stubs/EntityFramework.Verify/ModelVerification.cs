// Stand-in for the EntityFramework.Verify library (not served by any registry): compares each table an
// entity model maps with the database's tables and reports missing tables and missing columns.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EntityFramework.Verify
{
    /// <summary>The outcome for one mapped table.</summary>
    public class TableVerification
    {
        public string Database { get; set; }
        public string Schema { get; set; }
        public string Table { get; set; }
        public bool TableMissing { get; set; }
        public IList<string> MissingColumns { get; set; }
        public bool HasMissingColumns { get { return MissingColumns.Count > 0; } }
    }

    public class VerificationMessage
    {
        public bool IsError { get; set; }
        public string Message { get; set; }
    }

    public class ModelVerification
    {
        private readonly IEntityFrameworkRepository entityFrameworkRepository;
        private readonly ISqlTableRepository sqlTableRepository;
        private readonly int maxDegreeOfParallelism;

        public ModelVerification(IEntityFrameworkRepository entityFrameworkRepository, ISqlTableRepository sqlTableRepository, int maxDegreeOfParallelism)
        {
            this.entityFrameworkRepository = entityFrameworkRepository;
            this.sqlTableRepository = sqlTableRepository;
            this.maxDegreeOfParallelism = maxDegreeOfParallelism;
        }

        /// <summary>
        /// One entry per table the model maps: the table is missing when <paramref name="database"/> has
        /// no table of that schema and name; otherwise the mapped columns it lacks are listed.
        /// </summary>
        public IEnumerable<TableVerification> GenerateReport(string database)
        {
            var sqlTables = sqlTableRepository.GetTables(maxDegreeOfParallelism)
                .Where(t => string.Equals(t.Database, database, StringComparison.OrdinalIgnoreCase))
                .ToDictionary(t => t.Schema + "." + t.Table, StringComparer.OrdinalIgnoreCase);

            var report = new List<TableVerification>();
            foreach (var mapped in entityFrameworkRepository.GetMappedTables())
            {
                SqlTable sqlTable;
                var found = sqlTables.TryGetValue(mapped.Schema + "." + mapped.Table, out sqlTable);
                report.Add(new TableVerification
                {
                    Database = database,
                    Schema = mapped.Schema,
                    Table = mapped.Table,
                    TableMissing = !found,
                    MissingColumns = found ? mapped.Columns.Where(c => !sqlTable.Columns.Contains(c)).ToList() : new List<string>()
                });
            }

            return report;
        }

        /// <summary>
        /// An error message naming each missing table and each table's missing columns; no error when
        /// <paramref name="failures"/> is empty.
        /// </summary>
        public static VerificationMessage BuildMessage(string modelName, string databaseName, IEnumerable<TableVerification> failures)
        {
            var failed = failures.ToList();
            if (failed.Count == 0)
            {
                return new VerificationMessage { IsError = false, Message = string.Empty };
            }

            var message = new StringBuilder();
            message.AppendFormat("The model {0} does not match the database {1}:", modelName, databaseName);
            foreach (var table in failed)
            {
                message.AppendLine();
                if (table.TableMissing)
                {
                    message.AppendFormat("  table {0}.{1} is missing", table.Schema, table.Table);
                }
                else
                {
                    message.AppendFormat("  table {0}.{1} lacks the columns {2}", table.Schema, table.Table, string.Join(", ", table.MissingColumns));
                }
            }

            return new VerificationMessage { IsError = true, Message = message.ToString() };
        }
    }
}
