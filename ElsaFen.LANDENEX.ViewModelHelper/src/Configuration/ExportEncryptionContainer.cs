/*
 * Keeps an export password only in encrypted form, serialized as the XML attribute "Password",
 * with a pair of opposite flags for standard and custom encryption. Reading Password decrypts the
 * stored text and writing it encrypts, both through the export encrypter from the factory. Setting
 * IsStandardEncryption also sets the custom flag to its negation, raising change notifications for
 * both.
 */
using System;
using System.Xml.Serialization;
using ElsaFen.LANDENEX.Encrypter;
using ElsaFen.LANDENEX.Encrypter.Factory;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    /// <summary>
    /// Class to save passwords
    /// </summary>
    [Serializable]
    public class ExportEncryptionContainer : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ExportEncryptionContainer()
        {
        }

        /// <summary>
        /// Defaults to standard encryption, so a new container has custom encryption off.
        /// </summary>
        private bool _isStandardEncryption = true;
        private bool _isCustomEncryption;

        /// <summary>
        /// Encrypted serialized password
        /// </summary>
        [XmlAttribute("Password")]
        public string EncryptedPassword;

        /// <summary>
        /// IsCustomEncryption
        /// </summary>
        [XmlIgnore]
        public bool IsCustomEncryption 
        { 
            // Read-only and not serialized; after XML loading it is restored through the
            // IsStandardEncryption setter.
            get { return _isCustomEncryption; }
        }

        /// <summary>
        /// IsStandardEncryption
        /// </summary>
        [XmlAttribute("IsStandardEncryption")]
        public bool IsStandardEncryption 
        { 
            get { return _isStandardEncryption; }
            set
            {
                SetProperty(ref _isStandardEncryption, value, () => IsStandardEncryption);
                // Keeps the flags opposite: setting false makes IsCustomEncryption true, and both
                // properties notify.
                SetProperty(ref _isCustomEncryption, !value, () => IsCustomEncryption);
            }
        }

        /// <summary>
        /// Password
        /// </summary>
        [XmlIgnore]
        public string Password
        {
            get
            {
                // Decrypts on every read, so no plaintext copy is kept in a field.
                return EncrypterFactory.GetExportEncrypter().Decrypt(EncryptedPassword);
            }
            set
            {
                // Only the ciphertext is written to the field, while the change notification names
                // Password.
                SetProperty(ref EncryptedPassword,
                    EncrypterFactory.GetExportEncrypter().Encrypt(value), () => Password);
            }
        }
        
    }
}
