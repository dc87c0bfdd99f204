/*
 * Holds one guideline row as strings: a type key, its label, and systolic and diastolic values.
 */
namespace ElsaFen.LANDENEX.DataComponents
{
    public class SummaryGuideLineStandard
    {
        public string StatisticTypeKey { get; set; }
        public string StatisticType { get; set; }
        public string Systolic { get; set; }
        public string Distolic { get; set; }

        public SummaryGuideLineStandard()
        {
        }
    }
}
