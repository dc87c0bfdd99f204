/*
 * Event data carrying one settable boolean flag, which defaults to false.
 */
namespace ElsaFen.LANDENEX.ABPMStudy
{
    public class RefreshGraphEventArgs : System.EventArgs
    {
        public bool ReDrawGraph
        {
            get;
            set;
        }
    }
}
