/*
 * Tests the export pipeline on one sample study. It covers the ASCII writer's record, statistics
 * and demographics sections and its value filtering, the GDT writer's code page 437 output, and
 * the XML writer filling the HL7 template. It also covers the LANDENEX4 and password-based file
 * formats, the exporter factory's choice of encryption, file naming and the program template file.
 * Study() builds the four readings that these tests and ExportSummaryTests count on, and each test
 * gets its own temporary folder, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Serialization;
using ElsaFen.LANDENEX.Domain.Wrappers;
using ElsaFen.LANDENEX.Domain.XML;
using ElsaFen.LANDENEX.Encrypter;
using ElsaFen.LANDENEX.Encrypter.Encrypter;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Export.Exporters;
using ElsaFen.LANDENEX.Export.Exporters.Exceptions;
using ElsaFen.LANDENEX.Export.FileWriters;
using ElsaFen.LANDENEX.Export.Helpers;
using ElsaFen.LANDENEX.Export.Providers;
using ElsaFen.LANDENEX.GDTProtocol;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Model.Mappers;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Export
{
    public class ExportTests : IDisposable
    {
        /// <summary>
        /// Only a path: nothing creates it here, so the writers under test must create it and its
        /// subfolders.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }

        private sealed class StudyTimes : IABPStudyDataHelper
        {
            public DateTime AwakeTime => new DateTime(2024, 3, 1, 7, 0, 0);
            public DateTime AsleepTime => new DateTime(2024, 3, 1, 22, 0, 0);
        }

        /// <summary>
        /// Path provider that returns a fixed path, used to point the XML writer at a template file
        /// that does not exist.
        /// </summary>
        private sealed class TemplateAt : IHl7TemplatePathProvider
        {
            private readonly string _path;
            public TemplateAt(string path) { _path = path; }
            public string GetFullPath() => _path;
        }

        /// <summary>
        /// Readings 1 and 2 are awake and untagged, and 3 is awake but tagged. Reading 4 at 23:00
        /// falls after the 22:00 sleep time and is asleep. Every sum, count and section size
        /// asserted in these tests follows from these values.
        /// </summary>
        internal static LANDENEXPatientProgram Study()
        {
            var study = new LANDENEXPatientProgram
            {
                PatientLastName = "Doe", PatientFirstName = "Jane", ExternalPatientID = "P-7", Gender = "Female",
                BirthDate = "1970-05-04", StudyStartDateDate = "2024-03-01 08:00", StudyReference = "R-1",
                AwakeTime = "2024-03-01 07:00", SleepTime = "2024-03-01 22:00",
                BrachialThreshold = new BPThreshold { AwakeSystolic = 135, AsleepSystolic = 120, AwakeDiastolic = 85, AsleepDiastolic = 70 },
                CentralThreshold = new BPThreshold(),
                BPDataEventCodes = new List<LANDENEXEventCode>()
            };
            study.BrachialBPData.Add(Reading(1, "140", "90", "70", "", "08:00", false, true));
            study.BrachialBPData.Add(Reading(2, "150", "95", "75", "", "09:00", false, true));
            study.BrachialBPData.Add(Reading(3, "120", "80", "60", "", "10:00", true, true));
            study.BrachialBPData.Add(Reading(4, "125", "75", "65", "", "23:00", false, false));
            return study;
        }

        /// <summary>
        /// Every reading has a mean arterial pressure of 100 and a comment of c plus its id, and
        /// the flags are stored as the text True or False.
        /// </summary>
        private static AWPBPData Reading(int id, string sys, string dia, string hr, string errorCode, string time, bool tagged, bool awake)
        {
            return new AWPBPData
            {
                RecordId = id, Systolic = sys, Diastolic = dia, HeartRate = hr, MeanArterialPressure = "100", ErrorCode = errorCode,
                ReadingDate = "2024-03-01 " + time, IsTagged = tagged.ToString(), IsAwake = awake.ToString(), DiaryComment = "c" + id
            };
        }

        /// <summary>
        /// Writes with the fixed study times into the ascii subfolder and returns the whole file as
        /// text.
        /// </summary>
        private string WriteAscii(ExportASCIIContainer config, LANDENEXPatientProgram study)
        {
            string path = Path.Combine(_dir, "ascii", "study.asc");
            new AsciiFileWriter(new FileWrapper(), new DirectoryWrapper(), new PathWrapper(), config, new StudyTimes())
                .Write(path, study, new StatisticsCalculationsModel());
            return File.ReadAllText(path);
        }

        [Fact]
        public void AsciiExportWritesRecordsStatisticsAndDemographics()
        {
            var config = new ExportASCIIContainer
            {
                IsAllEditedBps = true, IsAllOmittedBps = true, IsStatistics = true, IsDemographics = true, IsAmuConfiguration = true,
                SelectedDelimiters = ExportDelimeters.Comma
            };
            string[] lines = WriteAscii(config, Study()).Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            // The edited section holds the three untagged readings, and tagged reading 3 goes to
            // the omitted section instead.
            Assert.Equal(new[] { "Edited BP Data Record Count", "3", "Index,Reason,Sys,Dia,HR,Mean,Hour,Minute,Month,Day,Year,EC,Tag,Comments" }, lines.Take(3));
            // Columns are index 1, reason 0, 140/90, heart rate 70, mean 100, hour 8, minute 0,
            // month 3, day 1 and year 2024, then an empty error code, tag 0, comment c1 and a
            // trailing delimiter.
            Assert.Equal("1,0,140,90,70,100,8,0,3,1,2024,,0,c1,", lines[3]);
            int omitted = Array.IndexOf(lines, "Omitted BP Data Record Count");
            // The omitted section repeats the column header of the edited section and lists
            // reading 3 with tag 1.
            Assert.Equal(new[] { "1", lines[2], "3,0,120,80,60,100,10,0,3,1,2024,,1,c3," }, lines.Skip(omitted + 1).Take(3));
            Assert.Contains("Monitor Configuration", lines);
            int thresholds = Array.IndexOf(lines, "Awake Sys Threshold,Asleep Sys Threshold,Awake Dia Threshold,Asleep Dia Threshold");
            Assert.Equal("135,120,85,70", lines[thresholds + 1]);
            Assert.Contains(lines, l => l.StartsWith("Awake Sys Mean,"));
            Assert.Contains(lines, l => l.StartsWith("Sys Asleep Dip %,"));
            int demographics = Array.FindIndex(lines, l => l.StartsWith("Patient Name,Patient ID,"));
            // The name is written last name first, with a trailing space before the delimiter.
            Assert.StartsWith("Doe Jane ,P-7,", lines[demographics + 1]);
        }

        [Theory]
        [InlineData("140", "90", "70", "", "140,90,70,100,")]
        [InlineData("0", "90", "70", "", "--,--,--,--,")]     // no result
        [InlineData("261", "90", "70", "", "--,--,--,--,")]   // systolic outside 25..260
        [InlineData("140", "24", "70", "", "--,--,--,--,")]   // diastolic outside 25..260
        [InlineData("140", "90", "201", "", "--,--,--,--,")]  // heart rate outside 40..200
        [InlineData("140", "90", "70", "4", "--,--,--,--,")]  // permanent tag event
        public void AsciiRecordHidesUnusableValues(string sys, string dia, string hr, string errorCode, string values)
        {
            var study = Study();
            study.BrachialBPData.Clear();
            study.BrachialBPData.Add(Reading(9, sys, dia, hr, errorCode, "08:00", false, true));
            string[] lines = WriteAscii(new ExportASCIIContainer { IsAllEditedBps = true, SelectedDelimiters = ExportDelimeters.Comma }, study)
                .Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            // One unusable value blanks all four value columns with --, while time, error code and
            // comment stay. For example, heart rate 201 gives 9,0,--,--,--,--,8,0,3,1,2024,,0,c9,.
            Assert.Equal("9,0," + values + "8,0,3,1,2024," + errorCode + ",0,c9,", lines[3]);
        }

        [Theory]
        [InlineData(ExportDelimeters.Comma, ",")]
        [InlineData(ExportDelimeters.Space, " ")]
        [InlineData(ExportDelimeters.Tab, "\t")]
        [InlineData(ExportDelimeters.None, ",")]
        public void AsciiDelimiterFollowsTheConfiguration(ExportDelimeters delimiter, string expected)
        {
            // Only the omitted section is written, so the joined fields come from tagged reading
            // 3; None falls back to a comma.
            string text = WriteAscii(new ExportASCIIContainer { IsAllOmittedBps = true, SelectedDelimiters = delimiter }, Study());

            Assert.Contains(string.Join(expected, "3", "0", "120", "80", "60", "100"), text);
        }

        [Fact]
        public void GdtExportWritesA6310FileInCodePage437()
        {
            var study = Study();
            study.PatientLastName = "Müller";
            string path = Path.Combine(_dir, "gdt", "study.gdt");
            var config = new ExportGDTContainer { DefaultTestId = "ABPM01", GDTVersion = "02.10", MethodSpecificField = "BD24", ShouldValidateField = true };

            // A linked PDF id and URI are passed along, and Write must report success.
            Assert.True(new GDTFileWriter(GDTWriter.Create(), new FileWrapper(), new DirectoryWrapper(), new PathWrapper(), config)
                .Write(path, study, new LinkedPDF("000001", new Uri("file:///reports/report.pdf"))));

            byte[] bytes = File.ReadAllBytes(path);
            string text = Encoding.GetEncoding(437).GetString(bytes);
            // Field 8000 carries the record type 6310.
            Assert.Contains("80006310", text);
            // The study's external id becomes the patient id in field 3000.
            Assert.Contains("3000P-7", text);
            Assert.Contains("3101Müller", text);
            Assert.Contains("ABPM01", text);
            // ü must be stored as the single code page 437 byte 0x81, not as a UTF-8 pair.
            Assert.Contains((byte)0x81, bytes); // ü in code page 437
        }

        [Fact]
        public void XmlExportFillsTheShippedHl7TemplateAndNeedsIt()
        {
            var study = Study();
            // The ampersand makes XDocument.Load fail unless the writer escapes it, and Value must
            // give back the unescaped name.
            study.PatientLastName = "Doe & Sons";
            string output = Path.Combine(_dir, "xml", "study.xml");

            // The default-created writer uses the shipped template, and Write returns true on
            // success.
            Assert.True(XMLFileWriter.Create().Write(output, study));
            var xml = System.Xml.Linq.XDocument.Load(output).Root;
            Assert.Equal("P-7", xml.Element("patient").Attribute("id").Value);
            Assert.Equal("Doe & Sons", xml.Element("patient").Element("lastName").Value);
            var all = xml.Elements("readings").First(r => r.Attribute("set").Value == "all");
            Assert.Equal("4", all.Attribute("count").Value);
            // The all set keeps insertion order and includes the tagged reading.
            Assert.Equal(new[] { "140", "150", "120", "125" }, all.Elements("reading").Select(r => r.Attribute("sys").Value));
            // Dates are written as year/month/day with slashes.
            Assert.Equal("2024/03/01", all.Element("reading").Attribute("date").Value);
            // The edited set leaves out tagged reading 3.
            Assert.Equal(new[] { "1", "2", "4" }, xml.Elements("readings").First(r => r.Attribute("set").Value == "edited").Elements("reading").Select(r => r.Attribute("no").Value));
            // No %@% placeholder of the template may remain.
            Assert.DoesNotContain("%@%", File.ReadAllText(output));

            string template = Path.Combine(_dir, "HL7Template.xml");
            string missing = Path.Combine(_dir, "missing", "study.xml");
            // With the template path pointing at a missing file, Write returns false.
            Assert.False(new XMLFileWriter(new TemplateAt(template + ".gone"), new FileWrapper(), new DirectoryWrapper(), new PathWrapper(), new XMLTagsReplacerService())
                .Write(missing, Study()));
            // No output file is left behind after the failed write.
            Assert.False(File.Exists(missing));
        }

        [Fact]
        public void Landenex4ExportRoundTripsThroughTheStandardEncrypter()
        {
            var data = new PatientData();
            data.Studies.Add(Study());
            // The name follows the pattern that ExportHelper.FormatFileName produces.
            string path = Path.Combine(_dir, "l4", "Doe-P-7.landenex4");

            LANDENEX4FileWriter.Create(new StandardEncrypter()).Write(path, data);

            // The external id must not appear in the clear anywhere in the file.
            Assert.DoesNotContain("P-7", Encoding.UTF8.GetString(File.ReadAllBytes(path)));
            using (var stream = File.OpenRead(path))
            {
                // A separate StandardEncrypter instance reads the file, so decryption does not
                // depend on the instance that wrote it.
                LANDENEXPatientProgram back = new StandardEncrypter().DecryptFromStream(stream).Studies.Single();
                Assert.Equal("P-7", back.ExternalPatientID);
                Assert.Equal("140", back.BrachialBPData[0].Systolic);
            }
        }

        [Fact]
        public void CustomEncryptionIsAPasswordZipWithIsoDatesAndAChecksum()
        {
            var data = new PatientData();
            data.Studies.Add(Study());
            // A US-style time with PM is set to show how reading dates are normalized.
            data.Studies[0].BrachialBPData[0].ReadingDate = "3/1/2024 8:05:00 PM";
            var exporter = new CustomEncryptionExporter("pw");

            PatientData back;
            using (Stream stream = exporter.EncryptToStream(data))
            {
                back = exporter.DecryptFromStream(stream);
            }

            // Dates come back as ISO 8601 text: 8:05 PM becomes 20:05:00, and the study start
            // 2024-03-01 08:00 gains seconds.
            Assert.Equal("2024-03-01T20:05:00", back.Studies[0].BrachialBPData[0].ReadingDate);
            Assert.Equal("2024-03-01T08:00:00", back.Studies[0].StudyStartDateDate);
            // The checksum is over the serialized study list as it came back, and it must match
            // the stored one.
            using (var studies = new MemoryStream(CheckSumGenerator.ObjectToByteArray(back.Studies)))
            {
                Assert.Equal(CheckSumGenerator.CalculateChecksum(studies), back.CheckSum);
            }

            // A second stream is needed because the first one was disposed.
            using (Stream stream = exporter.EncryptToStream(data))
            {
                // Another password must fail to decrypt, and any exception type is accepted.
                Assert.ThrowsAny<Exception>(() => new CustomEncryptionExporter("other").DecryptFromStream(stream));
            }
        }

        [Theory]
        [InlineData(true, null, null, typeof(StandardEncrypter))]
        [InlineData(false, "pw", null, typeof(CustomEncryptionExporter))]
        [InlineData(false, null, "typed", typeof(CustomEncryptionExporter))]
        [InlineData(false, null, "", typeof(NullPasswordException))]
        public void ExporterFactoryPicksTheEncryptionAndPromptsForAMissingPassword(bool standard, string password, string typed, Type expected)
        {
            var settings = new ExportEncryptionContainer { IsStandardEncryption = standard };
            // Password is set only when the row gives one; otherwise the container keeps its
            // default.
            if (password != null) settings.Password = password;
            var factory = new ExporterFactory(settings);
            int prompts = 0;
            // The prompt handler is attached only for rows with a typed value, and it counts how
            // often the factory asks.
            if (typed != null) factory.Prompt += () => { prompts++; return typed; };

            if (expected == typeof(NullPasswordException))
            {
                // An empty typed password is rejected with NullPasswordException after one prompt.
                Assert.Throws<NullPasswordException>(() => factory.MakeExporter());
            }
            else
            {
                Assert.IsType(expected, factory.MakeExporter());
            }

            // The factory prompts only when custom encryption has no stored password. The third
            // and fourth rows expect one prompt each, and the others none.
            Assert.Equal(typed != null && !standard && password == null ? 1 : 0, prompts);
        }

        [Theory]
        [InlineData("Doe Jane", "P-7", "Doe Jane-P-7.landenex4")]
        [InlineData("Doe Jane", "", "Doe Jane.landenex4")]
        [InlineData("Doe Jane", " ", "Doe Jane.landenex4")]
        public void ExportFileNameCarriesTheExternalIdWhenThereIsOne(string name, string externalId, string expected)
        {
            // Empty or whitespace ids are dropped. Doe Jane with P-7 gives Doe Jane-P-7.landenex4,
            // and with a blank id it gives Doe Jane.landenex4.
            Assert.Equal(expected, ExportHelper.FormatFileName(name, externalId));
        }

        [Fact]
        public void ProgramTemplateFileIsEncryptedWithAChecksumTheImportAccepts()
        {
            var template = new ProgramConfigurationTemplate { TemplateName = "Night", AwakeTimeHour = "07" };
            string path = Path.Combine(_dir, "ptf", "Night.ptf");

            // The writer stores the template with encrypted members and a checksum in a
            // ProgramTemplateData.
            ProgramTemplateFileWriter.Create().Write(path, template);

            ProgramTemplateData data;
            using (var stream = File.OpenRead(path))
            {
                data = stream.DeserializeFromStream<ProgramTemplateData>();
            }

            // The stored name differs from Night, so it is encrypted in the file.
            Assert.NotEqual("Night", data.ProgramConfigurationTemplate.TemplateName);
            // The checksum is computed on the encrypted template, before the Decrypt below, and
            // must match the stored value.
            using (var memoryStream = new MemoryStream(CheckSumGenerator.ObjectToByteArray(data.ProgramConfigurationTemplate)))
            {
                Assert.Equal(CheckSumGenerator.CalculateChecksum(memoryStream), data.Checksum);
            }

            // The export encrypter from EncrypterFactory restores the values, so the file was
            // written with that same encrypter.
            new ObjectEncrypter(EncrypterFactory.GetExportEncrypter()).Decrypt(data.ProgramConfigurationTemplate);
            Assert.Equal("Night", data.ProgramConfigurationTemplate.TemplateName);
            Assert.Equal("07", data.ProgramConfigurationTemplate.AwakeTimeHour);
        }

        [Fact]
        public void AsciiExportLeavesTheStudyMeanArterialPressureUntouched()
        {
            var study = Study();
            study.BrachialBPData.Clear();
            // Heart rate 201 is out of range, so the exported line blanks the mean along with the
            // other values.
            study.BrachialBPData.Add(Reading(9, "140", "90", "201", "", "08:00", false, true)); // heart rate out of range

            WriteAscii(new ExportASCIIContainer { IsAllEditedBps = true, SelectedDelimiters = ExportDelimeters.Comma }, study);

            // The writer hides the value only in its output and leaves the study's own reading at
            // 100.
            Assert.Equal("100", study.BrachialBPData[0].MeanArterialPressure);
        }
    }
}
