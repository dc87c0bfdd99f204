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
        Hours48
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
        Bar
    }
}
