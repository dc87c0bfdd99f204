using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.WhiteLabel;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// Implements IInterpretiveSummary
    /// for WUHL values
    /// </summary>
    public class WuhlSummaryModel : InterpretiveSummaryBase
    {
        #region properties

        /// <summary>
        /// Gets or sets load of awake systolic bp. 
        /// </summary>
        public int AwakeSystolicBpLoad { get; set; }

        /// <summary>
        /// Gets or sets load of awake diastolic bp. 
        /// </summary>
        public int AwakeDiastolicBpLoad { get; set; }

        /// <summary>
        /// Gets or sets load of asleep systolic bp. 
        /// </summary>
        public int AsleepSystolicBpLoad { get; set; }

        /// <summary>
        /// Gets or sets load of asleep diastolic bp.  
        /// </summary>
        public int AsleepDiastolicBpLoad { get; set; }

        /// <summary>
        /// Gets or sets load of overall systolic bp. 
        /// </summary>
        public int OverallSystolicBpLoad { get; set; }

        /// <summary>
        /// Gets or sets load of overall diastolic bp.  
        /// </summary>
        public int OverallDiastolicBpLoad { get; set; }

        #endregion

        /// <summary>
        /// Sets guideline standards for ABP Statistic
        /// </summary>
        public override void GetSummaryGuideLineStandard()
        {
            try
            {
                Standards.Add(new SummaryGuideLineStandard
                {
                    StatisticTypeKey = @"ABPHourlyAverage_24Hour",
                    StatisticType = "24 Hour",
                    Systolic = string.Format("<  {0}/{1}", PediatricBpStandard.StdOverallSystolic, PediatricBpStandard.StdOverallDiatoslic)
                });

                Standards.Add(new SummaryGuideLineStandard
                {
                    StatisticTypeKey = @"ABPHourlyAverage_Awake",
                    StatisticType = "Awake",
                    Systolic = string.Format("< {0}/{1}", PediatricBpStandard.StdAwakeSystolic, PediatricBpStandard.StdAwakeDiastolic)
                });

                Standards.Add(new SummaryGuideLineStandard
                {
                    StatisticTypeKey = @"ABPHourlyAverage_Asleep",
                    StatisticType = "Asleep",
                    Systolic = string.Format("< {0}/{1}", PediatricBpStandard.StdAsleepSystolic, PediatricBpStandard.StdAsleepDiastolic)
                });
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
        /// Get the calculated values of pediatric bp standard
        /// </summary>
        public sealed override void SetStandardBpValues()
        {
            try
            {
                PediatricBpStandard = new PediatricBpStandard();
                PediatricBpStandard pediatricBpStdValue = new ABPMStudyModel().GetPediatricBpStandard(
                       this.HeightInCentimeters.Equals(0) ? 120 : this.HeightInCentimeters,                    
                    this.Gender,
                    Percentile.NinetyFifth,                 
                   PediatricBpReference.AHA);

                if (pediatricBpStdValue != null)
                {
                    PediatricBpStandard.StdOverallSystolic = Convert.ToInt32(pediatricBpStdValue.StdOverallSystolic);
                    PediatricBpStandard.StdOverallDiatoslic = Convert.ToInt32(pediatricBpStdValue.StdOverallDiatoslic);
                    PediatricBpStandard.StdAwakeSystolic = Convert.ToInt32(pediatricBpStdValue.StdAwakeSystolic);
                    PediatricBpStandard.StdAwakeDiastolic = Convert.ToInt32(pediatricBpStdValue.StdAwakeDiastolic);
                    PediatricBpStandard.StdAsleepSystolic = Convert.ToInt32(pediatricBpStdValue.StdAsleepSystolic);
                    PediatricBpStandard.StdAsleepDiastolic = Convert.ToInt32(pediatricBpStdValue.StdAsleepDiastolic);
                }

                PediatricBpStandard.ActualOverallSystolic = this.ActualMean24HrSystolicBpValue;
                PediatricBpStandard.ActualOverallDiatoslic = this.ActualMean24HrDiastolicBpValue;
                PediatricBpStandard.ActualAwakeSystolic = this.ActualMeanAwakeSystolicBpValue;
                PediatricBpStandard.ActualAwakeDiastolic = this.ActualMeanAwakeDiastolicBpValue;
                PediatricBpStandard.ActualAsleepSystolic = this.ActualMeanAsleepSystolicBpValue;
                PediatricBpStandard.ActualAsleepDiastolic = this.ActualMeanAsleepDiastolicBpValue;

                // Calculate Load of each bp measurement
                this.AwakeSystolicBpLoad = AwakeTimeBpReadings.Count.Equals(0) ? 0 :
                AwakeTimeBpReadings.Count(c => c.Systolic > PediatricBpStandard.StdAwakeSystolic) * 100 / AwakeTimeBpReadings.Count;

                this.AwakeDiastolicBpLoad = AwakeTimeBpReadings.Count.Equals(0) ? 0 :
                AwakeTimeBpReadings.Count(c => c.Diastolic > PediatricBpStandard.StdAwakeDiastolic) * 100 / AwakeTimeBpReadings.Count;

                this.AsleepSystolicBpLoad = AsleepTimeBpReadings.Count.Equals(0) ? 0 :
                AsleepTimeBpReadings.Count(c => c.Systolic > PediatricBpStandard.StdAsleepSystolic) * 100 / AsleepTimeBpReadings.Count;

                this.AsleepDiastolicBpLoad = AsleepTimeBpReadings.Count.Equals(0) ? 0 :
                AsleepTimeBpReadings.Count(c => c.Diastolic > PediatricBpStandard.StdAsleepDiastolic) * 100 / AsleepTimeBpReadings.Count;

                this.OverallSystolicBpLoad = OverallBpReadings.Count.Equals(0) ? 0 :
                OverallBpReadings.Count(c => c.Systolic > PediatricBpStandard.StdOverallSystolic) * 100 / OverallBpReadings.Count;

                this.OverallDiastolicBpLoad = OverallBpReadings.Count.Equals(0) ? 0 :
                OverallBpReadings.Count(c => c.Diastolic > PediatricBpStandard.StdOverallDiatoslic) * 100 / OverallBpReadings.Count;

                this.GetPediatricBpStatus();
                this.GetPediatricBpClassification();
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
        /// Calculates & sets true/false for all Sys and Dia values
        ///   from Pediatric BP standard
        /// </summary>
        private void GetPediatricBpStatus()
        {
            try
            {
                PediatricBpStandard.OverallSystolicBpStatus = PediatricBpStandard.ActualOverallSystolic
                    < PediatricBpStandard.StdOverallSystolic ? PediatricBpStauts.Within : PediatricBpStauts.Above;

                PediatricBpStandard.OverallDiatoslicBpStatus = PediatricBpStandard.ActualOverallDiatoslic <
                    PediatricBpStandard.StdOverallDiatoslic ? PediatricBpStauts.Within : PediatricBpStauts.Above;

                PediatricBpStandard.AwakeSystolicBpStatus = PediatricBpStandard.ActualAwakeSystolic <
                    PediatricBpStandard.StdAwakeSystolic ? PediatricBpStauts.Within : PediatricBpStauts.Above;

                PediatricBpStandard.AwakeDiastolicBpStatus = PediatricBpStandard.ActualAwakeDiastolic <
                    PediatricBpStandard.StdAwakeDiastolic ? PediatricBpStauts.Within : PediatricBpStauts.Above;

                PediatricBpStandard.AsleepSystolicBpStatus = PediatricBpStandard.ActualAsleepSystolic <
                    PediatricBpStandard.StdAsleepSystolic ? PediatricBpStauts.Within : PediatricBpStauts.Above;

                PediatricBpStandard.AsleepDiastolicBpStatus = PediatricBpStandard.ActualAsleepDiastolic <
                    PediatricBpStandard.StdAsleepDiastolic ? PediatricBpStauts.Within : PediatricBpStauts.Above;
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
        /// Gets Statements for ABP Statistic
        /// </summary>
        public override void GetStatments()
        {
            try
            {
                this.SummaryStatmentDictionary.Add(SummaryStatment.TheOverallSummaryStatment.ToString(), "24 hour SYS blood pressure is {0} normal range ({1} mmHg) and 24 hour DIA pressure is {2} normal range ({3} mmHg)");
                this.SummaryStatmentDictionary.Add(SummaryStatment.TheAwakeSummaryStatment.ToString(), "Awake SYS blood pressure is {0} normal range ({1} mmHg) and awake DIA pressure is {2} normal range ({3} mmHg)");
                this.SummaryStatmentDictionary.Add(SummaryStatment.TheAsleepSummaryStatment.ToString(), "Asleep SYS blood pressure is {0} normal range ({1} mmHg) and asleep DIA pressure is {2} normal range ({3} mmHg)");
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
        /// Gets overall patient status and classification from Summary statment and Localized statment
        /// </summary>
        /// <param name="localizedValue">Localized record corresponding to the fixed values  </param>
        /// <param name="statisticPeriod">24 hour</param>
        /// <param name="IsClassificationSame">If overall systolic and diastolic statments are same</param>
        /// <returns>Status of the patient</returns>
        public override string GetOverAllSummaryStatments(string localizedValue, string statisticPeriod, bool IsClassificationSame)
        {
            //// Return different statment for sys and dia bp
            if (!IsClassificationSame)
            {
                return string.Format(localizedValue,
                    statisticPeriod,
                    TranslationForEnums[PediatricBpStandard.OverallSystolicBpStatus.ToString()],
                    PediatricBpStandard.ActualOverallSystolic,
                    TranslationForEnums[PediatricBpStandard.OverllSysClassfication.ToString()],
                    statisticPeriod.ToLowerInvariant(),
                    TranslationForEnums[PediatricBpStandard.OverallDiatoslicBpStatus.ToString()],
                    PediatricBpStandard.ActualOverallDiatoslic,
                    TranslationForEnums[PediatricBpStandard.OverllDiaClassfication.ToString()]);
            }

            //// Return same statment for sys and dia bp
            return string.Format(localizedValue,
                statisticPeriod,
                TranslationForEnums[PediatricBpStandard.OverallSystolicBpStatus.ToString()],
                PediatricBpStandard.ActualOverallSystolic,
                PediatricBpStandard.ActualOverallDiatoslic,
                TranslationForEnums[PediatricBpStandard.OverllSysClassfication.ToString()]);
        }

        /// <summary>
        /// Gets Awake time patient status and classification from Summary statment and Localized statment
        /// </summary>
        /// <param name="localizedValue">Localized record corresponding to the fixed values</param>
        /// <param name="statisticPeriod">24 hour</param>
        /// <param name="IsClassificationSame">If overall systolic and diastolic statments are same</param>
        /// <returns>Status of the patient</returns>
        public override string GetAwakeSummaryStatments(string localizedValue, string statisticPeriod, bool IsClassificationSame)
        {
            //// Return different statment for sys and dia bp
            if (!IsClassificationSame)
            {
                return string.Format(localizedValue,
                    statisticPeriod,
                    TranslationForEnums[PediatricBpStandard.AwakeSystolicBpStatus.ToString()],
                    PediatricBpStandard.ActualAwakeSystolic,
                    TranslationForEnums[PediatricBpStandard.AwakeSysClassfication.ToString()],
                    statisticPeriod.ToLowerInvariant(),
                    TranslationForEnums[PediatricBpStandard.AwakeDiastolicBpStatus.ToString()],
                    PediatricBpStandard.ActualAwakeDiastolic,
                    TranslationForEnums[PediatricBpStandard.AwakeDiaClassfication.ToString()]);
            }

            //// Return same statment for sys and dia bp
            return string.Format(localizedValue,
                 statisticPeriod,
                TranslationForEnums[PediatricBpStandard.AwakeSystolicBpStatus.ToString()],
                PediatricBpStandard.ActualAwakeSystolic,
                PediatricBpStandard.ActualAwakeDiastolic,
                TranslationForEnums[PediatricBpStandard.AwakeSysClassfication.ToString()]);
        }

        /// <summary>
        /// Gets Asleep time patient status and classification from Summary statment and Localized statment
        /// </summary>
        /// <param name="localizedValue">Localized record corresponding to the fixed values</param>
        /// <param name="statisticPeriod">24 hour</param>
        /// <param name="IsClassificationSame">If overall systolic and diastolic statments are same</param>
        /// <returns>Status of the patient</returns>
        public override string GetAsleepSummaryStatments(string localizedValue, string statisticPeriod, bool IsClassificationSame)
        {
            //// Return different statment for sys and dia bp
            if (!IsClassificationSame)
            {
                return string.Format(
                    localizedValue,
                    statisticPeriod,
                    TranslationForEnums[PediatricBpStandard.AsleepSystolicBpStatus.ToString()],
                    PediatricBpStandard.ActualAsleepSystolic,
                    TranslationForEnums[PediatricBpStandard.AsleepSysClassfication.ToString()],
                    statisticPeriod.ToLowerInvariant(),
                    TranslationForEnums[PediatricBpStandard.AsleepDiastolicBpStatus.ToString()],
                    PediatricBpStandard.ActualAsleepDiastolic,
                    TranslationForEnums[PediatricBpStandard.AsleepDiaClassfication.ToString()]);
            }

            //// Return same statment for sys and dia bp
            return string.Format(
                localizedValue,
                statisticPeriod,
                TranslationForEnums[PediatricBpStandard.AsleepSystolicBpStatus.ToString()],
                PediatricBpStandard.ActualAsleepSystolic,
                PediatricBpStandard.ActualAsleepDiastolic,
                TranslationForEnums[PediatricBpStandard.AsleepSysClassfication.ToString()]);
        }

        /// <summary>
        /// Returns if Pediatric Bp status and Class are same for specified period
        /// </summary>
        /// <param name="statisticType">24 Hr/ Awake/ Asleep</param>
        /// <returns>True/False</returns>
        public override bool IsPediatricSysDiaClassificationSame(StatisticType statisticType)
        {
            bool classificationStatus = false;
            switch (statisticType)
            {
                case StatisticType.TwentyFourHour:
                    classificationStatus = PediatricBpStandard.OverallSystolicBpStatus.Equals(PediatricBpStandard.OverallDiatoslicBpStatus)
                        && PediatricBpStandard.OverllSysClassfication.Equals(PediatricBpStandard.OverllDiaClassfication);
                    break;
                case StatisticType.Awake:
                    classificationStatus = PediatricBpStandard.AwakeSystolicBpStatus.Equals(PediatricBpStandard.AwakeDiastolicBpStatus)
                        && PediatricBpStandard.AwakeSysClassfication.Equals(PediatricBpStandard.AwakeDiaClassfication);
                    break;
                case StatisticType.Asleep:
                    classificationStatus = PediatricBpStandard.AsleepSystolicBpStatus.Equals(PediatricBpStandard.AsleepDiastolicBpStatus)
                        && PediatricBpStandard.AsleepSysClassfication.Equals(PediatricBpStandard.AsleepDiaClassfication);
                    break;
            }

            return classificationStatus;
        }

        /// <summary>
        ///  Calculates & sets Sys and Dia patient's status 
        ///     in Overall , Awake and Asleep time
        /// </summary>
        private void GetPediatricBpClassification()
        {
            try
            {
                //// Overall Bp Status
                PediatricBpStandard.OverllSysClassfication = GetPediatricBp(OverallSystolicBpLoad,
                    PediatricBpStandard.StdOverallSystolic, PediatricBpStandard.ActualOverallSystolic);
                PediatricBpStandard.OverllDiaClassfication = GetPediatricBp(OverallDiastolicBpLoad,
                    PediatricBpStandard.StdOverallDiatoslic, PediatricBpStandard.ActualOverallDiatoslic);

                //// Awake Bp Status
                PediatricBpStandard.AwakeSysClassfication = GetPediatricBp(AwakeSystolicBpLoad,
                    PediatricBpStandard.StdAwakeSystolic, PediatricBpStandard.ActualAwakeSystolic);
                PediatricBpStandard.AwakeDiaClassfication = GetPediatricBp(AwakeDiastolicBpLoad,
                    PediatricBpStandard.StdAwakeDiastolic, PediatricBpStandard.ActualAwakeDiastolic);

                //// Asleep Bp Status
                PediatricBpStandard.AsleepSysClassfication = GetPediatricBp(AsleepSystolicBpLoad,
                    PediatricBpStandard.StdAsleepSystolic, PediatricBpStandard.ActualAsleepSystolic);
                PediatricBpStandard.AsleepDiaClassfication = GetPediatricBp(AsleepDiastolicBpLoad,
                    PediatricBpStandard.StdAsleepDiastolic, PediatricBpStandard.ActualAsleepDiastolic);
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
        /// Gets Histogram's Pediatric Blood Pressure Classification based on bp load
        /// </summary>
        /// <param name="bpload">Overall/Awake/Asleep Systolic or Diastolic load</param>
        /// <param name="stdPercentileValue">Systolic or Diastolic pediatric percentile</param>
        /// <param name="actualPercentileValue">Systolic or Diastolic Actual measurment</param>
        /// <returns>Pediatric Blood Pressure Classification</returns>
        private PediatricBpClassification GetPediatricBp(int bpload, double stdPercentileValue, double actualPercentileValue)
        {
            try
            {
                //// Load less than 25%, actual measurement less than pediatric 95th percentile
                bool isNormalBp = actualPercentileValue < stdPercentileValue && bpload < 25;

                //// Load greater than or equal to 25%, but actual measurement less than pediatric 95th percentile
                bool isPreHyperTension = actualPercentileValue < stdPercentileValue && !(bpload < 25);

                //// Load less than or equal to 50%, actual measurement greater than or equal to pediatric 95th percentile
                bool isHyperTension = actualPercentileValue >= stdPercentileValue && !(bpload > 50);

                //// Load greater than 50%, actual measurement greater than or equal to pediatric 95th percentile
                bool isSevereHyperTension = actualPercentileValue >= stdPercentileValue && bpload > 50;

                return isNormalBp ? PediatricBpClassification.Normal :
                    isPreHyperTension ? PediatricBpClassification.Prehypertension :
                     isHyperTension ? PediatricBpClassification.Hypertension :
                      isSevereHyperTension ? PediatricBpClassification.SevereHypertension :
                      PediatricBpClassification.Default;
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

        //// Collection for status for Histogram SummaryStatment
        private readonly Dictionary<string, string> TranslationForEnums = new Dictionary<string, string>
        {
            {PediatricBpStauts.Above.ToString(), ResManager.GetString("Above")},
            {PediatricBpStauts.Within.ToString(), ResManager.GetString("Within")},

            ///// Collection for classification in Histogram SummaryStatment
            {PediatricBpClassification.Normal.ToString(), ResManager.GetString("Normal")},
            {PediatricBpClassification.Prehypertension.ToString(), ResManager.GetString("Prehypertension")},
            {PediatricBpClassification.Hypertension.ToString(), ResManager.GetString("Hypertension")},
            {PediatricBpClassification.SevereHypertension.ToString(), ResManager.GetString("SevereHypertension")},
            {PediatricBpClassification.Default.ToString(), ResManager.GetString("Default")},
        };
        
        //// instance of the ResMnager that reads From Model DLL's resource file
        private static readonly ResourceManager ResManager = new WhitelabelResourceManager(typeof(Properties.Resources));
    }    
}
