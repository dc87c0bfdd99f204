using System;
using System.IO;
using System.Reflection;

namespace ElsaFen.LANDENEX.AppConfig
{
    public static class AssemblyExtensions
    {
        /// <summary>
        /// Return the linker timestamp.
        /// </summary>
        /// <remarks>
        /// This extension method is only used to obtain the datetime when the dll was stamped.
        /// The method will convert the timestamp to the target timezone if specified.
        /// </remarks>
        /// <param name="assembly"> The assembly being invoked. </param>
        /// <param name="target"> The target time zone to convert to. </param>
        /// <returns> A Datetime converted to target time zone.</returns>
        public static DateTime GetLinkerTime(this Assembly assembly, TimeZoneInfo target = null)
        {
            var filePath = assembly.Location;
            const int c_PeHeaderOffset = 60;
            const int c_LinkerTimestampOffset = 8;

            var buffer = new byte[2048];

            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                stream.Read(buffer, 0, 2048);

            var offset = BitConverter.ToInt32(buffer, c_PeHeaderOffset);
            var secondsSince1970 = BitConverter.ToInt32(buffer, offset + c_LinkerTimestampOffset);
            var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            
            var linkTimeUtc = epoch.AddSeconds(secondsSince1970);

            var tz = target ?? TimeZoneInfo.Local;
            var localTime = TimeZoneInfo.ConvertTimeFromUtc(linkTimeUtc,tz);

            return localTime;
        }
    }
}
