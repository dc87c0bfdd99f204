using ElsaFen.LANDENEX.DataComponents;
using System;

namespace ElsaFen.LANDENEX.Configuration.Services
{
    /// <summary>
    /// Represents an interface for a patient program placeholder service. 
    /// </summary>
    public interface IPatientProgramPlaceholderService
    {
        /// <summary>
        /// Gets the patient id code.
        /// </summary>
        /// <value>
        /// The patient id code.
        /// </value>
        string PatientIdCode { get; }

        /// <summary>
        /// Gets the study date code.
        /// </summary>
        /// <value>
        /// The study date code.
        /// </value>
        string StudyDateCode { get; }

        /// <summary>
        /// Gets the first name code.
        /// </summary>
        /// <value>
        /// The first name code.
        /// </value>
        string FirstNameCode { get; }

        /// <summary>
        /// Gets the current time code.
        /// </summary>
        /// <value>
        /// The current time code.
        /// </value>
        string CurrentTimeCode { get; }

        /// <summary>
        /// Gets the last name code.
        /// </summary>
        /// <value>
        /// The last name code.
        /// </value>
        string LastNameCode { get; }

        /// <summary>
        /// Gets the aw p user code.
        /// </summary>
        /// <value>
        /// The aw p user code.
        /// </value>
        string LANDENEXUserCode { get; }

        /// <summary>
        /// Gets the birth date code.
        /// </summary>
        /// <value>
        /// The birth date code.
        /// </value>
        string BirthDateCode { get; }
        
        /// <summary>
        /// Gets the note1 code.
        /// </summary>
        /// <value>
        /// The note1 code.
        /// </value>
        string Note1Code { get; }

        /// <summary>
        /// Gets the study reference code.
        /// </summary>
        /// <value>
        /// The study reference code.
        /// </value>
        string StudyReferenceCode { get; }

        /// <summary>
        /// Gets the note2 code.
        /// </summary>
        /// <value>
        /// The note2 code.
        /// </value>
        string Note2Code { get; }

        /// <summary>
        /// Replaces the placeholder.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="currentTime">The current time.</param>
        /// <param name="landenexUserName">Display Name of the aw p user.</param>
        /// <param name="patientProgram">The patient program.</param>
        /// <returns>
        /// return contnet
        /// </returns>
        string ReplacePlaceholder(string content, DateTime currentTime, string landenexUserName, LANDENEXPatientProgram patientProgram);
    }
}
