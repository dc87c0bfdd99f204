/*
 * Holds one morning surge result: the lowest night-time systolic window and its value, the morning
 * window and its value, the surge value, and a flag for insufficient data.
 */
using System;

namespace ElsaFen.LANDENEX.DataComponents
{
	public class MorningSurge
	{
		public DateTime  NightTimeLowestSBPStartDateTime   { get; set; }

		public DateTime NightTimeLowestSBPEndDateTime { get; set; }

		public double LowestSBP { get; set; }

		public DateTime MorningStartDateTime { get; set; }

		public DateTime MorningEndDateTime { get; set; }

		public double MorningSBP { get; set; }
		public bool   InsufficientData { get; set; }
		public long MornigSurgeValue { get; set; }
	}
}
