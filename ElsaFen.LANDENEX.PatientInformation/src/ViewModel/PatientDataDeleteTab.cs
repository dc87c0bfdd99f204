/*
 * Two values, Studies and Orders, naming the patient data deletion tabs.
 */
namespace ElsaFen.LANDENEX.PatientInformation.ViewModel
{
    public enum PatientDataDeleteTab
    {
        Studies,
        Orders
    }
}
