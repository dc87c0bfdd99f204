/*
 * Compares two DataSets table by table and records what differs in a DifferenceXMLSchema result.
 * For each table of the first DataSet that also exists by name in the second, rows are matched by
 * a primary-key filter when the table has a key, or by position when it has none. Unmatched
 * first-side rows become RowsDeleted entries, unmatched second-side rows become RowsAdded entries,
 * and matched pairs are checked column by column into Field entries. Each result row carries the
 * DataTableIndex of its table's header row, which is how the flat result tables relate to one
 * another. The result object belongs to the instance, so every call to GetDifference appends to
 * the same DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ElsaFen.LANDENEX.DifferenceEngine.Schema;
using System.Xml;
using System.Text;
using System.Globalization;

namespace ElsaFen.LANDENEX.DifferenceEngine
{
    /// <summary>
    /// Treats the first DataSet as the original and the second as the modified version.
    /// </summary>
    public class DataSetExtension : IDifferenceEngine
    {
        private readonly DataSet m_FirstDataSet;
        private readonly DataSet m_SecondDataSet;
        /// <summary>
        /// Scratch table rebuilt for each deleted row as an empty clone of the source table, so
        /// that one row can be serialized together with its schema.
        /// </summary>
        private DataTable m_DeletedRowInfoDataTable;
        /// <summary>
        /// Scratch table rebuilt for each added row in the same way as the deleted-row table.
        /// </summary>
        private DataTable m_AddedRowInfoDataTable;
        /// <summary>
        /// Collects every header, deleted, added and field row; it is created once per instance and
        /// never cleared.
        /// </summary>
        private readonly DifferenceXMLSchema m_DataSetDifference = new DifferenceXMLSchema();

        public DataSetExtension(DataSet firstDataSet, DataSet secondDataSet)
        {
            m_FirstDataSet = firstDataSet;
            m_SecondDataSet = secondDataSet;
            m_DeletedRowInfoDataTable = new DataTable();
            m_AddedRowInfoDataTable = new DataTable();
        }

        /// <summary>
        /// Returns the collected difference DataSet; if either input has no tables, nothing is
        /// added and the result comes back with no rows. Tables found only in the second DataSet
        /// are never visited, because iteration runs over the first DataSet alone.
        /// </summary>
        public DataSet GetDifference()
        {
            // 1-based position of the current table in the first DataSet; it is incremented for
            // every table, including ones absent from the second DataSet, so the indexes follow
            // the order of the DataTableHeader rows.
            int dataTableIndex = 0;
            try
            {
                if (m_FirstDataSet.Tables.Count > 0 && m_SecondDataSet.Tables.Count > 0)
                {
                    var dataSetHeaderRow = m_DataSetDifference.DataSetHeader.NewDataSetHeaderRow();
                    // One DataSet is compared per call, so the header index is fixed at 1 and
                    // every table header points back to it.
                    dataSetHeaderRow.DataSetIndex = 1;
                    dataSetHeaderRow.DataSetName = m_FirstDataSet.DataSetName;
                    m_DataSetDifference.DataSetHeader.Rows.Add(dataSetHeaderRow);

                    foreach (DataTable dataTable in m_FirstDataSet.Tables)
                    {
                        dataTableIndex++;
                        var dataTableHeaderRow = m_DataSetDifference.DataTableHeader.NewDataTableHeaderRow();
                        dataTableHeaderRow.DataTableIndex = dataTableIndex;
                        dataTableHeaderRow.DataSetIndex = 1;
                        dataTableHeaderRow.DataTableName = dataTable.TableName;
                        m_DataSetDifference.DataTableHeader.Rows.Add(dataTableHeaderRow);

                        DataColumn[] dataColumns = dataTable.PrimaryKey;
                        List<string> primaryKeyList = GetPrimaryKeyList(dataColumns);

                        // Tables are paired by name; a table missing from the second DataSet still
                        // gets a header row but no deleted, added or field rows.
                        if (m_SecondDataSet.Tables.Contains(dataTable.TableName))
                        {
                            var tableToCompare = m_SecondDataSet.Tables[dataTable.TableName];

                            // With a key, rows are matched by value whatever their order; without
                            // one, the else branch pairs rows by position.
                            if (primaryKeyList.Count > 0)
                            {
                                foreach (DataRow originalRow in dataTable.Rows)
                                {
                                    var filterationString = GetFilterationString(originalRow, primaryKeyList);
                                    // Select evaluates the key expression against the second
                                    // table, so each key column must exist there under the same
                                    // name.
                                    var matchingRows = tableToCompare.Select(filterationString);

                                    // No row with the same key in the second table means the row
                                    // was removed.
                                    if (matchingRows.Count() <= 0)
                                    {
                                        m_DeletedRowInfoDataTable = null;
                                        // Cloning copies the columns and constraints but no rows,
                                        // so the imported row is the only row written below.
                                        m_DeletedRowInfoDataTable = dataTable.Clone();
                                        m_DeletedRowInfoDataTable.ImportRow(originalRow);
                                        StringBuilder tempStringBuilder = new StringBuilder();
                                        XmlWriter xmlWriter = XmlWriter.Create(tempStringBuilder);
                                        // WriteSchema places the table schema ahead of the data,
                                        // so the stored fragment describes its own columns.
                                        m_DeletedRowInfoDataTable.WriteXml(xmlWriter, XmlWriteMode.WriteSchema);
                                        var xmlDocument = new XmlDocument();
                                        xmlDocument.LoadXml(tempStringBuilder.ToString());
                                        var rowsDeletedRow = m_DataSetDifference.RowsDeleted.NewRowsDeletedRow();
                                        rowsDeletedRow.DataTableIndex = dataTableIndex;
                                        // Taking the root element's OuterXml keeps only the
                                        // element markup and leaves out any XML declaration the
                                        // writer emitted.
                                        rowsDeletedRow.DeletedRowXML = xmlDocument.DocumentElement.OuterXml;
                                        m_DataSetDifference.RowsDeleted.Rows.Add(rowsDeletedRow);
                                    }
                                    else
                                    {
                                        // Only the first match is compared; with a unique primary
                                        // key there is at most one.
                                        AddMismatch(originalRow, matchingRows[0], dataTableIndex);
                                    }
                                }

                                // The second pass walks the second table and looks each key up in
                                // the first, so rows new in the second table are found; rows that
                                // match are not compared again here.
                                foreach (DataRow modifiedRow in tableToCompare.Rows)
                                {
                                    string filterationString = GetFilterationString(modifiedRow, primaryKeyList);
                                    var matchingRows = dataTable.Select(filterationString);

                                    if (matchingRows.Count() <= 0)
                                    {
                                        m_AddedRowInfoDataTable = null;
                                        // The clone comes from the first table, so the added row
                                        // is written in the first table's column layout.
                                        m_AddedRowInfoDataTable = dataTable.Clone();
                                        m_AddedRowInfoDataTable.ImportRow(modifiedRow);
                                        StringBuilder tempStringBuilder = new StringBuilder();
                                        XmlWriter xmlWriter = XmlWriter.Create(tempStringBuilder);
                                        m_AddedRowInfoDataTable.WriteXml(xmlWriter, XmlWriteMode.WriteSchema);
                                        var xmlDocument = new XmlDocument();
                                        xmlDocument.LoadXml(tempStringBuilder.ToString());
                                        var rowsAddedRow = m_DataSetDifference.RowsAdded.NewRowsAddedRow();
                                        rowsAddedRow.DataTableIndex = dataTableIndex;
                                        rowsAddedRow.AddedRowXML = xmlDocument.DocumentElement.OuterXml;
                                        m_DataSetDifference.RowsAdded.Rows.Add(rowsAddedRow);
                                    }
                                }
                            }
                            else
                            {
                                // Without a primary key, rows are paired by index: with 3 rows on
                                // the left and 2 on the right, indexes 0 and 1 are compared and
                                // index 2 is recorded as deleted; with 2 and 4, indexes 2 and 3
                                // are recorded as added.
                                var originalRows = new DataRow[dataTable.Rows.Count];
                                var modifiedRows = new DataRow[tableToCompare.Rows.Count];
                                dataTable.Rows.CopyTo(originalRows, 0);
                                tableToCompare.Rows.CopyTo(modifiedRows, 0);

                                for (int index = 0; index <= originalRows.Count() - 1; index++)
                                {
                                    // Only indexes present in both tables are compared; the rest
                                    // fall to the deleted branch.
                                    if (index <= modifiedRows.Count() - 1)
                                    {
                                        AddMismatch(originalRows[index], modifiedRows[index], dataTableIndex);
                                    }
                                    else
                                    {
                                        m_DeletedRowInfoDataTable = null;
                                        m_DeletedRowInfoDataTable = dataTable.Clone();
                                        m_DeletedRowInfoDataTable.ImportRow(originalRows[index]);
                                        StringBuilder tempStringBuilder = new StringBuilder();
                                        XmlWriter xmlWriter = XmlWriter.Create(tempStringBuilder);
                                        m_DeletedRowInfoDataTable.WriteXml(xmlWriter, XmlWriteMode.WriteSchema);
                                        var xmlDocument = new XmlDocument();
                                        xmlDocument.LoadXml(tempStringBuilder.ToString());
                                        var rowsDeletedRow = m_DataSetDifference.RowsDeleted.NewRowsDeletedRow();
                                        rowsDeletedRow.DataTableIndex = dataTableIndex;
                                        rowsDeletedRow.DeletedRowXML = xmlDocument.DocumentElement.OuterXml;
                                        m_DataSetDifference.RowsDeleted.Rows.Add(rowsDeletedRow);
                                    }
                                }

                                for (int index = 0; index <= modifiedRows.Count() - 1; index++)
                                {
                                    // Indexes beyond the first table's last row have no partner
                                    // and are recorded as added.
                                    if (index > originalRows.Count() - 1)
                                    {
                                        m_AddedRowInfoDataTable = null;
                                        m_AddedRowInfoDataTable = dataTable.Clone();
                                        m_AddedRowInfoDataTable.ImportRow(modifiedRows[index]);
                                        StringBuilder tempStringBuilder = new StringBuilder();
                                        XmlWriter xmlWriter = XmlWriter.Create(tempStringBuilder);
                                        m_AddedRowInfoDataTable.WriteXml(xmlWriter, XmlWriteMode.WriteSchema);
                                        var xmlDocument = new XmlDocument();
                                        xmlDocument.LoadXml(tempStringBuilder.ToString());
                                        var rowsAddedRow = m_DataSetDifference.RowsAdded.NewRowsAddedRow();
                                        rowsAddedRow.DataTableIndex = dataTableIndex;
                                        rowsAddedRow.AddedRowXML = xmlDocument.DocumentElement.OuterXml;
                                        m_DataSetDifference.RowsAdded.Rows.Add(rowsAddedRow);
                                    }
                                }
                            }
                        }


                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return m_DataSetDifference;
        }

        /// <summary>
        /// Builds a DataTable.Select expression that matches a row on all primary-key values joined
        /// with and. For keys Id (Int32) = 5 and Name (String) = O'Neil it yields [Id] = 5 and
        /// [Name] = 'O''Neil'.
        /// </summary>
        private string GetFilterationString(DataRow drModified, List<string> lstPrimaryKeys)
        {
            string filterationString = string.Empty;
            try
            {
                foreach (var str in lstPrimaryKeys)
                {
                    string strKeyValuePair = string.Empty;
                    // Brackets allow names with spaces or symbols; backslash and closing bracket
                    // are escaped, so a name such as a]b becomes [a\]b].
                    string columnExpression = "[" + str.Replace("\\", "\\\\").Replace("]", "\\]") + "]";
                    if (drModified[str] == DBNull.Value)
                    {
                        // DBNull cannot be matched with =, so a null key matches only rows where
                        // that column is null.
                        strKeyValuePair = columnExpression + " IS NULL";
                    }
                    else if (drModified.Table.Columns[str].DataType.Equals(typeof(System.String)))
                    {
                        // Single quotes inside the value are doubled so the literal is not cut
                        // short.
                        strKeyValuePair = columnExpression + " = '" + Convert.ToString(drModified[str]).Replace("'", "''") + "'";
                    }
                    else if (drModified.Table.Columns[str].DataType.Equals(typeof(System.DateTime)))
                    {
                        // Dates go between # delimiters in invariant ISO form with seven
                        // fractional digits, so the match does not depend on the current culture.
                        strKeyValuePair = columnExpression + " = #" + ((DateTime)drModified[str]).ToString("yyyy-MM-ddTHH:mm:ss.fffffff", CultureInfo.InvariantCulture) + "#";
                    }
                    else
                    {
                        // Other types, such as numbers, are written bare in invariant culture, so
                        // a decimal separator is always a point.
                        strKeyValuePair = columnExpression + " = " + Convert.ToString(drModified[str], CultureInfo.InvariantCulture) + "";
                    }
                    // The separator follows every key except the last; the check is by name, which
                    // works because the columns of one key have distinct names.
                    if (string.Compare(str, lstPrimaryKeys[lstPrimaryKeys.Count - 1]) != 0)
                    {
                        filterationString = filterationString + strKeyValuePair + " and ";
                    }
                    else
                    {
                        filterationString += strKeyValuePair;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return filterationString;
        }
        /// <summary>
        /// Returns the key column names in key order; an empty key array gives an empty list, which
        /// sends GetDifference to positional matching.
        /// </summary>
        private List<string> GetPrimaryKeyList(DataColumn[] dcPrimaryKeys)
        {
            List<string> lstPrimaryKeys = null;
            try
            {
                lstPrimaryKeys = new List<string>();
                foreach (DataColumn dc in dcPrimaryKeys)
                {
                    lstPrimaryKeys.Add(dc.ColumnName);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return lstPrimaryKeys;
        }
        /// <summary>
        /// Compares the two rows column by column over the first row's columns and adds one Field
        /// row per differing column; the second row must have each such column by name, or the
        /// indexer throws.
        /// </summary>
        private void AddMismatch(DataRow OriginalRow, DataRow ModifiedRow, int DataTableIndex)
        {
            try
            {
                foreach (DataColumn dc in OriginalRow.Table.Columns)
                {
                    // Values are compared as text, so DBNull and an empty string both render as
                    // empty and count as equal, and 1 held as Int32 equals 1 held as Int64.
                    if (string.Compare(OriginalRow[dc.ColumnName].ToString(), ModifiedRow[dc.ColumnName].ToString()) != 0)
                    {
                        var FieldRow = m_DataSetDifference.Field.NewFieldRow();
                        FieldRow.DataTableIndex = DataTableIndex;
                        FieldRow.DifferenceXML = GetColumnDataMismatchXML(dc.Table.TableName, dc.ColumnName, OriginalRow[dc.ColumnName].ToString(), ModifiedRow[dc.ColumnName].ToString());

                        m_DataSetDifference.Field.Rows.Add(FieldRow);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns a DataTable element holding TableName, ColumnName, OriginalValue and NewValue
        /// child elements in that order; XElement escapes special characters in the values.
        /// </summary>
        private string GetColumnDataMismatchXML(string tableName, string columnName, string originalValue, string newValue)
        {
            System.Xml.Linq.XElement element;
            try
            {
                element = new System.Xml.Linq.XElement("DataTable");
                element.Add(new System.Xml.Linq.XElement("TableName", tableName));
                element.Add(new System.Xml.Linq.XElement("ColumnName", columnName));
                element.Add(new System.Xml.Linq.XElement("OriginalValue", originalValue));
                element.Add(new System.Xml.Linq.XElement("NewValue", newValue));
            }
            catch (Exception)
            {
                throw;
            }

            return element.ToString();
        }
    }
}
