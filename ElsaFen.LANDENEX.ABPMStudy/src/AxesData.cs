namespace ElsaFen.LANDENEX.ABPMStudy
{
    using System;

    /// <summary>
    /// CLASS FOR AXES DATA
    /// </summary>
    public class AxesData
    {
        /// <summary>
        /// Gets or sets
        /// </summary>
        public DateTime X { get; set; }

        /// <summary>
        /// Gets or sets
        /// </summary>
        public Double Y { get; set; }
    }
}
