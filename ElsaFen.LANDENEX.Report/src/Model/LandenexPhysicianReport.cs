/*
 * Loads the physician details for the current patient program when the report object is built and
 * turns its pre-study blood-pressure readings into five display strings. Readings are picked by
 * their No label: "1a"/"1b", "2a"/"2b" and "3a"/"3b" form pairs for InClinic1–3, and "1" and "2"
 * each give a single reading for OutClinic1–2. Each missing reading prints as "--/--". Every
 * method rethrows LANDENEXModelException unchanged and wraps any other exception in
 * LANDENEXViewModelException.
 */
using System;
using System.Linq;
using System.Text;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;

namespace ElsaFen.LANDENEX.Report.Model
{
    public class LandenexPhysicianReport
    {
        public LandenexPhysicianDetail LandenexPhysicianDetail { get; set; }
        public string InClinic1 { get; set; }
        public string InClinic2 { get; set; }
        public string InClinic3 { get; set; }
        public string OutClinic1 { get; set; }
        public string OutClinic2 { get; set; }
        /// <summary>
        /// All loading and formatting runs in the constructor, so a failure to fetch or format the
        /// data throws from construction and no partly filled object is returned.
        /// </summary>
        public LandenexPhysicianReport()
        {
            SetProperties();
        }
        private void SetProperties()
        {
            try
            {
                PhysicianModel physicianModel = new PhysicianModel();
                LandenexPhysicianDetail = physicianModel.GetPhysicianDetails(ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientProgramID);
                // FirstOrDefault returns null when no reading carries the label; the formatting
                // methods turn that null into dashes instead of failing.
                LANDENEXPreStudyBPReading readinga1 = LandenexPhysicianDetail.LandenexPreStudyBpReadingCollection.FirstOrDefault(c => c.No.Equals("1a"));
                LANDENEXPreStudyBPReading readingb1 = LandenexPhysicianDetail.LandenexPreStudyBpReadingCollection.FirstOrDefault(c => c.No.Equals("1b"));
                LANDENEXPreStudyBPReading readinga2 = LandenexPhysicianDetail.LandenexPreStudyBpReadingCollection.FirstOrDefault(c => c.No.Equals("2a"));
                LANDENEXPreStudyBPReading readingb2 = LandenexPhysicianDetail.LandenexPreStudyBpReadingCollection.FirstOrDefault(c => c.No.Equals("2b"));
                LANDENEXPreStudyBPReading readinga3 = LandenexPhysicianDetail.LandenexPreStudyBpReadingCollection.FirstOrDefault(c => c.No.Equals("3a"));
                LANDENEXPreStudyBPReading readingb3 = LandenexPhysicianDetail.LandenexPreStudyBpReadingCollection.FirstOrDefault(c => c.No.Equals("3b"));
                // The out-of-clinic readings use the labels "1" and "2", which the exact string
                // match keeps apart from "1a", "2a" and so on.
                LANDENEXPreStudyBPReading readinga4 = LandenexPhysicianDetail.LandenexPreStudyBpReadingCollection.FirstOrDefault(c => c.No.Equals("1"));
                LANDENEXPreStudyBPReading readinga5 = LandenexPhysicianDetail.LandenexPreStudyBpReadingCollection.FirstOrDefault(c => c.No.Equals("2"));

                InClinic1 = GetPreBpReadingString(readinga1, readingb1, true);
                InClinic2 = GetPreBpReadingString(readinga2, readingb2, true);
                InClinic3 = GetPreBpReadingString(readinga3, readingb3, true);
                // No second reading is passed for out-of-clinic values, because the false flag
                // stops the second pair from being printed.
                OutClinic1 = GetPreBpReadingString(readinga4, null, false);
                OutClinic2 = GetPreBpReadingString(readinga5, null, false);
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
        /// Only the first reading's date is used; a date on the second reading is ignored.
        /// </summary>
        private string GetPreBpReadingString(LANDENEXPreStudyBPReading readinga, LANDENEXPreStudyBPReading readingb, bool isInClinicReading)
        {
            try
            {
                string readingDatea = readinga == null ? string.Empty : readinga.BPReadingDate,
                    systolica = readinga == null ? string.Empty : readinga.Systolic,
                    diastolica = readinga == null ? string.Empty : readinga.Diastolic,
                    systolicb = readingb == null ? string.Empty : readingb.Systolic,
                    diastolicb = readingb == null ? string.Empty : readingb.Diastolic;
                return PreBpReadingString(isInClinicReading, readingDatea, systolica, diastolica, systolicb, diastolicb);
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
        private string PreBpReadingString(bool isInClinicReading, string readingDate, string systolica, string diastolica, string systolicb, string diastolicb)
        {
            try
            {
                StringBuilder outReadingString = new StringBuilder();
                // With no date, a single space is added and later removed by Trim. For example, an
                // in-clinic pair with only 120/80 as its first reading gives "120/80 mmHg, --/--
                // mmHg".
                if (!string.IsNullOrEmpty(readingDate))
                {
                    // The stored date string is parsed by StringToDate and printed in the current
                    // culture's short date format, followed by a colon.
                    outReadingString.Append(HelperFunctions.StringToDate(readingDate).ToShortDateString());
                    outReadingString.Append(":");
                }
                else
                    outReadingString.Append(" ");

                outReadingString.Append(string.IsNullOrEmpty(systolica) ? "--" : systolica);
                outReadingString.Append("/");
                outReadingString.Append(string.IsNullOrEmpty(diastolica) ? "--" : diastolica);
                outReadingString.Append(" mmHg");
                if (isInClinicReading)
                {
                    outReadingString.Append(", ");
                    outReadingString.Append(string.IsNullOrEmpty(systolicb) ? "--" : systolicb);
                    outReadingString.Append("/");
                    outReadingString.Append(string.IsNullOrEmpty(diastolicb) ? "--" : diastolicb);
                    outReadingString.Append(" mmHg");
                }
                // Trim removes the leading space added when there is no date, so undated readings
                // start directly with the values.
                return outReadingString.ToString().Trim();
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
    }
}
