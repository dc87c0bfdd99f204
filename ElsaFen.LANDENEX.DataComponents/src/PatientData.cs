using System;
using System.Collections.Generic;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// The studies written to or read from a patient export file, with the checksum of the studies.
    /// </summary>
    [Serializable]
    public class PatientData
    {
        public PatientData()
        {
            this.Studies = new List<LANDENEXPatientProgram>();
        }

        /// <summary>
        /// The studies; marked so that encrypting a PatientData (StandardEncrypter, ImportViewModel) encrypts them.
        /// </summary>
        [EncryptedList]
        public IList<LANDENEXPatientProgram> Studies { get; set; }

        public string CheckSum { get; set; }
    }
}
