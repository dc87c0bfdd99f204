/*
 * Round-trips DbConnectionConfiguration through the file at its static FilePath.
 * TempConfigurationFile redirects that path to a new temporary folder for the length of a using
 * block, then restores it. All tests that change the path belong to one xUnit collection, so they
 * never overwrite the shared static path at the same time.
 */
using System;
using System.IO;
using ElsaFen.LANDENEX.DatabaseConnection;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.DatabaseConnection
{
    /// <summary>Tests that point the static configuration file elsewhere share this collection, so they do not run at once.</summary>
    [CollectionDefinition(Name)]
    public class ConfigurationFileCollection
    {
        /// <summary>
        /// Both the CollectionDefinition attribute and the Collection attribute use this exact
        /// string to join the same collection.
        /// </summary>
        public const string Name = "DbConnectionConfiguration file";
    }

    /// <summary>Points the configuration file at a fresh temp folder for one test and puts the old path back afterwards.</summary>
    public sealed class TempConfigurationFile : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so the current path is captured
        /// before the constructor replaces it.
        /// </summary>
        private readonly string oldPath = DbConnectionConfiguration.FilePath;
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each instance gets its own
        /// folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "dbconf-" + Guid.NewGuid().ToString("N"));

        public TempConfigurationFile()
        {
            // The "sub" folder does not exist yet, so SaveToFile must create missing folders for a
            // save to succeed.
            DbConnectionConfiguration.FilePath = Path.Combine(folder, "sub", "DbConnectionConfiguration.xml");
        }

        public void Dispose()
        {
            DbConnectionConfiguration.FilePath = oldPath;
            // Folders are created only when a test saves, so the existence check avoids throwing.
            // The recursive delete removes the file along with the folders.
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }
    }

    [Collection(ConfigurationFileCollection.Name)]
    public class DbConnectionConfigurationTests
    {
        [Theory]
        [InlineData(DbAuthenticationMode.SqlAuthentication, "s3cret-Pw")]
        [InlineData(DbAuthenticationMode.WindowsAuthentication, null)]
        public void A_saved_configuration_reads_back_and_gives_the_matching_builder(DbAuthenticationMode mode, string password)
        {
            using (new TempConfigurationFile())
            {
                new DbConnectionConfiguration(@"HOST\SQLEXPRESS", mode, password).SaveToFile();

                var read = DbConnectionConfiguration.ReadFromFile();
                var builder = read.GetSqlConnectionStringBuilder();

                Assert.Equal(@"HOST\SQLEXPRESS", read.Instance);
                Assert.Equal(mode, read.AuthenticationMode);
                Assert.Equal(@"HOST\SQLEXPRESS", builder.DataSource);
                // Windows authentication gives IntegratedSecurity true with an empty UserID and
                // Password. SQL authentication gives the fixed SqlLogin user and the saved
                // password.
                Assert.Equal(password == null, builder.IntegratedSecurity);
                Assert.Equal(password == null ? "" : DbConnectionConfiguration.SqlLogin, builder.UserID);
                Assert.Equal(password ?? "", builder.Password);
            }
        }

        [Fact]
        public void The_password_is_not_kept_as_plain_text_in_the_file()
        {
            using (new TempConfigurationFile())
            {
                // Saved as SQLServerAuthenticationMode, but expected to read back as
                // SqlAuthentication.
                new DbConnectionConfiguration("HOST", DbAuthenticationMode.SQLServerAuthenticationMode, "s3cret-Pw").SaveToFile();

                // This only checks that the literal text does not appear anywhere in the file.
                Assert.DoesNotContain("s3cret-Pw", File.ReadAllText(DbConnectionConfiguration.FilePath));
                Assert.Equal(DbAuthenticationMode.SqlAuthentication, DbConnectionConfiguration.ReadFromFile().AuthenticationMode);
            }
        }

        [Fact]
        public void ReadFromFile_gives_null_without_a_file_and_after_DeleteFile()
        {
            using (new TempConfigurationFile())
            {
                // With no file present, ReadFromFile gives null and DeleteFile does not throw.
                Assert.Null(DbConnectionConfiguration.ReadFromFile());
                DbConnectionConfiguration.DeleteFile();

                new DbConnectionConfiguration("HOST", DbAuthenticationMode.WindowsAuthentication).SaveToFile();
                Assert.NotNull(DbConnectionConfiguration.ReadFromFile());

                DbConnectionConfiguration.DeleteFile();
                Assert.Null(DbConnectionConfiguration.ReadFromFile());
            }
        }
    }
}
