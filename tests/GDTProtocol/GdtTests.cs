/*
 * Tests the GDT protocol layer: GDTInterpreter parsing 6302 and 6311 request files built line by
 * line, and the exceptions it raises for a wrong file type, a malformed line or an unparsable
 * value. It also tests GDTWriter producing a 6310 result file whose line lengths, record length
 * and encoding read back, together with the writer's length and required-field checks.
 */
using System;
using System.Linq;
using ElsaFen.LANDENEX.GDTProtocol;
using ElsaFen.LANDENEX.GDTProtocol.Exceptions;
using ElsaFen.LANDENEX.GDTProtocol.GDT6310;
using ElsaFen.LANDENEX.GDTProtocol.Models;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.GDTProtocol
{
    public class GdtTests
    {
        // One GDT line: 3-digit length of the whole line (CRLF included), 4-digit field code, content.
        private static string Line(int code, string content) => $"{content.Length + 9:D3}{code:D4}{content}\r\n";

        /// <summary>
        /// For example, Line(3000, "1234") gives 013, then 3000, then 1234 and CRLF, 13 characters
        /// in all. In the header, 8315 gives receiver ABPM, 8316 sender PRAXIS and 9218 version
        /// 02.10, and 9206 value 3 is read as CP1252.
        /// </summary>
        private static string Header(string type) =>
            Line(8000, type) + Line(8315, "ABPM") + Line(8316, "PRAXIS") + Line(9206, "3") + Line(9218, "02.10");

        [Fact]
        public void Interprets_a_6302_new_study_request()
        {
            // 3103 is read as day, month, year, so 01021970 is 1 February 1970, and 3110 value 1
            // gives Male. The height uses a comma and the weight a dot as decimal separator, and
            // both parse. The unknown 9999 line is ignored.
            var content = Header("6302") + Line(3000, "1234") + Line(3101, "Muster") + Line(3102, "Max")
                + Line(3103, "01021970") + Line(3110, "1") + Line(3622, "180,5") + Line(3623, "75.2")
                + Line(8402, "ABPM01") + Line(8410, "T1") + Line(9999, "ignored");
            var interpreter = new GDTInterpreter();

            var file = interpreter.Interpret6302File(content);

            Assert.Equal(GDTFile.NewStudyRequest, interpreter.GetGDTFileType(content));
            Assert.Equal(UsedType.CP1252, interpreter.GetUsedType(content));
            Assert.Equal("ABPM", file.Header.GDTReceiverId);
            Assert.Equal("PRAXIS", file.Header.GDTSenderId);
            Assert.Equal("02.10", file.Header.GDTVersion);
            Assert.Equal("1234", file.Patient.Id);
            Assert.Equal("Muster", file.Patient.Name);
            Assert.Equal("Max", file.Patient.FirstName);
            Assert.Equal(new DateTime(1970, 2, 1), file.Patient.BirthDate);
            Assert.Equal(Gender.Male, file.Patient.Gender);
            Assert.Equal(180.5f, file.Patient.HeightInCm);
            Assert.Equal(75.2f, file.Patient.WeightInKg);
            Assert.Equal("ABPM01", file.Patient.MethodSpecificField);
            Assert.Equal("T1", file.Patient.TestId);
        }

        [Fact]
        public void Interprets_a_6311_review_request_with_treatment_and_reading_times()
        {
            // Each date field is joined with its time field, so 6200 15032024 with 6201 101500
            // gives 2024-03-15 10:15:00.
            var content = Header("6311") + Line(3000, "77") + Line(3101, "Muster") + Line(6200, "15032024")
                + Line(6201, "101500") + Line(8432, "16032024") + Line(8439, "083000") + Line(8402, "ABPM01");

            var file = new GDTInterpreter().Interpret6311File(content);

            Assert.Equal("77", file.Patient.Id);
            Assert.Equal(new DateTime(2024, 3, 15, 10, 15, 0), file.Patient.TreatmentDate);
            Assert.Equal(new DateTime(2024, 3, 16, 8, 30, 0), file.Patient.ReadingDate);
            Assert.Equal("ABPM01", file.Patient.MethodSpecificField);
        }

        [Fact]
        public void Reading_errors_raise_the_protocols_exceptions()
        {
            var interpreter = new GDTInterpreter();
            var wrongType = Assert.Throws<InvalidGDTFileTypeException>(() => interpreter.Interpret6302File(Header("6311")));
            // The message names the file type found and the one expected.
            Assert.Equal("The GDT file type ReviewStudyDataRequest was found where NewStudyRequest was expected.", wrongType.Message);
            // A line too short to hold a length and a field code raises InvalidCodeException.
            Assert.Throws<InvalidCodeException>(() => interpreter.Interpret6302File(Header("6302") + "01\r\n"));
            // An ISO-style birth date does not match the day-month-year form, so it raises
            // ParseFailedException.
            Assert.Throws<ParseFailedException>(() => interpreter.Interpret6302File(Header("6302") + Line(3103, "1970-02-01")));
        }

        /// <summary>
        /// Minimal 6310 result holding the fields the writer needs, one invalid test and one
        /// category.
        /// </summary>
        private static File6310 Result()
        {
            var file = new File6310();
            file.Header.GDTFile = GDTFile.StudyDataTransfer;
            file.Header.GDTVersion = "02.10";
            file.Header.UsedType = UsedType.CP1252;
            file.Patient.Id = "1234";
            file.Patient.Name = "Muster";
            file.Patient.BirthDate = new DateTime(1970, 2, 1);
            file.Patient.MethodSpecificField = "ABPM01";
            file.Tests.Add(new Test { Id = "T1", TestStatus = TestStatus.Invalid });
            file.Categories.Add(new Category { Name = "Mean", Content = "120/80" });
            return file;
        }

        [Fact]
        public void Writes_a_6310_result_file_that_reads_back()
        {
            var file = Result();
            file.Patient.ResultTexts.Add(new string('x', 130));

            // false skips the length validation that the next test turns on.
            var text = GDTWriter.Create().WriteFile(file, false);

            var lines = text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Each line's three-digit prefix counts the line with its CRLF, which Split removed,
            // hence the + 2.
            Assert.All(lines, l => Assert.Equal(int.Parse(l.Substring(0, 3)), l.Length + 2));
            Assert.Equal(GDTFile.StudyDataTransfer, new GDTInterpreter().GetGDTFileType(text));
            Assert.Equal(UsedType.CP1252, new GDTInterpreter().GetUsedType(text));
            // The second line, field 8100, holds the length of the whole file as five digits, so
            // the writer must count that line in its own total.
            Assert.Equal("8100" + text.Length.ToString("D5"), lines[1].Substring(3));
            Assert.Contains("3000" + "1234", lines.Select(l => l.Substring(3)));
            // The birth date is written back day first, as 01021970.
            Assert.Contains("310301021970", lines.Select(l => l.Substring(3)));
            Assert.Contains("6226" + "3", lines.Select(l => l.Substring(3)));
            // The 130-character text is expected on three 6228 lines, and 6226 above holds 3,
            // matching that count.
            Assert.Equal(3, lines.Count(l => l.Substring(3, 4) == "6228"));
            // The Invalid test status is expected as field 8418 with value B.
            Assert.Contains("8418B", lines.Select(l => l.Substring(3)));
        }

        [Fact]
        public void Writing_checks_lengths_and_required_fields()
        {
            var tooLong = Result();
            tooLong.Patient.Name = new string('n', 29);
            // With validation on, a 29-character name exceeds the 28-character limit of field
            // 3101.
            var ex = Assert.Throws<InvalidLengthException>(() => GDTWriter.Create().WriteFile(tooLong, true));
            Assert.Equal("The field 3101 (Name) is longer than 28 characters.", ex.Message);
            // With validation off, the same file writes without error.
            GDTWriter.Create().WriteFile(tooLong, false);

            var noId = Result();
            noId.Patient.Id = null;
            // A missing patient id fails even with validation off.
            Assert.Throws<RequiredFieldException>(() => GDTWriter.Create().WriteFile(noId, false));
        }
    }
}
