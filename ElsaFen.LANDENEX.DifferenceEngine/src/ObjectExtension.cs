/*
 * Compares two objects of the same type through reflection and records each differing public field
 * or readable property as a Field row in a DifferenceXMLSchema. GetDifference builds a fresh
 * result with one DataSet header and one table header, both indexed 1, then walks the first
 * object's members, and AddRow with GetObjectDifferenceXML turns each difference into an XML
 * fragment. Values are compared with object.Equals, so reference-type members without their own
 * Equals are reported whenever the two instances differ, even when their contents match.
 */
using System;
using System.Data;
using System.Reflection;
using ElsaFen.LANDENEX.DifferenceEngine.Schema;
using System.Xml;

namespace ElsaFen.LANDENEX.DifferenceEngine
{
    public class ObjectExtension<T> : IDifferenceEngine
    {
        private DifferenceXMLSchema m_DataSetDifference;
        private readonly T m_FirstObject;
        private readonly T m_SecondObject;

        public ObjectExtension(T firstObject, T secondObject) {
            m_FirstObject = firstObject;
            m_SecondObject = secondObject;
        }

        public DataSet GetDifference() {
            try
            {
                // A new result is built on each call, so repeated calls do not pile up rows.
                m_DataSetDifference = new DifferenceXMLSchema();

                var dataSetHeaderRow = m_DataSetDifference.DataSetHeader.NewDataSetHeaderRow();
                dataSetHeaderRow.DataSetIndex = 1;
                dataSetHeaderRow.DataSetName = string.Empty;
                m_DataSetDifference.DataSetHeader.Rows.Add(dataSetHeaderRow);

                var dataTableHeaderRow = m_DataSetDifference.DataTableHeader.NewDataTableHeaderRow();
                dataTableHeaderRow.DataTableIndex = 1;
                dataTableHeaderRow.DataSetIndex = 1;
                dataTableHeaderRow.DataTableName = string.Empty;
                m_DataSetDifference.DataTableHeader.Rows.Add(dataTableHeaderRow);


                // GetMembers with no flags lists public members only, static ones included; the
                // second object is read through the same FieldInfo and PropertyInfo, so it must be
                // of the first object's type.
                foreach (MemberInfo member in m_FirstObject.GetType().GetMembers())
                {
                    if (member.MemberType == MemberTypes.Field)
                    {
                        FieldInfo field = (FieldInfo)member;
                        object firstFieldObject = field.GetValue(m_FirstObject);
                        object secondFieldObject = field.GetValue(m_SecondObject);

                        if (!object.Equals(firstFieldObject, secondFieldObject))
                        {
                            AddRow(field.Name, firstFieldObject, secondFieldObject);
                        }
                    }
                    else if (member.MemberType == MemberTypes.Property)
                    {
                        PropertyInfo firstProperty = (PropertyInfo)member;

                        // Indexers need arguments, so properties whose getter takes parameters are
                        // skipped, as are write-only properties.
                        if (firstProperty.CanRead && firstProperty.GetGetMethod().GetParameters().Length == 0)
                        {
                            object firstProperyObject = firstProperty.GetValue(m_FirstObject, null);
                            object secondPropertyObject = firstProperty.GetValue(m_SecondObject, null);
                            if (!object.Equals(firstProperyObject, secondPropertyObject))
                            {
                                AddRow(firstProperty.Name, firstProperyObject, secondPropertyObject);
                            }
                        }
                    }
                }
                return m_DataSetDifference;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region supporting function
        private void AddRow(string member, object firstObjectValue, object secondObjectValue)
        {
            try
            {
                var FieldRow = m_DataSetDifference.Field.NewFieldRow();
                FieldRow.DataTableIndex = 1;
                // Convert.ToString turns null into an empty string, so a null on one side and an
                // empty string on the other still produce a row, but both show the same text.
                FieldRow.DifferenceXML = GetObjectDifferenceXML(member, Convert.ToString(firstObjectValue), Convert.ToString(secondObjectValue));
                m_DataSetDifference.Field.Rows.Add(FieldRow);
            }
            catch (Exception)
            {
                throw;
            }
        }
        private string GetObjectDifferenceXML(string memberName, string originalValue, string newValue)
        {
            System.Xml.Linq.XElement element;
            try
            {
                element = new System.Xml.Linq.XElement("DataTable");
                // ObjectName is the first object's ToString, which for types that do not override
                // it is the full type name.
                element.Add(new System.Xml.Linq.XElement("ObjectName", m_FirstObject.ToString()));
                element.Add(new System.Xml.Linq.XElement("MemberName", memberName));
                element.Add(new System.Xml.Linq.XElement("OriginalValue", originalValue));
                element.Add(new System.Xml.Linq.XElement("NewValue", newValue));
            }
            catch (Exception)
            {
                throw;
            }

            return element.ToString();
        }
        #endregion
    }
}
