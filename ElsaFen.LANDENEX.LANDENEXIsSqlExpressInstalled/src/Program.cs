/*
 * Returns exit code 0 when LocalSqlInstanceFinder reports at least one instance and 1 when it
 * reports none, so callers can test the result.
 */
using System.Linq;

using ElsaFen.LANDENEX.DatabaseConnection.SqlInstanceFinder;

namespace ElsaFen.LANDENEX.LANDENEXIsSqlExpressInstalled.LANDENEXIsSqlExpressInstalled
{
    internal static class Program
    {
        public static int Main()
        {
            if (!new LocalSqlInstanceFinder().FindInstances().Any())
            {
                return 1;
            }
            return 0;
        }
    }
}
