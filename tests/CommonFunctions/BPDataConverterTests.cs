/*
 * Tests BPDataConverter. It turns a patient program's string readings into BPDataReading and
 * BPRecord objects, sets event tags from error codes, checksums and nearby event codes, and maps
 * interval indexes to minutes. Readings come from one helper at a fixed time. Events come from
 * another, placed a given number of seconds from that time. Some tag cases also pass through
 * ConvertDataToBPRecord, which must compute the same event code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DataComponents;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.CommonFunctions
{
    public class BPDataConverterTests
    {
        private static readonly DateTime ReadingTime = new DateTime(2020, 1, 2, 10, 0, 30);

        /// <summary>
        /// The end date is one minute after the start. Every field is a string except Checksum.
        /// </summary>
        private static AWPBPData Reading(string errorCode = "0", bool checksum = true, string systolic = "120") => new AWPBPData
        {
            RecordId = 7, Systolic = systolic, Diastolic = "80", HeartRate = "70", PulsePressure = "40", MeanArterialPressure = "93",
            AugmentationPressure = "9", ErrorCode = errorCode, IsTagged = "false", Checksum = checksum, DiaryComment = "walk",
            ReadingDate = ReadingTime.ToString("yyyy-MM-dd HH:mm:ss"), ReadingEndDate = ReadingTime.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss")
        };

        private static List<LANDENEXEventCode> EventAt(int code, int secondsAfterReading)
        {
            // A negative offset places the event before the reading.
            var at = ReadingTime.AddSeconds(secondsAfterReading);
            return new List<LANDENEXEventCode>
            {
                new LANDENEXEventCode { Code = code, Year = at.Year, Month = at.Month, Day = at.Day, Hour = at.Hour, Minute = at.Minute, Second = at.Second }
            };
        }

        [Fact]
        public void Brachial_and_central_strings_become_a_reading_with_NC_for_9999()
        {
            var program = new LANDENEXPatientProgram();
            program.BrachialBPData.Add(Reading());
            program.CentralBPData.Add(new LANDENEXCentralBPData
            {
                RecordId = 7, Systolic = "110", Diastolic = "79", HeartRate = "71", PulsePressure = "31", MeanArterialPressure = "9999",
                AugmentationPressure = "9999", AugmentationIndex = "25", AugmentationIndex75 = "9999", cIndex = 3
            });

            // Brachial and central rows are paired by RecordId.
            var reading = new BPDataConverter().ConvertAWPBPDataToBPDataReading(program).Single();

            Assert.Equal(7, reading.SrNo);
            Assert.Equal("walk", reading.Comment);
            Assert.Equal(new[] { 120.0, 80, 70, 40, 93 }, new[] { reading.BrachialSysValue, reading.BrachialDiaValue, reading.HeartRate, reading.PulsePressure, reading.BrachialMAPValue });
            Assert.Equal("120", reading.BrachialSysValueDisplay);
            Assert.Equal(ReadingTime, reading.ReadingDateTime);
            Assert.False(reading.IsTagged);
            Assert.Equal(new[] { 110.0, 79, 71, 31, 25 }, new[] { reading.CentralSysValue, reading.CentralDiaValue, reading.CentralHeartRate, reading.CPP, reading.AIx });
            Assert.Equal(3, reading.CIndex);
            // Each 9999 shows as NC, while real values show as text; the numeric fields are parsed
            // from the strings.
            Assert.Equal(new[] { "NC", "NC", "25", "NC", "31" }, new[] { reading.CAPDisplay, reading.CMAPDisplay, reading.AlxDisplay, reading.Alx_75Display, reading.CPPDisplay });
        }

        [Theory]
        [InlineData(2, true, 0, 0, "*", "2")]      // erroneous code
        [InlineData(4, true, 0, 0, "!", "4")]      // permanent code
        [InlineData(101, true, 0, 0, "r101", "101")] // manual code
        [InlineData(999, true, 0, 0, "", "999")]   // unknown code
        [InlineData(2, false, 0, 0, "!", "2")]     // checksum failed
        [InlineData(2, true, 7, 5, "!", "7")]      // permanent event within 5 s replaces the code
        [InlineData(2, true, 7, -6, "*", "2")]     // ... but not 6 s away
        [InlineData(2, true, 101, 0, "*", "2")]    // a manual event is no permanent tag
        public void Event_tags_follow_the_code_checksum_and_nearby_permanent_events(int code, bool checksum, int eventCode, int eventOffset, string tag, string errorCode)
        {
            var reading = Reading(code.ToString(), checksum);
            var events = eventCode == 0 ? new List<LANDENEXEventCode>() : EventAt(eventCode, eventOffset);

            // SetEventTagForBpData also rewrites the reading's ErrorCode and IsTagged, which the
            // next two assertions check.
            Assert.Equal(tag, new BPDataConverter().SetEventTagForBpData(code, reading, checksum, events));
            Assert.Equal(errorCode, reading.ErrorCode);
            // Both "*" and "!" mark the reading as tagged, while "r101" and an empty tag do not.
            Assert.Equal(tag == "*" || tag == "!" ? "true" : "false", reading.IsTagged);

            // A fresh reading goes through the record path, which must reach the same event code;
            // only "!" counts as erroneous there.
            var record = new BPDataConverter().ConvertDataToBPRecord(new[] { Reading(code.ToString(), checksum) }, events).Single();
            Assert.Equal(errorCode, record.EventCode);
            Assert.Equal(tag == "!", record.IsErroneousEventCode);
        }

        [Fact]
        public void A_zero_reading_is_always_tagged_as_erroneous()
        {
            var reading = Reading("2", systolic: "0");
            // A systolic of 0 overrides code 2, which would otherwise give "*".
            Assert.Equal("!", new BPDataConverter().SetEventTagForBpData(2, reading, true, new List<LANDENEXEventCode>()));
        }

        [Fact]
        public void Readings_become_BPRecords_with_whole_minutes()
        {
            var record = new BPDataConverter().ConvertDataToBPRecord(new[] { Reading() }, null).Single();

            Assert.Equal(new[] { 7, 120, 80, 70, 40, 93, 9, 0 }, new[] { record.RecordId, record.Systolic, record.Diastolic, record.HeartRate, record.PulsePressure, record.MeanArterialPressure, record.AugmentationPressure, record.ErrorCode });
            // The 30 seconds of the reading time are dropped.
            Assert.Equal(new DateTime(2020, 1, 2, 10, 0, 0), record.ReadingDateTime);
            Assert.Equal("walk", record.DiaryComment);
            // The string "false" parses to an untagged record.
            Assert.False(record.IsTagged);
        }

        [Theory]
        [InlineData(1, 1, "5", "5")]
        [InlineData(5, 2, "30", "60")]
        [InlineData(9, 3, "120", "360")]
        [InlineData(0, 1, "", "")]
        [InlineData(10, 1, "", "")]
        public void Interval_index_maps_to_minutes(int brachialIndex, int centralIndex, string brachial, string central)
        {
            // Valid brachial indexes run from 1 to 9: index 1 gives 5 minutes and index 9 gives
            // 120. Indexes 0 and 10 give empty text.
            Assert.Equal(brachial, BPDataConverter.GetBrachialTimeInterval(brachialIndex));
            // The central interval is the brachial minutes times the central index, so 30 × 2 = 60
            // and 120 × 3 = 360. It is empty whenever the brachial index is out of range.
            Assert.Equal(central, BPDataConverter.GetCentralTimeInterval(brachialIndex, centralIndex));
        }

        [Fact]
        public void A_reading_with_a_permanent_code_keeps_the_error_tag()
        {
            var program = new LANDENEXPatientProgram();
            program.BrachialBPData.Add(Reading("4"));

            var reading = new BPDataConverter().ConvertAWPBPDataToBPDataReading(program).Single();

            Assert.Equal("!", reading.TaggedContent);
            // A permanent-code reading shows dashes instead of its systolic value.
            Assert.Equal("--", reading.BrachialSysValueDisplay);
        }

        [Theory]
        [InlineData("0", "0", "")]
        [InlineData("4", "0", "4")]
        public void Central_records_keep_the_computed_event_code(string errorCode, string storedEventCode, string eventCode)
        {
            var central = new LANDENEXCentralBPData
            {
                RecordId = 7, Systolic = "110", Diastolic = "79", HeartRate = "71", ErrorCode = errorCode, EventCode = storedEventCode,
                IsTagged = "false", ReadingDate = ReadingTime.ToString("yyyy-MM-dd HH:mm:ss")
            };

            var record = new BPDataConverter().ConvertToCentralBpRecords(new[] { central }, new List<LANDENEXEventCode>()).Single();

            // The record's event code follows ErrorCode, not the stored EventCode: "4" stays "4",
            // and "0" becomes empty.
            Assert.Equal(eventCode, record.EventCode);
        }
    }
}
