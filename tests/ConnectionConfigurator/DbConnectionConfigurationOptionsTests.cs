/*
 * Runs the connection configurator's options through the default parser of the CommandLine
 * library. It checks the defaults, values given explicitly, and which inputs produce a NotParsed
 * result.
 */
using CommandLine;
using ElsaFen.LANDENEX.LANDENEXConnectionConfigurator;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.ConnectionConfigurator
{
    // App.OnStartup (WPF, not under Mono) parses the arguments with this same call; a parse error
    // makes it shut down with exit code 2.
    public class DbConnectionConfigurationOptionsTests
    {
        private static ParserResult<DbConnectionConfigurationOptions> Parse(params string[] args) =>
            Parser.Default.ParseArguments<DbConnectionConfigurationOptions>(args);

        /// <summary>
        /// With no arguments, the defaults apply: LCID 1033, no remote search, and "Database". The
        /// -l, -r and -t options override them. The value of -t is read back through the
        /// WindowsAuthentication property.
        /// </summary>
        [Theory]
        [InlineData(new string[0], 1033, false, "Database")]
        [InlineData(new[] { "-l", "1036", "-r", "-t", "Instance" }, 1036, true, "Instance")]
        public void Arguments_set_language_remote_search_and_test_mode(string[] args, int lcid, bool remote, string testMode)
        {
            var options = Assert.IsType<Parsed<DbConnectionConfigurationOptions>>(Parse(args)).Value;

            Assert.Equal(lcid, options.LCID);
            Assert.Equal(remote, options.ShowRemoteInstances);
            Assert.Equal(testMode, options.WindowsAuthentication);
        }

        /// <summary>
        /// "English" cannot be read as the numeric LCID, and an option the type does not declare is
        /// rejected. Either case gives NotParsed rather than an exception.
        /// </summary>
        [Theory]
        [InlineData("-l", "English")]
        [InlineData("--unknown", "1")]
        public void Unreadable_or_unknown_arguments_are_parse_errors(string option, string value)
        {
            Assert.IsType<NotParsed<DbConnectionConfigurationOptions>>(Parse(option, value));
        }
    }
}
