/*
 * Checks that the patient dialog shows no birth date when the stored patient has DateTime.MinValue
 * in that field. WithDialog routes three PatientModel reads to static methods here, which return
 * no reasons for test, no group names and patient 7. It then builds the dialog and runs the test
 * body while the routing is still in effect.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.PatientInformation.ViewModel;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.PatientInformation
{
    /// <summary>The patient dialog on the program's patient model, with the patient table's reads stood in (no SQL Server here).</summary>
    public class NewPatientTests
    {
        /// <summary>
        /// Each of these methods sets __result and returns false, and the dialog receives __result
        /// as the answer of the PatientModel method it replaces.
        /// </summary>
        private static bool NoReasons(ref Collection<string> __result) { __result = new Collection<string>(); return false; }

        private static bool NoGroups(ref IEnumerable<string> __result) { __result = new string[0]; return false; }

        // A patient saved without a birth date: the dialog stores DateTime.MinValue in the current culture.
        private static bool PatientWithoutBirthDate(ref LANDENEXPatient __result)
        {
            __result = new LANDENEXPatient { LandenexPatientID = 7, ExternalPatientId = "P-7", BirthDate = DateTime.MinValue.ToString(Thread.CurrentThread.CurrentCulture), Gender = "Female" };
            return false;
        }

        private static void WithDialog(Action<NewPatientViewModel> test)
        {
            // The routings are chained on one LocalDatabaseConfiguration. Disposing it at the end
            // of the using block ends all three after the test body has run.
            using (new LocalDatabaseConfiguration()
                .StandIn(typeof(PatientModel).GetMethod(nameof(PatientModel.GetReasonsForTest)), typeof(NewPatientTests), nameof(NoReasons))
                .StandIn(typeof(PatientModel).GetMethod(nameof(PatientModel.GetGroupNames)), typeof(NewPatientTests), nameof(NoGroups))
                .StandIn(typeof(PatientModel).GetMethod(nameof(PatientModel.GetPatientByLandenexPatientID)), typeof(NewPatientTests), nameof(PatientWithoutBirthDate)))
            {
                test(new NewPatientViewModel(PatientModel.Create(), null, new PhysicianModel()));
            }
        }

        [Fact]
        public void A_patient_saved_without_a_birth_date_is_shown_without_one()
        {
            WithDialog(viewModel =>
            {
                // The ID has to be set before GetPatient, because the routed read returns patient
                // 7.
                viewModel.LandenexPatientId = 7;

                viewModel.GetPatient();

                Assert.Equal("P-7", viewModel.PatientId);
                // The stored text is the current culture's form of DateTime.MinValue, and it comes
                // back as null rather than as a date.
                Assert.Null(viewModel.BirthDate);
            });
        }
    }
}
