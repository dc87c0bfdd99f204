/*
 * Contract for logging an audit entry for a user and reading back stored records.
 */
using System.Collections.Generic;

namespace ElsaFen.LANDENEX.AuditTrail
{
    public interface IAuditTrailEngine
    {
        bool LogAuditTrail(AuditTrail auditEntry, string loggedInUserId);

        IEnumerable<string> GetAuditTrailRecords();
    }
}
