#region DLLImports
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Report.Properties;
using ElsaFen.LANDENEX.ViewModelHelper;

using System;
using System.Collections.Generic;
using System.Xml;
#endregion DLLImports

namespace ElsaFen.LANDENEX.Report.ViewModel {
    /// <summary>
    /// Class contains bulk of logic that makes up LandenexReportViewModel
    /// </summary>
    public partial class LandenexReportViewModel : ViewModelBase, IDisposable {
        /// <summary>
        /// Sets every static label on the monitor configuration page. Each element name, such as
        /// "lblDeviceModel", must match a Textbox name in the layout character for character. Each
        /// call pairs a resource key with English text, most of them ending in " :" so the value
        /// can follow on the same line.
        /// </summary>
        private void LocalizeMonitorConfigurationPage(XmlDocument xmlMonitorConfiguration) {
            // The document variable is passed by ref on every call, so each call after this one
            // works on whatever document the previous call left in xmlMonitorConfiguration.
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblMonitorConfigTitle", "Value", _localization.GetLocalizedValue("Monitor_System_Configuration", "Monitor System Configuration", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblDeviceModel", "Value", _localization.GetLocalizedValue("Device_Model", "Device Model :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblSerialNumber", "Value", _localization.GetLocalizedValue("Serial_Number", "Serial Number :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblFirmwareVersionBP", "Value", _localization.GetLocalizedValue("Firmware_Version_BP", "Firmware Version BP :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblFirmwareVersionCBP", "Value", _localization.GetLocalizedValue("Firmware_Version_CBP", "Firmware Version CBP :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblFirmwareVersionUI", "Value", _localization.GetLocalizedValue("Firmware_Version_UI", "Firmware Version UI :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblAccuWinProVersion", "Value", _localization.GetLocalizedValue("AccuWin_Pro_Version", "AccuWin Pro Version :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblStartStudy5Min", "Value", _localization.GetLocalizedValue("Start_Study_in_5_Min", "Start Study in 5 Min :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblMaxPressure", "Value", _localization.GetLocalizedValue("Max_Pressure", "Max Pressure :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblIntervals", "Value", _localization.GetLocalizedValue("Intervals", "Intervals :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblMinTimeBetReadings", "Value", _localization.GetLocalizedValue("Minimum_time_between_readings", "Minimum time between readings  :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblRetryAttempts", "Value", _localization.GetLocalizedValue("Retry_Attempts", "Retry Attempts :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblRetryAttempts", "Value", _localization.GetLocalizedValue("Retry_Attempts", "Retry Attempts :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblManualReadings", "Value", _localization.GetLocalizedValue("Manual_Readings", "Manual Readings  :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblBrachialBPOnly", "Value", _localization.GetLocalizedValue("Brachial_BP_Only", "Brachial BP Only :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblBrachialBPVSCentralBP", "Value", _localization.GetLocalizedValue("Brachial_BP_W_Central_BP", "Brachial BP w/ Central BP :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblAudibleAlerts", "Value", _localization.GetLocalizedValue("Audible_Alerts", "Audible Alerts :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblEventMarkings", "Value", _localization.GetLocalizedValue("Event_Markings", "Event Markings  :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblDisplayResults", "Value", _localization.GetLocalizedValue("Display_Results", "Display Results :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblDayNightButton", "Value", _localization.GetLocalizedValue("Day_Night_button", "Day / Night button  :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblNoOfTimePeriods", "Value", _localization.GetLocalizedValue("Number_of_time_periods", "Number of time periods :", typeof(Resources)));
            // The four labels from here to "lblMonitorADPCentBPInterval" carry English text
            // without a trailing colon, unlike the labels above them.
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblMonitorADPStartTime", "Value", _localization.GetLocalizedValue("Start_Time", "Start Time", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblMonitorADPEndTime", "Value", _localization.GetLocalizedValue("End_Time", "End Time", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblMonitorADPBracBPInterval", "Value", _localization.GetLocalizedValue("Brachial_BP_Interval_Min", "Brachial BP Interval (min)", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblMonitorADPCentBPInterval", "Value", _localization.GetLocalizedValue("Central_BP_Interval_Min", "Central BP Interval (min)", typeof(Resources)));
            // Only the count label gets the trailing colon; the Name, Time, Duration and Samples
            // labels that follow have none.
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblDoseRespSequencesCount", "Value", _localization.GetLocalizedValue("Dose_Response_Sequences_Configured", "Dose response sequences (configured) :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblMonitorDRSName", "Value", _localization.GetLocalizedValue("Name", "Name", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblMonitorDRSTime", "Value", _localization.GetLocalizedValue("Time", "Time", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblMonitorDRSDuration", "Value", _localization.GetLocalizedValue("Duration", "Duration", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblMonitorDRSSamples", "Value", _localization.GetLocalizedValue("Samples", "Samples", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblQualityControlHeader", "Value", _localization.GetLocalizedValue("Quality_Control", "Quality Control", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblQCReviewPeriodStart", "Value", _localization.GetLocalizedValue("QC_Review_Period_Start", "QC Review Period Start :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblQCReviewPeriodEnd", "Value", _localization.GetLocalizedValue("QC_Review_Period_End", "QC Review Period End :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblScheduledReadingsCaptured", "Value", _localization.GetLocalizedValue("Scheduled_Readings_Captured", "Scheduled Readings Captured :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblReadingsCapturedPerHr", "Value", _localization.GetLocalizedValue("Readings_Captured_Per_Hour", "Readings Captured Per Hour :", typeof(Resources)));
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblHrsContainReadings", "Value", _localization.GetLocalizedValue("Hours_Containing_Readings", "Hours Containing Readings :", typeof(Resources)));
            // This header and the note below it use the keys "Error_Code_Definitions_EC" and
            // "Operations_Manual_Note", so changing their text means editing those resource
            // entries.
            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblTblECHeader", "Value", _localization.GetLocalizedValue("Error_Code_Definitions_EC", "Error Code Definitions (EC)", typeof(Resources)));

            ModifyRdlc(ref xmlMonitorConfiguration, "Textbox", "lblNote", "Value", _localization.GetLocalizedValue("Operations_Manual_Note", "See Operations Manual for AccuWin Pro for further details on code description", typeof(Resources)));
        }

        /// <summary>
        /// Localizes the BP load page: six Textbox titles first, then the captions of nine charts
        /// built from section names. Here ModifyRdlc is given "Chart" as the element kind and
        /// "Caption" as the property, not "Textbox" and "Value".
        /// </summary>
        private void LocalizeBPLoadPage(XmlDocument xmlBpLoadPage) {
            ModifyRdlc(ref xmlBpLoadPage, "Textbox", "lblOverallTitle", "Value", _localization.GetLocalizedValue("Overall", "Overall", typeof(Resources)));
            ModifyRdlc(ref xmlBpLoadPage, "Textbox", "lblAwakeTitle", "Value", _localization.GetLocalizedValue("Awake_Period", "Awake Period", typeof(Resources)));
            ModifyRdlc(ref xmlBpLoadPage, "Textbox", "lblAsleepTitle", "Value", _localization.GetLocalizedValue("Asleep_Period", "Asleep Period", typeof(Resources)));
            ModifyRdlc(ref xmlBpLoadPage, "Textbox", "lblCurrentThresholdTitle", "Value", _localization.GetLocalizedValue("Current_Threshold", "Current Threshold", typeof(Resources)));
            ModifyRdlc(ref xmlBpLoadPage, "Textbox", "lblAwake", "Value", _localization.GetLocalizedValue("Awake", "Awake", typeof(Resources)));
            ModifyRdlc(ref xmlBpLoadPage, "Textbox", "lblAsleep", "Value", _localization.GetLocalizedValue("Asleep", "Asleep", typeof(Resources)));

            // Section name fragments that are combined with a fixed prefix and suffix to form
            // chart element names. The spelling "OverAll" is used as written, so the chart it
            // targets is "ChartOverAllSYS", not "ChartOverallSYS".
            List<string> sections = new List<string>();
            sections.Add("OverAll");
            sections.Add("Awake");
            sections.Add("Asleep");
            // Three sections times three series gives nine captions. For example, "Awake" produces
            // "ChartAwakeSYS", "ChartAwakeDIA" and "ChartAwakecSYS". A chart renamed in the layout
            // needs a matching change here or in the list above.
            foreach (string item in sections) {
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "Chart" + item + "SYS", "Caption", _localization.GetLocalizedValue("SYS", "SYS", typeof(Resources)));
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "Chart" + item + "DIA", "Caption", _localization.GetLocalizedValue("DIA", "DIA", typeof(Resources)));
                // The caption key is "c_SYS". The CBP page label uses the separate key "cSYS", so
                // translating one does not change the other.
                ModifyRdlc(ref xmlBpLoadPage, "Chart", "Chart" + item + "cSYS", "Caption", _localization.GetLocalizedValue("c_SYS", "cSYS", typeof(Resources)));
            }
        }

        /// <summary>
        /// Localizes the pulse wave analysis clinical report: patient header labels, reading column
        /// labels, sign-off labels and the page footer. The central parameters use keys with an
        /// underscore ("c_DIA", "c_AIX", and so on), except cSYS, which uses "cSYS".
        /// </summary>
        private void LocalizeCBPReport(XmlDocument xmlCBPPage) {
            // Uses key "CBP_Report". The footer below reuses the same key, so the title and footer
            // always show the same text.
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPReportTitle", "Value", _localization.GetLocalizedValue("CBP_Report", "Pulse Wave Analysis Clinical Report", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblPatientName", "Value", _localization.GetLocalizedValue("Patient_Name", "Patient Name :", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblPatientID", "Value", _localization.GetLocalizedValue("Patient_ID", "Patient ID :", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblPatientDOB", "Value", _localization.GetLocalizedValue("Date_of_Birth", "Date of Birth :", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblPatientAge", "Value", _localization.GetLocalizedValue("Age", "Age :", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPReadling", "Value", _localization.GetLocalizedValue("Reading", "Reading", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPSYS", "Value", _localization.GetLocalizedValue("Brachial_SYS", "Brachial SYS", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPDIA", "Value", _localization.GetLocalizedValue("Brachial_DIA", "Brachial DIA", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPHR", "Value", _localization.GetLocalizedValue("HR", "HR", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPcSYS", "Value", _localization.GetLocalizedValue("cSYS", "cSYS", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPcDIA", "Value", _localization.GetLocalizedValue("c_DIA", "cDIA", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPcAIX", "Value", _localization.GetLocalizedValue("c_AIX", "cAIx", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPcAIX75", "Value", _localization.GetLocalizedValue("c_AIX_75", "cAIx@75", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPcAP", "Value", _localization.GetLocalizedValue("c_AP", "cAP", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPcPP", "Value", _localization.GetLocalizedValue("c_PP", "cPP", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblCBPcMAP", "Value", _localization.GetLocalizedValue("c_MAP", "cMAP", typeof(Resources)));
            // The English text for this key is "Physician:" with no space before the colon, unlike
            // the patient labels above.
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblPhysician", "Value", _localization.GetLocalizedValue("Physician", "Physician:", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "lblSign", "Value", _localization.GetLocalizedValue("Signature", "Signature", typeof(Resources)));

            ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPReportPageFooterTitle", "Value", _localization.GetLocalizedValue("CBP_Report", "Pulse Wave Analysis Clinical Report", typeof(Resources)));
            ModifyRdlc(ref xmlCBPPage, "Textbox", "txtCBPReportCopyright", "Value", CopyrightInfo);
        }

        /// <summary>
        /// Localizes the column headings of the reviewed data table. Most headings have a parameter
        /// name on one line and its unit on the next. The same "value" variable is reused for each
        /// heading: fetch, convert escaped newlines, then write.
        /// </summary>
        private void LocalizeReviewedDataPage(XmlDocument xmlReviewedData) {
            ModifyRdlc(ref xmlReviewedData, "Textbox", "lblTime_0_2", "Value", _localization.GetLocalizedValue("Time", "Time", typeof(Resources)));
            // In the C# literal, "\n" is already a real newline, so the English text needs no
            // conversion. A translation stored with the two characters backslash and n does need
            // it.
            string value = _localization.GetLocalizedValue("BP_Parameter_SYS_DIA", "SYS/DIA \n (mmHg)", typeof(Resources));
            // "\\n" is the two-character sequence backslash plus n. For example, a resource text
            // of "SYS/DIA \n (mmHg)" stored with a literal backslash becomes "SYS/DIA " and "
            // (mmHg)" on two lines. A string that already holds real newlines passes through
            // unchanged.
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlReviewedData, "Textbox", "lblSYSDIA_0_3", "Value", value);
            value = _localization.GetLocalizedValue("BP_Parameter_HR", "HR \n (BPM)", typeof(Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlReviewedData, "Textbox", "lblHR_0_4", "Value", value);
            value = _localization.GetLocalizedValue("BP_Parameter_MAP", "MAP \n (mmHg)", typeof(Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlReviewedData, "Textbox", "lblMAP_0_5", "Value", value);
            value = _localization.GetLocalizedValue("BP_Parameter_cSYS_cDIA", "cSYS/cDIA \n (mmHg)", typeof(Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlReviewedData, "Textbox", "lblcSYScDIA_0_6", "Value", value);
            // The cAIx headings give "(%)" as the unit, where the pressure headings give "(mmHg)"
            // and heart rate gives "(BPM)".
            value = _localization.GetLocalizedValue("BP_Parameter_cAIX", "cAIx \n (%)", typeof(Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlReviewedData, "Textbox", "lblcAIX_0_7", "Value", value);
            value = _localization.GetLocalizedValue("BP_Parameter_cAIX75", "cAIx@75 \n (%)", typeof(Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlReviewedData, "Textbox", "lblcAIX75_0_8", "Value", value);
            value = _localization.GetLocalizedValue("BP_Parameter_cAP", "cAP \n (mmHg)", typeof(Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlReviewedData, "Textbox", "lblcAP_0_9", "Value", value);
            value = _localization.GetLocalizedValue("BP_Parameter_cPP", "cPP \n (mmHg)", typeof(Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlReviewedData, "Textbox", "lblcPP_0_10", "Value", value);
            // The Comment heading skips the newline conversion, so its text is written exactly as
            // GetLocalizedValue returns it.
            value = _localization.GetLocalizedValue("BP_Parameter_Comment", "Comment", typeof(Resources));
            ModifyRdlc(ref xmlReviewedData, "Textbox", "lblComment_0_11", "Value", value);
        }

        /// <summary>
        /// Localizes the omitted data table. It uses the same Textbox names, keys and newline
        /// handling as the reviewed data table, so both layouts have to keep the same heading
        /// names. The only difference is the last column, which is labelled EC instead of Comment.
        /// </summary>
        private void LocalizeOmittedDataPage(XmlDocument xmlOmittedData) {
            ModifyRdlc(ref xmlOmittedData, "Textbox", "lblTime_0_2", "Value", _localization.GetLocalizedValue("Time", "Time", typeof(Resources)));
            string value = _localization.GetLocalizedValue("BP_Parameter_SYS_DIA", "SYS/DIA \n (mmHg)", typeof(Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlOmittedData, "Textbox", "lblSYSDIA_0_3", "Value", value);
            value = _localization.GetLocalizedValue("BP_Parameter_HR", "HR \n (BPM)", typeof(Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlOmittedData, "Textbox", "lblHR_0_4", "Value", value);
            value = _localization.GetLocalizedValue("BP_Parameter_MAP", "MAP \n (mmHg)", typeof(Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlOmittedData, "Textbox", "lblMAP_0_5", "Value", value);
            value = _localization.GetLocalizedValue("BP_Parameter_cSYS_cDIA", "cSYS/cDIA \n (mmHg)", typeof(Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlOmittedData, "Textbox", "lblcSYScDIA_0_6", "Value", value);
            value = _localization.GetLocalizedValue("BP_Parameter_cAIX", "cAIx \n (%)", typeof(Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlOmittedData, "Textbox", "lblcAIX_0_7", "Value", value);
            value = _localization.GetLocalizedValue("BP_Parameter_cAIX75", "cAIx@75 \n (%)", typeof(Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlOmittedData, "Textbox", "lblcAIX75_0_8", "Value", value);
            value = _localization.GetLocalizedValue("BP_Parameter_cAP", "cAP \n (mmHg)", typeof(Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlOmittedData, "Textbox", "lblcAP_0_9", "Value", value);
            value = _localization.GetLocalizedValue("BP_Parameter_cPP", "cPP \n (mmHg)", typeof(Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlOmittedData, "Textbox", "lblcPP_0_10", "Value", value);
            // The EC heading is written without newline conversion, like the Comment heading on
            // the reviewed page.
            value = _localization.GetLocalizedValue("EC", "EC", typeof(Resources));
            ModifyRdlc(ref xmlOmittedData, "Textbox", "lblEC_0_11", "Value", value);
        }

        /// <summary>
        /// Localizes the time-slice statistics table: a header, six column headings, and the BP
        /// load label.
        /// </summary>
        private void LocalizeTimeSlicePage(XmlDocument xmlTimeSlicePage) {
            ModifyRdlc(ref xmlTimeSlicePage, "Textbox", "lblTimeSliceHeader", "Value", _localization.GetLocalizedValue("TimeSlice_Statistics", "Time - Slice Statistics", typeof(Resources)));
            // The column heading names are numbered _1_0 to _6_0. That order is Mean, Std. Dev.,
            // Max, Min, Above Threshold, CV. Reordering columns in the layout means re-pairing
            // these names with their keys.
            ModifyRdlc(ref xmlTimeSlicePage, "Textbox", "txtTablixColHeader_1_0", "Value", _localization.GetLocalizedValue("Mean", "Mean", typeof(Resources)));
            ModifyRdlc(ref xmlTimeSlicePage, "Textbox", "txtTablixColHeader_2_0", "Value", _localization.GetLocalizedValue("Std_Dev", "Std. Dev.", typeof(Resources)));
            ModifyRdlc(ref xmlTimeSlicePage, "Textbox", "txtTablixColHeader_3_0", "Value", _localization.GetLocalizedValue("Max_With_Time", "Max (time)", typeof(Resources)));
            ModifyRdlc(ref xmlTimeSlicePage, "Textbox", "txtTablixColHeader_4_0", "Value", _localization.GetLocalizedValue("Min_With_Time", "Min (time)", typeof(Resources)));
            ModifyRdlc(ref xmlTimeSlicePage, "Textbox", "txtTablixColHeader_5_0", "Value", _localization.GetLocalizedValue("Above_Threshold", "Above Threshold", typeof(Resources)));
            // The key "Coefficient_Of_Variation_Header" maps to the short English heading "CV".
            // The additional time periods page reuses this key.
            ModifyRdlc(ref xmlTimeSlicePage, "Textbox", "txtTablixColHeader_6_0", "Value", _localization.GetLocalizedValue("Coefficient_Of_Variation_Header", "CV", typeof(Resources)));
            ModifyRdlc(ref xmlTimeSlicePage, "Textbox", "txtBpLoad_0", "Value", _localization.GetLocalizedValue("BP_Load", "BP Load :", typeof(Resources)));
        }

        /// <summary>
        /// Localizes the four labels of the events marked table.
        /// </summary>
        private void LocalizeEventsMarkedPage(XmlDocument xmlEventsMarked) {
            ModifyRdlc(ref xmlEventsMarked, "Textbox", "lblEventsMarked", "Value", _localization.GetLocalizedValue("Events_Marked", "Events Marked", typeof(Resources)));
            ModifyRdlc(ref xmlEventsMarked, "Textbox", "lblEMTime", "Value", _localization.GetLocalizedValue("Time", "Time", typeof(Resources)));
            ModifyRdlc(ref xmlEventsMarked, "Textbox", "lblEMEventCode", "Value", _localization.GetLocalizedValue("Event_Code", "Event Code", typeof(Resources)));
            // Reuses the "BP_Parameter_Comment" key from the reviewed data page, so both pages
            // always show the same translated "Comment". This value is written without newline
            // conversion.
            ModifyRdlc(ref xmlEventsMarked, "Textbox", "lblEMComments", "Value", _localization.GetLocalizedValue("BP_Parameter_Comment", "Comment", typeof(Resources)));
        }

        /// <summary>
        /// Localizes the additional time periods table with the same keys and column order as the
        /// time-slice page, but different Textbox names. The names here carry an "lblADTP" prefix
        /// and keep the same _1_0 to _6_0 numbering.
        /// </summary>
        private void LocalizeAdditionalTimePeriodPage(XmlDocument xmlAdditionalTimePeriod) {
            ModifyRdlc(ref xmlAdditionalTimePeriod, "Textbox", "lblAdditionalTimePeriodHeader", "Value", _localization.GetLocalizedValue("Additional_Time_Periods", "Additional Time Periods", typeof(Resources)));
            ModifyRdlc(ref xmlAdditionalTimePeriod, "Textbox", "lblADTPMean_1_0", "Value", _localization.GetLocalizedValue("Mean", "Mean", typeof(Resources)));
            ModifyRdlc(ref xmlAdditionalTimePeriod, "Textbox", "lblADTPStdDev_2_0", "Value", _localization.GetLocalizedValue("Std_Dev", "Std. Dev.", typeof(Resources)));
            ModifyRdlc(ref xmlAdditionalTimePeriod, "Textbox", "lblADTPMaxTime_3_0", "Value", _localization.GetLocalizedValue("Max_With_Time", "Max (time)", typeof(Resources)));
            ModifyRdlc(ref xmlAdditionalTimePeriod, "Textbox", "lblADTPMinTime_4_0", "Value", _localization.GetLocalizedValue("Min_With_Time", "Min (time)", typeof(Resources)));
            ModifyRdlc(ref xmlAdditionalTimePeriod, "Textbox", "lblADTPAboveThreshold_5_0", "Value", _localization.GetLocalizedValue("Above_Threshold", "Above Threshold", typeof(Resources)));
            ModifyRdlc(ref xmlAdditionalTimePeriod, "Textbox", "lblADTPCV_6_0", "Value", _localization.GetLocalizedValue("Coefficient_Of_Variation_Header", "CV", typeof(Resources)));
            // The BP load label ends the method, with the same key and English text ("BP Load :")
            // as "txtBpLoad_0" on the time-slice page.
            ModifyRdlc(ref xmlAdditionalTimePeriod, "Textbox", "lblADTPBPLoad_0", "Value", _localization.GetLocalizedValue("BP_Load", "BP Load :", typeof(Resources)));
        }
    }
}
