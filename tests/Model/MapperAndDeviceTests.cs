/*
 * Covers mapping between studies and GDT files in both directions and the date filling of unusable
 * readings. It also covers mapping a TM250 monitor configuration to study settings and round trips
 * of patient data through the simulated monitor. Last, it checks the quality-control block
 * checksum. GDT text is built from length-prefixed lines and read by GDTInterpreter. The study is
 * written back with GDTWriter. Monitor tests switch the wrapper factory to its simulator through
 * an environment variable and clear it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.DeviceCommunication;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.GDTProtocol;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Model.Checksum;
using ElsaFen.LANDENEX.Model.DevicePatientInfo;
using ElsaFen.LANDENEX.Model.Mappers;
using ElsaFen.LANDENEX.Model.UnusableReadingDates;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Model
{
    public class MapperAndDeviceTests
    {
        // One GDT line: 3-digit length of the whole line (CRLF included), 4-digit field code, content.
        private static string Line(int code, string content) => $"{content.Length + 9:D3}{code:D4}{content}\r\n";

        /// <summary>
        /// Record type in field 8000, then the four fixed header fields; e.g. Line(8000, "6302") is
        /// "01380006302\r\n", 13 characters, since 9 covers the length, code and CRLF.
        /// </summary>
        private static string Header(string type) =>
            Line(8000, type) + Line(8315, "ABPM") + Line(8316, "PRAXIS") + Line(9206, "3") + Line(9218, "02.10");

        [Fact]
        public void Gdt_6302_and_6311_requests_map_to_a_patient()
        {
            // Birth date 3103 is written day-month-year, so "01021970" is 1 February 1970; gender
            // code "2" maps to "Female".
            var file6302 = new GDTInterpreter().Interpret6302File(Header("6302") + Line(3000, "1234") + Line(3101, "Muster") + Line(3102, "Max")
                + Line(3103, "01021970") + Line(3106, "12345 Berlin") + Line(3107, "Hauptstr. 1") + Line(3110, "2") + Line(3622, "180") + Line(3623, "75") + Line(8402, "ABPM01"));
            // The 6311 request carries no birth date, so the mapped BirthDate is null.
            var file6311 = new GDTInterpreter().Interpret6311File(Header("6311") + Line(3000, "77") + Line(3101, "Muster") + Line(3102, "Eva") + Line(8402, "ABPM01"));

            var patient = LANDENEXPatientMapper.MapFromFile6302(file6302);
            var reviewed = LANDENEXPatientMapper.MapFromFile6311(file6311);

            // The insurance status is an empty string, not null, when the request gives none.
            Assert.Equal(new[] { "1234", "Max", "Muster", new DateTime(1970, 2, 1).ToString(CultureInfo.CurrentCulture), "Female", "180", "75", "12345 Berlin", "Hauptstr. 1", "" },
                new[] { patient.ExternalPatientId, patient.PatientFirstName, patient.PatientLastName, patient.BirthDate, patient.Gender, patient.Height, patient.Weight, patient.PostalCode, patient.AddressLine1, patient.InsurancStatus });
            Assert.Equal(new[] { "77", "Eva", "Muster", null }, new[] { reviewed.ExternalPatientId, reviewed.PatientFirstName, reviewed.PatientLastName, reviewed.BirthDate });
        }

        [Fact]
        public void A_study_maps_to_a_gdt_6310_result_linking_its_pdf_report()
        {
            var study = new LANDENEXPatientProgram { ExternalPatientID = "1234", PatientLastName = "Muster", PatientFirstName = "Max", BirthDate = "1970-02-01", StudyStartDateDate = "2024-03-04 08:00:00", AwakeTime = "2024-03-04 07:00", SleepTime = "2024-03-04 22:00" };

            // "T1" is the test identifier written to field 8410, and the PDF link fills fields
            // 6302 to 6305.
            var file = LANDENEXPatientProgramMapper.MapToFile6310(study, "T1", new LinkedPDF("000001", new Uri("file:///tmp/report.pdf")), "02.10", "ABPM01");
            var text = GDTWriter.Create().WriteFile(file, true);

            // Each entry is a field code followed by its content, e.g. "6200" plus 04032024 taken
            // from the study start and "6305" plus the file path taken from the URI. Matching with
            // a trailing CRLF makes each one the end of a line.
            foreach (var field in new[] { "80006310", "30001234", "3101Muster", "310301021970", "620004032024", "6302000001", "6303PDF", "6305/tmp/report.pdf", "8410T1" })
            {
                Assert.Contains(field + "\r\n", text);
            }
        }

        // Readings with error code 7 and no date take the date of the reading before them, else of
        // the one after them, else the default; other readings keep their date.
        [Theory]
        [InlineData("A:0 -:7 -:7 B:0", "A A A B")]
        [InlineData("-:7 -:7 B:0", "B B B")]
        [InlineData("-:7 -:7", "DEF DEF")]
        [InlineData("A:0 -:5", "A -")]
        public void Unusable_readings_without_date_get_a_neighbours_date(string readings, string expected)
        {
            // "A:0" becomes a reading dated A with error code 0; "-" gives null start and end
            // dates.
            var data = readings.Split(' ').Select(r => r.Split(':'))
                .Select(r => new AWPBPData { ReadingDate = r[0] == "-" ? null : r[0], ReadingEndDate = r[0] == "-" ? null : r[0], ErrorCode = r[1] }).ToList();

            // "DEF" is the date used when neither neighbour has one.
            new BpDataUnusableReadingDate(new UnusableReadingDate()).FixBpDataDates(data, "DEF");

            Assert.Equal(expected, string.Join(" ", data.Select(d => d.ReadingDate ?? "-")));
            // The end date is filled in the same way as the start date; in "A:0 -:5" code 5 is not
            // 7, so that reading stays undated.
            Assert.Equal(expected, string.Join(" ", data.Select(d => d.ReadingEndDate ?? "-")));
        }

        [Fact]
        public void Monitor_configuration_maps_to_study_settings()
        {
            var parameters = new TM250Params
            {
                uploadParams = new TM250UploadParams { dithering_mode = 1, buttonA_mode = 2, buttonB_mode = 1, bp_retry_mode = 1, display_enable = 1, Minimum_Time_Between_Readings = 5, max_pressure = 260, init_Pressure = 180, config_byte = 3 },
                scheduler_on = 1,
                schedule = new TM250ScheduleTableEntry[30]
            };
            parameters.downloadParams.version = "x4.15.0".ToCharArray();
            // Slot 26 is marked good and slot 27 is not; the Single assertion below shows that
            // only slot 26 yields a dose-response sequence, with duration 3 taken from its hour.
            parameters.schedule[26] = new TM250ScheduleTableEntry { flags = 1, good = 1, hour = 3, interval = 2, cbpInterval = 2 };
            parameters.schedule[27] = new TM250ScheduleTableEntry { flags = 1, good = 0, hour = 5, interval = 1 };
            // Quality-control settings and readings are shared with StatisticsTests and decide the
            // QC values checked below.
            var monitor = StatisticsTests.QualityControl();
            monitor.SiteNumber = "7";
            monitor.StudyNumber = "S1";
            monitor.BluetoothEnabledStatus = "No";

            // The parameters are passed by reference.
            var settings = MonitorConfigurationMapper.GetMonitorConfigurationSettings(ref parameters, monitor, StatisticsTests.QualityControlReadings());

            // The mapped version is "4.15.0" although the raw version starts with "x".
            Assert.Equal(new[] { "4.15.0", "1", "2", "1", "0", "1", "1", "5", "0", "260", "180", "3", "7", "S1", "True", "1", "1", "08:00", "12:00", "80", "No" },
                new[] { settings.Version, settings.IntervalType, settings.ManualReading, settings.DayNightButton, settings.EventMarking, settings.RetryAttempts, settings.DisplayResults,
                    settings.MinTimeBetweenReading, settings.AudibleAlerts, settings.MaxPressure, settings.InitialPressure, settings.ConfigByte, settings.SiteNumber, settings.StudyNumber,
                    settings.IsQualityControlAdded, settings.StartStudyInFiveMinutes, settings.SphygmoCor, settings.QCReviewPeriodStart, settings.QCReviewPeriodEnd, settings.ReadingCapturePercent, settings.BluetoothEnabledStatus });
            // With the shared QC readings, scheduled capture and hours with valid readings pass
            // but readings per hour fail.
            Assert.Equal(new bool?[] { true, false, true }, new[] { settings.ScheduledReadingCapturedResult, settings.ReadingsRequiredPerHourResult, settings.HoursContainingValidReadingsResult });
            var sequence = settings.DoseResponseSequences.Single();
            Assert.Equal(new[] { 3, 2, 4 }, new[] { sequence.DoseResponseDuration, sequence.BrachialBPIntervalIndex, sequence.CentralBPIntervalIndex });
        }

        [Theory]
        [InlineData(false, "P-17", "REF9")]
        [InlineData(true, "Q-17", "")]
        public void Patient_written_to_the_simulated_monitor_is_read_back(bool corrupt, string patientId, string studyReference)
        {
            // Makes the factory hand out the simulator, as asserted below; the finally clears the
            // variable so other tests get the default wrapper.
            Environment.SetEnvironmentVariable(UNutmegdllWrapperFactory.UseMonitorSimulatorKey, "true");
            try
            {
                var factory = new UNutmegdllWrapperFactory();
                var monitor = factory.CreateUNutmegdllWrapper();
                var upload = new PatientInfoWriter().WritePatientInfo(new MonitorConfigurationParameters
                {
                    ExternalPatientId = "P-17", PatientFirstName = "Ann", PatientLastName = "Lee", BirthDate = "1970-02-01",
                    SiteNumber = "3", StudyNumber = "12", StudyReference = "REF9", Note1 = "n#1"
                }, new TM250Params());
                if (corrupt)
                {
                    // Changing the first scratchpad character makes the ID read back as "Q-17" and
                    // the study reference as empty, per the inline data.
                    upload.TO250ScratchpadEx[0] = 'Q';
                }

                Assert.IsType<UNutmegdllSimulator>(monitor);
                Assert.True(monitor.UploadConfig(upload));
                // A second wrapper from the factory downloads what the first uploaded, so the
                // simulator keeps the configuration between wrappers.
                var patient = PatientInfoReaderService.Create().GetPatientInfoFromMonitorConfiguration(factory.CreateUNutmegdllWrapper().DownLoadConfig());

                // The '#' in "n#1" does not survive: the note reads back as "n1".
                Assert.Equal(new[] { patientId, "Ann", "", "Lee", "1970-02-01", "3", "12", "n1", "", studyReference },
                    new[] { patient.ExternalPatientId, patient.PatientFirstName, patient.PatientMiddleName, patient.PatientLastName, patient.BirthDate,
                        patient.SiteNumber, patient.StudyNumber, patient.Note1, patient.Note2, patient.StudyReference });
            }
            finally
            {
                Environment.SetEnvironmentVariable(UNutmegdllWrapperFactory.UseMonitorSimulatorKey, null);
            }
        }

        // The quality control block: flag, five '#'-ended fields, checksum in the last three chars.
        [Theory]
        [InlineData("Y08:00#12:00#80#2#4#", true)]
        [InlineData("Y08:00#12:00#90#2#4#", false)]
        public void Checksum_validator_accepts_only_the_checksum_written_with_the_block(string text, bool valid)
        {
            // The block is written with the valid text and given its checksum by CalculateCRC; the
            // checksum sits in the last three characters.
            var block = new char[108];
            "Y08:00#12:00#80#2#4#".CopyTo(0, block, 0, 20);
            block = HelperFunctions.CalculateCRC(block, false);
            // Overwrites the content without recomputing the checksum: the same text keeps it
            // valid, and "90" in place of "80" makes it invalid.
            text.CopyTo(0, block, 0, text.Length);

            Assert.Equal(valid, new ChecksumValidator().Validate(new string(block)));
        }
    }
}
