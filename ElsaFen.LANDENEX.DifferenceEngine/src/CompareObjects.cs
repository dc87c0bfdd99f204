/*
 * Turns the difference between two objects into a flat list of audit fields. GetDifferenceinXML
 * starts an empty Fields element and passes it to AddDifferences. AddDifferences runs the
 * difference engine on the pair and reads each changed member. It recurses into members that hold
 * plain objects and appends a Field for the rest, using MemberValue for the live values and
 * IsEmptyCollection to blank empty collections.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml.Linq;

namespace ElsaFen.LANDENEX.DifferenceEngine
{
    /// <summary>
    /// Compares two versions of an object through the difference engine and gives the
    /// changed members as audit fields: &lt;Fields&gt;&lt;Field Name OldValue NewValue/&gt;...&lt;/Fields&gt;.
    /// </summary>
    public class CompareObjects
    {
        public XElement GetDifferenceinXML<T>(T oldObject, T newObject)
        {
            var fields = new XElement("Fields");
            // If either object is null, no comparison runs and the empty Fields element is
            // returned.
            if (oldObject == null || newObject == null)
            {
                return fields;
            }

            AddDifferences(fields, string.Empty, oldObject, newObject);
            return fields;
        }

        /// <summary>
        /// Adds the changed members of two objects; members holding objects are compared member by member
        /// (named Member.Inner), and a null collection counts as an empty one.
        /// </summary>
        private static void AddDifferences(XElement fields, string prefix, object oldObject, object newObject)
        {
            DataSet difference = new DifferenceEngine<object>(oldObject, newObject).GetDifference();
            if (difference == null)
            {
                return;
            }

            // Each row's DifferenceXML holds one changed member; its name is taken from
            // MemberName, or from ColumnName when MemberName is absent.
            foreach (DataRow row in difference.Tables["Field"].Rows)
            {
                XElement change = XElement.Parse(Convert.ToString(row["DifferenceXML"]));
                string name = (string)(change.Element("MemberName") ?? change.Element("ColumnName"));
                object oldMember = MemberValue(oldObject, name), newMember = MemberValue(newObject, name);
                // Recursion example: Address changes from City A to City B, so name is Address,
                // the prefix becomes "Address." and the nested call adds Field
                // Name="Address.City". Strings, collections and value types are not recursed into
                // and become one field here.
                if (oldMember != null && newMember != null && !(oldMember is string) && !(oldMember is IEnumerable) && !oldMember.GetType().IsValueType)
                {
                    AddDifferences(fields, prefix + name + ".", oldMember, newMember);
                    continue;
                }

                string oldValue = IsEmptyCollection(oldMember) ? string.Empty : (string)change.Element("OriginalValue");
                string newValue = IsEmptyCollection(newMember) ? string.Empty : (string)change.Element("NewValue");
                // Ordinal comparison drops entries whose final text is equal, for example when
                // both sides are empty collections.
                if (string.CompareOrdinal(oldValue, newValue) != 0)
                {
                    fields.Add(new XElement("Field",
                        new XAttribute("Name", prefix + name),
                        new XAttribute("OldValue", oldValue),
                        new XAttribute("NewValue", newValue)));
                }
            }
        }

        private static object MemberValue(object obj, string name)
        {
            var property = obj.GetType().GetProperty(name);
            // Indexers are skipped; otherwise a public field of that name is tried, and null comes
            // back when neither exists.
            if (property != null && property.GetIndexParameters().Length == 0)
            {
                return property.GetValue(obj, null);
            }

            return obj.GetType().GetField(name)?.GetValue(obj);
        }

        private static bool IsEmptyCollection(object value)
        {
            return value is ICollection collection && collection.Count == 0;
        }
    }
}
