using System;
using System.Reflection;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.DeviceCommunication;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Model.DevicePatientInfo;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Model
{
    public class MonitorRetrieveTests
    {
        [Fact]
        public void A_study_programmed_on_the_simulated_monitor_is_retrieved_with_its_site_and_study_number()
        {
            Environment.SetEnvironmentVariable(UNutmegdllWrapperFactory.UseMonitorSimulatorKey, "true");
            // No SQL Server here: take the plain AES database encrypter instead of asking the server.
            if (!ConnectionStringHelper.IsDatabaseAlwaysEncrypted.HasValue)
            {
                ConnectionStringHelper.IsDatabaseAlwaysEncrypted = false;
            }

            try
            {
                var factory = new UNutmegdllWrapperFactory();
                var parameters = new MonitorConfigurationParameters { ExternalPatientId = "P-3", PatientFirstName = "Ann", PatientLastName = "Lee", SiteNumber = "4", StudyNumber = "S2", StudyReference = "R1" };
                var program = new PatientInfoWriter().WritePatientInfo(parameters, new TM250Params { schedule = new TM250ScheduleTableEntry[30] });
                program.clock = new TM250TimeStampEntry { year = 26, month = 3, day = 4, hour = 8 };
                Assert.True(factory.CreateUNutmegdllWrapper().UploadConfig(program));
                var monitor = new PatientProgramMonitor(factory);

                // GetPatientInfoFromMonitor downloads the configuration, then looks the patient up in the
                // database (not here): keep the download it makes.
                typeof(PatientProgramMonitor).GetField("_downloadedMonitorConfiguration", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(monitor, factory.CreateUNutmegdllWrapper().DownLoadConfig());
                typeof(PatientProgramMonitor).GetField("_configurationDownloaded", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(monitor, true);
                var study = monitor.RetrievePatientProgramFromMonitor(new LandenexPatientInformation { LandenexPatientId = 9 }, "COM1", IntPtr.Zero, false);

                Assert.Equal(new[] { "4", "S2", "R1" }, new[] { study.MonitorConfigurationSettings.SiteNumber, study.MonitorConfigurationSettings.StudyNumber, study.StudyReference });
                Assert.NotEmpty(study.BrachialBPData);
            }
            finally
            {
                Environment.SetEnvironmentVariable(UNutmegdllWrapperFactory.UseMonitorSimulatorKey, null);
            }
        }
    }
}
