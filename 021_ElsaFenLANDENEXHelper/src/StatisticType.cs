namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// StatisticType enum.
    /// </summary>
    public enum StatisticType
    {
        /// <summary>
        /// Overall
        /// </summary>
        Overall,

        /// <summary>
        /// AwakePeriod
        /// </summary>
        AwakePeriod,

        /// <summary>
        /// AsleepPeriod
        /// </summary>
        AsleepPeriod,

        /// <summary>
        /// TimeSlice
        /// </summary>
        TimeSlice,

        /// <summary>
        /// AdditionalTimePeriod
        /// </summary>
        AdditionalTimePeriod,
        
        /// <summary>
        /// TimeSliceSettings
        /// </summary>
        TimeSliceSettings,

        /// <summary>
        ///WhiteCoat
        /// </summary>
        WhiteCoat,

        /// <summary>
        /// Other
        /// </summary>
        Other,

        /// <summary>
        /// Dipper
        /// </summary>
        Dipper,

        /// <summary>
        /// Quality control
        /// </summary>
        QualityControl,
        
        /// <summary>
        /// Quality control extended
        /// </summary>
        QualityControlExtended
    }
}
