/*
 * Writes audit entries to the AuditTrail database and reads them back. One engine serves the whole
 * process (Instance); every call opens its own AuditTrailEntities context on the connection string
 * resolved once, and database errors reach the caller as LANDENEXDbContextException.
 */
namespace ElsaFen.LANDENEX.AuditTrail
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ElsaFen.LANDENEX.CommonFunctions;
    using ElsaFen.LANDENEX.DataComponents;

    public sealed class AuditTrailEngine : IAuditTrailEngine
    {
        private static readonly object SyncRoot = new object();
        private static volatile AuditTrailEngine instance;
        private readonly string connectionString;

        private AuditTrailEngine()
        {
            connectionString = ConnectionStringHelper.ConnectionString("AuditTrailModel", "AuditTrail");
        }

        public static AuditTrailEngine Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new AuditTrailEngine();
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Stores the entry stamped with the user who logged it and the UTC time; true when a row was
        /// written.
        /// </summary>
        public bool LogAuditTrail(AuditTrail auditEntry, string loggedInUserId)
        {
            try
            {
                using (var entities = new AuditTrailEntities(connectionString))
                {
                    auditEntry.CreatedBy = loggedInUserId;
                    auditEntry.CreatedOn = DateTime.UtcNow;
                    entities.AddToAuditTrails(auditEntry);
                    return entities.SaveChanges() > 0;
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }

        /// <summary>
        /// The XML event details of every stored entry, oldest first.
        /// </summary>
        public IEnumerable<string> GetAuditTrailRecords()
        {
            try
            {
                using (var entities = new AuditTrailEntities(connectionString))
                {
                    return entities.AuditTrails.OrderBy(a => a.AuditTrailId).Select(a => a.XmlAuditEventDetails).ToList();
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }
        }
    }
}
