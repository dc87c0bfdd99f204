using System;
using System.Globalization;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// One parameter of an hourly average: the value of this study (First), of the reference study (Second) and
    /// their difference; 0 stands for "no reading".
    /// </summary>
    public class HourlyValue
    {
        public double First { get; set; }

        public double Second { get; set; }

        public double Difference
        {
            get { return First - Second; }
        }

        public string FirstDisplay
        {
            get { return Display(First); }
        }

        public string SecondDisplay
        {
            get { return Display(Second); }
        }

        public string DifferenceDisplay
        {
            get { return First > 0 && Second > 0 ? Difference.ToString("0", CultureInfo.CurrentCulture) : string.Empty; }
        }

        private static string Display(double value)
        {
            return value > 0 ? value.ToString("0", CultureInfo.CurrentCulture) : string.Empty;
        }
    }

    /// <summary>
    /// The averages of the readings taken in one clock hour (Time = hour of day), or, for the last row of a list,
    /// of all readings (Time = -1).
    /// </summary>
    public class HourlyAverage
    {
        public HourlyAverage()
        {
            BrachialSysValue = new HourlyValue();
            BrachialDiaValue = new HourlyValue();
            HeartRate = new HourlyValue();
            CentralSysValue = new HourlyValue();
            CentralDiaValue = new HourlyValue();
            CentralPulsePressure = new HourlyValue();
            PP = new HourlyValue();
            PPR = new HourlyValue();
            MAP = new HourlyValue();
        }

        /// <summary>Gets or sets the start of the hour on the graph's 24-hour axis.</summary>
        public DateTime HourDate { get; set; }

        /// <summary>Gets or sets the hour of day, -1 for the row of all readings.</summary>
        public int Time { get; set; }

        public string Displaytime { get; set; }

        /// <summary>Gets or sets the number of readings of this study in the hour.</summary>
        public int Total { get; set; }

        public string Count
        {
            get { return Total.ToString(CultureInfo.CurrentCulture); }
        }

        /// <summary>Gets or sets a value indicating whether the hour holds a reading of either study.</summary>
        public bool IsValidReading { get; set; }

        public HourlyValue BrachialSysValue { get; private set; }

        public HourlyValue BrachialDiaValue { get; private set; }

        public HourlyValue HeartRate { get; private set; }

        public HourlyValue CentralSysValue { get; private set; }

        public HourlyValue CentralDiaValue { get; private set; }

        public HourlyValue CentralPulsePressure { get; private set; }

        public HourlyValue PP { get; private set; }

        /// <summary>Gets the pressure-rate product / 1000 (SYS × HR / 1000).</summary>
        public HourlyValue PPR { get; private set; }

        public HourlyValue MAP { get; private set; }
    }
}
