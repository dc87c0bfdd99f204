/*
 * Finds the first and last reading date of each patient program by querying
 * PatientProgramBrachialBPdata with Dapper over a connection supplied by the caller. Both methods
 * turn the id list into a SQL IN list and join the readings table to a subquery that picks one
 * RecordID per program. Each resulting row maps to a StudiesDate, ordered by program id, and a
 * program with no qualifying reading gives no row.
 */
using System.Collections.Generic;
using Dapper;
using System.Data.Common;
using System.Linq;

namespace ElsaFen.LANDENEX.Schemas.Services
{
    public class StudiesDatesService
    {
        /// <summary>
        /// Supplied by the caller; nothing in this class disposes it.
        /// </summary>
        private readonly DbConnection _connection;

        public StudiesDatesService(DbConnection connection)
        {
            _connection = connection;
        }

        public IEnumerable<StudiesDate> GetStudiesStartDate(IEnumerable<long> patientProgramIds)
        {
            // An empty id list returns at once, since joining no ids would leave an empty IN ()
            // that is not valid SQL.
            if (!patientProgramIds.Any()) return Enumerable.Empty<StudiesDate>();

            // Ids are joined as text, so 4, 7 and 9 become 4, 7, 9 inside the IN clause.
            var patientProgramIdsCollection = string.Join(", ", patientProgramIds);

            // The start date is the ReadingDate of the row whose RecordID is 1, so a program
            // without a record 1 has no start row.
            var sqlQuery = @"SELECT PatientProgramBrachialBPdata.PatientProgramId, ReadingDate
                               FROM
                               PatientProgramBrachialBPdata
                               INNER JOIN (
	                               SELECT 
		                               RecordId, 
		                               PatientProgramId 
	                               FROM PatientProgramBrachialBPdata 
	                               WHERE PatientProgramID IN (" + patientProgramIdsCollection + @") AND RecordID = 1) AS MinRecordIds
                               ON MinRecordIds.RecordId = PatientProgramBrachialBPdata.RecordID AND MinRecordIds.PatientProgramId = PatientProgramBrachialBPdata.PatientProgramID
                               ORDER BY PatientProgramBrachialBPdata.PatientProgramID";

            var result = _connection.Query<StudiesDate>(sqlQuery);

            return result;
        }

        public IEnumerable<StudiesDate> GetStudiesEndDate(IEnumerable<long> patientProgramIds)
        {
            if (!patientProgramIds.Any()) return Enumerable.Empty<StudiesDate>();

            var patientProgramIdsCollection = string.Join(", ", patientProgramIds);

            // The subquery takes the highest RecordID per program and the join fetches that row's
            // ReadingDate; for example, records 1 to 48 for program 7 give the date of record 48.
            var sqlQuery = @"SELECT PatientProgramBrachialBPdata.PatientProgramId, ReadingDate
                            FROM
                            PatientProgramBrachialBPdata
                            INNER JOIN (
	                            SELECT
		                            MAX(RecordId) AS RecordId, 
		                            PatientProgramId  
	                            FROM PatientProgramBrachialBPdata
	                            WHERE PatientProgramID IN (" + patientProgramIdsCollection + @")
	                            GROUP BY PatientProgramID) AS MaxRecordIds
                            ON MaxRecordIds.RecordId = PatientProgramBrachialBPdata.RecordID AND MaxRecordIds.PatientProgramId = PatientProgramBrachialBPdata.PatientProgramID
                            ORDER BY PatientProgramBrachialBPdata.PatientProgramID";

            var result = _connection.Query<StudiesDate>(sqlQuery);

            return result;
        }

        /// <summary>
        /// Dapper fills each instance by matching column names to these properties; ReadingDate is
        /// typed as string.
        /// </summary>
        public class StudiesDate
        {
            public long PatientProgramId { get; set; }
            public string ReadingDate { get; set; }
        }
    }
}
