/*
 * Checks the summary figures that two export writers derive from the shared ExportTests study: the
 * mean and count fields of the GDT 6310 writer and the above-threshold counts of the ASCII writer.
 * Each test writes into its own temporary folder, which Dispose deletes afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.Domain.Wrappers;
using ElsaFen.LANDENEX.Export.FileWriters;
using ElsaFen.LANDENEX.GDTProtocol;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Model.Mappers;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Export
{
    // The study of ExportTests: awake 140/90 and 150/95, one tagged awake 120/80, asleep 125/75;
    // thresholds awake 135/85, asleep 120/70.
    public class ExportSummaryTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each test class instance keeps repeated or parallel runs from sharing
        /// files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "export-summary-" + Guid.NewGuid().ToString("N"));

        public void Dispose() { if (Directory.Exists(_dir)) Directory.Delete(_dir, true); }

        private sealed class StudyTimes : IABPStudyDataHelper
        {
            /// <summary>
            /// Fixed awake and asleep times that match the study's AwakeTime and SleepTime.
            /// </summary>
            public DateTime AwakeTime => new DateTime(2024, 3, 1, 7, 0, 0);
            public DateTime AsleepTime => new DateTime(2024, 3, 1, 22, 0, 0);
        }

        [Fact]
        public void The_gdt_6310_file_carries_the_studys_summary_values()
        {
            string path = Path.Combine(_dir, "study.gdt");
            var config = new ExportGDTContainer { DefaultTestId = "ABPM01", GDTVersion = "02.10", MethodSpecificField = "BD24", ShouldValidateField = true };

            Assert.True(new GDTFileWriter(GDTWriter.Create(), new FileWrapper(), new DirectoryWrapper(), new PathWrapper(), config)
                .Write(path, ExportTests.Study(), null));

            string text = File.ReadAllText(path, Encoding.GetEncoding(437));
            // Means leave out the tagged 120/80 reading. Systolic (140+150+125)/3 = 138.3 gives
            // 138, and diastolic (90+95+75)/3 = 86.7 gives 87, over 3 valid readings. Awake
            // diastolic (90+95)/2 = 92.5 is expected as 93, so halves round up. Summaries come as
            // a name and value pair on consecutive codes, such as 6336 then 6337.
            foreach (var field in new[] { "921802.10", "8402BD24", "31102", "6220Total Sys/Dia Mean 138/87 mmHg", "6228Valid Readings 3", "8420138", "8421mmHg",
                "6330Total Sys Mean", "6331138", "6336Awake Dia Mean", "633793", "6338Asleep Sys Mean", "6339125" })
            {
                // The appended CRLF means each value must end its line, so a longer value with the
                // same start does not pass.
                Assert.Contains(field + "\r\n", text);
            }
        }

        [Fact]
        public void The_ascii_export_counts_the_readings_above_the_thresholds()
        {
            string path = Path.Combine(_dir, "study.asc");
            new AsciiFileWriter(new FileWrapper(), new DirectoryWrapper(), new PathWrapper(),
                    new ExportASCIIContainer { IsStatistics = true, SelectedDelimiters = ExportDelimeters.Comma }, new StudyTimes())
                .Write(path, ExportTests.Study(), new StatisticsCalculationsModel());

            var lines = File.ReadAllLines(path).ToList();
            // Awake systolic above 135 gives 140 and 150, asleep 125 exceeds 120, awake diastolic
            // 90 and 95 exceed 85, and asleep 75 exceeds 70, hence 2,1,2,1.
            Assert.Equal("2,1,2,1", lines[lines.IndexOf("Awake Sys Above Threshold Count,Asleep Sys Above Threshold Count,Awake Dia Above Threshold Count,Asleep Dia Above Threshold Count") + 1]);
        }
    }
}
