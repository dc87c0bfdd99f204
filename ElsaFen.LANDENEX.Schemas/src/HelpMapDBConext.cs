/*
 * Reads every help-map row from the system database and copies each one into a HelpMap holding its
 * help ID, map ID and topic.
 */
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;
using System.Collections.Generic;
using System.Linq;

namespace ElsaFen.LANDENEX.Schemas
{
    public class HelpMapDBConext : IHelpMapDBContext
    {
        private LANDENEXSysEntities m_SysEntities;

        private readonly string m_ConnectionString;

        public HelpMapDBConext()
        {
             // Resolved once per instance and reused for every read.
             m_ConnectionString = ConnectionStringHelper.ConnectionString("LANDENEXSysModel", "LANDENEXSys");
        }

        public IEnumerable<HelpMap> GetHelpMap()
        {
            var helpMaps = new List<HelpMap>();
            // Each call opens a new context, which is disposed when the block ends while the field
            // still refers to it.
            using (m_SysEntities = new LANDENEXSysEntities(m_ConnectionString))
            {
                // ToList runs the query before disposal, so the returned list does not depend on
                // the context.
                var landenexHelpMaps = m_SysEntities.LANDENEXHelpMaps.ToList();
                helpMaps.AddRange(landenexHelpMaps.Select(landenexHelpMap => new HelpMap { HelpId = landenexHelpMap.HelpID, MapId = landenexHelpMap.MapID, Topic = landenexHelpMap.Topic }));
            }

            return helpMaps;
        }
    }
}
