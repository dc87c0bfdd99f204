/*
 * Migration 1.6.0 makes ExternalPatientID unique across patients, ignoring case. It loads and
 * decrypts every patient's ID, then renames colliding ones in memory by appending _1, _2 and so
 * on, setting NeedsUpdate on each renamed row. When anything changed, it asks the user to confirm.
 * Update then encrypts and writes back only the flagged rows. The computed list lives in
 * _patientIdentities, filled by GetCanRunMigration and read by ExecuteMigration, so
 * CanRunMigration must be called on the same instance before Update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ElsaFen.LANDENEX.LANDENEXDbInstaller.Properties;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Encrypter.Encrypter;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller.Migrations
{
    public class UniqueExternalPatientID : SqlMigration
    {
        /// <summary>
        /// Null until GetCanRunMigration runs, then holds the decrypted, deduplicated patients that
        /// ExecuteMigration saves.
        /// </summary>
        private IEnumerable<PatientIdentity> _patientIdentities;

        public UniqueExternalPatientID(string connectionString, IEnumerable<SqlParameter> whiteLabelParameters, string collationName) : base(connectionString, whiteLabelParameters, collationName)
        {
        }

        protected override string GetFileName()
        {
            // Never called, because ExecuteMigration is overridden and does not read a script.
            throw new InvalidOperationException();
        }

        protected override int GetMajorVersion()
        {
            return 1;
        }

        protected override int GetMinorVersion()
        {
            return 6;
        }

        protected override int GetRevisionVersion()
        {
            return 0;
        }

        protected override string GetMigrationDescription()
        {
            return "Makes the ExternalPatientId unique and increment old values";
        }

        protected override bool GetCanRunMigration()
        {
            // Runs inside CanRunMigration's transaction; only in-memory objects change here,
            // nothing is written.
            _patientIdentities = GetPatientIdentities(SqlConnection, Transaction);

            MakeAllExternalPatientIDUnique(_patientIdentities);

            // All is true on an empty list too, so a database with no patients, or one with no
            // duplicates, proceeds without a prompt.
            if (_patientIdentities.All(p => !p.NeedsUpdate)) // script already ran, not need to ask for confirmation
            {
                return true;
            }

            // Returns true only when the user picks the middle button labelled
            // ContinueWithUpgrade; Close or any other result blocks the migration.
            return WpfMessageBox.Show(LocalizationManager.Instance().Translate("DuplicatePatientIDsIdentified", "Duplicate patient ids", typeof(Resources)),
                           Resources.DuplicatePatientIdsIdentifiedTitle,
                           wpfMessageBoxButton: WpfMessageBoxButton.CloseContinue,
                           wpfMessageBoxImage: WpfMessageBoxImage.Warning,
                           customButtonText: new Dictionary<WpfMessageBoxResult, string>
                           {
                               {WpfMessageBoxResult.CloseMiddle, Resources.ContinueWithUpgrade},
                               {WpfMessageBoxResult.Close, MessageBoxDialog.Properties.Resources.MsgButtonClose} 
                           }) == WpfMessageBoxResult.CloseMiddle;
        }

        protected override void ExecuteMigration()
        {
            SaveModifiedExternalPatientIds(SqlConnection, Transaction, _patientIdentities);
        }

        private static IEnumerable<PatientIdentity> GetPatientIdentities(SqlConnection sqlConnection, SqlTransaction transaction)
        {
            // ExternalPatientID is marked [EncryptedString], and each loaded row goes through this
            // encrypter's Decrypt before any comparison.
            var encrypter = new ObjectEncrypter(EncrypterFactory.GetDatabaseEncrypter());

            var getPatientQuery = "SELECT PatientID, ExternalPatientID FROM [LANDENEX].[dbo].[Patients]";

            // ToList gives one stable set of objects, so the renames made later stay on the same
            // instances that are saved.
            var patientIdentities =
                sqlConnection.Query<PatientIdentity>(getPatientQuery,
                    transaction: transaction).ToList();

            foreach (var patientIdentity in patientIdentities)
            {
                encrypter.Decrypt(patientIdentity);
            }

            return patientIdentities;
        }

        /// <summary>
        /// Processes patients in list order and mutates them in place, so later patients are
        /// compared against earlier patients' new IDs. Example: IDs 1:"X", 2:"x", 3:"X". Patient 1
        /// clashes with 2, and "X_1" is free, so it becomes "X_1". Patient 2 clashes with 3, tries
        /// "x_1" (clashes with "X_1" ignoring case) and becomes "x_2". Patient 3 finds no clash and
        /// keeps "X".
        /// </summary>
        public static void MakeAllExternalPatientIDUnique(IEnumerable<PatientIdentity> patientIdentities)
        {
            foreach (var patient in patientIdentities)
            {
                MakeExternalPatientIDUnique(patientIdentities, patient);
            }
        }

        private static void MakeExternalPatientIDUnique(IEnumerable<PatientIdentity> patientIdentities, PatientIdentity patientIdentity)
        {
            var suffixIncrement = 0;
            var newExternalPatientId = patientIdentity.ExternalPatientID;

            // Each retry builds the candidate from the original ID with a growing counter, so
            // suffixes are not stacked (X_1, X_2, never X_1_1).
            while (HasADuplicateExternalPatientId(patientIdentities, patientIdentity, newExternalPatientId))
            {
                suffixIncrement++;
                newExternalPatientId = string.Format("{0}_{1}", patientIdentity.ExternalPatientID, suffixIncrement);
                // Set only when at least one retry happened; a patient whose ID was already unique
                // keeps NeedsUpdate false.
                patientIdentity.NeedsUpdate = true;
            }

            patientIdentity.ExternalPatientID = newExternalPatientId;
        }

        private static bool HasADuplicateExternalPatientId(IEnumerable<PatientIdentity> patientList, PatientIdentity patientIdentity, string newExternalPatientID)
        {
            // A patient is never compared with itself. Two null IDs count as equal here, and
            // string.Format turns a null ID into "_1", "_2" and so on.
            return patientList.Any(x => x.PatientID != patientIdentity.PatientID &&
                                        string.Equals(x.ExternalPatientID, newExternalPatientID, StringComparison.OrdinalIgnoreCase));
        }

        private static void SaveModifiedExternalPatientIds(SqlConnection sqlConnection, SqlTransaction transaction, IEnumerable<PatientIdentity> patientIdentities)
        {
            var encrypter = EncrypterFactory.GetDatabaseEncrypter();

            // Only renamed patients are written; unchanged rows are left alone.
            foreach (var patientIdentity in patientIdentities.Where(p => p.NeedsUpdate))
            {
                SaveExternalPatientId(sqlConnection, transaction, encrypter, patientIdentity);
            }
        }

        private static void SaveExternalPatientId(SqlConnection sqlConnection, SqlTransaction transaction, IValueEncrypter encrypter, PatientIdentity patientIdentity)
        {
            var saveQuery = @"UPDATE [LANDENEX].[dbo].[Patients]
                    SET ExternalPatientID = @externalPatientID
                    WHERE PatientID = @patientID";

            // The new ID is encrypted before saving and sent as a non-Unicode string type.
            var parameters = new[]
            {
                new SqlParameter("@patientID", patientIdentity.PatientID),
                new SqlParameter("@externalPatientID", encrypter.Encrypt(patientIdentity.ExternalPatientID))
                {
                    DbType = DbType.AnsiString
                }
            };

            // CommandTimeout is in seconds, here ten minutes. The command must carry the open
            // transaction, because ADO.NET rejects commands on a connection with a pending local
            // transaction otherwise.
            using (var cmd = new SqlCommand
            {
                CommandTimeout = 600,
                Connection = sqlConnection
            })
            {
                cmd.Parameters.AddRange(parameters);
                cmd.CommandText = saveQuery;
                cmd.Transaction = transaction;
                cmd.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// Row shape for the patient query: Dapper fills PatientID and ExternalPatientID by column
    /// name, while NeedsUpdate is not a column and is only set by the uniqueness pass.
    /// </summary>
    public class PatientIdentity
    {
        public int PatientID { get; set; }
        [EncryptedString]
        public string ExternalPatientID { get; set; }
        public bool NeedsUpdate { get; set; }
    }
}
