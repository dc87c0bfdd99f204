/*
 * Maps an event code record onto a PatientProgramEventCode for a program id the caller supplies.
 * System.Linq provides the Aggregate that flattens Data into text.
 */
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Schemas.Extensions
{
    // This class handles the translation of LANDENEXEventCode to PatientProgramEventCode
    public static class LANDENEXEventCodeExtensions
    {
        /// <summary>
        /// A null Data makes Aggregate throw ArgumentNullException, and a null value throws on its
        /// first property read.
        /// </summary>
        public static PatientProgramEventCode CreatePatientProgramEventCode(this LANDENEXEventCode value, long patientProgramId)
        {
            // Fields are copied as they are, with no StringEmptyIfNull. Data becomes one string
            // with a comma after each item, so {1, 2, 3} yields "1,2,3," and an empty sequence
            // yields an empty string from the string.Empty seed.
            return new PatientProgramEventCode
            {
                Index = value.Index,
                Code = value.Code,
                SubCode = value.SubCode,
                Crc32 = value.Crc32,
                LastBpReadingCount = value.LastBpReadingCount,
                DataLength = value.DataLength,
                Year = value.Year,
                Month = value.Month,
                Day = value.Day,
                Hour = value.Hour,
                Minute = value.Minute,
                Second = value.Second,
                Data = value.Data.Aggregate(string.Empty, (current, data) => current + (data + ",")),
                PatientProgramID = patientProgramId,
                IsNormalized = value.IsNormalized,
                SymbolId = value.SymbolId
            };
        }
    }
}
