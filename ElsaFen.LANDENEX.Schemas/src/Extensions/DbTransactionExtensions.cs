using System;
using System.Data.Common;

namespace ElsaFen.LANDENEX.Schemas.Extensions
{
    // Rollback for the contexts' catch blocks, which run after the using block has disposed the context and closed its
    // connection; a Rollback that fails then must not hide the error being reported.
    public static class DbTransactionExtensions
    {
        public static void RollbackUnlessEnded(this DbTransaction transaction)
        {
            try
            {
                transaction.Rollback();
            }
            catch (Exception)
            {
                // The transaction already ended, by commit or when the connection was closed.
            }
        }
    }
}
