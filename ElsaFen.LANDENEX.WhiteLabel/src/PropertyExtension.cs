/*
 * Flattens a Dictionary<CultureInfo, string> property into entries keyed by property name and
 * culture name, e.g. HelpUrls with de-DE becomes "HelpUrls_de-DE"; any other value type gives
 * null.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace ElsaFen.LANDENEX.WhiteLabel
{
    public static class PropertyExtension
    {
        public static Dictionary<string, string> ToDistinctLocalizedValues(this PropertyInfo p, object obj)
        {
            var dictionary = p.GetValue(obj, null) as Dictionary<CultureInfo, string>;
            if (dictionary == null)
            {
                return null;
            }

            return dictionary.ToDictionary(v => string.Format("{0}_{1}", p.Name, v.Key), v => v.Value);
        }
    }
}
