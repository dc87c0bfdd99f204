using System;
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
            if (oldObject == null || newObject == null)
            {
                return fields;
            }

            DataSet difference = new DifferenceEngine<T>(oldObject, newObject).GetDifference();
            if (difference == null)
            {
                return fields;
            }

            foreach (DataRow row in difference.Tables["Field"].Rows)
            {
                XElement change = XElement.Parse(Convert.ToString(row["DifferenceXML"]));
                string oldValue = (string)change.Element("OriginalValue");
                string newValue = (string)change.Element("NewValue");
                if (string.CompareOrdinal(oldValue, newValue) != 0)
                {
                    fields.Add(new XElement("Field",
                        new XAttribute("Name", (string)(change.Element("MemberName") ?? change.Element("ColumnName"))),
                        new XAttribute("OldValue", oldValue),
                        new XAttribute("NewValue", newValue)));
                }
            }

            return fields;
        }
    }
}
