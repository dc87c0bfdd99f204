/*
 * Feature switches read with the configuration; ConfigurationData rejects a SpecialPeriodsLimits
 * above 24.
 */
namespace ElsaFen.LANDENEX.WhiteLabel
{
    public class FeaturesToggles
    {
        public bool AASI { get; set; }

        public bool CentralBloodPressure { get; set; }

        public bool EventMonitoring { get; set; }

        public bool DayNightMarking { get; set; }

        public bool DoseReponse { get; set; }

        public byte SpecialPeriodsLimits { get; set; }
    }
}
