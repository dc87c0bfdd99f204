/*
 * Tests the installer's helpers. These derive a BIN2 collation and rewrite encryption markers in
 * column definitions, turn white-label values and feature toggles into SQL parameters, rename
 * duplicate external patient IDs, map LCIDs to language codes, and check that the creation and
 * migration scripts lie where the installer reads them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ElsaFen.LANDENEX.LANDENEXDbInstaller;
using ElsaFen.LANDENEX.LANDENEXDbInstaller.Migrations;
using ElsaFen.LANDENEX.WhiteLabel;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.DbInstaller
{
    public class DbInstallerTests
    {
        /// <summary>
        /// The language part and any version number are kept, and the sensitivity flags are
        /// replaced with BIN2. For example, SQL_Latin1_General_CP1_CI_AS loses its SQL_ prefix and
        /// CP1 code page and becomes Latin1_General_BIN2, while Latin1_General_100_CI_AS_SC keeps
        /// _100_. SQL Server needs a BIN2 collation on string columns with deterministic
        /// encryption.
        /// </summary>
        [Theory]
        [InlineData("Latin1_General_CI_AS", "Latin1_General_BIN2")]
        [InlineData("SQL_Latin1_General_CP1_CI_AS", "Latin1_General_BIN2")]
        [InlineData("Latin1_General_100_CI_AS_SC", "Latin1_General_100_BIN2")]
        [InlineData("Chinese_PRC_CS_AS", "Chinese_PRC_BIN2")]
        [InlineData("Latin1_General_BIN", "Latin1_General_BIN2")]
        public void Bin2Collation_KeepsTheLanguageOfTheServerCollation(string collation, string expected)
        {
            Assert.Equal(expected, ColumnEncryptionReplacer.GetBin2Collation(collation));
        }

        [Theory]
        [InlineData(true, "[A] varchar(max) COLLATE Latin1_General_BIN2 ENCRYPTED WITH (COLUMN_ENCRYPTION_KEY = [CEK], ENCRYPTION_TYPE = DETERMINISTIC, ALGORITHM = 'AEAD_AES_256_CBC_HMAC_SHA_256') NULL")]
        [InlineData(false, "[A] varchar(max)  NULL")]
        public void EncryptionTag_BecomesTheClauseOnlyWhenEncrypting(bool encrypt, string expected)
        {
            Assert.Equal(expected, ColumnEncryptionReplacer.ReplaceEncryptionTag("[A] varchar(max) /*ENCRYPTED*/ NULL", encrypt, "SQL_Latin1_General_CP1_CI_AS"));
        }

        [Fact]
        public void SqlParameters_CarryEveryWhiteLabelValueAndFeature()
        {
            var values = new Dictionary<string, string> { { "Product", "P" }, { "HelpUrls_en-US", "http://h" }, { "Device", null } };
            var features = new FeaturesToggles { AASI = true, SpecialPeriodsLimits = 5 };

            // A hyphen in a key becomes an underscore in the parameter name ("HelpUrls_en-US"
            // becomes "@HelpUrls_en_US"). A null value becomes DBNull.Value. Features not set keep
            // their defaults, such as false for DoseReponse, and SpecialPeriodsLimits is sent as a
            // byte.
            var parameters = DatabaseManager.GetSqlParameters(values, features).ToDictionary(p => p.ParameterName, p => p.Value);

            Assert.Equal("P", parameters["@Product"]);
            Assert.Equal("http://h", parameters["@HelpUrls_en_US"]);
            Assert.Equal(DBNull.Value, parameters["@Device"]);
            Assert.Equal(true, parameters["@AASI"]);
            Assert.Equal(false, parameters["@DoseReponse"]);
            Assert.Equal((byte)5, parameters["@SpecialPeriodsLimits"]);
        }

        [Fact]
        public void ExternalPatientIds_GetTheFirstFreeSuffixIgnoringCase()
        {
            var patients = new[]
            {
                new PatientIdentity { PatientID = 1, ExternalPatientID = "A" },
                new PatientIdentity { PatientID = 2, ExternalPatientID = "a" },
                new PatientIdentity { PatientID = 3, ExternalPatientID = "a_1" },
                new PatientIdentity { PatientID = 4, ExternalPatientID = "B" },
            };

            // "A" and "a" clash because case is ignored. The suffix _1 is already taken by "a_1",
            // so "A" becomes "A_2", while "a" keeps its ID. Only the renamed row gets NeedsUpdate.
            UniqueExternalPatientID.MakeAllExternalPatientIDUnique(patients);

            Assert.Equal(new[] { "A_2", "a", "a_1", "B" }, patients.Select(p => p.ExternalPatientID));
            Assert.Equal(new[] { true, false, false, false }, patients.Select(p => p.NeedsUpdate));
        }

        [Theory]
        [InlineData("1031", "de-DE")]
        [InlineData("1046", "pt-BR")]
        [InlineData("9999", "en-US")]
        public void Lcid_MapsToLanguageCodeWithEnglishFallback(string lcid, string code)
        {
            // An LCID with no mapping, such as 9999, falls back to en-US.
            Assert.Equal(code, LanguageDefinition.MapLcidToLangCode(lcid).Code);
        }

        [Fact]
        public void Scripts_LieWhereTheInstallerReadsThem()
        {
            // The scripts are copied beside the installer assembly, in the output folder.
            string directory = Path.GetDirectoryName(typeof(DatabaseManager).Assembly.Location);

            foreach (var database in DatabaseManager.LANDENEXDatabaseNames)
            {
                Assert.True(File.Exists(Path.Combine(directory, "DatabaseCreationScripts", database, "CreateDatabase.sql")), database);
                string tables = File.ReadAllText(Path.Combine(directory, "DatabaseCreationScripts", database, "CreateTables.sql"));
                // Each table script must switch to its own database with USE before creating
                // tables.
                Assert.Contains("USE [" + database + "];", tables);
            }

            // Migrations run as one batch each, so they must not hold GO separators.
            var migrations = Directory.GetFiles(Path.Combine(directory, "Migrations", "Scripts"), "*.sql");
            // Adding or removing a migration script means changing this count.
            Assert.Equal(10, migrations.Length);
            // With Multiline, ^ and $ match at each line, so GO is caught only when it stands
            // alone on a line, in any case.
            Assert.All(migrations, file => Assert.DoesNotMatch(new Regex(@"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase), File.ReadAllText(file)));
        }
    }
}
