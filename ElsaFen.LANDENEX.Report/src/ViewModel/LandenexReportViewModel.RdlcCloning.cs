/*
 * Grows an RDLC report definition held as an XmlDocument by copying the elements that belong to
 * one numbered section and renaming the copy for the next number. Each Clone method takes a
 * section index and finds the DataSet, EmbeddedImage, Rectangle or Tablix elements whose Name ends
 * in that index. It deep-copies them, rewrites the numeric suffix inside the copy to index plus
 * one, sets a new Top below the existing layout and appends the copy to the same parent.
 * GetXmlSchema supplies the prefixes the XPath lookups need, ClonePageBreakTagFromRDLC reads a
 * page break element from a separate template file, and ModifyTextBoxs renames time slice
 * textboxes. A call with index n copies section n, so that section must already be in the document
 * under its suffixes.
 */
using Microsoft.Reporting.WinForms;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain;
using ElsaFen.LANDENEX.Graph;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.Logger.Enums;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Report.View;
using ElsaFen.LANDENEX.ViewModelHelper;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.XPath;
using ElsaFen.LANDENEX.DataComponents.StoredProcedure;
using ElsaFen.LANDENEX.DataComponents.Reports.Model;
using ElsaFen.LANDENEX.Converter;
using ElsaFen.LANDENEX.DataComponents.StoredProcedure.SP_ABPM_Doctor_SetupTableAdapters;
using DeviceModelStatic = ElsaFen.LANDENEX.DataComponents.StoredProcedure.SP_ABPMTableAdapters;

#pragma warning disable CS1584 // XML comment has syntactically incorrect cref attribute
#pragma warning restore CS1584 // XML comment has syntactically incorrect cref attribute
#pragma warning disable CS1587 // XML comment is not placed on a valid language element
namespace ElsaFen.LANDENEX.Report.ViewModel
{
    /// <summary>
    /// The class encapsulate the data and behavior of LandenexReportViewControl Window.
    /// </summary>
    public partial class LandenexReportViewModel : ViewModelBase, IDisposable
    {
        #region PRIVATE METHODS

        /// <summary>
        /// Generate XmlNode to the new Dosage response porition
        /// </summary>
        /// <param name="dosageResponseXmlDocument">Dosage response XmlDocument</param>
        /// <param name="noOfRectanglesTobeClone">noOfRectanglesTobeClone</param>
        /// <param name="row">row number</param>
        /// <param name="dosageResponseSectionTop">dosageResponseSectionTop</param>
        private void CloneDosageResponsePage(ref XmlDocument dosageResponseXmlDocument, int noOfRectanglesTobeClone,
                                             int row, double dosageResponseSectionTop, DosageResponseSequence dosageResponseSequence)
        {
            // Running vertical position in cm. It starts at the section top passed in, grows as
            // each cloned rectangle's 0.065 cm gap and Height are applied below, and is then
            // handed by reference to the statistics tablix step.
            double nextDosageSeqTop = dosageResponseSectionTop;

            // Cloning happens only while row is below the requested count. When row reaches it no
            // copy is made, but the textbox values at the end of the method are still written for
            // this row.
            if (row < noOfRectanglesTobeClone)
            {
                // Prefixes bound here let the XPath queries below match elements in the report's
                // own default namespace.
                XmlNamespaceManager xmlSchema = GetXmlSchema(dosageResponseXmlDocument);

                //Get <DataSets> Element to insert the article dataset
                XmlNode dataSetNode = dosageResponseXmlDocument.SelectSingleNode("//reportDefinition:DataSets", xmlSchema);

                //Get <EmbeddedImages> Element
                XmlNode embeddedImagesNode = dosageResponseXmlDocument.SelectSingleNode("//reportDefinition:EmbeddedImages", xmlSchema);

                //Get <ReportItems> Element
                XmlNode reportItemsNode = dosageResponseXmlDocument.SelectSingleNode("//reportDefinition:Report//reportDefinition:Body//reportDefinition:ReportItems", xmlSchema);


                // Every name ending in _row inside the copies is rewritten to end in _nextRow; for
                // example, row 2 gives suffix 3.
                int nextRow = row + 1;

                // clone <DataSet> element to Report Parameters
                //Modify the Report Parameters
                if (dataSetNode != null)
                {
                    // Count is re-read on each pass, so clones appended inside the loop are
                    // visited too. They already carry the new suffix and no longer match the _0
                    // names, so they are not copied again.
                    for (int i = 0; i < dataSetNode.ChildNodes.Count; i++)
                    {
                        if (dataSetNode.ChildNodes[i].Name == "DataSet")
                        {
                            // Clone makes a deep, detached copy, so renaming it leaves the
                            // template DataSet unchanged; the copy is appended as a new sibling.
                            XmlNode reportParaDataSetNode = dataSetNode.ChildNodes[i].Clone();
                            if (reportParaDataSetNode.Attributes != null)
                            {
                                string nameValue = reportParaDataSetNode.Attributes["Name"].Value;

                                // The template is always the _0 DataSet, whatever row is being
                                // cloned, so every new section's datasets copy the first section's
                                // definition.
                                if (nameValue == "dsDosageResponse_0")
                                {
                                    reportParaDataSetNode.Attributes["Name"].Value = "dsDosageResponse_" +
                                                                                     nextRow.ToString();
                                    dataSetNode.AppendChild(reportParaDataSetNode);
                                }
                                else if (nameValue == "dsDosageResponseStatistics_0")
                                {
                                    reportParaDataSetNode.Attributes["Name"].Value = "dsDosageResponseStatistics_" +
                                                                                     nextRow.ToString();
                                    dataSetNode.AppendChild(reportParaDataSetNode);
                                }
                            }
                        }
                    }
                }

                // clone <EmbeddedImage> elements
                //Modify the Embedded images (Chart Images)
                if (embeddedImagesNode != null)
                {
                    // Same re-read count as the DataSet loop. Appended images are already renamed
                    // to nextRow, so they do not match row again and the loop ends.
                    for (int i = 0; i < embeddedImagesNode.ChildNodes.Count; i++)
                    {
                        if (embeddedImagesNode.ChildNodes[i].Name == "EmbeddedImage")
                        {
                            // A copy is appended only if its name matches one of the prefixes
                            // below with the current row; any other copy is dropped. The prefixes
                            // are distinct exact names, so at most one check can match a given
                            // image.
                            XmlNode embeddedImageNode = embeddedImagesNode.ChildNodes[i].Clone();

                            // For example, with row 1, AIX_1 is copied and appended as AIX_2.
                            if (embeddedImageNode.Attributes["Name"].Value == "AIX_" + row.ToString())
                            {
                                embeddedImageNode.Attributes["Name"].Value = "AIX_" + nextRow.ToString();
                                embeddedImagesNode.AppendChild(embeddedImageNode);
                            }

                            if (embeddedImageNode.Attributes["Name"].Value == "AP_" + row.ToString())
                            {
                                embeddedImageNode.Attributes["Name"].Value = "AP_" + nextRow.ToString();
                                embeddedImagesNode.AppendChild(embeddedImageNode);
                            }

                            if (embeddedImageNode.Attributes["Name"].Value == "CPP_" + row.ToString())
                            {
                                embeddedImageNode.Attributes["Name"].Value = "CPP_" + nextRow.ToString();
                                embeddedImagesNode.AppendChild(embeddedImageNode);
                            }

                            if (embeddedImageNode.Attributes["Name"].Value == "DosageResponse_" + row.ToString())
                            {
                                embeddedImageNode.Attributes["Name"].Value = "DosageResponse_" + nextRow.ToString();
                                embeddedImagesNode.AppendChild(embeddedImageNode);
                            }

                            if (embeddedImageNode.Attributes["Name"].Value == "HR_" + row.ToString())
                            {
                                embeddedImageNode.Attributes["Name"].Value = "HR_" + nextRow.ToString();
                                embeddedImagesNode.AppendChild(embeddedImageNode);
                            }

                            if (embeddedImageNode.Attributes["Name"].Value == "MAP_" + row.ToString())
                            {
                                embeddedImageNode.Attributes["Name"].Value = "MAP_" + nextRow.ToString();
                                embeddedImagesNode.AppendChild(embeddedImageNode);
                            }

                            if (embeddedImageNode.Attributes["Name"].Value == "PP_" + row.ToString())
                            {
                                embeddedImageNode.Attributes["Name"].Value = "PP_" + nextRow.ToString();
                                embeddedImagesNode.AppendChild(embeddedImageNode);
                            }
                        }
                    }
                }

                // clone <Rectangle> elements
                double nextCPPDosageSeqTop;
                // The page break template is read from its own file on each call, though it is
                // attached only when row is 0. A null result means the template had no page break.
                XmlNode clonedPageBreakTag = ClonePageBreakTagFromRDLC();
                // GetElementsByTagName returns a live list, so the rectangles appended below join
                // it. Each of the following loops stops with break right after its append.
                XmlNodeList rectangeXmlNodeList = dosageResponseXmlDocument.GetElementsByTagName("Rectangle");

                foreach (XmlNode nextXmlNode in rectangeXmlNodeList)
                {
                    //Header section rectangel
                    if (nextXmlNode.Attributes["Name"].Value.Equals("rectDosageResponseHeader_" + row.ToString()))
                    {
                        // Deep copy, so the header's textboxes and layout children come along and
                        // can be renamed and repositioned.
                        XmlNode nextHeaderXmlNode = nextXmlNode.CloneNode(true);
                        nextHeaderXmlNode.Attributes["Name"].Value = "rectDosageResponseHeader_" + nextRow.ToString();

                        // Children are handled in document order, and the position arithmetic
                        // relies on Top being met before Height.
                        foreach (XmlNode nextSubHeaderXmlNode in nextHeaderXmlNode.ChildNodes)
                        {
                            switch (nextSubHeaderXmlNode.Name)
                            {
                                case "ReportItems":
                                    foreach (XmlNode reportItemNode in nextSubHeaderXmlNode.ChildNodes)
                                    {
                                        if (reportItemNode.Name == "Textbox")
                                        {
                                            XmlNode textBoxNode = reportItemNode;
                                            // Each header textbox is passed with row and nextRow
                                            // to ModifyDosageResponseTextBoxs, which receives the
                                            // node by reference.
                                            ModifyDosageResponseTextBoxs(ref textBoxNode, row, nextRow);
                                        }
                                    }
                                    // Only the copy made from the first section gets the page
                                    // break. It becomes a direct child of the new header
                                    // rectangle, so this loop visits it later, and no case matches
                                    // it.
                                    if (row == 0 && clonedPageBreakTag != null)
                                    {
                                        // ImportNode is required because the template node belongs
                                        // to the document loaded from PageBreakTag.rdlc and cannot
                                        // be appended to this one directly.
                                        XmlNode pageBreakTagNode = nextHeaderXmlNode.OwnerDocument.ImportNode(clonedPageBreakTag, true);
                                        nextHeaderXmlNode.AppendChild(pageBreakTagNode);
                                    }
                                    break;
                                // The header sits 0.065 cm below the running position. For
                                // example, a section top of 10 gives Top 10.065cm, and a Height of
                                // 1.2cm then moves the running position to 11.265.
                                case "Top":
                                    nextDosageSeqTop += 0.065;
                                    nextSubHeaderXmlNode.InnerText =
                                        nextDosageSeqTop.ToString(CultureInfo.InvariantCulture) + "cm";
                                    break;
                                case "Height":
                                    // Height text such as 1.2cm is parsed with the invariant
                                    // culture after the unit is stripped, matching how Top is
                                    // written back.
                                    nextDosageSeqTop += Convert.ToDouble(nextSubHeaderXmlNode.InnerText.Replace("cm", string.Empty), CultureInfo.InvariantCulture);
                                    break;
                            }
                        }

                        // The copy goes into the body's top-level ReportItems, not into any
                        // container the original may sit in.
                        reportItemsNode.AppendChild(nextHeaderXmlNode);

                        break;
                    }
                }

                // A second pass over the same live list finds this row's charts rectangle.
                // Concatenating row directly yields the same text as row.ToString().
                foreach (XmlNode nextXmlNode in rectangeXmlNodeList)
                {
                    //Charts section rectangle
                    if (nextXmlNode.Attributes["Name"].Value.Equals("rectDosageResponseCharts_" + row))
                    {
                        XmlNode nextHeaderXmlNode = nextXmlNode.CloneNode(true);
                        nextHeaderXmlNode.Attributes["Name"].Value = "rectDosageResponseCharts_" + nextRow.ToString();

                        foreach (XmlNode nextSubHeaderXmlNode in nextHeaderXmlNode.ChildNodes)
                        {
                            switch (nextSubHeaderXmlNode.Name)
                            {
                                case "ReportItems":
                                    foreach (XmlNode reportItemNode in nextSubHeaderXmlNode.ChildNodes)
                                    {
                                        // Only Image items in the charts rectangle are passed to
                                        // ModifyDosageResponseTextBoxs; other items keep their
                                        // names.
                                        if (reportItemNode.Name == "Image")
                                        {
                                            XmlNode imageNode = reportItemNode;
                                            ModifyDosageResponseTextBoxs(ref imageNode, row, nextRow);
                                        }
                                    }
                                    break;
                                case "Top":
                                    // The charts start 0.065 cm below the header's bottom.
                                    // Continuing the example, 11.265 gives Top 11.33cm, and a
                                    // Height of 8cm then leaves 19.33 as the running position.
                                    nextCPPDosageSeqTop = nextDosageSeqTop + .065;
                                    nextDosageSeqTop = nextCPPDosageSeqTop;
                                    nextSubHeaderXmlNode.InnerText =
                                        nextCPPDosageSeqTop.ToString(CultureInfo.InvariantCulture) + "cm";
                                    break;
                                case "Height":
                                    nextDosageSeqTop += Convert.ToDouble(nextSubHeaderXmlNode.InnerText.Replace("cm", string.Empty), CultureInfo.InvariantCulture);
                                    break;
                            }
                        }

                        reportItemsNode.AppendChild(nextHeaderXmlNode);

                        break;
                    }
                }

                // Tablix elements are gathered separately because the statistics table is found by
                // its Tablix tag, not among the rectangles.
                XmlNodeList tablixXmlNodeList = dosageResponseXmlDocument.GetElementsByTagName("Tablix");

                //Dose Statistics Section
                foreach (XmlNode nextXmlNode in tablixXmlNodeList)
                {
                    if (nextXmlNode.Attributes["Name"].Value.Equals("tblDoseStatistics_" + row.ToString()))
                    {
                        XmlNode nextHeaderXmlNode = nextXmlNode.CloneNode(true);
                        nextHeaderXmlNode.Attributes["Name"].Value = "tblDoseStatistics_" + nextRow.ToString();

                        // The running position is passed by reference, so the statistics tablix is
                        // placed after the charts and the call can change the value further.
                        ModifyDosageResponseStatisticsTablix(ref nextHeaderXmlNode, row, nextRow, ref nextDosageSeqTop);
                        reportItemsNode.AppendChild(nextHeaderXmlNode);
                        break;
                    }
                }

            }

            // These writes sit outside the clone block and use row, not nextRow. They fill the
            // current section's sequence, start time, samples and duration textboxes whether or
            // not a copy was made.
            ModifyRdlc(ref dosageResponseXmlDocument, "Textbox", "txtDRSequence_" + row.ToString(), "Value", dosageResponseSequence.Name.ToString());
            ModifyRdlc(ref dosageResponseXmlDocument, "Textbox", "txtDRStartTime_" + row.ToString(), "Value", dosageResponseSequence.Time);
            ModifyRdlc(ref dosageResponseXmlDocument, "Textbox", "txtDRSamples_" + row.ToString(), "Value", dosageResponseSequence.Samples);
            ModifyRdlc(ref dosageResponseXmlDocument, "Textbox", "txtDRDuration_" + row.ToString(), "Value", dosageResponseSequence.Duration);
        }

        //To achieve footer alignment of diagonally located page
        //clone page break tag from PageBreakTag rdlc file
        private XmlNode ClonePageBreakTagFromRDLC()
        {
            // Loads the PageBreakTag.rdlc template into a fresh document each time the method is
            // called.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(GetReportFullPath("PageBreakTag.rdlc"));

            // The namespace is read from this file's own root, so the lookup works whatever RDL
            // schema the template declares.
            XmlNamespaceManager xmlSchema = GetXmlSchema(xmlDoc);
            XmlNode reportItems = xmlDoc.SelectSingleNode("//reportDefinition:Report//reportDefinition:Body//reportDefinition:ReportItems", xmlSchema);

            XmlNode clonedPageBreakTag = null;
            // Names are compared in lower case, so rectPageBreak matches in any casing. The inner
            // break ends only the child scan, so if several items match, the PageBreak of the last
            // one is returned.
            foreach (XmlNode itemNode in reportItems.ChildNodes)
            {
                if (itemNode.Attributes["Name"].Value.ToLower() == "rectpagebreak")
                {
                    foreach (XmlNode pbNode in itemNode.ChildNodes)
                    {
                        if (pbNode.Name.ToLower() == "pagebreak")
                        {
                            // Deep copy of the PageBreak element; it still belongs to the template
                            // document, which is why the caller imports it.
                            clonedPageBreakTag = pbNode.CloneNode(true);
                            break;
                        }
                    }
                }
            }
            // Returns null when no matching rectangle or PageBreak child exists, and the caller
            // then skips the attachment.
            return clonedPageBreakTag;
        }

        /// <summary>
        /// Generate XmlNode to the new Additional Time Period Porition
        /// </summary>
        /// <param name="adpXmlDocument">scorecard XmlDocument</param>
        /// <param name="noOfRectanglesTobeClone">noOfRectanglesTobeClone</param>
        /// <param name="iRow">row number</param>
        private void CloneAdditionalTimePeriod(ref XmlDocument adpXmlDocument, int noOfRectanglesTobeClone, int iRow)
        {
            // Same gate as the dosage method: only a row index below the requested count produces
            // a copy; otherwise the document is left unchanged.
            if (iRow < noOfRectanglesTobeClone)
            {
                XmlNamespaceManager xmlSchema = GetXmlSchema(adpXmlDocument);

                //Get <DataSets> Element to insert the article dataset
                XmlNode dataSetNode = adpXmlDocument.SelectSingleNode("//reportDefinition:DataSets", xmlSchema);

                //Get <ReportItems> Element
                XmlNode reportItemsNode = adpXmlDocument.SelectSingleNode("//reportDefinition:Report//reportDefinition:Body//reportDefinition:ReportItems", xmlSchema);

                // Suffix for every renamed element in the copy; for example, iRow 0 gives _1.
                int nextRow = iRow + 1;

                // clone <DataSet> element to Report Parameters

                //Modify the Report Parameters
                if (dataSetNode != null)
                {
                    for (int i = 0; i < dataSetNode.ChildNodes.Count; i++)
                    {
                        if (dataSetNode.ChildNodes[i].Name == "DataSet")
                        {
                            XmlNode reportParaDataSetNode = dataSetNode.ChildNodes[i].Clone();

                            // Only the first section's dataset, dsAdditionalTimePeriod_0, serves
                            // as the template. Copies appended during the loop carry higher
                            // suffixes and are skipped when the re-read Count reaches them.
                            if (reportParaDataSetNode.Attributes["Name"].Value == "dsAdditionalTimePeriod_0")
                            {
                                reportParaDataSetNode.Attributes["Name"].Value = "dsAdditionalTimePeriod_" +
                                                                                 nextRow.ToString();
                                dataSetNode.AppendChild(reportParaDataSetNode);

                            }

                        }
                    }
                }
                // Live list of every Rectangle element in the document, nested ones included,
                // scanned for this row's period block.
                XmlNodeList recAPTRXmlNodeList = adpXmlDocument.GetElementsByTagName("Rectangle");

                foreach (XmlNode nextXmlNode in recAPTRXmlNodeList)
                {
                    if (nextXmlNode.Attributes["Name"].Value.Equals("RecAdditionalTimePeriod_" + iRow.ToString()))
                    {
                        //clone whole portion of Rectangle by passing "True" value to copy the child elements.
                        XmlNode aptrXmlNode = nextXmlNode.CloneNode(true);

                        aptrXmlNode.Attributes["Name"].Value = "RecAdditionalTimePeriod_" + nextRow.ToString();


                        // Walks the copy's direct children. ReportItems contents are renamed and
                        // Top is recomputed; other children, such as Height, keep the template's
                        // values.
                        foreach (XmlNode subScoreCardXmlNode in aptrXmlNode.ChildNodes)
                        {
                            switch (subScoreCardXmlNode.Name)
                            {
                                case "ReportItems":

                                    foreach (XmlNode ReportItem in subScoreCardXmlNode.ChildNodes)
                                    {
                                        // The loop variable is copied into a local because a
                                        // foreach iteration variable cannot be passed by ref.
                                        XmlNode currentReportItem = ReportItem;
                                        switch (ReportItem.Name)
                                        {
                                            case "Tablix":
                                                //Changing the Tablix values
                                                ModifyAdditionalTimePeriodTablix(ref currentReportItem, iRow, nextRow);
                                                break;

                                            case "Textbox":
                                                //Changing the textboxes values
                                                ModifyAdditionalTimePeriodTextBoxs(ref currentReportItem, iRow, nextRow);
                                                break;

                                            // Lines are renamed inline; a line with any other name
                                            // is left as it was.
                                            case "Line":
                                                //Changing the line name
                                                if (ReportItem.Attributes["Name"].Value.Equals("LineADTP_" + iRow.ToString()))
                                                    ReportItem.Attributes["Name"].Value = "LineADTP_" + nextRow.ToString();
                                                break;
                                        }
                                    }
                                    break;
                                case "Top":
                                    XmlNode topaptrXmlNode = null;
                                    XmlNode heightaptrXmlNode = null;

                                    //Calculate the Top of the Rectangle.
                                    foreach (XmlNode aptrPrevXmlNode in recAPTRXmlNodeList[recAPTRXmlNodeList.Count - 1].ChildNodes)
                                    {
                                        switch (aptrPrevXmlNode.Name)
                                        {
                                            case "Top":
                                                topaptrXmlNode = aptrPrevXmlNode;
                                                break;

                                            case "Height":
                                                heightaptrXmlNode = aptrPrevXmlNode;
                                                break;
                                        }
                                    }

                                    // If that rectangle lacks a Top or a Height child, the copy
                                    // keeps the template's Top.
                                    if (topaptrXmlNode != null && heightaptrXmlNode != null)
                                    {
                                        // For example, a last rectangle with Top 2.5cm and Height
                                        // 4cm gives 6.5, and the copy's Top becomes 6.565cm,
                                        // leaving a 0.065 cm gap.
                                        double topValue = Convert.ToDouble(topaptrXmlNode.InnerText.Replace("cm", ""), CultureInfo.InvariantCulture) + Convert.ToDouble(heightaptrXmlNode.InnerText.Replace("cm", ""), CultureInfo.InvariantCulture);
                                        subScoreCardXmlNode.InnerText = (topValue + 0.065).ToString(CultureInfo.InvariantCulture) + "cm";
                                    }
                                    break;

                            }
                        }


                        // Appended to the body's top-level ReportItems, after all existing items.
                        reportItemsNode.AppendChild(aptrXmlNode);

                        // Stops after the first match; the append has just added a node to the
                        // live list being enumerated.
                        break;
                    }

                }

            }

        }

        /// <summary>
        /// Generate XmlNode to the new Time Slice Porition
        /// </summary>
        /// <param name="xmlDocument">scorecard XmlDocument</param>
        /// <param name="noOfRectanglesTobeClone">noOfRectanglesTobeClone</param>
        /// <param name="iRow">row number</param>
        private void CloneTimeSlice(ref XmlDocument xmlDocument, int noOfRectanglesTobeClone, int iRow)
        {
            // Only a row index below the requested count produces a new time slice block.
            if (iRow < noOfRectanglesTobeClone)
            {
                XmlNamespaceManager xmlSchema = GetXmlSchema(xmlDocument);

                //Get <DataSets> Element to insert the article dataset
                XmlNode dataSetNode = xmlDocument.SelectSingleNode("//reportDefinition:DataSets", xmlSchema);

                //Get <ReportItems> Element
                XmlNode reportItemsNode = xmlDocument.SelectSingleNode("//reportDefinition:Report//reportDefinition:Body//reportDefinition:ReportItems", xmlSchema);

                int nextRow = iRow + 1;

                // clone <DataSet> element to Report Parameters

                //Modify the Report Parameters
                if (dataSetNode != null)
                {
                    for (int i = 0; i < dataSetNode.ChildNodes.Count; i++)
                    {
                        if (dataSetNode.ChildNodes[i].Name == "DataSet")
                        {
                            XmlNode reportParaDataSetNode = dataSetNode.ChildNodes[i].Clone();

                            // The first section's dsTimeSlice_0 is the only template; renamed
                            // copies appended in this loop no longer match it.
                            if (reportParaDataSetNode.Attributes["Name"].Value == "dsTimeSlice_0")
                            {
                                reportParaDataSetNode.Attributes["Name"].Value = "dsTimeSlice_" +
                                                                                 nextRow.ToString();
                                dataSetNode.AppendChild(reportParaDataSetNode);

                            }

                        }
                    }
                }

                //Find the time slice rectangle
                XmlNodeList rectTSRXmlNodeList = xmlDocument.GetElementsByTagName("Rectangle");

                // Live list of every Rectangle, scanned for the block named with the current row.
                foreach (XmlNode nextXmlNode in rectTSRXmlNodeList)
                {
                    if (nextXmlNode.Attributes["Name"].Value.Equals("rectTimeSlice_" + iRow.ToString()))
                    {
                        //clone whole portion of Rectangle by passing "True" value to copy the child elements.
                        XmlNode tsrXmlNode = nextXmlNode.CloneNode(true);

                        tsrXmlNode.Attributes["Name"].Value = "rectTimeSlice_" + nextRow.ToString();


                        foreach (XmlNode subScoreCardXmlNode in tsrXmlNode.ChildNodes)
                        {
                            switch (subScoreCardXmlNode.Name)
                            {
                                case "ReportItems":

                                    foreach (XmlNode ReportItem in subScoreCardXmlNode.ChildNodes)
                                    {
                                        // The loop variable is copied so it can be passed by ref
                                        // to the rename helpers.
                                        XmlNode currentReportItem = ReportItem;
                                        switch (ReportItem.Name)
                                        {
                                            // Tablix and Line items go to ModifyTablix and
                                            // ModifyLine with both indexes; textboxes go to
                                            // ModifyTextBoxs, which renames them.
                                            case "Tablix":
                                                //Changing the Tablix values
                                                ModifyTablix(ref currentReportItem, iRow, nextRow);
                                                break;

                                            case "Textbox":
                                                //Changing the textboxes values
                                                ModifyTextBoxs(ref currentReportItem, iRow, nextRow);
                                                break;

                                            case "Line":
                                                //Changing the line position y-top values
                                                ModifyLine(ref currentReportItem, iRow, nextRow);
                                                break;
                                        }

                                    }
                                    break;
                                case "Top":
                                    XmlNode topTSRXmlNode = null;
                                    XmlNode heightTSRXmlNode = null;

                                    //Calculate the Top of the Rectangle.
                                    foreach (XmlNode aptrPrevXmlNode in rectTSRXmlNodeList[rectTSRXmlNodeList.Count - 1].ChildNodes)
                                    {
                                        switch (aptrPrevXmlNode.Name)
                                        {
                                            case "Top":
                                                topTSRXmlNode = aptrPrevXmlNode;
                                                break;

                                            case "Height":
                                                heightTSRXmlNode = aptrPrevXmlNode;
                                                break;
                                        }
                                    }

                                    if (topTSRXmlNode != null && heightTSRXmlNode != null)
                                    {
                                        double topValue = Convert.ToDouble(topTSRXmlNode.InnerText.Replace("cm", ""), CultureInfo.InvariantCulture) +
                                                              Convert.ToDouble(heightTSRXmlNode.InnerText.Replace("cm", ""),CultureInfo.InvariantCulture);
                                        subScoreCardXmlNode.InnerText = (topValue + 0.065).ToString(CultureInfo.InvariantCulture) + "cm";
                                    }
                                    break;

                            }
                        }


                        // The renamed, repositioned copy becomes a new top-level body item.
                        reportItemsNode.AppendChild(tsrXmlNode);

                        break;
                    }

                }

            }

        }

        /// <summary>
        /// Retrieve the schema from the XmlDocument.
        /// </summary>
        /// <param name="xmlDocument">XmlDocument whose own report definition namespace is taken</param>
        /// <returns>return XmlNamespaceManager</returns>
        private static XmlNamespaceManager GetXmlSchema(XmlDocument xmlDocument)
        {
            // The manager is built on the document's NameTable, so its prefixes resolve against
            // names in that document.
            XmlNamespaceManager xmlManager = new XmlNamespaceManager(xmlDocument.NameTable);
            // rd is bound to the report designer namespace for queries that use that prefix.
            xmlManager.AddNamespace("rd", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");

            // The report's default namespace has no prefix in the file, yet XPath needs one to
            // match it. Taking the URI from the root element keeps queries working across RDL
            // schema versions.
            xmlManager.AddNamespace("reportDefinition", xmlDocument.DocumentElement.NamespaceURI);

            return xmlManager;
        }

        /// <summary>
        /// Modify text box properties
        /// </summary>
        /// <param name="xmlNode">XmlNode</param>
        /// <param name="iRow">iRrow number</param>
        /// <param name="nextRow">next row number</param>
        private void ModifyTextBoxs(ref XmlNode xmlNode, int iRow, int nextRow)
        {
            // Each check compares the whole name against a prefix plus iRow; for example, iRow 0
            // turns txtBpLoad_0 into txtBpLoad_1, and unlisted names are left alone. The checks
            // run in turn on the updated value, but the prefixes differ, so a renamed node cannot
            // match a later check.
            if (xmlNode.Attributes["Name"].Value.Equals("txtTimeSliceName_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtTimeSliceName_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtTimeSliceDetails_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtTimeSliceDetails_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtBpLoad_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtBpLoad_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtBpLoadDetails_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtBpLoadDetails_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtAsleepDip_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtAsleepDip_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtAsleepDipDetails_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtAsleepDipDetails_" + nextRow.ToString();
            }

            // In the tablix header and cell names the middle number is kept and only the trailing
            // row suffix changes, so txtTablixColHeader_3_0 becomes txtTablixColHeader_3_1.
            if (xmlNode.Attributes["Name"].Value.Equals("txtTablixColHeader_0_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtTablixColHeader_0_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtTablixColHeader_1_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtTablixColHeader_1_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtTablixColHeader_2_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtTablixColHeader_2_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtTablixColHeader_3_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtTablixColHeader_3_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtTablixColHeader_4_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtTablixColHeader_4_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtTablixColHeader_5_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtTablixColHeader_5_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtTablixColHeader_6_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtTablixColHeader_6_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtTablixRowCol_0_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtTablixRowCol_0_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtTablixRowCol_1_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtTablixRowCol_1_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtTablixRowCol_2_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtTablixRowCol_2_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtTablixRowCol_3_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtTablixRowCol_3_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtTablixRowCol_4_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtTablixRowCol_4_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtTablixRowCol_5_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtTablixRowCol_5_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtTablixRowCol_6_" + iRow.ToString()))
            {
                xmlNode.Attributes["Name"].Value = "txtTablixRowCol_6_" + nextRow.ToString();
            }
        }

        #endregion
    }
}
