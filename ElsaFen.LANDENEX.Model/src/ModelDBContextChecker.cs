/*
 * Exposes DBContextChecker.Validate to model callers and returns its sequence of strings
 * unchanged.
 */
using System.Collections.Generic;
using ElsaFen.LANDENEX.Model.DBContextFactory;

namespace ElsaFen.LANDENEX.Model
{
    public static class ModelDBContextChecker
    {
        public static IEnumerable<string> Validate()
        {
            return DBContextChecker.Validate();
        }
    }
}
