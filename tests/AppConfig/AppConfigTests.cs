/*
 * Checks that GetLinkerTime reads the link timestamp from an assembly's PE header. The second test
 * writes a known timestamp into a copy and expects it back, in UTC or converted to local time.
 */
using System;
using System.IO;
using System.Reflection;
using ElsaFen.LANDENEX.AppConfig;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.AppConfig
{
    public class AppConfigTests
    {
        [Fact]
        public void GetLinkerTime_of_a_built_assembly_is_its_build_time()
        {
            var assembly = typeof(AssemblyExtensions).Assembly;

            var linkerTime = assembly.GetLinkerTime(TimeZoneInfo.Utc);

            // The file's write time may be at most one hour after the link time.
            Assert.InRange(File.GetLastWriteTimeUtc(assembly.Location) - linkerTime, TimeSpan.Zero, TimeSpan.FromHours(1));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void GetLinkerTime_reads_the_PE_header_timestamp_in_the_target_zone(bool utcTarget)
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var copy = Path.Combine(folder, "LinkerTimeCopy.dll");
            var bytes = File.ReadAllBytes(typeof(AssemblyExtensions).Assembly.Location);
            var stamped = new DateTime(2019, 3, 4, 5, 6, 7, DateTimeKind.Utc);
            // The DOS header stores the PE header's offset at byte 60.
            var peOffset = BitConverter.ToInt32(bytes, 60);
            // TimeDateStamp sits 8 bytes into the PE header, after the 4-byte signature, 2-byte
            // machine and 2-byte section count. It counts seconds since the Unix epoch.
            BitConverter.GetBytes((int)(stamped - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds)
                .CopyTo(bytes, peOffset + 8);
            File.WriteAllBytes(copy, bytes);

            // A null zone means local time.
            var linkerTime = Assembly.LoadFile(copy).GetLinkerTime(utcTarget ? TimeZoneInfo.Utc : null);

            Assert.Equal(utcTarget ? stamped : TimeZoneInfo.ConvertTimeFromUtc(stamped, TimeZoneInfo.Local), linkerTime);
        }
    }
}
