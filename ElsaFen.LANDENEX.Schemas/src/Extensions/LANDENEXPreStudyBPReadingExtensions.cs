/*
 * Maps a pre-study reading to a PatientProgramPreStudyBPReading and keeps its program id.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Extensions;

namespace ElsaFen.LANDENEX.Schemas.Extensions
{
    // This class handles the translation of LANDENEXPreStudyBPReading to PatientProgramPreStudyBPReading
    public static class LANDENEXPreStudyBPReadingExtensions
    {
        public static PatientProgramPreStudyBPReading CreatePatientProgramPreStudyBPReading(this LANDENEXPreStudyBPReading value)
        {
            // Deleted is always set to "N", whatever the source holds. Systolic, Diastolic and
            // BPReadingDate are copied unchanged, and only BPReadingAt and No go through
            // StringEmptyIfNull.
            return new PatientProgramPreStudyBPReading
            {
                PatientProgramID = value.PatientProgramID,
                BPReadingAt = value.BPReadingAt.StringEmptyIfNull(),
                No = value.No.StringEmptyIfNull(),
                Systolic = value.Systolic,
                Diastolic = value.Diastolic,
                BPReadingDate = value.BPReadingDate,
                Deleted = "N"
            };
        }
    }
}
