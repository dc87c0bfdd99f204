/*
 * Programs a patient on the simulated monitor and retrieves the study through
 * PatientProgramMonitor, checking site number, study number, study reference and readings. Private
 * fields are set by reflection to stand for a download already made, so the database lookup in
 * GetPatientInfoFromMonitor is skipped. A second test calls the private GetEventCodes to check
 * that dose-response sequences logged without an end code are each closed after their own
 * scheduled hours. Both tests switch the factory to its simulator and clear the switch in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
            // Makes the factory hand out the simulator; the finally clears it again.
            Environment.SetEnvironmentVariable(UNutmegdllWrapperFactory.UseMonitorSimulatorKey, "true");
            // No SQL Server here: take the plain AES database encrypter instead of asking the server.
            if (!ConnectionStringHelper.IsDatabaseAlwaysEncrypted.HasValue)
            {
                // Set only when no value exists yet, so a value set earlier is left as it is.
                ConnectionStringHelper.IsDatabaseAlwaysEncrypted = false;
            }

            try
            {
                var factory = new UNutmegdllWrapperFactory();
                var parameters = new MonitorConfigurationParameters { ExternalPatientId = "P-3", PatientFirstName = "Ann", PatientLastName = "Lee", SiteNumber = "4", StudyNumber = "S2", StudyReference = "R1" };
                // A schedule of 30 entries is given, as the monitor configuration holds one.
                var program = new PatientInfoWriter().WritePatientInfo(parameters, new TM250Params { schedule = new TM250ScheduleTableEntry[30] });
                program.clock = new TM250TimeStampEntry { year = 26, month = 3, day = 4, hour = 8 };
                // The upload must succeed, because the retrieval below reads this program back
                // from the simulator.
                Assert.True(factory.CreateUNutmegdllWrapper().UploadConfig(program));
                var monitor = new PatientProgramMonitor(factory);

                // GetPatientInfoFromMonitor downloads the configuration, then looks the patient up in the
                // database (not here): keep the download it makes.
                typeof(PatientProgramMonitor).GetField("_downloadedMonitorConfiguration", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(monitor, factory.CreateUNutmegdllWrapper().DownLoadConfig());
                // The field names must match the private fields of PatientProgramMonitor, or
                // GetField returns null and SetValue throws.
                typeof(PatientProgramMonitor).GetField("_configurationDownloaded", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(monitor, true);
                // Patient id 9, port "COM1", a zero window handle and false are passed.
                var study = monitor.RetrievePatientProgramFromMonitor(new LandenexPatientInformation { LandenexPatientId = 9 }, "COM1", IntPtr.Zero, false);

                Assert.Equal(new[] { "4", "S2", "R1" }, new[] { study.MonitorConfigurationSettings.SiteNumber, study.MonitorConfigurationSettings.StudyNumber, study.StudyReference });
                // Retrieval must bring back at least one brachial reading.
                Assert.NotEmpty(study.BrachialBPData);
            }
            finally
            {
                Environment.SetEnvironmentVariable(UNutmegdllWrapperFactory.UseMonitorSimulatorKey, null);
            }
        }

        /// <summary>
        /// An event with code 108, the start of a dose-response sequence, at the given hour, with
        /// 18 bytes of empty data.
        /// </summary>
        private static TM250Event SequenceStart(ushort index, byte hour) =>
            new TM250Event { Index = index, DeviceData = new TM250DeviceEvent { Code = 108, DateTime = new TM250TimeValue { Year = 24, Month = 3, Day = 4, Hour = hour }, Data = new byte[18] } };

        // Two dose-response sequences, scheduled in slots 26 (2 hours) and 27 (5 hours); the monitor logged only
        // their starts, at 08:00 and 14:00. Each gets an end code after its own duration: 10:00 and 19:00.
        [Fact]
        public void A_dose_response_sequence_without_end_code_ends_after_its_own_scheduled_hours()
        {
            Environment.SetEnvironmentVariable(UNutmegdllWrapperFactory.UseMonitorSimulatorKey, "true");
            try
            {
                var schedule = new TM250ScheduleTableEntry[30];
                // Only the hours of slots 26 and 27 are set; they are the durations of the two
                // sequences.
                schedule[26].hour = 2;
                schedule[27].hour = 5;
                var monitor = new PatientProgramMonitor(new UNutmegdllWrapperFactory());

                // GetEventCodes is private, so it is called by reflection with the two logged
                // starts and the schedule.
                var codes = (IList<LANDENEXEventCode>)typeof(PatientProgramMonitor).GetMethod("GetEventCodes", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(monitor, new object[] { new[] { SequenceStart(1, 8), SequenceStart(2, 14) }, schedule });

                // Code 109 is the end code: 8 + 2 gives 10 and 14 + 5 gives 19, so each sequence
                // uses its own slot's hours.
                Assert.Equal(new[] { 10, 19 }, codes.Where(c => c.Code == 109).Select(c => c.Hour));
            }
            finally
            {
                Environment.SetEnvironmentVariable(UNutmegdllWrapperFactory.UseMonitorSimulatorKey, null);
            }
        }
    }
}
