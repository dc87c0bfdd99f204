/*
 * Loads each report definition file copied to the Reports folder beside the test assembly and
 * queries it by XPath in its own default namespace. The first theory receives, per file, groups
 * separated by '|'. Each group is a report element name followed by the first-attribute values of
 * the items that must exist as that element, each in the shape the report code edits. The second
 * theory checks that both main reports carry a rectangle bookmark for each entry of the report's
 * page list.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Report
{
    /// <summary>
    /// The page definitions shipped beside the programs hold every item the report's code edits (ModifyRdlc, ReadRdlc,
    /// SetPageBreakInRectangle, RemoveNodeFromXMLDocument), in the form those edits find and write: by element and first
    /// attribute, in the definition's own namespace. (The report's view model itself does not load under Mono: its base
    /// class holds WPF types.)
    /// </summary>
    public class ReportDefinitionTests
    {
        /// <summary>
        /// Resolves the file against the test assembly's location rather than the working
        /// directory, so the result does not depend on where the run starts.
        /// </summary>
        private static XmlDocument Load(string file, out XmlNamespaceManager ns)
        {
            var document = new XmlDocument();
            document.Load(Path.Combine(Path.GetDirectoryName(typeof(ReportDefinitionTests).Assembly.Location), "Reports", file));
            ns = new XmlNamespaceManager(document.NameTable);
            // Binds the prefix r to whatever namespace the document element declares. Every query
            // must use it, because the items live in that default namespace and an unprefixed
            // XPath name matches only elements in no namespace.
            ns.AddNamespace("r", document.DocumentElement.NamespaceURI);
            return document;
        }

        /// <summary>
        /// Each case is a file and its item groups, e.g. "Textbox a b|Rectangle c" checks text
        /// boxes a and b and rectangle c.
        /// </summary>
        [Theory]
        [InlineData("SummaryPage.rdlc",
            "Textbox txtInterpretiveSummary txtWhiteCoat txtWhiteCoatTime txtWhiteCoatSamples txtWhiteCoatBPLoadSys " +
            "txtWhiteCoatBPLoadDia txtCentralWhiteCoat txtCentralWhiteCoatTime txtWhiteCoatMaxMeanSys txtWhiteCoatMaxMeanDia " +
            "txtWhiteCoatMaxMeanHr txtWhiteCoatMeanSys txtWhiteCoatMeanDia txtWhiteCoatMeanHr txtCentralWhiteCoatSamples " +
            "txtCentralWhiteCoatMaxcSYS txtCentralWhiteCoatMaxcDIA txtCentralWhiteCoatMaxcAIX txtCentralWhiteCoatMaxcAIX75 " +
            "txtCentralWhiteCoatMaxcAP txtCentralWhiteCoatMaxcPP txtCentralWhiteCoatMaxcMAP txtCentralWhiteCoatMeancSYS " +
            "txtCentralWhiteCoatMeancDIA txtCentralWhiteCoatMeancAIX txtCentralWhiteCoatMeancAIX75 txtCentralWhiteCoatMeancAP " +
            "txtCentralWhiteCoatMeancPP txtCentralWhiteCoatMeancMAP txtRefPhysician txtIntPhysician txtTableAsleepDip " +
            "txtWhiteCoatMean txtWhiteCoatMax txtCentralWhiteCoatMean txtCentralWhiteCoatMax lblPeakCenBPResults lblBrachialStats " +
            "lblInterpretiveSum Textbox13 Textbox15 Textbox17 Textbox19 Textbox23 Textbox27 Textbox21 Textbox25 Textbox1 Textbox2 " +
            "lblRefPhysician lblIntPhysician lblSignRefPhysician lblDateRefPhysician lblSignIntPhysician lblDateIntPhysician Textbox3 " +
            "lblCentralPeriod lblCentralTime lblCentralSamples lblCSYS lblCDIA lblCAIX lblCAIX75 lblCAP lblCPP lblCMAP " +
            "lblTbSuBrSysBPLoad lblTbSuBrDiaBPLoad|Rectangle rectCBPResults")]
        [InlineData("StatisticsPage.rdlc",
            "Textbox txtOverAllPeriod txtOverAllBPLoad txtOverAllAsleepDip txtOverAllAASI txtOverAllMorningSurge txtOverAllSI " +
            "txtAwake txtAwakeBPLoad txtAwakeAsleepDip txtAsleepPeriod txtAsleepBPLoad txtAsleepDip txtWhiteCoatPeriod " +
            "txtWhiteCoatBPLoad txtWhiteCoatASleepDip lblOverAllAASI lblStatisticsHeader lblOverAllTitle lblAwakeTitle lblAsleepTitle " +
            "lblWhiteCoatTitle lblOverAllMean lblOverAllStdDev lblOverAllMax lblOverAllMin lblOverAllAboveThreshold lblOverAllCV " +
            "lblOverAllBPLoad lblAwakeMean lblAwakeStdDev lblAwakeMax lblAwakeMin lblAwakeAboveThreshold lblAwakeCV lblAwakeBPLoad " +
            "lblAsleepMean lblAsleepStdDev lblAsleepMax lblAsleepMin lblAsleepAboveThreshold lblAsleepCV lblAsleepBPLoad " +
            "lblWhiteCoatMean lblWhiteCoatStdDev lblWhiteCoatMax lblWhiteCoatMin lblWhiteCoatAboveThreshold lblWhiteCoatCV " +
            "lblWhiteCoatBPLoad lblOverAllAsleepDip lblOverAllMorningSurge lblOverAllSI|Rectangle rectStatisticsWhiteCoat")]
        [InlineData("AASIPage.rdlc",
            "Textbox valueAASI valueY valueX valueCC valueAvg valueBPType lblAASITitle lblBPType")]
        [InlineData("DosageResponsePage.rdlc",
            "Textbox txtDRSequence_0 txtDRStartTime_0 txtDRSamples_0 txtDRDuration_0 txtDosageResponseHeader_0 lblDRStartTime_0 " +
            "lblDRDuration_0 lblDRSamples_0 lblDSTSYS_1_0 lblDSTDIA_2_0 lblDSTCSYS_3_0 lblDRTime_1_0 lblDRSysDia_2_0 lblDRHR_3_0 " +
            "lblDRMAP_4_0 lblDRCSysDia_5_0 lblDRCAIX_6_0 lblDRCAIX75_7_0 lblDRCAP_8_0 lblDRCPP_9_0 lblDRComment_10_0|Tablix " +
            "tblDoseStatistics_0")]
        [InlineData("CBPPage.rdlc",
            "Textbox txtPatientName txtPatientID txtPatientStudyReference txtStudyDate txtPatientDOB txtPatientAge txtPatientGender " +
            "txtCBPSYS txtCBPDIA txtCBPReadling txtCBPHR txtCBPcSYS txtCBPcDIA txtCBPcAIX txtCBPcAIX75 txtCBPcAP txtCBPcPP txtCBPcMAP " +
            "lblCBPReportTitle lblPatientName lblPatientID lblPatientDOB lblPatientAge lblCBPReadling lblCBPSYS lblCBPDIA lblCBPHR " +
            "lblCBPcSYS lblCBPcDIA lblCBPcAIX lblCBPcAIX75 lblCBPcAP lblCBPcPP lblCBPcMAP lblPhysician lblSign " +
            "txtCBPReportPageFooterTitle txtCBPReportCopyright")]
        [InlineData("BPLoad.rdlc",
            "Chart ChartAwakecSYS ChartAsleepcSYS ChartOverAllSYS ChartOverAllDIA ChartOverAllcSYS ChartAwakeSYS ChartAwakeDIA " +
            "ChartAsleepSYS ChartAsleepDIA ChartBlankAwakecSYS ChartBlankAsleepcSYS ChartBlankOverAllcSYS ChartBlankAsleepSYS " +
            "ChartBlankAsleepDIA ChartBlankAwakeSYS ChartBlankAwakeDIA ChartBlankOverAllSYS ChartBlankOverAllDIA|Textbox " +
            "lblOverallTitle lblAwakeTitle lblAsleepTitle lblCurrentThresholdTitle lblAwake lblAsleep")]
        [InlineData("HistogramPage.rdlc",
            "Textbox Textbox1")]
        [InlineData("AdditionalTimePeriodPage.rdlc",
            "Textbox txtADTPTitle_0 txtADTPBPLoad_0 lblAdditionalTimePeriodHeader lblADTPMean_1_0 lblADTPStdDev_2_0 " +
            "lblADTPMaxTime_3_0 lblADTPMinTime_4_0 lblADTPAboveThreshold_5_0 lblADTPCV_6_0 lblADTPBPLoad_0")]
        [InlineData("TimeSliceStatisticsPage.rdlc",
            "Textbox txtTimeSliceName_0 txtTimeSliceDetails_0 txtBpLoadDetails_0 lblTimeSliceHeader txtTablixColHeader_1_0 " +
            "txtTablixColHeader_2_0 txtTablixColHeader_3_0 txtTablixColHeader_4_0 txtTablixColHeader_5_0 txtTablixColHeader_6_0 " +
            "txtBpLoad_0")]
        [InlineData("HourlyAveragesPage.rdlc",
            "Textbox lblInterpretiveSum3 lblInterpretiveSum4 lblHour_0_1 lblSYSDIA_0_3 lblHR_0_4 lblMAP_0_5 lblPP_0_6 lblPRP1000_0_7 " +
            "lblcSYScDIA_0_9 lblcPP_0_10")]
        [InlineData("LANDENEXReportWithPageBreak.rdlc",
            "Rectangle rectPatientInformation rectStatisticsPage rectAdditionalTimePage rectTimeSlice rectEditedData rectOmittedData " +
            "rectDosageResponce rectAASI rectBPLoad rectHourlyAvgPage rectHistogram rectStudyComparison|Textbox txtReportTitle " +
            "txtPatientName txtPatientStudyReference txtPatientID txtTestDate txtDateOfBirth txtGender txtTitle lblReportFooterTitle " +
            "lblReportFooterTitle1 lblReportFooterCopyright lblPatientInformation lblPatientName lblPatientStudyReference " +
            "lblPatientDOB lblPatientAddress lblPatientTelephone lblPatientID lblPatientGender lblPatientRACE lblPatientHeight " +
            "lblPatientWeight lblTestDate")]
        [InlineData("EditedDataPage.rdlc",
            "Textbox lblInterpretiveSum2 lblTime_0_2 lblSYSDIA_0_3 lblHR_0_4 lblMAP_0_5 lblcSYScDIA_0_6 lblcAIX_0_7 lblcAIX75_0_8 " +
            "lblcAP_0_9 lblcPP_0_10 lblComment_0_11")]
        [InlineData("OmittedDataPage.rdlc",
            "Textbox lblInterpretiveSum3 lblTime_0_2 lblSYSDIA_0_3 lblHR_0_4 lblMAP_0_5 lblcSYScDIA_0_6 lblcAIX_0_7 lblcAIX75_0_8 " +
            "lblcAP_0_9 lblcPP_0_10 lblEC_0_11")]
        [InlineData("MonitorConfigurationPage.rdlc",
            "Textbox txtMonitorType txtSerialNumber txtFirmwareVersionBP txtFirmwareVersionCBP txtFirmwareVersionUI " +
            "txtAccuWinProVersion txtSoftwareVersion txtStartStudy5Min txtSphygmoCor txtMaxPressure txtIntervals " +
            "txtMinTimeBetReadings txtRetryAttempts txtManualReadings txtBrachialBPOnly txtBrachialBPVSCentralBP txtAudibleEvents " +
            "txtEventMarkings txtDisplayResults txtDayNightButton txtQCReviewPeriodStart txtQCReviewPeriodEnd " +
            "txtScheduledReadingsCaptured txtReadingsCapturedPerHr txtHrsContainReadings txtNoOfTimePeriods txtDoseRespSequencesCount " +
            "lblBrachialBPVSCentralBP lblEventMarkings lblDayNightButton lblMonitorConfigTitle lblDeviceModel lblSerialNumber " +
            "lblFirmwareVersionBP lblFirmwareVersionCBP lblFirmwareVersionUI lblAccuWinProVersion lblStartStudy5Min lblMaxPressure " +
            "lblIntervals lblMinTimeBetReadings lblRetryAttempts lblManualReadings lblBrachialBPOnly lblAudibleAlerts " +
            "lblDisplayResults lblNoOfTimePeriods lblMonitorADPStartTime lblMonitorADPEndTime lblMonitorADPBracBPInterval " +
            "lblMonitorADPCentBPInterval lblDoseRespSequencesCount lblMonitorDRSName lblMonitorDRSTime lblMonitorDRSDuration " +
            "lblMonitorDRSSamples lblQualityControlHeader lblQCReviewPeriodStart lblQCReviewPeriodEnd lblScheduledReadingsCaptured " +
            "lblReadingsCapturedPerHr lblHrsContainReadings lblTblECHeader lblNote")]
        [InlineData("PatientInformationPage.rdlc",
            "Textbox txtAddress txtTelephone txtRace txtHeight txtWeight txtHistory txtCurrentMedication txtPhysInterPretation " +
            "txtReasonTest lblPatientInfoInclinic lblPatientInfoOutclinic txtInClinLine1 txtInClinLine2 txtInClinLine3 " +
            "txtOutClinLine1 txtOutClinLine2 lblPatientInfoHeader lblPatientWeight lblPatientHeight lblPatientRACE " +
            "lblPatientTelephone lblPatientAddress lblPatientHistory lblPatientCurrentMedication lblPatientPhysInterPretation " +
            "lblPatientReasonForTest")]
        [InlineData("EventsMarked.rdlc",
            "Textbox lblEventsMarked lblEMTime lblEMEventCode lblEMComments")]
        [InlineData("StudyComparisonPage.rdlc",
            "Textbox lblHour_0_1 lblDate_0_2 lblSYS_0_3 lblDIA_0_4 lblHR_0_5 lblMAP_0_6 lblPP_0_7 lblPRP1000_0_8 lblcSYS_0_9 " +
            "lblcDIA_0_10 lblcPP_0_11")]
        [InlineData("LANDENEXReport.rdlc",
            "Textbox txtReportTitle txtPatientName txtPatientStudyReference txtPatientID txtTestDate txtDateOfBirth txtGender " +
            "txtTitle lblReportFooterTitle lblReportFooterTitle1 lblReportFooterCopyright lblPatientInformation lblPatientName " +
            "lblPatientStudyReference lblPatientDOB lblPatientAddress lblPatientTelephone lblPatientID lblPatientGender " +
            "lblPatientRACE lblPatientHeight lblPatientWeight lblTestDate")]
        public void EachPageDefinitionHoldsTheItemsItsCodeEdits(string file, string items)
        {
            // ns comes back with r bound and is passed to every SelectNodes and SelectSingleNode
            // call below.
            XmlDocument document = Load(file, out XmlNamespaceManager ns);

            // A group's first word is the element name; the rest are the item names to find among
            // those elements.
            foreach (string[] group in items.Split('|').Select(g => g.Split(' ')))
            {
                // All elements of that name anywhere in the document, collected once per group and
                // searched for each item name.
                XmlNode[] elements = document.SelectNodes("//r:" + group[0], ns).Cast<XmlNode>().ToArray();
                foreach (string name in group.Skip(1))
                {
                    // Items are found by their first attribute's value; SingleOrDefault throws if
                    // two elements of the kind share the name, so a name must be unique within its
                    // kind.
                    XmlNode item = elements.SingleOrDefault(e => e.Attributes[0].Value == name);
                    // The message names file, element and item, so a failing case points straight
                    // at the missing item.
                    Assert.True(item != null, file + ": no " + group[0] + " " + name);
                    // Visibility is looked for only as a direct child of the item.
                    XmlNode visibility = item.SelectSingleNode("r:Visibility", ns);
                    // Either no Visibility at all, or one whose first child is Hidden, e.g.
                    // <Visibility><Hidden>true</Hidden></Visibility>. Any other first child fails,
                    // such as a ToggleItem placed first.
                    Assert.True(visibility == null || visibility.FirstChild.LocalName == "Hidden", name);
                    if (group[0] == "Textbox")
                    {
                        // The first text run of the first paragraph must have Value as its first
                        // child.
                        Assert.Equal("Value", item.SelectSingleNode("r:Paragraphs/r:Paragraph/r:TextRuns/r:TextRun", ns).FirstChild.LocalName);
                    }
                    if (group[0] == "Chart")
                    {
                        // A chart must have a caption under its titles and, unlike the other
                        // kinds, must carry a Visibility element.
                        Assert.NotNull(item.SelectSingleNode("r:ChartTitles/r:ChartTitle/r:Caption", ns));
                        Assert.NotNull(visibility);
                    }
                }
            }
        }

        /// <summary>
        /// Runs for both main report files, with and without page breaks.
        /// </summary>
        [Theory]
        [InlineData("LANDENEXReport.rdlc")]
        [InlineData("LANDENEXReportWithPageBreak.rdlc")]
        public void MainReportsCarryABookmarkForEachPageOfThePageList(string file)
        {
            XmlDocument document = Load(file, out XmlNamespaceManager ns);
            // Bookmarks are taken only from rectangles, as their inner text. Each page-list entry
            // is looked up with its spaces removed, e.g. "Summary Page" as SummaryPage, and extra
            // bookmarks are allowed.
            var bookmarks = document.SelectNodes("//r:Rectangle/r:Bookmark", ns).Cast<XmlNode>().Select(b => b.InnerText).ToList();

            // The page list's entries, as SelectedPage passes them to JumpToBookmark.
            Assert.All(new[] { "Summary Page", "Patient Information Page", "Statistics Page", "Additional Time Period Page", "Time Slice Statistics Page",
                "Edited Data Page", "Omitted Data Page", "Events Marked Data Page", "Dosage Response Page", "AASI Page", "BP Load Page",
                "Hourly Average Page", "StudyComparison Page", "Histogram Page", "Monitor Configuration Page" },
                page => Assert.Contains(page.Replace(" ", "").Trim(), bookmarks));
        }
    }
}
