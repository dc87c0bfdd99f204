/*
 * Holds the user's yes or no answer when a patient match is found.
 */
namespace ElsaFen.LANDENEX.MessageBoxDialog.ViewModel
{
    public enum PatientMatchFoundResolution
    {
        /// <summary>
        /// This is the first member and so equals 0, which makes an unset value read as Yes.
        /// </summary>
        Yes,
        No,

        // The names the retrieval flow uses for the same answers: take the matched patient, or pick one from the list.
        AddNew = Yes,
        SelectPatient = No
    }
}
