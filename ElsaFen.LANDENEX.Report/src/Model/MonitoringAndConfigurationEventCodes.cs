/*
 * Builds a typed DataSet with a single table, ErrorCodes, that has two string columns. A caller
 * gets an empty row from NewErrorCodesRow, sets Column1 and Column2 through the typed row, and
 * adds it with AddErrorCodesRow. The table's overrides make DataTable create ErrorCodesRow
 * instances, which lets the indexer and NewErrorCodesRow cast rows to that type.
 */
using System;
using System.Data;

namespace ElsaFen.LANDENEX.Report.Model
{
    /// <summary>
    /// Data set of the monitor configuration page: the error, event and action codes laid out in two columns.
    /// </summary>
    [Serializable]
    public class MonitoringAndConfigurationEventCodes : DataSet
    {
        public MonitoringAndConfigurationEventCodes()
        {
            DataSetName = "MonitoringAndConfigurationEventCodes";
            ErrorCodes = new ErrorCodesDataTable();
            Tables.Add(ErrorCodes);
        }

        public ErrorCodesDataTable ErrorCodes { get; private set; }

        public class ErrorCodesDataTable : DataTable
        {
            public ErrorCodesDataTable() : base("ErrorCodes")
            {
                Columns.Add("Column1", typeof(string));
                Columns.Add("Column2", typeof(string));
            }

            public ErrorCodesRow this[int index]
            {
                get { return (ErrorCodesRow)Rows[index]; }
            }

            public ErrorCodesRow NewErrorCodesRow()
            {
                return (ErrorCodesRow)NewRow();
            }

            public void AddErrorCodesRow(ErrorCodesRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(ErrorCodesRow);
            }

            /// <summary>
            /// NewRow calls this builder hook, so every row the table creates is an ErrorCodesRow;
            /// without it the casts in NewErrorCodesRow and the indexer would throw
            /// InvalidCastException.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ErrorCodesRow(builder);
            }
        }

        public class ErrorCodesRow : DataRow
        {
            internal ErrorCodesRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Column1
            {
                // The 'as string' read returns null for a DBNull cell, such as a column never
                // assigned on a new row.
                get { return this["Column1"] as string; }
                set { this["Column1"] = value; }
            }

            public string Column2
            {
                get { return this["Column2"] as string; }
                set { this["Column2"] = value; }
            }
        }
    }
}
