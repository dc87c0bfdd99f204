/*
 * Holds one pre-study blood pressure slot for data binding. It stores two systolic/diastolic
 * pairs, A and B, as free text, plus one optional date for the slot. Each setter hands the new
 * value and the property expression to the base SetProperty.
 */
namespace ElsaFen.LANDENEX.ViewHelper
{
    using ElsaFen.LANDENEX.ViewModelHelper;
    using System;

    public class PreStudyBpReading : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Backing fields for the A and B pairs. The constructor sets them to string.Empty, so they
        /// read as empty rather than null until a caller assigns null.
        /// </summary>
        private string m_SysA;
        private string m_DiaA;
        private string m_SysB;
        private string m_DiaB;
        /// <summary>
        /// The date starts as null, meaning no date has been entered.
        /// </summary>
        private DateTime? m_PreStudyDate;

        public string SysA
        {
            get
            {
                return this.m_SysA;
            }

            set
            {
                base.SetProperty(ref this.m_SysA, value, () => this.SysA);
            }
        }

        public string SysB
        {
            get
            {
                return this.m_SysB;
            }

            set
            {
                base.SetProperty(ref this.m_SysB, value, () => this.SysB);
            }
        }

        public string DiaA
        {
            get
            {
                return this.m_DiaA;
            }

            set
            {
                base.SetProperty(ref this.m_DiaA, value, () => this.DiaA);
            }
        }

        public string DiaB
        {
            get
            {
                return this.m_DiaB;
            }

            set
            {
                base.SetProperty(ref this.m_DiaB, value, () => this.DiaB);
            }
        }

        public DateTime? PreStudyDate
        {
            get
            {
                return this.m_PreStudyDate;
            }

            set
            {
                base.SetProperty(ref this.m_PreStudyDate, value, () => this.PreStudyDate);
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PreStudyBpReading"/> class.
        /// </summary>
        public PreStudyBpReading()
        {
            // The date is deliberately left null. IsPreBpReadingEmpty in PreStudyBpReadings treats
            // null the same as DateTime.MinValue.
            this.m_SysA = string.Empty;
            this.m_DiaA = string.Empty;
            this.m_SysB = string.Empty;
            this.m_DiaB = string.Empty;
        }
    }
}
