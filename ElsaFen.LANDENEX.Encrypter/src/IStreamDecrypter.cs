namespace ElsaFen.LANDENEX.Encrypter
{
    #region

    using System.IO;

    using ElsaFen.LANDENEX.DataComponents;

    #endregion

    public interface IStreamDecrypter
    {
        /// <summary>
        /// The decrypt.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <returns>
        /// The <see cref="PatientData"/>.
        /// </returns>
        PatientData DecryptFromStream(Stream data);
    }
}
