/*
 * Lists SQL Server instances by joining the registry-based local list with the servers the network
 * enumerator reports. Duplicates are then dropped ignoring case, so a local instance that also
 * answers on the network appears once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Linq;

namespace ElsaFen.LANDENEX.DatabaseConnection.SqlInstanceFinder
{
    /// <summary>
    /// Finds the local SQL Server instances and also the ones other machines of the network announce.
    /// </summary>
    public class AllSqlInstanceFinder : ISqlInstanceFinder
    {
        public IEnumerable<string> FindInstances()
        {
            IEnumerable<string> remoteInstances = SqlDataSourceEnumerator.Instance.GetDataSources().Rows
                .Cast<DataRow>()
                .Select(ToDataSource);

            return new LocalSqlInstanceFinder().FindInstances()
                .Concat(remoteInstances)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        private static string ToDataSource(DataRow row)
        {
            string server = row["ServerName"] as string;
            string instance = row["InstanceName"] as string;

            // A row with no instance name is a default instance, named by the server alone;
            // otherwise the name is server\instance, e.g. PC1 and SQLEXPRESS give PC1\SQLEXPRESS.
            return string.IsNullOrEmpty(instance) ? server : server + @"\" + instance;
        }
    }
}
