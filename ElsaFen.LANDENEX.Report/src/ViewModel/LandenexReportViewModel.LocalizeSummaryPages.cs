/*
 * Rewrites fixed caption text inside report-definition XML documents so each report page shows its
 * labels in the current language. Each of the five page methods takes one XmlDocument, looks up
 * every caption through _localization.GetLocalizedValue with a resource key, an English default
 * and the Resources type, and passes the text to ModifyRdlc with the element kind Textbox, a
 * textbox name and the Value property. Captions meant to span two lines are first scanned for the
 * two characters backslash and n, which are turned into a real line break. The methods share only
 * the _localization field and the ModifyRdlc helper.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Report.Properties;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.Report.ViewModel
{
    public partial class LandenexReportViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Localizes the study comparison page.
        /// </summary>
        /// <param name="xmlStudyComparison">The XML study comparison.</param>
        private void LocalizeStudyComparisonPage(XmlDocument xmlStudyComparison)
        {
            //Localize all fixed text in this report page
            ModifyRdlc(ref xmlStudyComparison, "Textbox", "lblHour_0_1", "Value",
                _localization.GetLocalizedValue("Hour", "Hour", typeof(Resources)));//Hour

            // Date is a single word, so it skips the newline conversion that the parameter
            // captions below go through.
            ModifyRdlc(ref xmlStudyComparison, "Textbox", "lblDate_0_2", "Value",
                _localization.GetLocalizedValue("Date", "Date", typeof(Resources)));//Date

            // The second argument carries the English wording; for this caption it is a regular C#
            // string, so its \n is already a real newline character.
            string stemp =
                _localization.GetLocalizedValue("BP_Parameter_SYS", "SYS \n (mmHg)", typeof(Resources));//BP_Parameter_SYS SYS \n (mmHg)
            // The pattern "\\n" is the two characters backslash and n, not a newline, so this only
            // changes localized text that spells the break out literally. Example: a resource
            // value written as SYS\n(mmHg) with a visible backslash becomes SYS, a line break,
            // (mmHg). Text without that pair, including the default above, passes through
            // unchanged.
            stemp = stemp.Replace("\\n", "\n");
            // The textbox names in this method end in a suffix that counts up along the header
            // row, from _0_1 for Hour to _0_11 for cPP; the suffix is part of the name handed to
            // ModifyRdlc.
            ModifyRdlc(ref xmlStudyComparison, "Textbox", "lblSYS_0_3", "Value", stemp);

            stemp =
                _localization.GetLocalizedValue("BP_Parameter_DIA", "DIA \n (mmHg)", typeof(Resources));//BP_Parameter_DIA DIA \n (mmHg)
            stemp = stemp.Replace("\\n", "\n");
            ModifyRdlc(ref xmlStudyComparison, "Textbox", "lblDIA_0_4", "Value", stemp);

            stemp =
                _localization.GetLocalizedValue("BP_Parameter_HR", "HR \n (BPM)", typeof(Resources));//BP_Parameter_HR HR \n (BPM)
            stemp = stemp.Replace("\\n", "\n");
            ModifyRdlc(ref xmlStudyComparison, "Textbox", "lblHR_0_5", "Value", stemp);

            // MAP follows the same lookup, conversion and write steps as the captions above.
            stemp = _localization.GetLocalizedValue("BP_Parameter_MAP", "MAP \n (mmHg)", typeof(Resources));//BP_Parameter_MAP MAP \n (mmHg)
            stemp = stemp.Replace("\\n", "\n");
            ModifyRdlc(ref xmlStudyComparison, "Textbox", "lblMAP_0_6", "Value", stemp);

            stemp = _localization.GetLocalizedValue("BP_Parameter_PP", "PP \n (mmHg)", typeof(Resources));//BP_Parameter_PP PP \n (mmHg)
            stemp = stemp.Replace("\\n", "\n");
            ModifyRdlc(ref xmlStudyComparison, "Textbox", "lblPP_0_7", "Value", stemp);

            // PRP/1000 has no line break in its default, yet it still goes through Replace, so a
            // translation that spells out backslash-n gets a real break here too.
            stemp = _localization.GetLocalizedValue("BP_Parameter_PRP", "PRP/1000", typeof(Resources));//BP_Parameter_PRP PRP/1000
            stemp = stemp.Replace("\\n", "\n");
            ModifyRdlc(ref xmlStudyComparison, "Textbox", "lblPRP1000_0_8", "Value", stemp);

            // The c-prefixed captions use their own keys, so the central values are translated
            // separately from SYS, DIA and PP above.
            stemp =
                _localization.GetLocalizedValue("BP_Parameter_cSYS", "cSYS \n (mmHg)", typeof(Resources));//BP_Parameter_cSYS cSYS \n (mmHg)
            stemp = stemp.Replace("\\n", "\n");
            ModifyRdlc(ref xmlStudyComparison, "Textbox", "lblcSYS_0_9", "Value", stemp);

            stemp =
                _localization.GetLocalizedValue("BP_Parameter_cDIA", "cDIA \n (mmHg)", typeof(Resources));//BP_Parameter_cDIA cDIA \n (mmHg)
            stemp = stemp.Replace("\\n", "\n");
            ModifyRdlc(ref xmlStudyComparison, "Textbox", "lblcDIA_0_10", "Value", stemp);

            stemp =
                _localization.GetLocalizedValue("BP_Parameter_cPP", "cPP \n (mmHg)", typeof(Resources));//BP_Parameter_cPP cPP \n (mmHg)
            stemp = stemp.Replace("\\n", "\n");
            ModifyRdlc(ref xmlStudyComparison, "Textbox", "lblcPP_0_11", "Value", stemp);
        }

        /// <summary>
        /// Localizes the hourly average page.
        /// </summary>
        /// <param name="xmlHourlyAverage">The XML hourly average.</param>
        private void LocalizeHourlyAveragePage(XmlDocument xmlHourlyAverage)
        {
            //Localize all fixed text in this report page
            ModifyRdlc(ref xmlHourlyAverage, "Textbox", "lblHour_0_1", "Value",
                _localization.GetLocalizedValue("Hour", "Hour", typeof(Resources)));//Hour

            // This page shows systolic and diastolic in one column, so it uses the combined key
            // BP_Parameter_SYS_DIA instead of the two separate keys of the study comparison page.
            // The suffixes here run _0_1, _0_3 to _0_7, _0_9 and _0_10; _0_2 and _0_8 are not set
            // by this method.
            string stemp =
                _localization.GetLocalizedValue("BP_Parameter_SYS_DIA", "SYS/DIA \n (mmHg)", typeof(Resources));//BP_Parameter_SYS_DIA SYS/DIA \n (mmHg)
            stemp = stemp.Replace("\\n", "\n");
            ModifyRdlc(ref xmlHourlyAverage, "Textbox", "lblSYSDIA_0_3", "Value", stemp);

            // BP_Parameter_HR is the same key used on the study comparison page, so one
            // translation feeds both pages.
            stemp =
                _localization.GetLocalizedValue("BP_Parameter_HR", "HR \n (BPM)", typeof(Resources));//BP_Parameter_HR HR \n (BPM)
            stemp = stemp.Replace("\\n", "\n");
            ModifyRdlc(ref xmlHourlyAverage, "Textbox", "lblHR_0_4", "Value", stemp);

            stemp = _localization.GetLocalizedValue("BP_Parameter_MAP", "MAP \n (mmHg)", typeof(Resources));//BP_Parameter_MAP MAP \n (mmHg)
            stemp = stemp.Replace("\\n", "\n");
            ModifyRdlc(ref xmlHourlyAverage, "Textbox", "lblMAP_0_5", "Value", stemp);

            stemp = _localization.GetLocalizedValue("BP_Parameter_PP", "PP \n (mmHg)", typeof(Resources));//BP_Parameter_PP PP \n (mmHg)
            stemp = stemp.Replace("\\n", "\n");
            ModifyRdlc(ref xmlHourlyAverage, "Textbox", "lblPP_0_6", "Value", stemp);

            stemp = _localization.GetLocalizedValue("BP_Parameter_PRP", "PRP/1000", typeof(Resources));//BP_Parameter_PRP PRP/1000
            stemp = stemp.Replace("\\n", "\n");
            ModifyRdlc(ref xmlHourlyAverage, "Textbox", "lblPRP1000_0_7", "Value", stemp);

            // The combined central caption has its own key, BP_Parameter_cSYS_cDIA, separate from
            // the cSYS and cDIA keys.
            stemp =
                _localization.GetLocalizedValue("BP_Parameter_cSYS_cDIA", "cSYS/cDIA \n (mmHg)",
                    typeof(Resources));//BP_Parameter_cSYS_cDIA cSYS/cDIA \n (mmHg)
            // Same literal backslash-n conversion as the other captions on this page.
            stemp = stemp.Replace("\\n", "\n");
            ModifyRdlc(ref xmlHourlyAverage, "Textbox", "lblcSYScDIA_0_9", "Value", stemp);

            stemp =
                _localization.GetLocalizedValue("BP_Parameter_cPP", "cPP \n (mmHg)", typeof(Resources));//BP_Parameter_cPP cPP \n (mmHg)
            stemp = stemp.Replace("\\n", "\n");
            ModifyRdlc(ref xmlHourlyAverage, "Textbox", "lblcPP_0_10", "Value", stemp);
        }

        /// <summary>
        /// Localizes the patient information page.
        /// </summary>
        /// <param name="xmlPatientInformationPage">The XML patient information page.</param>
        private void LocalizePatientInformationPage(XmlDocument xmlPatientInformationPage)
        {
            // Captions on this page get no newline conversion; each lookup result goes to
            // ModifyRdlc as returned.
            ModifyRdlc(ref xmlPatientInformationPage, "Textbox", "lblPatientInfoHeader", "Value",
                _localization.GetLocalizedValue("Patient_Info", "Patient Information", typeof(Resources)));//Patient Information

            // The field captions Weight, Height, Race, Telephone and Address carry a trailing
            // colon in their default text, while the section headings below do not.
            ModifyRdlc(ref xmlPatientInformationPage, "Textbox", "lblPatientWeight", "Value",
                _localization.GetLocalizedValue("Weight", "Weight :", typeof(Resources)));//Weight :

            ModifyRdlc(ref xmlPatientInformationPage, "Textbox", "lblPatientHeight", "Value",
                _localization.GetLocalizedValue("Height", "Height :", typeof(Resources)));//Height :

            ModifyRdlc(ref xmlPatientInformationPage, "Textbox", "lblPatientRACE", "Value",
                _localization.GetLocalizedValue("Race", "Race :", typeof(Resources)));//Race :

            ModifyRdlc(ref xmlPatientInformationPage, "Textbox", "lblPatientTelephone", "Value",
                _localization.GetLocalizedValue("Telephone", "Telephone :", typeof(Resources)));//Telephone :

            ModifyRdlc(ref xmlPatientInformationPage, "Textbox", "lblPatientAddress", "Value",
                _localization.GetLocalizedValue("Address", "Address :", typeof(Resources)));//Address :

            // Patient History, Current Medication, Physician Interpretation and Reason for Test
            // are heading captions without a colon.
            ModifyRdlc(ref xmlPatientInformationPage, "Textbox", "lblPatientHistory", "Value",
                _localization.GetLocalizedValue("Patient_History", "Patient History", typeof(Resources)));//Patient History

            ModifyRdlc(ref xmlPatientInformationPage, "Textbox", "lblPatientCurrentMedication", "Value",
                _localization.GetLocalizedValue("Current_Medication", "Current Medication",
                    typeof(Resources)));//Current Medication

            ModifyRdlc(ref xmlPatientInformationPage, "Textbox", "lblPatientPhysInterPretation", "Value",
                _localization.GetLocalizedValue("Physician_Interpretation", "Physician Interpretation",
                    typeof(Resources)));//Physician Interpretation

            ModifyRdlc(ref xmlPatientInformationPage, "Textbox", "lblPatientReasonForTest", "Value",
                _localization.GetLocalizedValue("Reason_for_Test", "Reason for Test", typeof(Resources)));//Reason for Test

            // The In Clinic and Out of Clinic captions keep a trailing colon like the field
            // captions above.
            ModifyRdlc(ref xmlPatientInformationPage, "Textbox", "lblPatientInfoInclinic", "Value",
                _localization.GetLocalizedValue("In_Clinic", "In Clinic :", typeof(Resources)));//In Clinic :

            ModifyRdlc(ref xmlPatientInformationPage, "Textbox", "lblPatientInfoOutclinic", "Value",
                _localization.GetLocalizedValue("Out_of_Clinic", "Out of Clinic :", typeof(Resources)));//Out of Clinic :
        }

        /// <summary>
        /// Localizes the summary page.
        /// </summary>
        /// <param name="xmlSummary">The XML summary.</param>
        private void LocalizeSummaryPage(XmlDocument xmlSummary)
        {
            // The Mean and Max keys are each looked up twice, once for the txtWhiteCoat textboxes
            // and once for the txtCentralWhiteCoat ones, so one translation covers both.
            ModifyRdlc(ref xmlSummary, "Textbox", "txtWhiteCoatMean", "Value",
                _localization.GetLocalizedValue("Mean", "Mean", typeof(Resources)));//Mean

            ModifyRdlc(ref xmlSummary, "Textbox", "txtWhiteCoatMax", "Value",
                _localization.GetLocalizedValue("Max", "Max", typeof(Resources)));//Max

            ModifyRdlc(ref xmlSummary, "Textbox", "txtCentralWhiteCoatMean", "Value",
                _localization.GetLocalizedValue("Mean", "Mean", typeof(Resources)));//Mean

            ModifyRdlc(ref xmlSummary, "Textbox", "txtCentralWhiteCoatMax", "Value",
                _localization.GetLocalizedValue("Max", "Max", typeof(Resources)));//Max

            // Section headings of the summary page, each with its own key.
            ModifyRdlc(ref xmlSummary, "Textbox", "lblPeakCenBPResults", "Value",
                _localization.GetLocalizedValue("Peak_Central_BP_Results", "Peak Central BP Results",
                    typeof(Resources)));//Peak Central BP Results

            ModifyRdlc(ref xmlSummary, "Textbox", "lblBrachialStats", "Value",
                _localization.GetLocalizedValue("Brachial_BP_Statistics", "Brachial BP Statistics",
                    typeof(Resources)));//Brachial BP Statistics

            ModifyRdlc(ref xmlSummary, "Textbox", "lblInterpretiveSum", "Value",
                _localization.GetLocalizedValue("Interpretive_Summary", "Interpretive Summary",
                    typeof(Resources)));//Interpretive Summary

            // These generic textbox names get the same Period, Time and Samples keys that
            // lblCentralPeriod, lblCentralTime and lblCentralSamples receive further down.
            ModifyRdlc(ref xmlSummary, "Textbox", "Textbox13", "Value",
                _localization.GetLocalizedValue("Period", "Period", typeof(Resources)));//Period

            ModifyRdlc(ref xmlSummary, "Textbox", "Textbox15", "Value",
                _localization.GetLocalizedValue("Time", "Time", typeof(Resources)));//Time
            ModifyRdlc(ref xmlSummary, "Textbox", "Textbox17", "Value",
                _localization.GetLocalizedValue("Samples", "Samples", typeof(Resources)));//Samples

            // The verbatim string @"\n" is the same two characters as "\\n" elsewhere, but here
            // the break is replaced with Environment.NewLine, which is a carriage return plus line
            // feed on Windows, rather than a bare line feed.
            string BrachialMinSys =
                _localization.GetLocalizedValue("Brachial_Min_Sys", @"Brachial Mean SYS mmHg (+/- Std.Dev)",
                    typeof(Resources));//Brachial_Min_Sys Brachial Mean SYS mmHg (+/- Std.Dev)
            // When GetLocalizedValue returns null the Replace call is skipped, and the null value
            // is what ModifyRdlc receives.
            if (BrachialMinSys != null)
            {
                // Example: a value written as Brachial Mean SYS\nmmHg with a visible backslash
                // becomes two lines, Brachial Mean SYS and mmHg.
                BrachialMinSys = BrachialMinSys.Replace(@"\n", Environment.NewLine);
            }
            ModifyRdlc(ref xmlSummary, "Textbox", "Textbox19", "Value", BrachialMinSys);

            string BrachialMinDia =
                _localization.GetLocalizedValue("Brachial_Min_Dia", @"Brachial Mean DIA mmHg (+/- Std.Dev)",
                    typeof(Resources));//Brachial_Min_Dia Brachial Mean DIA mmHg (+/- Std.Dev)
            if (BrachialMinDia != null)
            {
                BrachialMinDia = BrachialMinDia.Replace(@"\n", Environment.NewLine);
            }
            ModifyRdlc(ref xmlSummary, "Textbox", "Textbox23", "Value", BrachialMinDia);

            // The key is named Min_HR_BPM, while its default text reads Mean HR BPM; the result
            // goes to Textbox27 after the same null-guarded conversion.
            string BrachialMinHR = _localization.GetLocalizedValue("Min_HR_BPM", @"Mean HR BPM (+/- Std.Dev)",
                typeof(Resources));//Min_HR_BPM Mean HR BPM (+/- Std.Dev)
            if (BrachialMinHR != null)
            {
                BrachialMinHR = BrachialMinHR.Replace(@"\n", Environment.NewLine);
            }
            ModifyRdlc(ref xmlSummary, "Textbox", "Textbox27", "Value", BrachialMinHR);

            // The two central mean captions go to ModifyRdlc as returned, without the newline
            // conversion applied to the brachial captions above.
            ModifyRdlc(ref xmlSummary, "Textbox", "Textbox21", "Value",
                _localization.GetLocalizedValue("Central_Min_Sys", "Central Mean SYS mmHg (+/- Std.Dev)",
                    typeof(Resources)));//Central Mean SYS mmHg (+/- Std.Dev)
            ModifyRdlc(ref xmlSummary, "Textbox", "Textbox25", "Value",
                _localization.GetLocalizedValue("Central_Min_Dia", "Central Mean DIA mmHg (+/- Std.Dev)",
                    typeof(Resources)));//Central Mean DIA mmHg (+/- Std.Dev)         

            // Mean central pulse pressure caption, again without any newline conversion.
            ModifyRdlc(ref xmlSummary, "Textbox", "Textbox1", "Value",
                _localization.GetLocalizedValue("Mean_Central_PP", "Mean Central Pulse Pressure",
                    typeof(Resources)));//Mean Central Pulse Pressure
            // Asleep_Dip is also written to Textbox3 further down, so both textboxes show the same
            // caption.
            ModifyRdlc(ref xmlSummary, "Textbox", "Textbox2", "Value",
                _localization.GetLocalizedValue("Asleep_Dip", "Asleep Dip:", typeof(Resources)));//Asleep Dip:

            // Physician block: the Signature and Date keys are each used twice, once for the
            // referring and once for the interpreting physician.
            ModifyRdlc(ref xmlSummary, "Textbox", "lblRefPhysician", "Value",
                _localization.GetLocalizedValue("Ref_Physician", "Referring physician", typeof(Resources)));//Referring physician
            ModifyRdlc(ref xmlSummary, "Textbox", "lblIntPhysician", "Value",
                _localization.GetLocalizedValue("Inte_Physician", "Interpreting physician", typeof(Resources)));//Interpreting physician
            ModifyRdlc(ref xmlSummary, "Textbox", "lblSignRefPhysician", "Value",
                _localization.GetLocalizedValue("Signature", "Signature", typeof(Resources)));//Signature

            // Date is the same key used in the study comparison header.
            ModifyRdlc(ref xmlSummary, "Textbox", "lblDateRefPhysician", "Value",
                _localization.GetLocalizedValue("Date", "Date", typeof(Resources)));//Date
            ModifyRdlc(ref xmlSummary, "Textbox", "lblSignIntPhysician", "Value",
                _localization.GetLocalizedValue("Signature", "Signature", typeof(Resources)));//Signature
            ModifyRdlc(ref xmlSummary, "Textbox", "lblDateIntPhysician", "Value",
                _localization.GetLocalizedValue("Date", "Date", typeof(Resources)));//Date

            // Second use of Asleep_Dip on this page, matching Textbox2 above.
            ModifyRdlc(ref xmlSummary, "Textbox", "Textbox3", "Value",
                _localization.GetLocalizedValue("Asleep_Dip", "Asleep Dip:", typeof(Resources)));//Asleep Dip:

            //Central BP
            ModifyRdlc(ref xmlSummary, "Textbox", "lblCentralPeriod", "Value",
                _localization.GetLocalizedValue("Period", "Period", typeof(Resources)));//Period
            // Central BP table headers, with the same three keys as Textbox13, Textbox15 and
            // Textbox17.
            ModifyRdlc(ref xmlSummary, "Textbox", "lblCentralTime", "Value",
                _localization.GetLocalizedValue("Time", "Time", typeof(Resources)));//Time
            ModifyRdlc(ref xmlSummary, "Textbox", "lblCentralSamples", "Value",
                _localization.GetLocalizedValue("Samples", "Samples", typeof(Resources)));//Samples

            // These captions use c_-prefixed keys such as c_SYS, which differ from the
            // BP_Parameter_cSYS keys of the study comparison page, so the two pages are translated
            // independently.
            ModifyRdlc(ref xmlSummary, "Textbox", "lblCSYS", "Value",
                _localization.GetLocalizedValue("c_SYS", "cSYS", typeof(Resources)));//cSYS
            ModifyRdlc(ref xmlSummary, "Textbox", "lblCDIA", "Value",
                _localization.GetLocalizedValue("c_DIA", "cDIA", typeof(Resources)));//cDIA
            ModifyRdlc(ref xmlSummary, "Textbox", "lblCAIX", "Value",
                _localization.GetLocalizedValue("c_AIX", "cAIx", typeof(Resources)));//cAIx
            ModifyRdlc(ref xmlSummary, "Textbox", "lblCAIX75", "Value",
                _localization.GetLocalizedValue("c_AIX_75", "cAIx@75", typeof(Resources)));//cAIx@75
            ModifyRdlc(ref xmlSummary, "Textbox", "lblCAP", "Value",
                _localization.GetLocalizedValue("c_AP", "cAP", typeof(Resources)));//cAP
            ModifyRdlc(ref xmlSummary, "Textbox", "lblCPP", "Value",
                _localization.GetLocalizedValue("c_PP", "cPP", typeof(Resources)));//cPP
            ModifyRdlc(ref xmlSummary, "Textbox", "lblCMAP", "Value",
                _localization.GetLocalizedValue("c_MAP", "cMAP", typeof(Resources)));//cMAP

            // The default is a regular string, so its \n is already a newline; the Replace below
            // only changes localized text containing a literal backslash followed by n.
            string lblTbSuBrSysBPLoad = _localization.GetLocalizedValue("BP_SYS_Load", "BP Load \n Sys (%)",
                typeof(Resources));//BP_SYS_Load BP Load \n Sys (%)
            if (lblTbSuBrSysBPLoad != null)
            {
                // Example: BP Load\nSys (%) with a visible backslash becomes BP Load,
                // Environment.NewLine, Sys (%).
                lblTbSuBrSysBPLoad = lblTbSuBrSysBPLoad.Replace(@"\n", Environment.NewLine);
            }
            ModifyRdlc(ref xmlSummary, "Textbox", "lblTbSuBrSysBPLoad", "Value", lblTbSuBrSysBPLoad);

            string lblTbSuBrDiaBPLoad =
                _localization.GetLocalizedValue("BP_DIA_Load", "BP Load \n Dia (%)", typeof(Resources));//BP_DIA_Load BP Load \n Dia (%)
            // Same null guard as the BP_SYS_Load caption: null skips Replace and is passed on as
            // is.
            if (lblTbSuBrDiaBPLoad != null)
            {
                lblTbSuBrDiaBPLoad = lblTbSuBrDiaBPLoad.Replace(@"\n", Environment.NewLine);
            }
            // The textbox name and the local variable share one name, lblTbSuBrDiaBPLoad; only the
            // string literal reaches ModifyRdlc.
            ModifyRdlc(ref xmlSummary, "Textbox", "lblTbSuBrDiaBPLoad", "Value", lblTbSuBrDiaBPLoad);
        }

        /// <summary>
        /// Localizes the statistics page.
        /// </summary>
        /// <param name="xmlStatistics">The XML statistics.</param>
        private void LocalizeStatisticsPage(XmlDocument xmlStatistics)
        {
            //Localize all fixed text in this report page, ABPM Statistics
            List<string> lstMethodName = new List<string>
            {
                "OverAll",
                "Awake",
                "Asleep",
                "WhiteCoat"
            };

            // Page header, localized before the period blocks.
            ModifyRdlc(ref xmlStatistics, "Textbox", "lblStatisticsHeader", "Value",
                _localization.GetLocalizedValue("ABPM_Statistics", "ABPM Statistics", typeof(Resources)));//ABPM Statistics

            // The four period titles use keys that do not follow one pattern (Overall_Period,
            // Statistics_Awake_Period, Statistics_Asleep_Period, WhiteCoat_Period), so each is
            // named separately rather than built from the list.
            ModifyRdlc(ref xmlStatistics, "Textbox", "lblOverAllTitle", "Value",
                _localization.GetLocalizedValue("Overall_Period", "Overall Period:", typeof(Resources)));//Overall Period:

            ModifyRdlc(ref xmlStatistics, "Textbox", "lblAwakeTitle", "Value",
                _localization.GetLocalizedValue("Statistics_Awake_Period", "Awake Period:", typeof(Resources)));//Awake Period:

            ModifyRdlc(ref xmlStatistics, "Textbox", "lblAsleepTitle", "Value",
                _localization.GetLocalizedValue("Statistics_Asleep_Period", "Asleep Period:", typeof(Resources)));//Asleep Period:

            ModifyRdlc(ref xmlStatistics, "Textbox", "lblWhiteCoatTitle", "Value",
                _localization.GetLocalizedValue("WhiteCoat_Period", "White Coat Period:", typeof(Resources)));//White Coat Period:

            // Textbox names are assembled as "lbl" + period + caption, so the loop writes 4
            // periods × 7 captions = 28 textboxes. Example: method "WhiteCoat" with suffix "Mean"
            // yields lblWhiteCoatMean.
            foreach (string method in lstMethodName)
            {
                // Mean is the same key used on the summary page, so both pages share its
                // translation.
                ModifyRdlc(ref xmlStatistics, "Textbox", "lbl" + method + "Mean", "Value",
                    _localization.GetLocalizedValue("Mean", "Mean", typeof(Resources)));//Mean
                ModifyRdlc(ref xmlStatistics, "Textbox", "lbl" + method + "StdDev", "Value",
                    _localization.GetLocalizedValue("Std_Dev", "Std. Dev.", typeof(Resources)));//Std. Dev.
                // Max and Min use the _With_Time keys, whose defaults add "(time)", instead of the
                // plain Max key of the summary page.
                ModifyRdlc(ref xmlStatistics, "Textbox", "lbl" + method + "Max", "Value",
                    _localization.GetLocalizedValue("Max_With_Time", "Max (time)", typeof(Resources)));//Max (time)
                ModifyRdlc(ref xmlStatistics, "Textbox", "lbl" + method + "Min", "Value",
                    _localization.GetLocalizedValue("Min_With_Time", "Min (time)", typeof(Resources)));//Min (time)
                ModifyRdlc(ref xmlStatistics, "Textbox", "lbl" + method + "AboveThreshold", "Value",
                    _localization.GetLocalizedValue("Above_Threshold", "Above Threshold", typeof(Resources)));//Above Threshold
                // The CV key is Coefficient_Of_Variation_Header, with the short default text CV.
                ModifyRdlc(ref xmlStatistics, "Textbox", "lbl" + method + "CV", "Value",
                    _localization.GetLocalizedValue("Coefficient_Of_Variation_Header", "CV", typeof(Resources)));//CV
                // BP_Load is a separate key from BP_SYS_Load and BP_DIA_Load on the summary page;
                // its default ends in a colon.
                ModifyRdlc(ref xmlStatistics, "Textbox", "lbl" + method + "BPLoad", "Value",
                    _localization.GetLocalizedValue("BP_Load", "BP Load :", typeof(Resources)));//BP Load :
            }
            // Clear only empties this local list; the textboxes below are named directly instead
            // of through the loop.
            lstMethodName.Clear();

            // Only OverAll versions exist for these four captions, so they are written once rather
            // than per period.
            ModifyRdlc(ref xmlStatistics, "Textbox", "lblOverAllAsleepDip", "Value",
                _localization.GetLocalizedValue("Asleep_Dip", "Asleep Dip:", typeof(Resources)));//Asleep Dip:
            ModifyRdlc(ref xmlStatistics, "Textbox", "lblOverAllAASI", "Value",
                _localization.GetLocalizedValue("AASI_Caption", "AASI:", typeof(Resources)));//AASI:
            // Morning Surge and Smoothness Index captions use their _Caption keys and, like the
            // rest of this page, get no newline conversion.
            ModifyRdlc(ref xmlStatistics, "Textbox", "lblOverAllMorningSurge", "Value",
                _localization.GetLocalizedValue("MorningSurge_Caption", "Morning Surge:", typeof(Resources)));//Morning Surge:
            ModifyRdlc(ref xmlStatistics, "Textbox", "lblOverAllSI", "Value",
                _localization.GetLocalizedValue("SmoothnessIndex_Caption", "Smoothness Index:", typeof(Resources)));//Smoothness Index:
        }
    }
}
