using ElsaFen.LANDENEX.Helper;
using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    [Serializable]
    public class LANDENEXPhysician
    {
        #region Properties

        /// <summary>
        /// First name of the physician
        /// </summary>
        [EncryptedString]
        public string FirstName { get; set; }

        /// <summary>
        /// Middle name of the physician
        /// </summary>
        [EncryptedString]
        public string MiddleName { get; set; }

        /// <summary>
        /// Last name of the physician
        /// </summary>
        [EncryptedString]
        public string LastName { get; set; }

        /// <summary>
        /// ID (in the  database) of the physician to which the application references
        /// </summary>
        public string ID { get; set; }
        #endregion Properties

    }
}
