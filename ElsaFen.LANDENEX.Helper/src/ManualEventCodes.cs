namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// ManualEventCodes enum
    /// </summary>
    public enum ManualEventCodes
    {
        /// <summary>
        /// EC_STUDY_EVENT_MARKER.
        /// </summary>
        EC_STUDY_EVENT_MARKER = 100,

        /// <summary>
        /// Event_101.
        /// </summary>
        Event_101 = 101,

        /// <summary>
        /// Event_102.
        /// </summary>
        Event_102 = 102,

        /// <summary>
        /// Event_103.
        /// </summary>
        Event_103 = 103,

        /// <summary>
        /// Event_104.
        /// </summary>
        Event_104 = 104,

        /// <summary>
        /// EC_STUDY_START.
        /// </summary>
        EC_STUDY_START = 105,

        /// <summary>
        /// EC_STUDY_PAUSED.
        /// </summary>
        EC_STUDY_PAUSED = 106,
        
        /// <summary>
        /// EC_STUDY_END.
        /// </summary>
        EC_STUDY_END = 107,
       
        /// <summary>
        /// EC_DOSAGE_SEQUENCE_START.
        /// </summary>
        EC_DOSAGE_SEQUENCE_START = 108,

        /// <summary>
        /// EC_DOSAGE_SEQUENCE_END.
        /// </summary>
        EC_DOSAGE_SEQUENCE_END = 109,

        /// <summary>
        /// EC_SWITCH_TO_NIGHT_MODE.
        /// </summary>
        EC_SWITCH_TO_NIGHT_MODE = 111,

        /// <summary>
        /// EC_SWITCH_TO_DAY_MODE.
        /// </summary>
        EC_SWITCH_TO_DAY_MODE = 112
    }
}
