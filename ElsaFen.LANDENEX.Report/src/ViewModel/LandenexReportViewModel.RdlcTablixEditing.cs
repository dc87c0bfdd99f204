/*
 * Renumbers items inside an RDLC report definition, held as XML, from one index suffix to another,
 * and writes events to the application log. Each Modify method takes one report element, and
 * wherever a Name attribute, a dataset name, a group name or a chart value is a known prefix
 * followed by iRow, it rewrites the suffix to nextRow in place in the owning document. The three
 * tablix methods walk each tablix from TablixBody down to the cell textboxes and pass every
 * Textbox to a matching textbox renamer. They also rename the tablix itself, its DataSetName text
 * and its Details group. The statistics variant also restacks the tablix vertically through a
 * running sectionTop value that the caller passes by ref from one section to the next.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ElsaFen.LANDENEX.ABPMStudy;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.Configuration;
using ElsaFen.LANDENEX.Converter;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain;
using ElsaFen.LANDENEX.Domain.Repository;
using ElsaFen.LANDENEX.Graph;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Model.Configuration;
using ElsaFen.LANDENEX.Model.User;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.WindowLauncher;
using Microsoft.Reporting.WinForms;
using ElsaFen.LANDENEX.Report.ViewModel;

namespace ElsaFen.LANDENEX.Report.ViewModel
{
    /// <summary>
    /// LandenexReportViewModel
    /// </summary>
    public partial class LandenexReportViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Renames one dose-response report item by comparing its Name attribute with a fixed set
        /// of prefixes plus iRow. For example, with iRow 2 and nextRow 5, "txtDRSequence_2" becomes
        /// "txtDRSequence_5". Matching is exact, so with iRow 1 a name such as "txtDRSequence_12"
        /// is left alone. The node must carry a Name attribute, because every check reads
        /// Attributes["Name"].Value without a null test. The ref parameter is never reassigned, so
        /// the edits land on the node the caller passed.
        /// </summary>
        private void ModifyDosageResponseTextBoxs(ref XmlNode xmlNode,
                         int iRow, int nextRow)
        {
            // Each check below reads the Name again, so a node already renamed is compared under
            // its new suffix. The prefixes all differ, so a node matches at most one branch. When
            // iRow equals nextRow, each rename writes back the same text.
            if (xmlNode.Attributes["Name"].Value.Equals("lblDRSamples_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "lblDRSamples_"
                             + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("txtDRSamples_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "txtDRSamples_"
                            + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("txtDosageResponseHeader_"
                                                           + iRow))
            {
                xmlNode.Attributes["Name"].Value = "txtDosageResponseHeader_"
                                       + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("txtDoseResponseInfo_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "txtDoseResponseInfo_"
                                       + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("lblDRSequence_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "lblDRSequence_"
                                       + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtDRSequence_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "txtDRSequence_"
                                       + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("lblDRStartTime_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "lblDRStartTime_"
                                       + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtDRStartTime_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "txtDRStartTime_"
                                       + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("lblDREndTime_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "lblDREndTime_"
                                       + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtDREndTime_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "txtDREndTime_"
                                       + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("lblDRDuration_"
                                                          + iRow))
            {
                xmlNode.Attributes["Name"].Value = "lblDRDuration_"
                                       + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtDRDuration_"
                                               + iRow))
            {
                xmlNode.Attributes["Name"].Value = "txtDRDuration_"
                                       + nextRow.ToString();
            }
             // Chart items need more than a new Name. The Value child holds the name the chart
             // reads its data from, so it is renumbered too, to "DosageResponse_" plus nextRow
             // here.
             if (xmlNode.Attributes["Name"].Value.Equals("chartDosageResponse_"
                                                          + iRow))
            {
                xmlNode.Attributes["Name"].Value = "chartDosageResponse_"
                                       + nextRow.ToString();

                // Only direct children named "Value" are rewritten, and their whole inner text is
                // replaced rather than matched. A Value that did not end in iRow still becomes the
                // new name.
                foreach (XmlNode childNode in xmlNode.ChildNodes)
                {
                    if (childNode.Name.Equals("Value"))
                    {
                        childNode.InnerText = "DosageResponse_" + nextRow.ToString();
                    }

                }
            }

            // Same pattern as the dose-response chart: chartMap_N gets its Value child set to
            // "MAP_" plus nextRow.
            if (xmlNode.Attributes["Name"].Value.Equals("chartMap_"
                                                                      + iRow))
            {
                xmlNode.Attributes["Name"].Value = "chartMap_"
                                       + nextRow.ToString();

                foreach (XmlNode childNode in xmlNode.ChildNodes)
                {
                    if (childNode.Name.Equals("Value"))
                    {
                        childNode.InnerText = "MAP_" + nextRow.ToString();
                    }

                }
            }

            // The heart-rate chart's Value child becomes "HR_" plus nextRow.
            if (xmlNode.Attributes["Name"].Value.Equals("chartHR_"
                                                                       + iRow))
            {
                xmlNode.Attributes["Name"].Value = "chartHR_"
                                       + nextRow.ToString();

                foreach (XmlNode childNode in xmlNode.ChildNodes)
                {
                    if (childNode.Name.Equals("Value"))
                    {
                        childNode.InnerText = "HR_" + nextRow.ToString();
                    }

                }
            }

            // The AP chart's Value child becomes "AP_" plus nextRow.
            if (xmlNode.Attributes["Name"].Value.Equals("chartAP_"
                                                                + iRow))
            {
                xmlNode.Attributes["Name"].Value = "chartAP_"
                                       + nextRow.ToString();

                foreach (XmlNode childNode in xmlNode.ChildNodes)
                {
                    if (childNode.Name.Equals("Value"))
                    {
                        childNode.InnerText = "AP_" + nextRow.ToString();
                    }

                }
            }

            // The PP chart's Value child becomes "PP_" plus nextRow.
            if (xmlNode.Attributes["Name"].Value.Equals("chartPP_"
                                                                    + iRow))
            {
                xmlNode.Attributes["Name"].Value = "chartPP_"
                                       + nextRow.ToString();

                foreach (XmlNode childNode in xmlNode.ChildNodes)
                {
                    if (childNode.Name.Equals("Value"))
                    {
                        childNode.InnerText = "PP_" + nextRow.ToString();
                    }

                }
            }

            // The CPP chart's Value child becomes "CPP_" plus nextRow.
            if (xmlNode.Attributes["Name"].Value.Equals("chartCPP_"
                                                                 + iRow))
            {
                xmlNode.Attributes["Name"].Value = "chartCPP_"
                                       + nextRow.ToString();

                foreach (XmlNode childNode in xmlNode.ChildNodes)
                {
                    if (childNode.Name.Equals("Value"))
                    {
                        childNode.InnerText = "CPP_" + nextRow.ToString();
                    }

                }
            }

            // The AIX chart's Value child becomes "AIX_" plus nextRow, the last of the chart
            // branches.
            if (xmlNode.Attributes["Name"].Value.Equals("chartAIX_"
                                                             + iRow))
            {
                xmlNode.Attributes["Name"].Value = "chartAIX_"
                                       + nextRow.ToString();

                foreach (XmlNode childNode in xmlNode.ChildNodes)
                {
                    if (childNode.Name.Equals("Value"))
                    {
                        childNode.InnerText = "AIX_" + nextRow.ToString();
                    }

                }
            }

            // From here on, the names carry a column number before the row suffix, and only the
            // trailing row part changes. With iRow 2 and nextRow 5, "txtDRMAP_4_2" becomes
            // "txtDRMAP_4_5", and the "_4_" part is kept.
            if (xmlNode.Attributes["Name"].Value.Equals("lblDRNo_0_"
                                                                 + iRow))
            {
                xmlNode.Attributes["Name"].Value = "lblDRNo_0_"
                                        + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("txtDRNo_0_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "txtDRNo_0_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("lblDRTime_1_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "lblDRTime_1_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("txtDRTime_1_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "txtDRTime_1_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("lblDRSysDia_2_"
                                                                  + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "lblDRSysDia_2_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("txtDRSysDia_2_"
                                                                  + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "txtDRSysDia_2_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("lblDRHR_3_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "lblDRHR_3_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("txtDRHR_3_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "txtDRHR_3_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("lblDRMAP_4_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "lblDRMAP_4_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("txtDRMAP_4_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "txtDRMAP_4_" + nextRow.ToString();
            }
            // Label and text pairs continue with columns 5 to 9. Each pair shares one column
            // number, so a label and its value always move to the same new row together.
            if (xmlNode.Attributes["Name"].Value.Equals("lblDRCSysDia_5_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "lblDRCSysDia_5_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("txtDRCSysDia_5_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "txtDRCSysDia_5_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("lblDRCAIX_6_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "lblDRCAIX_6_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("txtDRCAIX_6_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "txtDRCAIX_6_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("lblDRCAIX75_7_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "lblDRCAIX75_7_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("txtDRCAIX75_7_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "txtDRCAIX75_7_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("lblDRCAP_8_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "lblDRCAP_8_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("txtDRCAP_8_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "txtDRCAP_8_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("lblDRCPP_9_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "lblDRCPP_9_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value.Equals("txtDRCPP_9_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "txtDRCPP_9_" + nextRow.ToString();
            }

            // Column 10 is the comment cell. It is the last of the numbered dose-response cells
            // before the DST group.
            if (xmlNode.Attributes["Name"].Value.Equals("lblDRComment_10_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "lblDRComment_10_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtDRComment_10_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "txtDRComment_10_" + nextRow.ToString();
            }

            // The DST items restart their column numbering at 0 and follow the same rule. Only the
            // part after the final underscore is replaced with nextRow.
            if (xmlNode.Attributes["Name"].Value.Equals("lblDSTLabel_0_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "lblDSTLabel_0_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtDSTLabel_0_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "txtDSTLabel_0_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("lblDSTSYS_1_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "lblDSTSYS_1_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtDSTSYS_1_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "txtDSTSYS_1_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("lblDSTDIA_2_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "lblDSTDIA_2_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtDSTDIA_2_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "txtDSTDIA_2_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("lblDSTCSYS_3_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "lblDSTCSYS_3_" + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value.Equals("txtDSTCSYS_3_" + iRow))
            {
                xmlNode.Attributes["Name"]
                    .Value = "txtDSTCSYS_3_" + nextRow.ToString();
            }
        }

        /// <summary>
        /// Renames one additional-time-period report item from prefix plus iRow to prefix plus
        /// nextRow. It works in the same way as the dose-response renamer, with exact matching and
        /// a required Name attribute. ModifyAdditionalTimePeriodTablix calls it once for each
        /// Textbox in the tablix cells.
        /// </summary>
        private void ModifyAdditionalTimePeriodTextBoxs(ref XmlNode xmlNode,
                                  int iRow, int nextRow)
        {
            // The title and BP-load items have no column number. With iRow 1 and nextRow 3,
            // "txtADTPTitle_1" becomes "txtADTPTitle_3".
            if (xmlNode.Attributes["Name"].Value
               .Equals("txtADTPTitle_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "txtADTPTitle_"
                             + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value
                .Equals("lblADTPBPLoad_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "lblADTPBPLoad_"
                            + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value
                .Equals("txtADTPBPLoad_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "txtADTPBPLoad_"
                                       + nextRow.ToString();
            }
            // These names embed a column index (0 to 6) before the row suffix, and the index is
            // kept. With iRow 1 and nextRow 3, "lblADTPType_0_1" becomes "lblADTPType_0_3".
            if (xmlNode.Attributes["Name"].Value
                .Equals("lblADTPType_0_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "lblADTPType_0_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value
                .Equals("txtADTPType_0_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "txtADTPType_0_" + nextRow.ToString();
            }
            if (xmlNode.Attributes["Name"].Value
                .Equals("lblADTPMean_1_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "lblADTPMean_1_"
                                       + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value
                .Equals("txtADTPMean_1_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "txtADTPMean_1_"
                                       + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value
                .Equals("lblADTPStdDev_2_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "lblADTPStdDev_2_"
                                       + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value
                .Equals("txtADTPStdDev_2_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "txtADTPStdDev_2_"
                                       + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value
                .Equals("lblADTPMaxTime_3_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "lblADTPMaxTime_3_"
                                       + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value
                .Equals("txtADTPMaxTime_3_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "txtADTPMaxTime_3_"
                                       + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value
                .Equals("lblADTPMinTime_4_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "lblADTPMinTime_4_"
                                       + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value
                .Equals("txtADTPMinTime_4_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "txtADTPMinTime_4_"
                                       + nextRow.ToString();
            }

            // The threshold pair keeps its column 5 and only changes the row suffix, like the
            // other numbered cells.
            if (xmlNode.Attributes["Name"].Value
                .Equals("lblADTPAboveThreshold_5_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "lblADTPAboveThreshold_5_"
                             + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value
                .Equals("txtADTPAboveThreshold_5_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "txtADTPAboveThreshold_5_"
                                       + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value
               .Equals("lblADTPCV_6_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "lblADTPCV_6_"
                                       + nextRow.ToString();
            }

            if (xmlNode.Attributes["Name"].Value
                .Equals("txtADTPCV_6_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "txtADTPCV_6_"
                                       + nextRow.ToString();
            }
        }

        /// <summary>
        /// Renumbers a single time-slice line item. There are no child nodes to adjust, only the
        /// Name attribute. The node must have a Name attribute.
        /// </summary>
        private void ModifyLine(ref XmlNode xmlNode,
                                  int iRow, int nextRow)
        {
            if (xmlNode.Attributes["Name"].Value.Equals("lineTimeSlice_" + iRow))
            {
                xmlNode.Attributes["Name"].Value = "lineTimeSlice_" + nextRow.ToString();
            }
        }

        /// <summary>
        /// Renumbers one additional-time-period tablix and the items it holds. It makes three
        /// changes in one pass over the direct children: the cell textboxes through
        /// ModifyAdditionalTimePeriodTextBoxs, the dataset name text, and the Details group name.
        /// Children with other names are passed over unchanged.
        /// </summary>
        private void ModifyAdditionalTimePeriodTablix(ref XmlNode xmlNode,
                                  int iRow, int nextRow)
        {
            // The tablix's own name changes only on an exact match. Its contents are walked below
            // either way, so its inner items are still renumbered when the tablix name carries
            // another suffix.
            if (xmlNode.Attributes["Name"].Value
                .Equals("TbxAdditionalTimePeriod_" + iRow))
            {
                xmlNode.Attributes["Name"].Value
                    = "TbxAdditionalTimePeriod_" + nextRow.ToString();
            }

            // A switch on the element name picks which rewrite applies to each direct child of the
            // tablix.
            foreach (XmlNode childNode in xmlNode.ChildNodes)
            {
                switch (childNode.Name)
                {

                    // The walk follows the RDL nesting TablixBody, TablixRows, TablixRow,
                    // TablixCells, TablixCell, CellContents, then Textbox. Only a Textbox that
                    // sits directly under CellContents is reached. A textbox wrapped in another
                    // container inside a cell is not renamed here.
                    case "TablixBody":
                        {
                            foreach (XmlNode nextChildNode in childNode
                                                     .ChildNodes)
                            {
                                if (nextChildNode.Name == "TablixRows")
                                {
                                    foreach (XmlNode TablixRowNode
                           in nextChildNode.ChildNodes)
                                    {
                                        if (TablixRowNode.Name == "TablixRow")
                                        {
                                            foreach (XmlNode TablixCellsNode
                                                 in TablixRowNode.ChildNodes)
                                            {
                                                if (TablixCellsNode.Name ==
                                                       "TablixCells")
                                                {
                                                    foreach (XmlNode cellsCountnode in
                                             TablixCellsNode.ChildNodes)
                                                    {
                                                        if (cellsCountnode.Name ==
                                                       "TablixCell")
                                                        {
                                                            foreach (XmlNode
                                                    TablixCellNode
                                              in cellsCountnode.ChildNodes)
                                                            {
                                                                if (TablixCellNode.Name ==
   "CellContents")
                                                                {
                                                                    foreach (XmlNode replicateNode
                                          in TablixCellNode.ChildNodes)
                                                                    {
                                                                        if (replicateNode.Name == "Textbox")
                                                                        {
                                                                            // A foreach iteration variable cannot be passed by
                                                                            // ref in C#, so it is copied to a local first. Both
                                                                            // refer to the same XmlNode, so the rename changes
                                                                            // the report document.
                                                                            var xmlNewNode = replicateNode;
                                                                            this.ModifyAdditionalTimePeriodTextBoxs(ref xmlNewNode
                                                                              , iRow, nextRow);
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
                        }

                        break;

                    // The dataset name is stored as the text content of DataSetName. Its child
                    // text nodes are scanned, and their Value is the text itself.
                    case "DataSetName":
                        {
                            int count = 0;

                            while (count < childNode.ChildNodes
                                                     .Count)
                            {
                                // Only a text equal to "dsAdditionalTimePeriod_" plus iRow is
                                // replaced. Any other dataset name is left as it is, and the loop
                                // moves on.
                                if (childNode.ChildNodes[count]
                                    .Value.Equals("dsAdditionalTimePeriod_"
                                                  + iRow))
                                {
                                    childNode.ChildNodes[count].Value
                                        = "dsAdditionalTimePeriod_"
                                        + nextRow.ToString();
                                    // The loop stops after the first matching text node, so at
                                    // most one dataset reference is rewritten per DataSetName
                                    // element.
                                    break;
                                }
                                else
                                {
                                    count++;
                                }
                            }

                        }

                        break;
                    // The row hierarchy holds the group definitions. Under each TablixMember, a
                    // Group named "Details_" plus iRow is renamed so that the group name follows
                    // the new row index.
                    case "TablixRowHierarchy":
                        {
                            int count = 0;

                            while (count < childNode.ChildNodes
                                                    .Count)
                            {
                                // Every child is examined, and count always advances. Each
                                // TablixMembers element under the hierarchy is searched, not just
                                // the first.
                                if (childNode.ChildNodes[count].Name ==
                                    "TablixMembers")
                                {
                                    for (int index = 0;
                                    index < childNode.ChildNodes[count].ChildNodes.Count; index++)
                                    {
                                        if (childNode.ChildNodes[count].ChildNodes[index]
                                            .Name == "TablixMember")
                                        {
                                            for (int indexChild = 0; indexChild <
                                                           childNode.ChildNodes[count].ChildNodes[index].ChildNodes.Count;
                                                   indexChild++)
                                            {

                                                // Both the element name and its Name attribute must
                                                // match. A Group without a Name attribute would fail
                                                // on the attribute read.
                                                if (childNode.ChildNodes[count].ChildNodes[index].ChildNodes[indexChild]
                                                    .Name.Equals("Group")
                                                    && childNode.ChildNodes[count].ChildNodes[index].ChildNodes[indexChild].Attributes[
                                                   "Name"].Value.Equals("Details_" + iRow))
                                                {
                                                    childNode.ChildNodes[count].ChildNodes[index].ChildNodes[indexChild].Attributes[
                                                   "Name"].Value = "Details_" + nextRow.ToString();
                                                    // This break leaves only the innermost loop. The
                                                    // scan still goes on to the next TablixMember, so
                                                    // each member can have its own matching group
                                                    // renamed.
                                                    break;
                                                }

                                            }

                                        }

                                    }
                                }
                                count++;
                            }

                        }
                        break;
                }
            }

        }

        /// <summary>
        /// Renumbers one dose-statistics tablix in the same three ways as the
        /// additional-time-period tablix, then moves it down the page. sectionTop is a running
        /// vertical position in centimetres, shared through ref. The tablix is placed at it, and on
        /// return it has been advanced past the tablix, ready for whatever the caller lays out
        /// next.
        /// </summary>
        private void ModifyDosageResponseStatisticsTablix(ref XmlNode xmlNode,
                                  int iRow, int nextRow, ref double sectionTop)
        {

            // The tablix name is rewritten only on an exact match of "tblDoseStatistics_" plus
            // iRow. The child walk below runs whatever the name is.
            if (xmlNode.Attributes["Name"].Value
                 .Equals("tblDoseStatistics_" + iRow))
            {
                xmlNode.Attributes["Name"].Value
                    = "tblDoseStatistics_" + nextRow.ToString();
            }

            foreach (XmlNode childNode in xmlNode.ChildNodes)
            {
                switch (childNode.Name)
                {
                    
                    // The same cell walk as the other tablixes, down to Textbox elements under
                    // CellContents. Here each textbox goes to the dose-response renamer. Only
                    // Textbox elements are handed over on this path.
                    case "TablixBody":
                        {
                            foreach (XmlNode nextChildNode in childNode
                                                     .ChildNodes)
                            {
                                if (nextChildNode.Name == "TablixRows")
                                {
                                    foreach (XmlNode TablixRowNode
                           in nextChildNode.ChildNodes)
                                    {
                                        if (TablixRowNode.Name == "TablixRow")
                                        {
                                            foreach (XmlNode TablixCellsNode
                                                 in TablixRowNode.ChildNodes)
                                            {
                                                if (TablixCellsNode.Name ==
                                                       "TablixCells")
                                                {
                                                    foreach (XmlNode cellsCountnode in
                                             TablixCellsNode.ChildNodes)
                                                    {
                                                        if (cellsCountnode.Name ==
                                                       "TablixCell")
                                                        {
                                                            foreach (XmlNode
                                                    TablixCellNode
                                              in cellsCountnode.ChildNodes)
                                                            {
                                                                if (TablixCellNode.Name ==
   "CellContents")
                                                                {
                                                                    foreach (XmlNode replicateNode
                                          in TablixCellNode.ChildNodes)
                                                                    {
                                                                        if (replicateNode.Name == "Textbox")
                                                                        {
                                                                            var xmlNewNode = replicateNode;
                                                                            this.ModifyDosageResponseTextBoxs(ref xmlNewNode
                                                                              , iRow, nextRow);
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
                        }

                        break;

                    // The dataset reference "dsDosageResponseStatistics_" plus iRow is replaced in
                    // the first text child that matches, then the scan stops.
                    case "DataSetName":
                        {
                            int count = 0;

                            while (count < childNode.ChildNodes
                                                     .Count)
                            {
                                if (childNode.ChildNodes[count]
                                    .Value.Equals("dsDosageResponseStatistics_"
                                                  + iRow))
                                {
                                    childNode.ChildNodes[count].Value
                                        = "dsDosageResponseStatistics_"
                                        + nextRow.ToString();
                                    break;
                                }
                                else
                                {
                                    count++;
                                }
                            }

                        }

                        break;
                    // The statistics tablix names its detail group "DetailsStats_" rather than
                    // "Details_". That keeps its group name apart from the group names the other
                    // two tablix methods rename.
                    case "TablixRowHierarchy":
                        {
                            int count = 0;

                            while (count < childNode.ChildNodes
                                                    .Count)
                            {
                                if (childNode.ChildNodes[count].Name ==
                                    "TablixMembers")
                                {
                                    for (int index = 0;
                                    index < childNode.ChildNodes[count].ChildNodes.Count; index++)
                                    {
                                        if (childNode.ChildNodes[count].ChildNodes[index]
                                            .Name == "TablixMember")
                                        {
                                            for (int indexChild = 0; indexChild <
                                                           childNode.ChildNodes[count].ChildNodes[index].ChildNodes.Count;
                                                   indexChild++)
                                            {

                                                // The match requires a Group element whose Name
                                                // attribute is exactly "DetailsStats_" plus iRow.
                                                // Other groups in the same member are skipped.
                                                if (childNode.ChildNodes[count].ChildNodes[index].ChildNodes[indexChild]
                                                    .Name.Equals("Group")
                                                    && childNode.ChildNodes[count].ChildNodes[index].ChildNodes[indexChild].Attributes[
                                                   "Name"].Value.Equals("DetailsStats_" + iRow))
                                                {
                                                    childNode.ChildNodes[count].ChildNodes[index].ChildNodes[indexChild].Attributes[
                                                   "Name"].Value = "DetailsStats_" + nextRow.ToString();
                                                    break;
                                                }

                                            }

                                        }

                                    }
                                }
                                count++;
                            }

                        }
                        break;
                    // Top and Height are handled in the order they appear in the tablix element.
                    // The example assumes Top comes first. With sectionTop 10.0 and Height
                    // "4.5cm", Top is written as "10.065cm" and sectionTop ends at 14.565.
                    case "Top":
                        {
                            // A gap of 0.065 cm is added before the tablix is placed. This keeps
                            // successive stacked sections from touching edge to edge.
                            sectionTop = sectionTop + .065;
                            // Invariant culture always gives a "." decimal separator, whatever the
                            // user's regional settings are. A separator such as "," could not be
                            // read back as a length in the report.
                            childNode.InnerText = sectionTop
        .ToString(System.Globalization.CultureInfo.InvariantCulture)
        + "cm";
                        }

                        break;
                    case "Height":
                        {

                            // The text is parsed with the invariant culture to match how the Top
                            // values are written.
                            sectionTop = sectionTop +
                                Convert.ToDouble(childNode.InnerText
           .Replace("cm", string.Empty)
        , System.Globalization.CultureInfo.InvariantCulture);
                        }

                        break;
                }
            }

        }

        /// <summary>
        /// Renumbers one time-slice tablix: its own name, every cell Textbox through
        /// ModifyTextBoxs, its dataset reference and its Details group. It walks the tablix in the
        /// same way as the additional-time-period version, without moving it on the page.
        /// </summary>
        private void ModifyTablix(ref XmlNode xmlNode,
                                  int iRow, int nextRow)
        {

            // The tablix name changes only when it is exactly "tablixTimeSlice_" plus iRow.
            if (xmlNode.Attributes["Name"].Value
                .Equals("tablixTimeSlice_" + iRow))
            {
                xmlNode.Attributes["Name"].Value
                    = "tablixTimeSlice_" + nextRow.ToString();
            }

            foreach (XmlNode childNode in xmlNode.ChildNodes)
            {
                switch (childNode.Name)
                {

                    case "TablixBody":
                        {
                            foreach (XmlNode nextChildNode in childNode
                                                     .ChildNodes)
                            {
                                if (nextChildNode.Name == "TablixRows")
                                {
                                    foreach (XmlNode TablixRowNode
                           in nextChildNode.ChildNodes)
                                    {
                                        if (TablixRowNode.Name == "TablixRow")
                                        {
                                            foreach (XmlNode TablixCellsNode
                                                 in TablixRowNode.ChildNodes)
                                            {
                                                if (TablixCellsNode.Name ==
                                                       "TablixCells")
                                                {
                                                    foreach (XmlNode cellsCountnode in
                                             TablixCellsNode.ChildNodes)
                                                    {
                                                        if (cellsCountnode.Name ==
                                                       "TablixCell")
                                                        {
                                                            foreach (XmlNode
                                                    TablixCellNode
                                              in cellsCountnode.ChildNodes)
                                                            {
                                                                if (TablixCellNode.Name ==
   "CellContents")
                                                                {
                                                                    foreach (XmlNode replicateNode
                                          in TablixCellNode.ChildNodes)
                                                                    {
                                                                        // Each Textbox found directly under CellContents is
                                                                        // passed on through a local copy. The by-ref call
                                                                        // needs a variable, not the foreach iteration
                                                                        // variable.
                                                                        if (replicateNode.Name == "Textbox")
                                                                        {
                                                                            var xmlNewNode = replicateNode;
                                                                            this.ModifyTextBoxs(ref xmlNewNode
                                                                              , iRow, nextRow);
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
                        }

                        break;

                    // The first text child equal to "dsTimeSlice_" plus iRow is switched to
                    // nextRow, and the scan stops there.
                    case "DataSetName":
                        {
                            int count = 0;

                            while (count < childNode.ChildNodes
                                                     .Count)
                            {
                                if (childNode.ChildNodes[count]
                                    .Value.Equals("dsTimeSlice_"
                                                  + iRow))
                                {
                                    childNode.ChildNodes[count].Value
                                        = "dsTimeSlice_"
                                        + nextRow.ToString();
                                    break;
                                }
                                else
                                {
                                    count++;
                                }
                            }

                        }

                        break;
                    // The Details group is renamed with the same prefix that the
                    // additional-time-period tablix uses. Each tablix handles only its own node,
                    // so the two do not interfere within a call.
                    case "TablixRowHierarchy":
                        {
                            int count = 0;

                            while (count < childNode.ChildNodes
                                                    .Count)
                            {
                                if (childNode.ChildNodes[count].Name ==
                                    "TablixMembers")
                                {
                                    for (int index = 0;
                                    index < childNode.ChildNodes[count].ChildNodes.Count; index++)
                                    {
                                        if (childNode.ChildNodes[count].ChildNodes[index]
                                            .Name == "TablixMember")
                                        {
                                            for (int indexChild = 0; indexChild <
                                                           childNode.ChildNodes[count].ChildNodes[index].ChildNodes.Count;
                                                   indexChild++)
                                            {

                                                // A Group element and an exact "Details_" plus iRow
                                                // name are both required before the rename.
                                                if (childNode.ChildNodes[count].ChildNodes[index].ChildNodes[indexChild]
                                                    .Name.Equals("Group")
                                                    && childNode.ChildNodes[count].ChildNodes[index].ChildNodes[indexChild].Attributes[
                                                   "Name"].Value.Equals("Details_" + iRow))
                                                {
                                                    childNode.ChildNodes[count].ChildNodes[index].ChildNodes[indexChild].Attributes[
                                                   "Name"].Value = "Details_" + nextRow.ToString();
                                                    break;
                                                }

                                            }

                                        }

                                    }
                                }
                                count++;
                            }

                        }
                        break;
                }
            }

        }

        /// <summary>
        /// LogEvent
        /// </summary>
        /// <param name="landenexEvent">landenex event</param>
        private void LogEvent(LANDENEXEvent landenexEvent)
        {
            // Writes the event's description to the application log under the current user's name.
            // Failures are rethrown as exceptions of the application's own types.
            try
            {
                // When no user is logged in, the entry is written under the name "AppDefault"
                // rather than failing on a null user.
                string LoggedInuserName = AuthEngine.Instance.LANDENEXLoggedInUser != null ?
                    AuthEngine.Instance.LANDENEXLoggedInUser.UserName : "AppDefault";
                Log.Instance.Write(
                     landenexEvent.Description(), LoggedInuserName);
            }
            catch (LANDENEXModelException)
            {
                // A plain throw rethrows a LANDENEXModelException unchanged, with its original
                // stack trace, so it is not wrapped a second time.
                throw;
            }
            catch (Exception exception)
            {
               // Any other failure from the auth or logging calls is wrapped, so callers of the
               // view model see a LANDENEXViewModelException with the original as its cause.
               throw new DataComponents.LANDENEXViewModelException(exception);
            }
        }
    }
}
