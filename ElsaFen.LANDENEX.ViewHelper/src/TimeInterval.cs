/*
 * Bindable wrapper for one interval string that raises its own IntervalValueChanged event after
 * each assignment.
 */
namespace ElsaFen.LANDENEX.ViewHelper
{
    using ElsaFen.LANDENEX.ViewModelHelper;
    using System;

    public class TimeInterval : NotifyPropertyChangedBase
    {
        private string m_IntervalValue;
        public event EventHandler IntervalValueChanged;
        public string IntervalValue
        {
            get
            {
                return this.m_IntervalValue;
            }

            set
            {
                // The event is raised after SetProperty on every assignment, including one that
                // repeats the current value. The constructor starts the value at string.Empty.
                base.SetProperty(ref this.m_IntervalValue, value, () => this.IntervalValue);
                if (this.IntervalValueChanged !=null)
                {
                    this.IntervalValueChanged(this, new EventArgs());
                }
            }
        }
        public TimeInterval()
        {
            this.m_IntervalValue = string.Empty;
        }
    }

    
}
