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
        QualityControlExtended,

        /// <summary>
        /// No statistics shown
        /// </summary>
        Off,

        /// <summary>
        /// Readings by their programmed interval
        /// </summary>
        ByInterval,

        /// <summary>
        /// Hourly
        /// </summary>
        Hourly,

        /// <summary>
        /// One hour
        /// </summary>
        Hour_1,

        /// <summary>
        /// Two hours
        /// </summary>
        Hour_2,

        /// <summary>
        /// Eight hours
        /// </summary>
        Hour_8,

        /// <summary>
        /// Scheduled readings per hour
        /// </summary>
        HourlyScheduledReadings,

        /// <summary>
        /// Valid readings including flagged ones
        /// </summary>
        FlaggedValid,

        /// <summary>
        /// First hour
        /// </summary>
        FirstHour,

        /// <summary>
        /// Asleep dip
        /// </summary>
        AsleepDip,

        /// <summary>
        /// Calculations that depend on the brachial readings
        /// </summary>
        BrachialDependentCalculations,

        // Other names callers use for the periods above.
        // The names TimeSliceViewModel's cases give the white-coat period (first day only), the time slices
        // (dated ranges) and the additional time periods (times of day).
        Start = WhiteCoat,
        Day = TimeSlice,
        Night = AdditionalTimePeriod,
        OverAll = Overall,
        Whole = Overall,
        Total = Overall,
        FullDay = Overall,
        TwentyFourHour = Overall,
        Awake = AwakePeriod,
        AwakeTime = AwakePeriod,
        Asleep = AsleepPeriod,
        BPAverages = TimeSlice,
        AdditionalTime = AdditionalTimePeriod,
        CustomPeriod = AdditionalTimePeriod,
        BPData = TimeSliceSettings,
        WhiteCoatPeriod = WhiteCoat
    }
}
