// Stand-in for the EntityFramework.Verify library (not served by any registry): reads which tables and
// columns the entity sets of an ObjectContext map to, from the .msl/.ssdl model files embedded beside
// the context (the mapping whose CdmEntityContainer is the context's class name).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace EntityFramework.Verify
{
    /// <summary>A table as the entity model maps it, with the columns the model uses.</summary>
    public class MappedTable
    {
        public string Schema { get; set; }
        public string Table { get; set; }
        public IList<string> Columns { get; set; }
    }

    public interface IEntityFrameworkRepository
    {
        IEnumerable<MappedTable> GetMappedTables();
    }

    public class EntityFrameworkTypeRepository<T> : IEntityFrameworkRepository where T : System.Data.Objects.ObjectContext
    {
        private readonly Assembly assembly;
        private readonly string containerName;

        public EntityFrameworkTypeRepository()
        {
            assembly = typeof(T).Assembly;
            containerName = typeof(T).Name;
        }

        public IEnumerable<MappedTable> GetMappedTables()
        {
            foreach (var mslName in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".msl", StringComparison.OrdinalIgnoreCase)))
            {
                var msl = Load(mslName);
                var containerMapping = msl.Root.Elements().FirstOrDefault(e => e.Name.LocalName == "EntityContainerMapping"
                    && (string)e.Attribute("CdmEntityContainer") == containerName);
                if (containerMapping == null)
                {
                    continue;
                }

                var ssdl = Load(mslName.Substring(0, mslName.Length - 4) + ".ssdl");
                var storeSets = ssdl.Root.Elements().Where(e => e.Name.LocalName == "EntityContainer")
                    .Where(e => (string)e.Attribute("Name") == (string)containerMapping.Attribute("StorageEntityContainer"))
                    .Elements().Where(e => e.Name.LocalName == "EntitySet")
                    .ToDictionary(e => (string)e.Attribute("Name"));

                var tables = new Dictionary<string, MappedTable>();
                foreach (var fragment in containerMapping.Descendants().Where(e => e.Name.LocalName == "MappingFragment" || e.Name.LocalName == "AssociationSetMapping"))
                {
                    var storeSetName = (string)fragment.Attribute("StoreEntitySet");
                    XElement storeSet;
                    if (storeSetName == null || !storeSets.TryGetValue(storeSetName, out storeSet))
                    {
                        throw new InvalidDataException(string.Format("The mapping {0} names the store entity set {1}, which its store model lacks.", mslName, storeSetName));
                    }

                    MappedTable table;
                    if (!tables.TryGetValue(storeSetName, out table))
                    {
                        table = new MappedTable
                        {
                            Schema = (string)storeSet.Attribute("Schema") ?? "dbo",
                            Table = (string)storeSet.Attribute("Table") ?? storeSetName,
                            Columns = new List<string>()
                        };
                        tables.Add(storeSetName, table);
                    }

                    foreach (var column in fragment.Descendants().Select(e => (string)e.Attribute("ColumnName")).Where(c => c != null))
                    {
                        if (!table.Columns.Contains(column, StringComparer.OrdinalIgnoreCase))
                        {
                            table.Columns.Add(column);
                        }
                    }
                }

                return tables.Values.ToList();
            }

            throw new InvalidOperationException(string.Format("No embedded mapping (.msl) of {0} maps the entity container {1}.", assembly.GetName().Name, containerName));
        }

        private XDocument Load(string resourceName)
        {
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    throw new InvalidOperationException(string.Format("{0} has no embedded resource {1}.", assembly.GetName().Name, resourceName));
                }

                return XDocument.Load(stream);
            }
        }
    }
}
