/*
 * Runs the built exe as a separate process against a throwaway Mono registry folder and checks its
 * exit code. It expects 0 when the SQL Server instance-names key holds a value, and 1 when the key
 * is empty.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.IsSqlExpressInstalled
{
    public class IsSqlExpressInstalledTests
    {
        private const string ExeName = "ElsaFen.LANDENEX.LANDENEXIsSqlExpressInstalled.exe";

        /// <summary>
        /// Starts the program with Mono's machine registry in a fresh temp folder (MONO_REGISTRY_PATH), with or without
        /// the entry SQL Server makes for an installed instance, written in Mono's registry file layout.
        /// </summary>
        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 0)]
        public void Exit_code_tells_whether_a_local_instance_is_registered(bool registered, int exitCode)
        {
            var registry = Path.Combine(Path.GetTempPath(), "monoreg-" + Guid.NewGuid().ToString("N"));
            try
            {
                // In Mono's layout each key is a folder with lower-case names under LocalMachine;
                // the key folder exists in both cases, only its values file differs.
                var key = Path.Combine(registry, "LocalMachine", "software", "microsoft", "microsoft sql server", "instance names", "sql");
                Directory.CreateDirectory(key);
                if (registered)
                {
                    File.WriteAllText(Path.Combine(key, "values.xml"),
                        "<values>\n<value name=\"SQLEXPRESS\"\ntype=\"string\">MSSQL15.SQLEXPRESS</value>\n</values>\n");
                }

                var exe = Path.Combine(Path.GetDirectoryName(typeof(IsSqlExpressInstalledTests).Assembly.Location), ExeName);
                var onMono = Type.GetType("Mono.Runtime") != null;
                // Under Mono the exe runs through the mono launcher with its quoted path,
                // elsewhere it starts directly; UseShellExecute must be false for the environment
                // variable to be passed.
                var start = new ProcessStartInfo(onMono ? "mono" : exe, onMono ? "\"" + exe + "\"" : "") { UseShellExecute = false };
                start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;

                using (var process = Process.Start(start))
                {
                    // A hung process fails the test after 60 seconds rather than blocking the run.
                    Assert.True(process.WaitForExit(60000));
                    Assert.Equal(exitCode, process.ExitCode);
                }
            }
            finally
            {
                // Removes the registry folder even when an assertion fails.
                Directory.Delete(registry, true);
            }
        }
    }
}
