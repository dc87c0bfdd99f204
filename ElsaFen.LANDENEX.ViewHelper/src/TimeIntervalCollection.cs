/*
 * Supplies lists of choices for binding: interval labels, an hour-of-day label list, maximum
 * pressures, durations and half-hourly times. Every collection stays null until its Fill method is
 * called. The Fill methods assign the backing fields directly, not the property setters.
 */
namespace ElsaFen.LANDENEX.ViewHelper
{
    using ElsaFen.LANDENEX.ViewModelHelper;
    using System;
    using System.Collections.ObjectModel;

    public class TimeIntervalCollection : NotifyPropertyChangedBase
    {
        /// <summary>
        /// The QcCollection field is never assigned in this class, so it remains null unless a
        /// caller sets it through the property.
        /// </summary>
        private Collection<string> intervalCollection;
        private Collection<int> durationCollection; 
        private Collection<string> raceCollection;
        private Collection<int> maxPressureCollection;
        private Collection<DateTime> timeValuesCollection;
        private Collection<string> m_HourValueCollection;
        private Collection<string> m_QcCollection;

        public Collection<int> DurationCollection
        {
            get
            {
                return this.durationCollection;
            }

            set
            {
                base.SetProperty(ref this.durationCollection, value, () => this.DurationCollection);
            }
        }
       public Collection<string> RaceCollection
        {
            get
            {
                return this.raceCollection;
            }

            set
            {
                base.SetProperty(ref this.raceCollection, value, () => this.RaceCollection);
            }
        }
        public Collection<int> MaxPressureCollection
        {
            get
            {
                return this.maxPressureCollection;
            }

            set
            {
                base.SetProperty(ref this.maxPressureCollection, value, () => this.MaxPressureCollection);
            }
        }
        public Collection<System.DateTime> TimeValuesCollection
        {
            get
            {
                return this.timeValuesCollection;
            }

            set
            {
                base.SetProperty(ref this.timeValuesCollection, value, () => this.TimeValuesCollection);
            }
        }
        public Collection<string> HourValueCollection
        {
            get
            {
                return this.m_HourValueCollection;
            }

            set
            {
                base.SetProperty(ref this.m_HourValueCollection, value, () => this.HourValueCollection);
            }
        }
        public Collection<string> IntervalCollection
        {
            get
            {
                return this.intervalCollection;
            }

            set
            {
                base.SetProperty(ref this.intervalCollection, value, () => this.IntervalCollection);
            }
        }

        public Collection<string> QcCollection
        {
            get
            {
                return this.m_QcCollection;
            }

            set
            {
                base.SetProperty(ref this.m_QcCollection, value, () => this.QcCollection);
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeIntervalCollection"/> class.
        /// </summary>
        public TimeIntervalCollection()
        {
           
        }

        /// <summary>
        /// Fills the interval collection.
        /// </summary>
        /// <param name="none">The none.</param>
        /// <param name="mins">The mins.</param>
        public void FillIntervalCollection(string none, string mins)
        {
            this.intervalCollection = new Collection<string>
                                          {
                                              none,
                                              "5 " + mins, 
                                              "10 " + mins, 
                                              "15 " + mins, 
                                              "20 " + mins,
                                              "30 " + mins,
                                              "45 " + mins,
                                              "60 " + mins,
                                              "90 " + mins,
                                              "120 " + mins,
                                          };
        }

        /// <summary>
        /// Fills the qc collection.
        /// </summary>
        /// <param name="none">The none.</param>
        public void FillQcCollection(string none)
        {   
            var minute = 0;
            var count1 = 30;
            this.m_HourValueCollection = new Collection<string> { none };
            // Each hour 0–23 adds "h:00" and "h:30", and hour 24 adds only "24:00" before the
            // break. With the none label that gives 50 entries, for example "0:00", "0:30" …
            // "23:30", "24:00". Hours are not zero-padded.
            for (var hour = 0; hour <= 24; hour++)
            {
                this.m_HourValueCollection.Add(string.Format("{0}:{1}", hour, minute.ToString("00")));
                if (hour == 24)
                {
                    break;
                }

                this.m_HourValueCollection.Add(string.Format("{0}:{1}",hour, count1.ToString("00")));
            }
        }

        /// <summary>
        /// Fills the hour value collection.
        /// </summary>
        /// <param name="none">The none.</param>
        public void FillHourValueCollection(string none)
        {
            var count = 0;
            var count1 = 30;
            var isAdded = false;
            this.m_HourValueCollection = new Collection<string> { none };
            // The hour advances only on the ":30" branch, and isAdded alternates between the two
            // branches. Each hour 0–23 therefore adds "h:00" and then "h:30", giving 49 entries
            // with the none label and ending at "23:30".
            for (var hour = 0; hour < 24;)
            {
                if (!isAdded)
                {
                    this.m_HourValueCollection.Add(string.Format("{0}:{1}", hour, count.ToString("00")));
                    isAdded = true;
                }
                else
                {
                    this.m_HourValueCollection.Add(string.Format("{0}:{1}",hour, count1.ToString("00")));
                    isAdded = false;
                    hour++;
                }
            }
        }

        /// <summary>
        /// Fills the max pressure collection.
        /// </summary>
        public Collection<int> FillMaxPressureCollection()
        {
            this.maxPressureCollection = new Collection<int>();
            // The loop visits 120, 140 … 280 and skips 120 and 140, leaving the seven values 160
            // to 280 in steps of 20. The stored instance itself is returned, so changes the caller
            // makes show up in MaxPressureCollection.
            for (var i = 120; i < 300; i += 20)
            {
                if (120 != i && 140 != i) 
                    this.maxPressureCollection.Add(i);
            }
            return this.maxPressureCollection;
        }

       /// <summary>
       /// Fills the duration collection.
       /// </summary>
        public Collection<int> FillDurationCollection()
        {
            this.durationCollection = new Collection<int>();
            // Adds the 24 values 1 to 24, and returns the stored instance.
            for (var i = 1; i < 25; i++)
            {
                this.durationCollection.Add(i);
            }
            return this.durationCollection;
        }

        /// <summary>
        /// Fills the time value collection.
        /// </summary>
        /// <returns>TimeValuesCollection.</returns>
        public Collection<DateTime> FillTimeValueCollection()
        {
            var isAdded = false;
            // Today is read once, so all 48 values fall on the same local date, from 00:00 to
            // 23:30 in half-hour steps. They use the same alternating-flag stepping as
            // FillHourValueCollection.
            var openDate = DateTime.Today;
            this.timeValuesCollection = new Collection<DateTime>();
            for (var count = 0; count < 24;)
            {
                if (!isAdded)
                {
                    timeValuesCollection.Add(openDate.Add(new TimeSpan(count, 0, 0)));
                    isAdded = true;
                } 
                else 
                {
                    timeValuesCollection.Add(openDate.Add(new TimeSpan(count, 30, 0)));
                    isAdded = false;
                    count++;
                }
            }

            return timeValuesCollection;
        }
    }
}
