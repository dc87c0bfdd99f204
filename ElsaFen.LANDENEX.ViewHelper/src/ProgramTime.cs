/*
 * Abstract bindable base holding a start and end DateTime. Both are non-nullable, so they read as
 * DateTime.MinValue until set, and nothing here checks that the start comes before the end.
 */
namespace ElsaFen.LANDENEX.ViewHelper
{
    using System;
    using ElsaFen.LANDENEX.ViewModelHelper;

    public abstract class ProgramTime : NotifyPropertyChangedBase
    {
        private DateTime m_Startime;
        private DateTime m_EndTime;

        public DateTime Startime
        {
            get
            {
                return this.m_Startime;
            }

            set
            {
                this.SetProperty(ref this.m_Startime, value, () => this.Startime);
            }
        }

        public DateTime EndTime
        {
            get
            {
                return this.m_EndTime;
            }

            set
            {
                this.SetProperty(ref this.m_EndTime, value, () => this.EndTime);
            }
        }
    }
}
