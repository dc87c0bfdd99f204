using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel
{
    /// <summary>
    /// What the GDT service asks of the toolbar once it has read a GDT file: open a study, retrieve
    /// from the monitor, or open the program monitor.
    /// </summary>
    public interface IGDTCommand
    {
        void OpenStudyWindow(long studyId);

        void ExecuteRetrieveDataCommand(LANDENEXPatient patientToCompare);

        void ExecuteProgramMonitorCommand();
    }
}
