/*
 * Holds three display strings for a blood pressure standard (overall, awake and asleep); the empty
 * constructor leaves all three null.
 */
namespace ElsaFen.LANDENEX.DataComponents
{
    public class BpSummaryStandard
    {
        public string OverallBp
        {
            get;
            set;
        }
        public string AwakeBp
        {
            get;
            set;
        }
        public string AsleepBp
        {
            get;
            set;
        }

        #region constructor

        public BpSummaryStandard()
        {
            
        }

      
        #endregion
    }
}
