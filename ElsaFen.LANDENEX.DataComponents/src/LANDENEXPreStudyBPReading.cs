/*
 * Holds one blood pressure reading taken before the ambulatory study, keyed by patient program.
 * Systolic, diastolic and the reading date are kept as strings and carry the EncryptedString and
 * EncryptedDate attributes.
 */
using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    ///     An LANDENEX Pre Study BP Reading.
    /// </summary>
    [Serializable]
    public class LANDENEXPreStudyBPReading
    {
        #region Public Properties

        /// <summary>
        ///     Gets or sets LANDENEX Pre Study BP PatientProgramID.
        /// </summary>
        public long PatientProgramID { get; set; }

        /// <summary>
        ///     Gets or sets LANDENEX Pre Study BP Reading At.
        /// </summary>
        public string BPReadingAt { get; set; }

        /// <summary>
        ///     Gets or sets LANDENEX Pre Study BP Reading No.
        /// </summary>
        public string No { get; set; }

        /// <summary>
        ///     Gets or sets LANDENEX Pre Study BP Systolic Value.
        /// </summary>
        [EncryptedString] public string Systolic { get; set; }

        /// <summary>
        ///     Gets or sets LANDENEX Pre Study BP Reading Diastolic.
        /// </summary>
        [EncryptedString] public string Diastolic { get; set; }

        /// <summary>
        ///     Gets or sets LANDENEX Pre Study BP Reading Date.
        /// </summary>
        [EncryptedDate] public string BPReadingDate { get; set; }

        #endregion Public Properties

        #region Constructor

        // Initializes a new instance of the LANDENEXPreStudyBPReading class
        public LANDENEXPreStudyBPReading()
        {
            // Every string property starts as an empty string rather than null, so code reading a
            // fresh instance sees empty text; PatientProgramID stays 0 until it is set, and
            // LandenexPhysicianDetail.Clone copies all six properties.
            BPReadingAt = string.Empty;
            No = string.Empty;
            Systolic = string.Empty;
            Diastolic = string.Empty;
            BPReadingDate = string.Empty;
        }

        #endregion Constructor
    }
}
