/*
 * Tests that patient and order data are encrypted on the way into storage while the caller's
 * objects stay readable. Two in-memory tables implement the database contracts and keep whatever
 * the models hand them, so each test can compare the stored values with the output of the same
 * encrypter. A third test routes PatientProgramDBContext.SavePatientProgram to StoreStudy and
 * checks the waveform rows it receives. Every comparison with Encrypt output assumes that
 * encrypting the same text twice gives the same result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.DeviceCommunication;
using ElsaFen.LANDENEX.Encrypter.Encrypter;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;
using ElsaFen.LANDENEX.Schemas;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Model
{
    public class PatientOrderEncryptionTests
    {
        /// <summary>
        /// Shared by the order and patient tests: the models are built with it, and the assertions
        /// call it again to get the values they expect in storage.
        /// </summary>
        private static readonly IValueEncrypter Aes = EncrypterFactory.GetExportEncrypter();

        /// <summary>The Orders table: keeps copies of what is written, hands out copies.</summary>
        private class OrderTable : IOrderDBContext
        {
            public readonly List<LANDENEXOrder> Rows = new List<LANDENEXOrder>();

            /// <summary>
            /// Copies every public property by reflection into a new order. Properties that hold
            /// objects still point to the same instances as the source.
            /// </summary>
            private static LANDENEXOrder Copy(LANDENEXOrder order)
            {
                var copy = new LANDENEXOrder();
                foreach (var property in typeof(LANDENEXOrder).GetProperties()) property.SetValue(copy, property.GetValue(order));
                return copy;
            }

            /// <summary>
            /// Ids are numbered 1, 2, 3 and so on in the order rows are saved. Copying first means
            /// that a later change to the caller's order cannot alter the stored row.
            /// </summary>
            public void SaveOrder(LANDENEXOrder landenexOrder) { var row = Copy(landenexOrder); row.Id = Rows.Count + 1; Rows.Add(row); }
            public void UpdateOrder(LANDENEXOrder landenexOrder) => throw new NotSupportedException();
            /// <summary>
            /// Only this read and GetOrders work, and both return copies. Every model look-up
            /// therefore reads from these rows without being able to change them.
            /// </summary>
            public IEnumerable<LANDENEXOrder> GetOrdersByLANDENEXPatientId(long landenexPatientID) => Rows.Where(o => o.LANDENEXPatientId == landenexPatientID).Select(Copy).ToList();
            public IEnumerable<LANDENEXOrder> GetOrders() => Rows.Select(Copy).ToList();
            public bool DeleteOrders(IEnumerable<int> landenexOrderIds) => throw new NotSupportedException();
        }

        /// <summary>Records the study SavePatient hands to the database.</summary>
        private class PatientTable : IPatientDbContext
        {
            /// <summary>
            /// Holds the object SavePatient received, which lets the test check whether it is the
            /// caller's study or a separate copy.
            /// </summary>
            public LANDENEXPatientProgram Saved;

            public bool SavePatient(LANDENEXPatientProgram patientWithStudy) { Saved = patientWithStudy; return true; }
            public bool DeleteStudy(IEnumerable<long> studyIds) => throw new NotSupportedException();
            public long CreateOrSavePatient(LANDENEXPatient landenexPatient) => throw new NotSupportedException();
            public IEnumerable<string> GetGroupNames() => throw new NotSupportedException();
            public int DeletePatient(Collection<long> patientCollection) => throw new NotSupportedException();
            public Collection<string> GetReasonsForTest() => throw new NotSupportedException();
            public LANDENEXPatient GetPatientByLandenexPatientID(long landenexPatientId) => throw new NotSupportedException();
            public bool IsPatientInUse(long patientId) => throw new NotSupportedException();
            public bool UpdatePatientInUseFlag(bool value, long patientId) => throw new NotSupportedException();
            public bool UnlockAllStudies() => throw new NotSupportedException();
            public IEnumerable<PatientIds> GetPatientIds() => throw new NotSupportedException();
        }

        [Fact]
        public void Order_is_stored_encrypted_and_read_back_by_study_reference()
        {
            var table = new OrderTable();
            // The last constructor argument is null, and these tests reach no code that needs it.
            var model = new OrderModel(table, Aes, new ObjectEncrypter(Aes), null);
            var order = new LANDENEXOrder { LANDENEXPatientId = 5, ExternalPatientId = "P-1", StudyReference = "REF-1", ReasonForTest = "Hypertension", Note1 = "fasting" };

            model.SaveOrder(order);

            var row = table.Rows.Single();
            // The caller's order still has its plain reference after the save, so SaveOrder
            // encrypted a copy and not the object passed in.
            Assert.Equal("REF-1", order.StudyReference);
            Assert.Equal(Aes.Encrypt("REF-1"), row.StudyReference);
            Assert.Equal(Aes.Encrypt("fasting"), row.Note1);
            // The table holds the reference only in encrypted form, and the look-up here uses a
            // different case. Finding the order with "ref-1" shows that the model decrypts the
            // rows before it compares references and ignores case.
            Assert.Equal("Hypertension", model.GetOrder(5, "ref-1").ReasonForTest);
            Assert.Equal("P-1", model.GetOrdersByStudyReference("REF-1").Single().ExternalPatientId);
        }

        [Fact]
        public void SavePatient_stores_an_encrypted_copy_and_leaves_the_callers_study_readable()
        {
            var table = new PatientTable();
            var study = new LANDENEXPatientProgram { PatientFirstName = "Anna", Address = "Main Street 1", LandenexPatientID = 7, PatientProgramID = 9 };

            // A separate PatientModel built on the same encrypter, so table.Saved can be compared
            // directly with Aes.Encrypt output.
            new PatientModel(table, Aes, new ObjectEncrypter(Aes)).SavePatient(study);

            Assert.Equal("Anna", study.PatientFirstName);
            Assert.Equal("Main Street 1", study.Address);
            Assert.Equal(Aes.Encrypt("Anna"), table.Saved.PatientFirstName);
            Assert.Equal(Aes.Encrypt("Main Street 1"), table.Saved.Address);
            // The numeric IDs come through unchanged. Only the text fields are encrypted.
            Assert.Equal(7, table.Saved.LandenexPatientID);
            Assert.Equal(9, table.Saved.PatientProgramID);
        }

        /// <summary>
        /// Static so that StoreStudy, which is static too, can hand the saved study back to the
        /// test.
        /// </summary>
        private static LANDENEXPatientProgram _storedStudy;

        /// <summary>Stands in for the study table: keeps what SavePatientProgram hands to the database.</summary>
        private static bool StoreStudy(LANDENEXPatientProgram landenexPatientProgramRaw, ref long __result)
        {
            // Keeps the study exactly as SavePatientProgram received it, so the assertions see the
            // values that would have reached the database.
            _storedStudy = landenexPatientProgramRaw;
            // The test expects PatientProgramModel.SavePatientProgram to return 11, which proves
            // that the value set here reaches its caller.
            __result = 11;
            return false;
        }

        [Fact]
        public void SavePatientProgram_stores_whole_encrypted_waveform_rows_and_leaves_the_callers_readable()
        {
            // Turns on the switch named by UseMonitorSimulatorKey for the monitor factory built
            // below. The finally block sets it back to null, so later tests in the same process
            // don't see it.
            Environment.SetEnvironmentVariable(UNutmegdllWrapperFactory.UseMonitorSimulatorKey, "true");
            try
            {
                // The monitor hands its waveform samples over already encrypted, one comma-separated string each.
                var waveform = new LANDENEXCentralWaveformBPData { Index = 3, Year = "24", Systolic = "120", MeasuredBrachialData = "w1,w2", CentralAveragePressurePulseData = "p1,p2" };
                var study = new LANDENEXPatientProgram { SleepTime = "3/4/2024 10:00:00 PM", AwakeTime = "3/4/2024 7:00:00 AM", CentralWaveformData = new List<LANDENEXCentralWaveformBPData> { waveform } };
                // The disposable returned by StandIn ends the routing to StoreStudy when the using
                // block ends, so it applies only to this one save.
                using (new LocalDatabaseConfiguration().StandIn(typeof(PatientProgramDBContext).GetMethod(nameof(PatientProgramDBContext.SavePatientProgram)), typeof(PatientOrderEncryptionTests), nameof(StoreStudy)))
                {
                    Assert.Equal(11, new PatientProgramModel().SavePatientProgram(study, "00001", new PatientProgramMonitor(new UNutmegdllWrapperFactory())));
                }

                var row = _storedStudy.CentralWaveformData.Single();
                Assert.Equal("120", waveform.Systolic);
                // Waveform rows are compared with the database encrypter, not with the export
                // encrypter that the order and patient tests use.
                Assert.Equal(EncrypterFactory.GetDatabaseEncrypter().Encrypt("120"), row.Systolic);
                // Index is not text, so it is kept as it is, just like the patient IDs in the test
                // above.
                Assert.Equal(3, row.Index);
                Assert.Equal("w1,w2", row.MeasuredBrachialData);
                Assert.Equal("p1,p2", row.CentralAveragePressurePulseData);
            }
            finally
            {
                Environment.SetEnvironmentVariable(UNutmegdllWrapperFactory.UseMonitorSimulatorKey, null);
            }
        }
    }
}
