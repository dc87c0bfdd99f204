/*
 * Holds the string fields for one report row of a dose-response sequence: name, duration, samples
 * and time.
 */
namespace ElsaFen.LANDENEX.Report.Model
{
    public class MonitorDoseResponseSequence
    {
        public string Counter { get; set; }

        public string Name { get; set; }

        public string Duration { get; set; }

        public string Samples { get; set; }

        public string Time { get; set; }
    }

}
