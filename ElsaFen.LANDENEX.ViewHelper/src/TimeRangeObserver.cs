/*
 * Turns the chosen wake and sleep hour strings into a rest range on today's date, copies the
 * special periods into plain time ranges, and notifies bound views. UpdateTimeSlice is the only
 * entry point: it stores its inputs and calls PrepareTimeRange, which builds both values and
 * assigns them through the notifying setters. Only SleepTimeRange and TimeIntervals raise
 * PropertyChanged, while the three source properties change silently.
 */
using ElsaFen.LANDENEX.Helper;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;

namespace ElsaFen.LANDENEX.ViewHelper
{
    public class TimeRangeObserver : INotifyPropertyChanged
    {
        private TimeIntervals m_AwakeIntervals;
        public TimeIntervals AwakeIntervals
        {
            get
            {
                return this.m_AwakeIntervals;
            }
        }

        private TimeIntervals m_SleepIntervals;
        public TimeIntervals SleepIntervals
        {
            get
            {
                return this.m_SleepIntervals;
            }
        }

        private ObservableCollection<SpecialTime> m_SpecialTimes;

        public ObservableCollection<SpecialTime> SpecialTimes
        {
            get
            {
                return m_SpecialTimes;
            }
        }

        private TimeRange m_SleepTimeRange;
        public TimeRange SleepTimeRange
        {
            get
            {
                return m_SleepTimeRange;
            }
            set
            {
                m_SleepTimeRange = value;
                RaisePropertyChanged("SleepTimeRange");
            }
        }

        private ObservableCollection<TimeRange> m_TimeIntervals;
        public ObservableCollection<TimeRange> TimeIntervals
        {
            get
            {
                return m_TimeIntervals;
            }
            set
            {
                m_TimeIntervals = value;
                RaisePropertyChanged("TimeIntervals");
            }
        }

        /// <summary>
        /// Both interval objects and specialTimes must be non-null, since their SelectedHour values
        /// and items are read right away.
        /// </summary>
        public void UpdateTimeSlice(TimeIntervals awakeIntervals, TimeIntervals sleepIntervals, ObservableCollection<SpecialTime> specialTimes)
        {
            this.m_AwakeIntervals = awakeIntervals;
            this.m_SleepIntervals = sleepIntervals;
            this.m_SpecialTimes = specialTimes;

            PrepareTimeRange(AwakeIntervals.SelectedHour, SleepIntervals.SelectedHour);
        }

        private void PrepareTimeRange(string awakeHour, string sleepHour)
        {

            // Both ends sit on today's date, so sleep 22:00 and wake 07:00 give a start of 22:00
            // and an end of 07:00 that same day, earlier than the start.
            DateTime date = DateTime.Now.Date;
            TimeRange sleepTimeRange = new TimeRange
            {
                DtStart = date.AddHours(ConvertTime(sleepHour)),
                DtEnd = date.AddHours(ConvertTime(awakeHour))
            };


            ObservableCollection<TimeRange> intervals = new ObservableCollection<TimeRange>();
            foreach (var item in m_SpecialTimes)
            {
                TimeRange range = new TimeRange()
                {
                    DtStart = item.Startime,
                    DtEnd = item.EndTime
                };
                intervals.Add(range);
            }
            // Assigning a fresh collection makes the setter raise TimeIntervals. It is set before
            // SleepTimeRange, so its event fires first.
            TimeIntervals = intervals;

            SleepTimeRange = sleepTimeRange;
        }

        /// <summary>
        /// Turns "H:MM" text into decimal hours: "7:30" becomes "7.30", then "7.5", which parses as
        /// 7.5. Null or empty input, or text that fails to parse, yields 0, which is midnight.
        /// </summary>
        private double ConvertTime(string timePart)
        {
            double result = 0;
            if (!string.IsNullOrEmpty(timePart))
            {
                timePart = timePart.Replace(':', '.');
                timePart = timePart.Replace("30", "5");
                double.TryParse(timePart, NumberStyles.AllowDecimalPoint,
                            CultureInfo.InvariantCulture, out result);
            }
            return result;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string propertyName)
        {
            // Copying the handler to a local keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
