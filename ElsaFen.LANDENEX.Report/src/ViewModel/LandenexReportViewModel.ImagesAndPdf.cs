/*
 * Builds chart images and text values for RDLC report definitions held as XmlDocument objects, and
 * renders finished reports to PDF files. Each image method draws a TeeChart through a graph helper
 * or view model, exports it as a bitmap into a MemoryStream, turns the bytes into Base64 with
 * MemoryToBase64 and writes that text into the first ImageData element of the definition.
 * ModifyRdlc, AddFontsToRdlc, SetVisibility and UpdateLanguageTagInRDLC edit other parts of the
 * definition XML in place. TryGenerateReport renders the PDF bytes through a WinForms
 * ReportViewer, and the bytes are written either to a path chosen in a save dialog or to a given
 * path through CreatePdfFile. The methods read shared state from the configuration singleton,
 * ABPStudyDataHelper and the overview-graph and hourly-average view model fields.
 */
using System;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml;
using Microsoft.Reporting.WinForms;
using ReportViewer = Microsoft.Reporting.WinForms.ReportViewer;
using ReadingsCategory = ElsaFen.LANDENEX.Helper.ReadingsCategory;
using OtherSettings = ElsaFen.LANDENEX.Helper.OtherSettings;
using ElsaFen.LANDENEX.ABPMStudy;
using ElsaFen.LANDENEX.ABPMStudy.View;
using System.Windows;
using System.Windows.Media;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.AppConfig;
using System.Windows.Forms;
using ElsaFen.LANDENEX.Converter;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Wrappers;
using ElsaFen.LANDENEX.ABPMStudy.Extensions;
using Steema.TeeChart.WPF;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.Report.Properties;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.Report.ViewModel
{
    public partial class LandenexReportViewModel : ViewModelBase, IDisposable
    {
        #region Private Method
        #region DataBinding

        /// <summary>
        /// Draws the overview graph at the scale and graph type chosen in the report configuration
        /// and stores it as Base64 in the first ImageData element of xmlSummary. The Whole scale
        /// exports the main view model's stored chart. Every other scale draws a fresh chart and
        /// clamps its time axis through CalculateXMinAndXMax.
        /// </summary>
        private void SetSummaryImage(ref XmlDocument xmlSummary)
        {
           
            try
            {
                LandenexChart landenexChart = null;
                ABPDataTabOverviewGraphViewModel chartViewModel = null;
                // This chart is configured for export at 700 by 325 pixels with no legend. In the
                // Whole branch it is replaced by the stored chart, so those export settings do not
                // carry over to it.
                TChart newChart = new TChart { Aspect = { View3D = false } };
                newChart.Zoom.Allow = true;
                newChart.Panning.Allow = ScrollModes.Both;
                newChart.Panel.Gradient.Visible = false;
                newChart.Panel.Color = Colors.White;
                newChart.Walls.Back.Visible = false;

                string result = string.Empty;
                Helper.OverviewGraphType selectedOverviewGraphType = LandenexConfiguration.Instance.LandenexReport.ReportDetailContainer.SelectedOverviewGraphType;
                Helper.OverviewGraphScale selectedOverviewGraphScale = LandenexConfiguration.Instance.LandenexReport.ReportDetailContainer.SelectedOverviewGraphScale;

                MemoryStream imageStream = new MemoryStream();

                newChart.Export.Image.Bitmap.Width = 700;
                newChart.Export.Image.Bitmap.Height = 325;
                newChart.Legend.Visible = false;

                if (selectedOverviewGraphScale == Helper.OverviewGraphScale.Whole)
                {
                    // The stored chart is switched to the graph type selected for the report only
                    // for the export. It is then switched back to the main view model's own
                    // ChartType, so the chart that view model keeps is left showing its previous
                    // type.
                    newChart = _mainABPDataTabOverviewGraphViewModel.ChartMemento;
                    newChart.ToggleDisplay(selectedOverviewGraphType);
                    newChart.Export.Image.Bitmap.Save(imageStream);
                    newChart.ToggleDisplay(_mainABPDataTabOverviewGraphViewModel.ChartType);
                }
                else
                {
                    // Both reuses the main overview view model directly. Sbp and Dbp each get a
                    // temporary view model that loads its own data for the single graph type and
                    // is disposed right after drawing.
                    if (selectedOverviewGraphType == Helper.OverviewGraphType.Both)
                    {
                        landenexChart = new LandenexChart(_mainABPDataTabOverviewGraphViewModel);
                    }
                    else
                    {
                        chartViewModel = new ABPDataTabOverviewGraphViewModel(false, null);

                        if (selectedOverviewGraphType == Helper.OverviewGraphType.Sbp)
                        {
                            chartViewModel.ChartType = Helper.GraphType.Sbp;
                        }
                        else if (selectedOverviewGraphType == Helper.OverviewGraphType.Dbp)
                        {
                            chartViewModel.ChartType = Helper.GraphType.Dbp;
                        }
                        chartViewModel.LoadData();
                        landenexChart = new LandenexChart(chartViewModel);
                    }
                    // The axis range is applied after RefreshChart, so the min and max from
                    // CalculateXMinAndXMax are the last values set on the bottom axis before the
                    // bitmap is saved.
                    landenexChart.RefreshChart(true, newChart);
                    landenexChart = null;
                    if (chartViewModel != null)
                    {
                        chartViewModel.Dispose();
                        chartViewModel = null;
                    }
                    CalculateXMinAndXMax(newChart);
                    newChart.Export.Image.Bitmap.Save(imageStream);
                }
                // Only a non-empty Base64 string is written. Only the first ImageData element in
                // document order receives it, so any later ImageData elements keep their previous
                // content.
                result = MemoryToBase64(imageStream);
                imageStream.Close();
                imageStream.Dispose();
                imageStream = null;

                XmlNodeList xmlSummaryImageList = xmlSummary.GetElementsByTagName("ImageData");
                if (xmlSummaryImageList != null && xmlSummaryImageList.Count > 0)
                {
                    if (!string.IsNullOrEmpty(result))
                        xmlSummaryImageList[0].InnerXml = result;
                }
            }
            catch (LANDENEXModelException)
            {

                // LANDENEXModelException passes through unchanged, and any other exception is
                // wrapped in LANDENEXViewModelException. The other methods in this file that use
                // the same pair of handlers behave the same way.
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }

        /// <summary>
        /// Sets the bottom axis of chart to a time window that starts at the earliest BP reading.
        /// The window runs to the latest reading for the All scale, or to the start plus 12, 24 or
        /// 48 hours. Values are OLE Automation dates, in days, so 12 hours adds 0.5: a first
        /// reading at OADate 45000.25 (06:00) gives a max of 45000.75 (18:00).
        /// </summary>
        private void CalculateXMinAndXMax(TChart chart)
        {
            // Min() over DateTime values throws InvalidOperationException when BPData is empty,
            // and inside SetSummaryImage that exception is wrapped as a view model exception.
            double _dateTimeMinOLE = (from p in ABPStudyDataHelper.Instance.BPData
                                      select p.ReadingDateTime).Min().ToOADate();
            // A scale that matches none of the cases below leaves the maximum at NaN when it is
            // passed to SetMinMax.
            double _dateTimeMaxOLE = double.NaN;

            switch (LandenexConfiguration.Instance.LandenexReport.ReportDetailContainer.SelectedOverviewGraphScale)
            {
                case Helper.OverviewGraphScale.All:
                    {
                        DateTime maxDateTime = (from p in ABPStudyDataHelper.Instance.BPData
                                                select p.ReadingDateTime).Max();
                        _dateTimeMaxOLE = maxDateTime.ToOADate();
                        break;
                    }
                case Helper.OverviewGraphScale.TwelveHours:
                    {
                        DateTime dateTimeTemp = DateTime.FromOADate(_dateTimeMinOLE);
                        dateTimeTemp = dateTimeTemp.AddHours(12);
                        _dateTimeMaxOLE = dateTimeTemp.ToOADate();
                    }
                    break;

                case Helper.OverviewGraphScale.TwentyFourHours:
                    {
                        DateTime dateTimeTemp = DateTime.FromOADate(_dateTimeMinOLE);
                        dateTimeTemp = dateTimeTemp.AddHours(24);
                        _dateTimeMaxOLE = dateTimeTemp.ToOADate();
                    }
                    break;

                case Helper.OverviewGraphScale.FourtyEightHours:
                    {
                        DateTime dateTimeTemp = DateTime.FromOADate(_dateTimeMinOLE);
                        dateTimeTemp = dateTimeTemp.AddHours(48);
                        _dateTimeMaxOLE = dateTimeTemp.ToOADate();
                    }
                    break;
            }
            chart.Axes.Bottom.SetMinMax(_dateTimeMinOLE, _dateTimeMaxOLE);
        }

        /// <summary>
        /// Draws the AASI graph for either central or brachial data into a 700 by 380 bitmap and
        /// stores it in the first ImageData element. It then copies the AASI figures computed by
        /// the graph view model into named Textbox elements of the same definition.
        /// </summary>
        private void SetAasiImage(ref XmlDocument xmlSummary)
        {
            try
            {
                TChart newChart = new TChart { Aspect = { View3D = false } };
                newChart.Legend.Visible = false;
                newChart.Zoom.Allow = false;

                // The central-data choice is read from a static property of
                // ABPMainDisplayViewModel, so the report uses whatever the main display currently
                // has selected.
                var isCentralDataSelected = ABPMainDisplayViewModel.IsCentralAasiGraphSelected;
                AASIGraphViewModel obj = new AASIGraphViewModel
                {
                    IsCentralData = isCentralDataSelected
                };
                AasiGraphHelper AASIGraphHelper = new AasiGraphHelper(newChart, obj);
                AASIGraphHelper.InitializeGraph();

                MemoryStream imageStream = new MemoryStream();

                newChart.Export.Image.Bitmap.Width = 700;
                newChart.Export.Image.Bitmap.Height = 380;
                newChart.Legend.Visible = false;
                newChart.Export.Image.Bitmap.Save(imageStream);

                string result = MemoryToBase64(imageStream);

                XmlNodeList xmlSummaryImageList = xmlSummary.GetElementsByTagName("ImageData");
                if (xmlSummaryImageList != null && xmlSummaryImageList.Count > 0)
                {
                    if (!string.IsNullOrEmpty(result))
                        xmlSummaryImageList[0].InnerXml = result;
                }
                imageStream.Close();
                imageStream.Dispose();
                imageStream = null;

                // The chart is cleared only after its bitmap has been saved, so this does not
                // affect the exported image.
                newChart.Series.RemoveAllSeries();
                newChart.Series.Clear();
                newChart.Axes.Bottom.Labels.Items.Clear();

                // Data binding labels in ReadingSummary report
                ModifyRdlc(ref xmlSummary, "Textbox", "valueAASI", "Value", obj.AASIValue);
                ModifyRdlc(ref xmlSummary, "Textbox", "valueY", "Value", obj.CalcY);
                ModifyRdlc(ref xmlSummary, "Textbox", "valueX", "Value", obj.CalcX);
                ModifyRdlc(ref xmlSummary, "Textbox", "valueCC", "Value", obj.CorrelationCoefficient);
                ModifyRdlc(ref xmlSummary, "Textbox", "valueAvg", "Value", obj.Average);

                // IsBpData is checked first. If neither flag is set, the valueBPType textbox keeps
                // the text it already has in the definition.
                if (obj.IsBpData)
                {
                    ModifyRdlc(ref xmlSummary, "Textbox", "valueBPType", "Value", _localization.GetLocalizedValue("BP_Type_Brachial", "Brachial BP", typeof(Resources)));
                }
                else if (obj.IsCentralData)
                {
                    ModifyRdlc(ref xmlSummary, "Textbox", "valueBPType", "Value", _localization.GetLocalizedValue("BP_Type_Central", "Central BP", typeof(Resources)));
                }

                AASIGraphHelper.Dispose();
                obj.Dispose();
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
        /// Draws the standard 15-minute hourly-average graph with its bands from
        /// _hourlyAverageViewModel into a 700 by 325 bitmap and stores it in the first ImageData
        /// element.
        /// </summary>
        private void SetHourlyAvgImage(ref XmlDocument xmlSummary)
        {
            try
            {
                TChart newChart = new TChart { Aspect = { View3D = false } };
                newChart.Legend.Visible = false;
                newChart.Zoom.Allow = false;

                HourlyAverageGraphHelper hourlyAvgGraphHelper = new HourlyAverageGraphHelper(newChart, _hourlyAverageViewModel);

                // Refresh selects the graph type, and DrawBands runs after it so the bands are
                // part of the exported bitmap.
                hourlyAvgGraphHelper.Refresh(HAGraphType.Std15MinAvg);
                hourlyAvgGraphHelper.DrawBands();

                MemoryStream imageStream = new MemoryStream();

                newChart.Export.Image.Bitmap.Width = 700;
                newChart.Export.Image.Bitmap.Height = 325;
                newChart.Legend.Visible = false;
                newChart.Export.Image.Bitmap.Save(imageStream);

                string result = MemoryToBase64(imageStream);
                imageStream.Close();
                imageStream.Dispose();
                imageStream = null;

                newChart.Series.RemoveAllSeries();
                newChart.Series.Clear();
                newChart.Axes.Bottom.Labels.Items.Clear();

                XmlNodeList xmlSummaryImageList = xmlSummary.GetElementsByTagName("ImageData");
                if (xmlSummaryImageList != null && xmlSummaryImageList.Count > 0)
                {
                    if (!string.IsNullOrEmpty(result))
                        xmlSummaryImageList[0].InnerXml = result;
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
        /// Draws the hourly-average comparison graph into a 700 by 325 bitmap and stores it in the
        /// first ImageData element. When _hourlyAverageViewModel is null, nothing is drawn and
        /// xmlSummary is left unchanged.
        /// </summary>
        private void SetHourlyAvgComparisionImage(ref XmlDocument xmlSummary)
        {
            try
            {
                if (_hourlyAverageViewModel != null)
                {
                    TChart newChart = new TChart { Aspect = { View3D = false } };
                    newChart.Legend.Visible = false;
                    newChart.Zoom.Allow = false;

                    HourlyAverageGraphHelper hourlyAvgGraphHelper = new HourlyAverageGraphHelper(newChart, _hourlyAverageViewModel);

                    // BothStudiesSelected takes priority over DifferenceSelected. If neither is
                    // set, Refresh is not called and only the bands are drawn before export.
                    if (_hourlyAverageViewModel.BothStudiesSelected)
                    {
                        hourlyAvgGraphHelper.Refresh(HAGraphType.TwoReadings);
                    }
                    else if (_hourlyAverageViewModel.DifferenceSelected)
                    {
                        hourlyAvgGraphHelper.Refresh(HAGraphType.Diff);
                    }

                    // draw band
                    hourlyAvgGraphHelper.DrawBands();

                    MemoryStream imageStream = new MemoryStream();

                    newChart.Export.Image.Bitmap.Width = 700;
                    newChart.Export.Image.Bitmap.Height = 325;
                    newChart.Legend.Visible = false;
                    newChart.Export.Image.Bitmap.Save(imageStream);

                    string result = MemoryToBase64(imageStream);
                    imageStream.Close();
                    imageStream.Dispose();
                    imageStream = null;

                    newChart.Series.RemoveAllSeries();
                    newChart.Series.Clear();
                    newChart.Axes.Bottom.Labels.Items.Clear();

                    XmlNodeList xmlSummaryImageList = xmlSummary.GetElementsByTagName("ImageData");
                    if (xmlSummaryImageList != null && xmlSummaryImageList.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(result))
                            xmlSummaryImageList[0].InnerXml = result;
                    }
                    hourlyAvgGraphHelper = null;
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
        /// Returns the entire content of imageStream as a Base64 string, whatever the stream's
        /// current position. For example, 3 bytes become 4 Base64 characters and 700 bytes become
        /// 936.
        /// </summary>
        private string MemoryToBase64(MemoryStream imageStream)
        {
            string result;
            try
            {
                //To convert Memory Stream to BASE64 String
                byte[] imageContent = new byte[imageStream.Length];
                // Saving a bitmap leaves the position at the end of the stream, so the stream is
                // rewound before the read. Without this, Read would return no bytes.
                imageStream.Seek(0, SeekOrigin.Begin);
                // The cast to int limits this to streams shorter than int.MaxValue bytes, which
                // covers in-memory chart bitmaps.
                imageStream.Read(imageContent, 0, (int)imageStream.Length);
                result = Convert.ToBase64String(imageContent);
                // The working buffer is zeroed once the string has been built. The Base64 string
                // itself holds the data from here on.
                Array.Clear(imageContent, 0, imageContent.Length);
                imageContent = null;
            }
            catch (LANDENEXModelException)
            {

                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
            return result;
        }

        /// <summary>
        /// Resolves a report file name against the Reports folder under the application base
        /// directory, so "PageBreakTag.rdlc" becomes the base directory followed by
        /// Reports\PageBreakTag.rdlc.
        /// </summary>
        private string GetReportFullPath(string reportName)
        {
            string reportPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", reportName);
            return reportPath;
        }

        /// <summary>
        /// Writes Value into a child of the first element named strUniquelyIdentifiedParentTagName
        /// whose first attribute equals strUniqueIdentifierForParentTag, such as the Textbox named
        /// valueAASI. The child can be a direct child, the first child of a Visibility or PageBreak
        /// element, every matching tag inside ChartTitles/ChartTitle, the Value of a text run under
        /// Paragraphs, or a FontWeight or FontSize inside a TextRun Style.
        /// </summary>
        private void ModifyRdlc(ref XmlDocument objXmlDocument, string strUniquelyIdentifiedParentTagName, string strUniqueIdentifierForParentTag, string ActualTagName, string Value)
        {
            #region Binding rdlc file
            // Any exception raised while walking the tree is caught by the empty handler at the
            // end, so the caller gets no error and the document keeps whatever edits were made
            // before the failure.
            try
            {
                // The XPath below uses the reportDefinition prefix, so the namespace manager
                // returned by GetXmlSchema must map that prefix to the document's namespace.
                // Without the mapping, the query fails and the handler at the end catches it.
                XmlNamespaceManager xmlNS = GetXmlSchema(objXmlDocument);
                // For a image found in rdlc means it has duplicate "Tag with Parent" and "unique ID" so use this condition with loop
                XmlNodeList xmlDLNode = objXmlDocument.SelectNodes("//reportDefinition:" + strUniquelyIdentifiedParentTagName, xmlNS);

                if (xmlDLNode != null)
                {
                    foreach (XmlNode value in xmlDLNode)
                    {
                        // The first attribute is taken as the element's identifier, so this match
                        // depends on attribute order in the RDLC, not on the attribute's name.
                        if (value.Attributes.Count > 0)
                        {
                            //Here Reference is value.Attributes[0].Value because we need to compare the Controls Unique Id and Name (strUniqueIdentifierForParentTag = "valueAASI") 
                            // - which we are passing in the argument
                            if (value.Attributes[0].Value == strUniqueIdentifierForParentTag)
                            {
                                // The child names are compared through XmlNode.Name, which for
                                // elements in the default namespace is just the local name, such
                                // as "Paragraphs" or "Visibility".
                                for (int nodeLength = value.ChildNodes.Count, nodeCount = 0; nodeCount < nodeLength; nodeCount++)
                                {
                                    if (value.ChildNodes[nodeCount].Name == ActualTagName)
                                    {
                                        value.ChildNodes[nodeCount].InnerText = Value;
                                        break;
                                    }
                                    else if (value.ChildNodes[nodeCount].Name == "Visibility" &&
                                            value.ChildNodes[nodeCount].FirstChild.Name == ActualTagName)
                                    {
                                        value.ChildNodes[nodeCount].FirstChild.InnerText = Value;
                                        break;
                                    }
                                    else if (value.ChildNodes[nodeCount].Name == "PageBreak" &&
                                       value.ChildNodes[nodeCount].FirstChild.Name == ActualTagName)
                                    {
                                        value.ChildNodes[nodeCount].FirstChild.InnerText = Value;
                                        break;
                                    }
                                    else if (value.ChildNodes[nodeCount].Name == "ChartTitles")
                                    {
                                        // Unlike the other branches, this one does not break after
                                        // writing, so every ChartTitle tag named ActualTagName
                                        // receives Value, and the scan then moves on to the
                                        // remaining children.
                                        foreach (XmlNode childNodes in value.ChildNodes[nodeCount].ChildNodes)
                                        {
                                            if (childNodes.Name == "ChartTitle")
                                            {
                                                foreach (XmlNode titleChildNodes in childNodes.ChildNodes)
                                                {
                                                    if (titleChildNodes.Name == ActualTagName)
                                                    {
                                                        titleChildNodes.InnerText = Value;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    #region units of measuremnet
                                    else if (value.ChildNodes[nodeCount].Name == "Paragraphs" && ActualTagName == "Value")
                                    {
                                        for (int nodeLength1 = value.ChildNodes[nodeCount].ChildNodes.Count, nodeCount1 = 0; nodeCount1 < nodeLength1; nodeCount1++)
                                        {
                                            if (value.ChildNodes[nodeCount].ChildNodes[nodeCount1].Name == ActualTagName)
                                            {
                                                value.ChildNodes[nodeCount].ChildNodes[nodeCount1].InnerText = Value;
                                                break;
                                            }
                                            else if (value.ChildNodes[nodeCount].ChildNodes[nodeCount1].HasChildNodes)
                                            {
                                                for (int nodeLength2 = value.ChildNodes[nodeCount].ChildNodes[nodeCount1].ChildNodes.Count, nodeCount2 = 0; nodeCount2 < nodeLength2; nodeCount2++)
                                                {
                                                    if (value.ChildNodes[nodeCount].ChildNodes[nodeCount1].ChildNodes[nodeCount2].Name == ActualTagName)
                                                    {
                                                        value.ChildNodes[nodeCount].ChildNodes[nodeCount1].ChildNodes[nodeCount2].InnerText = Value;
                                                        break;
                                                    }
                                                    else if (value.ChildNodes[nodeCount].ChildNodes[nodeCount1].ChildNodes[nodeCount2].HasChildNodes)
                                                    {
                                                        for (int nodeLength3 = value.ChildNodes[nodeCount].ChildNodes[nodeCount1].ChildNodes[nodeCount2].ChildNodes.Count, nodeCount3 = 0; nodeCount3 < nodeLength3; nodeCount3++)
                                                        {
                                                            // When the first child at this level is a TextRun,
                                                            // the first child of that TextRun is overwritten
                                                            // without checking its name. This relies on Value
                                                            // being the first element inside TextRun.
                                                            if (value.ChildNodes[nodeCount].ChildNodes[nodeCount1].ChildNodes[nodeCount2].ChildNodes[0].Name == "TextRun")
                                                            {
                                                                value.ChildNodes[nodeCount].ChildNodes[nodeCount1].ChildNodes[nodeCount2].ChildNodes[0].ChildNodes[0].InnerText = Value;
                                                                break;
                                                            }
                                                            else if (value.ChildNodes[nodeCount].ChildNodes[nodeCount1].ChildNodes[nodeCount2].ChildNodes[nodeCount3] != null && value.ChildNodes[nodeCount].ChildNodes[nodeCount1].ChildNodes[nodeCount2].ChildNodes[nodeCount3].HasChildNodes)
                                                            {
                                                                for (int nodeLength4 = value.ChildNodes[nodeCount].ChildNodes[nodeCount1].ChildNodes[nodeCount2].ChildNodes[nodeCount3].ChildNodes.Count, nodeCount4 = 0; nodeCount4 < nodeLength4; nodeCount4++)
                                                                {
                                                                    if (value.ChildNodes[nodeCount].ChildNodes[nodeCount1].ChildNodes[nodeCount2].ChildNodes[nodeCount3].ChildNodes[nodeCount4].Name == ActualTagName)
                                                                    {
                                                                        value.ChildNodes[nodeCount].ChildNodes[nodeCount1].ChildNodes[nodeCount2].ChildNodes[nodeCount3].ChildNodes[nodeCount4].InnerText = Value;
                                                                        break;
                                                                    }
                                                                    else if (value.ChildNodes[nodeCount].ChildNodes[nodeCount1].ChildNodes[nodeCount2].ChildNodes[nodeCount3].ChildNodes[nodeCount4].HasChildNodes)
                                                                    {
                                                                        int nodeLength5 =
                                                                            value.ChildNodes[nodeCount].ChildNodes[nodeCount1].ChildNodes[nodeCount2].ChildNodes[nodeCount3].ChildNodes[nodeCount4].ChildNodes.Count;
                                                                        int nodeCount5 = 0;
                                                                        while (nodeCount5 < nodeLength5)
                                                                        {
                                                                            if (
                                                                                value.ChildNodes[nodeCount].ChildNodes[
                                                                                    nodeCount1].ChildNodes[nodeCount2].ChildNodes[
                                                                                        nodeCount3].ChildNodes[nodeCount4].ChildNodes[nodeCount5].Name ==
                                                                                ActualTagName)
                                                                            {
                                                                                value.ChildNodes[nodeCount].ChildNodes[nodeCount1].ChildNodes[nodeCount2].ChildNodes[nodeCount3].ChildNodes[nodeCount4].ChildNodes[nodeCount5].InnerText = Value;
                                                                                break;
                                                                            }
                                                                            nodeCount5++;
                                                                        }
                                                                    }

                                                                }
                                                            }

                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (value.ChildNodes[nodeCount].Name == "Paragraphs")
                                    {
                                        // Sets the style of every TextRun in every Paragraph of
                                        // this element. It does not stop at the first match.
                                        if (ActualTagName == "FontWeight" || ActualTagName == "FontSize")
                                        {
                                            for (int paragraphsNodeCount = value.ChildNodes[nodeCount].ChildNodes.Count, innerNodeCount = 0; innerNodeCount < paragraphsNodeCount; innerNodeCount++)
                                            {
                                                if (value.ChildNodes[nodeCount].ChildNodes[innerNodeCount].Name == "Paragraph")
                                                {
                                                    foreach (XmlNode paragraphsChildNodes in value.ChildNodes[nodeCount].ChildNodes[innerNodeCount].ChildNodes)
                                                    {
                                                        if (paragraphsChildNodes.Name == "TextRuns")
                                                        {
                                                            foreach (XmlNode textRunsChildNodes in paragraphsChildNodes.ChildNodes)
                                                            {
                                                                if (textRunsChildNodes.Name == "TextRun")
                                                                {
                                                                    foreach (XmlNode textRunChildNodes in textRunsChildNodes.ChildNodes)
                                                                    {
                                                                        if (textRunChildNodes.Name == "Style")
                                                                        {
                                                                            foreach (XmlNode styleChildNodes in textRunChildNodes.ChildNodes)
                                                                            {
                                                                                if (styleChildNodes.Name.Equals(ActualTagName))
                                                                                {
                                                                                    styleChildNodes.InnerText = Value;
                                                                                    // FontSize values get a "pt" unit appended, so a
                                                                                    // Value of "10" is stored as "10pt". FontWeight
                                                                                    // values are stored as given.
                                                                                    if (ActualTagName.Trim().ToLower().Equals("fontsize"))
                                                                                        styleChildNodes.InnerText = styleChildNodes.InnerText + "pt";
                                                                                }
                                                                            }
                                                                        }
                                                                    }

                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    }
                                    #endregion
                                }
                                // After the first element whose identifier matches has been
                                // handled, the outer loop stops. Later elements with the same
                                // identifier are not changed.
                                break;
                            }
                        }
                        else if (value.Name == ActualTagName)
                        {
                            value.InnerText = Value;
                        }
                    }
                }
            }
            catch
            {
            }
            #endregion
        }

        #endregion

        #region Report Operations

        /// <summary>
        /// Renders the report to PDF and then asks the user for a destination file. If
        /// GenerateReport produced no pages, the configure-the-report message is shown and no
        /// dialog opens.
        /// </summary>
        public void CreatePdfThenSaveWithSaveDialog()
        {
            try
            {
                byte[] pdfContent;
                if (TryGenerateReport(out pdfContent))
                {
                    SaveFileFromDialog(pdfContent);
                }
                else
                {
                    DisplayConfigureReportMessage();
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
        /// Writes the rendered PDF to fullPath without showing a dialog. Unlike the dialog variant,
        /// exceptions from this method are not wrapped in LANDENEXViewModelException.
        /// </summary>
        public void ExportPdf(string fullPath)
        {
            byte[] pdfContent;
            if (TryGenerateReport(out pdfContent))
            {
                var file = new FileInfo(fullPath);
                CreatePdfFile(file, pdfContent);
            }
            else
            {
                DisplayConfigureReportMessage();
            }
        }

        #region helpers

        private void SaveFileFromDialog(byte[] pdfContent)
        {
            // RestoreDirectory puts the process's current directory back after the dialog closes.
            // The using block below disposes this same dialog instance.
            SaveFileDialog saveFileDlg = new SaveFileDialog
            {
                Filter = "*PDF files (*.pdf)|*.pdf",
                FilterIndex = 2,
                RestoreDirectory = true
            };
            using (SaveFileDialog objDlg = saveFileDlg)
            {
                // Cancelling the dialog discards the rendered bytes, and nothing is written.
                if (objDlg.ShowDialog() == DialogResult.OK)
                {
                    var file = new FileInfo(objDlg.FileName);
                    CreatePdfFile(file, pdfContent);
                }
            }
        }

        /// <summary>
        /// Fills a temporary ReportViewer through GenerateReport and, only when ReportPages is
        /// non-empty afterwards, renders its local report as PDF. The returned byte array remains
        /// valid after the viewer is disposed at the end of the using block.
        /// </summary>
        private bool TryGenerateReport(out byte[] pdfContent)
        {
            pdfContent = null;
            using (ReportViewer reportViewer = new ReportViewer())
            {
                GenerateReport(reportViewer, false, false, false);
                if (ReportPages.Count > 0)
                {
                    pdfContent = reportViewer.LocalReport.Render("PDF");
                    return true;
                }
            }
            return false;
        }

        private void CreatePdfFile(FileInfo file, byte[] pdfContent)
        {
            // An existing file that cannot be opened exclusively is left untouched, and the user
            // is told to close it. A missing file skips the lock check, because IsFileLocked would
            // report a missing file as locked.
            if (file.Exists && IsFileLocked(file))
            {
                LocalizationData localization = new LocalizationData();
                WpfMessageBox.Show(localization.GetLocalizedValue("Can_Not_Save_File", "Cannot save the file. Please check if file is open.", typeof(Resources)), "Report", null, WpfMessageBoxButton.Ok, WpfMessageBoxImage.None, null);
                return;
            }

            new DirectoryWrapper().CreateDirectory(file.DirectoryName);

            // FileMode.Create truncates an existing file. The export event is logged only after
            // Write has returned without an exception.
            using (FileStream fileStream = new FileStream(file.FullName, FileMode.Create))
            {
                fileStream.Write(pdfContent, 0, pdfContent.Length);
                LogEvent(Helper.LANDENEXEvent.ReportExported);
            }
        }

        private void DisplayConfigureReportMessage()
        {
            LocalizationData localization = new LocalizationData();
            WpfMessageBox.Show(localization.GetLocalizedValue("Configure_The_Report", "Configure the report", typeof(Resources)), "Report", null, WpfMessageBoxButton.Ok, WpfMessageBoxImage.None, null);
        }

        /// <summary>
        /// Gives every TextRun a FontFamily of defaultFont unless it already has one. If a TextRun
        /// has no Style, a new Style containing the FontFamily is added. If it has a Style without
        /// a FontFamily, the FontFamily is appended to that Style.
        /// </summary>
        private static void AddFontsToRdlc(ref XmlDocument document, string defaultFont)
        {
            // New elements are created in the root element's namespace so they belong to the same
            // RDLC schema. An element created without a namespace would be serialised with an
            // empty xmlns and would not be read as part of the report.
            string documentNamespaceUri = document.DocumentElement.NamespaceURI;
            foreach (XmlNode currentNode in document.GetElementsByTagName("TextRun"))
            {
                bool styleChildExists = false;
                bool fontFamilyChildExists = false;
                foreach (XmlNode childNode in currentNode.ChildNodes)
                {
                    if (childNode.Name == "Style")
                    {
                        styleChildExists = true;
                        foreach (XmlNode grandChildNode in childNode.ChildNodes)
                        {
                            if (grandChildNode.Name == "FontFamily")
                            {
                                fontFamilyChildExists = true;
                                break;
                            }
                        }
                        if (!fontFamilyChildExists)
                        {
                            //childNode already has a style tag but doesn't have a font family tag
                            XmlElement fontFamilyElem = document.CreateElement("FontFamily", documentNamespaceUri);
                            fontFamilyElem.InnerText = defaultFont;
                            childNode.AppendChild(fontFamilyElem);
                        }
                        // Only the first Style child of a TextRun is examined and extended.
                        break;
                    }
                }
                if (!styleChildExists)
                {
                    //currentNode doesn't have a style tag so add both style and font family as sub-nodes
                    XmlNode styleNode = document.CreateElement("Style", documentNamespaceUri);
                    XmlElement fontFamilyElem = document.CreateElement("FontFamily", documentNamespaceUri);
                    fontFamilyElem.InnerText = defaultFont;
                    styleNode.AppendChild(fontFamilyElem);
                    currentNode.AppendChild(styleNode);
                }
            }
        }

        /// <summary>
        /// Reports whether the file can be opened for exclusive read-write access. An IOException,
        /// which also covers a missing file or another process holding it open, counts as locked.
        /// Other exceptions, such as UnauthorizedAccessException, propagate to the caller.
        /// </summary>
        private bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return false;
        }

        /// <summary>
        /// Removes the Visibility children from every element named tagName. With no Visibility
        /// element left, the report treats those items as always shown.
        /// </summary>
        private void SetVisibility(ref XmlDocument xmlDoc, string tagName)
        {
            XmlNodeList nodes = xmlDoc.GetElementsByTagName(tagName);
            if (nodes.Count > 0)
            {
                foreach (XmlNode node in nodes)
                {
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        if (childNode.Name.Equals("Visibility"))
                        {
                            node.RemoveChild((XmlNode)childNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the Language element from the PageBreakTag.rdlc template, sets its text to the
        /// current culture name (for example "en-US") and appends it as the last child of the
        /// report's Report element.
        /// </summary>
        private void UpdateLanguageTagInRDLC(XmlDocument rdlcDocument)
        {
            XmlDocument pageBreakTagRdlc = new XmlDocument();
            pageBreakTagRdlc.Load(GetReportFullPath("PageBreakTag.rdlc"));
            if (pageBreakTagRdlc != null)
            {
                XmlNamespaceManager xmlNS = GetXmlSchema(pageBreakTagRdlc);
                XmlNode languageNode = pageBreakTagRdlc.SelectSingleNode("//reportDefinition:Report//reportDefinition:Language", xmlNS);
                if (languageNode != null)
                {
                    XmlNode cloneLanguageNode = languageNode.CloneNode(true);
                    cloneLanguageNode.InnerText = CultureInfo.CurrentCulture.ToString();
                    xmlNS = GetXmlSchema(rdlcDocument);
                    XmlNode reportNode = rdlcDocument.SelectSingleNode("//reportDefinition:Report", xmlNS);
                    if (reportNode != null)
                    {
                        // A node from another XmlDocument cannot be appended directly, so the node
                        // is first imported into the target document.
                        XmlNode node = reportNode.OwnerDocument.ImportNode(cloneLanguageNode, true);
                        reportNode.AppendChild(node);
                    }
                }
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
