/*
 * Writes one action line and one exception through the shared Log, then reads both files back.
 * Plain lines go to Log.Instance.FileName; exceptions go to a sibling file whose name adds
 * "-Exception" before the extension.
 */
using System;
using System.IO;
using ElsaFen.LANDENEX.Logger;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Logger
{
    public class LogTests
    {
        [Fact]
        public void Write_and_WriteException_put_their_lines_into_the_log_files()
        {
            // A unique marker keeps lines from earlier runs or other tests from matching.
            var marker = Guid.NewGuid().ToString("N");
            Log.Instance.Write("action-" + marker, "user-" + marker);
            Log.Instance.WriteException("user-" + marker, new InvalidOperationException("boom-" + marker));

            var log = File.ReadAllText(Log.Instance.FileName);
            Assert.Contains("\tuser-" + marker + "]\taction-" + marker, log);

            // Builds the exception file name; for "app.log" in the same folder this gives
            // "app-Exception.log".
            var exceptionFile = Path.Combine(Path.GetDirectoryName(Log.Instance.FileName),
                Path.GetFileNameWithoutExtension(Log.Instance.FileName) + "-Exception" + Path.GetExtension(Log.Instance.FileName));
            var errors = File.ReadAllText(exceptionFile);
            Assert.Contains("user-" + marker + "]Exception", errors);
            Assert.Contains("System.InvalidOperationException: boom-" + marker, errors);
        }
    }
}
