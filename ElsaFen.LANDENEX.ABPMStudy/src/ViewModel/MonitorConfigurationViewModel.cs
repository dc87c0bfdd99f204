/*
 * Builds the read-only list of label and value rows shown in the monitor configuration window. The
 * constructor wires DoneCommand and then fills MonitorConfigurationList once from the monitor
 * settings, the additional time periods and the dose response sequences held on the shared
 * ABPStudyDataHelper instance. Each label comes from GetLocalizedValue, with English text as the
 * fallback, and some rows take a visibility from a feature of the supplied configuration provider.
 * Collections of records become DataTables through ConvertToDataTable and travel in a row's
 * Collection property, while DoneCommand closes the window through RaiseClose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using ElsaFen.LANDENEX.ABPMStudy.Properties;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model.DataServices;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.WhiteLabel;
using System.Data;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// A MonitorConfiguration view model.
    /// </summary>
    public class MonitorConfigurationViewModel : ViewModelBase
    {
        ///<summary>
        ///Handles the creation of MonitorConfigurationViewModel
        ///</summary>
        public MonitorConfigurationViewModel(IConfigurationProvider configurationProvider)
        {
            // Model exceptions pass through unchanged, while any other failure in creating the
            // command or loading the data is wrapped in a LANDENEXViewModelException, so the
            // constructor only lets these two kinds escape.
            try
            {
                DoneCommand = new RelayCommand(p => ExecuteDoneCommand());

                LoadMonitorConfigurationData(configurationProvider);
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

        /// <summary>
        /// Model data.
        /// </summary>
        public ObservableCollection<DynamicView> MonitorConfigurationList
        {
            get;
            set;
        }

        public RelayCommand DoneCommand
        {
            get;
            set;
        }

        /// <summary>
        /// One lookup object is shared by every GetLocalizedValue call, and keys are resolved
        /// against the ABPMStudy Resources type.
        /// </summary>
        readonly LocalizationData localization = new ElsaFen.LANDENEX.Localization.LocalizationData();

        /// <summary>
        /// localization support for getting values
        /// </summary>
        /// <param name="key">the key to be searched</param>
        /// <param name="defaultValue">the default value if the key is not found</param>
        /// <returns></returns>
        private string GetLocalizedValue(string key, string defaultValue)
        {
            return localization.GetLocalizedValue(key, defaultValue, typeof(Resources));
        }

        /// <summary>
        /// Loads the monitor configuration data.
        /// </summary>
        private void LoadMonitorConfigurationData(IConfigurationProvider configurationProvider)
        {
            // Rows appear in exactly the order they are added below, and that order is the display
            // order.
            MonitorConfigurationList = new ObservableCollection<DynamicView>();
            
            var monitorSettings = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings;
            // Without settings the whole list is the single not-available row from the else
            // branch; the time period, dose response and QC rows are skipped too.
            if (monitorSettings != null)
            {
                //Get the localized value of "ON" and "OFF"
                string ON = GetLocalizedValue("ON", "ON");
                // ON and OFF are localized once here and reused for every flag row below.
                string OFF = GetLocalizedValue("OFF", "OFF");

                string deviceSerialNumber = monitorSettings.DeviceSerialNumber;
                MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("SERIAL_NUMBER", "Serial Number:"), Value = deviceSerialNumber });

                string deviceModel = monitorSettings.DeviceModel;
                MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("MONITOR_Device_Model","Device Model:"), Value = deviceModel });

                string firmwareVersionBp = monitorSettings.FirmwareVersionBP;
                MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("MONITOR_Firmware_Version_BP","Firmware Version BP:"), Value = firmwareVersionBp });
                
                string firmwareVersionCbp = monitorSettings.FirmwareVersionCBP;
                // Passing a visibility to DynamicView ties this row to the central blood pressure
                // feature; rows built without an argument get no feature visibility from this
                // code.
                MonitorConfigurationList.Add(new DynamicView(configurationProvider.Features.CentralBloodPressure.Visibility()) { Label = GetLocalizedValue("MONITOR_Firmware_Version_CBP", "Firmware Version CBP:"), Value = firmwareVersionCbp });

                string firmwareVersionUi = monitorSettings.FirmwareVersionUI;
                MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("MONITOR_Firmware_Version_UI", "Firmware Version UI:"), Value = firmwareVersionUi });

                // Flag fields are strings compared to exactly "1": "1" shows ON, while "0", null,
                // an empty string or any other value shows OFF.
                string startStudyInFiveMinutes = monitorSettings.StartStudyInFiveMinutes == "1" ? ON : OFF;
                MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("Start_Study_In_5_Minutes", "Start study in 5 minutes:"), Value = startStudyInFiveMinutes });

                string sphygmoCor = monitorSettings.SphygmoCor == "1" ? ON : OFF;
                MonitorConfigurationList.Add(new DynamicView(configurationProvider.Features.CentralBloodPressure.Visibility()) { Label = GetLocalizedValue("SphygmoCor_is_enabled", "SphygmoCor is enabled:"), Value = sphygmoCor });

                string maxPressure = monitorSettings.MaxPressure;
                MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("Max_Pressure", "Max Pressure:"), Value = maxPressure });

                // Only "0" maps to the Fixed interval, and any other value, null included, maps to
                // Standard. The row shows the Key of the chosen IntervalDto, not a
                // GetLocalizedValue result.
                string intervalType = monitorSettings.IntervalType == "0" ? IntervalDto.Fixed.Key : IntervalDto.Standard.Key;
                MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("INTERVALS", "Intervals:"), Value = intervalType });

                string minTimeBetweenReadings = monitorSettings.MinTimeBetweenReading;
                MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("MIN_TIME_BETWEEN_READINGS", "Minimum Time between readings:"), Value = minTimeBetweenReadings });

                string retryAttempts = monitorSettings.RetryAttempts == "1" ? ON : OFF;
                MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("RETRY_ATTEMPTS", "Retry attempts:"), Value = retryAttempts });

                // These three settings are already booleans, so no string comparison is needed.
                string isManualReadingSelected = monitorSettings.IsManualReadingSelected ? ON : OFF;
                MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("MANUAL_READINGS", "Manual readings:"), Value = isManualReadingSelected });

                string IsBrachialBloodPressureSelected = monitorSettings.IsBrachialBloodPressureSelected ? ON : OFF;
                MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("BRACHIAL_BP_ONLY", "Brachial BP Only:"), Value = IsBrachialBloodPressureSelected });
                
                string IsCentralBloodPressureSelected = monitorSettings.IsCentralBloodPressureSelected ? ON : OFF;
                MonitorConfigurationList.Add(new DynamicView(configurationProvider.Features.CentralBloodPressure.Visibility()) { Label = GetLocalizedValue("BRACHIAL_BP_WITH_CENTRAL_BP", "Brachial BP w/ Central BP:"), Value = IsCentralBloodPressureSelected });

                // Shows ON only when AudibleAlerts is "1"; the empty-string branch applies only if
                // the settings read again from the helper come back null.
                string audibleAlerts = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings == null ? string.Empty : ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.AudibleAlerts == "1" ? ON : OFF;
                MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("AUDIBLE_ALERTS", "Audible Alerts:"), Value = audibleAlerts });

                string eventMarking = monitorSettings.EventMarking == "1" ? ON : OFF;
                // Event marking and the day/night button rows follow their own features, not
                // central blood pressure.
                MonitorConfigurationList.Add(new DynamicView(configurationProvider.Features.EventMonitoring.Visibility()) { Label = GetLocalizedValue("Event_Markings", "Event Markings:"), Value = eventMarking });

                string dayNightButton = monitorSettings.DayNightButton == "1" ? ON : OFF;
                MonitorConfigurationList.Add(new DynamicView(configurationProvider.Features.DayNightMarking.Visibility()) { Label = GetLocalizedValue("DAY_NIGHT_BUTTON", "Day/night button:"), Value = dayNightButton });

                string displayResults = monitorSettings.DisplayResults == "1" ? ON : OFF;
                MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("DISPLAY_RESULTS", "Display Results:"), Value = displayResults });

                // Period rows are added only when the list exists and has at least one entry; an
                // empty list adds neither the count row nor the table.
                if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods != null && ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods.Count > 0)
                {
                    string numberOfTimePeriods = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods.Count.ToString();
                    MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("Number_Of_Time_Periods", "Number of time periods:"), Value = numberOfTimePeriods });

                    // Keys must match property names on the period items exactly and values become
                    // the column headers; ConvertToDataTable ignores any property whose name is
                    // not a key here.
                    var mapping = new Dictionary<string, string>
                    {
                        { "StartTime", GetLocalizedValue("StartTime", "Start Time") },
                        { "EndTime", GetLocalizedValue("EndTime", "End Time")},
                        { "BrachialBPInterval", GetLocalizedValue("BrachialBPIntervalWithMin", "Brachial BP Interval (min)") }
                    };

                    // The central interval column exists only when this feature is on, so with it
                    // off the table has three columns even if the items carry a CentralBPInterval
                    // property.
                    if (configurationProvider.Features.CentralBloodPressure)
                    {
                        mapping.Add("CentralBPInterval", GetLocalizedValue("CentralBPIntervalWithMin", "Central BP Interval (min)"));
                    }

                    DataTable specialTimePeriods = ConvertToDataTable(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods, mapping);

                    // The table row leaves Value empty and carries its data in Collection.
                    MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("List_Of_Time_Periods_With_Start_End", "List of time periods with start and end time"), Value = string.Empty, Collection = specialTimePeriods });
                }
                if (ABPStudyDataHelper.Instance.DosageResponseSequences != null && ABPStudyDataHelper.Instance.DosageResponseSequences.Count > 0)
                {
                    // The count comes from DosageResponseSequences on the helper itself rather
                    // than from the patient program and is shown as plain text, so 3 sequences
                    // give "3".
                    string numberOfDoseResponseSequences = ABPStudyDataHelper.Instance.DosageResponseSequences.Count.ToString();
                    MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("Number_Of_Dose_Response_Sequences_Configured", "Number of dose response sequences(configured):"), Value = numberOfDoseResponseSequences });
                    var mapping = new Dictionary<string, string> 
                    { 
                        { "Name", GetLocalizedValue("Name_Header", "Name") }, 
                        { "Duration" , GetLocalizedValue("Duration_Header", "Duration") }, 
                        { "Samples" , GetLocalizedValue("Samples_Header", "Samples")},
                        { "Time", GetLocalizedValue("Time_Header", "Time")},
                    };

                    DataTable doseReponseDt = ConvertToDataTable(ABPStudyDataHelper.Instance.DosageResponseSequences, mapping);
                    MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("List_Of_Dose_Response_Sequence_Duration", "List of Dose response sequence duration"), Value = string.Empty, Collection = doseReponseDt });
                }

                // Quality control rows need the string to equal "True" exactly; the comparison is
                // case-sensitive, so "true" or "1" adds none of the five QC rows.
                if (monitorSettings.IsQualityControlAdded == "True")
                {
                    string qcReviewPeriodStart = monitorSettings.QCReviewPeriodStart;
                    MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("QC_Review_Period_Start", "QC review period Start:"), Value = qcReviewPeriodStart });

                    string qcReviewPeriodEnd = monitorSettings.QCReviewPeriodEnd;
                    MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("QC_Review_Period_End", "QC review period End:"), Value = qcReviewPeriodEnd });


                    // Capture percentage, readings per hour and hours with readings are shown as
                    // the stored strings, with no formatting applied here.
                    string scheduledReadingsCaptured = monitorSettings.ReadingCapturePercent;
                    MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("Scheduled_Readings_Captured", "Scheduled readings captured:"), Value = scheduledReadingsCaptured });

                    string readingsCapturedPerHour = monitorSettings.ReadingCapturePerHour;
                    MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("READINGS_CAPTURED_PER_HOUR", "readings captured per hour:"), Value = readingsCapturedPerHour });

                    string hoursContainingReadings = monitorSettings.HoursReading;
                    MonitorConfigurationList.Add(new DynamicView { Label = GetLocalizedValue("HOURS_CONTAINING_READINGS", "hours containing readings:"), Value = hoursContainingReadings });
                }
            }
            else
            {
                // Translate is given the key as its own default text and its result is turned into
                // a string; the row has no label.
                string value = ElsaFen.LANDENEX.Localization.LocalizationManager.Instance().Translate("Data_Not_Available", "Data_Not_Available", typeof(ElsaFen.LANDENEX.ABPMStudy.Properties.Resources)).ToString();
                MonitorConfigurationList.Add(new DynamicView { Label = string.Empty, Value = value });
            }
        } 

        /// <summary>
        /// Converts a collection of objects into a DataTable, using the given mapping to name the resulting
        /// columns and of which properties to include.
        /// </summary>
        /// <typeparam name="T">Item type in collection</typeparam>
        /// <param name="varlist">Items to convert</param>
        /// <param name="columnHeaderAndPropertyNameMapping">Mapping from a property name to column headers</param>
        /// <returns>A populated DataTable</returns>
        private DataTable ConvertToDataTable<T>(IEnumerable<T> varlist, Dictionary<string, string> columnHeaderAndPropertyNameMapping)
        {
            DataTable dtReturn = new DataTable();
            PropertyInfo[] oProps = null;

            // Either null argument returns this table with no columns and no rows.
            if (varlist == null || columnHeaderAndPropertyNameMapping == null)
                return dtReturn;

            // Columns are created from the header values, in the order the dictionary enumerates
            // them, before any row is built; two keys sharing one header make Columns.Add throw a
            // DuplicateNameException, and an empty list still returns these columns with no rows.
            foreach (string columnHeader in columnHeaderAndPropertyNameMapping.Values)
            {
                dtReturn.Columns.Add(new DataColumn(columnHeader));
            }

            foreach (T rec in varlist)
            {
                // Properties are read once, from the runtime type of the first item, and that
                // array is reused for every later item.
                if (oProps == null)
                {
                    oProps = rec.GetType().GetProperties();
                }
                DataRow dr = dtReturn.NewRow();
                foreach (PropertyInfo pi in oProps)
                {
                    // Properties missing from the mapping are skipped, and a mapped name with no
                    // matching property leaves that cell at its DataRow default.
                    if (columnHeaderAndPropertyNameMapping.Keys.Contains(pi.Name))
                    {
                        var columnName = columnHeaderAndPropertyNameMapping[pi.Name];
                        // TimeSpan values show only two-digit hours and minutes: 1 day, 7 hours
                        // and 5 minutes gives "07:05", because Hours ranges from 0 to 23 and days
                        // and seconds are dropped.
                        if(pi.PropertyType == typeof(TimeSpan))
                        {
                            var objTime = pi.GetValue(rec, null);
                            dr[columnName] = objTime == null? string.Empty : string.Format("{0:D2}:{1:D2}", ((TimeSpan)(objTime)).Hours, ((TimeSpan)(objTime)).Minutes);
                        }
                        else
                        {
                            // Any other value is stored as returned, with null turned into an
                            // empty string.
                            dr[columnName] = pi.GetValue(rec, null) ?? string.Empty;
                        }
                    }
                }
                dtReturn.Rows.Add(dr);
            }
            return dtReturn;
        }
        /// <summary>
        /// Bound to DoneCommand; unlike the time slice confirmation view model, it passes itself
        /// rather than null as the sender to RaiseClose.
        /// </summary>
        private void ExecuteDoneCommand()
        {
            //Call the Event to close the Monitor Configuration Window. 
            RaiseClose(this, new EventArgs());
        }
    }
}
