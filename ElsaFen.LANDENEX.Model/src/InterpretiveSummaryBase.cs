namespace ElsaFen.LANDENEX.Model
{
    #region [Using Derectives]

    using System;
    using System.Linq;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using ElsaFen.LANDENEX.Helper;
    using ElsaFen.LANDENEX.Helper.Messages;

    using ElsaFen.LANDENEX.DataComponents;

    #endregion

    /// <summary>
    /// This Abstract class has all common attributes and opration which are used in both
    /// Pediatrics and Jnc class. abstract methods are defined here and they have to define
    /// in Pediatrics and Jnc class.
    /// </summary>
    public abstract class InterpretiveSummaryBase : LandenexInterpretiveSummary
    {
        public const int PEDIATRIC_STANDARD_HEIGHT = 120;

        private readonly StatisticsCalculationsModel m_StatisticsModel;
        private TimeRange m_WhiteCoatTimeRange;
        protected InterpretiveSummaryBase()
        {
            m_StatisticsModel = new StatisticsCalculationsModel();
        }
        #region [PROPERTIES]

        /// <summary>
        /// gets or sets m_OverAllFirstHrMaxSystolic - OverAllFirstHrMax  systolic bars
        /// </summary>
        public int OverAllFirstHrMaxSystolic { get; set; }

        /// <summary>
        /// gets or sets m_OverAllFirstHrMaxDiaStolic - OverAllFirstHrMax  diastolic bars
        /// </summary>
        public int OverAllFirstHrMaxDiaStolic { get; set; }

        public int SuccessfulBpMeasurements { get; set; }

        public int UseableBpMeasurements { get; set; }

        /// <summary>
        /// get or sets Awake time
        /// </summary>
        public DateTime AwakeTime { get; set; }

        /// <summary>
        /// get or sets Asleep time
        /// </summary>
        public DateTime AsleepTime { get; set; }

        /// <summary>
        /// gets or sets reading date
        /// </summary>
        public DateTime ReadingDate { get; set; }

        /// <summary>
        /// gets or sets the boolean indicating whteher the first hour is WhiteCoat or not
        /// </summary>
        public bool IsWhiteCoat { get; set; }

        /// <summary>
        /// gets or sets the LANDENEX patient program - LANDENEXPatientProgram
        /// </summary>
        public LANDENEXPatientProgram LandenexPatientProgram { get; set; }

        /// <summary>
        /// gets or sets the AsleepTimeBpReadings
        /// </summary>
        public List<BPRecord> AsleepTimeBpReadings { get; set; }

        /// <summary>
        /// gets or sets overall bp readings
        /// </summary>
        public List<BPRecord> OverallBpReadings { get; set; }

        /// <summary>
        /// gets or sets awakeTimesBp readings
        /// </summary>
        public List<BPRecord> AwakeTimeBpReadings { get; set; }


        /// <summary>
        /// gets or sets a pediatric patient parameter PediatricBpStandards
        /// </summary>
        public PediatricBpStandard PediatricBpStandard { get; set; }

        /// <summary>
        /// gets or sets BPTreshold
        /// </summary>
        public BPThreshold PediatricBp { get; set; }

        #region [Exception Publishing Implemented Properties]

        /// <summary>
        /// Gets the error source.
        /// </summary>
        public string ErrorSource { get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Name; } }

        #endregion
        
        public double DiastolicDip { get; set; }

        public double SystolicDip { get; set; }

        /// <summary>
        /// Gets or sets standards
        /// </summary>
        public Collection<SummaryGuideLineStandard> Standards { get; set; }

        /// <summary>
        /// gets or sets HeightInCentimeters.
        /// </summary>
        public int HeightInCentimeters { get; set; }

        /// <summary>
        /// Gets or Sets the GenderEnum enum.
        /// </summary>
        public GenderEnum Gender { get; set; }
        #endregion
        /// <summary>
        /// based normality level has to defined.
        /// </summary>
        protected virtual void GetNormalityLevel() { }

        /// <summary>
        /// This method check to which nomalityLevel does the patient comes.
        /// </summary>
        /// <param name="theBpClass">gets BpClass enum</param>
        /// <returns>returns BpNormalityLevel</returns>
        public virtual BpNormalityLevel GetNormalityLevel(BpClasses theBpClass)
        {
            return BpNormalityLevel.Normal;
        }

        /// <summary>
        /// This method returns thes classification status
        /// </summary>
        /// <param name="statisticType">gets StatisticType</param>
        /// <returns>returns true or false</returns>
        public virtual bool IsPediatricSysDiaClassificationSame(StatisticType statisticType)
        {
            return true;
        }

        /// <summary>
        /// This method returns the summary statement which is based on the over all mean analysis
        /// </summary>
        /// <param name="localizedValue"> gets LocalizedValue</param>
        /// <param name="statisticPeriod">gets  statisticPeriod</param>
        /// <param name="IsClassificationSame">gets IsClassificationSame</param>
        /// <returns>returns Summary statement for over all mean analysis</returns>
        public virtual string GetOverAllSummaryStatments(string localizedValue, string statisticPeriod
            , bool IsClassificationSame)
        {
            return string.Empty;

        }

        /// <summary>
        /// This method returns the summary statement which is based on the Awake mean analysis
        /// </summary>
        /// <param name="localizedValue">gets  LocalizedValue</param>
        /// <param name="statisticPeriod">gets  statisticPeriod</param>
        /// <param name="IsClassificationSame"> gets  IsClassificationSame</param>
        /// <returns>returns Summary statement for Awake mean analysis</returns>
        public virtual string GetAwakeSummaryStatments(string localizedValue, string statisticPeriod,
            bool IsClassificationSame)
        {
            return string.Empty;

        }

        /// <summary>
        /// This method returns the summary statement which is based on the Asleep mean analysis
        /// </summary>
        /// <param name="localizedValue">gets LocalizedValue</param>
        /// <param name="statisticPeriod">gets statisticPeriod</param>
        /// <param name="IsClassificationSame">gets IsClassificationSame</param>
        /// <returns>returns Summary statement for Asleep mean analysis</returns>
        public virtual string GetAsleepSummaryStatments(string localizedValue, string statisticPeriod,
            bool IsClassificationSame)
        {
            return string.Empty;
        }

  
        /// <summary>
        /// abstract method, implementation has to be done in each class created from here.
        /// </summary>
        public abstract void SetStandardBpValues();


        /// <summary>
        /// abstract method, implementation has to be done in each class created from here.
        /// </summary>
        public abstract void GetSummaryGuideLineStandard();


        /// <summary>
        /// abstract method, implementation has to be done in each class created from here.
        /// </summary>
        public abstract void GetStatments();

        /// <summary>
        /// This method gets the Stastistics value.
        /// </summary>
        /// <exception cref="LANDENEXDbContextException">LANDENEXDbContextException</exception>
        /// <exception cref="LANDENEXModelException">LANDENEXModelException</exception>
        public void SetStatisticsValue()
        {
            try
            {
                if (LandenexPatientProgram != null)
                {
                    m_WhiteCoatTimeRange = new TimeRange();
                    DateTime selectedTimeRange = ReadingDate;
                    m_WhiteCoatTimeRange.DtStart = selectedTimeRange;
                    m_WhiteCoatTimeRange.DtEnd = selectedTimeRange.AddHours(1);

                    var bpValidReadings = m_StatisticsModel.GetValidBpReadings(LandenexPatientProgram.BrachialBPData,
                        m_WhiteCoatTimeRange);


                    // OverAll = May be the whole day or any time intervals for calculating the S u D bars
                    //that has been chosen.
                    if (OverallBpReadings != null && OverallBpReadings.Any())
                    {
                        UseableBpMeasurements = 0;
                        if (AsleepTimeBpReadings != null)
                        {
                            var arrtUsableBpMeasurements = AsleepTimeBpReadings
                                    .Where(c => c.Systolic >= 25 && c.Diastolic <= 260
                                        && Enumerable.Range(40, 200).Contains(c.HeartRate));

                            UseableBpMeasurements = Convert.ToInt32(arrtUsableBpMeasurements.Count());
                        }

                        SuccessfulBpMeasurements = (AwakeTimeBpReadings != null) ? AwakeTimeBpReadings.Count() : 0;

                        //Overall max systolic and diastolic bars and those bar's one hour block time
                        var overAllFirstHrmaxSys = m_StatisticsModel.GetBPReadingMax(bpValidReadings, BPStatisticType.Systolic);
                        if (bpValidReadings != null && overAllFirstHrmaxSys != null)
                        {
                            OverAllFirstHrMaxSystolic = overAllFirstHrmaxSys.Systolic;
                        }

                        var overAllFirstHrmaxDia = m_StatisticsModel.GetBPReadingMax(bpValidReadings, BPStatisticType.Diastolic);
                        if (bpValidReadings != null && overAllFirstHrmaxDia != null)
                        {
                            OverAllFirstHrMaxDiaStolic = overAllFirstHrmaxDia.Diastolic;
                        }

                        ActualMean24HrSystolicBpValue = GetMeanReading(StatisticType.Overall, BPStatisticType.Systolic);
                        ActualMean24HrDiastolicBpValue = GetMeanReading(StatisticType.Overall, BPStatisticType.Diastolic);

                        ActualMeanAwakeSystolicBpValue = GetMeanReading(StatisticType.Awake, BPStatisticType.Systolic);
                        ActualMeanAwakeDiastolicBpValue = GetMeanReading(StatisticType.Awake, BPStatisticType.Diastolic);

                        ActualMeanAsleepSystolicBpValue = GetMeanReading(StatisticType.Asleep, BPStatisticType.Systolic);
                        ActualMeanAsleepDiastolicBpValue = GetMeanReading(StatisticType.Asleep, BPStatisticType.Diastolic);
                    }

                }

            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// This method gets the mean readings.
        /// </summary>
        /// <param name="theStatisticTimePeriod"> gets the overall statistic time period</param>
        /// <param name="theBpStatisticType">gets the statistic type </param>
        /// <returns>returns the mean readings</returns>
        /// <exception cref="LANDENEXDbContextException">LANDENEXDbContextException</exception>
        /// <exception cref="LANDENEXModelException">LANDENEXModelException</exception>
        private int GetMeanReading(StatisticType theStatisticTimePeriod, BPStatisticType theBpStatisticType)
        {
            try
            {
                double meanValue = 0;

                if (OverallBpReadings != null && OverallBpReadings.Any())
                {
                    switch (theStatisticTimePeriod)
                    {
                        case StatisticType.Overall:
                            meanValue = m_StatisticsModel.GetBPReadingMean(OverallBpReadings, theBpStatisticType);
                            break;
                        case StatisticType.Awake:
                            meanValue = m_StatisticsModel.GetBPReadingMean(AwakeTimeBpReadings, theBpStatisticType);
                            break;
                        case StatisticType.Asleep:
                            meanValue = m_StatisticsModel.GetBPReadingMean(AsleepTimeBpReadings, theBpStatisticType);
                            break;
                    }
                }

                return Convert.ToInt32(meanValue);
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        ///This method checks whether the test is valid or not.
        /// </summary>
        /// <returns>returns true or false</returns>
        /// <exception cref="LANDENEXDbContextException">LANDENEXDbContextException</exception>
        /// <exception cref="LANDENEXModelException">LANDENEXModelException</exception>
        public bool IsTestValid()
        {
            try
            {
                if (SuccessfulBpMeasurements >= 14 && UseableBpMeasurements >= 7)
                {
                    return true;
                }
                else return false;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// This method is used to check a patient is dipper or not.
        /// </summary>
        /// <returns>returns true or false</returns>
        /// <exception cref="LANDENEXDbContextException">LANDENEXDbContextException</exception>
        /// <exception cref="LANDENEXModelException">LANDENEXModelException</exception>
        public bool IsDipperNormal()
        {
            try
            {
                return (SystolicDip >= 10 || DiastolicDip >= 10);
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// This method is used to check a patient has White Coat Syndrome or not.
        /// </summary>
        /// <returns>returns true or false</returns>
        /// <exception cref="LANDENEXDbContextException">LANDENEXDbContextException</exception>
        /// <exception cref="LANDENEXModelException">LANDENEXModelException</exception>
        public bool IsWhiteCoatSyndrome()
        {
            try
            {
                return
                    (
                       IsWhiteCoat
                       &&
                       (
                         (OverAllFirstHrMaxSystolic >= 140
                             || OverAllFirstHrMaxDiaStolic >= 90) &&
                         (ActualMeanAwakeSystolicBpValue < 135
                             && ActualMeanAwakeDiastolicBpValue < 85)
                       )
                    );
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }
    }
}
