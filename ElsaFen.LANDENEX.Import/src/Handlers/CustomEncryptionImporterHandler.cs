/*
 * Imports a patient file as a WinZip AES-256 zip whose first entry holds serialized PatientData,
 * asking for the password through the Prompt event. The password is asked for once and kept in
 * _password for later files, until a wrong password or Reset clears it. Every failure, including a
 * missing or empty password, reaches the caller as FailedImportedFileException.
 */
using System;
using System.IO;
using System.Linq;

using Ionic.Zip;

using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Serialization;
using ElsaFen.LANDENEX.Encrypter;
using ElsaFen.LANDENEX.Import.Exceptions;

namespace ElsaFen.LANDENEX.Import.Handlers
{
    internal class CustomEncryptionImporterHandler : PatientStudyImportHandler, IStreamDecrypter
    {
        private string _password;

        public delegate string PasswordPrompt();

        public event PasswordPrompt Prompt;
        
        public override PatientData Import(FileInfo file)
        {
            try
            {
                // Prompt is raised only when no password is held; with no subscriber the password
                // stays null and the import fails.
                if (this._password == null)
                {
                    this._password = this.Prompt?.Invoke();

                    if (string.IsNullOrEmpty(this._password))
                    {
                        throw new Exception();
                    }
                }

                using (var dataStream = File.OpenRead(file.FullName))
                {
                    return this.DecryptFromStream(dataStream);
                }
            }
            catch (BadPasswordException ex)
            {
                // Clearing the password makes the next Import ask again; other failures keep the
                // stored password.
                this._password = null;
                throw new FailedImportedFileException(file, ex);
            }
            catch (Exception ex)
            {
                throw new FailedImportedFileException(file, ex);
            }
        }

        public PatientData DecryptFromStream(Stream data)
        {
            using (ZipFile zip = ZipFile.Read(data))
            {
                using (MemoryStream decryptedStream = new MemoryStream())
                {
                    zip.Encryption = EncryptionAlgorithm.WinZipAes256;
                    zip.Password = this._password;
                    // Only the first zip entry is extracted; any further entries are ignored.
                    zip.First().Extract(decryptedStream);

                    return SerializationUtility.DeserializeFromStream<PatientData>(decryptedStream);
                }
            }
        }

        public override void Reset()
        {
            _password = null;
            base.Reset();
        }
    }
}
