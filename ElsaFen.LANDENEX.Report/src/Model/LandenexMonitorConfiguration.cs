/*
 * Builds the monitor-configuration parts of a report from the study data held by the
 * ABPStudyDataHelper singleton: the additional time periods, the dose-response sequences and a
 * two-column table of numeric codes with localized names. Both list builders number their entries
 * from "1" and return one blank entry when the source is null or empty, so a caller gets at least
 * one row either way. The code table merges three enums into one dictionary keyed by numeric value
 * and drops some manual codes according to the monitor settings. It then sorts the "code = text"
 * strings by value and splits them over two columns. Every method reads LANDENEXPatientProgram or
 * DosageResponseSequences directly, so the study data must be loaded before any call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElsaFen.LANDENEX.Domain.Client;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Report.Properties;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;

namespace ElsaFen.LANDENEX.Report.Model
{
    public class LandenexMonitorConfiguration
    {
        public List<MonitorAdditionalTimePeriods> GetMonitorAdditionalTimePeriods()
        {
            List<MonitorAdditionalTimePeriods> monitorAdditionalTimePeriodsList = new List<MonitorAdditionalTimePeriods>();
            int counter = 1;
            
            // A null or empty collection falls through to the else branch, which adds one
            // default-constructed entry so the report still has a row to bind.
            if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods != null && ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods.Count>0)
            {
                foreach (ElsaFen.LANDENEX.DataComponents.SpecialTimePeriod item in ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods)
                {
                    MonitorAdditionalTimePeriods timePeriod = new MonitorAdditionalTimePeriods();
                    timePeriod.Counter = counter.ToString();
                    TimeSpan Time = new TimeSpan();      //Time
                    Time = item.StartTime;
                    // Only hours and minutes are printed with two digits each, so 7 h 5 min
                    // becomes "07:05"; any whole days in the TimeSpan are dropped, and 1 day 2 h
                    // shows as "02:00".
                    timePeriod.StartTime = string.Format("{0:D2}:{1:D2}", Time.Hours, Time.Minutes);
                    Time = item.EndTime;
                    timePeriod.EndTime = string.Format("{0:D2}:{1:D2}", Time.Hours, Time.Minutes);
                    timePeriod.BrachialBPInterval = item.BrachialBPInterval.ToString();
                    timePeriod.CentralBPInterval = item.CentralBPInterval.ToString();
                    timePeriod.SequenceName = item.SequenceName;
                    counter++;
                    monitorAdditionalTimePeriodsList.Add(timePeriod);
                }
            }
            else
            {
                MonitorAdditionalTimePeriods timePeriod = new MonitorAdditionalTimePeriods();
                monitorAdditionalTimePeriodsList.Add(timePeriod);
            }
            return monitorAdditionalTimePeriodsList;
        }
        /// <summary>
        /// Follows the same pattern as the time-period list: entries are numbered from "1", and one
        /// blank entry is returned when there are no sequences.
        /// </summary>
        public List<MonitorDoseResponseSequence> GetMonitorDoseResponseSchedules()
        {
            List<MonitorDoseResponseSequence> monitorDoseResponseSequenceList = new List<MonitorDoseResponseSequence>();
            int counter = 1;
            if (ABPStudyDataHelper.Instance.DosageResponseSequences != null && ABPStudyDataHelper.Instance.DosageResponseSequences.Count > 0)
            {
                foreach (ElsaFen.LANDENEX.DataComponents.DosageResponseSequence item in ABPStudyDataHelper.Instance.DosageResponseSequences)
                {
                    MonitorDoseResponseSequence drs = new MonitorDoseResponseSequence();
                    drs.Counter= counter.ToString();
                    drs.Name = item.Name;
                    drs.Samples = item.Samples;
                    drs.Duration = item.Duration;
                    drs.Time = item.Time;
                    counter++;
                    monitorDoseResponseSequenceList.Add(drs);
                }
            }
            else
            {
                MonitorDoseResponseSequence drs = new MonitorDoseResponseSequence();

                monitorDoseResponseSequenceList.Add(drs);
            }
            return monitorDoseResponseSequenceList;
        }
        public MonitoringAndConfigurationEventCodes.ErrorCodesDataTable GetErrorCodes()
        {
            LocalizationData localizationData = new LocalizationData();
            List<string> errorCodesList = new List<string>();
            string parameterName = string.Empty;
            // The dictionary is keyed by each enum's numeric value, and Add throws on a repeated
            // key, so the values must stay distinct across all three enums.
            Dictionary<int, string> errorCodes = new Dictionary<int, string>();
            ///
            /// Error code
            /// 
            foreach (var errorCode in Enum.GetValues(typeof(ErroneousEventCode)))
            {
                // The localized text is looked up by the enum member's name in Resources, with an
                // empty string as the second argument.
                parameterName = localizationData.GetLocalizedValue(errorCode.ToString(), string.Empty, typeof(Resources));
                errorCodes.Add((int)errorCode, parameterName);
            }
            ///
            /// Event code
            /// 
            foreach (var perminentTag in Enum.GetValues(typeof(PermanentTagEventCode)))
            {
                parameterName = localizationData.GetLocalizedValue(perminentTag.ToString(), string.Empty, typeof(Resources));
                errorCodes.Add((int)perminentTag, parameterName);
            }
            ///
            /// Action code
            /// 
            foreach (var perminentTag in Enum.GetValues(typeof(ManualEventCodes)))
            {
                // Filtering applies only when monitor settings exist; without them, every manual
                // code is listed.
                if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings != null)
                {
                    // Both settings are compared as strings, so only the exact value "1" counts as
                    // enabled and any other value disables the feature; the properties must be
                    // non-null for Equals to be called.
                    bool EventMarking = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.EventMarking.Equals("1");
                    bool isNightDayMarking = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.DayNightButton.Equals("1");
                    int tag = (int)perminentTag;

                    // Codes 108 and 109 are left out when event marking is off, and 111 and 112
                    // when the day/night setting is off.
                    if ((!EventMarking && (tag == 108 || tag == 109)) || (!isNightDayMarking && (tag == 111 || tag == 112)))
                        continue;
                }
                parameterName = localizationData.GetLocalizedValue(perminentTag.ToString(), string.Empty, typeof(Resources));
                errorCodes.Add((int)perminentTag, parameterName);
            }
            ///
            /// Combination of Error,Event and Action codes with code value
            /// 
            foreach (var item in errorCodes.OrderBy(i => i.Key))
                errorCodesList.Add(item.Key.ToString() + " = " + item.Value);

            MonitoringAndConfigurationEventCodes _monitoringAndConfigurationEventCodes = new MonitoringAndConfigurationEventCodes();
            ///
            /// Spliting in to two columns
            /// column1 and column2
            /// 
            if (errorCodesList.Count % 2 == 0)
            {
                // For example, 6 entries give mid 3: entries 0–2 create three rows, and entries
                // 3–5 fill Column2 of rows 0–2. An empty list gives mid 0 and an empty table.
                int mid = errorCodesList.Count / 2;
                for (int i = 0; i < mid; i++)
                {
                    ElsaFen.LANDENEX.Report.Model.MonitoringAndConfigurationEventCodes.ErrorCodesRow errorCodesRow = _monitoringAndConfigurationEventCodes.ErrorCodes.NewErrorCodesRow();
                    errorCodesRow.Column1 = errorCodesList[i];
                    _monitoringAndConfigurationEventCodes.ErrorCodes.AddErrorCodesRow(errorCodesRow);
                }
                int errorCodesListIndex = 0;
                for (int j = mid; j < errorCodesList.Count; j++)
                {
                    // Rows are reached by position, which depends on the first loop having created
                    // exactly mid rows; j − mid always stays below mid.
                    _monitoringAndConfigurationEventCodes.ErrorCodes[errorCodesListIndex].Column2 = errorCodesList[j];
                    errorCodesListIndex++;
                }
            }
            else
            {
                // For an odd count, mid rounds up. With 7 entries mid is 4: rows 0–3 take entries
                // 0–3, entries 4–6 go to Column2 of rows 0–2, and Column2 of row 3 stays unset.
                int mid = errorCodesList.Count / 2 + errorCodesList.Count % 2;
                for (int i = 0; i < mid; i++)
                {
                    ElsaFen.LANDENEX.Report.Model.MonitoringAndConfigurationEventCodes.ErrorCodesRow errorCodesRow = _monitoringAndConfigurationEventCodes.ErrorCodes.NewErrorCodesRow();
                    errorCodesRow.Column1 = errorCodesList[i];
                    _monitoringAndConfigurationEventCodes.ErrorCodes.AddErrorCodesRow(errorCodesRow);
                }
                int errorCodesListIndex = 0;
                for (int j = mid; j < errorCodesList.Count; j++)
                {
                    _monitoringAndConfigurationEventCodes.ErrorCodes[errorCodesListIndex].Column2 = errorCodesList[j];
                    errorCodesListIndex++;
                }
            }
            errorCodesList.Clear();
            errorCodesList = null;
            // Only the ErrorCodes table is returned, not the dataset that contains it.
            return _monitoringAndConfigurationEventCodes.ErrorCodes;
        }
    }
}
