/*
 * Holds one row of the per-parameter statistics table: which parameter the row describes, its raw
 * mean and standard deviation, and the strings the table shows. Mean and StandardDeviation store
 * full precision but round when read. The two computed display properties build their text from
 * Type, BPParameterType, StandardDeviation and AboveThreshold on every read. The remaining display
 * strings are plain values filled in by the calculating code, and the constructor starts them as
 * dash placeholders.
 */
using System;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    ///     Encapsulates the calcualted statistic values which needs to be shown in General Hemodynamics tab.
    /// </summary>
    public class BPReadingsStatistic
    {
        #region Public Properties

        /// <summary>
        ///     Gets or sets the string indicating the parameter representd on the row.
        ///     ex. Average systolic
        /// </summary>
        /// <value>
        ///     The type.
        /// </value>
        public string Type { get; set; }

        /// <summary>
        ///     Gets or sets the BP parameter type.
        /// </summary>
        /// <value>
        ///     The type of the BP parameter.
        /// </value>
        public BPParameters BPParameterType { get; set; }

        /// <summary>
        ///     Gets or sets the mean value.
        /// </summary>
        /// <value>
        ///     The mean.
        /// </value>
        public double Mean
        {
            // Rounds to a whole number with midpoints going away from zero, so 124.5 reads as 125
            // and -124.5 as -125, where the default to-even rule would give 124; the setter keeps
            // the unrounded value.
            get { return Math.Round(m_Mean, MidpointRounding.AwayFromZero); }
            set { m_Mean = value; }
        }

        /// <summary>
        ///     Gets or sets the standard deviation.
        /// </summary>
        /// <value>
        ///     The standard deviation.
        /// </value>
        public double StandardDeviation
        {
            // Rounds to one decimal with the default to-even midpoint rule, so a stored 8.25 reads
            // as 8.2; the stored value keeps full precision.
            get { return Math.Round(m_StandardDeviation, 1); }
            set { m_StandardDeviation = value; }
        }

        /// <summary>
        ///     Gets or sets the max value along with the time at which it occured
        ///     ex. 125 (19:45)
        /// </summary>
        /// <value>
        ///     The max with time.
        /// </value>
        public String MaxWithTime { get; set; }

        /// <summary>
        ///     Gets or sets the min value along with the time at which it occured
        ///     ex. 125 (19:45)
        /// </summary>
        /// <value>
        ///     The min with time.
        /// </value>
        public String MinWithTime { get; set; }

        /// <summary>
        ///     Gets or sets the max value only
        ///     ex. 125
        /// </summary>
        /// <value>
        ///     The max without time.
        /// </value>
        public String MaxWithoutTime { get; set; }

        /// <summary>
        ///     Gets or sets the min value only.
        ///     ex. 125
        /// </summary>
        /// <value>
        ///     The min without time.
        /// </value>
        public String MinWithoutTime { get; set; }

        /// <summary>
        ///     Gets or sets the above threshold percentage.
        ///     This will be applicable only for systolic and diastolic values.
        ///     ex. 15%
        /// </summary>
        /// <value>
        ///     The above threshold.
        /// </value>
        public double AboveThreshold { get; set; }

        /// <summary>
        ///     Gets the above threshold string which needs to be displayed on the summary table.
        ///     This method considers the values of threshold.
        /// </summary>
        /// <value>
        ///     The above threshold display string.
        /// </value>
        public string AboveThresholdDisplayString
        {
            get
            {
                // A row without a Type label is treated as blank and shows nothing in this column.
                if (string.IsNullOrEmpty(Type))
                    return string.Empty;

                // For the heart rate, MAP, average pulse pressure, NWREP and Lookback rows, this
                // column stays blank rather than showing a percentage or '--'.
                if (BPParameterType.Equals(BPParameters.AverageHeartRate) ||
                    BPParameterType.Equals(BPParameters.MaxHeartRate) ||
                    BPParameterType.Equals(BPParameters.MinHeartRate) ||
                    BPParameterType.Equals(BPParameters.AverageMAP) ||
                    BPParameterType.Equals(BPParameters.MaxMAP) ||
                    BPParameterType.Equals(BPParameters.MinMAP) ||
                    BPParameterType.Equals(BPParameters.NWREP) ||
                    BPParameterType.Equals(BPParameters.Lookback) ||
                    BPParameterType.Equals(BPParameters.AveragePulsePressure)
                    )
                    return string.Empty;

                // A positive value is rounded to one decimal and given a '%' suffix, e.g. 15.26
                // becomes '15.3%'; the number is formatted with the current culture, so the
                // decimal separator can vary.
                if (AboveThreshold > 0)
                    return Math.Round(AboveThreshold, 1) + "%";


                // Zero or negative percentages display as '--', the same text a row without data
                // shows.
                return "--";
            }
        }

        /// <summary>
        ///     Gets the standard deviation string which needs to be displayed on the summary table.
        ///     This method appends '+/-' to the actual value.
        /// </summary>
        /// <value>
        ///     The display standard deviation.
        /// </value>
        public string DisplayStandardDeviation
        {
            get
            {
                // Returns Type itself, so a null Type yields null and an empty Type yields an
                // empty string.
                if (string.IsNullOrEmpty(Type))
                    return Type;

                // The test uses the rounded StandardDeviation, so 4.27 shows '+/-4.3', while 0.04
                // rounds to 0 and falls through to '--', as does any negative value.
                if (string.IsNullOrEmpty(Type).Equals(false) && StandardDeviation > 0)
                    return "+/-" + StandardDeviation;

                return "--";
            }
        }

        /// <summary>
        ///     Gets or sets the display mean.
        /// </summary>
        /// <value>
        ///     The display mean.
        /// </value>
        public string DisplayMean
        {
            // Stored separately from Mean; setting Mean does not change this text, so the
            // calculating code has to set both.
            get { return m_DisplayMean; }
            set { m_DisplayMean = value; }
        }

        /// <summary>
        ///     Gets or sets the coeffecient of variation which needs to be displayed on the summary table.
        /// </summary>
        /// <value>
        ///     The coeffecient of variation.
        /// </value>
        public string CoefficientOfVariation { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is show negative values.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is show negative values; otherwise, <c>false</c>.
        /// </value>
        public bool ShowNegativeValues { get; set; }

        #endregion

        #region Private Members

        // Holds the mean value
        /// <summary>
        ///     The m mean
        /// </summary>
        private double m_Mean;

        // Holds the standard deviation value
        /// <summary>
        ///     The m standard deviation
        /// </summary>
        private double m_StandardDeviation;

        /// <summary>
        ///     The m display mean
        /// </summary>
        private string m_DisplayMean;

        #endregion

        #region Constructor

        // Initializes a new instance of the BPReadingsStatistic class
        public BPReadingsStatistic()
        {
            // The placeholders have the same shape as filled values such as '125 (19:45)' and
            // '125', and they stay in place until the calculating code overwrites them.
            MaxWithTime = "-- (--:--)";
            MinWithTime = "-- (--:--)";
            MaxWithoutTime = "--";
            MinWithoutTime = "--";
            DisplayMean = "--";
            ShowNegativeValues = false;
        }

        #endregion
    }
}
