/*
 * Seeds a new installation with its starting rows: two program templates and an "Unassigned" group
 * in the LANDENEX database, then two users in LANDENEXSys. Text values are encrypted with the
 * encrypter from EncrypterFactory before being bound as ANSI string parameters, while user
 * passwords are stored as hashes from PasswordStorage. Each row is one INSERT on the caller's open
 * connection, run in the fixed order set by Insert. There is no transaction, so an error on a
 * later row leaves earlier rows in place. Table names carry the database name, so the connection's
 * default database does not matter.
 */
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Helper.Password;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller
{
    public static class InsertEncryptedData
    {
        /// <summary>
        /// The connection must be open; nothing here checks for existing rows before inserting.
        /// </summary>
        public static void Insert(SqlConnection sqlConnection)
        {
            InsertProgramTemplates(sqlConnection);
            InsertGroup(sqlConnection);
            InsertLandenexUsers(sqlConnection);
        }

        private static void InsertProgramTemplates(SqlConnection sqlConnection)
        {
            // CreatedOn is not a parameter: the date becomes a SQL CONVERT expression, where style
            // 112 reads the text as yyyymmdd, and that expression is spliced into the INSERT
            // statement text.
            const string InsertionDataFormat = "CONVERT(DATETIME, '{0}', 112)";
            // The Default template always gets this fixed creation date, unlike the second
            // template.
            string createdOn = string.Format(InsertionDataFormat, "20140710");

            // The Default template leaves the interval strings empty, which are still encrypted,
            // and passes null for brachialBPonly, which becomes a database NULL through
            // SqlBoolean.Null.
            SqlParameter[] defaultProgram = GetProgramTemplateSqlParameters(
                templateName: "Default",
                awakeTimeHour: "7:00",
                awakeTimeBrachialBPInterval: "",
                awakeTimeCentralBPInterval: "",
                sleepTimeHour: "23:00",
                sleepTimeBrachialBPInterval: "",
                sleepTimeCentralBPInterval: "",
                intervalType: "Fixed",
                minTimeBetweenReading: "1",
                maxPressure: "220",
                retryAttempts: true,
                manualReadings: false,
                brachialBPonly: null,
                audibleAlerts: true,
                eventMarking: false,
                dayNightButton: false,
                displayResults: false,
                isQualityControlAdded: false,
                qcReviewPeriodStartTime: "0:00",
                qcReviewPeriodEndTime: "0:30",
                scheduledReadingCaptured: 80,
                readingCapturedPerHour: 1,
                hourContaingingReading: 21,
                createdBy: "001",
                deleted: "N",
                armMeasured: "Left",
                dominant: false,
                startStudyInFiveMinutes: true);
            InsertProgramTeamplate(sqlConnection, defaultProgram, createdOn);

            // The second template is stamped with the local current date; the invariant culture
            // keeps the yyyyMMdd digits in the Gregorian form that style 112 expects, whatever the
            // machine's culture.
            string todaysDate = DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            createdOn = string.Format(InsertionDataFormat, todaysDate);

            // Unlike Default, this template sets 30 and 45 minute brachial intervals, the Standard
            // interval type, a false brachialBPonly, the day/night button and a review period from
            // 0:00 to 24:00.
            SqlParameter[] standardABPMProgram = GetProgramTemplateSqlParameters(
                templateName: "Standard ABPM",
                awakeTimeHour: "7:00",
                awakeTimeBrachialBPInterval: "30 mins",
                awakeTimeCentralBPInterval: "None",
                sleepTimeHour: "22:30",
                sleepTimeBrachialBPInterval: "45 mins",
                sleepTimeCentralBPInterval: "None",
                intervalType: "Standard",
                minTimeBetweenReading: "1",
                maxPressure: "220",
                retryAttempts: true,
                manualReadings: false,
                brachialBPonly: false,
                audibleAlerts: true,
                eventMarking: false,
                dayNightButton: true,
                displayResults: false,
                isQualityControlAdded: false,
                qcReviewPeriodStartTime: "0:00",
                qcReviewPeriodEndTime: "24:00",
                scheduledReadingCaptured: 80,
                readingCapturedPerHour: 0,
                hourContaingingReading: 21,
                createdBy: "001",
                deleted: "N",
                armMeasured: "Left",
                dominant: false,
                startStudyInFiveMinutes: true);
            InsertProgramTeamplate(sqlConnection, standardABPMProgram, createdOn);
        }

        /// <summary>
        /// Builds the statement around this template's creation-date expression and runs it with
        /// the given parameters.
        /// </summary>
        private static void InsertProgramTeamplate(SqlConnection sqlConnection, SqlParameter[] parameters, string createdOn)
        {
            string programTemplatesInsertCommand = GetProgramTemplatesInsertCommand(createdOn);
            ExecuteCommand(sqlConnection, parameters, programTemplatesInsertCommand);
        }

        /// <summary>
        /// Returns 28 parameters whose names must match the placeholders in
        /// GetProgramTemplatesInsertCommand; the 29th column, CreatedOn, comes from the statement
        /// text instead.
        /// </summary>
        private static SqlParameter[] GetProgramTemplateSqlParameters(
            string templateName, string awakeTimeHour,
            string awakeTimeBrachialBPInterval, string awakeTimeCentralBPInterval, string sleepTimeHour,
            string sleepTimeBrachialBPInterval, string sleepTimeCentralBPInterval, string intervalType,
            string minTimeBetweenReading, string maxPressure, bool retryAttempts, bool manualReadings,
            bool? brachialBPonly, bool audibleAlerts, bool eventMarking, bool dayNightButton, bool displayResults,
            bool isQualityControlAdded, string qcReviewPeriodStartTime, string qcReviewPeriodEndTime,
            int scheduledReadingCaptured, int readingCapturedPerHour, int hourContaingingReading, string createdBy,
            string deleted, string armMeasured, bool dominant, bool startStudyInFiveMinutes)
        {
            var databaseEncrypter = EncrypterFactory.GetDatabaseEncrypter();

            // Ten values are encrypted and typed AnsiString so they bind as varchar. The rest keep
            // the type SqlParameter infers from the value: maxPressure and the QC times go in as
            // unencrypted nvarchar strings, and the flags go in as bits.
            return new[]
            {
                new SqlParameter("@templateName", databaseEncrypter.Encrypt(templateName)){DbType = DbType.AnsiString},
                new SqlParameter("@awakeTimeHour", databaseEncrypter.Encrypt(awakeTimeHour)){DbType = DbType.AnsiString},
                new SqlParameter("@awakeTimeBrachialBPInterval", databaseEncrypter.Encrypt(awakeTimeBrachialBPInterval)){DbType = DbType.AnsiString},
                new SqlParameter("@awakeTimeCentralBPInterval", databaseEncrypter.Encrypt(awakeTimeCentralBPInterval)){DbType = DbType.AnsiString},
                new SqlParameter("@sleepTimeHour", databaseEncrypter.Encrypt(sleepTimeHour)){DbType = DbType.AnsiString},
                new SqlParameter("@sleepTimeBrachialBPInterval", databaseEncrypter.Encrypt(sleepTimeBrachialBPInterval)){DbType = DbType.AnsiString},
                new SqlParameter("@sleepTimeCentralBPInterval", databaseEncrypter.Encrypt(sleepTimeCentralBPInterval)){DbType = DbType.AnsiString},
                new SqlParameter("@intervalType", databaseEncrypter.Encrypt(intervalType)){DbType = DbType.AnsiString},
                new SqlParameter("@minTimeBetweenReading", databaseEncrypter.Encrypt(minTimeBetweenReading)){DbType = DbType.AnsiString},
                new SqlParameter("@maxPressure", maxPressure),
                new SqlParameter("@retryAttempts", retryAttempts),
                new SqlParameter("@manualReadings", manualReadings),
                new SqlParameter("@brachialBPonly", brachialBPonly ?? SqlBoolean.Null),
                new SqlParameter("@audibleAlerts", audibleAlerts),
                new SqlParameter("@eventMarking", eventMarking),
                new SqlParameter("@dayNightButton", dayNightButton),
                new SqlParameter("@displayResults", displayResults),
                new SqlParameter("@isQualityControlAdded", isQualityControlAdded),
                new SqlParameter("@qcReviewPeriodStartTime", qcReviewPeriodStartTime),
                new SqlParameter("@qcReviewPeriodEndTime", qcReviewPeriodEndTime),
                new SqlParameter("@scheduledReadingCaptured", scheduledReadingCaptured),
                new SqlParameter("@readingCapturedPerHour", readingCapturedPerHour),
                new SqlParameter("@hourContaingingReading", hourContaingingReading),
                new SqlParameter("@createdBy", createdBy),
                new SqlParameter("@deleted", deleted),
                new SqlParameter("@armMeasured", databaseEncrypter.Encrypt(armMeasured)){DbType = DbType.AnsiString},
                new SqlParameter("@dominant", dominant),
                new SqlParameter("@startStudyInFiveMinutes", startStudyInFiveMinutes),
            };
        }

        /// <summary>
        /// The column list and the VALUES list pair by position, so their order must stay aligned.
        /// createdOn is interpolated as raw SQL text, and any literal brace added to this
        /// interpolated string must be doubled.
        /// </summary>
        private static string GetProgramTemplatesInsertCommand(string createdOn)
        {
            return $@"INSERT INTO [LANDENEX].[dbo].[ProgramTemplates]
                         ([TemplateName],
                          [AwakeTimeHour], 
                          [AwakeTimeBrachialBPInterval],
                          [AwakeTimeCentralBPInterval],
                          [SleepTimeHour],
                          [SleepTimeBrachialBPInterval],
                          [SleepTimeCentralBPInterval],
                          [IntervalType],
                          [MinTimeBetweenReading],
                          [MaxPressure],
                          [RetryAttempts],
                          [ManualReadings],
                          [BrachialBPonly],
                          [AudibleAlerts],
                          [EventMarking],
                          [DayNightButton],
                          [DisplayResults],
                          [IsQualityControlAdded],
                          [QCReviewPeriodStartTime],
                          [QCReviewPeriodEndTime],
                          [ScheduledReadingCaptured],
                          [ReadingCapturedPerHour],
                          [HourContaingingReading],
                          [CreatedBy],
                          [CreatedOn],
                          [Deleted],
                          [ArmMeasured],
                          [Dominant],
                          [StartStudyInFiveMinutes])
                         VALUES
                         (@templateName,
                          @awakeTimeHour,
                          @awakeTimeBrachialBPInterval,
                          @awakeTimeCentralBPInterval,
                          @sleepTimeHour,
                          @sleepTimeBrachialBPInterval,
                          @sleepTimeCentralBPInterval,
                          @intervalType,
                          @minTimeBetweenReading,
                          @maxPressure,
                          @retryAttempts,
                          @manualReadings,
                          @brachialBPonly,
                          @audibleAlerts,
                          @eventMarking,
                          @dayNightButton,
                          @displayResults,
                          @isQualityControlAdded,
                          @qcReviewPeriodStartTime,
                          @qcReviewPeriodEndTime,
                          @scheduledReadingCaptured,
                          @readingCapturedPerHour,
                          @hourContaingingReading,
                          @createdBy,
                          {createdOn},
                          @deleted,
                          @armMeasured,
                          @dominant,
                          @startStudyInFiveMinutes)";
        }

        /// <summary>
        /// Adds exactly one group row, named Unassigned, with the name encrypted.
        /// </summary>
        private static void InsertGroup(SqlConnection sqlConnection)
        {
            SqlParameter[] groupParameters = GetGroupSqlParameters("Unassigned");
            string groupInsertCommand = GetGroupInsertCommand();

            ExecuteCommand(sqlConnection, groupParameters, groupInsertCommand);
        }


        /// <summary>
        /// Returns a single parameter holding the encrypted group name, typed AnsiString like the
        /// other encrypted values.
        /// </summary>
        private static SqlParameter[] GetGroupSqlParameters(string groupName)
        {
            var databaseEncrypter = EncrypterFactory.GetDatabaseEncrypter();

            return new[]
            {
                new SqlParameter("@groupName", databaseEncrypter.Encrypt(groupName)){DbType = DbType.AnsiString},
            };
        }

        private static string GetGroupInsertCommand()
        {
            return $@"INSERT [LANDENEX].[dbo].[Groups] ([GroupName]) VALUES (@groupName)";
        }

        /// <summary>
        /// Creates two users, userId 00001 with role 1 and userId 00002 with role 3. Each password
        /// literal is hashed with PasswordStorage.CreateHash before binding, and CreatedOn takes
        /// the local time at each call.
        /// </summary>
        private static void InsertLandenexUsers(SqlConnection sqlConnection)
        {
            const int LandenexLicenseAdministratorRoleId = 1;
            SqlParameter[] landenexUserParameters = GetLandenexUserSqlParameters(
                userId: "00001",
                username: "AWPV4",
                password: PasswordStorage.CreateHash("enable"),
                roleId: LandenexLicenseAdministratorRoleId,
                createdOn: DateTime.Now,
                deleted: "N");
            InsertLandenexUser(sqlConnection, landenexUserParameters);

            const int statDefault = 3;
            landenexUserParameters = GetLandenexUserSqlParameters(
                userId: "00002",
                username: "APPDEFAULT",
                password: PasswordStorage.CreateHash("AppDefault"),
                roleId: statDefault,
                createdOn: DateTime.Now,
                deleted: "N");
            InsertLandenexUser(sqlConnection, landenexUserParameters);
        }

        private static void InsertLandenexUser(SqlConnection sqlConnection, SqlParameter[] landenexUserParameters)
        {
            string landenexUserInsertCommand = GetLandenexUserInsertCommand();
            ExecuteCommand(sqlConnection, landenexUserParameters, landenexUserInsertCommand);
        }

        /// <summary>
        /// Only the username is encrypted; the password arrives already hashed and is bound as
        /// AnsiString, while userId, roleId, createdOn and deleted keep their inferred types.
        /// </summary>
        private static SqlParameter[] GetLandenexUserSqlParameters(
            string userId,
            string username,
            string password,
            int roleId,
            DateTime createdOn,
            string deleted)
        {
            var databaseEncrypter = EncrypterFactory.GetDatabaseEncrypter();

            return new[]
            {
                new SqlParameter("@userId", userId),
                new SqlParameter("@username", databaseEncrypter.Encrypt(username)){DbType = DbType.AnsiString},
                new SqlParameter("@password", password){DbType = DbType.AnsiString},
                new SqlParameter("@roleId", roleId),
                new SqlParameter("@createdOn", createdOn),
                new SqlParameter("@deleted", deleted),
            };
        }

        /// <summary>
        /// Unlike the other inserts, this one targets the LANDENEXSys database.
        /// </summary>
        private static string GetLandenexUserInsertCommand()
        {
            return $@"INSERT [LANDENEXSys].[dbo].[LANDENEXUsers] ([UserID], [UserName], [Password], [RoleID], [CreatedOn], [Deleted]) VALUES (@userId, @username, @password, @roleId, @createdOn, @deleted)";
        }

        /// <summary>
        /// Each insert gets a new command, and each caller builds a fresh parameter array, because
        /// a SqlParameter already held by one command's collection cannot be added to another.
        /// </summary>
        private static void ExecuteCommand(SqlConnection sqlConnection, SqlParameter[] parameters, string commandText)
        {
            using (var programTemplatesInsertCommand = new SqlCommand())
            {
                // Allows up to 600 seconds per statement, the same limit the script runner uses.
                programTemplatesInsertCommand.CommandTimeout = 600;
                programTemplatesInsertCommand.Connection = sqlConnection;
                programTemplatesInsertCommand.Parameters.AddRange(parameters);
                programTemplatesInsertCommand.CommandText = commandText;
                programTemplatesInsertCommand.ExecuteNonQuery();
            }
        }
    }
}
