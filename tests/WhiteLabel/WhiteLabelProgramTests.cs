/*
 * Runs the built WhiteLabel executable under mono as a separate process against a throwaway folder
 * tree, then checks its exit code, console output and the files it leaves behind. Each test
 * instance gets its own temporary root: the constructor fills it with a copy of the tool's
 * config.json, with the LANDENEX value changed to BrandX, and a small installer script with
 * placeholders, and Dispose deletes it again. Brand passes that folder and script through --path
 * and --nsi, and Run captures both output streams so a failed assertion can show them.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using ElsaFen.LANDENEX.WhiteLabel;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.WhiteLabel
{
    /// <summary>Starts the WhiteLabel program with mono, as the README says, on folders made here.</summary>
    public class WhiteLabelProgramTests : IDisposable
    {
        /// <summary>
        /// The folder of the assembly that contains Replacer, from which the executable, its
        /// libraries and the shipped Configuration files are read.
        /// </summary>
        private static readonly string ToolDir = Path.GetDirectoryName(typeof(Replacer).Assembly.Location);
        /// <summary>
        /// A new GUID per instance keeps tests from sharing folders; xUnit makes one instance per
        /// test, so each test starts from fresh files.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "wl-" + Guid.NewGuid().ToString("N"));

        public WhiteLabelProgramTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "dir", "Configuration"));
            Directory.CreateDirectory(Path.Combine(root, "dir", "Images"));
            File.WriteAllText(Path.Combine(root, "dir", "Configuration", "config.json"),
                File.ReadAllText(Path.Combine(ToolDir, "Configuration", "config.json")).Replace("\"LANDENEX\"", "\"BrandX\""));
            // [Unknown] has no configuration value and must come through the run unchanged.
            File.WriteAllText(Path.Combine(root, "setup.nsi"), "!define PRODUCT \"[Product]\"\nHelp [HelpUrls_en-US] [Unknown]\n");
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        private static (int Code, string Output) Run(string exe, string args)
        {
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // Asks mono to map file paths case-insensitively for the child process.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(start))
            {
                // Both streams are joined into one string so assertions can search either one for
                // usage text and errors.
                var output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output);
            }
        }

        private (int Code, string Output) Brand(string exe)
        {
            return Run(exe, "--path \"" + Path.Combine(root, "dir") + "\" --nsi \"" + Path.Combine(root, "setup.nsi") + "\"");
        }

        private string Dir(params string[] parts) => Path.Combine(root, Path.Combine(parts));

        [Fact]
        public void Program_encrypts_the_configuration_fills_the_installer_and_replaces_the_branding_files()
        {
            File.WriteAllText(Dir("dir", "Images", "report.logo.JPG"), "old logo");
            File.WriteAllText(Dir("dir", "license.de.rtf"), "old licence");
            File.WriteAllText(Dir("dir", "Images", "config.json"), "not a branding file");
            File.WriteAllText(Dir("dir", "Images", "other.png"), "no copy in the tool");
            File.WriteAllText(Dir("dir", "Configuration", "device.logo.jpg"), "inside Configuration");

            var result = Brand(Path.Combine(ToolDir, "ElsaFen.LANDENEX.WhiteLabel.exe"));

            Assert.True(result.Code == 0, result.Output);
            var data = global::ElsaFen.LANDENEX.WhiteLabel.Configuration.Instance.Data;
            // The product and en-US help URL come from Configuration.Instance as this process
            // loads it, not from the BrandX copy under --path, and [Unknown] stays in place.
            Assert.Equal("!define PRODUCT \"" + data.Product + "\"\nHelp " + data.HelpUrls[new CultureInfo("en-US")] + " [Unknown]\n",
                File.ReadAllText(Dir("setup.nsi")));
            // The BrandX config.json is written next to itself as config.json.enc, and the plain
            // product name must not appear in its bytes.
            var encrypted = File.ReadAllBytes(Dir("dir", "Configuration", "config.json.enc"));
            Assert.NotEmpty(encrypted);
            Assert.DoesNotContain("BrandX", System.Text.Encoding.UTF8.GetString(encrypted));
            // A branding file is overwritten by the tool's copy of the same name, matched
            // regardless of case; files not named as branding, with no tool copy, or inside the
            // Configuration folder stay as they were.
            Assert.Equal(File.ReadAllBytes(Path.Combine(ToolDir, "Configuration", "report.logo.jpg")), File.ReadAllBytes(Dir("dir", "Images", "report.logo.JPG")));
            Assert.Equal(File.ReadAllText(Path.Combine(ToolDir, "Configuration", "license.de.rtf")), File.ReadAllText(Dir("dir", "license.de.rtf")));
            Assert.Equal("not a branding file", File.ReadAllText(Dir("dir", "Images", "config.json")));
            Assert.Equal("no copy in the tool", File.ReadAllText(Dir("dir", "Images", "other.png")));
            Assert.Equal("inside Configuration", File.ReadAllText(Dir("dir", "Configuration", "device.logo.jpg")));
        }

        [Fact]
        public void Encrypted_configuration_is_read_back_in_preference_to_the_plain_file()
        {
            // This first run produces the encrypted BrandX configuration that the copied tool
            // below reads.
            Assert.Equal(0, Brand(Path.Combine(ToolDir, "ElsaFen.LANDENEX.WhiteLabel.exe")).Code);
            // A copy of the tool whose Configuration folder holds the plain shipped file and the encrypted BrandX one.
            var tool = Dir("tool");
            Directory.CreateDirectory(Path.Combine(tool, "Configuration"));
            // The copy holds the executable, the two libraries beside it and the plain shipped
            // config.json, and then gets the BrandX config.json.enc as well.
            foreach (var file in new[] { "ElsaFen.LANDENEX.WhiteLabel.exe", "Newtonsoft.Json.dll", "Plossum.CommandLine.dll", Path.Combine("Configuration", "config.json") })
            {
                File.Copy(Path.Combine(ToolDir, file), Path.Combine(tool, file));
            }
            File.Copy(Dir("dir", "Configuration", "config.json.enc"), Path.Combine(tool, "Configuration", "config.json.enc"));
            File.WriteAllText(Dir("setup.nsi"), "[Product]");

            Assert.Equal(0, Brand(Path.Combine(tool, "ElsaFen.LANDENEX.WhiteLabel.exe")).Code);
            // BrandX in the script shows that the copy read config.json.enc in preference to the
            // plain config.json beside it, and that the file decrypts back to the edited values.
            Assert.Equal("BrandX", File.ReadAllText(Dir("setup.nsi")));
        }

        /// <summary>
        /// Help exits with 0 even when --path has no value, and a missing required option exits
        /// with 255; every case prints the usage and none starts the branding run.
        /// </summary>
        [Theory]
        [InlineData("--help", 0, null)]
        [InlineData("-h --path", 0, null)]
        [InlineData("--path=DIR", 255, "Missing required option --nsi")]
        [InlineData("", 255, "Missing required option --path")]
        public void Command_line_help_and_errors_print_the_usage_and_set_the_exit_code(string args, int code, string error)
        {
            var result = Run(Path.Combine(ToolDir, "ElsaFen.LANDENEX.WhiteLabel.exe"), args);

            Assert.Equal(code, result.Code);
            Assert.Contains("-p, --path <value>  Specify the path where text and image needs to be", result.Output);
            Assert.DoesNotContain("Whitelabel executing.", result.Output);
            if (error == null)
            {
                Assert.DoesNotContain("Errors:", result.Output);
            }
            else
            {
                Assert.Contains("Errors:", result.Output);
                Assert.Contains("  * " + error, result.Output);
            }
        }

        [Fact]
        public void Folder_without_configuration_fails_before_the_installer_is_touched()
        {
            // Without config.json under --path the run must stop with a FileNotFoundException
            // before it writes the script, so [Product] is still there.
            File.Delete(Dir("dir", "Configuration", "config.json"));

            var result = Brand(Path.Combine(ToolDir, "ElsaFen.LANDENEX.WhiteLabel.exe"));

            Assert.NotEqual(0, result.Code);
            Assert.Contains("FileNotFoundException", result.Output);
            Assert.Contains("[Product]", File.ReadAllText(Dir("setup.nsi")));
        }
    }
}
