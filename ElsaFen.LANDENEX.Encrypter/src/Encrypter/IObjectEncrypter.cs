/*
 * Contract for encrypting or decrypting an object's marked properties.
 */
namespace ElsaFen.LANDENEX.Encrypter.Encrypter
{
    #region


    #endregion

    public interface IObjectEncrypter
    {
        void Decrypt(object obj);

        void Encrypt(object obj);
    }
}
