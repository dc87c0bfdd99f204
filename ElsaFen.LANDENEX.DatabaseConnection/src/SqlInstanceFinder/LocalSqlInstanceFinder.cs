/*
 * Reads the instance names SQL Server registers under the local machine hive in both the 64- and
 * 32-bit registry views and turns each into a data source name on this machine. An instance seen
 * in both views is kept once, compared ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace ElsaFen.LANDENEX.DatabaseConnection.SqlInstanceFinder
{
    /// <summary>
    /// Finds the SQL Server instances installed on this machine: the ones SQL Server lists in the registry
    /// (both registry views, so that 32- and 64-bit instances are found).
    /// </summary>
    public class LocalSqlInstanceFinder : ISqlInstanceFinder
    {
        private const string InstanceNamesKey = @"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL";
        private const string DefaultInstanceName = "MSSQLSERVER";

        public IEnumerable<string> FindInstances()
        {
            var instances = new List<string>();

            foreach (RegistryView view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
            {
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                using (RegistryKey instanceNames = baseKey.OpenSubKey(InstanceNamesKey))
                {
                    // A view without the key adds nothing; if neither view has it, the result is
                    // an empty list.
                    if (instanceNames != null)
                    {
                        instances.AddRange(instanceNames.GetValueNames().Select(ToDataSource));
                    }
                }
            }

            return instances.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        private static string ToDataSource(string instanceName)
        {
            // The default instance is reached by the machine name alone, while a named one needs
            // machine\name, e.g. SQLEXPRESS on PC1 gives PC1\SQLEXPRESS.
            return string.Equals(instanceName, DefaultInstanceName, StringComparison.OrdinalIgnoreCase)
                ? Environment.MachineName
                : Environment.MachineName + @"\" + instanceName;
        }
    }
}
