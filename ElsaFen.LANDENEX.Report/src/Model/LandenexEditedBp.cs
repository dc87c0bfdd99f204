using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.Converter;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Graph;
using ElsaFen.LANDENEX.WindowLauncher;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;


namespace ElsaFen.LANDENEX.Report.Model
{
    public class BPLoadThreshold
    {
        /// <summary>
        /// Gets or sets the reading type of threshold.
        /// </summary>
        public string ReadingType { get; set; }

        /// <summary>
        /// Gets or sets the awake value of threshold.
        /// </summary>
        public string AwakeValue { get; set; }

        /// <summary>
        /// Gets or sets the asleep value of threshold.
        /// </summary>
        public string ASleepValue { get; set; }

    }

    /// <summary>
    /// The dose response statistics class which contains the properties.
    /// </summary>
    public class DoseResponseStatistics
    {
        /// <summary>
        /// Gets or sets the label of the dose response statistics.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the systolic values of the dose response statistics.
        /// </summary>
        public string SYS { get; set; }

        /// <summary>
        /// Gets or sets the diastolic values of the dose response statistics.
        /// </summary> 
        public string DIA { get; set; }

        /// <summary>
        /// Gets or sets the Central systolic values of the dose response statistics.
        /// </summary> 
        public string CSYS { get; set; }
    }

    /// <summary>
    /// The LandenexEditedBp class which holds a BP reading row of the report.
    /// </summary>
    public class LandenexEditedBp
    {
        #region Invariants

        /// <summary>
        /// The translatedCommentsValueConverter field.
        /// </summary>
        private readonly TranslatedCommentsValueConverter m_TranslatedCommentsValueConverter;

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the Sr. Number of LandenexEditedBp.
        /// </summary>
        /// <value>
        /// The number.
        /// </value>
        public string Number { get; set; }

        /// <summary>
        /// Gets or sets the date time of LandenexEditedBp.
        /// </summary>
        /// <value>
        /// The Date Time.
        /// </value>
        public string Time { get; set; }

        /// <summary>
        /// Gets or sets the Brachial Systolic blood pressure value.
        /// </summary>
        /// <value>
        /// The systolic.
        /// </value>
        public string SysDia { get; set; }

        /// <summary>
        /// Gets or sets the Heart Rate Value.
        /// </summary>
        /// <value>
        /// The Heart Rate Value.
        /// </value>
        public string HR { get; set; }

        /// <summary>
        /// Gets or sets the MAP.
        /// </summary>
        /// <value>
        /// The MAP.
        /// </value>
        public string MAP { get; set; }

        /// <summary>
        /// Gets or sets the BP Central.
        /// </summary>
        /// <value>
        /// The BP Central.
        /// </value>
        public string CentralSysDia { get; set; }

        /// <summary>
        /// Gets or sets the CPP.
        /// </summary>
        /// <value>
        /// The CPP.
        /// </value>
        public string CentralPulsePressure { get; set; }

        /// <summary>
        /// Gets or sets the CAP.
        /// </summary>
        /// <value>
        /// The CAP.
        /// </value>
        public string AqementedPressure { get; set; }

        /// <summary>
        /// Gets or sets the augmentation index.
        /// </summary>
        /// <value>
        /// The augmentation index.
        /// </value>
        public string AqementedIndex { get; set; }

        /// <summary>
        /// Gets or sets the augmentation index at 75.
        /// </summary>
        /// <value>
        /// The augmentation index at 75.
        /// </value>
        public string AqementedIndex75 { get; set; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>
        /// The comment.
        /// </value>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the status whether the point is awake or asleep.
        /// </summary>
        public bool Asleep { get; set; }

        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        /// <value>
        /// The error code.
        /// </value>
        public string ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the status whether the point is Horizontal sight line.
        /// </summary>
        public bool HorizontalSightLine { get; set; }

        /// <summary>
        /// Gets or sets the status whether the BP is above threshlod.
        /// </summary>
        public string AboveThreshold { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LandenexEditedBp"/> class.
        /// </summary>
        public LandenexEditedBp()
        {
            m_TranslatedCommentsValueConverter = new TranslatedCommentsValueConverter();
        }

        #endregion Constructor

        #region Method

        /// <summary>
        /// Gets the percentage on Edited basis.
        /// </summary>
        /// <returns>The edited data.</returns>
        public IEnumerable<LandenexEditedBp> GetEditedData()
        {
            try
            {

                Collection<LandenexEditedBp> m_LANDENEXEditedBpList = new Collection<LandenexEditedBp>();

                BPDataReadings bPDataReadings = ABPStudyDataHelper.Instance.GetReadingsAndEvents();
                if (bPDataReadings == null || bPDataReadings.Count == 0)
                {
                    m_LANDENEXEditedBpList.Add(new LandenexEditedBp());
                    return m_LANDENEXEditedBpList;
                }

                //Thresholds
                double asleepBrachialSys = ABPStudyDataHelper.Instance.BrachialThreshold.AsleepSystolic;
                double asleepBrachialDia = ABPStudyDataHelper.Instance.BrachialThreshold.AsleepDiastolic;
                double awakeBrachialSys = ABPStudyDataHelper.Instance.BrachialThreshold.AwakeSystolic;
                double awakeBrachialDia = ABPStudyDataHelper.Instance.BrachialThreshold.AwakeDiastolic;

                //Central Threshold
                double asleepCentralSys = ABPStudyDataHelper.Instance.CentralThreshold.AsleepSystolic;
                double asleepCentralDia = ABPStudyDataHelper.Instance.CentralThreshold.AsleepDiastolic;
                double awakeCentralSys = ABPStudyDataHelper.Instance.CentralThreshold.AwakeSystolic;
                double awakeCentralDia = ABPStudyDataHelper.Instance.CentralThreshold.AwakeDiastolic;

                // Reading Horizontal Line
                bool isHorizontalSightLine = LandenexConfiguration.Instance.LandenexReport.ReportDetailContainer.IsHorizontalSightLine;
                int numberOfReadingInHorizontalLine = LandenexConfiguration.Instance.LandenexReport.ReportDetailContainer.HorizontalSightLine;
                bool evenHorizontalToShow = false;
                int readingNumber = 1;

                for (int i = 0; i < bPDataReadings.Count; i++)
                {
                    BPDataReading readingData = bPDataReadings[i];
                    if (bPDataReadings[i].IsTagged == false)
                    {
                        LandenexEditedBp editedBp = new LandenexEditedBp
                        {
                            Number = readingData.Number.ToString(),
                            Time = readingData.ReadingDateTime.ToString("HH:mm"),
                        };

                        //systolicValue +"/"+ diaValue
                        if (string.IsNullOrEmpty(readingData.BrachialSysValueDisplay) && string.IsNullOrEmpty(readingData.BrachialDiaValueDisplay))
                        {
                            editedBp.SysDia = string.Empty;
                        }
                        else
                        {
                            editedBp.SysDia = readingData.BrachialSysValueDisplay + "/" + readingData.BrachialDiaValueDisplay;
                        }

                        // HR
                        editedBp.HR = readingData.HeartRateDisplay;

                        //MAP
                        editedBp.MAP = readingData.BrachialMAPDisplay.ToString();

                        //systolicValue + "/" + diaValue
                        if (string.IsNullOrEmpty(readingData.CentralSysValueDisplay).Equals(false))
                        {
                            if (string.IsNullOrEmpty(readingData.CentralDiaValueDisplay).Equals(false))
                            {
                                editedBp.CentralSysDia = readingData.CentralSysValueDisplay + "/" + readingData.CentralDiaValueDisplay;
                            }
                        }
                        //CPP
                        editedBp.CentralPulsePressure = readingData.CPPDisplay;

                        //CAP
                        editedBp.AqementedPressure = readingData.CAPDisplay;

                        // ALX
                        editedBp.AqementedIndex = readingData.AlxDisplay;

                        // ALX 75
                        editedBp.AqementedIndex75 = readingData.Alx_75Display;

                        // Comment
                        editedBp.Comment = (string)m_TranslatedCommentsValueConverter.Convert(readingData.Comment, this.GetType(), null, System.Globalization.CultureInfo.CurrentCulture);

                        if (readingData.IsEvent)
                        {
                            editedBp.Asleep = false;
                        }
                        else
                        {
                            // Asleep/Awake Status
                            editedBp.Asleep = !readingData.IsAwake;
                        }
                        //above threshold
                        editedBp.AboveThreshold = string.Empty;

                        if (editedBp.Asleep)
                        {
                            if (readingData.BrachialSysValue > asleepBrachialSys || readingData.BrachialDiaValue > asleepBrachialDia)
                            {
                                editedBp.AboveThreshold = ">";
                                editedBp.SysDia += " >";// handle by template trigger apparent only for print
                            }

                            //Central above threshold
                            if (readingData.CentralSysValue > asleepCentralSys && asleepCentralSys > 0)
                            {
                                editedBp.CentralSysDia += " >";// handle by template trigger apparent only for print
                            }

                        }
                        else
                        {
                            if (readingData.BrachialSysValue > awakeBrachialSys || readingData.BrachialDiaValue > awakeBrachialDia)
                            {
                                editedBp.AboveThreshold = ">";
                                editedBp.SysDia += " >";// handle by template trigger apparent only for print
                            }

                            //Central above threshold
                            if (readingData.CentralSysValue > awakeCentralSys && awakeCentralSys > 0)
                            {
                                editedBp.CentralSysDia += " >";// handle by template trigger apparent only for print
                            }
                        }

                        editedBp.ErrorCode = readingData.EC;

                        editedBp.HorizontalSightLine = evenHorizontalToShow;
                        if (isHorizontalSightLine && (readingNumber % numberOfReadingInHorizontalLine) == 0)
                            evenHorizontalToShow = !evenHorizontalToShow;
                        readingNumber++;
                        m_LANDENEXEditedBpList.Add(editedBp);
                    }
                }

                return m_LANDENEXEditedBpList;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXViewModelException(exception);
            }
        }

        /// <summary>
        /// Gets the percentage on Omitted basis.
        /// </summary>
        /// <returns>The omitted data.</returns>
        public IEnumerable<LandenexEditedBp> GetOmittedData()
        {
            try
            {

                List<BPDataReading> bPDataReadings = ABPStudyDataHelper.Instance.BPData.ToList();
                Collection<LandenexEditedBp> landenexEditedBpList = new Collection<LandenexEditedBp>();

                //Thresholds
                double asleepBrachialSys = ABPStudyDataHelper.Instance.BrachialThreshold.AsleepSystolic;
                double asleepBrachialDia = ABPStudyDataHelper.Instance.BrachialThreshold.AsleepDiastolic;
                double awakeBrachialSys = ABPStudyDataHelper.Instance.BrachialThreshold.AwakeSystolic;
                double awakeBrachialDia = ABPStudyDataHelper.Instance.BrachialThreshold.AwakeDiastolic;
                double asleepCentralSys = ABPStudyDataHelper.Instance.CentralThreshold.AsleepSystolic;
                double asleepCentralDia = ABPStudyDataHelper.Instance.CentralThreshold.AsleepDiastolic;
                double awakeCentralSys = ABPStudyDataHelper.Instance.CentralThreshold.AwakeSystolic;
                double awakeCentralDia = ABPStudyDataHelper.Instance.CentralThreshold.AwakeDiastolic;

                // Reading Horizontal Line
                bool isHorizontalSightLine = LandenexConfiguration.Instance.LandenexReport.ReportDetailContainer.IsHorizontalSightLine;
                int numberOfReadingInHorizontalLine = LandenexConfiguration.Instance.LandenexReport.ReportDetailContainer.HorizontalSightLine;
                bool evenHorizontalToShow = false;
                int readingNumber = 1;

                for (int i = 0; i < bPDataReadings.Count; i++)
                {
                    BPDataReading readingData = bPDataReadings[i];
                    if (bPDataReadings[i].IsTagged || bPDataReadings[i].IsErroneousEventCode)
                    {
                        LandenexEditedBp editedBp = new LandenexEditedBp
                        {
                            Number = readingData.Number.ToString(System.Globalization.CultureInfo.InvariantCulture),
                            Time = readingData.ReadingDateTime.ToString("HH:mm"),
                        };

                        //systolicValue +"/"+ diaValue
                        if (string.IsNullOrEmpty(readingData.BrachialSysValueDisplay) && string.IsNullOrEmpty(readingData.BrachialDiaValueDisplay))
                        {
                            editedBp.SysDia = string.Empty;
                        }
                        else
                        {
                            editedBp.SysDia = readingData.BrachialSysValueDisplay + "/" + readingData.BrachialDiaValueDisplay;
                        }

                        // HR
                        editedBp.HR = readingData.HeartRateDisplay;

                        //MAP
                        editedBp.MAP = readingData.BrachialMAPDisplay;

                        //systolicValue + "/" + diaValue
                        if (string.IsNullOrEmpty(readingData.CentralSysValueDisplay).Equals(false))
                        {
                            if (string.IsNullOrEmpty(readingData.CentralDiaValueDisplay).Equals(false))
                            {
                                editedBp.CentralSysDia = readingData.CentralSysValueDisplay + "/" + readingData.CentralDiaValueDisplay;
                            }
                        }

                        //CPP
                        editedBp.CentralPulsePressure = readingData.CPPDisplay;

                        //CAP
                        editedBp.AqementedPressure = readingData.CAPDisplay;

                        // ALX
                        editedBp.AqementedIndex = readingData.AlxDisplay;

                        // ALX 75
                        editedBp.AqementedIndex75 = readingData.Alx_75Display;

                        // Comment
                        editedBp.Comment = (string)m_TranslatedCommentsValueConverter.Convert(readingData.Comment, this.GetType(), null, System.Globalization.CultureInfo.CurrentCulture);

                        if (readingData.IsEvent)
                        {
                            editedBp.Asleep = false;
                        }
                        else
                        {
                            // Asleep/Awake Status
                            editedBp.Asleep = !readingData.IsAwake;
                        }

                        editedBp.ErrorCode = readingData.EC;
                        editedBp.AboveThreshold = string.Empty;

                        if (editedBp.Asleep)
                        {
                            if (readingData.BrachialSysValue > asleepBrachialSys || readingData.BrachialDiaValue > asleepBrachialDia)
                            {
                                editedBp.SysDia += " >";// handle by template trigger apparent only for print
                            }

                            // Central above threshold
                            if (readingData.CentralSysValue > asleepCentralSys && asleepCentralSys > 0)
                            {
                                editedBp.CentralSysDia += " >";// handle by template trigger apparent only for print
                            }
                        }
                        else
                        {
                            if (readingData.BrachialSysValue > awakeBrachialSys || readingData.BrachialDiaValue > awakeBrachialDia)
                            {
                                editedBp.SysDia += " >";// handle by template trigger apparent only for print
                            }

                            //Central above threshold
                            if (readingData.CentralSysValue > awakeCentralSys && awakeCentralSys > 0)
                            {
                                editedBp.CentralSysDia += " >";// handle by template trigger apparent only for print
                            }
                        }

                        editedBp.HorizontalSightLine = evenHorizontalToShow;
                        if (isHorizontalSightLine && (readingNumber % numberOfReadingInHorizontalLine) == 0)
                            evenHorizontalToShow = !evenHorizontalToShow;
                        readingNumber++;

                        landenexEditedBpList.Add(editedBp);
                    }
                }

                return landenexEditedBpList;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXViewModelException(exception);
            }
        }

        /// <summary>
        /// This Function is Used for Dose Response.
        /// </summary>
        /// <param name="bpDataReadings">bpDataReadings</param>
        /// <returns>Retruns <see cref="LandenexEditedBp"> returns object </see></returns>
        public IEnumerable<LandenexEditedBp> GetDosageResponseData(Collection<BPDataReading> bpDataReadings)
        {
            try
            {
                Collection<LandenexEditedBp> m_LandeNexEditedBpList = new Collection<LandenexEditedBp>();
                string csysvalue = string.Empty;
                string cdiavalue = string.Empty;
                if (bpDataReadings != null && bpDataReadings.Count > 0)
                {
                    foreach (BPDataReading item in bpDataReadings)
                    {
                        LandenexEditedBp landenexEditedBp = new LandenexEditedBp
                        {
                            Number = item.SrNo.ToString(),
                            Time = item.ReadingDateTime.ToString("HH:mm"),
                            SysDia = item.BrachialSysValue.ToString() + "/" + item.BrachialDiaValue.ToString(),
                            HR = item.HeartRateDisplay,
                            MAP = item.BrachialMAPValue != null ? item.BrachialMAPValue.ToString() : string.Empty
                        };

                        csysvalue = item.CentralSysValueDisplay == null ? string.Empty : item.CentralSysValueDisplay;
                        cdiavalue = item.CentralDiaValueDisplay == null ? string.Empty : item.CentralDiaValueDisplay;

                        if (string.IsNullOrEmpty(csysvalue) && string.IsNullOrEmpty(cdiavalue))
                        {
                            landenexEditedBp.CentralSysDia = string.Empty;
                        }
                        else
                        {
                            landenexEditedBp.CentralSysDia = csysvalue + "/" + cdiavalue;
                        }

                        landenexEditedBp.AqementedIndex = item.AlxDisplay;
                        landenexEditedBp.AqementedIndex75 = item.Alx_75Display;
                        landenexEditedBp.AqementedPressure = item.CAPDisplay;
                        landenexEditedBp.CentralPulsePressure = item.CPPDisplay;
                        landenexEditedBp.Comment = (string)m_TranslatedCommentsValueConverter.Convert(item.Comment, this.GetType(), null, System.Globalization.CultureInfo.CurrentCulture);
                        m_LandeNexEditedBpList.Add(landenexEditedBp);
                    }
                }
                else
                {
                    LandenexEditedBp landenexEditedBp = new LandenexEditedBp();
                    m_LandeNexEditedBpList.Add(landenexEditedBp);
                }

                return m_LandeNexEditedBpList;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXViewModelException(exception);
            }
        }

        /// <summary>
        /// Gets the dose response statistics.
        /// </summary>
        /// <param name="SequenceLegendItems">The sequence legend items.</param>
        /// <returns>Retruns <see cref="DoseResponseStatistics"> returns list of Statistics </see></returns>
        public IEnumerable<DoseResponseStatistics> GetDoseResponseStatistics(Collection<SequenceLegendItem> SequenceLegendItems)
        {
            Collection<DoseResponseStatistics> m_listofstatesticdata = new Collection<DoseResponseStatistics>();

            foreach (SequenceLegendItem sequenceLegendItem in SequenceLegendItems)
            {
                DoseResponseStatistics doseResponseStatistics = new DoseResponseStatistics()
                {
                    Label = sequenceLegendItem.Label,
                    SYS = sequenceLegendItem.SysValue,
                    DIA = sequenceLegendItem.DiaValue,
                    CSYS = sequenceLegendItem.CentralSysValue
                };

                m_listofstatesticdata.Add(doseResponseStatistics);
            }

            return m_listofstatesticdata;
        }
        #endregion
    }
}
