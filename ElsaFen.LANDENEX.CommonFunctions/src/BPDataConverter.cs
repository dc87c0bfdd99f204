/*
 * Turns the raw, text-valued blood-pressure records of a patient program into typed readings and
 * records, and picks a tag marker for each reading from its event code.
 * ConvertAWPBPDataToBPDataReading pairs each brachial record with the central record that has the
 * same RecordId. ConvertDataToBPRecord and ConvertToCentralBpRecords build flat BPRecord lists.
 * All three pass positive error codes to SetEventTag, which asks GetBpDataReadingTag for a tag
 * and, on "!", replaces the display values with "--". The tag is chosen by checking the code
 * against the permanent, erroneous and manual event-code enums, and against device events logged
 * within five seconds of the reading.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.CommonFunctions
{
    /// <summary>
    /// Has no fields, so one instance can be reused across calls; the instance methods are the ones
    /// that reach the private tag helpers.
    /// </summary>
    public class BPDataConverter
    {
        /// <summary>
        /// Builds one BPDataReading for each entry of patientProgram.BrachialBPData, in list order.
        /// Brachial numbers are parsed leniently: text that does not parse leaves the numeric
        /// property at its default, while the raw text still goes to the display property. Any
        /// exception, including a null list or a central value that does not parse, is wrapped in
        /// LANDENEXDbContextException, so the caller gets no partial collection.
        /// </summary>
        public Collection<BPDataReading> ConvertAWPBPDataToBPDataReading(LANDENEXPatientProgram patientProgram)
        {
            var brachialQuickReadings = new Collection<BPDataReading>();
            try
            {
                for (int readingIndex = 0; readingIndex < patientProgram.BrachialBPData.Count; readingIndex++)
                {
                    AWPBPData bpData = patientProgram.BrachialBPData[readingIndex];
                    var bpDataReading = new BPDataReading
                    {
                        SrNo = bpData.RecordId,
                        Comment = bpData.DiaryComment
                    };
                    // One out variable serves all five parses, but each property is written only
                    // when its own parse succeeds, so a failed parse never carries over the
                    // previous field's value.
                    double bpDataValue;
                    if (double.TryParse(bpData.Diastolic, out bpDataValue))
                    {
                        bpDataReading.BrachialDiaValue = bpDataValue;
                    }

                    if (double.TryParse(bpData.Systolic, out bpDataValue))
                    {
                        bpDataReading.BrachialSysValue = bpDataValue;
                    }

                    if (double.TryParse(bpData.HeartRate, out bpDataValue))
                    {
                        bpDataReading.HeartRate = bpDataValue;
                    }

                    if (double.TryParse(bpData.PulsePressure, out bpDataValue))
                    {
                        bpDataReading.PulsePressure = bpDataValue;
                    }

                    if (double.TryParse(bpData.MeanArterialPressure, out bpDataValue))
                    {
                        bpDataReading.BrachialMAPValue = bpDataValue;
                    }

                    // Display strings keep the raw text. For example, a Diastolic of "abc" leaves
                    // BrachialDiaValue at its default but displays "abc".
                    bpDataReading.BrachialDiaValueDisplay = bpData.Diastolic;
                    bpDataReading.BrachialSysValueDisplay = bpData.Systolic;
                    bpDataReading.HeartRateDisplay = bpData.HeartRate;
                    // Only a positive parsed error code is tagged; "0", negative or non-numeric
                    // codes skip tagging entirely.
                    int bpDataEvent;
                    if (int.TryParse(bpData.ErrorCode, out bpDataEvent) && bpDataEvent > 0)
                    {
                        // When the tag is "!", SetEventTag marks the reading tagged and erroneous
                        // and dashes its displays; in every case it sets the reading's EC.
                        SetEventTag(bpDataEvent, bpDataReading, bpData.Checksum, patientProgram.BPDataEventCodes);
                        // If the source is already tagged, the flag is copied onto the reading.
                        // Otherwise the reading's flag, which is true only after a "!" tag, is
                        // written back into the source as text so that the parse below sees it.
                        // Text that Convert.ToBoolean cannot read throws, which ends the whole
                        // conversion through the catch below.
                        if (Convert.ToBoolean(bpData.IsTagged))
                        {
                            bpDataReading.IsTagged = Convert.ToBoolean(bpData.IsTagged);
                        }
                        else
                        {
                            bpData.IsTagged = Convert.ToString(bpDataReading.IsTagged);
                        }
                    }

                    // IsTagged is read again from the source text here, so it overrides the block
                    // above; for an untagged source with a positive code it picks up the value
                    // just written back.
                    bool isTag;
                    bool.TryParse(bpData.IsTagged, out isTag);
                    bpDataReading.IsTagged = isTag;
                    // The marker order is "!" for an erroneous reading, else "*" for a tagged one,
                    // else empty. For example, not erroneous but tagged gives "*". This replaces
                    // any TaggedContent that SetEventTag set.
                    bpDataReading.TaggedContent = bpDataReading.IsErroneousEventCode ? "!" : (isTag ? "*" : string.Empty);
                    ReadingType readingType;
                    // Enum.TryParse accepts a member name or a number; on failure BPReadingType
                    // keeps its default.
                    if (Enum.TryParse(bpData.ReadingType, out readingType))
                    {
                        bpDataReading.BPReadingType = readingType;
                    }

                    bpDataReading.ReadingDateTime = bpData.ReadingDate.StringToDate();
                    bpDataReading.ReadingEndDateTime = bpData.ReadingEndDate.StringToDate();

                    // Central data is joined by RecordId equal to the reading's SrNo and only the
                    // first match is used; a reading with no match keeps its central fields at
                    // their defaults.
                    LANDENEXCentralBPData centralBpData =
                        patientProgram.CentralBPData.FirstOrDefault(x => x.RecordId == bpDataReading.SrNo);
                    if (centralBpData != null)
                    {
                        // These use double.Parse, unlike the brachial fields, so a null or
                        // non-numeric central field throws and is wrapped by the catch below.
                        bpDataReading.CentralSysValue = double.Parse(centralBpData.Systolic);
                        bpDataReading.CentralDiaValue = double.Parse(centralBpData.Diastolic);
                        bpDataReading.CAP = double.Parse(centralBpData.AugmentationPressure);
                        bpDataReading.AIx = double.Parse(centralBpData.AugmentationIndex);
                        bpDataReading.AIx_75 = double.Parse(centralBpData.AugmentationIndex75);
                        bpDataReading.CPP = double.Parse(centralBpData.PulsePressure);
                        bpDataReading.CIndex = centralBpData.cIndex;
                        bpDataReading.CentralHeartRate = double.Parse(centralBpData.HeartRate);
                        // This display is rebuilt from the parsed number, so a raw "72.0" shows as
                        // "72", while the other central displays keep their raw text.
                        bpDataReading.CentralHeartRateDisplay = Convert.ToString(bpDataReading.CentralHeartRate);
                        bpDataReading.CentralDiaValueDisplay = centralBpData.Diastolic;
                        bpDataReading.CentralSysValueDisplay = centralBpData.Systolic;
                        // Raw text of exactly "9999" is shown as "NC" in each of these five
                        // displays; any other text, including "9999.0", is shown as it is.
                        bpDataReading.CAPDisplay = centralBpData.AugmentationPressure == "9999"
                            ? "NC"
                            : centralBpData.AugmentationPressure;
                        bpDataReading.Alx_75Display = centralBpData.AugmentationIndex75 == "9999"
                            ? "NC"
                            : centralBpData.AugmentationIndex75;
                        bpDataReading.AlxDisplay = centralBpData.AugmentationIndex == "9999"
                            ? "NC"
                            : centralBpData.AugmentationIndex;
                        bpDataReading.CPPDisplay = centralBpData.PulsePressure == "9999"
                            ? "NC"
                            : centralBpData.PulsePressure;

                        bpDataReading.CMAPDisplay = centralBpData.MeanArterialPressure == "9999"
                            ? "NC"
                            : centralBpData.MeanArterialPressure;
                    }

                    brachialQuickReadings.Add(bpDataReading);
                }
            }
            catch (Exception exception)
            {
                throw new LANDENEXDbContextException(exception);
            }

            return brachialQuickReadings;
        }

        /// <summary>
        /// True when code is a member of PermanentTagEventCode or ErroneousEventCode; a code that
        /// is only in ManualEventCodes gives false.
        /// </summary>
        public static bool GetEventTag(int code)
        {
            var hasEvenTagd = false;
            if (Enum.IsDefined(typeof (PermanentTagEventCode), code) ||
                Enum.IsDefined(typeof (ErroneousEventCode), code))
            {
                hasEvenTagd = true;
            }

            return hasEvenTagd;
        }

        /// <summary>
        /// Only a "!" result changes the reading: it is marked tagged and erroneous, and every
        /// display field becomes "--". A "*", "r" plus code, or empty result is dropped here, but
        /// GetBpDataReadingTag has already set bpReading.EC in every case, which is how callers
        /// read the chosen code.
        /// </summary>
        public void SetEventTag(int code, BPDataReading bpReading, bool checkSum, IList<LANDENEXEventCode> eventCodes)
        {
            string tagContent = GetBpDataReadingTag(code, bpReading, checkSum, eventCodes);
            if (tagContent == "!")
            {
                bpReading.TaggedContent = tagContent;
                bpReading.IsTagged = true;
                bpReading.IsErroneousEventCode = tagContent == "!";
            }

            if (tagContent == "!")
            {
                SetDisplayValuesForError(bpReading);
            }
        }

        /// <summary>
        /// Tags a raw AWPBPData record: a "*" or "!" tag sets its IsTagged text to "true", and the
        /// tag is returned to the caller. GetBpDataTag also rewrites bpData.ErrorCode along the
        /// way.
        /// </summary>
        public string SetEventTagForBpData(int code, AWPBPData bpData, bool checkSum, IList<LANDENEXEventCode> eventCodes)
        {
            string tagContent = GetBpDataTag(code, bpData, checkSum, eventCodes);
            if (tagContent == "*" ||
                tagContent == "!")
            {
                bpData.IsTagged = "true";
            }

            return tagContent;
        }

        /// <summary>
        /// Maps each raw brachial record to a BPRecord. int.TryParse turns non-numeric or decimal
        /// text such as "120.5" into 0. The stored ReadingDateTime has its seconds cleared, while
        /// tagging uses the full time for its five-second event window.
        /// </summary>
        public List<BPRecord> ConvertDataToBPRecord(IList<AWPBPData> bpData, IList<LANDENEXEventCode> eventCodes)
        {
            var bpRecords = new List<BPRecord>();
            foreach (AWPBPData landenexBpData in bpData)
            {
                var bpRecordData = new BPRecord {RecordId = landenexBpData.RecordId};
                // parsedValue is reused, and TryParse resets it to 0 on failure, so each field
                // gets either its own parsed value or 0.
                int parsedValue;
                int.TryParse(landenexBpData.Systolic, out parsedValue);
                bpRecordData.Systolic = parsedValue;
                int.TryParse(landenexBpData.Diastolic, out parsedValue);
                bpRecordData.Diastolic = parsedValue;
                int.TryParse(landenexBpData.HeartRate, out parsedValue);
                bpRecordData.HeartRate = parsedValue;
                int.TryParse(landenexBpData.PulsePressure, out parsedValue);
                bpRecordData.PulsePressure = parsedValue;
                int.TryParse(landenexBpData.MeanArterialPressure, out parsedValue);
                bpRecordData.MeanArterialPressure = parsedValue;
                int.TryParse(landenexBpData.AugmentationPressure, out parsedValue);
                bpRecordData.AugmentationPressure = parsedValue;
                int.TryParse(landenexBpData.ErrorCode, out parsedValue);
                bpRecordData.ErrorCode = parsedValue;
                bpRecordData.DiaryComment = landenexBpData.DiaryComment;
                bpRecordData.ReadingDateTime =
                    landenexBpData.ReadingDate.StringToDate().ClearSeconds();

                int bpDataEvent;
                bool isTag;
                if (int.TryParse(landenexBpData.ErrorCode, out bpDataEvent) && bpDataEvent > 0)
                {
                    // This throwaway reading carries only what GetBpDataReadingTag reads, namely
                    // systolic, diastolic and time, so the reading-based tagging can be reused;
                    // only EC and IsErroneousEventCode are copied back.
                    var blankBpData = new BPDataReading
                    {
                        BrachialSysValue = bpRecordData.Systolic,
                        BrachialDiaValue = bpRecordData.Diastolic,
                        ReadingDateTime = landenexBpData.ReadingDate.StringToDate()
                    };
                    SetEventTag(bpDataEvent, blankBpData, landenexBpData.Checksum, eventCodes);
                    // EventCode is set only for a positive error code; otherwise it keeps
                    // BPRecord's default.
                    bpRecordData.EventCode = blankBpData.EC;
                    bpRecordData.IsErroneousEventCode = blankBpData.IsErroneousEventCode;
                }

                // Tagging here never writes the source's IsTagged, so the flag comes only from the
                // source text; text that is not a boolean gives false.
                bool.TryParse(landenexBpData.IsTagged, out isTag);
                bpRecordData.IsTagged = isTag;
                bpRecords.Add(bpRecordData);
            }

            return bpRecords;
        }

        /// <summary>
        /// Sets the four brachial display fields to "--" and leaves the numeric values untouched.
        /// </summary>
        public void SetDashDisplayValueForBrachialParameters(BPDataReading bpReading)
        {
            bpReading.BrachialDiaValueDisplay = "--";
            bpReading.BrachialSysValueDisplay = "--";
            bpReading.HeartRateDisplay = "--";
            bpReading.BrachialMAPDisplay = "--";
        }

        /// <summary>
        /// Sets the eight central display fields to "--" and leaves the numeric values untouched.
        /// </summary>
        public void SetDashDisplayValueForCentralParameters(BPDataReading bpReading)
        {
            bpReading.CentralHeartRateDisplay = "--";
            bpReading.CentralDiaValueDisplay = "--";
            bpReading.CentralSysValueDisplay = "--";
            bpReading.CAPDisplay = "--";
            bpReading.Alx_75Display = "--";
            bpReading.AlxDisplay = "--";
            bpReading.CPPDisplay = "--";
            bpReading.CMAPDisplay = "--";
        }

        /// <summary>
        /// Empty-string counterpart of the brachial dash setter, covering the same four fields.
        /// </summary>
        public void SetBlankDisplayValueForBrachialParameters(BPDataReading bpReading)
        {
            bpReading.BrachialDiaValueDisplay = string.Empty;
            bpReading.BrachialSysValueDisplay = string.Empty;
            bpReading.HeartRateDisplay = string.Empty;
            bpReading.BrachialMAPDisplay = string.Empty;
        }

        /// <summary>
        /// Empty-string counterpart of the central dash setter, covering the same eight fields.
        /// </summary>
        public void SetBlankDisplayValueForCentralParameters(BPDataReading bpReading)
        {
            bpReading.CentralHeartRateDisplay = string.Empty;
            bpReading.CentralDiaValueDisplay = string.Empty;
            bpReading.CentralSysValueDisplay = string.Empty;
            bpReading.CAPDisplay = string.Empty;
            bpReading.Alx_75Display = string.Empty;
            bpReading.AlxDisplay = string.Empty;
            bpReading.CPPDisplay = string.Empty;
            bpReading.CMAPDisplay = string.Empty;
        }

        /// <summary>
        /// Same mapping as ConvertDataToBPRecord for central data. It adds the augmentation index
        /// fields, and EventCode starts from the source's EventCode.
        /// </summary>
        public List<BPRecord> ConvertToCentralBpRecords(IList<LANDENEXCentralBPData> landenexCentralBPData,
            IList<LANDENEXEventCode> eventCodes)
        {
            var bpRecords = new List<BPRecord>();
            foreach (LANDENEXCentralBPData landenexCentralBpData in landenexCentralBPData)
            {
                var bpRecordData = new BPRecord {RecordId = landenexCentralBpData.RecordId};
                int parsedValue;
                int.TryParse(landenexCentralBpData.Systolic, out parsedValue);
                bpRecordData.Systolic = parsedValue;
                int.TryParse(landenexCentralBpData.Diastolic, out parsedValue);
                bpRecordData.Diastolic = parsedValue;
                int.TryParse(landenexCentralBpData.HeartRate, out parsedValue);
                bpRecordData.HeartRate = parsedValue;
                int.TryParse(landenexCentralBpData.PulsePressure, out parsedValue);
                bpRecordData.PulsePressure = parsedValue;
                int.TryParse(landenexCentralBpData.MeanArterialPressure, out parsedValue);
                bpRecordData.MeanArterialPressure = parsedValue;
                int.TryParse(landenexCentralBpData.AugmentationPressure, out parsedValue);
                bpRecordData.AugmentationPressure = parsedValue;
                int.TryParse(landenexCentralBpData.AugmentationIndex, out parsedValue);
                bpRecordData.AugmentationIndex = parsedValue;
                int.TryParse(landenexCentralBpData.AugmentationIndex75, out parsedValue);
                bpRecordData.AugmentationIndex_75 = parsedValue;
                int.TryParse(landenexCentralBpData.ErrorCode, out parsedValue);
                bpRecordData.ErrorCode = parsedValue;
                bpRecordData.EventCode = landenexCentralBpData.EventCode;
                int bpDataEvent;
                bool isTag;
                // A positive error code replaces the source EventCode with the EC chosen by
                // tagging.
                if (int.TryParse(landenexCentralBpData.ErrorCode, out bpDataEvent) && bpDataEvent > 0)
                {
                    var blankBpData = new BPDataReading
                    {
                        BrachialSysValue = bpRecordData.Systolic,
                        BrachialDiaValue = bpRecordData.Diastolic,
                        ReadingDateTime = landenexCentralBpData.ReadingDate.StringToDate()
                    };
                    SetEventTag(bpDataEvent, blankBpData, landenexCentralBpData.Checksum, eventCodes);
                    bpRecordData.EventCode = blankBpData.EC;
                    bpRecordData.IsErroneousEventCode = blankBpData.IsErroneousEventCode;
                }

                // An event code of "0", whether from the source or from tagging, is blanked so
                // that it is not shown.
                if (bpRecordData.EventCode == "0")
                {
                    bpRecordData.EventCode = string.Empty;
                }

                bool.TryParse(landenexCentralBpData.IsTagged, out isTag);
                bpRecordData.IsTagged = isTag;
                bpRecordData.DiaryComment = landenexCentralBpData.DiaryComment;
                bpRecordData.ReadingDateTime =
                    landenexCentralBpData.ReadingDate.StringToDate().ClearSeconds();
                bpRecords.Add(bpRecordData);
            }

            return bpRecords;
        }

        /// <summary>
        /// Maps a device message id to a message key string. The id is turned into its enum name
        /// and parsed back, so an id not defined in DeviceMessages gives a null name, fails the
        /// parse and returns empty. Defined ids with no case, and the cases set to empty, also
        /// return empty. Several ids share a key; for example, both quick-reading downloads give
        /// "WP_DOWNLOAD_DATAFLASH".
        /// </summary>
        public static string GetMessage(int messageID)
        {
            string strMsg = string.Empty;
            DeviceMessages deviceMessage;
            if (Enum.TryParse(Enum.GetName(typeof (DeviceMessages), messageID), out deviceMessage))
            {
                switch (deviceMessage)
                {
                    case DeviceMessages.WP_DOWNLOAD_DATAFLASH:
                    case DeviceMessages.WP_DATA_DOWNLOAD:
                        strMsg = "WP_DOWNLOAD_DATAFLASH";
                        break;
                    case DeviceMessages.WP_DOWNLOAD_COMPLETE:
                        strMsg = "WP_DOWNLOAD_COMPLETE";
                        break;
                    case DeviceMessages.WP_UPLOAD_PARAM:
                        strMsg = "WP_UPLOAD_PARAM";
                        break;
                    case DeviceMessages.WP_UPLOAD_COMPLETE:
                        strMsg = "WP_UPLOAD_COMPLETE";
                        break;
                    case DeviceMessages.WP_WAKEUP_DETECTED:
                        strMsg = "WP_WAKEUP_DETECTED";
                        break;
                    case DeviceMessages.WP_WAKING_UP:
                        strMsg = "WP_WAKING_UP";
                        break;
                    case DeviceMessages.WP_WAITING_BTN:
                    case DeviceMessages.ABPM_UPLOAD_FAILED:
                    case DeviceMessages.ABPM_DOWNLOAD_FAILED:
                    case DeviceMessages.ABPM_CLEAR_ERROR_FAILED:
                    case DeviceMessages.ABPM_PROG_FAILED:
                        strMsg = "ABPM_Programming_Failed";
                        break;
                    case DeviceMessages.ABPM_UPLOAD_SUCCESS:
                        strMsg = string.Empty;
                        break;
                    case DeviceMessages.USER_CANCEL:
                        strMsg = "User_Cancel";
                        break;
                    case DeviceMessages.DEVICE_CID_MISMATCH:
                        strMsg = "WP_CID_MISMATCH";
                        break;
                    case DeviceMessages.WP_DEVICE_DISCONNECTED:
                    case DeviceMessages.WP_USB_DISCONNECT:
                        strMsg = "WP_USB_DISCONNECT";
                        break;
                    case DeviceMessages.WP_USB_CONNECT:
                        strMsg = "WP_USB_CONNECT";
                        break;
                    case DeviceMessages.WP_USB_REOPEN:
                        strMsg = "WP_USB_REOPEN";
                        break;
                    case DeviceMessages.WP_DOWNLOAD_PARAM:
                    case DeviceMessages.WP_PARAM_DOWNLOAD_WIRED:
                    case DeviceMessages.WP_PARAM_DOWNLOAD_WIRELESS:
                    case DeviceMessages.WP_ALL_DATA_RECEIVE:
                        strMsg = string.Empty;
                        break;
                    case DeviceMessages.WP_DOWNLOAD_QUICK_READING:
                    case DeviceMessages.WP_DOWNLOAD_QUICK_READINGS:
                        strMsg = "WP_DOWNLOAD_DATAFLASH";
                        break;
                    case DeviceMessages.WP_DEVICE_DRIVER_NOT_FOUND:
                        strMsg = "WP_DEVICE_DRIVER_NOT_FOUND";
                        break;
                }
            }

            return strMsg;
        }

        /// <summary>
        /// Maps a 1-based interval index to its interval text: 1 gives "5", 5 gives "30" and 9
        /// gives "120". Any other index, including 0, gives an empty string.
        /// </summary>
        public static string GetBrachialTimeInterval(int brachialIndex)
        {
            string strBrachialTimeInterval = string.Empty;
            switch (brachialIndex)
            {
                case 1:
                    strBrachialTimeInterval = "5";
                    break;
                case 2:
                    strBrachialTimeInterval = "10";
                    break;
                case 3:
                    strBrachialTimeInterval = "15";
                    break;
                case 4:
                    strBrachialTimeInterval = "20";
                    break;
                case 5:
                    strBrachialTimeInterval = "30";
                    break;
                case 6:
                    strBrachialTimeInterval = "45";
                    break;
                case 7:
                    strBrachialTimeInterval = "60";
                    break;
                case 8:
                    strBrachialTimeInterval = "90";
                    break;
                case 9:
                    strBrachialTimeInterval = "120";
                    break;
            }

            return strBrachialTimeInterval;
        }

        /// <summary>
        /// The central interval is the brachial interval times centralIndex; for example,
        /// brachialIndex 3 ("15") with centralIndex 4 gives "60". An out-of-range brachial index
        /// gives empty text, because the empty string fails to parse. centralIndex is not
        /// range-checked, so 0 gives "0".
        /// </summary>
        public static string GetCentralTimeInterval(int brachialIndex, int centralIndex)
        {
            string strCentralTimeInterval = string.Empty;
            int brachialTimeInterval;
            if (int.TryParse(GetBrachialTimeInterval(brachialIndex), out brachialTimeInterval))
            {
                strCentralTimeInterval = (brachialTimeInterval*centralIndex).ToString();
            }

            return strCentralTimeInterval;
        }

        /// <summary>
        /// Dashes every brachial and central display field, the same as calling both dash setters
        /// together; this is the error path used by SetEventTag.
        /// </summary>
        public static void SetDisplayValuesForError(BPDataReading bpReading)
        {
            bpReading.BrachialDiaValueDisplay = "--";
            bpReading.BrachialSysValueDisplay = "--";
            bpReading.HeartRateDisplay = "--";
            bpReading.BrachialMAPDisplay = "--";
            bpReading.CentralHeartRateDisplay = "--";
            bpReading.CentralDiaValueDisplay = "--";
            bpReading.CentralSysValueDisplay = "--";
            bpReading.CAPDisplay = "--";
            bpReading.Alx_75Display = "--";
            bpReading.AlxDisplay = "--";
            bpReading.CPPDisplay = "--";
            bpReading.CMAPDisplay = "--";
        }

        /// <summary>
        /// The cast does not check that the code is defined, so any int is accepted. Only the two
        /// left-arm codes map to their own symbols; every other code gives
        /// DefaultIsNormalEventCode.
        /// </summary>
        public static EventMarkerSymbol GetEventMarkerSymbol(int eventCode)
        {
            var eventCoodeValue = (EventCode) eventCode;
            var eventMarkerSymbol = EventMarkerSymbol.DefaultIsNormalEventCode;
            switch (eventCoodeValue)
            {
                case EventCode.RLeftArmAboveHeart:
                    eventMarkerSymbol = EventMarkerSymbol.LeftArmAboveHeart;
                    break;
                case EventCode.RLeftArmBelowHeart:
                    eventMarkerSymbol = EventMarkerSymbol.LeftArmBelowHeart;
                    break;
            }

            return eventMarkerSymbol;
        }

        /// <summary>
        /// Whole seconds from Constants.ReferenceDate to dateTime. The long cast truncates the
        /// fraction toward zero, and dates before the reference give negative values.
        /// </summary>
        public static long GetTotalSecondsFromReference(DateTime dateTime)
        {
            return (long)dateTime.Subtract(Constants.ReferenceDate).TotalSeconds;
        }

        /// <summary>
        /// Inverse of GetTotalSecondsFromReference, apart from the fraction that function
        /// truncates.
        /// </summary>
        public static DateTime GetDateTimeWithRespectToReference(long seconds)
        {
            return Constants.ReferenceDate.AddSeconds(seconds);
        }

        /// <summary>
        /// Systolic, diastolic, MAP and PP each share one statistic for brachial and central, while
        /// heart rate has separate brachial and central statistics. Parameters not listed fall back
        /// to AvgSys.
        /// </summary>
        public static BPStatisticType GetStatisticsType(BPParameters bPParameters)
        {
            BPStatisticType types = BPStatisticType.AvgSys;
            switch (bPParameters)
            {
                case BPParameters.BrachialSys:
                case BPParameters.CentralSys:
                    types = BPStatisticType.AvgSys;
                    break;
                case BPParameters.BrachialDia:
                case BPParameters.CentralDia:
                    types = BPStatisticType.AvgDia;
                    break;
                case BPParameters.BrachialHR:
                    types = BPStatisticType.AvgBrachialHR;
                    break;
                case BPParameters.BrachialMAP:
                case BPParameters.CentralMAP:
                    types = BPStatisticType.AvgMAP;
                    break;
                case BPParameters.BrachialPP:
                case BPParameters.CentralPP:
                    types = BPStatisticType.AvgPP;
                    break;
                case BPParameters.AIx:
                    types = BPStatisticType.AvgAIx;
                    break;
                case BPParameters.AIx_75:
                    types = BPStatisticType.AvgAIx_75;
                    break;
                case BPParameters.cAP:
                    types = BPStatisticType.AugmentationPressure;
                    break;
                case BPParameters.CIndex:
                    types = BPStatisticType.AvgcIndex;
                    break;
                case BPParameters.CentralHR:
                    types = BPStatisticType.AvgCentralHR;
                    break;
            }

            return types;
        }

        /// <summary>
        /// Collects the codes of device events logged within five seconds either side of dateTime
        /// that are members of PermanentTagEventCode, in eventCodes order. Events with a zero or
        /// negative year, month or day are skipped, and a null list gives an empty collection. For
        /// example, a reading at 10:00:03 matches an event at 10:00:00 (3 s apart), but one at
        /// 10:00:06 does not. Out-of-range fields such as month 13 make the DateTime constructor
        /// throw.
        /// </summary>
        private Collection<int> GetPermanentTagEventsOccured(DateTime dateTime, IList<LANDENEXEventCode> eventCodes)
        {
            var permanentTagEvents = new Collection<int>();
            if (eventCodes != null)
            {
                foreach (LANDENEXEventCode eventCode in eventCodes)
                {
                    if (eventCode.Year > 0 && eventCode.Month > 0 && eventCode.Day > 0)
                    {
                        var eventDateTime = new DateTime(eventCode.Year, eventCode.Month, eventCode.Day,
                            eventCode.Hour, eventCode.Minute, eventCode.Second);
                        double secondsApart = (dateTime - eventDateTime).TotalSeconds;
                        if (secondsApart <= 5 && secondsApart >= -5 &&
                            Enum.IsDefined(typeof (PermanentTagEventCode), eventCode.Code))
                        {
                            permanentTagEvents.Add(eventCode.Code);
                        }
                    }
                }
            }

            return permanentTagEvents;
        }

        /// <summary>
        /// Chooses the tag and sets bpReading.EC. With a valid checksum, positive systolic and
        /// diastolic, and a code that is not itself permanent, a permanent event within five
        /// seconds wins: EC becomes that event's code and the tag is "!". Without such an event,
        /// the tag comes from GetEventCodeTag. Failing any of these conditions gives "!" with EC
        /// set to the code. For example, checksum true, 120/80 and an erroneous code with no nearby
        /// event gives "*".
        /// </summary>
        private string GetBpDataReadingTag(int code, BPDataReading bpReading, bool checkSum, IList<LANDENEXEventCode> eventCodes)
        {
            bool isPermanentTag = Enum.IsDefined(typeof (PermanentTagEventCode), code);
            string tagContent;
            if (checkSum && bpReading.BrachialSysValue > 0 && bpReading.BrachialDiaValue > 0 && !isPermanentTag)
            {
                Collection<int> permanentTagEvents = GetPermanentTagEventsOccured(bpReading.ReadingDateTime, eventCodes);
                if (permanentTagEvents.Count > 0)
                {
                    bpReading.EC = permanentTagEvents.FirstOrDefault().ToString();
                    tagContent = "!";
                }
                else
                {
                    bpReading.EC = code.ToString();
                    tagContent = GetEventCodeTag(code);
                }
            }
            else
            {
                bpReading.EC = code.ToString();
                tagContent = "!";
            }

            return tagContent;
        }

        /// <summary>
        /// Same decision as GetBpDataReadingTag, made on the raw text, with the result written into
        /// ErrorCode instead of EC. int.Parse throws on non-numeric systolic or diastolic text
        /// before the checksum is even checked. The date is read with the device-format parser
        /// rather than StringToDate.
        /// </summary>
        private string GetBpDataTag(int code, AWPBPData bpReading, bool checkSum, IList<LANDENEXEventCode> eventCodes)
        {
            bool isPermanentTag = Enum.IsDefined(typeof (PermanentTagEventCode), code);
            int systolic = int.Parse(bpReading.Systolic);
            int diastolic = int.Parse(bpReading.Diastolic);
            string tagContent;
            if (checkSum && systolic > 0 && diastolic > 0 && !isPermanentTag)
            {
                DateTime readingDateTime = HelperFunctions.DeviceDateTimeStringToDate(bpReading.ReadingDate);
                Collection<int> permanentTagEvents = GetPermanentTagEventsOccured(readingDateTime, eventCodes);
                if (permanentTagEvents.Count > 0)
                {
                    bpReading.ErrorCode = permanentTagEvents.FirstOrDefault().ToString();
                    tagContent = "!";
                }
                else
                {
                    bpReading.ErrorCode = code.ToString();
                    tagContent = GetEventCodeTag(code);
                }
            }
            else
            {
                bpReading.ErrorCode = code.ToString();
                tagContent = "!";
            }

            return tagContent;
        }

        /// <summary>
        /// A permanent code gives "!", an erroneous code gives "*", a manual code gives "r"
        /// followed by the code (for example, manual code 7 gives "r7"), and anything else gives
        /// empty. The checks run in that order, so a code in several enums takes the first match.
        /// </summary>
        private string GetEventCodeTag(int code)
        {
            string tagContent = string.Empty;
            if (Enum.IsDefined(typeof (PermanentTagEventCode), code))
            {
                tagContent = "!";
            }
            else if (Enum.IsDefined(typeof (ErroneousEventCode), code))
            {
                tagContent = "*";
            }
            else if (Enum.IsDefined(typeof (ManualEventCodes), code))
            {
                tagContent = string.Format("{0}{1}", "r", code.ToString());
            }

            return tagContent;
        }
    }
}
