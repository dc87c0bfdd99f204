/*
 * Checks how PatientProgramPlaceholderService turns an export file-name template into a name. Each
 * test builds a patient program, changes one or two fields, and compares the output of
 * ReplacePlaceholder with an exact expected string.
 */
using System;
using System.Globalization;
using ElsaFen.LANDENEX.Configuration.Services;
using ElsaFen.LANDENEX.DataComponents;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.ConfigurationPart
{
    public class PatientProgramPlaceholderServiceTests
    {
        /// <summary>
        /// The time of day, 09:07:08, is what %TIME% must show, because %TIME% comes from the
        /// moment passed in and not from the program. A fixed value keeps the expected names
        /// constant.
        /// </summary>
        private static readonly DateTime Now = new DateTime(2024, 3, 5, 9, 7, 8);

        /// <summary>
        /// Each call builds a new program, so a test that changes a field does not affect the
        /// others.
        /// </summary>
        private static LANDENEXPatientProgram Program() => new LANDENEXPatientProgram
        {
            ExternalPatientID = "P-0042",
            PatientFirstName = "Anna",
            PatientLastName = "Berg",
            StudyStartDateDate = "2024-03-04 08:15:00",
            BirthDate = "1960-12-24",
            Note1 = "n1",
            Note2 = "n2",
            StudyReference = "REF7"
        };

        [Fact]
        public void ReplacePlaceholder_fills_every_placeholder_of_an_export_file_name()
        {
            var name = new PatientProgramPlaceholderService().ReplacePlaceholder(
                "%PATID%_%LAST%_%FIRST%_%DATE%_%TIME%_%USER%_%DOB%_%NOTE1%_%STUDYREF%_%NOTE2%.pdf", Now, "drwho", Program());

            // The study start text 08:15:00 comes out as 08-15-00, with hyphens in place of
            // colons. %USER% is the user name argument.
            Assert.Equal("P-0042_Berg_Anna_2024-03-04 08-15-00_09-07-08_drwho_1960-12-24_n1_REF7_n2.pdf", name);
        }

        /// <summary>
        /// A slash or NUL character is removed from the patient ID. The slash in "out/" is also
        /// removed from the template itself, so "out/%PATID%.asc" gives "outP1.asc" rather than a
        /// file inside a subfolder.
        /// </summary>
        [Theory]
        [InlineData("12/34", "%PATID%.asc", "1234.asc")]
        [InlineData("12\0" + "34", "%PATID%.asc", "1234.asc")]
        [InlineData("P1", "out/%PATID%.asc", "outP1.asc")]
        public void ReplacePlaceholder_strips_characters_invalid_in_paths_from_values_and_template(string patientId, string template, string expected)
        {
            var program = Program();
            program.ExternalPatientID = patientId;

            Assert.Equal(expected, new PatientProgramPlaceholderService().ReplacePlaceholder(template, Now, "u", program));
        }

        [Fact]
        public void ReplacePlaceholder_leaves_unknown_birth_date_and_missing_notes_empty()
        {
            var program = Program();
            // DateTime.MinValue written in the current culture counts as an unknown birth date.
            // The brackets in the template show that it becomes an empty string, as does the null
            // note, without throwing.
            program.BirthDate = DateTime.MinValue.ToString(CultureInfo.CurrentCulture);
            program.Note1 = null;

            Assert.Equal("[][]n2", new PatientProgramPlaceholderService().ReplacePlaceholder("[%DOB%][%NOTE1%]%NOTE2%", Now, "u", program));
        }

        [Fact]
        public void ReplacePlaceholder_writes_afternoon_times_on_the_24_hour_clock()
        {
            var program = Program();
            program.StudyStartDateDate = "2024-03-04 20:15:00";

            // Uses a 24-hour clock. On a 12-hour clock, 20:15:00 would become 08-15-00 and
            // 14:07:08 would become 02-07-08.
            Assert.Equal("2024-03-04 20-15-00_14-07-08",
                new PatientProgramPlaceholderService().ReplacePlaceholder("%DATE%_%TIME%", new DateTime(2024, 3, 5, 14, 7, 8), "u", program));
        }
    }
}
