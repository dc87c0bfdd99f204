/*
 * Groups the inputs for a summary calculation: a threshold, awake and asleep times, and a time
 * range.
 */
using System;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.DataComponents
{
	public  class StatisticsSummaryParameters
	{
		public BPThreshold Threshold { get; set; }
        public DateTime AwakeTime { get; set; }
        public DateTime AsleepTime { get; set; }
        public TimeRange TimeRange { get; set; }
	}
}
