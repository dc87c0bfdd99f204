/*
 * Turns PatientData into an AES-encrypted serialized stream and back. Encryption changes the
 * passed object in place before serializing, so the caller's instance holds encrypted values
 * afterwards. Decryption deserializes first and then decrypts the new instance.
 */
namespace ElsaFen.LANDENEX.Encrypter
{
    #region

    using System.IO;

    using ElsaFen.LANDENEX.DataComponents;
    using ElsaFen.LANDENEX.Domain.Serialization;
    using ElsaFen.LANDENEX.Encrypter.Encrypter;

    #endregion

    public class StandardEncrypter : IStreamEncrypter, IStreamDecrypter
    {
        private readonly ObjectEncrypter objectEncrypter;

        public StandardEncrypter()
        {
            this.objectEncrypter = new ObjectEncrypter(new AesValueEncrypter());
        }

        public Stream EncryptToStream(PatientData data)
        {
            this.objectEncrypter.Encrypt(data);
            var stream = SerializationUtility.SerializeToStream(data);
            // Rewound so the caller reads from the start.
            stream.Position = 0;

            return stream;
        }

        public PatientData DecryptFromStream(Stream data)
        {
            var encryptedData = SerializationUtility.DeserializeFromStream<PatientData>(data);
            this.objectEncrypter.Decrypt(encryptedData);
            return encryptedData;
        }
    }
}
