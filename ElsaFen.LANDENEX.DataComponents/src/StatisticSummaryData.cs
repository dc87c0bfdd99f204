/*
 * Holds the figures shown on the summary report: record counts and the percentages derived from
 * them, the systolic and diastolic asleep dips, the morning surge results and an AASI value. None
 * of these values is computed here. The percentages are whole numbers that the caller sets
 * alongside their counts and must keep consistent with them; e.g. 45 valid records out of 50 total
 * gives a PercentageOfValidRecords of 90.
 */
using System.Collections.Generic;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    ///     Represents the summary data shown on Summary Report
    /// </summary>
    public class StatisticSummaryData
    {
        

        #region Counts 

        /// <summary>
        ///     Gets or sets the count of valid records.
        /// </summary>
        /// <value>
        ///     The count of valid records.
        /// </value>
        public int ValidRecordCount { get; set; }

        /// <summary>
        ///     Gets or sets the count of total of records.
        /// </summary>
        /// <value>
        ///     The count of total records.
        /// </value>
        public int TotalRecordCount { get; set; }

        /// <summary>
        ///     Gets or sets the percentage of valid records.
        /// </summary>
        /// <value>
        ///     The percentage of valid records.
        /// </value>
        public int PercentageOfValidRecords { get; set; }

        /// <summary>
        ///     Gets or sets the record count above systolic threshold value.
        /// </summary>
        /// <value>
        ///     The record count above systolic threshold.
        /// </value>
        public int RecordCountAboveSystolicThreshold { get; set; }

        /// <summary>
        ///     Gets or sets the record count above diastolic threshold value.
        /// </summary>
        /// <value>
        ///     The record count above diastolic threshold.
        /// </value>
        public int RecordCountAboveDiastolicThreshold { get; set; }

        /// <summary>
        ///     Gets or sets the percentage of records above systolic threshold value.
        /// </summary>
        /// <value>
        ///     The percentage of records above systolic threshold.
        /// </value>
        public int PercentageOfRecordsAboveSystolicThreshold { get; set; }

        /// <summary>
        ///     Gets or sets the percentage of records above diastolic threshold value.
        /// </summary>
        /// <value>
        ///     The percentage of records above diastolic threshold
        /// </value>
        public int PercentageOfRecordsAboveDiastolicThreshold { get; set; }

        #endregion

        #region Dips

        /// <summary>
        ///     Gets or sets the asleep systolic dip.
        /// </summary>
        /// <value>
        ///     The asleep systolic dip.
        /// </value>
        public double AsleepSystolicDip { get; set; }

        /// <summary>
        /// Diastolic counterpart of AsleepSystolicDip; it is a double, so fractional dips keep
        /// their precision.
        /// </summary>
        public double AsleepDiastolicDip { get; set; }
       
        #endregion

        #region Mornig Surge

        /// <summary>
        /// Gets or sets the morning surge collection.
        /// </summary>
        /// <value>
        /// The morning surge collection.
        /// </value>
        public IEnumerable<MorningSurge> MornigSurgeCollection { get; set; }

        /// <summary>
        ///     Gets or sets the aasi.
        /// </summary>
        /// <value>
        ///     The aasi.
        /// </value>
        public double AASI { get; set; }
   
        #endregion

        /// <summary>
        /// Only the two dips are set, to 0, which matches their default. MornigSurgeCollection
        /// stays null until it is assigned, so code reading it must allow for null.
        /// </summary>
        public StatisticSummaryData()
        {
            AsleepSystolicDip = 0;
            AsleepDiastolicDip = 0;
        }
    }

}
