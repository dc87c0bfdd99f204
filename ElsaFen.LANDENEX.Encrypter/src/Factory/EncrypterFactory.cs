/*
 * Caches one database encrypter and one export encrypter in static fields, creating each on its
 * first request. The database choice is fixed at that first call: a pass-through encrypter when
 * Always Encrypted is on, AES otherwise. Exports always use AES.
 */
namespace ElsaFen.LANDENEX.Encrypter.Factory
{
    #region


    using ElsaFen.LANDENEX.CommonFunctions;
    using ElsaFen.LANDENEX.Encrypter.Encrypter;

    #endregion

    public static class EncrypterFactory
    {
        private static IValueEncrypter databaseEncrypter;

        private static IValueEncrypter exportEncrypter;

        public static IValueEncrypter GetDatabaseEncrypter()
        {
            if (databaseEncrypter != null)
            {
                return databaseEncrypter;
            }

            databaseEncrypter = ConnectionStringHelper.UseSqlAlwaysEncrypted()
                                    ? (IValueEncrypter)new AlwaysEncryptValueEncrypter()
                                    : new AesValueEncrypter();
            return databaseEncrypter;
        }

        public static IValueEncrypter GetExportEncrypter()
        {
            if (exportEncrypter != null)
            {
                return exportEncrypter;
            }

            // Derives the same key as any other AesValueEncrypter instance.
            exportEncrypter = new AesValueEncrypter();
            return exportEncrypter;
        }
    }
}
