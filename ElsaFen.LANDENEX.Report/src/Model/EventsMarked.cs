/*
 * Plain data row for the marked-events report, holding a sequence number, a time, a code and its
 * description, all as text.
 */
namespace ElsaFen.LANDENEX.Report.Model
{
#region EventMarked

    public class EventsMarked
    {
        public string EventID { get; set; }

        public string EventTime { get; set; }

        public string EventCode { get; set; }

        public string EventCodeDesc { get; set; }
    }

#endregion

}
