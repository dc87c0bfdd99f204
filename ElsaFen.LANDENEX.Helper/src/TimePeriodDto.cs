using System.Collections.Generic;

namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// The awake and asleep periods as key/value pairs for selection lists.
    /// </summary>
    public static class TimePeriodDto
    {
        public static readonly KeyValuePair<string, string> Awake = new KeyValuePair<string, string>("Awake", "Awake");

        public static readonly KeyValuePair<string, string> Asleep = new KeyValuePair<string, string>("Asleep", "Asleep");

        public static List<KeyValuePair<string, string>> AllValues
        {
            get { return new List<KeyValuePair<string, string>> { Awake, Asleep }; }
        }
    }
}
