namespace ElsaFen.LANDENEX.Encrypter
{
    #region

    using System.IO;

    using ElsaFen.LANDENEX.DataComponents;

    #endregion

    public interface IStreamEncrypter
    {
        /// <summary>
        /// The encrypt to stream.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <returns>
        /// The <see cref="Stream"/>.
        /// </returns>
        Stream EncryptToStream(PatientData data);
    }
}
