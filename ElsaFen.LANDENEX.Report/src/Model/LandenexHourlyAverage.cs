/*
 * Turns hourly blood-pressure averages into rows of display strings for report tables.
 * GetHourlyAverageData computes averages from the untagged readings in ABPStudyDataHelper through
 * HourlyAverageViewModel, drops the last result and formats each remaining hour's first values.
 * GetComparisionData formats the list already held by a view model that is passed in, stacking the
 * first value, second value and difference on three lines in each cell. Both rethrow
 * LANDENEXModelException unchanged and wrap any other exception in LANDENEXViewModelException. The
 * class is both the row type and its builder, and it passes its central flag to every row and view
 * model it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Report.Model
{
    public class LandenexHourlyAverage
    {
        /// <summary>
        /// Passed to HourlyAverageViewModel and to every row built; this class does not otherwise
        /// read it.
        /// </summary>
        private readonly bool _isCentralBloodPressureEnabled;

        public string Number { get; set; }
        public string Time { get; set; }
        /// <summary>
        /// Holds "systolic / diastolic" in single-study rows but only systolic lines in comparison
        /// rows, where Dia holds diastolic; CSys follows the same pattern.
        /// </summary>
        public string Sys { get; set; }
        public string HR { get; set; }
        public string MAP { get; set; }
        public string Pp { get; set; }
        public string Prp { get; set; }
        public string Dia { get; set; }
        public string CSys { get; set; }
        public string CDia { get; set; }
        /// <summary>
        /// Neither builder method sets CAx or CAP.
        /// </summary>
        public string CAx { get; set; }
        public string CPP { get; set; }
        public string CAP { get; set; }
        public LandenexHourlyAverage(bool isCentralBloodPressureEnabled)
        {
            _isCentralBloodPressureEnabled = isCentralBloodPressureEnabled;
        }

        /// <summary>
        /// Builds one row per hour for the current study; Dia stays null here because Sys already
        /// holds both values.
        /// </summary>
        public List<LandenexHourlyAverage> GetHourlyAverageData()
        {
            var hourlyAverageDataSet = new List<LandenexHourlyAverage>();
            try
            {
                var hourlyAverageViewModel = new HourlyAverageViewModel(_isCentralBloodPressureEnabled);
                // Only untagged readings are averaged.
                var list = ABPStudyDataHelper.Instance.BPData.Where(p => !p.IsTagged).ToList();
                IList<HourlyAverage> data = hourlyAverageViewModel.CalculateData(list);
                // Drops the last computed entry; if the result is empty, Last throws and the
                // exception is rethrown as LANDENEXViewModelException.
                data.Remove(data.Last());
                hourlyAverageViewModel.Dispose();
                foreach (var item in data)
                {
                    var hourlyAverage = new LandenexHourlyAverage(_isCentralBloodPressureEnabled)
                                        {
                                            Number = item.Count,
                                            Time = item.Displaytime,
                                            Sys = item.BrachialSysValue.FirstDisplay + " / " +
                                                  item.BrachialDiaValue.FirstDisplay,
                                            HR = item.HeartRate.FirstDisplay,
                                            MAP = item.MAP.FirstDisplay,
                                            Pp = item.PP.FirstDisplay,
                                            Prp = item.PPR.FirstDisplay,
                                            CSys = item.CentralSysValue.FirstDisplay + " / " +
                                                   item.CentralDiaValue.FirstDisplay,
                                            CDia = item.CentralDiaValue.FirstDisplay,
                                            CPP = item.CentralPulsePressure.FirstDisplay,
                                        };
                    hourlyAverageDataSet.Add(hourlyAverage);
                }
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Wraps any other exception so callers handle a single view-model exception type.
                throw new LANDENEXViewModelException(ex);
            }
            return hourlyAverageDataSet;
        }

        /// <summary>
        /// Formats an already computed comparison; a null view model or a null list gives an empty
        /// sequence. Each cell reads first value, second value and difference on three lines.
        /// </summary>
        public IEnumerable<LandenexHourlyAverage> GetComparisionData(HourlyAverageViewModel hourlyAverageViewModel)
        {
            try
            {
                var hourlyAverageDataSet = new List<LandenexHourlyAverage>();
                if (hourlyAverageViewModel != null && hourlyAverageViewModel.HourlyAverageList != null)
                {
                    foreach (var item in hourlyAverageViewModel.HourlyAverageList)
                    {
                        var hourlyAverage = new LandenexHourlyAverage(_isCentralBloodPressureEnabled)
                        {
                            Number = item.Count,
                            Time = item.Displaytime,
                            Sys = item.BrachialSysValue.FirstDisplay + "\n" + item.BrachialSysValue.SecondDisplay + "\n" + item.BrachialSysValue.DifferenceDisplay,
                            Dia = item.BrachialDiaValue.FirstDisplay + "\n" + item.BrachialDiaValue.SecondDisplay + "\n" + item.BrachialDiaValue.DifferenceDisplay,
                            HR = item.HeartRate.FirstDisplay + "\n" + item.HeartRate.SecondDisplay + "\n" + item.HeartRate.DifferenceDisplay,
                            MAP = item.MAP.FirstDisplay + "\n" + item.MAP.SecondDisplay + "\n" + item.MAP.DifferenceDisplay,
                            Pp = item.PP.FirstDisplay + "\n" + item.PP.SecondDisplay + "\n" + item.PP.DifferenceDisplay,
                            Prp = item.PPR.FirstDisplay + "\n" + item.PPR.SecondDisplay + "\n" + item.PPR.DifferenceDisplay,
                            CSys = item.CentralSysValue.FirstDisplay + "\n" + item.CentralSysValue.SecondDisplay + "\n" + item.CentralSysValue.DifferenceDisplay,
                            CDia = item.CentralDiaValue.FirstDisplay + "\n" + item.CentralDiaValue.SecondDisplay + "\n" + item.CentralDiaValue.DifferenceDisplay,
                            CPP = item.CentralPulsePressure.FirstDisplay + "\n" + item.CentralPulsePressure.SecondDisplay + "\n" + item.CentralPulsePressure.DifferenceDisplay,
                        };
                        hourlyAverageDataSet.Add(hourlyAverage);
                    }
                }
                return hourlyAverageDataSet;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }
    }
}
