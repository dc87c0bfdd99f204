using System.Collections.Generic;

namespace ElsaFen.LANDENEX.DatabaseConnection.SqlInstanceFinder
{
    public interface ISqlInstanceFinder
    {
        /// <summary>
        /// Finds SQL Server instances.
        /// </summary>
        /// <returns>The instances, as data source names.</returns>
        IEnumerable<string> FindInstances();
    }
}
