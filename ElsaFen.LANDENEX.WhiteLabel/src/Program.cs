/*
 * Command-line entry point of the white-label tool. It parses the options and prints usage,
 * exiting with 0 for help or -1 for parse errors. Otherwise it runs three steps in order: it
 * encrypts the configuration file for Path, replaces bracketed tokens in the installer script
 * given by Installer, and copies image, icon and license files from the configuration folder over
 * same-named files under Path.
 */
using Plossum.CommandLine;
using System;
using System.Text.RegularExpressions;

namespace ElsaFen.LANDENEX.WhiteLabel
{
    [CommandLineManager(ApplicationName = "WhiteLabel", EnabledOptionStyles = OptionStyles.LongUnix | OptionStyles.Group | OptionStyles.File)]
    [CommandLineOptionGroup("commands", Name = "Commands", Require = OptionGroupRequirement.None)]
    [CommandLineOptionGroup("options", Name = "Options")]
    internal class WhiteLabelProgramOptions
    {
        [CommandLineOption(Name = "h", Aliases = "help", Description = "Shows this help text", GroupId = "commands")]
        public bool Help { get; set; }

        /// <summary>
        /// MinOccurs and MaxOccurs of 1 make this option required exactly once; the same holds for
        /// the installer path.
        /// </summary>
        [CommandLineOption(Name = "p", Aliases = "path", Description = "Specify the path where text and image needs to be replaced", MinOccurs = 1, MaxOccurs = 1)]
        public string Path { get; set; }

        [CommandLineOption(Name = "i", Aliases = "nsi", Description = "Specify the path of the nsi file where text needs to be replaced", MinOccurs = 1, MaxOccurs = 1)]
        public string Installer { get; set; }
    }

    internal static class Program
    {
        private static WhiteLabelProgramOptions Options { get; set; }

        private static int Main()
        {
            Options = new WhiteLabelProgramOptions();
            var parser = new CommandLineParser(Options);
            parser.Parse();

            // Help is tested before errors, so -h alone prints usage even though the required
            // options are then missing.
            if (Options.Help)
            {
                Console.WriteLine(parser.UsageInfo.ToString(78, false));
                return 0;
            }

            if (parser.HasErrors)
            {
                Console.WriteLine(parser.UsageInfo.ToString(78, true));
                return -1;
            }

            Console.WriteLine("Whitelabel executing.");
            Configuration.EncryptConfigurationFile(Options.Path);
            Replacer.ReplaceTextAtPreCompilation(Options.Installer);

            Replacer.ReplaceFilesAtPreCompilation(Options.Path,
                new Regex("(.jpg|.png|.ico)$", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase),
                new Regex("^license(.[A-Za-z]{2}.rtf|.rtf)", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase));

            return 0;
        }
    }
}
