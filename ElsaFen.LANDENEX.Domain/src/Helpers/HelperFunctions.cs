/*
 * Stateless helpers for zero-padded ID incrementing, interval choices, sample statistics, unit
 * conversion, culture-bound date parsing and formatting, awake-window checks, appSettings editing
 * and a character checksum. Deviation builds on variance and variance on mean, and the DateTime
 * awake overloads reduce to the forms that take TimeSpan bounds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Domain.Helpers
{
    public static class HelperFunctions
    {
        private const string ALL_ZEROS = "00000";
        private const string FIRST_ID = "00001";

        /// <summary>
        /// Increments a zero-padded number while keeping its width: 00001 gives 00002, and 00009
        /// gives 000010, which is trimmed back to 00010. When the number outgrows the width, as
        /// 99999 becoming 100000, the empty string is returned instead.
        /// </summary>
        public static string GenerateNextID(string latestId)
        {
            if (string.IsNullOrEmpty(latestId) || latestId == ALL_ZEROS)
            {
                return FIRST_ID;
            }

            var nonZeroNumbers = new List<string> { "1", "2", "3", "4", "5", "6", "7", "8", "9" };

            var nextId = string.Empty;
            var increasingIndex = latestId.FirstOrDefault(x => nonZeroNumbers.Contains(x.ToString()));
            var zeroSequence = latestId.Substring(0, latestId.IndexOf(increasingIndex.ToString()));
            // The first nonzero digit splits the zero run from the counting part, which runs to
            // the end; for 00009 this is Substring(4, 1), the 9.
            var increasingPart = latestId.Substring(zeroSequence.Length, latestId.Length - 1 - (zeroSequence.Length - 1));

            if (int.TryParse(increasingPart, out int nextNumber))
            {
                nextNumber += 1;
                nextId = zeroSequence + nextNumber;

                // A carry adds a digit; dropping one leading zero restores the width, and with no
                // zero to drop the empty string is returned.
                if (latestId.Length != nextId.Length)
                {
                    if (nextId.StartsWith("0"))
                    {
                        nextId = nextId.Substring(1, nextId.Length - 1);
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }

            return nextId;
        }

        /// <summary>
        /// The caller's none label comes first, then each multiple of the interval up to 120: 30
        /// gives none, 30 mins, 60 mins, 90 mins, 120 mins. An interval of zero or below adds
        /// nothing.
        /// </summary>
        public static Collection<string> GetCentralIntervalValues(int brachialInterval, string none)
        {
            var centralIntervalValues = new Collection<string> { none };
            if (brachialInterval > 0)
                for (var i = brachialInterval; i <= 120; i += brachialInterval)
                {
                    centralIntervalValues.Add(i + " mins");
                }

            return centralIntervalValues;
        }

        /// <summary>
        /// Null or empty gives 0; otherwise the square root of the sample variance, so {1, 3} gives
        /// about 1.414. The sequence is enumerated several times.
        /// </summary>
        public static double GetStandardDeviation(IEnumerable<int> values)
        {
            double standardDeviation = 0;
            if (values != null && values.Count() > 0)
            {
                standardDeviation = Math.Sqrt(GetVariance(values));
            }
            return standardDeviation;
        }

        public static double GetStandardDeviation(IEnumerable<double> values)
        {
            double standardDeviation = 0;
            if (values != null && values.Count() > 0)
            {
                standardDeviation = Math.Sqrt(GetVariance(values));
            }
            return standardDeviation;
        }

        public static double GetMean(IEnumerable<int> values)
        {
            double mean = 0;
            if (values != null && values.Count() > 0)
            {
                int total = values.Count();
                mean = ((double)values.Sum()) / total;
            }

            return mean;
        }

        public static double GetMean(IEnumerable<double> values)
        {
            double mean = 0;
            if (values != null && values.Count() > 0)
            {
                int total = values.Count();
                mean = values.Sum() / total;
            }

            return mean;
        }

        /// <summary>
        /// Divides the squared deviations by count - 1, except that a single value divides by 1 and
        /// so gives 0. For {1, 3}: mean 2, squares 1 + 1 = 2, over 1 gives 2.
        /// </summary>
        public static double GetVariance(IEnumerable<int> values)
        {
            double variance = 0;
            if (values != null && values.Count() > 0)
            {
                double mean = GetMean(values);
                int count = values.Count();

                variance = values.Select(value => value - mean)
                                   .Select(difference => difference * difference).Sum() / (count == 1 ? 1 : count - 1);

            }

            return variance;
        }

        public static double GetVariance(IEnumerable<double> values)
        {
            double variance = 0;
            if (values != null && values.Count() > 0)
            {
                double mean = GetMean(values);
                int count = values.Count();

                variance = values.Select(value => value - mean)
                                   .Select(difference => difference * difference).Sum() / (count == 1 ? 1 : count - 1);

            }

            return variance;
        }

        /// <summary>
        /// Gives the deviation as a percentage of the mean: 1.414 over 2 gives about 70.7. A zero
        /// mean returns 0 rather than dividing.
        /// </summary>
        public static double GetCoefficientOfVariation(double standardDeviation, double mean)
        {
            if (mean != 0)
                return standardDeviation / mean * 100;

            return 0;
        }

        /// <summary>
        /// Math.Round rounds midpoints to the even neighbour; 180 cm is 70.87 inches and becomes
        /// 71.
        /// </summary>
        public static int CentimeterToInches(int centimenters)
        {
            return (int)Math.Round(centimenters / 2.54);
        }

        public static int[] CentimeterToFeetInches(int centimenters)
        {
            var feetInches = new int[2];
            var inches = CentimeterToInches(centimenters);

            // DivRem splits total inches into feet and the remainder: 71 inches gives feet 5 and
            // inches 11, stored as [5, 11].
            feetInches[0] = Math.DivRem(inches, 12, out feetInches[1]);
            return feetInches;
        }

        public static int InchesToCentimeter(int inches)
        {
            return (int)Math.Round(inches * 2.54);
        }

        /// <summary>
        /// Expects at least two elements, feet then inches; [5, 11] gives 152.4 + 27.94 = 180.34,
        /// rounded to 180.
        /// </summary>
        public static int FeetInchesToCentimeter(int[] feetInches)
        {
            return (int)Math.Round(feetInches[0] * 30.48 + feetInches[1] * 2.54);
        }

        /// <summary>
        /// Tries the thread's current culture first and falls back to US English only on
        /// FormatException. A string the current culture accepts is never retried, so an ambiguous
        /// day and month order is read the current culture's way. A null string raises
        /// ArgumentNullException, which the fallback does not catch.
        /// </summary>
        public static DateTime StringToDate(this string date)
        {
            try
            {
                var currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                return DateTime.Parse(date, currentCulture);
            }
            catch (FormatException)
            {
                var usCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
                return DateTime.Parse(date, usCulture);
            }
        }

        public static DateTime DeviceDateTimeStringToDate(String date)
        {
            var usCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
            return DateTime.Parse(date, usCulture);
        }

        public static string DeviceDateTimeDateToString(DateTime? date)
        {
            return date?.ToString(new System.Globalization.CultureInfo("en-US", false));
        }
        public static string DeviceDateTimeDateToShortDateString(DateTime? date)
        {
            // Only the pattern comes from US English; with no provider, ToString formats with the
            // current culture, so the / placeholder becomes the current culture's date separator.
            return date?.ToString(new System.Globalization.CultureInfo("en-US", false).DateTimeFormat.ShortDatePattern);
        }

        /// <summary>
        /// The division and multiplication drop the last two digits of the current UTC year,
        /// leaving the century base, and the byte is added to it. A byte above 99 carries into the
        /// next century.
        /// </summary>
        public static int GetYear(byte year)
        {
            return (DateTime.UtcNow.Year / 100) * 100 + year;
        }

        /// <summary>
        /// Equal times count as awake all day. If asleep is earlier than awake, the window wraps
        /// past midnight: with awake 22:00 and asleep 06:00, both 23:00 and 05:00 are awake.
        /// Otherwise awake is inclusive and asleep exclusive, and only the time part of timeOfDay
        /// is used.
        /// </summary>
        public static bool IsAwake(TimeSpan awakeTime, TimeSpan asleepTime, DateTime timeOfDay)
        {
            if (asleepTime == awakeTime)
                return true;

            return asleepTime < awakeTime ? timeOfDay.TimeOfDay < asleepTime || timeOfDay.TimeOfDay >= awakeTime : timeOfDay.TimeOfDay >= awakeTime && timeOfDay.TimeOfDay < asleepTime;
        }

        /// <summary>
        /// The boundaries are the reverse of the DateTime form: the awake moment itself counts as
        /// asleep and the asleep moment counts as awake. timeOfDay is compared as given, not
        /// reduced to within one day.
        /// </summary>
        public static bool IsAwake(TimeSpan awakeTime, TimeSpan asleepTime, TimeSpan timeOfDay)
        {
            if (asleepTime == awakeTime)
                return true;

            return asleepTime < awakeTime ? timeOfDay <= asleepTime || timeOfDay > awakeTime : timeOfDay > awakeTime && timeOfDay <= asleepTime;
        }

        /// <summary>
        /// Only the hour, minute and second of the two DateTimes are kept; dates and milliseconds
        /// are dropped before delegating.
        /// </summary>
        public static bool IsAwake(DateTime awakeTime, DateTime asleepTime, DateTime timeOfDay)
        {
            var asleepTimeSpan = new TimeSpan(asleepTime.Hour, asleepTime.Minute, asleepTime.Second);
            return IsAwake(new TimeSpan(awakeTime.Hour, awakeTime.Minute, awakeTime.Second), asleepTimeSpan, timeOfDay);
        }

        public static bool IsAwake(DateTime awakeTime, DateTime asleepTime, TimeSpan timeOfDay)
        {
            var asleepTimeSpan = new TimeSpan(asleepTime.Hour, asleepTime.Minute, asleepTime.Second);
            return IsAwake(new TimeSpan(awakeTime.Hour, awakeTime.Minute, awakeTime.Second), asleepTimeSpan, timeOfDay);
        }

        /// <summary>
        /// Rewrites the running application's configuration file. In each top-level appSettings
        /// element, the first child whose first attribute's value equals keyName gets keyValue in
        /// its second attribute. Attributes are matched by position, not by name, and a key that is
        /// not found adds nothing, though the file is still saved.
        /// </summary>
        public static void UpdateValueInAppSettings(string keyName, string keyValue)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            if (xmlDoc.DocumentElement != null)
                foreach (XmlNode xmlElement in xmlDoc.DocumentElement)
                {
                    if (xmlElement.Name == "appSettings")
                    {
                        foreach (XmlNode xNode in xmlElement.ChildNodes)
                        {
                            if (xNode.Attributes != null && xNode.Attributes.Count > 1 && xNode.Attributes[0].Value == keyName)
                            {
                                xNode.Attributes[1].Value = keyValue;
                                break;
                            }
                        }
                    }
                }

            xmlDoc.Save(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
        }

        /// <summary>
        /// Only whole seconds are subtracted; milliseconds and smaller ticks remain, so
        /// 10:15:42.500 becomes 10:15:00.500.
        /// </summary>
        public static DateTime ClearSeconds(this DateTime dateTime)
        {
            return dateTime.AddSeconds(-1 * dateTime.Second);
        }

        /// <summary>
        /// Sums the character codes, keeps the low 8 bits and writes them as three uppercase hex
        /// digits. With addchecksumChars the digits are appended: AB sums to 131, hex 083, giving
        /// AB083. Without it the last three characters are overwritten, so the input needs at least
        /// three, and those three still count in the sum.
        /// </summary>
        public static char[] CalculateCRC(char[] input, bool addchecksumChars = false)
        {
            char[] newBuffer = new char[addchecksumChars ? input.Length + 3 : input.Length];

            Array.Copy(input, newBuffer, input.Length);
            int value = input.Aggregate(0, (current, t) => current + t);
            value = value & 0xFF;
            var s = value.ToString("X3");
            newBuffer[addchecksumChars ? input.Length : input.Length - 3] = s[0];
            newBuffer[addchecksumChars ? input.Length + 1 : input.Length - 2] = s[1];
            newBuffer[addchecksumChars ? input.Length + 2 : input.Length - 1] = s[2];

            return newBuffer;
        }
    }
}
