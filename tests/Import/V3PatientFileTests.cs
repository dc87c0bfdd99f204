/*
 * Writes a version-3 patient text file holding two studies, reads it with AWPv3PatientFileReader,
 * and checks the imported patient and studies. Patient fields are compared as plain text, while
 * study values come back encrypted and are read through the database encrypter. Reading dates and
 * sleep and awake times are stored as encrypted numbers, turned back into dates with
 * BPDataConverter.
 */
using System;
using System.IO;
using System.Linq;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Import.Helper;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Import
{
    // A version-3 patient file read through the stand-in of the vendor's reader (stubs/landenex_file_dll_proj).
    public class V3PatientFileTests : IDisposable
    {
        /// <summary>
        /// Unique path per test instance; Dispose deletes the file after the test.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), "v3-" + Guid.NewGuid().ToString("N") + ".acn");

        public void Dispose() { File.Delete(_path); }

        [Fact]
        public void A_v3_file_gives_the_patient_its_study_and_readings()
        {
            // One record per line, a keyword followed by pipe-separated fields; the second STUDY
            // line starts the second study, with its own MONITOR line and reading.
            File.WriteAllLines(_path, new[]
            {
                "# made version-3 file",
                "PATIENT Müller, Eva Maria|P-3001",
                "DEMOGRAPHICS Hauptstr. 1|0301234|Caucasian|Female|1961-04-15|168|62",
                "EXTRA 12|INS-1|ASS-2|Dr. Kern",
                "THRESHOLDS 135|85|120|70",
                "THRESHOLDSLOW 90|50|80|45",
                "STUDY 2024-03-01 08:00|2024-03-02 08:00|0",
                "REASON 2|Hypertension",
                "MEDICATIONS none",
                "PHYSICIANS Anna Roth|Ben Stahl",
                "MONITOR 3|V2.1|22:00|06:30|280|1|1",
                "BP 2024-03-01 08:15|142|91|72|108|0||1|",
                "BP 2024-03-01 09:15|150|95|75|113|0|*|1|moved",
                "BP 2024-03-01 23:15|118|72|60|87|0||0|",
                "STUDY 2024-05-01 08:00|2024-05-02 08:00|0",
                "MONITOR 3|V2.1|23:30|07:00|280|1|1",
                "BP 2024-05-01 08:15|130|85|70|100|0||1|",
            });

            // No SQL Server here: take the plain AES database encrypter instead of asking the server.
            if (!ConnectionStringHelper.IsDatabaseAlwaysEncrypted.HasValue)
            {
                // Set only while still null, since the flag is static and a value already chosen
                // elsewhere in the process is kept.
                ConnectionStringHelper.IsDatabaseAlwaysEncrypted = false;
            }

            var reader = new AWPv3PatientFileReader();
            reader.ReadPatientData(_path);

            // Study values are decrypted with the encrypter the factory gives for the database.
            var decrypt = EncrypterFactory.GetDatabaseEncrypter();
            var patient = reader.ImportedPatient;
            // The name field "Müller, Eva Maria" is expected to split into last, first and middle
            // names.
            Assert.Equal(new[] { "P-3001", "Eva", "Maria", "Müller", "Hauptstr. 1", "Female", "168", "Dr. Kern" },
                new[] { patient.ExternalPatientId, patient.PatientFirstName, patient.PatientMiddleName, patient.PatientLastName, patient.AddressLine1, patient.Gender, patient.Height, patient.Physician });
            Assert.Equal(2, reader.ImportedPatientData.Studies.Count);
            var study = reader.ImportedPatientData.Studies[0];
            // Test reason and referring physician come from the REASON and PHYSICIANS lines and
            // are stored encrypted; the physician's last name is expected to be Roth.
            Assert.Equal("Hypertension", decrypt.Decrypt(study.TestReason));
            Assert.Equal("Roth", decrypt.Decrypt(study.ReferringPhysician.LastName));
            Assert.Equal(135, study.BrachialThreshold.AwakeSystolic);
            Assert.Equal("P-3001", study.ExternalPatientID);
            // Readings keep file order, with systolic, diastolic and awake flag taken from each BP
            // line's fields.
            Assert.Equal(new[] { "142/91/1", "150/95/1", "118/72/0" },
                study.BrachialBPData.Select(r => decrypt.Decrypt(r.Systolic) + "/" + decrypt.Decrypt(r.Diastolic) + "/" + decrypt.Decrypt(r.IsAwake)));
            // Only the second reading, whose line has a * field, is expected to be tagged.
            Assert.Equal(new[] { "false", "true", "false" }, study.BrachialBPData.Select(r => decrypt.Decrypt(r.IsTagged)));
            // The reading date is an encrypted number: decrypted, parsed to long and converted,
            // the third reading gives 23:15 on the study's first day.
            Assert.Equal(new DateTime(2024, 3, 1, 23, 15, 0),
                BPDataConverter.GetDateTimeWithRespectToReference(long.Parse(decrypt.Decrypt(study.BrachialBPData[2].ReadingDate))));
            // Each study keeps its own sleep period.
            Assert.Equal(new[] { "22:00-06:30", "23:30-07:00" }, reader.ImportedPatientData.Studies.Select(s =>
                BPDataConverter.GetDateTimeWithRespectToReference(long.Parse(decrypt.Decrypt(s.SleepTime))).ToString("HH:mm") + "-" +
                BPDataConverter.GetDateTimeWithRespectToReference(long.Parse(decrypt.Decrypt(s.AwakeTime))).ToString("HH:mm")));
        }
    }
}
