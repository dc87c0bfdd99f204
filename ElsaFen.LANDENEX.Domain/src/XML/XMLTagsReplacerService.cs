/*
 * Fills a text template for a patient program by replacing marker strings with escaped values
 * taken from the program, its brachial and central blood-pressure readings, its dosage-response
 * sequences and its additional time periods. The public method runs one pass for %@%{name} markers
 * and then one for %@%[name] markers. Each pass fills patient-level markers across the whole text
 * first. It then fills reading counts and repeated reading sections, then dosage sections with
 * nested reading sets, and last the additional time periods block. A repeated section is the text
 * between a start marker and an end marker: it is copied once per item, each copy is filled from
 * that item's tag map, and the joined copies replace the section together with its markers.
 */
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;

namespace ElsaFen.LANDENEX.Domain.XML
{
    public class XMLTagsReplacerService
    {
        /// <summary>
        /// Each prefix/suffix pair defines one marker style; WrapTag joins them around a tag name,
        /// so "PatientID" becomes "%@%{PatientID}" or "%@%[PatientID]". The closing suffix makes
        /// each marker an exact match, so the tag "Time" does not match inside
        /// "%@%{TimeOfReading}".
        /// </summary>
        private const string _prefixCurlyBraces = "%@%{";
        private const string _suffixCurlyBraces = "}";
        private const string _prefixSquareBraces = "%@%[";
        private const string _suffixSquareBraces = "]";

        /// <summary>
        /// The curly-brace pass runs before the square-bracket pass, and the second pass works on
        /// the output of the first, so one template can mix both styles. Each pass rebuilds its tag
        /// maps and re-reads the program, so "CurrentTime" is computed once per pass.
        /// </summary>
        public string ReplaceXmlTags(LANDENEXPatientProgram patientProgram, string xmlContent)
        {
            xmlContent = new XmlTagsReplacerByType(_prefixCurlyBraces, _suffixCurlyBraces).ReaplceXmlTags(patientProgram, xmlContent);
            xmlContent = new XmlTagsReplacerByType(_prefixSquareBraces, _suffixSquareBraces).ReaplceXmlTags(patientProgram, xmlContent);

            return xmlContent;
        }

        /// <summary>
        /// Holds one marker style and performs every replacement for it. Instances keep no state
        /// between calls except the prefix and suffix.
        /// </summary>
        private class XmlTagsReplacerByType
        {
            private readonly string _prefix;
            private readonly string _suffix;
            public XmlTagsReplacerByType(string prefix, string suffix)
            {
                _prefix = prefix;
                _suffix = suffix;
            }

            /// <summary>
            /// The order of steps matters. Patient tags are replaced everywhere first, so they are
            /// already filled inside section templates before those templates are copied. Count
            /// markers are replaced before section expansion, so they are filled even when the
            /// matching section markers are absent.
            /// </summary>
            public string ReaplceXmlTags(LANDENEXPatientProgram patientProgram, string xmlContent)
            {
                var patientProgramTags = Tags.GetPatientProgramTags();

                foreach (string tag in patientProgramTags.Keys)
                {
                    string xmlTag = WrapTag(tag);
                    // EscapeValue turns XML-special characters into entities. A null value passes
                    // through SecurityElement.Escape as null, and string.Replace with a null new
                    // value removes the marker.
                    xmlContent = xmlContent.Replace(xmlTag, EscapeValue(patientProgramTags[tag].Invoke(patientProgram)));
                }

                // Materialised once so that every FindAll filter below works on the same list
                // without enumerating the source again.
                var bpDatas = patientProgram.BrachialBPData.ToList();

                // Every reading is included here with no filter. When the list is empty, the count
                // becomes "0" and the section, markers included, is replaced by an empty string.
                xmlContent = BuildAndReplaceSectionIfContainsSectionTags("ReadingSetAllStart", "ReadingSetAllEnd", "ReadingCountAll", patientProgram, xmlContent, bpDatas);

                // The ToLower comparisons make the flag checks case-insensitive, so "True" and
                // "TRUE" both match. Omitted readings must be tagged and carry a non-empty error
                // code.
                var omittedBPDatas = bpDatas.FindAll(bpData => bpData.IsTagged.ToLower() == "true" && !string.IsNullOrEmpty(bpData.ErrorCode));
                xmlContent = BuildAndReplaceSectionIfContainsSectionTags("ReadingSetOmittedStart", "ReadingSetOmittedEnd", "ReadingCountOmitted", patientProgram, xmlContent, omittedBPDatas);

                // The edited set is every untagged reading. The awake and asleep sets below are
                // the untagged readings split by IsAwake, so together they cover the edited set
                // only where IsAwake reads "true" or "false".
                var edittedBPDatas = bpDatas.FindAll(bpData => bpData.IsTagged.ToLower() == "false");
                xmlContent = BuildAndReplaceSectionIfContainsSectionTags("ReadingSetEdittedStart", "ReadingSetEdittedEnd", "ReadingCountEditted", patientProgram, xmlContent, edittedBPDatas);

                var awakeBPDatas = bpDatas.FindAll(bpData => bpData.IsAwake.ToLower() == "true" && bpData.IsTagged.ToLower() == "false");
                xmlContent = BuildAndReplaceSectionIfContainsSectionTags("ReadingSetAwakeStart", "ReadingSetAwakeEnd", "ReadingCountAwake", patientProgram, xmlContent, awakeBPDatas);

                var asleepBPDatas = bpDatas.FindAll(bpData => bpData.IsAwake.ToLower() == "false" && bpData.IsTagged.ToLower() == "false");
                xmlContent = BuildAndReplaceSectionIfContainsSectionTags("ReadingSetAsleepStart", "ReadingSetAsleepEnd", "ReadingCountAsleep", patientProgram, xmlContent, asleepBPDatas);


                // The dosage block is expanded only when both markers are present and the sequence
                // collection is non-null. An empty collection yields an empty string, which
                // removes the section.
                if (ContainsSectionTags(xmlContent, "DoseSetStart", "DoseSetEnd") && patientProgram.DosageResponseSequences != null)
                {
                    var dosageResponses = patientProgram.DosageResponseSequences;
                    var dosageEntriesXml = BuildDosageSection(dosageResponses, xmlContent, "DoseSetStart", "DoseSetEnd");
                    var currentSection = GetSectionXmlWithTags(xmlContent, "DoseSetStart", "DoseSetEnd");
                    xmlContent = xmlContent.Replace(currentSection, dosageEntriesXml);
                }

                // This checks for the bare name without prefix or suffix, so it also matches when
                // only the other marker style is present. In that case the Replace in
                // BuildAdditionalTimePeriodsSection finds nothing and the text is unchanged.
                if (xmlContent.Contains("AdditionaTimePeriods"))
                {
                    xmlContent = BuildAdditionalTimePeriodsSection(patientProgram.AdditionalTimePeriods, xmlContent);
                }

                return xmlContent;
            }

            /// <summary>
            /// Returns the text with the count marker set to bpDatas.Count, and with the section
            /// replaced when both its markers exist. For example, three readings turn
            /// "%@%{ReadingCountAll}" into "3".
            /// </summary>
            private string BuildAndReplaceSectionIfContainsSectionTags(string startSectionTag, string endSectionTag, string sectionCountTag, LANDENEXPatientProgram patientProgram, string xmlContent, List<AWPBPData> bpDatas)
            {
                sectionCountTag = WrapTag(sectionCountTag);

                xmlContent = xmlContent.Replace(sectionCountTag, bpDatas.Count.ToString());

                if (ContainsSectionTags(xmlContent, startSectionTag, endSectionTag))
                {
                    var section = BuildSection(patientProgram, bpDatas, xmlContent, startSectionTag, endSectionTag);
                    xmlContent = ReplaceXMLContentWithSection(xmlContent, section, startSectionTag, endSectionTag);
                }

                return xmlContent;
            }

            /// <summary>
            /// Replace swaps every occurrence of the exact current section text, markers included,
            /// for the built content.
            /// </summary>
            private string ReplaceXMLContentWithSection(string xmlContent, string section, string startSectionTag, string endSectionTag)
            {
                var currentSection = GetSectionXmlWithTags(xmlContent, startSectionTag, endSectionTag);
                return xmlContent.Replace(currentSection, section);
            }

            /// <summary>
            /// Both wrapped markers must be present anywhere in the text; their order is not
            /// checked here.
            /// </summary>
            private bool ContainsSectionTags(string xmlContent, string startSectionTag, string endSectionTag)
            {
                startSectionTag = WrapTag(startSectionTag);
                endSectionTag = WrapTag(endSectionTag);

                return xmlContent.Contains(startSectionTag) && xmlContent.Contains(endSectionTag);
            }

            /// <summary>
            /// Returns the template between the first start marker and the first end marker,
            /// excluding both. It is called only after ContainsSectionTags, so IndexOf does not
            /// return -1 here. The first end marker must come after the first start marker, or
            /// Substring gets a negative length and throws.
            /// </summary>
            private string GetSectionXMLWithoutTags(string xmlContent, string startTag, string endTag)
            {
                startTag = WrapTag(startTag);
                endTag = WrapTag(endTag);

                var startIndex = xmlContent.IndexOf(startTag) + startTag.Length;
                var length = xmlContent.IndexOf(endTag) - startIndex;
                return xmlContent.Substring(startIndex, length);
            }

            /// <summary>
            /// Same span as GetSectionXMLWithoutTags, but it includes both markers. For example,
            /// with "%@%{A}x%@%{B}" and tags A and B, start is 0 and length is 6 + 7 + 0 = 13, so
            /// the whole string is returned.
            /// </summary>
            private string GetSectionXmlWithTags(string xmlContent, string startTag, string endTag)
            {
                startTag = WrapTag(startTag);
                endTag = WrapTag(endTag);

                var startIndex = xmlContent.IndexOf(startTag);
                var length = xmlContent.IndexOf(endTag) + endTag.Length - startIndex;
                return xmlContent.Substring(startIndex, length);
            }

            /// <summary>
            /// Makes one copy of the template for each reading, in list order, and fills it from
            /// that reading's tag map. Tags with no entry in the map are left in the copy as they
            /// are.
            /// </summary>
            private string BuildSection(LANDENEXPatientProgram patientProgram, List<AWPBPData> bpDatas, string xmlContent, string startTag, string endTag)
            {
                StringBuilder sectionStringBuilder = new StringBuilder();

                foreach (var bpData in bpDatas)
                {
                    // The template is re-read from the unchanged xmlContent on each iteration, so
                    // each copy starts from a fresh unfilled template.
                    var section = GetSectionXMLWithoutTags(xmlContent, startTag, endTag);
                    var bpDataTags = Tags.CreateBpDataTags(patientProgram, bpData);

                    foreach (string tag in bpDataTags.Keys)
                    {
                        string xmlTag = WrapTag(tag);
                        section = section.Replace(xmlTag, EscapeValue(bpDataTags[tag]));
                    }

                    sectionStringBuilder.Append(section);
                }

                return sectionStringBuilder.ToString();
            }

            /// <summary>
            /// For each sequence, it fills the Name, Duration, Samples and Time markers in a fresh
            /// copy of the DoseSet template. Any nested ReadingSet section in that copy is then
            /// expanded, and the filled copies are concatenated in collection order.
            /// </summary>
            private string BuildDosageSection(System.Collections.ObjectModel.Collection<DosageResponseSequence> dosageResponses, string xmlContent, string startTag, string endTag)
            {
                StringBuilder dosageEntriesStringBuilder = new StringBuilder();
                // A single builder is shared by all sequences; BuildSectionIfContainsReadingSetTag
                // clears it before each use, so readings from one sequence do not carry over to
                // the next.
                StringBuilder readingContentStringBuilder = new StringBuilder();

                var dosageResponseTags = Tags.CreateDosageResponseTags();
                var dosageResponseReadingColumns = Tags.CreateDosageResponseReadingTags();

                foreach (var dosageResponse in dosageResponses)
                {
                    var doseResponseSectionXml = GetSectionXMLWithoutTags(xmlContent, startTag, endTag);

                    foreach (string tag in dosageResponseTags.Keys)
                    {
                        string xmlTag = WrapTag(tag);
                        doseResponseSectionXml = doseResponseSectionXml.Replace(xmlTag, EscapeValue(dosageResponseTags[tag].Invoke(dosageResponse)));
                    }

                    doseResponseSectionXml = BuildSectionIfContainsReadingSetTag(readingContentStringBuilder, dosageResponseReadingColumns, dosageResponse, doseResponseSectionXml);
                    dosageEntriesStringBuilder.Append(doseResponseSectionXml);
                }

                return dosageEntriesStringBuilder.ToString();
            }

            /// <summary>
            /// The nested markers are looked for in the already filled dosage entry, not in the
            /// whole document. The builder is passed in so it can be reused; its contents on return
            /// are the readings of this entry only.
            /// </summary>
            private string BuildSectionIfContainsReadingSetTag(StringBuilder readingSetContentBuilder, Dictionary<string, Func<BPDataReading, string>> doseResponseReadingColumns, DosageResponseSequence dosageResponse, string dosageEntryXML)
            {
                var readingSetStartTag = "ReadingSetStart";
                var readingSetEndTag = "ReadingSetEnd";

                if (ContainsSectionTags(dosageEntryXML, readingSetStartTag, readingSetEndTag))
                {
                    // Clearing is required because the same builder serves every dosage entry in
                    // BuildDosageSection.
                    readingSetContentBuilder.Clear();

                    foreach (var reading in dosageResponse.DosageResponseReadings)
                    {
                        var readingXML = GetSectionXMLWithoutTags(dosageEntryXML, readingSetStartTag, readingSetEndTag);

                        foreach (string tag in doseResponseReadingColumns.Keys)
                        {
                            string xmlTag = WrapTag(tag);
                            readingXML = readingXML.Replace(xmlTag, EscapeValue(doseResponseReadingColumns[tag].Invoke(reading)));
                        }

                        readingSetContentBuilder.Append(readingXML);
                    }

                    // The nested section is located again in the unfilled entry text, and the
                    // joined reading copies then replace it together with its markers.
                    var currentSectionReadingSetXML = GetSectionXmlWithTags(dosageEntryXML, readingSetStartTag, readingSetEndTag);
                    dosageEntryXML = dosageEntryXML.Replace(currentSectionReadingSetXML, readingSetContentBuilder.ToString());
                }

                return dosageEntryXML;
            }

            /// <summary>
            /// Replaces the wrapped marker with an element that has one child per period. The
            /// opening line carries no tab, each child line has two tabs and the closing line has
            /// one tab, with every line ended by AppendLine. An empty list yields just the opening
            /// and closing lines.
            /// </summary>
            private string BuildAdditionalTimePeriodsSection(List<SpecialTimePeriod> additionalTimePeriods, string xmlContent)
            {
                StringBuilder timePeriodBuilder = new StringBuilder();
                timePeriodBuilder.AppendLine("<additionaTimePeriods>");

                foreach (var timePeriod in additionalTimePeriods)
                {
                    // The interval and time values are written using their default ToString forms.
                    var timePeriodXML = string.Format("\t\t<additionalTimePeriod BrachialBpTimeInterval=\"{0}\" CentralBpTimeInterval=\"{1}\" StartTime=\"{2}\" EndTime=\"{3}\"/>", timePeriod.BrachialBPInterval, timePeriod.CentralBPInterval, timePeriod.StartTime.ToString(), timePeriod.EndTime.ToString());
                    timePeriodBuilder.AppendLine(timePeriodXML);
                }

                timePeriodBuilder.AppendLine("\t</additionaTimePeriods>");

                return xmlContent.Replace(WrapTag("AdditionaTimePeriods"), timePeriodBuilder.ToString());
            }

            /// <summary>
            /// Plain concatenation; no escaping is applied to the tag name.
            /// </summary>
            private string WrapTag(string tag)
            {
                return _prefix + tag + _suffix;
            }

            /// <summary>
            /// SecurityElement.Escape replaces &lt;, &gt;, &amp;, " and ' with their XML entities,
            /// so values can be placed inside element text or attribute values.
            /// </summary>
            private static string EscapeValue(string value)
            {
                return SecurityElement.Escape(value);
            }

            /// <summary>
            /// Builds the maps from tag name to value. Each method returns a new dictionary on
            /// every call, so the maps are never shared or modified between calls.
            /// </summary>
            private class Tags
            {
                /// <summary>
                /// Values are computed lazily through delegates, once per replacement.
                /// "CurrentTime" uses DateTime.UtcNow with the current culture's default format,
                /// and "CurrentTimezoneOffsetFromGMT" always yields an empty string. The
                /// physician-name and sex-id entries call the helpers below.
                /// </summary>
                public static Dictionary<string, Func<LANDENEXPatientProgram, string>> GetPatientProgramTags()
                {
                    return new Dictionary<string, Func<LANDENEXPatientProgram, string>>()
                    {
                        { "PatientID", (patientProgram) => patientProgram.ExternalPatientID },
                        { "PatientFirstName", (patientProgram) => patientProgram.PatientFirstName },
                        { "PatientMiddleName", (patientProgram) => patientProgram.PatientMiddleName },
                        { "PatientLastName", (patientProgram) => patientProgram.PatientLastName },
                        { "InsuranceID", (patientProgram) => patientProgram.InsuranceID },
                        { "PatientAddress1", (patientProgram) => patientProgram.Address1 },
                        { "PatientAddress2", (patientProgram) => patientProgram.Address2 },
                        { "PatientAddress3", (patientProgram) => patientProgram.Address3 },
                        { "CurrentTime", (patientProgram) => DateTime.UtcNow.ToString() },
                        { "CurrentTimezoneOffsetFromGMT", (patientProgram) => string.Empty},
                        { "AssuranceId", (patientProgram) => patientProgram.AssuranceId },
                        { "Bed", (patientProgram) => patientProgram.Bed },
                        { "AwakeSystolicLowThreshold", (patientProgram) => patientProgram.AwakeSystolicLowThreshold.ToString() },
                        { "AwakeDiastolicLowThreshold", (patientProgram) => patientProgram.AwakeDiastolicLowThreshold.ToString() },
                        { "AsleepSystolicLowThreshold", (patientProgram) => patientProgram.AsleepSystolicLowThreshold.ToString() },
                        { "AsleepDiastolicLowThreshold", (patientProgram) => patientProgram.AsleepDiastolicLowThreshold.ToString() },
                        { "Physician", (patientProgram) => patientProgram.Physician },
                        { "MonitorserialNumberForStudy", (patientProgram) => patientProgram.MonitorConfigurationSettings?.DeviceSerialNumber ?? string.Empty },
                        { "FirmwareVersionBP", (patientProgram) => patientProgram.MonitorConfigurationSettings?.FirmwareVersionBP ?? string.Empty },
                        { "FirmwareVersionCBP", (patientProgram) => patientProgram.MonitorConfigurationSettings?.FirmwareVersionCBP ?? string.Empty},
                        { "FirmwareVersionUI", (patientProgram) => patientProgram.MonitorConfigurationSettings?.FirmwareVersionUI ?? string.Empty },
                        { "PatientAge", (patientProgram) => patientProgram.Age.ToString() },
                        { "PatientSex", (patientProgram) => patientProgram.Gender},
                        { "PatientBirthDate", (patientProgram) => FormatBirthDate(patientProgram)},
                        { "PatientSexId", (patientProgram) => GetPatientSexId(patientProgram)},
                        { "PatientRace", (patientProgram) => patientProgram.Race },
                        { "PatientHeight", (patientProgram) => patientProgram.Height },
                        { "PatientWeight", (patientProgram) => patientProgram.Weight },
                        { "SiteNumber", (patientProgram) => patientProgram.SiteNumber },
                        { "StudyNumber", (patientProgram) => patientProgram.StudyNumber },
                        { "Note1", (patientProgram) => patientProgram.Note1 },
                        { "Note2", (patientProgram) => patientProgram.Note2 },
                        { "History", (patientProgram) => patientProgram.History },
                        { "ReasonForTest", (patientProgram) => patientProgram.TestReason},
                        { "CurrentMedications", (patientProgram) => patientProgram.CurrentMedication },
                        { "ReferringPhysician", (patientProgram) => FormatPhysicianName(patientProgram.ReferringPhysician) },
                        { "InterpretingPhysician", (patientProgram) => FormatPhysicianName(patientProgram.InterpretingPhysician) },
                        { "PhysicianInterpretation", (patientProgram) => patientProgram.PhysicianIntepretations},
                        { "SpoonedState", (patientProgram) => patientProgram.SpoonedState},
                        { "PatientStudyReference", (patientProgram) => patientProgram.StudyReference }
                    };
                }

                /// <summary>
                /// These four tags are filled in each DosageResponseSequence copy before its nested
                /// reading set is expanded.
                /// </summary>
                public static Dictionary<string, Func<DosageResponseSequence, string>> CreateDosageResponseTags()
                {
                    return new Dictionary<string, Func<DosageResponseSequence, string>>()
                    {
                        { "Name", (dosageResponse) => dosageResponse.Name},
                        { "Duration", (dosageResponse) => dosageResponse.Duration },
                        { "Samples", (dosageResponse) => dosageResponse.Samples },
                        { "Time", (dosageResponse) => dosageResponse.Time }
                    };
                }

                /// <summary>
                /// Used for readings nested in dosage sequences. The quoted '/' in the date format
                /// forces a literal slash whatever the culture's date separator is, and the time
                /// uses a 24-hour clock. "TimezoneOffset" is always empty, and a null EC becomes an
                /// empty string.
                /// </summary>
                public static Dictionary<string, Func<BPDataReading, string>> CreateDosageResponseReadingTags()
                {
                    return new Dictionary<string, Func<BPDataReading, string>>()
                    {
                        { "ReadingNo", (bpDataReading)=> bpDataReading.SrNo.ToString()},
                        { "DateOfReading", (bpDataReading)=> FormatDateTime(bpDataReading.ReadingDateTime, "yyyy'/'MM'/'dd")},
                        { "TimeOfReading", (bpDataReading)=> FormatDateTime(bpDataReading.ReadingDateTime, "HH:mm:ss")},
                        { "TimezoneOffset", (bpDataReading) =>  string.Empty},
                        { "Systolic", (bpDataReading)=> bpDataReading.BrachialSysValueDisplay },
                        { "Diastolic", (bpDataReading)=> bpDataReading.BrachialDiaValueDisplay},
                        { "HR", (bpDataReading)=> bpDataReading.HeartRate.ToString() },
                        { "MAP", (bpDataReading)=> bpDataReading.BrachialMAPDisplay },
                        { "EC", (bpDataReading)=> bpDataReading.EC ?? string.Empty},
                        { "cSys", (bpDataReading)=> bpDataReading.CentralSysValueDisplay},
                        { "cDia", (bpDataReading)=> bpDataReading.CentralDiaValueDisplay},
                        { "cHR", (bpDataReading)=> bpDataReading.CentralHeartRateDisplay},
                        { "cPP", (bpDataReading)=> bpDataReading.CPPDisplay},
                        { "cAP", (bpDataReading)=> bpDataReading.CAPDisplay},
                        { "cAIx", (bpDataReading)=> bpDataReading.AlxDisplay},
                        { "cAIx75", (bpDataReading)=> bpDataReading.Alx_75Display},
                        { "cMAP", (bpDataReading)=> bpDataReading.CMAPDisplay},
                    };
                }

                /// <summary>
                /// Builds eager string values for one brachial reading, keyed by the same names the
                /// dosage reading map uses. The central values come from the central reading that
                /// has the same RecordId. When there is no such record, every "c" entry is empty.
                /// </summary>
                public static Dictionary<string, string> CreateBpDataTags(LANDENEXPatientProgram patientProgram, AWPBPData bpData)
                {
                    // FirstOrDefault takes the first matching central record, so a duplicate
                    // RecordId in CentralBPData is ignored after the first match.
                    var relatedBPData = patientProgram.CentralBPData.FirstOrDefault(bp => bp.RecordId == bpData.RecordId);

                    return new Dictionary<string, string>()
                    {
                        { "ReadingNo", bpData.RecordId.ToString() },
                        { "DateOfReading", HelperFunctions.StringToDate(bpData.ReadingDate).ToString("yyyy'/'MM'/'dd")},
                        { "TimeOfReading", HelperFunctions.StringToDate(bpData.ReadingDate).ToString("HH:mm:ss")},
                        { "ReadingDateTimeXML", FormatReadingDateInXML(bpData) },
                        { "TimezoneOffset", string.Empty},
                        { "Systolic", bpData.Systolic},
                        { "Diastolic", bpData.Diastolic },
                        { "HR", bpData.HeartRate},
                        { "MAP", bpData.MeanArterialPressure },
                        { "EC", bpData.ErrorCode },
                        { "cSys", relatedBPData != null ? relatedBPData.Systolic : string.Empty },
                        { "cDia", relatedBPData != null ? relatedBPData.Diastolic : string.Empty },
                        { "cHR", relatedBPData != null ? relatedBPData.HeartRate : string.Empty },
                        { "cPP", relatedBPData != null ? relatedBPData.PulsePressure : string.Empty },
                        { "cAP",  GetValueFromCentralRecord(relatedBPData?.AugmentationPressure) },
                        { "cAIx", GetValueFromCentralRecord(relatedBPData?.AugmentationIndex) },
                        { "cAIx75", GetValueFromCentralRecord(relatedBPData?.AugmentationIndex75) },
                        { "cMAP", GetValueFromCentralRecord(relatedBPData?.MeanArterialPressure) },
                        { "cEC", relatedBPData != null ? relatedBPData.EventCode: string.Empty }
                    };
                }

                /// <summary>
                /// Parses with the current thread's culture and writes with the invariant culture,
                /// so the output always uses "/" and has no zero padding. A parse failure or
                /// DateTime.MinValue gives an empty string.
                /// </summary>
                private static string FormatBirthDate(LANDENEXPatientProgram patientProgram)
                {
                    var dateFormat = "yyyy/M/d";
                    DateTime date;
                    if (DateTime.TryParse(patientProgram.BirthDate, System.Threading.Thread.CurrentThread.CurrentCulture, System.Globalization.DateTimeStyles.None, out date) 
                        && date != DateTime.MinValue)
                    {
                        return date.ToString(dateFormat, System.Globalization.CultureInfo.InvariantCulture);
                    }

                    return string.Empty;
                }

                /// <summary>
                /// The comparison is case-insensitive: "Male" gives "M" and "FEMALE" gives "F". Any
                /// other value gives an empty string.
                /// </summary>
                private static string GetPatientSexId(LANDENEXPatientProgram patientProgram)
                {
                    var sex = patientProgram.Gender.ToLower();
                    if (sex == "male")
                    {
                        return "M";
                    }
                    else if (sex == "female")
                    {
                        return "F";
                    }

                    return string.Empty;   
                }

                /// <summary>
                /// Formatting with the invariant culture keeps the output independent of the
                /// machine's regional settings.
                /// </summary>
                private static string FormatDateTime(DateTime datetime, string format)
                {
                    return datetime.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
                }

                /// <summary>
                /// Writes the parts in last, first, middle order, each separated by a single space.
                /// An empty middle name leaves a trailing space, so "X", "Y" and "" give "X Y ".
                /// </summary>
                private static string FormatPhysicianName(LANDENEXPhysician physician)
                {
                    return physician.LastName + " " + physician.FirstName + " " + physician.MiddleName;
                }
                /// <summary>
                /// Produces a 12-digit string with year, month, day, hour and minute and no
                /// separators. An empty date string, or a date that StringToDate returns as
                /// DateTime.MinValue, gives an empty string.
                /// </summary>
                private static string FormatReadingDateInXML(AWPBPData bpData)
                {
                    var format = "yyyyMMddHHmm";
                    if (string.IsNullOrEmpty(bpData.ReadingDate))
                    {
                        return string.Empty;
                    }

                    DateTime date = HelperFunctions.StringToDate(bpData.ReadingDate);
                    if (date != DateTime.MinValue)
                    {
                        return date.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
                    }

                    return string.Empty;
                }

                /// <summary>
                /// A null or empty value becomes an empty string, and the literal "9999" becomes
                /// "NC". Any other value is returned unchanged.
                /// </summary>
                private static string GetValueFromCentralRecord(string value)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        return string.Empty;
                    }

                    if (value == "9999")
                    {
                        return "NC";
                    }

                    return value;
                }
            }
        }
    }
}
