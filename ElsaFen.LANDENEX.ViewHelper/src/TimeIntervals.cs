/*
 * Holds three text selections, an hour and two blood-pressure intervals, as bindable properties;
 * each starts as an empty string, every write goes through the inherited SetProperty, and the
 * debugger display shows all three values together.
 */
using System.Diagnostics;
using System.Linq.Expressions;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ViewHelper
{
    /// <summary>
    /// VM for PHA000.
    /// </summary>
    [DebuggerDisplay("TimeInterval: {SelectedHour}, BBP: {SelectedBrachialBPInterval}, CBP: {SelectedCentralBPInterval}")]
    public class TimeIntervals : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Time Interval.
        /// </summary>
        private string m_SelectedHour = string.Empty;
        public string SelectedHour
        {
            get
            {
                return this.m_SelectedHour;
            }
            set
            {
                // The field is passed by ref so SetProperty can write it itself, and the lambda
                // names this property in code rather than as a string literal, so a rename keeps
                // the two in step.
                this.SetProperty(ref this.m_SelectedHour, value, () => this.SelectedHour);
            }
        }

        /// <summary>
        /// Hour Interval for Brachial Blood Pressure.
        /// </summary>
        private string m_SelectedBrachialBPInterval = string.Empty;
        public string SelectedBrachialBPInterval
        {
            get
            {
                return this.m_SelectedBrachialBPInterval;
            }
            set
            {
                // Follows the same pattern as SelectedHour, with its own field and property
                // lambda.
                this.SetProperty(ref this.m_SelectedBrachialBPInterval, value, () => this.SelectedBrachialBPInterval);
            }
        }

        /// <summary>
        /// Hour Interval for Central Blood Pressure.
        /// </summary>
        private string m_SelectedCentralBPInterval = string.Empty;
        public string SelectedCentralBPInterval
        {
            get
            {
                return this.m_SelectedCentralBPInterval;
            }
            set
            {
                // Also follows that pattern; each lambda must name its own property.
                this.SetProperty(ref this.m_SelectedCentralBPInterval, value, () => this.SelectedCentralBPInterval);
            }
        }
    }
}
