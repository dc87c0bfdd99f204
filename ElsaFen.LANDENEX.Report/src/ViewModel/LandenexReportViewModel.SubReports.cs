/*
 * Builds the report viewer's subreport pages from the page flags of the current report format.
 * GenerateSubReport walks the pages in a fixed order. For each selected page that has data, it
 * loads that page's RDLC definition into the viewer's LocalReport, pushes a page parameter of
 * "false" and adds a display name to ReportPages; otherwise it pushes "true". Each page loader
 * runs one pipeline: load the RDLC XML, update its language tag, localize text boxes through
 * ModifyRdlc, add the SimSun font for Chinese, run ReplaceXmlTags, then pass InnerXml to
 * LoadSubreportDefinition. When several pages are selected, a section with no selected page before
 * it loses the PageBreak of its rectangle in the shared _xmlDocument, and the viewer is refreshed
 * once at the end.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Xml;
using Microsoft.Reporting.WinForms;
using ElsaFen.LANDENEX.ABPMStudy.Model;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.Configuration;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.DataComponents.ExceptionHandler;
using ElsaFen.LANDENEX.DataComponents.ExceptionHelper;
using ElsaFen.LANDENEX.DataComponents.Logger;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Helper.Constants;
using ElsaFen.LANDENEX.Helper.Enums.Privileges;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.Report.Interfaces;
using ElsaFen.LANDENEX.Report.Model;
using ElsaFen.LANDENEX.Report.Views;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using ElsaFen.LANDENEX.WindowLauncher;
using ElsaFen.LANDENEX.WindowLauncher.Helper.Interfaces;
using ElsaFen.LANDENEX.WindowLauncher.Helper.Model;

namespace ElsaFen.LANDENEX.Report.ViewModel
{
    /// <summary>
    /// This class contains UI event handler implementations for UI commands and events -
    /// Handles Report Viewer's UI commands/events and triggers model/back end methods for business operations
    /// eg. Print,Save as PDF,Save as RTF etc..
    /// </summary>
    /// <remarks>Class coded in .Net (C#)</remarks>
    public partial class LandenexReportViewModel : ViewModelBase, IDisposable
    {
        #region ==================> Localization <=======================
        /// <summary>
        /// Writes localized captions into the dosage response page definition, one ModifyRdlc call
        /// per text box, each paired with a default text. The document is passed by ref to every
        /// call, so each call sees whatever the previous call changed or replaced.
        /// </summary>
        private void LocalizeDoseResponsePage(XmlDocument xmlDosageResponsePage)
        {
            //localize the Dose response header text
            ModifyRdlc(ref xmlDosageResponsePage, "Textbox", "txtDosageResponseHeader_0", "Value",
                _localization.GetLocalizedValue("DR_Sequence", "Dosage Response Sequence:", typeof(Properties.Resources)));

            //localize the column name and unit
            ModifyRdlc(ref xmlDosageResponsePage, "Textbox", "lblDRStartTime_0", "Value",
                _localization.GetLocalizedValue("DR_Time", "Time :", typeof(Properties.Resources)));
            ModifyRdlc(ref xmlDosageResponsePage, "Textbox", "lblDRDuration_0", "Value",
                _localization.GetLocalizedValue("DR_Duration", "Duration :", typeof(Properties.Resources)));
            ModifyRdlc(ref xmlDosageResponsePage, "Textbox", "lblDRSamples_0", "Value",
                _localization.GetLocalizedValue("DR_Samples", "Samples :", typeof(Properties.Resources)));


            //Column header localization
            ModifyRdlc(ref xmlDosageResponsePage, "Textbox", "lblDSTSYS_1_0", "Value",
                _localization.GetLocalizedValue("SYS", "SYS", typeof(Properties.Resources)));
            ModifyRdlc(ref xmlDosageResponsePage, "Textbox", "lblDSTDIA_2_0", "Value",
                _localization.GetLocalizedValue("DIA", "DIA", typeof(Properties.Resources)));
            ModifyRdlc(ref xmlDosageResponsePage, "Textbox", "lblDSTCSYS_3_0", "Value",
                _localization.GetLocalizedValue("cSYS", "cSYS", typeof(Properties.Resources)));
            //For trend list
            ModifyRdlc(ref xmlDosageResponsePage, "Textbox", "lblDRTime_1_0", "Value",
                _localization.GetLocalizedValue("Time", "Time", typeof(Properties.Resources)));

            // Two-line column headers: the default literal already holds a real newline, but a
            // resource string may carry the two characters backslash and n. Replace turns those
            // into a real line break, so a resource text of SYS/DIA followed by a literal
            // backslash-n and (mmHg) renders as SYS/DIA above (mmHg).
            string value = _localization.GetLocalizedValue("BP_Parameter_SYS_DIA", "SYS/DIA \n (mmHg)", typeof(Properties.Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlDosageResponsePage, "Textbox", "lblDRSysDia_2_0", "Value", value);

            // The same escape handling repeats for each two-line header below; a header without
            // the escape sequence passes through Replace unchanged.
            value = _localization.GetLocalizedValue("BP_Parameter_HR", "HR \n (BPM)", typeof(Properties.Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlDosageResponsePage, "Textbox", "lblDRHR_3_0", "Value", value);

            value = _localization.GetLocalizedValue("BP_Parameter_MAP", "MAP \n (mmHg)", typeof(Properties.Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlDosageResponsePage, "Textbox", "lblDRMAP_4_0", "Value", value);

            value = _localization.GetLocalizedValue("BP_Parameter_cSYS_cDIA", "cSYS/cDIA \n (mmHg)", typeof(Properties.Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlDosageResponsePage, "Textbox", "lblDRCSysDia_5_0", "Value", value);

            value = _localization.GetLocalizedValue("BP_Parameter_cAIX", "cAIx \n (%)", typeof(Properties.Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlDosageResponsePage, "Textbox", "lblDRCAIX_6_0", "Value", value);

            value = _localization.GetLocalizedValue("BP_Parameter_cAIX75", "cAIx@75 \n (%)", typeof(Properties.Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlDosageResponsePage, "Textbox", "lblDRCAIX75_7_0", "Value", value);

            value = _localization.GetLocalizedValue("BP_Parameter_cAP", "cAP \n (mmHg)", typeof(Properties.Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlDosageResponsePage, "Textbox", "lblDRCAP_8_0", "Value", value);

            value = _localization.GetLocalizedValue("BP_Parameter_cPP", "cPP \n (mmHg)", typeof(Properties.Resources));
            value = value.Replace("\\n", "\n");
            ModifyRdlc(ref xmlDosageResponsePage, "Textbox", "lblDRCPP_9_0", "Value", value);

            // The comment column header is single-line, so no escape conversion is applied to it.
            ModifyRdlc(ref xmlDosageResponsePage, "Textbox", "lblDRComment_10_0", "Value",
                _localization.GetLocalizedValue("BP_Parameter_Comment", "Comment", typeof(Properties.Resources)));
        }
        #endregion
        #region -------->AASI Page SubReport Data<----------

        /// <summary>
        /// Loads the AASI page definition, localizes its title and BP type label, applies the AASI
        /// image step and registers the result as the AASIPage subreport. Unlike the hourly
        /// averages and data page loaders, it has no try/catch, so any exception reaches the caller
        /// unwrapped.
        /// </summary>
        private void SetAasiPageSubReportData()
        {
            //Loading AASI Page
            var rdlc = new XmlDocument();
            // XmlDocument.Load throws on a missing file or invalid XML rather than leaving the
            // document empty, so a failure here ends the method before anything is registered.
            rdlc.Load(GetReportFullPath("AASIPage.rdlc"));

            if (rdlc != null)
            {
                //update font language tag
                UpdateLanguageTagInRDLC(rdlc);

                //localization of aasi page 
                ModifyRdlc(ref rdlc, "Textbox", "lblAASITitle", "Value", _localization.GetLocalizedValue("A_A_S_I", "AASI", typeof(Properties.Resources)));
                ModifyRdlc(ref rdlc, "Textbox", "lblBPType", "Value", _localization.GetLocalizedValue("AASI_BP_Type", "BP Type :", typeof(Properties.Resources)));


                // Runs before ReplaceXmlTags and serialization, so whatever it changes in the
                // document is part of the definition handed to the viewer.
                SetAasiImage(ref rdlc);

                //Added to support Chinese Language
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "zh")
                {
                    // TwoLetterISOLanguageName is zh for both simplified and traditional Chinese
                    // cultures, so every Chinese UI culture gets the SimSun font added to the
                    // definition.
                    AddFontsToRdlc(ref rdlc, "SimSun");
                }

                // ReplaceXmlTags returns a document that takes the place of the local one. It runs
                // last so every earlier edit is included in the text it produces.
                rdlc = ReplaceXmlTags(rdlc);
                // InnerXml serializes the edited document to a string. The StringReader is
                // disposed right after LoadSubreportDefinition reads it under the name AASIPage,
                // the name by which the main report refers to this subreport.
                using (TextReader reader = new StringReader(rdlc.InnerXml))
                {
                    _rptViewer.LocalReport.LoadSubreportDefinition("AASIPage", reader);
                }
            }
        }

        #endregion
        #region -------->Hourly Averages SubReport Data<--------
        /// <summary>
        /// Runs the same load, localize and register pipeline as the AASI page, for the hourly
        /// averages page. LANDENEXModelException is rethrown with a bare throw so its stack trace
        /// is kept; every other exception is wrapped in LANDENEXViewModelException, so callers see
        /// one view-model failure type.
        /// </summary>
        private void SetHourlyAveragesSubReport()
        {
            try
            {
                //Loading Hourly Averages Page
                var rdlc = new XmlDocument();
                // Load throws on a missing or malformed file, and the catch below turns that into
                // LANDENEXViewModelException.
                rdlc.Load(GetReportFullPath("HourlyAveragesPage.rdlc"));
                if (rdlc != null)
                {
                    //update font language tag
                    UpdateLanguageTagInRDLC(rdlc);

                    //Localize Hourly Averages Page
                    LocalizeHourlyAveragePage(rdlc);

                    //set Hourly average image
                    SetHourlyAvgImage(ref rdlc);

                    //Added to support Chinese Language
                    if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "zh")
                    {
                        AddFontsToRdlc(ref rdlc, "SimSun");
                    }
                    // These two labels use their resource key as the default text, so a missing
                    // translation shows the key itself. They are set after the font step but still
                    // before ReplaceXmlTags, so they reach the serialized definition.
                    ModifyRdlc(ref rdlc, "Textbox", "lblInterpretiveSum3", "Value", _localization.GetLocalizedValue("Oscar2_ABP_Hourly_Averages", "Oscar2_ABP_Hourly_Averages", typeof(Properties.Resources)));
                    ModifyRdlc(ref rdlc, "Textbox", "lblInterpretiveSum4", "Value", _localization.GetLocalizedValue("Averaged_ABP_Data", "Averaged_ABP_Data", typeof(Properties.Resources)));
                    rdlc = this.ReplaceXmlTags(rdlc);
                    using (TextReader reader = new StringReader(rdlc.InnerXml))
                    {
                        _rptViewer.LocalReport.LoadSubreportDefinition("HourlyAveragesPage", reader);
                    }
                }
                // Clears the local reference only; the viewer has already read the definition from
                // the string.
                rdlc = null;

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

        #endregion

        #region -------->StudyComparison Page SubReport Data<--------
        /// <summary>
        /// Builds the study comparison subreport with the same pipeline. It has no exception
        /// wrapping, so load or edit failures propagate as thrown. It is called only from
        /// AddStudyComparisonPage once that method's data checks pass.
        /// </summary>
        private void SetStudyComparisonPageSubReportData()
        {
            //Loading Study Comparison Page
            var rdlc = new XmlDocument();
            rdlc.Load(GetReportFullPath("StudyComparisonPage.rdlc"));
            if (rdlc != null)
            {
                //update font language tag
                UpdateLanguageTagInRDLC(rdlc);

                //Localize study comparison page
                LocalizeStudyComparisonPage(rdlc);

                //set Hourly average comparision image
                SetHourlyAvgComparisionImage(ref rdlc);

                //Added to support Chinese Language
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "zh")
                {
                    AddFontsToRdlc(ref rdlc, "SimSun");
                }
                rdlc = this.ReplaceXmlTags(rdlc);
                using (TextReader reader = new StringReader(rdlc.InnerXml))
                {
                    // Registered as StudyComparisonPage, which must match the subreport name used
                    // in the main definition.
                    _rptViewer.LocalReport.LoadSubreportDefinition("StudyComparisonPage", reader);
                }
            }
        }

        #endregion
        /// <summary>
        /// Added to read the specified xml tag value from reportformat RDLC xml file.
        /// It reads the value from Textbox-> Paragraphs-> Paragraph-> TextRuns-> TextRun-> Value node
        /// Example : To read the value of "lblClassification3" this method can be called as fllows.
        /// ReadRDLC("TextBox", "lblClassification3", "Value")
        /// 
        /// </summary>
        /// <param name="objXmlDocument">XMLreport format file(eg. LandenexReportFormat1.rdlc)</param>
        /// <param name="strUniquelyIdentifiedParentTagName">Immediate parent tag name that holds the unique name</param>
        /// <param name="ParentTagID">The unique ID of a particular tag specified in the report format rdlc file</param>
        /// <param name="TagName">tagname whose value needs to be read</param>
        private string ReadRdlc(ref XmlDocument objXmlDocument, string strUniquelyIdentifiedParentTagName, string ParentTagID, string TagName)
        {
            // Stays empty when no matching element or tag is found, or when the walk throws before
            // a match.
            var returnValue = string.Empty;
            try
            {
                // The namespace manager maps the reportDefinition prefix used in the XPath below
                // to the document's namespace, so prefixed element names match.
                var nsmgr = GetXmlSchema(objXmlDocument);
                // Selects every element of the given type anywhere in the document, for example
                // all Textbox elements; the wanted one is picked by its first attribute below.
                var nodelist = objXmlDocument.SelectNodes("//reportDefinition:" + strUniquelyIdentifiedParentTagName, nsmgr);
                if (nodelist != null)
                {
                    foreach (XmlNode node in nodelist)
                    {
                        if (node.Attributes.Count > 0)
                        {

                            // Only the first attribute is compared, so the attribute holding the
                            // ID has to come first on the element.
                            if (node.Attributes[0].Value == ParentTagID)
                            {
                                // Search order under the matched element: direct children first,
                                // then grandchildren, then the inside of Paragraph elements. Trace
                                // for ReadRdlc("Textbox", "lblClassification3", "Value"): child
                                // Paragraphs is not Value but has children, its child Paragraph
                                // enters the TextRuns branch, the first TextRun holds Value, and
                                // that InnerText is returned.
                                int numChildNodes = node.ChildNodes.Count;
                                for (int childNode = 0; childNode < numChildNodes; childNode++)
                                {
                                    if (node.ChildNodes[childNode].Name == TagName)
                                    {
                                        returnValue = node.ChildNodes[childNode].InnerText;
                                        // A direct child named TagName stops the child loop, so no
                                        // later child can replace it.
                                        break;
                                    }
                                    else if (node.ChildNodes[childNode].HasChildNodes)//Read from child node
                                    {
                                        int numSubChildNode = node.ChildNodes[childNode].ChildNodes.Count;
                                        for (int subChildNode = 0; subChildNode < numSubChildNode; subChildNode++)
                                        {
                                            if (node.ChildNodes[childNode].ChildNodes[subChildNode].Name == TagName)
                                            {
                                                returnValue = node.ChildNodes[childNode].ChildNodes[subChildNode].InnerText;
                                                // Ends only the grandchild loop; the child loop goes
                                                // on, so a match under a later child replaces this
                                                // one.
                                                break;
                                            }//Read from TextRuns child node
                                            else if (node.ChildNodes[childNode].ChildNodes[subChildNode].Name == "Paragraph")
                                            {
                                                int numParagraphChild = node.ChildNodes[childNode].ChildNodes[subChildNode].ChildNodes.Count;
                                                for (int paragraphChildNode = 0; paragraphChildNode < numParagraphChild; paragraphChildNode++)
                                                {
                                                    // Inside TextRuns only the first TextRun is
                                                    // searched, so the first run's value is the result
                                                    // even when the paragraph has several runs.
                                                    if (node.ChildNodes[childNode].ChildNodes[subChildNode].ChildNodes[paragraphChildNode].Name == "TextRuns")
                                                    {
                                                        // Counts the children of the first TextRun, not the
                                                        // TextRun elements; the loop below indexes into
                                                        // those children.
                                                        int numTextRunsChild = node.ChildNodes[childNode].ChildNodes[subChildNode].ChildNodes[paragraphChildNode].ChildNodes[0].ChildNodes.Count;
                                                        for (int textRunsChildNode = 0; textRunsChildNode < numTextRunsChild; textRunsChildNode++)
                                                        {
                                                            // Reached when TagName names the run element itself,
                                                            // such as TextRun. On the first pass it returns the
                                                            // InnerText of the run's first child.
                                                            if (node.ChildNodes[childNode].ChildNodes[subChildNode].ChildNodes[paragraphChildNode].ChildNodes[0].Name == TagName)
                                                            {
                                                                returnValue = node.ChildNodes[childNode].ChildNodes[subChildNode].ChildNodes[paragraphChildNode].ChildNodes[0].ChildNodes[textRunsChildNode].InnerText;
                                                                break;
                                                            }
                                                            else if (node.ChildNodes[childNode].ChildNodes[subChildNode].ChildNodes[paragraphChildNode].ChildNodes[0].ChildNodes[textRunsChildNode].Name == TagName)
                                                            {
                                                                returnValue = node.ChildNodes[childNode].ChildNodes[subChildNode].ChildNodes[paragraphChildNode].ChildNodes[0].ChildNodes[textRunsChildNode].InnerText;
                                                                break;
                                                            }
                                                        }
                                                        // Leaves the paragraph's child loop once TextRuns is
                                                        // handled. The loop over Paragraph siblings
                                                        // continues, so with several paragraphs a later
                                                        // paragraph's value replaces an earlier one.
                                                        break;
                                                    }
                                                    else if (node.ChildNodes[childNode].ChildNodes[subChildNode].ChildNodes[paragraphChildNode].HasChildNodes)
                                                    {
                                                        // For any other paragraph child that has children,
                                                        // its direct children are checked for TagName.
                                                        int numTextRunsChild = node.ChildNodes[childNode].ChildNodes[subChildNode].ChildNodes[paragraphChildNode].ChildNodes.Count;
                                                        for (int textRunsChildNode = 0; textRunsChildNode < numTextRunsChild; textRunsChildNode++)
                                                        {
                                                            if (node.ChildNodes[childNode].ChildNodes[subChildNode].ChildNodes[paragraphChildNode].ChildNodes[textRunsChildNode].Name == TagName)
                                                            {
                                                                returnValue = node.ChildNodes[childNode].ChildNodes[subChildNode].ChildNodes[paragraphChildNode].ChildNodes[textRunsChildNode].InnerText;
                                                                break;
                                                            }
                                                        }
                                                    }//End of Read from TextRuns child node
                                                }//End of Paragraph
                                            }//End of read from subchild node
                                        }//End of subchild Node
                                    }//End of read from child node
                                }//End of child node
                            }
                        }
                        else if (node.Name == TagName)
                        {
                            // An element of the selected type with no attributes is accepted when
                            // its own name equals TagName, and its whole text is returned.
                            returnValue = node.InnerText;
                        }
                    }
                }
            }
            catch
            {
            }

            // Exceptions during the walk are swallowed above, so whatever was found before the
            // failure is kept. Any value that contains the text Not a valid case anywhere is then
            // returned as empty, so callers get no text for it.
            if (returnValue.Contains("Not a valid case"))
            {
                returnValue = string.Empty;
            }

            return returnValue;
        }

        /// <summary>
        /// Page order here decides both the order of names in ReportPages and which section counts
        /// as first for page breaks. Each page parameter is the inverse of inclusion: a shown page
        /// gets "false" and a skipped page gets "true". When the format is found, every page
        /// parameter is pushed exactly once on every path.
        /// </summary>
        private void GenerateSubReport()
        {
            #region -------->Validations<---------
            var currentReport = _reportFormatName;
            // Finds the format by exact name. When none matches, ReportPages stays empty, no page
            // parameters are pushed and only the refresh at the end runs.
            var currentReportFormat = LandenexConfiguration.Instance.LandenexReport.ReportFormatContainer.ReportCollection
                .FirstOrDefault(c => c.Name == currentReport);

            // Cleared before the checks so that regenerating the report does not repeat names from
            // an earlier run.
            ReportPages.Clear();
            if (currentReportFormat != null)
            {
                if (currentReportFormat.ReportPages.IsSummaryPage)
                {
                    SetSummarySubReport();
                    //so that the first summary page will not contain any page break
                    PushParameter(new ReportParameter("SummaryPageParam", "false"));
                    ReportPages.Add("Summary Page");
                }
                else
                {
                    PushParameter(new ReportParameter("SummaryPageParam", "true"));
                }
                if (currentReportFormat.ReportPages.IsPatientInfoPage)
                {
                    // A selected section drops the PageBreak of its rectangle in _xmlDocument only
                    // when multiple pages are selected and no page before it in this order is
                    // selected, so the first section carries no break. When the summary page is
                    // selected, no rectangle loses its break.
                    if (!currentReportFormat.ReportPages.IsSummaryPage && _multiplePagesSelected)
                    {
                        SetPageBreakInRectangle(ref _xmlDocument, "rectPatientInformation");
                    }
                    SetPatientInformationSubReport();
                    PushParameter(new ReportParameter("PatientInformationPageParam", "false"));
                    ReportPages.Add("Patient Information Page");
                }
                else
                {
                    PushParameter(new ReportParameter("PatientInformationPageParam", "true"));
                }
                if (currentReportFormat.ReportPages.IsStatisticsPage)
                {
                    // Example: a format with only Statistics and Histogram selected and
                    // _multiplePagesSelected true removes the break of rectStatisticsPage here. At
                    // the histogram check IsStatisticsPage is true, so rectHistogram keeps its
                    // break.
                    if (!currentReportFormat.ReportPages.IsSummaryPage && !currentReportFormat.ReportPages.IsPatientInfoPage &&
                        _multiplePagesSelected)
                    {
                        SetPageBreakInRectangle(ref _xmlDocument, "rectStatisticsPage");
                    }
                    SetStatisticsSubReport();
                    PushParameter(new ReportParameter("StatisticsPageParam", "false"));
                    ReportPages.Add("Statistics Page");
                    //this code will check whther additional time period etc.
                    if (!currentReportFormat.ReportPages.IsSummaryPage && !currentReportFormat.ReportPages.IsPatientInfoPage &&
                        _multiplePagesSelected)
                    {
                        // With statistics as the first section, the additional time period
                        // rectangle also loses its break, whether or not that page is shown.
                        SetPageBreakInRectangle(ref _xmlDocument, "rectAdditionalTimePage");
                    }
                    // The additional time period page is only considered inside the statistics
                    // branch and needs a non-null list with at least one period; otherwise it is
                    // hidden.
                    if (ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods != null &&
                        ABPStudyDataHelper.Instance.LANDENEXPatientProgram.AdditionalTimePeriods.Count > 0)
                    {
                        SetAdditionalTimePeriodReportData();
                        PushParameter(new ReportParameter("AdditionalTimePeriodPageParam", "false"));
                        ReportPages.Add("Additional Time Period Page");
                    }
                    else
                    {
                        PushParameter(new ReportParameter("AdditionalTimePeriodPageParam", "true"));
                    }
                }
                else
                {
                    PushParameter(new ReportParameter("StatisticsPageParam", "true"));
                    PushParameter(new ReportParameter("AdditionalTimePeriodPageParam", "true"));
                }
                if (currentReportFormat.ReportPages.IsTimeSliceStatisticsPage)
                {
                    // A selected time slice page with no slices is hidden. IsTimeSlicePageShown
                    // repeats this test for the later break conditions.
                    if (ABPStudyDataHelper.Instance.TimeSlices.Count > 0)
                    {
                        if (!currentReportFormat.ReportPages.IsSummaryPage && !currentReportFormat.ReportPages.IsPatientInfoPage
                        && !currentReportFormat.ReportPages.IsStatisticsPage && _multiplePagesSelected)
                        {
                            SetPageBreakInRectangle(ref _xmlDocument, "rectTimeSlice");
                        }
                        SetTimeSliceStatisticsSubReportData();
                        PushParameter(new ReportParameter("TimeSliceStatisticsPageParam", "false"));
                        ReportPages.Add("Time Slice Statistics Page");
                    }
                    else
                    {
                        PushParameter(new ReportParameter("TimeSliceStatisticsPageParam", "true"));
                    }
                }
                else
                {
                    PushParameter(new ReportParameter("TimeSliceStatisticsPageParam", "true"));
                }
                if (currentReportFormat.ReportPages.IsEditedDataPage)
                {
                    // Uses IsTimeSlicePageShown instead of the flag, so a time slice page that was
                    // selected but had no slices does not count as an earlier page. Example: Time
                    // Slice and Edited Data selected, zero slices, multiple pages: rectEditedData
                    // loses its break.
                    if ((!currentReportFormat.ReportPages.IsSummaryPage && !currentReportFormat.ReportPages.IsPatientInfoPage
                    && !currentReportFormat.ReportPages.IsStatisticsPage && !IsTimeSlicePageShown(currentReportFormat) &&
                         _multiplePagesSelected))
                    {
                        SetPageBreakInRectangle(ref _xmlDocument, "rectEditedData");
                    }
                    SetEditedDataSubReport();
                    PushParameter(new ReportParameter("EditedDataPageParam", "false"));
                    ReportPages.Add("Edited Data Page");
                }
                else
                {
                    PushParameter(new ReportParameter("EditedDataPageParam", "true"));
                }
                if (currentReportFormat.ReportPages.IsOmittedDataPage)
                {
                    // Omitted rows are read only when the page is selected; a null result or zero
                    // rows hides the page.
                    var omittedData = _landenexEditedBp.GetOmittedData();
                    if (omittedData != null && omittedData.Count() > 0)
                    {
                        if ((!currentReportFormat.ReportPages.IsSummaryPage && !currentReportFormat.ReportPages.IsPatientInfoPage
                        && !currentReportFormat.ReportPages.IsStatisticsPage && !IsTimeSlicePageShown(currentReportFormat)
                        && !currentReportFormat.ReportPages.IsEditedDataPage && _multiplePagesSelected))
                        {
                            SetPageBreakInRectangle(ref _xmlDocument, "rectOmittedData");
                        }
                        SetOmittedDataSubReport();
                        PushParameter(new ReportParameter("OmittedDataPageParam", "false"));
                        ReportPages.Add("Omitted Data Page");
                    }
                    else
                    {
                        PushParameter(new ReportParameter("OmittedDataPageParam", "true"));
                    }
                }
                else
                {
                    PushParameter(new ReportParameter("OmittedDataPageParam", "true"));
                }
                // The events marked page follows the edited data flag rather than a flag of its
                // own, so it is shown exactly when the edited data page is, and it never changes a
                // page break.
                if (currentReportFormat.ReportPages.IsEditedDataPage)
                {
                    SetEventsMarkedSubReport();
                    PushParameter(new ReportParameter("EventsMarkedPageParam", "false"));
                    ReportPages.Add("Events Marked Data Page");
                }
                else
                {
                    PushParameter(new ReportParameter("EventsMarkedPageParam", "true"));
                }
                if (currentReportFormat.ReportPages.IsDosageResponsePage)
                {
                    // Needs at least one dosage response sequence; a null or empty list hides the
                    // page.
                    if (ABPStudyDataHelper.Instance.DosageResponseSequences != null && ABPStudyDataHelper.Instance.DosageResponseSequences.Count > 0)
                    {
                        if ((!currentReportFormat.ReportPages.IsSummaryPage && !currentReportFormat.ReportPages.IsPatientInfoPage
                        && !currentReportFormat.ReportPages.IsStatisticsPage && !IsTimeSlicePageShown(currentReportFormat) &&
                             !currentReportFormat.ReportPages.IsEditedDataPage && !currentReportFormat.ReportPages.IsOmittedDataPage &&
                             _multiplePagesSelected))
                        {
                            SetPageBreakInRectangle(ref _xmlDocument, "rectDosageResponce");
                        }
                        SetDosageResponseSubReportData(null);
                        PushParameter(new ReportParameter("DosageResponsePageParam", "false"));
                        ReportPages.Add("Dosage Response Page");
                    }
                    else
                    {
                        PushParameter(new ReportParameter("DosageResponsePageParam", "true"));
                    }
                }
                else
                {
                    PushParameter(new ReportParameter("DosageResponsePageParam", "true"));
                }
                // The AASI page also depends on the IsAASI data option in configuration. With that
                // option off, the page is hidden even when the format selects it.
                if (currentReportFormat.ReportPages.IsAASIPage && LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.IsAASI)
                {
                    if ((!currentReportFormat.ReportPages.IsSummaryPage && !currentReportFormat.ReportPages.IsPatientInfoPage
                        && !currentReportFormat.ReportPages.IsStatisticsPage && !IsTimeSlicePageShown(currentReportFormat)
                        && !currentReportFormat.ReportPages.IsEditedDataPage && !currentReportFormat.ReportPages.IsOmittedDataPage
                        && !currentReportFormat.ReportPages.IsDosageResponsePage && _multiplePagesSelected))
                    {
                        SetPageBreakInRectangle(ref _xmlDocument, "rectAASI");
                    }
                    SetAasiPageSubReportData();
                    PushParameter(new ReportParameter("AASIPageParam", "false"));
                    ReportPages.Add("AASI Page");
                }
                else
                {
                    PushParameter(new ReportParameter("AASIPageParam", "true"));
                }

                if (currentReportFormat.ReportPages.IsBpLoadPage)
                {
                    if ((!currentReportFormat.ReportPages.IsSummaryPage && !currentReportFormat.ReportPages.IsPatientInfoPage
                        && !currentReportFormat.ReportPages.IsStatisticsPage && !IsTimeSlicePageShown(currentReportFormat)
                        && !currentReportFormat.ReportPages.IsEditedDataPage && !currentReportFormat.ReportPages.IsOmittedDataPage
                        && !currentReportFormat.ReportPages.IsDosageResponsePage && !currentReportFormat.ReportPages.IsAASIPage
                        && _multiplePagesSelected))
                    {
                        SetPageBreakInRectangle(ref _xmlDocument, "rectBPLoad");
                    }
                    SetBpLoadSubReportData();
                    PushParameter(new ReportParameter("BPLoadPageParam", "false"));
                    ReportPages.Add("BP Load Page");
                }
                else
                {
                    PushParameter(new ReportParameter("BPLoadPageParam", "true"));
                }

                if (currentReportFormat.ReportPages.IsHourlyAvgPage)
                {
                    if ((!currentReportFormat.ReportPages.IsSummaryPage && !currentReportFormat.ReportPages.IsPatientInfoPage
                        && !currentReportFormat.ReportPages.IsStatisticsPage && !IsTimeSlicePageShown(currentReportFormat)
                        && !currentReportFormat.ReportPages.IsEditedDataPage && !currentReportFormat.ReportPages.IsOmittedDataPage
                        && !currentReportFormat.ReportPages.IsDosageResponsePage && !currentReportFormat.ReportPages.IsAASIPage
                        && !currentReportFormat.ReportPages.IsBpLoadPage && _multiplePagesSelected))
                    {
                        SetPageBreakInRectangle(ref _xmlDocument, "rectHourlyAvgPage");
                    }
                    SetHourlyAveragesSubReport();
                    PushParameter(new ReportParameter("HourlyAvgPageParam", "false"));
                    ReportPages.Add("Hourly Average Page");
                }
                else
                {
                    PushParameter(new ReportParameter("HourlyAvgPageParam", "true"));
                }
                if (currentReportFormat.ReportPages.IsStudyComparisionPage)
                {
                    // The study comparison helper pushes its own parameter value on every path, so
                    // nothing more is pushed here when the page is selected.
                    AddStudyComparisonPage(currentReportFormat);
                }
                else
                {
                    PushParameter(new ReportParameter("StudyComparisonPageParam", "true"));
                }

                if (currentReportFormat.ReportPages.IsHistogramPage)
                {
                    if ((!currentReportFormat.ReportPages.IsSummaryPage && !currentReportFormat.ReportPages.IsPatientInfoPage
                        && !currentReportFormat.ReportPages.IsStatisticsPage && !IsTimeSlicePageShown(currentReportFormat)
                        && !currentReportFormat.ReportPages.IsEditedDataPage && !currentReportFormat.ReportPages.IsOmittedDataPage
                        && !currentReportFormat.ReportPages.IsDosageResponsePage && !currentReportFormat.ReportPages.IsAASIPage
                        && !currentReportFormat.ReportPages.IsBpLoadPage && !currentReportFormat.ReportPages.IsHourlyAvgPage && !currentReportFormat.ReportPages.IsStudyComparisionPage
                        && _multiplePagesSelected))
                    {
                        SetPageBreakInRectangle(ref _xmlDocument, "rectHistogram");
                    }
                    SetHistogramSubReportData();
                    PushParameter(new ReportParameter("HistogramPageParam", "false"));
                    ReportPages.Add("Histogram Page");
                }
                else
                {
                    PushParameter(new ReportParameter("HistogramPageParam", "true"));
                }
                if (currentReportFormat.ReportPages.IsMonitorConfigurationPage)
                {
                    // The monitor configuration page is added whenever it is selected, with no
                    // data check and no page break change.
                    SetMonitorSystemConfigurationSubReport();
                    PushParameter(new ReportParameter("MonitorConfigPageParam", "false"));
                    ReportPages.Add("Monitor Configuration Page");
                }
                else
                {
                    PushParameter(new ReportParameter("MonitorConfigPageParam", "true"));
                }
            }
            #endregion
            // Refresh runs after all subreport definitions and parameters are set, so the viewer
            // renders with them. It also runs when no format was found.
            _rptViewer.LocalReport.Refresh();

        }

        /// <summary>
        /// The time-slice page is shown only when it is chosen and the study has time slices.
        /// </summary>
        private static bool IsTimeSlicePageShown(ReportDataCollection currentReportFormat)
        {
            return currentReportFormat.ReportPages.IsTimeSliceStatisticsPage && ABPStudyDataHelper.Instance.TimeSlices.Count > 0;
        }

        #region --------------> Add subreport to parent report records <-------------
        /// <summary>
        /// Shows the study comparison page only when the hourly average view model exists, its list
        /// holds at least one entry and its graph type is AverageCompare or ThreeMonth. The return
        /// after a successful add skips the final "true" push, and every failed check falls through
        /// to it, so the parameter is pushed once either way.
        /// </summary>
        private void AddStudyComparisonPage(ReportDataCollection currentReportFormat)
        {
            if (_hourlyAverageViewModel != null)
            {
                if (_hourlyAverageViewModel.HourlyAverageList != null && _hourlyAverageViewModel.HourlyAverageList.Count > 0)
                {
                    if (_hourlyAverageViewModel.HourlyGraphType == HAGraphType.AverageCompare || _hourlyAverageViewModel.HourlyGraphType == HAGraphType.ThreeMonth)
                    {
                        if ((!currentReportFormat.ReportPages.IsSummaryPage && !currentReportFormat.ReportPages.IsPatientInfoPage
                        && !currentReportFormat.ReportPages.IsStatisticsPage && !IsTimeSlicePageShown(currentReportFormat)
                        && !currentReportFormat.ReportPages.IsEditedDataPage && !currentReportFormat.ReportPages.IsOmittedDataPage
                        && !currentReportFormat.ReportPages.IsDosageResponsePage && !currentReportFormat.ReportPages.IsAASIPage
                        && !currentReportFormat.ReportPages.IsBpLoadPage && !currentReportFormat.ReportPages.IsHourlyAvgPage
                        && _multiplePagesSelected))
                        {
                            SetPageBreakInRectangle(ref _xmlDocument, "rectStudyComparison");
                        }
                        SetStudyComparisonPageSubReportData();
                        PushParameter(new ReportParameter("StudyComparisonPageParam", "false"));
                        ReportPages.Add("StudyComparison Page");
                        return;
                    }
                }
            }
            PushParameter(new ReportParameter("StudyComparisonPageParam", "true"));

        }
        #endregion
        /// <summary>
        /// Raises the close event with a null sender. Model exceptions pass through unchanged and
        /// anything else is wrapped in LANDENEXViewModelException, the same policy as the page
        /// loaders.
        /// </summary>
        private void ExecuteCancelCommand()
        {
            try
            {
                RaiseClose(null, new EventArgs());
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
        /// Removes the PageBreak element from the rectangle with the given name
        /// </summary>
        /// <param name="xmlEditedDataPage">report definition to modify</param>
        /// <param name="sectionName">name of the rectangle</param>
        private void SetPageBreakInRectangle(ref XmlDocument xmlEditedDataPage, string sectionName)
        {
            // Scans every Rectangle under the body's report items. Each rectangle is expected to
            // carry a Name attribute, since without one the indexer yields null and the Value
            // access throws.
            var nsmgr = GetXmlSchema(xmlEditedDataPage);
            foreach (XmlNode node in xmlEditedDataPage.SelectNodes("//reportDefinition:Body//reportDefinition:ReportItems//reportDefinition:Rectangle", nsmgr))
            {
                // Names are compared after ToLower, so rectAASI matches RectAasi. Every rectangle
                // with a matching name is processed, not only the first.
                if (node.Attributes["Name"].Value.ToLower() == sectionName.ToLower())
                {
                    foreach (XmlNode subNode in node.ChildNodes)
                    {
                        // Only the first PageBreak child is removed. The break is required because
                        // removing a node changes ChildNodes while it is being enumerated.
                        if (subNode.Name.ToLower() == "pagebreak")
                        {
                            subNode.ParentNode.RemoveChild(subNode);
                            break;
                        }
                    }
                }
            }
        }
        #region -------->Edited Data SubReport Data<---------
        /// <summary>
        /// Builds the edited data page with the common pipeline plus the Reviewed_ABP_Data label,
        /// and registers it as EditedDataPage. Exceptions follow the same rethrow-or-wrap policy as
        /// the hourly averages loader.
        /// </summary>
        private void SetEditedDataSubReport()
        {
            try
            {
                var rdlc = new XmlDocument();
                rdlc.Load(GetReportFullPath("EditedDataPage.rdlc"));
                if (rdlc != null)
                {
                    //update font language tag
                    UpdateLanguageTagInRDLC(rdlc);

                    //Localize Edited data pRage
                    LocalizeReviewedDataPage(rdlc);

                    //Added to support Chinese Language
                    if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "zh")
                    {
                        AddFontsToRdlc(ref rdlc, "SimSun");
                    }
                    //localize Reviewed ABCP Data here
                    ModifyRdlc(ref rdlc, "Textbox", "lblInterpretiveSum2", "Value", _localization.GetLocalizedValue("Reviewed_ABP_Data", "Reviewed_ABP_Data", typeof(Properties.Resources)));
                    
                    rdlc = this.ReplaceXmlTags(rdlc);
                    using (TextReader reader = new StringReader(rdlc.InnerXml))
                    {
                        _rptViewer.LocalReport.LoadSubreportDefinition("EditedDataPage", reader);
                    }
                }
                rdlc = null;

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
        #endregion

        #region -------->Omitted Data SubReport Data<---------
        /// <summary>
        /// Builds the omitted data page, sets lblInterpretiveSum3 from Omitted_ABP_Data with the
        /// key doubling as default text, and registers it as OmittedDataPage.
        /// </summary>
        private void SetOmittedDataSubReport()
        {
            try
            {
                var rdlc = new XmlDocument();
                rdlc.Load(GetReportFullPath("OmittedDataPage.rdlc"));
                if (rdlc != null)
                {
                    //update font language tag
                    UpdateLanguageTagInRDLC(rdlc);

                    //Localize omitted Data Page
                    LocalizeOmittedDataPage(rdlc);

                    //Added to support Chinese Language
                    if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "zh")
                    {
                        AddFontsToRdlc(ref rdlc, "SimSun");
                    }
                    //localize Omitted ABP Data here
                    ModifyRdlc(ref rdlc, "Textbox", "lblInterpretiveSum3", "Value", _localization.GetLocalizedValue("Omitted_ABP_Data", "Omitted_ABP_Data", typeof(Properties.Resources)));
                    rdlc = this.ReplaceXmlTags(rdlc);
                    using (TextReader reader = new StringReader(rdlc.InnerXml))
                    {
                        _rptViewer.LocalReport.LoadSubreportDefinition("OmittedDataPage", reader);
                    }

                }
                rdlc = null;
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
        #endregion
        #region -------->Events Marked SubReport Data<---------
        /// <summary>
        /// Builds the events marked page from EventsMarked.rdlc but registers it as
        /// EventsMarkedPage. The registered name, not the file name, is what has to match the
        /// subreport in the main definition.
        /// </summary>
        private void SetEventsMarkedSubReport()
        {
            try
            {
                var rdlc = new XmlDocument();
                rdlc.Load(GetReportFullPath("EventsMarked.rdlc"));
                if (rdlc != null)
                {
                    //update font language tag
                    UpdateLanguageTagInRDLC(rdlc);

                    //Localize Events Reviewed Data Page
                    LocalizeEventsMarkedPage(rdlc);

                    //Added to support Chinese Language
                    if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "zh")
                    {
                        AddFontsToRdlc(ref rdlc, "SimSun");
                    }
                    rdlc = this.ReplaceXmlTags(rdlc);
                    using (TextReader reader = new StringReader(rdlc.InnerXml))
                    {
                        _rptViewer.LocalReport.LoadSubreportDefinition("EventsMarkedPage", reader);
                    }
                }
                rdlc = null;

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
        #endregion
    }
}
