/*
 * Holds one ambulatory reading: measured and derived pressures, heart rate, start and end times,
 * augmentation values, error and event codes, diary text, and tag and quality flags. Clone returns
 * a separate copy. Every property is a value type, a nullable int or an immutable string, so
 * copying property by property is enough to keep the copy and the source from affecting each
 * other.
 */
using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Pressures and derived values are stored as int, so a value such as 72.5 cannot be held.
    /// QualityControlFlag is the only nullable field, which lets an unset flag (null) stay distinct
    /// from 0.
    /// </summary>
    public class BPRecord
    {
        #region Unique identifier

        /// <summary>
        ///     Gets or sets the record identifier. This is going to be unique identifier for the record.
        /// </summary>
        /// <value>
        ///     The record identifier.
        /// </value>
        public int RecordId { get; set; }

        #endregion Unique identifier

        #region BP Parameters

        /// <summary>
        ///     Gets or sets the systolic value.
        /// </summary>
        /// <value>
        ///     The systolic.
        /// </value>
        public int Systolic { get; set; }

        /// <summary>
        ///     Gets or sets the diastolic value.
        /// </summary>
        /// <value>
        ///     The diastolic.
        /// </value>
        public int Diastolic { get; set; }

        /// <summary>
        ///     Gets or sets the heart rate value.
        /// </summary>
        /// <value>
        ///     The heart rate.
        /// </value>
        public int HeartRate { get; set; }

        /// <summary>
        ///     Gets or sets the pulse pressure.
        /// </summary>
        /// <value>
        ///     The pulse pressure.
        /// </value>
        public int PulsePressure { get; set; }

        /// <summary>
        ///     Gets or sets the mean arterial pressure.
        /// </summary>
        /// <value>
        ///     The mean arterial pressure.
        /// </value>
        public int MeanArterialPressure { get; set; }

        #endregion BP Parameters

        #region Date time

        /// <summary>
        ///     Gets or sets the reading date time.
        /// </summary>
        /// <value>
        ///     The reading date time.
        /// </value>
        public DateTime ReadingDateTime { get; set; }

        /// <summary>
        ///     Gets or sets the reading end date time.
        /// </summary>
        /// <value>
        ///     The reading end date time.
        /// </value>
        public DateTime ReadingEndDateTime { get; set; }

        #endregion

        #region BP Parameters for corrected records

        /// <summary>
        ///     Gets or sets the augmentation index.
        /// </summary>
        /// <value>
        ///     The augmentation index.
        /// </value>
        public int AugmentationIndex { get; set; }

        /// <summary>
        ///     Gets or sets the augmentation index 75.
        /// </summary>
        /// <value>
        ///     The augmentation index 75.
        /// </value>
        public int AugmentationIndex_75 { get; set; }

        /// <summary>
        ///     Gets or sets the augmentation pressure.
        /// </summary>
        /// <value>
        ///     The augmentation pressure.
        /// </value>
        public int AugmentationPressure { get; set; }

        #endregion BP Parameters for corrected records

        #region Other columns

        /// <summary>
        ///     Gets or sets the error code.
        /// </summary>
        /// <value>
        ///     The error code.
        /// </value>
        public int ErrorCode { get; set; }

        /// <summary>
        ///     Gets or sets the event code.
        /// </summary>
        /// <value>
        ///     The event code.
        /// </value>
        public string EventCode { get; set; }

        /// <summary>
        ///     Gets or sets the diary comment.
        /// </summary>
        /// <value>
        ///     The diary comment.
        /// </value>
        public string DiaryComment { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is tagged.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is tagged; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsTagged { get; set; }

        /// <summary>
        ///     Gets or sets the quality control flag.
        /// </summary>
        /// <value>
        ///     The quality control flag.
        /// </value>
        public int? QualityControlFlag { get; set; }

        /// <summary>
        ///     Gets or sets the PRP1000.
        /// </summary>
        /// <value>
        ///     The PRP1000.
        /// </value>
        public int PRP1000 { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is erroneous event code.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is erroneous event code; otherwise, <c>false</c>.
        /// </value>
        public bool IsErroneousEventCode { get; set; }

        #endregion Other columns


        /// <summary>
        /// Copies all eighteen properties one to one and recomputes nothing, so PulsePressure and
        /// MeanArterialPressure keep their stored values even when they no longer follow from
        /// Systolic and Diastolic.
        /// </summary>
        public BPRecord Clone()
        {
            // A property added to BPRecord must also be listed here; otherwise clones carry its
            // default value, such as 0, false or null, instead of the source's value.
            var regularBpRecord = new BPRecord
            {
                AugmentationIndex = AugmentationIndex,
                AugmentationIndex_75 = AugmentationIndex_75,
                AugmentationPressure = AugmentationPressure,
                DiaryComment = DiaryComment,
                Diastolic = Diastolic,
                ErrorCode = ErrorCode,
                EventCode = EventCode,
                HeartRate = HeartRate,
                IsErroneousEventCode = IsErroneousEventCode,
                IsTagged = IsTagged,
                MeanArterialPressure = MeanArterialPressure,
                PRP1000 = PRP1000,
                PulsePressure = PulsePressure,
                QualityControlFlag = QualityControlFlag,
                ReadingDateTime = ReadingDateTime,
                ReadingEndDateTime = ReadingEndDateTime,
                RecordId = RecordId,
                Systolic = Systolic

            };

            // The result shares no mutable state with this instance, so callers can edit, tag or
            // correct the clone without changing the original record.
            return regularBpRecord;
        }
    }
}
