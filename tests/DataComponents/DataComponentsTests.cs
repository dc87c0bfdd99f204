/*
 * Covers the study data types. Deep cloning of a patient program and of its readings and points
 * must produce independent copies. A dosage response sequence derives its display values from its
 * readings, and selecting a study raises events in a set order. UserParameter values must survive
 * an XML round trip. A configuration container passes itself to its builder when it is
 * constructed, and the wrapping exceptions carry the inner exception. RecordingBuilder records
 * what the container gives it during construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.DataComponents
{
    public class DataComponentsTests
    {
        [Fact]
        public void Clone_copies_the_whole_study_graph()
        {
            // Every nested collection and threshold object gets one entry, so the clone is checked
            // across the whole graph.
            var program = new LANDENEXPatientProgram
            {
                PatientFirstName = "Ann",
                PatientProgramID = 7,
                BrachialThreshold = new BPThreshold { AwakeSystolic = 135, BrachialBPStandard = BrachialBPStandard.ESH },
                BPDataEventCodes = new List<LANDENEXEventCode> { new LANDENEXEventCode { Code = 108, Data = { 1, 2 } } },
                CentralWaveformData = new List<LANDENEXCentralWaveformBPData> { new LANDENEXCentralWaveformBPData { Index = 3 } },
                DoseResponseSequences = new Collection<LANDENEXDoseResponseSequence> { new LANDENEXDoseResponseSequence { DoseResponseDuration = 2 } },
            };
            // These collections are added to, not assigned, so a newly built program must already
            // hold them.
            program.BrachialBPData.Add(new AWPBPData { RecordId = 1, Systolic = "120", Checksum = true });
            program.AdditionalTimePeriods.Add(new SpecialTimePeriod { SequenceName = "Lunch", StartTime = TimeSpan.FromHours(12) });
            program.DosageResponseSequences.Add(new DosageResponseSequence { SequenceId = 1 });

            var copy = program.Clone();

            // NotSame shows the reading was copied, not shared. The remaining asserts only check
            // that values were carried over.
            Assert.NotSame(program.BrachialBPData[0], copy.BrachialBPData[0]);
            Assert.Equal("120", copy.BrachialBPData[0].Systolic);
            Assert.Equal(135, copy.BrachialThreshold.AwakeSystolic);
            Assert.Equal(BrachialBPStandard.ESH, copy.BrachialThreshold.BrachialBPStandard);
            Assert.Equal(new[] { 1, 2 }, copy.BPDataEventCodes[0].Data);
            Assert.Equal(3, copy.CentralWaveformData[0].Index);
            Assert.Equal(2, copy.DoseResponseSequences[0].DoseResponseDuration);
            Assert.Equal(TimeSpan.FromHours(12), copy.AdditionalTimePeriods[0].StartTime);
            Assert.Equal("Ann", copy.PatientFirstName);
            Assert.Equal(7, copy.PatientProgramID);
            Assert.Equal(1, copy.DosageResponseSequences[0].SequenceId);
        }

        [Fact]
        public void DosageResponseSequence_derives_its_texts_and_points_from_its_readings()
        {
            var start = new DateTime(2024, 5, 1, 8, 5, 0);
            // Two readings 15 minutes apart. Only the first has central systolic and AIx values.
            var sequence = new DosageResponseSequence { SequenceId = 2, StartTime = start, ValidNumberOfReadingsInSequence = 2 };
            sequence.DosageResponseReadings.Add(new BPDataReading { ReadingDateTime = start, BrachialSysValue = 130, CentralSysValue = 120, AIx = 25 });
            sequence.DosageResponseReadings.Add(new BPDataReading { ReadingDateTime = start.AddMinutes(15), BrachialSysValue = 140 });

            // Name comes from SequenceId, Samples from ValidNumberOfReadingsInSequence as text,
            // and Time from StartTime as HH:mm (08:05).
            Assert.Equal("Sequence 2", sequence.Name);
            Assert.Equal("2", sequence.Samples);
            Assert.Equal("08:05", sequence.Time);
            // Each reading gives one point. Y is the brachial systolic value, and X is the reading
            // time as an OLE Automation date.
            Assert.Equal(new[] { 130d, 140d }, new[] { sequence.SysDataPoints[0].Y, sequence.SysDataPoints[1].Y });
            Assert.Equal(start.AddMinutes(15).ToOADate(), sequence.SysDataPoints[1].X);
            // The second reading has no central systolic value, so it adds no central point.
            Assert.Single(sequence.CSysDataPoints);
            Assert.Equal(25, sequence.AixDataPoints[0].Y);
        }

        [Fact]
        public void Copies_of_readings_and_points_are_independent()
        {
            var waveform = new CentralWaveformBPData { Index = 4, MeasuredBrachialCuffWaveform = new Collection<float> { 1f, 2f }, CentralAveragePressurePulse = new Collection<float> { 3f } };
            var copy = waveform.Clone();
            // After the copy's list is cleared, the original still holds two values, so Clone
            // copied the float collection rather than sharing it.
            copy.MeasuredBrachialCuffWaveform.Clear();
            Assert.Equal(2, waveform.MeasuredBrachialCuffWaveform.Count);
            Assert.Equal(4, copy.Index);

            var when = new DateTime(2024, 5, 1, 9, 0, 0);
            var point = new BPDataPoint(1, when, 120, false, 135, 120);
            Assert.Equal(when.ToOADate(), point.X);
            // The clone's X follows its own ReadingDate, moving one hour later, while the
            // original's X stays put. X is therefore tied to each point's ReadingDate.
            var moved = point.Clone();
            moved.ReadingDate = when.AddHours(1);
            Assert.Equal(when.AddHours(1).ToOADate(), moved.X);
            Assert.Equal(when.ToOADate(), point.X);
        }

        [Fact]
        public void Selecting_a_study_raises_SettingsUpdated()
        {
            var study = new PatientStudy();
            var raised = new List<string>();
            study.SettingsUpdated += (s, e) => raised.Add("settings");
            study.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            study.IsStudySelected = true;

            // PropertyChanged for IsStudySelected fires before SettingsUpdated.
            Assert.Equal(new[] { "IsStudySelected", "settings" }, raised);
        }

        [Fact]
        public void UserParameter_reads_back_the_settings_it_writes()
        {
            var written = new UserParameter { AuthenticationRequired = true, AutoLogOff = true, LogOffMins = 15, NumberOfAttempts = 5 };

            var read = UserParameter.ReadFromXml(written.WriteToXml().ToString());

            Assert.True(read.AuthenticationRequired && read.AutoLogOff);
            Assert.Equal(15, read.LogOffMins);
            Assert.Equal(5, read.NumberOfAttempts);
            Assert.Equal(written.ParamKey, read.ParamKey);
            // If the LogOffMins element is missing, it reads back as 0.
            Assert.Equal(0, UserParameter.ReadFromXml("<UserParameter><AutoLogOff>true</AutoLogOff></UserParameter>").LogOffMins);
        }

        [Fact]
        public void Creating_a_configuration_container_hands_it_to_the_builder()
        {
            var builder = new RecordingBuilder();
            var export = new LANDENEXExportConfiguration { AsciiFilename = "a.txt" };

            // Passing the builder in the constructor is enough. The container must already hold
            // its XML, since Build reads the root name from it.
            var container = new LANDENEXConfigurationContainer(new XElement(ConfigSection.Landenex.ToString()), export, builder);

            Assert.Same(container, builder.Built);
            Assert.Equal("Landenex", builder.RootName);
            // The export configuration is kept by reference, not copied.
            Assert.Same(export, container.ExportConfiguration);
        }

        [Fact]
        public void Exceptions_carry_the_wrapped_exception_and_its_message()
        {
            var inner = new InvalidOperationException("db down");
            Exception[] wrapped =
            {
                new LANDENEXDbContextException(inner), new LANDENEXModelException(inner), new LANDENEXViewModelException(inner),
                new LANDENEXException(inner), new LANDENEXHelperException(inner),
            };

            // Each of the five types takes the inner exception's message as its own.
            Assert.All(wrapped, e => { Assert.Same(inner, e.InnerException); Assert.Equal("db down", e.Message); });
        }

        /// <summary>
        /// Stores the container passed to Build and the local name of its configuration root at
        /// that moment.
        /// </summary>
        private class RecordingBuilder : IConfigurationContainerBuilder
        {
            public LANDENEXConfigurationContainer Built { get; private set; }

            public string RootName { get; private set; }

            public void Build(LANDENEXConfigurationContainer landenexConfigurationContainer)
            {
                this.Built = landenexConfigurationContainer;
                this.RootName = landenexConfigurationContainer.ConfigurationXml.Name.LocalName;
            }
        }
    }
}
