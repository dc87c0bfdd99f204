/*
 * Defines the result of a difference as a typed DataSet with five fixed tables: a data set header,
 * table headers, deleted rows, added rows and changed fields, where each row or field entry is
 * stored as an XML string. TypedTable gives each table its columns and makes the table create its
 * own row class. The properties on the data set fetch each table by name and cast it.
 * DataTableIndex is the column shared by the table header and the three detail tables, and
 * DataSetIndex is shared by the two header tables.
 */
using System;
using System.Data;

namespace ElsaFen.LANDENEX.DifferenceEngine.Schema
{
    /// <summary>
    /// Typed DataSet holding the result of a difference: the compared data set, its tables,
    /// the rows deleted/added per table and one XML entry per changed field.
    /// </summary>
    public class DifferenceXMLSchema : DataSet
    {
        public DifferenceXMLSchema()
        {
            // The tables are added under the names the accessor properties look up; renaming one
            // here without its accessor makes that accessor return null.
            DataSetName = "DifferenceXMLSchema";
            Tables.Add(new DataSetHeaderDataTable());
            Tables.Add(new DataTableHeaderDataTable());
            Tables.Add(new RowsDeletedDataTable());
            Tables.Add(new RowsAddedDataTable());
            Tables.Add(new FieldDataTable());
        }

        /// <summary>
        /// Each accessor looks the table up by name on every call, so it returns whatever table
        /// currently has that name in Tables.
        /// </summary>
        public DataSetHeaderDataTable DataSetHeader => (DataSetHeaderDataTable)Tables["DataSetHeader"];
        public DataTableHeaderDataTable DataTableHeader => (DataTableHeaderDataTable)Tables["DataTableHeader"];
        public RowsDeletedDataTable RowsDeleted => (RowsDeletedDataTable)Tables["RowsDeleted"];
        public RowsAddedDataTable RowsAdded => (RowsAddedDataTable)Tables["RowsAdded"];
        public FieldDataTable Field => (FieldDataTable)Tables["Field"];

        public abstract class TypedTable<TRow> : DataTable where TRow : DataRow
        {
            /// <summary>
            /// Columns are created in the order the tuples are passed, which is the order
            /// positional indexing and ItemArray use.
            /// </summary>
            protected TypedTable(string tableName, params (string Name, Type Type)[] columns) : base(tableName)
            {
                foreach (var column in columns)
                {
                    Columns.Add(column.Name, column.Type);
                }
            }

            /// <summary>
            /// The cast succeeds because NewRow builds its row through each concrete table's
            /// NewRowFromBuilder override.
            /// </summary>
            protected TRow NewTypedRow() => (TRow)NewRow();

            /// <summary>
            /// Reporting the typed row class tells DataTable which row class this table holds.
            /// </summary>
            protected override Type GetRowType() => typeof(TRow);
        }

        public class DataSetHeaderDataTable : TypedTable<DataSetHeaderRow>
        {
            public DataSetHeaderDataTable() : base("DataSetHeader", ("DataSetIndex", typeof(int)), ("DataSetName", typeof(string))) { }
            public DataSetHeaderRow NewDataSetHeaderRow() => NewTypedRow();
            /// <summary>
            /// CreateInstance returns the typed table, so Clone and Copy of a table keep its typed
            /// class and row class.
            /// </summary>
            protected override DataTable CreateInstance() => new DataSetHeaderDataTable();
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new DataSetHeaderRow(builder);
        }

        public class DataTableHeaderDataTable : TypedTable<DataTableHeaderRow>
        {
            /// <summary>
            /// A table header carries its own DataTableIndex plus a DataSetIndex, the column it
            /// shares with DataSetHeader.
            /// </summary>
            public DataTableHeaderDataTable() : base("DataTableHeader", ("DataTableIndex", typeof(int)), ("DataSetIndex", typeof(int)), ("DataTableName", typeof(string))) { }
            public DataTableHeaderRow NewDataTableHeaderRow() => NewTypedRow();
            protected override DataTable CreateInstance() => new DataTableHeaderDataTable();
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new DataTableHeaderRow(builder);
        }

        public class RowsDeletedDataTable : TypedTable<RowsDeletedRow>
        {
            /// <summary>
            /// A removed row is kept as XML text in DeletedRowXML, tagged with the index of its
            /// table.
            /// </summary>
            public RowsDeletedDataTable() : base("RowsDeleted", ("DataTableIndex", typeof(int)), ("DeletedRowXML", typeof(string))) { }
            public RowsDeletedRow NewRowsDeletedRow() => NewTypedRow();
            protected override DataTable CreateInstance() => new RowsDeletedDataTable();
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new RowsDeletedRow(builder);
        }

        public class RowsAddedDataTable : TypedTable<RowsAddedRow>
        {
            /// <summary>
            /// An added row is kept as XML text in AddedRowXML, tagged the same way.
            /// </summary>
            public RowsAddedDataTable() : base("RowsAdded", ("DataTableIndex", typeof(int)), ("AddedRowXML", typeof(string))) { }
            public RowsAddedRow NewRowsAddedRow() => NewTypedRow();
            protected override DataTable CreateInstance() => new RowsAddedDataTable();
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new RowsAddedRow(builder);
        }

        public class FieldDataTable : TypedTable<FieldRow>
        {
            /// <summary>
            /// DifferenceXML holds one changed field as XML text, of the form CompareObjects parses
            /// for MemberName or ColumnName, OriginalValue and NewValue.
            /// </summary>
            public FieldDataTable() : base("Field", ("DataTableIndex", typeof(int)), ("DifferenceXML", typeof(string))) { }
            public FieldRow NewFieldRow() => NewTypedRow();
            protected override DataTable CreateInstance() => new FieldDataTable();
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new FieldRow(builder);
        }

        public class DataSetHeaderRow : DataRow
        {
            internal DataSetHeaderRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// The int getters cast the cell directly, so reading DataSetIndex before it is set
            /// throws, because the cell still holds DBNull.
            /// </summary>
            public int DataSetIndex { get => (int)this["DataSetIndex"]; set => this["DataSetIndex"] = value; }
            /// <summary>
            /// String getters use as, so an unset or DBNull cell reads as null instead of throwing.
            /// </summary>
            public string DataSetName { get => this["DataSetName"] as string; set => this["DataSetName"] = value; }
        }

        public class DataTableHeaderRow : DataRow
        {
            internal DataTableHeaderRow(DataRowBuilder builder) : base(builder) { }
            public int DataTableIndex { get => (int)this["DataTableIndex"]; set => this["DataTableIndex"] = value; }
            public int DataSetIndex { get => (int)this["DataSetIndex"]; set => this["DataSetIndex"] = value; }
            public string DataTableName { get => this["DataTableName"] as string; set => this["DataTableName"] = value; }
        }

        public class RowsDeletedRow : DataRow
        {
            internal RowsDeletedRow(DataRowBuilder builder) : base(builder) { }
            public int DataTableIndex { get => (int)this["DataTableIndex"]; set => this["DataTableIndex"] = value; }
            public string DeletedRowXML { get => this["DeletedRowXML"] as string; set => this["DeletedRowXML"] = value; }
        }

        public class RowsAddedRow : DataRow
        {
            internal RowsAddedRow(DataRowBuilder builder) : base(builder) { }
            public int DataTableIndex { get => (int)this["DataTableIndex"]; set => this["DataTableIndex"] = value; }
            public string AddedRowXML { get => this["AddedRowXML"] as string; set => this["AddedRowXML"] = value; }
        }

        public class FieldRow : DataRow
        {
            internal FieldRow(DataRowBuilder builder) : base(builder) { }
            public int DataTableIndex { get => (int)this["DataTableIndex"]; set => this["DataTableIndex"] = value; }
            public string DifferenceXML { get => this["DifferenceXML"] as string; set => this["DifferenceXML"] = value; }
        }
    }
}
