namespace ElsaFen.LANDENEX.Encrypter.Encrypter
{
    #region

    using System.Collections.Generic;

    using ElsaFen.LANDENEX.DataComponents;

    #endregion

    /// <summary>
    ///     Interface that exposes encrypted
    ///     properties defined within any having one or more
    ///     encrypted properties
    /// </summary>
    public interface IEncryptedObject
    {
        IEnumerable<string> GetEncryptedStringProperties();

        IEnumerable<string> GetEncryptedDateProperties();
    }
}
