/*
 * Builds the summary and statistics subreport layouts before the report renders. Each builder
 * loads an .rdlc template as an XmlDocument and localizes it. It then writes computed text into
 * named textboxes through ModifyRdlc and removes or reshapes elements the current study or
 * configuration does not use. Finally it hands the edited XML to the report viewer with
 * LoadSubreportDefinition, under the name that SubreportProcessing later switches on to supply
 * data. Values come from _statistics, the ABPStudyDataHelper.Instance singleton, configuration
 * singletons and the physician field, and RemoveNodeFromXMLDocument deletes one named element from
 * such a document.
 */
using System;
using System.Linq;
using System.Threading;
using System.IO;
using System.Windows;
using System.Xml;

using Microsoft.Reporting.WinForms;

using ElsaFen.LANDENEX.Report.Model;
using ElsaFen.LANDENEX.Domain;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.WindowLauncher;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.MessageBoxDialog.ViewModel;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.WhiteLabel;
using ElsaFen.LANDENEX.Graph.ViewModel;

namespace ElsaFen.LANDENEX.Report.ViewModel
{
    public partial class LandenexReportViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Fills SummaryPage.rdlc with the interpretive summary, white-coat figures, physician
        /// names, central-BP layout, asleep dip and image, then registers it as the SummaryPage
        /// subreport. The viewer only uses subreport definitions that are already loaded, so this
        /// has to run before rendering.
        /// </summary>
        private void SetSummarySubReport()
        {
            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.Load(GetReportFullPath("SummaryPage.rdlc"));
                var interpretiveSummary = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.InterpretiveSummary;
                // A null, empty or whitespace-only stored summary falls back to the text produced
                // by a new SummaryViewModel.
                if (string.IsNullOrWhiteSpace(interpretiveSummary))
                    interpretiveSummary = new SummaryViewModel().InterpretiveSummary;
                UpdateLanguageTagInRDLC(xmlDoc);
                LocalizeSummaryPage(xmlDoc);
                ModifyRdlc(ref xmlDoc, "Textbox", "txtInterpretiveSummary",
                           "Value", interpretiveSummary);

                // White-coat figures are written only when _statistics exists and white-coat
                // analysis is enabled in configuration; otherwise those textboxes keep the
                // template contents.
                if (_statistics != null && LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.IsWhiteCoatAnalysis)
                {
                    // ToList fixes the white-coat rows so they can be indexed. Row 0 feeds period,
                    // time, samples and BP loads; row 1 feeds the MaxMean boxes and row 2 the Mean
                    // boxes.
                    var statisticsWhiteCoatCollection = _statistics.GetWhiteCoat().ToList();
                    if (statisticsWhiteCoatCollection.Count > 0)
                    {
                        ModifyRdlc(ref xmlDoc, "Textbox",
                                   "txtWhiteCoat",
                                   "Value",
                                   statisticsWhiteCoatCollection[0].Period);
                        // The literal ' (1st Hr.)' is appended to the time, so a Time value X is
                        // shown as 'X (1st Hr.)'.
                        ModifyRdlc(ref xmlDoc, "Textbox",
                                   "txtWhiteCoatTime",
                                   "Value",
                                   statisticsWhiteCoatCollection[0].Time + " (1st Hr.)");
                        ModifyRdlc(ref xmlDoc, "Textbox",
                                   "txtWhiteCoatSamples",
                                   "Value",
                                   statisticsWhiteCoatCollection[0].Samples);
                        ModifyRdlc(ref xmlDoc, "Textbox",
                                   "txtWhiteCoatBPLoadSys",
                                   "Value",
                                   statisticsWhiteCoatCollection[0].SystolicBPLoad);
                        ModifyRdlc(ref xmlDoc, "Textbox",
                                   "txtWhiteCoatBPLoadDia",
                                   "Value",
                                   statisticsWhiteCoatCollection[0].DiastolicBPLoad);
                        // The central period and time boxes repeat row 0's period and time
                        // whatever the CBP status checked below.
                        ModifyRdlc(ref xmlDoc, "Textbox",
                                   "txtCentralWhiteCoat",
                                   "Value",
                                   statisticsWhiteCoatCollection[0].Period);
                        ModifyRdlc(ref xmlDoc, "Textbox",
                                   "txtCentralWhiteCoatTime",
                                   "Value",
                                   statisticsWhiteCoatCollection[0].Time + " (1st Hr.)");
                        ModifyRdlc(ref xmlDoc, "Textbox",
                                   "txtWhiteCoatMaxMeanSys",
                                   "Value",
                                   statisticsWhiteCoatCollection[1].SysMean);
                        ModifyRdlc(ref xmlDoc, "Textbox",
                                   "txtWhiteCoatMaxMeanDia",
                                   "Value",
                                   statisticsWhiteCoatCollection[1].DiaMean);
                        ModifyRdlc(ref xmlDoc, "Textbox",
                                   "txtWhiteCoatMaxMeanHr",
                                   "Value",
                                   statisticsWhiteCoatCollection[1].HrMean);
                        ModifyRdlc(ref xmlDoc, "Textbox",
                                   "txtWhiteCoatMeanSys",
                                   "Value",
                                   statisticsWhiteCoatCollection[2].SysMean);
                        ModifyRdlc(ref xmlDoc, "Textbox",
                                   "txtWhiteCoatMeanDia",
                                   "Value",
                                   statisticsWhiteCoatCollection[2].DiaMean);
                        ModifyRdlc(ref xmlDoc, "Textbox",
                                   "txtWhiteCoatMeanHr",
                                   "Value",
                                   statisticsWhiteCoatCollection[2].HrMean);
                        // Central white-coat boxes are set only when monitor settings exist; with
                        // none they keep the values in the .rdlc template.
                        if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings != null)
                        {
                            var cbpStatus = (CbpEnableAndSetupStatus)Enum.Parse(typeof(CbpEnableAndSetupStatus), ABPStudyDataHelper.Instance.LANDENEXPatientProgram.MonitorConfigurationSettings.IsIncludeCbpStatus);
                            // Central values are shown for CBPDATA, or for BOTH when central
                            // readings exist. Any other status, or BOTH with no readings, takes
                            // the placeholder branch.
                            if (cbpStatus == CbpEnableAndSetupStatus.CBPDATA ||
                                (cbpStatus == CbpEnableAndSetupStatus.BOTH &&
                                 ABPStudyDataHelper.Instance.CentralBPDataReadings != null && ABPStudyDataHelper.Instance.CentralBPDataReadings.Count > 0))
                            {
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatSamples",
                                           "Value",
                                           statisticsWhiteCoatCollection[0].Samples);
                                // Row 1's central maxima fill the Max boxes and row 2's central
                                // maxima fill the Mean boxes; a null value is shown as '--'.
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMaxcSYS",
                                           "Value",
                                           statisticsWhiteCoatCollection[1].CSysMax ?? "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMaxcDIA",
                                           "Value",
                                           statisticsWhiteCoatCollection[1].CDiaMax ?? "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMaxcAIX",
                                           "Value",
                                           statisticsWhiteCoatCollection[1].CAIXMax ?? "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMaxcAIX75",
                                           "Value",
                                           statisticsWhiteCoatCollection[1].CAIX75Max ?? "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMaxcAP",
                                           "Value",
                                           statisticsWhiteCoatCollection[1].CAPMax ?? "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMaxcPP",
                                           "Value",
                                           statisticsWhiteCoatCollection[1].CPPMax ?? "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMaxcMAP",
                                           "Value",
                                           statisticsWhiteCoatCollection[1].CMAPMax ?? "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMeancSYS",
                                           "Value",
                                           statisticsWhiteCoatCollection[2].CSysMax ?? "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMeancDIA",
                                           "Value",
                                           statisticsWhiteCoatCollection[2].CDiaMax ?? "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMeancAIX",
                                           "Value",
                                           statisticsWhiteCoatCollection[2].CAIXMax ?? "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMeancAIX75",
                                           "Value",
                                           statisticsWhiteCoatCollection[2].CAIX75Max ?? "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMeancAP",
                                           "Value",
                                           statisticsWhiteCoatCollection[2].CAPMax ?? "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMeancPP",
                                           "Value",
                                           statisticsWhiteCoatCollection[2].CPPMax ?? "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMeancMAP",
                                           "Value",
                                           statisticsWhiteCoatCollection[2].CMAPMax ?? "--");
                            }
                            else
                            {
                                // In the placeholder branch, central samples are blank and every
                                // central max and mean shows '--', the same blanking the
                                // SummaryPage data source applies to its rows.
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatSamples",
                                           "Value",
                                           string.Empty);
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMaxcSYS",
                                           "Value",
                                           "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMaxcDIA",
                                           "Value",
                                           "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMaxcAIX",
                                           "Value",
                                           "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMaxcAIX75",
                                           "Value",
                                           "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMaxcAP",
                                           "Value",
                                           "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMaxcPP",
                                           "Value",
                                           "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMaxcMAP",
                                           "Value",
                                           "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMeancSYS",
                                           "Value",
                                           "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMeancDIA",
                                           "Value",
                                           "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMeancAIX",
                                           "Value",
                                           "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMeancAIX75",
                                           "Value",
                                           "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMeancAP",
                                           "Value",
                                           "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMeancPP",
                                           "Value",
                                           "--");
                                ModifyRdlc(ref xmlDoc, "Textbox",
                                           "txtCentralWhiteCoatMeancMAP",
                                           "Value",
                                           "--");
                            }
                        }
                        // SetVisibility is applied to TablixMember elements only after all
                        // white-coat values have been written.
                        SetVisibility(ref xmlDoc, "TablixMember");
                        statisticsWhiteCoatCollection.Clear();
                        statisticsWhiteCoatCollection = null;
                    }
                }

                // A physician name is written only when the physician field, its detail and that
                // physician are all non-null; otherwise the textbox is set to empty.
                if (_landenexPhysician != null && _landenexPhysician.LandenexPhysicianDetail != null && _landenexPhysician.LandenexPhysicianDetail.ReferringPhysician != null)
                {
                    // string.Format writes a null argument as empty, so first name F, no middle
                    // name and last name L give 'Dr. F  L' with two spaces.
                    string referringPhysicianName = string.Format("Dr. {0} {1} {2}", _landenexPhysician.LandenexPhysicianDetail.ReferringPhysician.FirstName, _landenexPhysician.LandenexPhysicianDetail.ReferringPhysician.MiddleName, _landenexPhysician.LandenexPhysicianDetail.ReferringPhysician.LastName);
                    ModifyRdlc(ref xmlDoc, "Textbox",
                               "txtRefPhysician",
                               "Value",
                               string.IsNullOrEmpty(referringPhysicianName) ? string.Empty : referringPhysicianName);
                }
                else
                {
                    ModifyRdlc(ref xmlDoc, "Textbox",
                               "txtRefPhysician",
                               "Value",
                               string.Empty);
                }

                // The interpreting physician follows the same null checks and format as the
                // referring physician.
                if (_landenexPhysician != null && _landenexPhysician.LandenexPhysicianDetail != null && _landenexPhysician.LandenexPhysicianDetail.InterPretingPhysician != null)
                {
                    string interpretingPhysicianName = string.Format("Dr. {0} {1} {2}", _landenexPhysician.LandenexPhysicianDetail.InterPretingPhysician.FirstName, _landenexPhysician.LandenexPhysicianDetail.InterPretingPhysician.MiddleName, _landenexPhysician.LandenexPhysicianDetail.InterPretingPhysician.LastName);
                    ModifyRdlc(ref xmlDoc, "Textbox",
                               "txtIntPhysician",
                               "Value",
                               string.IsNullOrEmpty(interpretingPhysicianName) ? string.Empty : interpretingPhysicianName);
                }
                else
                {
                    ModifyRdlc(ref xmlDoc, "Textbox",
                               "txtIntPhysician",
                               "Value",
                               string.Empty);
                }

                // When central readings exist, the body is made taller and rectCBPResults is moved
                // and unhidden; without them the template layout stays as loaded.
                if (ABPStudyDataHelper.Instance.HasCentralBloodPressureReadings)
                {
                    ModifyRdlc(ref xmlDoc, "Body", "bodySummary", "Height", "22.41487cm");
                    ModifyRdlc(ref xmlDoc, "Rectangle", "rectCBPResults", "Top", "18.56932cm");
                    ModifyRdlc(ref xmlDoc, "Rectangle", "rectCBPResults", "Hidden", "false");
                }

                // The asleep dip is computed from the brachial readings using the study's awake
                // and asleep times.
                var asleepDipSummaryResult = new StatisticsCalculationsModel().CalculateAsleepDip(ABPStudyDataHelper.Instance.BrachialBPDataReadings, ABPStudyDataHelper.Instance.AwakeTime, ABPStudyDataHelper.Instance.AsleepTime);
                string resultantString = string.Empty;
                if (asleepDipSummaryResult != null)
                {
                    // Both dips are compared as strings against '9999'; if either prints as 9999,
                    // or there is no result, the cell shows '--/--'. Example: dips 12 and 8 give
                    // 'SYS = 12%  DIA =8%'.
                    if (asleepDipSummaryResult.AsleepSystolicDip.ToString() != "9999" && asleepDipSummaryResult.AsleepDiastolicDip.ToString() != "9999")
                        resultantString = string.Format("SYS = {0}%  DIA ={1}%", asleepDipSummaryResult.AsleepSystolicDip,
                            asleepDipSummaryResult.AsleepDiastolicDip);
                    else
                        resultantString = "--/--";      
                }
                else
                    resultantString = "--/--";               


                ModifyRdlc(ref xmlDoc, "Textbox", "txtTableAsleepDip", "Value", resultantString);

                // The summary image is set in the same document after all text values are in
                // place.
                SetSummaryImage(ref xmlDoc);

                // A Chinese UI culture (two-letter code zh) gets the SimSun font added to the
                // document.
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "zh")
                {
                    AddFontsToRdlc(ref xmlDoc, "SimSun");
                }

                // ReplaceXmlTags returns a document that replaces the current one, so its result
                // is what gets loaded.
                xmlDoc = ReplaceXmlTags(xmlDoc);

                // The edited XML is passed as text. The name 'SummaryPage' is the ReportPath that
                // the SubreportProcessing handler matches to supply dsLANDENEXReport.
                using (var tr = new StringReader(xmlDoc.InnerXml))
                {
                    _rptViewer.LocalReport.LoadSubreportDefinition("SummaryPage", tr);
                }
                xmlDoc = null;
            }
            catch (LANDENEXModelException)
            {
                // Model exceptions are rethrown as they are.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception, such as a missing template file or malformed XML, is
                // wrapped in LANDENEXViewModelException.
                throw new LANDENEXViewModelException(ex); 
            }            
        }

        /// <summary>
        /// Fills StatisticsPage.rdlc with header, BP load, asleep dip and related values for each
        /// period. It drops the white-coat and AASI elements when those are off, then registers the
        /// result as the StatisticsPage subreport.
        /// </summary>
        private void SetStatisticsSubReport()
        {
            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.Load(GetReportFullPath("StatisticsPage.rdlc"));
                if (xmlDoc != null)
                {
                    UpdateLanguageTagInRDLC(xmlDoc);
                    LocalizeStatisticsPage(xmlDoc);
                    // GetOverAllParameters loads one period's values into
                    // _statistics.LandenexBpReportStatistics, and each later call overwrites them.
                    // Each period's textboxes must therefore be written right after its own call
                    // and before the next one.
                    _statistics.GetOverAllParameters(StatisticType.OverAll);
                    ModifyRdlc(ref xmlDoc, "Textbox",
                               "txtOverAllPeriod",
                               "Value",
                               _statistics.LandenexBpReportStatistics.Header);
                    ModifyRdlc(ref xmlDoc, "Textbox",
                               "txtOverAllBPLoad",
                               "Value",
                               _statistics.LandenexBpReportStatistics.BpLoad);
                    ModifyRdlc(ref xmlDoc, "Textbox",
                               "txtOverAllAsleepDip",
                               "Value",
                               _statistics.LandenexBpReportStatistics.AsleepDip);
                    // AASI, morning surge and smoothness index are written only for the overall
                    // period.
                    ModifyRdlc(ref xmlDoc, "Textbox",
                               "txtOverAllAASI",
                               "Value",
                               _statistics.LandenexBpReportStatistics.AASI);
                    ModifyRdlc(ref xmlDoc, "Textbox",
                               "txtOverAllMorningSurge",
                               "Value",
                               _statistics.LandenexBpReportStatistics.MorningSurge);
                    ModifyRdlc(ref xmlDoc, "Textbox",
                               "txtOverAllSI",
                               "Value",
                               _statistics.LandenexBpReportStatistics.SmoothnessIndex);

                    // The awake and asleep periods get only header, BP load and asleep dip.
                    _statistics.GetOverAllParameters(StatisticType.Awake);
                    ModifyRdlc(ref xmlDoc, "Textbox",
                               "txtAwake",
                               "Value",
                               _statistics.LandenexBpReportStatistics.Header);
                    ModifyRdlc(ref xmlDoc, "Textbox",
                               "txtAwakeBPLoad",
                               "Value",
                               _statistics.LandenexBpReportStatistics.BpLoad);
                    ModifyRdlc(ref xmlDoc, "Textbox",
                               "txtAwakeAsleepDip",
                               "Value",
                               _statistics.LandenexBpReportStatistics.AsleepDip); 
                   
                    _statistics.GetOverAllParameters(StatisticType.Asleep);
                    ModifyRdlc(ref xmlDoc, "Textbox",
                               "txtAsleepPeriod",
                               "Value",
                               _statistics.LandenexBpReportStatistics.Header);
                    ModifyRdlc(ref xmlDoc, "Textbox",
                               "txtAsleepBPLoad",
                               "Value",
                               _statistics.LandenexBpReportStatistics.BpLoad);
                    ModifyRdlc(ref xmlDoc, "Textbox",
                               "txtAsleepDip",
                               "Value",
                               _statistics.LandenexBpReportStatistics.AsleepDip);

                    // With white-coat analysis on, its values are written; otherwise the whole
                    // rectStatisticsWhiteCoat rectangle is removed from the layout.
                    if (LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.IsWhiteCoatAnalysis)
                    {
                        _statistics.GetOverAllParameters(StatisticType.WhiteCoat);
                        // A null header is written as an empty string.
                        string strHeader = string.IsNullOrEmpty(_statistics.LandenexBpReportStatistics.Header) ? string.Empty : _statistics.LandenexBpReportStatistics.Header;
                        ModifyRdlc(ref xmlDoc, "Textbox",
                                   "txtWhiteCoatPeriod",
                                   "Value",
                                   strHeader);
                        ModifyRdlc(ref xmlDoc, "Textbox",
                                   "txtWhiteCoatBPLoad",
                                   "Value",
                                   _statistics.LandenexBpReportStatistics.BpLoad);
                        ModifyRdlc(ref xmlDoc, "Textbox",
                                   "txtWhiteCoatASleepDip",
                                   "Value",
                                   _statistics.LandenexBpReportStatistics.AsleepDip);
                    }
                    else
                        RemoveNodeFromXMLDocument(ref xmlDoc, "Rectangle",
                                                  "rectStatisticsWhiteCoat");

                    // When the AASI feature is off, the AASI label and value textbox are both
                    // removed, and the value written for it above goes with them.
                    if(!_configurationProvider.Features.AASI)
                    {
                        RemoveNodeFromXMLDocument(ref xmlDoc, "Textbox", "lblOverAllAASI");
                        RemoveNodeFromXMLDocument(ref xmlDoc, "Textbox", "txtOverAllAASI");
                    }

                    if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "zh")
                    {
                        AddFontsToRdlc(ref xmlDoc, "SimSun");
                    }
                    xmlDoc = ReplaceXmlTags(xmlDoc);

                    // Registered as 'StatisticsPage', which the SubreportProcessing handler also
                    // matches to add the four dsABPMStatistics sources.
                    using (var tr = new StringReader(xmlDoc.InnerXml))
                    {
                        _rptViewer.LocalReport.LoadSubreportDefinition("StatisticsPage", tr);
                    }
                    xmlDoc = null;
                }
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
        /// Deletes the first element of the given report-definition type whose Name attribute
        /// equals nodeName; if none matches, the document is left unchanged.
        /// </summary>
        private void RemoveNodeFromXMLDocument(ref XmlDocument xmlDocument, string nodeType, string nodeName)
        {
            // GetXmlSchema supplies the namespace manager through which the 'reportDefinition'
            // prefix in the query below is resolved.
            XmlNamespaceManager nsmgr = GetXmlSchema(xmlDocument);
            // Selects every element of that type anywhere in the document, at any depth.
            XmlNodeList xmlNodeList = xmlDocument.SelectNodes("//reportDefinition:" + nodeType, nsmgr);            
            // Only the loop is inside the try; errors from building the namespace manager or
            // running the query happen before it and are not wrapped.
            try
            {
                if (xmlNodeList != null)
                {
                    foreach (XmlNode node in xmlNodeList)
                    {

                        // The name comparison is exact and case-sensitive. An element of this type
                        // without a Name attribute throws here, and the catch below wraps that
                        // exception.
                        if (node.Attributes["Name"].Value.Equals(nodeName))
                        {
                            node.ParentNode.RemoveChild(node);
                            // Looping stops at the first match, so only one element is removed and
                            // iteration does not continue over the list after the document has
                            // changed.
                            break;
                        }

                    }
                }

            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Any exception other than a model exception is wrapped in
                // LANDENEXViewModelException; model exceptions are rethrown unchanged.
                throw new LANDENEXViewModelException(ex); 
            }
        }
    }
}
