using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// One legend line of a dose-response sequence graph.
    /// </summary>
    [Serializable]
    public class SequenceLegendItem
    {
        public string Label { get; set; }

        public string SysValue { get; set; }

        public string DiaValue { get; set; }

        public string CentralSysValue { get; set; }
    }
}
