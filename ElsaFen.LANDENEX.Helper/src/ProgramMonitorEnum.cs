namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// ProgramMonitorEnum enum.
    /// </summary>
    public enum ProgramMonitorEnum
    {
        /// <summary>
        /// Standard.
        /// </summary>
        Standard,

        /// <summary>
        /// Advanced.
        /// </summary>
        Advanced,
        
        /// <summary>
        /// QualityControl.
        /// </summary>
        QualityControl
    }
}
