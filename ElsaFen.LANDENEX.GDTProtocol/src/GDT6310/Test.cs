/*
 * One test entry of a 6310 file, written by TestWriter. The constructor creates the list
 * properties, which cannot be replaced. ReadingDate supplies both the reading-date field and the
 * reading-time field.
 */
using System;
using System.Collections.Generic;
using ElsaFen.LANDENEX.GDTProtocol.Models;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310
{
    public class Test
    {
        public Test()
        {
            TestMaterialSpecifications = new List<string>();
            DataStreams = new List<string>();
            Comments = new List<string>();
            ResultsTexts = new List<string>();
        }

        public string Id { get; set; }
        public string TestName { get; set; }
        public string TestMaterialId { get; set; }
        public int? TestMaterialIndex { get; set; }
        public string TestMaterialLabel { get; set; }
        public List<string> TestMaterialSpecifications { get; }
        public string DataStreamUnits { get; set; }
        public List<string> DataStreams { get; }
        /// <summary>
        /// Written as B when Invalid, as K for any other value, and omitted when null.
        /// </summary>
        public TestStatus? TestStatus { get; set; }
        /// <summary>
        /// Setting ResultValue or either threshold makes Unit required when the test is written.
        /// </summary>
        public float? ResultValue { get; set; }
        public string Unit { get; set; }
        public DateTime? ReadingDate { get; set; }
        public string StandardValueText { get; set; }
        public float? LowerThresholdStandardValue { get; set; }
        public float? UpperThresholdStandardValue { get; set; }
        public List<string> Comments { get; }
        public List<string> ResultsTexts { get; }
        public string Signature { get; set; }
    }
}
