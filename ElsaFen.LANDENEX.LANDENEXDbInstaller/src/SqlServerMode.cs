/*
 * SQL Server authentication needs the instance in mixed mode (LoginMode 2 in the instance's
 * registry key). If it is set to Windows only, the installer switches it and restarts the instance
 * so the change takes effect. An instance that is not registered on this computer is left as it is.
 */
using System;
using System.Security;
using System.ServiceProcess;
using ElsaFen.LANDENEX.LANDENEXDbInstaller.Properties;
using ElsaFen.LANDENEX.Logger;
using Microsoft.Win32;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller
{
    public static class SqlServerMode
    {
        /// <summary>
        /// The Instance Names key maps each instance name to the instance ID that ServerKeyFormat
        /// puts into the server key path.
        /// </summary>
        private const string InstanceNamesKey = @"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL";
        private const string ServerKeyFormat = @"SOFTWARE\Microsoft\Microsoft SQL Server\{0}\MSSQLServer";
        private const string LoginModeValue = "LoginMode";
        private const int MixedMode = 2;
        private const string DefaultInstanceName = "MSSQLSERVER";

        public static void EnsureSqlServerMixedModeLoginIsEnabled(string instance)
        {
            // The instance name is taken from "server\instance", or is the default instance when
            // there is no backslash.
            string instanceName = GetInstanceName(instance);

            try
            {
                // On a 64-bit system the 64-bit view is opened explicitly, so a 32-bit process
                // reads the 64-bit SQL Server keys instead of the redirected ones.
                using (var localMachine = RegistryKey.OpenBaseKey(
                    RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Default))
                {
                    string instanceId;
                    using (var instanceNames = localMachine.OpenSubKey(InstanceNamesKey))
                    {
                        // A missing key gives null through ?., and so does a value that is not a
                        // string. Either way the method returns below.
                        instanceId = instanceNames?.GetValue(instanceName) as string;
                    }

                    if (instanceId == null)
                    {
                        Log.Instance.Write($"SQL Server instance {instanceName} is not registered on this computer; login mode left unchanged.", string.Empty);
                        return;
                    }

                    // The key is opened writable, which needs administrator rights; a refusal is
                    // turned into DatabaseInstallerException below.
                    using (var serverKey = localMachine.OpenSubKey(string.Format(ServerKeyFormat, instanceId), true))
                    {
                        // A missing LoginMode value reads as 0 and is treated as Windows-only, so
                        // it gets set. An instance already in mixed mode returns here without a
                        // restart.
                        if (serverKey == null || Convert.ToInt32(serverKey.GetValue(LoginModeValue, 0)) == MixedMode)
                        {
                            return;
                        }

                        serverKey.SetValue(LoginModeValue, MixedMode, RegistryValueKind.DWord);
                    }
                }
            }
            catch (Exception e) when (e is SecurityException || e is UnauthorizedAccessException)
            {
                throw new DatabaseInstallerException(Resources.Access_denied_to_registry, e);
            }
            catch (ObjectDisposedException e)
            {
                throw new DatabaseInstallerException(Resources.Registry_key_is_clised, e);
            }

            // This line is only reached after LoginMode was written, because every early return
            // skips it. The new mode takes effect only after the service restarts.
            RestartService(instanceName);
        }

        private static string GetInstanceName(string instance)
        {
            int separator = instance.IndexOf('\\');
            // "HOST\sqlexpress" gives "SQLEXPRESS", while "HOST" or "." gives MSSQLSERVER. The
            // upper-casing matches the service name built in RestartService.
            return separator < 0 ? DefaultInstanceName : instance.Substring(separator + 1).ToUpperInvariant();
        }

        private static void RestartService(string instanceName)
        {
            // The default instance's service is MSSQLSERVER, and a named instance's is "MSSQL$"
            // plus its name, as in "MSSQL$SQLEXPRESS".
            string serviceName = instanceName == DefaultInstanceName ? DefaultInstanceName : "MSSQL$" + instanceName;
            var timeout = TimeSpan.FromMinutes(2);

            using (var service = new ServiceController(serviceName))
            {
                // Stop is called only on a service that is not already stopped. Each wait throws a
                // timeout exception after two minutes, and this method does not catch it.
                if (service.Status != ServiceControllerStatus.Stopped)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }

                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running, timeout);
            }
        }
    }
}
