/*
 * Checks that DifferenceEngine compares two objects or two DataSets and returns the changes as a
 * DifferenceXMLSchema, and that CompareObjects lists changed members as XML attributes. The nested
 * classes are the objects being compared. Study builds a one-table DataSet with an optional key.
 * Fields and RowXml read the XML text back out of the result tables so each test can assert on
 * parsed elements. Changed values land in the Field table, unmatched rows in RowsAdded and
 * RowsDeleted, and set and table names in the header tables.
 */
using System.Data;
using System.Linq;
using System.Xml.Linq;
using ElsaFen.LANDENEX.DifferenceEngine;
using ElsaFen.LANDENEX.DifferenceEngine.Schema;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.DifferenceEngine
{
    public class DifferenceEngineTests
    {
        /// <summary>
        /// Comment is a public field rather than a property, so the first test shows that fields
        /// are compared as well as properties.
        /// </summary>
        public class Reading
        {
            public string Comment;
            public int Systolic { get; set; }
            public int Diastolic { get; set; }
            public override string ToString() => "Reading";
        }

        public class Doctor
        {
            public string Name { get; set; }
            /// <summary>
            /// Notes starts as an empty list on every instance, so two fresh doctors differ only in
            /// Name.
            /// </summary>
            public System.Collections.Generic.List<string> Notes { get; set; } = new System.Collections.Generic.List<string>();
        }

        /// <summary>
        /// Builds a DataSet named Study with one Readings table of Id, Name and Sys. withKey makes
        /// Id the primary key, and the tests below show rows are then matched by key instead of by
        /// position.
        /// </summary>
        private static DataSet Study(bool withKey, params (int Id, string Name, int Sys)[] rows)
        {
            var dataSet = new DataSet("Study");
            var table = dataSet.Tables.Add("Readings");
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Sys", typeof(int));
            if (withKey)
            {
                table.PrimaryKey = new[] { table.Columns["Id"] };
            }
            foreach (var row in rows)
            {
                table.Rows.Add(row.Id, row.Name, row.Sys);
            }
            return dataSet;
        }

        /// <summary>
        /// Parses each Field row's DifferenceXML text into an element. Row order follows the result
        /// table, so callers either sort the elements or use Single.
        /// </summary>
        private static XElement[] Fields(DataSet difference) =>
            difference.Tables["Field"].Rows.Cast<DataRow>().Select(r => XElement.Parse((string)r["DifferenceXML"])).ToArray();

        private static string[] RowXml(DataSet difference, string table, string column) =>
            difference.Tables[table].Rows.Cast<DataRow>().Select(r => (string)r[column]).ToArray();

        [Fact]
        public void Two_objects_give_one_field_entry_per_changed_member()
        {
            var before = new Reading { Comment = "ok", Systolic = 120, Diastolic = 80 };
            var after = new Reading { Comment = "moved", Systolic = 135, Diastolic = 80 };

            DataSet difference = new DifferenceEngine<Reading>(before, after).GetDifference();

            Assert.IsType<DifferenceXMLSchema>(difference);
            // Sorted by member name so the test does not depend on the order members are visited.
            // Diastolic is equal on both sides and must not appear.
            var fields = Fields(difference).OrderBy(f => (string)f.Element("MemberName")).ToArray();
            Assert.Equal(new[] { "Comment", "Systolic" }, fields.Select(f => (string)f.Element("MemberName")));
            Assert.Equal(new[] { "ok", "120" }, fields.Select(f => (string)f.Element("OriginalValue")));
            Assert.Equal(new[] { "moved", "135" }, fields.Select(f => (string)f.Element("NewValue")));
            Assert.All(fields, f => Assert.Equal("Reading", (string)f.Element("ObjectName")));
            Assert.Equal(1, difference.Tables["DataTableHeader"].Rows.Count);
        }

        [Fact]
        public void Two_data_sets_give_changed_fields_and_added_and_deleted_rows_by_key()
        {
            var first = Study(true, (1, "a", 120), (2, "b", 130), (3, "c", 140));
            // The rows arrive in another order. By Id, row 3 changes Sys from 140 to 141, row 2 is
            // gone, row 4 is new and row 1 is unchanged. A positional comparison would report
            // different changes.
            var second = Study(true, (3, "c", 141), (1, "a", 120), (4, "d", 150));

            var difference = (DifferenceXMLSchema)new DifferenceEngine<DataSet>(first, second).GetDifference();

            Assert.Equal("Study", difference.DataSetHeader.Rows[0]["DataSetName"]);
            Assert.Equal("Readings", difference.DataTableHeader.Rows[0]["DataTableName"]);
            var field = Fields(difference).Single();
            // The child elements in document order are the table name, the column, the old value
            // and the new value.
            Assert.Equal(new[] { "Readings", "Sys", "140", "141" }, field.Elements().Select(e => e.Value));
            var deleted = XElement.Parse(RowXml(difference, "RowsDeleted", "DeletedRowXML").Single());
            Assert.Equal("b", deleted.Descendants("Name").Single().Value);
            var added = XElement.Parse(RowXml(difference, "RowsAdded", "AddedRowXML").Single());
            Assert.Equal("4", added.Descendants("Id").Single().Value);
            // The added row points to its table through DataTableIndex, which is expected to be 1
            // here.
            Assert.Equal(1, difference.RowsAdded.Rows[0]["DataTableIndex"]);
        }

        [Theory]
        [InlineData(2, 3, 0, 1)]
        [InlineData(3, 2, 1, 0)]
        [InlineData(2, 2, 0, 0)]
        public void Tables_without_key_are_compared_row_by_row_in_order(int firstRows, int secondRows, int deleted, int added)
        {
            var rows = new[] { (1, "a", 120), (2, "b", 130), (3, "c", 140) };
            var second = rows.Take(secondRows).ToArray();
            // Row index 1 changes Sys to 999 in every case, and the row counts decide the adds and
            // deletes. For example, 2 rows against 3 leaves the third row added, and 3 against 2
            // leaves it deleted.
            second[1] = (2, "b", 999);

            var difference = new DifferenceEngine<DataSet>(Study(false, rows.Take(firstRows).ToArray()), Study(false, second)).GetDifference();

            Assert.Equal("999", Fields(difference).Single().Element("NewValue").Value);
            Assert.Equal(deleted, difference.Tables["RowsDeleted"].Rows.Count);
            Assert.Equal(added, difference.Tables["RowsAdded"].Rows.Count);
        }

        [Fact]
        public void String_key_with_a_quote_matches_its_row()
        {
            // The key value holds an apostrophe and only City differs. The two rows must therefore
            // be matched as the same row, not reported as one deleted and one added.
            DataSet Names(string name)
            {
                var dataSet = new DataSet("Names");
                var table = dataSet.Tables.Add("Patients");
                table.Columns.Add("Last", typeof(string));
                table.Columns.Add("City", typeof(string));
                table.PrimaryKey = new[] { table.Columns["Last"] };
                table.Rows.Add("O'Brien", name);
                return dataSet;
            }

            var difference = new DifferenceEngine<DataSet>(Names("Cork"), Names("Dublin")).GetDifference();

            Assert.Equal("Dublin", Fields(difference).Single().Element("NewValue").Value);
            Assert.Equal(0, difference.Tables["RowsDeleted"].Rows.Count + difference.Tables["RowsAdded"].Rows.Count);
        }

        [Fact]
        public void Typed_data_sets_and_tables_missing_in_the_second_set_take_the_data_set_path()
        {
            var first = new DifferenceXMLSchema();
            first.Field.Rows.Add(1, "<a/>");
            var second = new DifferenceXMLSchema();
            second.Field.Rows.Add(1, "<b/>");
            // Removing RowsAdded from the second set leaves a table with no counterpart. The
            // comparison still completes and reports the Field change from <a/> to <b/>.
            second.Tables.Remove(second.RowsAdded);

            var difference = new DifferenceEngine<DifferenceXMLSchema>(first, second).GetDifference();

            Assert.Equal(5, difference.Tables["DataTableHeader"].Rows.Count);
            Assert.Equal("<b/>", Fields(difference).Single().Element("NewValue").Value);
        }

        [Fact]
        public void Objects_of_different_runtime_types_give_no_difference()
        {
            object first = new Reading();
            object second = "text";

            // A Reading set against a string cannot be compared member by member, so the engine
            // returns null instead of an empty result.
            Assert.Null(new DifferenceEngine<object>(first, second).GetDifference());
        }

        [Fact]
        public void CompareObjects_lists_changed_members_as_audit_fields_and_skips_same_text()
        {
            // Notes is an empty list on both sides and must be skipped. Each Field element carries
            // the member name, the old value and the new value as attributes, in that order.
            XElement fields = new CompareObjects().GetDifferenceinXML(new Doctor { Name = "Kim" }, new Doctor { Name = "Lee" });

            var field = fields.Elements("Field").Single();
            Assert.Equal(new[] { "Name", "Kim", "Lee" }, field.Attributes().Select(a => a.Value));
        }
    }
}
