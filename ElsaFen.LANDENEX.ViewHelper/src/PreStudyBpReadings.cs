/*
 * Converts between the stored LANDENEXPreStudyBPReading records and five bindable
 * PreStudyBpReading slots: three in-clinic slots with A and B pairs, and two out-of-clinic slots
 * that use only the A pair. LoadPreStudyBpReading picks records by their No code ("1a"…"3b", "1",
 * "2") and passes each pair through PrepPreStudyBpReading. SavePreBpReading goes the other way: it
 * flattens the slots back into records through GetLandenexPreStudyBpReading and drops any reading
 * that IsPreBpReadingEmpty reports as blank. SetPrepBpReadingForEditMode only rewrites slot dates
 * in place.
 */
namespace ElsaFen.LANDENEX.ViewHelper
{
    using ElsaFen.LANDENEX.DataComponents;
    using ElsaFen.LANDENEX.Domain.Helpers;
    using ElsaFen.LANDENEX.ViewModelHelper;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    public class PreStudyBpReadings : NotifyPropertyChangedBase
    {
        /// <summary>
        /// These values are written into BPReadingAt on each saved record, telling in-clinic
        /// readings from out-of-clinic ones. They are compared nowhere in this class.
        /// </summary>
        private const string InClinic = "InClinic";
        private const string OutClinic = "OutOFClinic";

        /// <summary>
        /// The constructor fills all five slots, and Load replaces them with non-null objects.
        /// SavePreBpReading and SetPrepBpReadingForEditMode dereference each slot, so assigning
        /// null to any of them makes those methods throw.
        /// </summary>
        private PreStudyBpReading m_PreStudyBpReadingInClinic1;
        private PreStudyBpReading m_PreStudyBpReadingInClinic2;
        private PreStudyBpReading m_PreStudyBpReadingInClinic3;
        private PreStudyBpReading m_PreStudyBpReadingOutClinic1;
        private PreStudyBpReading m_PreStudyBpReadingOutClinic2;

        /// <summary>
        /// Starting with empty slots lets the save and edit-mode paths run before any load without
        /// null checks.
        /// </summary>
        public PreStudyBpReadings()
        {
            this.m_PreStudyBpReadingInClinic1 = new PreStudyBpReading();
            this.m_PreStudyBpReadingInClinic2 = new PreStudyBpReading();
            this.m_PreStudyBpReadingInClinic3 = new PreStudyBpReading();
            this.m_PreStudyBpReadingOutClinic1 = new PreStudyBpReading();
            this.m_PreStudyBpReadingOutClinic2 = new PreStudyBpReading();
        }

        public PreStudyBpReading PreStudyBpReadingInClinic1
        {
            get
            {
                return this.m_PreStudyBpReadingInClinic1;
            }

            set
            {
                base.SetProperty(ref this.m_PreStudyBpReadingInClinic1, value, () => this.PreStudyBpReadingInClinic1);
            }
        }

        public PreStudyBpReading PreStudyBpReadingInClinic2
        {
            get
            {
                return this.m_PreStudyBpReadingInClinic2;
            }

            set
            {
                base.SetProperty(ref this.m_PreStudyBpReadingInClinic2, value, () => this.PreStudyBpReadingInClinic2);
            }
        }

        public PreStudyBpReading PreStudyBpReadingInClinic3
        {
            get
            {
                return this.m_PreStudyBpReadingInClinic3;
            }

            set
            {
                base.SetProperty(ref this.m_PreStudyBpReadingInClinic3, value, () => this.PreStudyBpReadingInClinic3);
            }
        }

        public PreStudyBpReading PreStudyBpReadingOutClinic1
        {
            get
            {
                return this.m_PreStudyBpReadingOutClinic1;
            }

            set
            {
                base.SetProperty(ref this.m_PreStudyBpReadingOutClinic1, value, () => this.PreStudyBpReadingOutClinic1);
            }
        }

        public PreStudyBpReading PreStudyBpReadingOutClinic2
        {
            get
            {
                return this.m_PreStudyBpReadingOutClinic2;
            }

            set
            {
                base.SetProperty(ref this.m_PreStudyBpReadingOutClinic2, value, () => this.PreStudyBpReadingOutClinic2);
            }
        }

        /// <summary>
        /// Replaces all five slots at once. Codes are matched case-insensitively, and when codes
        /// repeat, FirstOrDefault keeps the first match. A code missing from the collection yields
        /// a slot with empty strings and a null date.
        /// </summary>
        public void LoadPreStudyBpReading(Collection<LANDENEXPreStudyBPReading> theLandenexPreStudyBpReadings)
        {
            try
            {
                // When the collection is null, nothing is assigned and the current slots are kept
                // unchanged.
                if (theLandenexPreStudyBpReadings != null)
                {
                    // Record "Na" fills the A side and "Nb" fills the B side of in-clinic slot N.
                    // Only the A record's date is kept, so a date stored on a "b" record is
                    // ignored on load.
                    this.PreStudyBpReadingInClinic1 = this.PrepPreStudyBpReading(theLandenexPreStudyBpReadings.FirstOrDefault(c => c.No.Equals("1a", StringComparison.OrdinalIgnoreCase)), theLandenexPreStudyBpReadings.FirstOrDefault(c => c.No.Equals("1b", StringComparison.OrdinalIgnoreCase)));
                    this.PreStudyBpReadingInClinic2 = this.PrepPreStudyBpReading(theLandenexPreStudyBpReadings.FirstOrDefault(c => c.No.Equals("2a", StringComparison.OrdinalIgnoreCase)), theLandenexPreStudyBpReadings.FirstOrDefault(c => c.No.Equals("2b", StringComparison.OrdinalIgnoreCase)));
                    this.PreStudyBpReadingInClinic3 = this.PrepPreStudyBpReading(theLandenexPreStudyBpReadings.FirstOrDefault(c => c.No.Equals("3a", StringComparison.OrdinalIgnoreCase)), theLandenexPreStudyBpReadings.FirstOrDefault(c => c.No.Equals("3b", StringComparison.OrdinalIgnoreCase)));
                    // Out-of-clinic slots take a single record, so their B side is always empty
                    // after loading.
                    this.PreStudyBpReadingOutClinic1 = this.PrepPreStudyBpReading(theLandenexPreStudyBpReadings.FirstOrDefault(c => c.No.Equals("1", StringComparison.OrdinalIgnoreCase)), null);
                    this.PreStudyBpReadingOutClinic2 = this.PrepPreStudyBpReading(theLandenexPreStudyBpReadings.FirstOrDefault(c => c.No.Equals("2", StringComparison.OrdinalIgnoreCase)), null);
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Either argument may be null. A null record, or an empty field, becomes string.Empty, and
        /// the date becomes null.
        /// </summary>
        private PreStudyBpReading PrepPreStudyBpReading(LANDENEXPreStudyBPReading readingA, LANDENEXPreStudyBPReading readingB)
        {
            try
            {
                // The date is parsed from the A record only, through HelperFunctions.StringToDate.
                // No date is read from readingB.
                var retval = new PreStudyBpReading
                {
                    SysA = readingA != null && !string.IsNullOrEmpty(readingA.Systolic) ? readingA.Systolic : string.Empty,
                    DiaA = readingA != null && !string.IsNullOrEmpty(readingA.Diastolic) ? readingA.Diastolic : string.Empty,
                    PreStudyDate = readingA != null && !string.IsNullOrEmpty(readingA.BPReadingDate) ? HelperFunctions.StringToDate(readingA.BPReadingDate) : (DateTime?)null,
                    SysB = readingB != null && !string.IsNullOrEmpty(readingB.Systolic) ? readingB.Systolic : string.Empty,
                    DiaB = readingB != null && !string.IsNullOrEmpty(readingB.Diastolic) ? readingB.Diastolic : string.Empty,
                };
                return retval;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Returns a new collection of at most eight records, always in the order 1a, 1b, 2a, 2b,
        /// 3a, 3b, 1, 2. Blank readings are left out, so an all-empty form returns an empty
        /// collection, not null.
        /// </summary>
        public Collection<LANDENEXPreStudyBPReading> SavePreBpReading(long programId)
        {
            try
            {
                var retval = new Collection<LANDENEXPreStudyBPReading>();

                // The A and B records of an in-clinic slot share that slot's single PreStudyDate.
                var landenexPreStudyBoReadingInClinic1A = this.GetLandenexPreStudyBpReading(InClinic, PreStudyBpReadingInClinic1.PreStudyDate, PreStudyBpReadingInClinic1.SysA, PreStudyBpReadingInClinic1.DiaA, "1a", programId);
                if (landenexPreStudyBoReadingInClinic1A != null)
                {
                    retval.Add(landenexPreStudyBoReadingInClinic1A);
                }

                // Because the date is shared, a B side left empty is still saved when the slot has
                // a date. For example, if slot 1 has today's date and SysB and DiaB are empty, a
                // "1b" record with empty Systolic and Diastolic is still added.
                var landenexPreStudyBoReadingInClinic1B = this.GetLandenexPreStudyBpReading(InClinic, PreStudyBpReadingInClinic1.PreStudyDate, PreStudyBpReadingInClinic1.SysB, PreStudyBpReadingInClinic1.DiaB, "1b", programId);
                if (landenexPreStudyBoReadingInClinic1B != null)
                {
                    retval.Add(landenexPreStudyBoReadingInClinic1B);
                } 
                
                var landenexPreStudyBoReadingInClinic2A = this.GetLandenexPreStudyBpReading(InClinic, PreStudyBpReadingInClinic2.PreStudyDate, PreStudyBpReadingInClinic2.SysA, PreStudyBpReadingInClinic2.DiaA, "2a", programId);
                if (landenexPreStudyBoReadingInClinic2A != null)
                {
                    retval.Add(landenexPreStudyBoReadingInClinic2A);
                }

                var landenexPreStudyBoReadingInClinic2B = this.GetLandenexPreStudyBpReading(InClinic, PreStudyBpReadingInClinic2.PreStudyDate, PreStudyBpReadingInClinic2.SysB, PreStudyBpReadingInClinic2.DiaB, "2b", programId);
                if (landenexPreStudyBoReadingInClinic2B != null)
                {
                    retval.Add(landenexPreStudyBoReadingInClinic2B);
                } 

                var landenexPreStudyBoReadingInClinic3A = this.GetLandenexPreStudyBpReading(InClinic, PreStudyBpReadingInClinic3.PreStudyDate, PreStudyBpReadingInClinic3.SysA, PreStudyBpReadingInClinic3.DiaA, "3a", programId);
                if (landenexPreStudyBoReadingInClinic3A != null)
                {
                    retval.Add(landenexPreStudyBoReadingInClinic3A);
                }

                var landenexPreStudyBoReadingInClinic3B = this.GetLandenexPreStudyBpReading(InClinic, PreStudyBpReadingInClinic3.PreStudyDate, PreStudyBpReadingInClinic3.SysB, PreStudyBpReadingInClinic3.DiaB, "3b", programId);
                if (landenexPreStudyBoReadingInClinic3B != null)
                {
                    retval.Add(landenexPreStudyBoReadingInClinic3B);
                } 
                
                // Out-of-clinic records are tagged with the OutClinic value and take only SysA and
                // DiaA. Any B values in these slots are not saved.
                var landenexPreStudyBoReadingOutClinic1 = this.GetLandenexPreStudyBpReading(OutClinic, PreStudyBpReadingOutClinic1.PreStudyDate, PreStudyBpReadingOutClinic1.SysA, PreStudyBpReadingOutClinic1.DiaA, "1", programId);
                if (landenexPreStudyBoReadingOutClinic1 != null)
                {
                    retval.Add(landenexPreStudyBoReadingOutClinic1);
                }

                var landenexPreStudyBoReadingOutClinic2 = this.GetLandenexPreStudyBpReading(OutClinic, PreStudyBpReadingOutClinic2.PreStudyDate, PreStudyBpReadingOutClinic2.SysA, PreStudyBpReadingOutClinic2.DiaA, "2", programId);
                if (landenexPreStudyBoReadingOutClinic2 != null)
                {
                    retval.Add(landenexPreStudyBoReadingOutClinic2);
                }

                return retval;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Replaces a DateTime.MinValue date with the current UTC time and leaves every other value
        /// as it is. A null date stays null, because null does not equal DateTime.MinValue, so the
        /// conditional returns the original null.
        /// </summary>
        public void SetPrepBpReadingForEditMode()
        {
            try
            {
                this.PreStudyBpReadingInClinic1.PreStudyDate = this.PreStudyBpReadingInClinic1.PreStudyDate == DateTime.MinValue ? DateTime.UtcNow : (DateTime?)this.PreStudyBpReadingInClinic1.PreStudyDate;
                this.PreStudyBpReadingInClinic2.PreStudyDate = this.PreStudyBpReadingInClinic2.PreStudyDate == DateTime.MinValue ? DateTime.UtcNow : (DateTime?)this.PreStudyBpReadingInClinic2.PreStudyDate;
                this.PreStudyBpReadingInClinic3.PreStudyDate = this.PreStudyBpReadingInClinic3.PreStudyDate == DateTime.MinValue ? DateTime.UtcNow : (DateTime?)this.PreStudyBpReadingInClinic3.PreStudyDate;
                this.PreStudyBpReadingOutClinic1.PreStudyDate = this.PreStudyBpReadingOutClinic1.PreStudyDate == DateTime.MinValue ? DateTime.UtcNow : (DateTime?)this.PreStudyBpReadingOutClinic1.PreStudyDate;
                this.PreStudyBpReadingOutClinic2.PreStudyDate = this.PreStudyBpReadingOutClinic2.PreStudyDate == DateTime.MinValue ? DateTime.UtcNow : (DateTime?)this.PreStudyBpReadingOutClinic2.PreStudyDate;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Builds one storage record, or returns null when the reading is blank, which tells the
        /// caller to skip it.
        /// </summary>
        private LANDENEXPreStudyBPReading GetLandenexPreStudyBpReading(string readingAt, DateTime? readingDate, string systolic, string diastolic, string readingNo, long programId)
        {
            try
            {
                // Calling this check first means a returned record always carries a date, a
                // systolic value or a diastolic value.
                if (!this.IsPreBpReadingEmpty(readingDate, systolic, diastolic))
                {
                    // A null or MinValue date is stored as null. Any other date is formatted with
                    // the current thread's culture, so its text form depends on the culture of the
                    // calling thread.
                    var retval = new LANDENEXPreStudyBPReading
                    {
                        BPReadingAt = readingAt,
                        BPReadingDate = readingDate == null || readingDate.Equals(DateTime.MinValue) ? null : readingDate.Value.ToString(System.Threading.Thread.CurrentThread.CurrentCulture),
                        Diastolic = string.IsNullOrEmpty(diastolic) ? string.Empty : diastolic,
                        Systolic = string.IsNullOrEmpty(systolic) ? string.Empty : systolic,
                        No = readingNo,
                        PatientProgramID = programId
                    };

                    return retval;
                }

                return null;
            }
            catch (Exception)
            {
                
                throw;
            }
        }

        /// <summary>
        /// Reports a reading as blank only when all three parts are absent. For example, a null
        /// date with systolic "120" and diastolic "" is not blank, and it is saved with an empty
        /// Diastolic.
        /// </summary>
        private bool IsPreBpReadingEmpty(DateTime? readingDate, string systolic, string diastolic)
        {
            try
            {
                return (readingDate == null || readingDate == DateTime.MinValue) && string.IsNullOrEmpty(systolic) && string.IsNullOrEmpty(diastolic);
            }
            catch (Exception)
            {
                
                throw;
            }
        }
    }
}
