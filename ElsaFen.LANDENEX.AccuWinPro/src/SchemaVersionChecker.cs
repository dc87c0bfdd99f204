using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Model;

namespace ElsaFen.LANDENEX.AccuWinPro
{
    using ElsaFen.LANDENEX.Localization;
    using ElsaFen.LANDENEX.MessageBoxDialog.View;

    /// <summary>
    /// Represents a class that checks if the server version corresponds to the client version.
    /// This validation should be done before any database query is implemented.
    /// </summary>
    public class SchemaVersionChecker
    {
        /// <summary>
        /// The supported major version of client.
        /// </summary>
        public const int SupportedMajor = 1;

        /// <summary>
        /// The supported minor version of client.
        /// </summary>
        public const int SupportedMinor = 11;

        /// <summary>
        /// The supported revision version of client.
        /// </summary>
        public const int SupportedRevision = 0;

        /// <summary>
        /// Validates if the versions of the client and server are working.
        /// </summary>
        /// <returns>True, if the client and server are on the correct version; otherwise, false</returns>
        public static bool Validate()
        {
            var schemaModel = new SchemaVersionModel();
            SchemaVersion lastSchemaVersion = schemaModel.GetLastSchemaVersion();

            return CompareVersion(SupportedMajor, lastSchemaVersion.Major)
                && CompareVersion(SupportedMinor, lastSchemaVersion.Minor)
                && CompareVersion(SupportedRevision, lastSchemaVersion.Revision);
        }

        /// <summary>
        /// Compares the version numbers supplied.
        /// </summary>
        /// <param name="clientVersion">The client version.</param>
        /// <param name="databaseVersion">The database version.</param>
        /// <returns>
        /// True, if both versions are the same, false otherwise.
        /// </returns>
        private static bool CompareVersion(int clientVersion, int databaseVersion)
        {
            if (clientVersion < databaseVersion)
            {
                DisplayUpgradeClient();
                return false;
            }

            if (clientVersion > databaseVersion)
            {
                DisplayUpgradeDatabase();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Displays the message box asking the user to upgrade the client application.
        /// </summary>
        private static void DisplayUpgradeClient()
        {
            var localizationProvider = new LocalizationData();

            string errorMessage = localizationProvider.GetLocalizedValue(
                 "UpgradeClient", "UpgradeClient", typeof(Properties.Resources));

            WpfMessageBox.Show(errorMessage);
        }

        /// <summary>
        /// Displays the message box asking the user to ask support to upgrade the server.
        /// </summary>
        private static void DisplayUpgradeDatabase()
        {
            var localizationProvider = new LocalizationData();

            string errorMessage = localizationProvider.GetLocalizedValue(
                "UpgradeDatabase", "UpgradeDatabase", typeof(Properties.Resources));

            WpfMessageBox.Show(errorMessage);
        }
    }
}
