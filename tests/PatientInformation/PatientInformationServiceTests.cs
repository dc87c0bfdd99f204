/*
 * Tests two pieces of the patient information services. PatientReconciliationService.Match decides
 * whether an imported patient agrees with the one in the database. AutoMapperService copies study
 * fields to a patient, both from plain studies and from studies encrypted with the database
 * encrypter. For Match, a blank field in the import always passes, while a blank field in the
 * database that is filled in the import fails. Names compare case-sensitively, and birth dates
 * compare as dates.
 */
using System.Globalization;
using System.Threading;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Encrypter.Encrypter;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.PatientInformation.Services;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.PatientInformation
{
    public class PatientInformationServiceTests
    {
        /// <summary>
        /// Every default is the same for both sides, so a test that overrides one argument changes
        /// only that one field between target and source.
        /// </summary>
        private static LANDENEXPatient Patient(string last = "Doe", string first = "Jane", string birthDate = "1960-03-01", string city = "Bern")
        {
            return new LANDENEXPatient
            {
                ExternalPatientId = "P-1", PatientLastName = last, PatientFirstName = first, PatientMiddleName = "Q",
                BirthDate = birthDate, Gender = "Female", City = city, PostalCode = "3000", Phone1 = "031 000"
            };
        }

        private static bool Match(LANDENEXPatient target, LANDENEXPatient source)
        {
            var previous = Thread.CurrentThread.CurrentCulture;
            // Birth dates are parsed in en-US, so "3/1/1960" is read as 1 March 1960 and matches
            // "1960-03-01". The thread's culture is put back in the finally block even when Match
            // throws.
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            try
            {
                return new PatientReconciliationService(null).Match(target, source);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previous;
            }
        }

        [Fact]
        public void Reconciliation_SamePatientMatches()
        {
            Assert.True(Match(Patient(), Patient()));
        }

        [Theory]
        [InlineData("Doe", "", true)]       // a blank imported field never conflicts
        [InlineData("Doe", null, true)]
        [InlineData("Doe", "doe", false)]   // names compare case-sensitively
        [InlineData("", "Doe", false)]      // blank in the database, filled in the import
        [InlineData(null, "Doe", false)]
        [InlineData("Doe", "Roe", false)]
        public void Reconciliation_StringFieldRules(string target, string source, bool expected)
        {
            // Target is the database patient and source is the imported one, so the blank cases
            // check each direction separately.
            Assert.Equal(expected, Match(Patient(last: target), Patient(last: source)));
        }

        [Theory]
        [InlineData("1960-03-01", "3/1/1960", true)]   // same date written differently
        [InlineData("1960-03-01", "1960-03-01 00:00:00", true)]
        [InlineData("1960-03-01", "1960-03-02", false)]
        [InlineData("", "1960-03-01", false)]
        [InlineData("1960-03-01", "", true)]
        public void Reconciliation_BirthDatesCompareAsDates(string target, string source, bool expected)
        {
            // A blank database birth date against a filled-in import fails, and a blank import
            // passes, which is the same rule as for names.
            Assert.Equal(expected, Match(Patient(birthDate: target), Patient(birthDate: source)));
        }

        [Fact]
        public void Reconciliation_AnyLaterFieldMismatchFails()
        {
            // Every field before City is the same, so the result depends only on the city.
            Assert.False(Match(Patient(city: "Bern"), Patient(city: "Basel")));
        }

        [Fact]
        public void Mapper_StudyToPatientTakesRenamedFields()
        {
            var program = new LANDENEXPatientProgram
            {
                ExternalPatientID = "X-7", PatientFirstName = "Ann", Address1 = "Main St 1", City = "Thun",
                InsuranceStatus = "Private", InsuranceID = "INS-9", Gender = "Female"
            };

            // The field pairs checked here have different names on the two types, for example
            // Address1 to AddressLine1 and InsuranceID to InsuranceId.
            var patient = new AutoMapperService(null, null, null).Map(program);

            Assert.Equal(
                new[] { "X-7", "Ann", "Main St 1", "Thun", "Private", "INS-9", "Female" },
                new[] { patient.ExternalPatientId, patient.PatientFirstName, patient.AddressLine1, patient.City, patient.InsurancStatus, patient.InsuranceId, patient.Gender });
        }

        [Fact]
        public void Mapper_EncryptedStudyIsDecryptedIntoPatient()
        {
            // No SQL Server here: take the plain AES database encrypter instead of asking the server.
            if (!ConnectionStringHelper.IsDatabaseAlwaysEncrypted.HasValue)
            {
                // A value that is already set is kept. This only decides the question when nothing
                // has set it yet.
                ConnectionStringHelper.IsDatabaseAlwaysEncrypted = false;
            }

            var program = new LANDENEXPatientProgram { PatientFirstName = "Ann", Address1 = "Main St 1", InsuranceID = "INS-9" };
            // The study is encrypted in place, and the check below confirms that the text really
            // changed. Reading "Ann" back afterwards therefore proves MapFromEncrypted decrypted
            // it.
            new ObjectEncrypter(EncrypterFactory.GetDatabaseEncrypter()).Encrypt(program);
            Assert.NotEqual("Ann", program.PatientFirstName);

            var patient = new AutoMapperService(null, null, null).MapFromEncrypted(program);

            Assert.Equal(new[] { "Ann", "Main St 1", "INS-9" }, new[] { patient.PatientFirstName, patient.AddressLine1, patient.InsuranceId });
        }
    }
}
