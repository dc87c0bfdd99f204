using ElsaFen.LANDENEX.DataComponents;
using Steema.TeeChart.WPF;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// Marks the shared study data helper (ABPStudyDataHelper).
    /// </summary>
    public interface IABPStudyDataHelper
    {
        System.DateTime AwakeTime { get; }

        System.DateTime AsleepTime { get; }
    }

    /// <summary>
    /// What the AASI graph view model asks of its view.
    /// </summary>
    public interface IAasiContract
    {
        void Dispose();

        void Refresh();
    }

    /// <summary>
    /// What the central BP view model asks of its view: the chart images for the report, and freeing the charts.
    /// </summary>
    public interface ICBPView
    {
        void DisposeUI();

        void GetAverageWaveformImage(TChart chart);

        void GetMeasureBrachialImage(TChart chart);
    }

    /// <summary>
    /// What the ABP data tab view model asks of its view.
    /// </summary>
    public interface IABPDataUiContract
    {
        void BringItemIntoView(BPDataReading bpDataReading);
    }

    /// <summary>
    /// What the dose-response statistics view model asks of its view.
    /// </summary>
    public interface IDosageResponse
    {
        void RefreshGraphs(DosageResponseSequence selectedSequence);

        void DisposeGraphs();
    }

    /// <summary>
    /// What the overview graph view model asks of the graph control.
    /// </summary>
    public interface IMainGraphContract
    {
        void Dispose();
    }

    /// <summary>
    /// The graphs of the ABP data tab.
    /// </summary>
    public enum ABPDataTabName
    {
        OverviewGraph,
        CentralGraph,
        AASIGraph,

        // The report's names: the overview graph is the summary page; ABPDataOverview is a graph this tab does not have.
        ABPDataOverview,
        Summary = OverviewGraph,
        AorticAugmentationIndex = AASIGraph,
        CentralBloodPressure = CentralGraph
    }

    /// <summary>
    /// The tabs of the study screen.
    /// </summary>
    public enum LANDENEXMainTabName
    {
        ABPData,
        PatientInfo,
        PhysicianInfo,
        Statistics,
        DoseResponseStatistics,
        HourlyAverage,
        Summary,
        TimeSliceStatistics,

        // The report's names: tabs this screen does not have, then other names of the tabs above.
        MeasurementOptions,
        BPLoad,
        HomeBPCompare,
        Histogram,
        MonitorSystemConfiguration,
        Data = ABPData,
        VitalsData = Summary,
        Doseresponse = DoseResponseStatistics,
        SelectReading = TimeSliceStatistics
    }

    /// <summary>
    /// The hourly average graph modes: this study, both studies, or their difference.
    /// </summary>
    public enum HAGraphType
    {
        Hourly,
        Both,
        Difference,

        // The report's names, other names of the modes above (the report's study comparison page
        // compares both studies or shows their difference).
        Homebp = Difference,
        AverageCompare = Both,
        ThreeMonth = Difference,
        Abpm = Hourly,
        Std15MinAvg = Hourly,
        TwoReadings = Both,
        Diff = Difference
    }

    /// <summary>
    /// An entry of the time-slice settings list.
    /// </summary>
    public class TimeSliceValues
    {
    }
}
