/*
 * Fills blank dates on readings whose error code marks them unusable, first from the nearest
 * earlier reading, then from the nearest later one, then from a default. The sequence is walked
 * three times, so it must be re-enumerable in a stable order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElsaFen.LANDENEX.Model.UnusableReadingDates
{
    public class UnusableReadingDate : IUnusableReadingDate
    {
        /// <summary>
        /// See definition in the interface
        /// </summary>
        public void FixDates(IEnumerable<IReading> readings, string defaultDate)
        {
            this.FixDates(readings);
            // Example: a leading unusable blank has no earlier date, so the forward pass leaves it
            // empty, and this backward pass copies the next dated reading into it.
            this.FixDates(readings.Reverse());
            this.FillEmptyDatesToDefault(readings, defaultDate);
        }

        private void FixDates(IEnumerable<IReading> readings)
        {
            string previousDate = null;

            foreach (var reading in readings)
            {
                if (IsUnusableReadingWithoutDate(reading))
                {
                    reading.Date = previousDate;
                }

                previousDate = reading.Date;
            }
        }

        private static bool IsUnusableReadingWithoutDate(IReading reading)
        {
            return reading.ErrorCode == errorCodeUnusable
                        && string.IsNullOrEmpty(reading.Date);
        }

        private void FillEmptyDatesToDefault(IEnumerable<IReading> readings, string defaultDate)
        {
            foreach (var reading in readings)
            {
                if (IsUnusableReadingWithoutDate(reading))
                {
                    reading.Date = defaultDate;
                }
            }
        }

        private static readonly string errorCodeUnusable = 7.ToString();
    }
}
