/*
 * Lists the four ways a user can resolve a lookup that found no patient.
 */
namespace ElsaFen.LANDENEX.MessageBoxDialog.ViewModel
{
    public enum NoPatientFoundResolution
    {
        /// <summary>
        /// This is the first member and so equals 0, which makes it the default value.
        /// </summary>
        CancelledNo,
        CancelledYes,
        SelectFromDatabase,
        CreateNewPatient,

        // The names the retrieval flow uses for the same answers.
        AddPatient = CreateNewPatient,
        SelectFromList = SelectFromDatabase,
        Discard = CancelledYes,
    }
}
