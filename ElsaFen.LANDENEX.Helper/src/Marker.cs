namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Marker enum.
    /// </summary>
    public enum Marker
    {
        /// <summary>
        /// Sun.
        /// </summary>
        Sun,

        /// <summary>
        /// Moon.
        /// </summary>
        Moon,

        /// <summary>
        /// Event.
        /// </summary>
        Event
    }

    /// <summary>
    /// OverviewGraphScale enum.
    /// </summary>
    public enum OverviewGraphScale
    {
        /// <summary>
        /// Same.
        /// </summary>
        Same,

        /// <summary>
        /// Autoscale.
        /// </summary>
        Autoscale,

        /// <summary>
        /// 12 hours.
        /// </summary>
        Hours12,

        /// <summary>
        /// 24 hours.
        /// </summary>
        Hours24,

        /// <summary>
        /// 48 hours.
        /// </summary>
        Hours48,

        /// <summary>
        /// The whole study on one graph
        /// </summary>
        Whole,

        /// <summary>
        /// All hours
        /// </summary>
        All,

        // Other names callers use for the same scales.
        TwelveHours = Hours12,
        TwentyFourHours = Hours24,
        FourtyEightHours = Hours48
    }

    /// <summary>
    /// OverviewGraphType enum.
    /// </summary>
    public enum OverviewGraphType
    {
        /// <summary>
        /// Same.
        /// </summary>
        Same,

        /// <summary>
        /// Line.
        /// </summary>
        Line,

        /// <summary>
        /// Bar.
        /// </summary>
        Bar,

        /// <summary>
        /// Systolic and diastolic
        /// </summary>
        Both,

        /// <summary>
        /// Systolic only
        /// </summary>
        Sbp,

        /// <summary>
        /// Diastolic only
        /// </summary>
        Dbp
    }
}
