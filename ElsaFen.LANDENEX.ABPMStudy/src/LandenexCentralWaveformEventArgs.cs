namespace ElsaFen.LANDENEX.ABPMStudy
{
    using System;
    using ElsaFen.LANDENEX.DataComponents;

    /// <summary>
    /// class for LandenexCentralWaveformEventArgs
    /// </summary>
    public class LandenexCentralWaveformEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets
        /// </summary>
        public CentralWaveformBPData CentralWaveformData { get; set; }
    }
}
