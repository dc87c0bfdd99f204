/*
 * Checks the databases the installer's scripts create against what the code expects. One test
 * parses the CREATE TABLE and ALTER TABLE ADD statements from every table script and migration
 * into a set of database.table.column names. It compares that set with the properties of each
 * EntitySet in the embedded EF store models. The other tests extract the seed INSERT rows from the
 * table scripts with a regular expression. Each parsed row goes to the same readers the
 * application uses (UserParameter, ConfigurationContainerBuilder, a DataSet) or is checked for the
 * values and columns those readers need.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using ElsaFen.LANDENEX.AuditTrail;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.LANDENEXDbInstaller;
using ElsaFen.LANDENEX.Schemas;
using ElsaFen.LANDENEX.ViewModelHelper;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.DbInstaller
{
    /// <summary>
    /// The databases the installer's scripts make, read beside the EF store models and the code that reads the seed rows.
    /// </summary>
    public class InstallerSeedTests
    {
        /// <summary>
        /// The output folder of the installer assembly, where the scripts are copied.
        /// </summary>
        private static readonly string Output = Path.GetDirectoryName(typeof(DatabaseManager).Assembly.Location);

        private static string TableScript(string database) =>
            File.ReadAllText(Path.Combine(Output, "DatabaseCreationScripts", database, "CreateTables.sql"));

        [Fact]
        public void ScriptsAndMigrations_MakeEveryTableAndColumnTheStoreModelsMap()
        {
            // Table scripts come first, then the migrations in file-name order. Because the result
            // is a set, the order does not change it.
            var scripts = DatabaseManager.LANDENEXDatabaseNames.Select(TableScript)
                .Concat(Directory.GetFiles(Path.Combine(Output, "Migrations", "Scripts"), "*.sql").OrderBy(f => f).Select(File.ReadAllText));
            var made = new SortedSet<string>();
            foreach (var script in scripts)
            {
                // Both values are reset for each script, so a USE statement does not carry over
                // into the next script.
                string database = null, table = null;
                // The regular expressions below are not anchored at the end, so a trailing
                // carriage return from CRLF lines does not stop a match.
                foreach (var line in script.Split('\n'))
                {
                    Match m;
                    // USE sets the current database. CREATE TABLE opens a table, named by its own
                    // database prefix or else the current database. While a table is open, a line
                    // starting "[Name] type" adds a column, and a line starting ")" closes the
                    // table. ALTER TABLE ADD adds one column. For example, "CREATE TABLE
                    // [dbo].[Groups]" after "USE [LANDENEX];" opens "LANDENEX.Groups", and its
                    // "[Deleted] varchar…" line adds "LANDENEX.Groups.Deleted".
                    if ((m = Regex.Match(line, @"^USE \[(\w+)\]")).Success) database = m.Groups[1].Value;
                    else if ((m = Regex.Match(line, @"CREATE TABLE (?:\[(\w+)\]\.)?\[dbo\]\.\[(\w+)\]")).Success) table = (m.Groups[1].Success ? m.Groups[1].Value : database) + "." + m.Groups[2].Value;
                    else if (table != null && (m = Regex.Match(line, @"^\s*\[(\w+)\] \w")).Success) made.Add(table + "." + m.Groups[1].Value);
                    else if (line.Trim().StartsWith(")")) table = null;
                    else if ((m = Regex.Match(line, @"ALTER TABLE (?:\[(\w+)\]\.)?\[dbo\]\.\[(\w+)\] ADD \[(\w+)\]")).Success)
                        made.Add((m.Groups[1].Success ? m.Groups[1].Value : database) + "." + m.Groups[2].Value + "." + m.Groups[3].Value);
                }
            }

            var mapped = new SortedSet<string>();
            foreach (var model in new[] { Tuple.Create("LANDENEX", typeof(LANDENEXEntities)), Tuple.Create("LANDENEXSys", typeof(LANDENEXSysEntities)), Tuple.Create("AuditTrail", typeof(AuditTrailEntities)) })
            {
                // Each model's SSDL is an embedded resource named "<database>Model.ssdl" in the
                // assembly of its context type. The namespace is taken from the root element, so
                // whichever SSDL schema namespace the file uses is matched.
                var ssdl = XDocument.Load(model.Item2.Assembly.GetManifestResourceStream(model.Item1 + "Model.ssdl"));
                XNamespace ns = ssdl.Root.Name.NamespaceName;
                var types = ssdl.Root.Elements(ns + "EntityType").ToDictionary(e => (string)e.Attribute("Name"));
                foreach (var set in ssdl.Root.Element(ns + "EntityContainer").Elements(ns + "EntitySet"))
                {
                    // An EntitySet refers to its type by a qualified name, and only the part after
                    // the last dot is used to look up the EntityType.
                    var type = types[((string)set.Attribute("EntityType")).Split('.').Last()];
                    foreach (var property in type.Elements(ns + "Property"))
                    {
                        // Each entry is the database, the EntitySet name and the property name, in
                        // the same form as the script-side entries.
                        mapped.Add(model.Item1 + "." + (string)set.Attribute("Name") + "." + (string)property.Attribute("Name"));
                    }
                }
            }

            // Comparing the two sorted lists fails on a column missing from either side, not just
            // from the scripts.
            Assert.Equal(mapped.ToList(), made.ToList());
            // [^;]* takes the Groups CREATE TABLE statement up to the first semicolon. Its Deleted
            // column must default to 'N'.
            Assert.Matches(@"\[Deleted\] varchar\(max\) NULL CONSTRAINT \[\w+\] DEFAULT \('N'\)", Regex.Match(TableScript("LANDENEX"), @"CREATE TABLE \[dbo\]\.\[Groups\][^;]*").Value);
        }

        private static List<Dictionary<string, string>> Rows(string database, string table)
        {
            // Matches INSERT INTO [dbo].[table] (columns) VALUES (…). Each value is a quoted or
            // N-quoted string with '' escapes, an integer, or GETUTCDATE(). A row using any other
            // value form is not matched. .NET keeps every capture of the repeated value group, and
            // Zip pairs them with the column names by position. The quotes and N prefix are then
            // stripped and '' is unescaped, so N'It''s' becomes It's. GETUTCDATE() stays as that
            // text.
            return Regex.Matches(TableScript(database), @"INSERT INTO \[dbo\]\.\[" + table + @"\] \(([^)]*)\)\s*VALUES \((?:(N?'(?:[^']|'')*'|\d+|GETUTCDATE\(\))(?:, )?)+\);")
                .Cast<Match>()
                .Select(m => Regex.Matches(m.Groups[1].Value, @"\[(\w+)\]").Cast<Match>().Select(c => c.Groups[1].Value)
                    .Zip(m.Groups[2].Captures.Cast<Capture>(), (column, value) => new { column, value = Regex.Replace(value.Value, "^N?'|'$", string.Empty).Replace("''", "'") })
                    .ToDictionary(c => c.column, c => c.value))
                .ToList();
        }

        /// <summary>
        /// ToDictionary throws on a repeated key, so this also requires each key to appear in only
        /// one seeded row.
        /// </summary>
        private static Dictionary<string, string> Inserted(string table, string key, string value) =>
            Rows("LANDENEXSys", table).ToDictionary(r => r[key], r => r[value]);

        [Fact]
        public void SeedRows_HoldWhatTheCodeReads()
        {
            var parameters = Inserted("SystemParameters", "SysParamKey", "ParamValue");
            var roles = Inserted("RoleHeader", "RoleID", "RoleName");

            // Read with First() by AuthEngine's constructor (login settings), ConfigurationDBContext (default and last configuration).
            Assert.False(UserParameter.ReadFromXml(parameters[new UserParameter().ParamKey]).AuthenticationRequired);
            // The last configuration in use starts out as the one named "Default".
            Assert.Equal("Default", parameters["PreviousConfig"]);
            foreach (var key in new[] { "Diagnostics", "ExtraInformation", "LastSelectedGroup", "LatestOpenedMonitorConfigurationTemplate" })
            {
                Assert.True(parameters.ContainsKey(key), key);
            }

            // The seeded "Default" parameter holds the whole default configuration as XML.
            var configuration = XElement.Parse(parameters["Default"]);
            var builder = new ConfigurationContainerBuilder();
            var display = configuration.Element(ConfigSection.Display.ToString());
            var comments = configuration.Element(ConfigSection.DiaryComments.ToString());
            display.Remove(); // Colours and comments are WPF types, which Mono lacks: both are read here as XmlSerializer reads them.
            comments.Remove();
            // The container passes itself to the builder during construction, which fills the
            // builder's Data and Report containers read below.
            new LANDENEXConfigurationContainer(configuration, new LANDENEXExportConfiguration(), builder);

            // ConfigurationDBContext names the configuration from its root; the Data tab's patient-file settings have a container to keep.
            Assert.Equal("Default", (string)configuration.Attribute("name"));
            Assert.NotNull(builder.DataContainer.DataPatientFilesContainer);
            var formats = builder.ReportContainer.ReportFormatContainer;
            // The selected report format must exist by name and open with a summary page.
            Assert.True(formats.ReportCollection.Single(f => f.Name == formats.SelectedReportFomatName).ReportPages.IsSummaryPage);
            // The Comment elements must follow DeviceDiaryComments names in declaration order.
            Assert.Equal(Enum.GetNames(typeof(DeviceDiaryComments)), comments.Element("CommentCollection").Elements("Comment").Select(c => (string)c.Attribute("CommentText")));
            var table = new[] { ColorLabel.SelectionBarText, ColorLabel.SelectionBarBackground, ColorLabel.SytolicText, ColorLabel.SystolicBackground, ColorLabel.DiastolicText, ColorLabel.DiastolicBackground };
            var graph = new[] { ColorLabel.sysBPLine, ColorLabel.diaBPLine, ColorLabel.ThresholdLine, ColorLabel.Threshold, ColorLabel.PressurePoints, ColorLabel.WhiteCoatPeriod, ColorLabel.EventMarker, ColorLabel.AboveThreshold, ColorLabel.BelowThreshold, ColorLabel.BrachialHeartRateLine, ColorLabel.MAPLine, ColorLabel.PPLine, ColorLabel.PPRLine, ColorLabel.CentralSysApplanationLine, ColorLabel.CentralDiaApplanationLine, ColorLabel.CentralPulsePressureApplanationLine };
            foreach (var list in new[] { Tuple.Create("DisplayTable", table), Tuple.Create("DisplayABPGraph", graph) })
            {
                var colors = display.Element(list.Item1).Element("ColorList").Elements("ColorContainer").ToList();
                // Labels must appear in exactly the order of the array, as the enum names spell
                // them.
                Assert.Equal(list.Item2.Select(l => l.ToString()), colors.Select(c => (string)c.Attribute("Label")));
                // The brachial and central colours, joined with a comma, must give eight
                // comma-separated values. Each must parse as a byte from 0 to 255, or byte.Parse
                // throws.
                Assert.All(colors, c => Assert.Equal(8, ((string)c.Attribute("BrachialColor") + "," + (string)c.Attribute("CentralColor")).Split(',').Select(byte.Parse).Count()));
            }

            // The DataSet ABPMStudyDBContext.GetBrachialStandardThresholds reads: <Standard>Awake/<Standard>Asleep with Sys and Dia.
            var thresholds = new DataSet();
            // XmlReadMode.Auto infers one DataTable per element name. Each table is named by
            // standard and period, and its first row holds Sys and Dia.
            thresholds.ReadXml(new XmlTextReader(new StringReader(parameters["BrachialThresholds"])), XmlReadMode.Auto);
            Assert.Equal(new[] { "135/85", "120/70", "135/85", "120/75", "135/85", "120/70" },
                new[] { "DefaultAwake", "DefaultAsleep", "JNC7AHAAwake", "JNC7AHAAsleep", "ESHAwake", "ESHAsleep" }.Select(t => thresholds.Tables[t].Rows[0]["Sys"] + "/" + thresholds.Tables[t].Rows[0]["Dia"]));

            // One role per name GetRoleID looks up; AWPV4 (role 1) is the administrator AuthEngine.IsAdminUser accepts.
            Assert.Equal(new[] { "1", "2", "3" }, roles.Keys.OrderBy(k => k));
            // Enum.Parse ignores case here, so the role name in the seed may differ in case from
            // Role.Administrative.
            Assert.Equal(Role.Administrative, (Role)Enum.Parse(typeof(Role), roles["1"], true));
            Assert.Equal("0", Inserted("RoleHeader", "RoleID", "IsInternal")["1"]);
            // Names are ordered ignoring case, so the order does not depend on capital letters.
            Assert.Equal(new[] { "Administrative", "APP_DEFAULT_ADMIN", "User" }, roles.Values.OrderBy(n => n, StringComparer.OrdinalIgnoreCase));
        }

        [Fact]
        public void GlobalThresholdRows_AreSeededAsTheStudyReadsThem()
        {
            // ABPMStudyDBContext.GetGlobalBrachialThreshold (IsGlobal == "Y") and GetGlobalCentralThreshold (IsGlobal true), which opening a study needs.
            var brachial = Rows("LANDENEX", "Thresholds").Single(r => r["IsGlobal"] == "Y");
            var central = Rows("LANDENEX", "CentralThresholds").Single(r => r["IsGlobal"] == "1");
            Assert.Equal(new[] { "135", "85", "120", "70", "130", "80" }, new[] { "AwakeSystolic", "AwakeDiastolic", "AsleepSystolic", "AsleepDiastolic", "OverallSystolic", "OverallDiastolic" }.Select(c => brachial[c]));
            // GlobalStandard must parse as the name of BrachialBPStandard.Default.
            Assert.True(Enum.TryParse(brachial["GlobalStandard"], out BrachialBPStandard standard) && standard == BrachialBPStandard.Default);
            Assert.Equal(new[] { "130", "130", "50", "50", "0", "0", "1" }, new[] { "CentralAwakeSystolic", "CentralAsleepSystolic", "CPPAwake", "CPPAsleep", "CAPAwake", "CAIXAwake", "IsAwakeActive" }.Select(c => central[c]));

            // Every column the server can't fill itself is given.
            foreach (var row in new[] { Tuple.Create("Thresholds", brachial), Tuple.Create("CentralThresholds", central) })
            {
                // The required columns are lines in that table's CREATE TABLE that end in NOT NULL
                // and have no IDENTITY or DEFAULT on the same line. For example, "[ID] int
                // IDENTITY(1,1) NOT NULL" is skipped.
                var required = Regex.Matches(Regex.Match(TableScript("LANDENEX"), @"CREATE TABLE \[dbo\]\.\[" + row.Item1 + @"\][^;]*").Value, @"^\s*\[(\w+)\] (?![^\n]*(IDENTITY|DEFAULT))[^\n]*NOT NULL", RegexOptions.Multiline)
                    .Cast<Match>().Select(m => m.Groups[1].Value);
                // Any required column left out of the seeded row remains after Except and fails
                // the test.
                Assert.Empty(required.Except(row.Item2.Keys));
            }
        }
    }
}
