/*
 * Fills a file-name template by replacing each percent-delimited code with a value taken from a
 * patient program, the current time and the user name. CreatePlaceholders builds the code-to-value
 * map, ReplacePlaceholder applies every entry to the content, and the result is then stripped of
 * characters that are not valid in file names or paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;

namespace ElsaFen.LANDENEX.Configuration.Services
{
    public class PatientProgramPlaceholderService : IPatientProgramPlaceholderService
    {
        public string PatientIdCode
        {
            get { return "%PATID%"; }
        }

        public string StudyDateCode
        {
            get { return "%DATE%"; }
        }

        public string FirstNameCode
        {
            get { return "%FIRST%"; }
        }

        public string CurrentTimeCode
        {
            get { return "%TIME%"; }
        }

        public string LastNameCode
        {
            get { return "%LAST%"; }
        }

        public string LANDENEXUserCode
        {
            get { return "%USER%"; }
        }

        public string BirthDateCode
        {
            get { return "%DOB%"; }
        }

        public string Note1Code
        {
            get { return "%NOTE1%"; }
        }

        public string StudyReferenceCode
        {
            get { return "%STUDYREF%"; }
        }

        public string Note2Code
        {
            get { return "%NOTE2%"; }
        }

        public string ReplacePlaceholder(string content, DateTime currentTime, string landenexUserName, LANDENEXPatientProgram patientProgram)
        {
            // The map is rebuilt on every call, so each replacement reflects the current time and
            // the patient program passed in.
            var placeholders = CreatePlaceholders(currentTime, landenexUserName, patientProgram);

            foreach (var placeholder in placeholders.Keys)
            {
                // Each code is replaced in sequence on the running result, so every occurrence of
                // a code is substituted, not just the first one.
                content = content.Replace(placeholder, placeholders[placeholder]);
            }

            // Stripping runs after substitution, so it cleans both the template text and the
            // inserted patient values.
            return RemoveIllegalCharacters(content);
        }

        private static string RemoveIllegalCharacters(string content)
        {
            var invalid = Path.GetInvalidFileNameChars().Union(Path.GetInvalidPathChars()).ToArray();

            // Splitting on every invalid character and joining the pieces drops those characters.
            // For example, "a/b:c" becomes "abc", and any path separator in the template also
            // disappears.
            return string.Concat(content.Split(invalid));
        }

        private Dictionary<string, string> CreatePlaceholders(DateTime currentTime, string landenexUserName, LANDENEXPatientProgram patientProgram)
        {
            // Times use hyphens instead of colons. A current time of 14:05:09 becomes "14-05-09".
            return new Dictionary<string, string>
            {
                { PatientIdCode, patientProgram.ExternalPatientID },
                { StudyDateCode, HelperFunctions.StringToDate(patientProgram.StudyStartDateDate).ToString("yyyy-MM-dd HH-mm-ss")},
                { FirstNameCode, patientProgram.PatientFirstName },
                { CurrentTimeCode, currentTime.ToString("HH-mm-ss") },
                { LastNameCode, patientProgram.PatientLastName },
                { LANDENEXUserCode, landenexUserName },
                { BirthDateCode, GetBirthDate(patientProgram) },
                { Note1Code, patientProgram.Note1 },
                { StudyReferenceCode, patientProgram.StudyReference },
                { Note2Code, patientProgram.Note2 },
            };
        }

        private static string GetBirthDate(LANDENEXPatientProgram patientProgram)
        {
            var date = HelperFunctions.StringToDate(patientProgram.BirthDate);

            // DateTime.MinValue from the conversion is treated as no birth date, so %DOB% is
            // replaced with nothing.
            if (date == DateTime.MinValue)
                return String.Empty;

            return date.ToString("yyyy-MM-dd");
        }
    }
}
