/*
 * Checks that the Entity Framework models of three databases match their SQL schemas and gathers
 * error messages. Validate starts a fresh error list, runs ValidateEntities for each context type
 * with its database name in turn, and returns the list. ValidateEntities compares one context's
 * model types against that database's tables and appends at most one message.
 */
using EntityFramework.Verify;
using ElsaFen.LANDENEX.AuditTrail;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.Schemas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElsaFen.LANDENEX.Model.DBContextFactory
{
    public static class DBContextChecker
    {
        private static List<string> errors;

        public static IEnumerable<string> Validate()
        {
            // Replaced on each call so messages from an earlier run are not carried into this one.
            errors = new List<string>();
            ValidateEntities<LANDENEXSysEntities>("LANDENEXSys");
            ValidateEntities<LANDENEXEntities>("LANDENEX");
            ValidateEntities<AuditTrailEntities>("AuditTrail");
            return errors;
        }

        private static void ValidateEntities<T>(string dbName) where T : System.Data.Objects.ObjectContext
        {
            var efRepository = new EntityFrameworkTypeRepository<T>();
            var sqlRepository = new MultiConnectionSqlTableRepository(dbName, new[] { ConnectionStringHelper.ConnectionString(dbName) });
            var verifier = new ModelVerification(efRepository, sqlRepository, 4);
            // Generate an error if a table is missing or there is a missing column, but not the whole database
            var report = verifier.GenerateReport(dbName);
            
            {

                // Only report rows for this database with a missing table or missing columns feed
                // the message; other differences are not reported.
                var model = ModelVerification.BuildMessage(dbName, dbName,
                    report.Where(s => string.Equals(s.Database, dbName) && (s.HasMissingColumns || s.TableMissing)));
                if (model.IsError)
                {
                    errors.Add(model.Message);
                }
            }
        }
    }
}
