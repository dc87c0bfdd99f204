/*
 * The patient details of a retrieved study shown when no matching patient was found.
 */
namespace ElsaFen.LANDENEX.MessageBoxDialog.ViewModel
{
    public class NoPatientFoundViewModelDTO
    {
        public string ID { get; set; }

        public string BirthDate { get; set; }

        public string Name { get; set; }

        public string StudyRef { get; set; }
    }
}
