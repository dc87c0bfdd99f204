namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// EventCode enum.
    /// </summary>
    public enum EventCode
    {
        /// <summary>
        /// EC_BP_BLOCKED_VALVE.
        /// </summary>
        EC_BP_BLOCKED_VALVE = 85,

        /// <summary>
        /// EC_BP_USER_ABORT.
        /// </summary>
        EC_BP_USER_ABORT = 86,

        /// <summary>
        /// EC_BP_INFLATE_OR_LEAK.
        /// </summary>
        EC_BP_INFLATE_OR_LEAK = 87,

        /// <summary>
        /// EC_SAFETY_PRESSURE_TIMEOUT.
        /// </summary>
        EC_SAFETY_PRESSURE_TIMEOUT = 88,

        /// <summary>
        /// EC_SAFETY_CUFF_OVERPRESSURE.
        /// </summary>
        EC_SAFETY_CUFF_OVERPRESSURE = 89,

        /// <summary>
        /// EC_SR_GENERAL_HARDWARE_ERROR.
        /// </summary>
        EC_SR_GENERAL_HARDWARE_ERROR = 90,

        /// <summary>
        ///EC_SR_AUTO_ZERO_FAILURE.
        /// </summary>
        EC_SR_AUTO_ZERO_FAILURE = 91,

        /// <summary>
        /// EC_SR_SAFETY_CIRCUIT_FAILURE.
        /// </summary>
        EC_SR_SAFETY_CIRCUIT_FAILURE = 91,

        /// <summary>
        /// EC_DIAGNOSTIC_1.
        /// </summary>
        EC_DIAGNOSTIC_1 = 92,

        /// <summary>
        /// EC_DIAGNOSTIC_2.
        /// </summary>
        EC_DIAGNOSTIC_2 = 93,

        /// <summary>
        /// EC_LOW_BATTERY.
        /// </summary>
        EC_LOW_BATTERY = 94,

        /// <summary>
        /// EC_SR_TRANSDUCER_RANGE.
        /// </summary>
        EC_SR_TRANSDUCER_RANGE = 95,

        /// <summary>
        /// EC_SR_A_TO_D_FAILURE.
        /// </summary>
        EC_SR_A_TO_D_FAILURE = 96,

        /// <summary>
        /// EC_SR_CRC_ERROR.
        /// </summary>
        EC_SR_CRC_ERROR = 97,

        /// <summary>
        /// EC_SR_CALIBRATION_ERROR.
        /// </summary>
        EC_SR_CALIBRATION_ERROR = 98,

        /// <summary>
        /// EC_MOSFET_ERROR.
        /// </summary>
        EC_MOSFET_ERROR = 99,

        /// <summary>
        /// EC_STUDY_EVENT_MARKER.
        /// </summary>
        EC_STUDY_EVENT_MARKER = 100,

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
        EC_SWITCH_TO_DAY_MODE = 112,

        /// <summary>
        /// EC_STUDY_DATABASE_CRC_ERR.
        /// </summary>
        EC_STUDY_DATABASE_CRC_ERR = 120,

        /// <summary>
        /// EC_STUDY_DATABASE_INIT.
        /// </summary>
        EC_STUDY_DATABASE_INIT = 121,

        /// <summary>
        /// EC_STUDY_RESULT_UPLOADED.
        /// </summary>
        EC_STUDY_RESULT_UPLOADED = 122,

        /// <summary>
        /// EC_STUDY_DOWNLOADED.
        /// </summary>
        EC_STUDY_DOWNLOADED = 123,

        /// <summary>
        /// EC_SYSTEM_STARTED.
        /// </summary>
        EC_SYSTEM_STARTED = 124,

        /// <summary>
        /// EC_UI_FAILED_POST.
        /// </summary>
        EC_UI_FAILED_POST = 125,

        /// <summary>
        /// EC_NIBP_FAILED_POST
        /// </summary>
        EC_NIBP_FAILED_POST = 126,

        /// <summary>
        /// EC_CBP_FAILED_POST
        /// </summary>
        EC_CBP_FAILED_POST = 127,

        /// <summary>
        /// EC_SCHEDULE_STARTED
        /// </summary>
        EC_SCHEDULE_STARTED = 128,

        /// <summary>
        /// EC_SCHEDULE_STOPPED
        /// </summary>
        EC_SCHEDULE_STOPPED = 129,

        /// <summary>
        /// Reading taken with the left arm above the heart (BPDataConverter.GetEventMarkerSymbol). The project holds
        /// no device number for it, so it takes one no other event code uses.
        /// </summary>
        RLeftArmAboveHeart = 113,

        /// <summary>
        /// Reading taken with the left arm below the heart; see RLeftArmAboveHeart.
        /// </summary>
        RLeftArmBelowHeart = 114,

    }

    /// <summary>
    /// EventCodeX .
    /// </summary>
    public enum EventCodeX
    {
        /// <summary>
        /// Event_110.
        /// </summary>
        Event_110 = 110,

        // Device codes of these two events are assumed (not given by any caller).
        Include85thBeat = 115,
        Include75thBeat = 116
    }

    /// <summary>
    /// PermanentTagEventCode .
    /// </summary>
    public enum PermanentTagEventCode
    {
        /// <summary>
        /// EC_TIME_LIMIT_EXCEEDED .
        /// </summary>
        EC_TIME_LIMIT_EXCEEDED = 4,
        
        /// <summary>
        /// EC_RELEASE_INTERVAL_VIOALATION .
        /// </summary>
        EC_RELEASE_INTERVAL_VIOALATION = 6,

        /// <summary>
        /// EC_READING_UNUSABLE .
        /// </summary>
        EC_READING_UNUSABLE = 7,
        
        /// <summary>
        /// EC_50 .
        /// </summary>
        EC_50 = 50,
        
        /// <summary>
        /// EC_BP_BLOCKED_VALVE.
        /// </summary>
        EC_BP_BLOCKED_VALVE = 85,

        /// <summary>
        /// EC_BP_USER_ABORT.
        /// </summary>
        EC_BP_USER_ABORT = 86,

        /// <summary>
        /// EC_SAFETY_PRESSURE_TIMEOUT.
        /// </summary>
        EC_SAFETY_PRESSURE_TIMEOUT = 88,

        /// <summary>
        /// EC_SAFETY_CUFF_OVERPRESSURE.
        /// </summary>
        EC_SAFETY_CUFF_OVERPRESSURE = 89,

        /// <summary>
        /// EC_SR_GENERAL_HARDWARE_ERROR.
        /// </summary>
        EC_SR_GENERAL_HARDWARE_ERROR = 90,

        /// <summary>
        ///EC_SR_AUTO_ZERO_FAILURE.
        /// </summary>
        EC_SR_AUTO_ZERO_FAILURE = 91,

        /// <summary>
        /// EC_DIAGNOSTIC_1.
        /// </summary>
        EC_DIAGNOSTIC_1 = 92,

        /// <summary>
        /// EC_DIAGNOSTIC_2.
        /// </summary>
        EC_DIAGNOSTIC_2 = 93,

        /// <summary>
        /// EC_LOW_BATTERY.
        /// </summary>
        EC_LOW_BATTERY = 94,

        /// <summary>
        /// EC_SR_TRANSDUCER_RANGE.
        /// </summary>
        EC_SR_TRANSDUCER_RANGE = 95,

        /// <summary>
        /// EC_SR_A_TO_D_FAILURE.
        /// </summary>
        EC_SR_A_TO_D_FAILURE = 96,

        /// <summary>
        /// EC_SR_CRC_ERROR.
        /// </summary>
        EC_SR_CRC_ERROR = 97,

        /// <summary>
        /// EC_SR_CALIBRATION_ERROR.
        /// </summary>
        EC_SR_CALIBRATION_ERROR = 98,

        /// <summary>
        /// EC_MOSFET_ERROR.
        /// </summary>
        EC_MOSFET_ERROR = 99,

        // Device codes of these two events are assumed (not given by any caller); each name has its
        // own value, as callers list the members with Enum.GetValues and Enum.GetName.
        InvalidSystolicReadingPrecedingBeat = 117,
        InvalidALxReadingPrecedingBeat = 118
    }

}
