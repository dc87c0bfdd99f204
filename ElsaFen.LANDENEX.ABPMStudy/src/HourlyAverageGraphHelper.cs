/*
 * Draws an hourly blood-pressure chart on a TeeChart control from the view model's
 * HourlyAverageList. Each reading field becomes one line series, and there are three views: the
 * current study alone, the current study with a dashed reference study, or the difference between
 * them. Initialize runs once and does the full setup: it clears the series, adds the lines, sets
 * titles and colours, and draws the white-coat and night bands. Refresh rebuilds only the series,
 * titles and axes for the chosen view. The bands are chart tools rather than series, so they stay
 * from Initialize. SetColor must run before DrawBands, because DrawBands reads the colours and
 * flag it stores.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using Steema.TeeChart.WPF;
using Steema.TeeChart.WPF.Drawing;
using Steema.TeeChart.WPF.Styles;
using Steema.TeeChart.WPF.Tools;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Graph;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.ABPMStudy.Properties;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;

using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.AppConfig;

#endregion

namespace ElsaFen.LANDENEX.ABPMStudy
{
	/// <summary>
	/// Wraps one chart and one view model, both fixed at construction, and rebuilds the chart's
	/// contents from the view model on each call.
	/// </summary>
	public class HourlyAverageGraphHelper
	{
		#region Constants

		/// <summary>
		/// Caption for the left axis, used as it stands and not localized.
		/// </summary>
		private const string TopLeft = "mmHg-bpm";

		#endregion Constants

		#region Member Variables

		/// <summary>
		/// Filled by SetColor and read by DrawBands. The sleep band colour comes from the
		/// configured colour entry labelled PressurePoints.
		/// </summary>
		Color SleepPeriodColor;
		Color whiteCoatColor;
		bool IsWhiteCoat;
		/// <summary>
		/// Maps each night band's start, as an OLE Automation date, to its end. DrawBands recreates
		/// it, and AddNightBand uses the start key to skip duplicate bands.
		/// </summary>
		private System.Collections.Generic.Dictionary<double, double> NightBand;

		private readonly TChart m_HourlyAverageChart;
		private readonly HourlyAverageViewModel m_HourlyAverageViewModel;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Only stores the references. Nothing is drawn until Initialize or Refresh is called.
		/// </summary>
		public HourlyAverageGraphHelper(TChart tChart, HourlyAverageViewModel hourlyAverageViewModel)
		{
			m_HourlyAverageChart = tChart;
			m_HourlyAverageViewModel = hourlyAverageViewModel;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Order matters here. The series are added first so that DrawBands can read the bottom
		/// axis range. DrawThresholdLines is called last, so the threshold lines are not Series[0]
		/// here, unlike in Refresh.
		/// </summary>
		public void Initialize()
		{
			BindSource();
			Hourly();
			SetAxisTitle(HAGraphType.Hourly);
			SetColor();
			DrawBands();
			SetAxisMinMax();

			DrawThresholdLines(false);

		}

		/// <summary>
		/// Does not call DrawBands. The night and white-coat bands drawn by Initialize stay,
		/// because BindSource clears only the series. In each case the threshold lines are added
		/// first, so they become Series[0], which SetAxisMinMax then formats.
		/// </summary>
		public void Refresh(HAGraphType hourlyGraphType)
		{
			BindSource();
			SetColor();

			SetAxisTitle(hourlyGraphType);
			switch (hourlyGraphType)
			{
				// Shows the current study as solid lines and the reference study's values as
				// dashed lines over the same hours.
				case HAGraphType.Both:
					DrawThresholdLines(false);
					Hourly();
					RefStudies();
					SetAxisMinMax();
					break;
				// Passing true draws a single threshold line at zero, which acts as the baseline
				// for the signed differences.
				case HAGraphType.Difference:
					DrawThresholdLines(true);
					StudyDifference();
					SetAxisMinMax();
					break;
				case HAGraphType.Hourly:
					DrawThresholdLines(false);
					Hourly();
					SetAxisMinMax();
					break;
				default:
					break;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Binding series and setup chart
		/// </summary>
		private void RefStudies()
		{
			// Plots the Second value of each valid hourly entry, which is the reference study's
			// reading. The dashed flag tells these lines apart from the solid current-study lines
			// drawn by Hourly.
			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.BrachialSysValue.Second }).
				ToList(), ColorLabel.sysBPLine.ToString(), true);
			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.BrachialDiaValue.Second }).
				ToList(), ColorLabel.diaBPLine.ToString(), true);
			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.HeartRate.Second }).
				ToList(), ColorLabel.BrachialHeartRateLine.ToString(), true);
			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.CentralSysValue.Second }).
				ToList(), ColorLabel.CentralSysApplanationLine.ToString(), true);
			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.CentralDiaValue.Second }).
				ToList(), ColorLabel.CentralDiaApplanationLine.ToString(), true);
			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.CentralPulsePressure.Second }).
				ToList(), ColorLabel.CentralPulsePressureApplanationLine.ToString(), true);

			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.PP.Second }).
				ToList(), ColorLabel.PPLine.ToString(), true);

			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.PPR.Second }).
				ToList(), ColorLabel.PPRLine.ToString(), true);
			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.MAP.Second }).
				ToList(), ColorLabel.MAPLine.ToString(), true);
			SetAxisMinMax();
		}

		private void StudyDifference()
		{
			// Plots Difference only when both studies have a positive value for that hour, and 0
			// otherwise. AddLineStyle then treats that 0 as a gap. For example, First 130 and
			// Second 0 gives Y 0, so no point is painted.
			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.BrachialSysValue.First > 0 && p.BrachialSysValue.Second > 0 ? p.BrachialSysValue.Difference : 0 }).
				ToList(), ColorLabel.sysBPLine.ToString(), false);
			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.BrachialDiaValue.First > 0 && p.BrachialDiaValue.Second > 0 ? p.BrachialDiaValue.Difference : 0 }).
				ToList(), ColorLabel.diaBPLine.ToString(), false);
			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.HeartRate.First > 0 && p.HeartRate.Second > 0 ? p.HeartRate.Difference : 0 }).
				ToList(), ColorLabel.BrachialHeartRateLine.ToString(), false);
			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.CentralSysValue.First > 0 && p.CentralSysValue.Second > 0 ? p.CentralSysValue.Difference : 0 }).
				ToList(), ColorLabel.CentralSysApplanationLine.ToString(), false);
			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.CentralDiaValue.First > 0 && p.CentralDiaValue.Second > 0 ? p.CentralDiaValue.Difference : 0 }).
				ToList(), ColorLabel.CentralDiaApplanationLine.ToString(), false);
			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.CentralPulsePressure.First > 0 && p.CentralPulsePressure.Second > 0 ? p.CentralPulsePressure.Difference : 0 }).
				ToList(), ColorLabel.CentralPulsePressureApplanationLine.ToString(), false);

			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.PP.First > 0 && p.PP.Second > 0 ? p.PP.Difference : 0 }).
				ToList(), ColorLabel.PPLine.ToString(), false);

			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.PPR.First > 0 && p.PPR.Second > 0 ? p.PPR.Difference : 0 }).
				ToList(), ColorLabel.PPRLine.ToString(), false);
			AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.MAP.First > 0 && p.MAP.Second > 0 ? p.MAP.Difference : 0 }).
				ToList(), ColorLabel.MAPLine.ToString(), false);
			SetAxisMinMax();
		}
		private void BindSource()
		{
			// Removes every series, including earlier threshold lines, before the next view is
			// added. Chart tools such as the bands are not touched.
			m_HourlyAverageChart.Series.Clear();
			m_HourlyAverageChart.Panel.Gradient.Visible = false;
			m_HourlyAverageChart.Panel.Color = Colors.White;
		}
		private void Hourly()
		{
			// Does nothing for an empty list, so no series are added in that case. Each line uses
			// the First value of each valid entry, which is the current study.
			if (m_HourlyAverageViewModel.HourlyAverageList.Count > 0)
			{
				AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.BrachialSysValue.First }).ToList(), ColorLabel.sysBPLine.ToString(), false);
				AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.BrachialDiaValue.First = p.BrachialDiaValue.First }).ToList(), ColorLabel.diaBPLine.ToString(), false);
				AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.HeartRate.First = p.HeartRate.First }).ToList(), ColorLabel.BrachialHeartRateLine.ToString(), false);
				AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.CentralSysValue.First }).ToList(), ColorLabel.CentralSysApplanationLine.ToString(), false);
				AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.CentralDiaValue.First = p.CentralDiaValue.First }).ToList(), ColorLabel.CentralDiaApplanationLine.ToString(), false);
				AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.CentralPulsePressure.First = p.CentralPulsePressure.First }).ToList(), ColorLabel.CentralPulsePressureApplanationLine.ToString(), false);

				AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.PP.First = p.PP.First }).ToList(), ColorLabel.PPLine.ToString(), false);

				AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.PPR.First = p.PPR.First }).ToList(), ColorLabel.PPRLine.ToString(), false);
				AddLineStyle(m_HourlyAverageViewModel.HourlyAverageList.Where(p => p.IsValidReading).Select(p => new AxesData { X = p.HourDate, Y = p.MAP.First = p.MAP.First }).ToList(), ColorLabel.MAPLine.ToString(), false);
				SetAxisMinMax();

			}
		}
		private void AddLineStyle(object values, string series, bool IsDash)
		{
			// The colour and later the visibility come from the LegendColors entry whose Key
			// matches the series label. The colour is also kept in Tag.
			var lineStyle = new Steema.TeeChart.WPF.Styles.Line { ColorEach = false, Color = m_HourlyAverageViewModel.LegendColors.Where(p => p.Key == series).FirstOrDefault().LegendColor };
			lineStyle.Tag = lineStyle.Color;
			AxesData prevValue = new AxesData();
            // Adds a closing point when the list's last entry has a positive Total. The point
            // takes the first point's Y, one day after the first point's X, so the 24-hour line
            // returns to its starting value. This changes the caller's list in place.
            if (values != null && (values as System.Collections.Generic.List<AxesData>).Count > 0)
            {
                if (m_HourlyAverageViewModel.HourlyAverageList[m_HourlyAverageViewModel.HourlyAverageList.Count - 1].Total> 0)
                {
                    AxesData nextAxesDataToAdd = new AxesData()
                    {
                        X = (values as System.Collections.Generic.List<AxesData>)[0].X.AddDays(1),
                        Y = (values as System.Collections.Generic.List<AxesData>)[0].Y,
                    };
                    (values as System.Collections.Generic.List<AxesData>).Add(nextAxesDataToAdd);
                }               
            }            
            // A Y of exactly 0 counts as a missing reading. Before the null point, a point at the
            // same X with the previous Y is added. For example, 120 at 08:00 followed by 0 at
            // 09:00 gives the points (08:00, 120), (09:00, 120) and (09:00, null), so the line
            // stays flat up to the gap and then stops.
            foreach (AxesData axesData in values as System.Collections.Generic.List<AxesData>)
            {
                var nullableYData = axesData.Y == 0 ? null : (double?)axesData.Y;
                if (nullableYData == null)
                {
                    lineStyle.Add(axesData.X, prevValue.Y, lineStyle.Color);
                }
                lineStyle.Add(axesData.X, nullableYData, lineStyle.Color);
                prevValue = axesData;
            }
			lineStyle.ColorEachLine = true;
			// With DoNotPaint, null points are not drawn, which is what breaks the line at missing
			// readings.
			lineStyle.TreatNulls = TreatNullsStyle.DoNotPaint;
			lineStyle.LinePen.Style = IsDash ? DashStyles.Dash : DashStyles.Solid;
			// Dashed reference lines get a white outline. Solid lines get a transparent outline,
			// so only the dashed lines show an outline.
			lineStyle.OutLine.Color = IsDash ? Colors.White : Colors.Transparent;
			lineStyle.OutLine.Width = 1;

			// Only the series labelled "PRP" is tied to the right axis. All others use both axes,
			// which SetAxisMinMax gives the same range.
			if (series == "PRP")
			{
				lineStyle.VertAxis = VerticalAxis.Right;
			}
			else
			{
				lineStyle.VertAxis = VerticalAxis.Both;
			}

			// Hidden series are still added and still count toward the axis extremes read in
			// SetAxisMinMax.
			lineStyle.Visible = m_HourlyAverageViewModel.LegendColors.Where(p => p.Key == series).FirstOrDefault().IsChecked;
			m_HourlyAverageChart.Series.Add(lineStyle);


		}

		private void SetAxisMinMax()
		{
			Double minDate = 0, maxDate = 1;

			// Takes one vertical range over both axes and pads each end by 1/40 of the span. For
			// example, 60 to 180 gives a delta of 3, so both axes show 57 to 183. When every value
			// is equal, no padding is added.
			double lmin = Math.Min(m_HourlyAverageChart.Axes.Left.MinYValue, m_HourlyAverageChart.Axes.Right.MinYValue);
			double lmax = Math.Max(m_HourlyAverageChart.Axes.Left.MaxYValue, m_HourlyAverageChart.Axes.Right.MaxYValue);
			double dy = lmax - lmin;
			double delta;

			if (dy == 0)
				delta = 0;
			else
				delta = (lmax - lmin) / 40;
			lmin = lmin - delta;
			lmax = lmax + delta;

			m_HourlyAverageChart.Axes.Left.SetMinMax(lmin, lmax);
			m_HourlyAverageChart.Axes.Right.SetMinMax(lmin, lmax);

			// If the list is null or empty, the bottom axis keeps the range 0 to 1.
			DateTime? maxDateTimeValue = null;
			DateTime? minDateTimeValue = null;

			if (m_HourlyAverageViewModel.HourlyAverageList != null &&
				m_HourlyAverageViewModel.HourlyAverageList.Count > 0)
			{
				maxDateTimeValue = m_HourlyAverageViewModel.HourlyAverageList.Max(p => p.HourDate);
				minDateTimeValue = m_HourlyAverageViewModel.HourlyAverageList.Min(p => p.HourDate);
			}

			if (maxDateTimeValue != null && minDateTimeValue != null)
			{
				// Rebuilds the extremes from their fields down to the second, which drops the
				// milliseconds before the OADate conversion.
				DateTime minDateTime = new DateTime(((DateTime) minDateTimeValue).Year,
					((DateTime) minDateTimeValue).Month,
					((DateTime) minDateTimeValue).Day,
					((DateTime) minDateTimeValue).Hour,
					((DateTime) minDateTimeValue).Minute,
					((DateTime) minDateTimeValue).Second);

				DateTime maxDateTime = new DateTime(((DateTime) maxDateTimeValue).Year,
					((DateTime) maxDateTimeValue).Month,
					((DateTime) maxDateTimeValue).Day,
					((DateTime) maxDateTimeValue).Hour,
					((DateTime) maxDateTimeValue).Minute,
					((DateTime) maxDateTimeValue).Second);

				// Starts half an hour before the first hour and ends one hour after the last. For
				// example, 00:00 to 23:00 becomes 23:30 on the previous day to 00:00 on the next
				// day, so the end points are not drawn on the chart edge.
				double hightLightMinBand = minDateTime.Subtract(TimeSpan.FromMinutes(30)).ToOADate();

				minDate = hightLightMinBand;
				maxDate = (maxDateTime.AddHours(1)).ToOADate();
			}

			m_HourlyAverageChart.Axes.Right.Visible = true;

			m_HourlyAverageChart.Axes.Bottom.SetMinMax(minDate, maxDate);

			// Needs at least one series. Series[0] and the bottom axis label points by hour, with
			// a one-hour step between labels.
			m_HourlyAverageChart.Series[0].XValues.DateTime = true;
			m_HourlyAverageChart.Series[0].DateTimeFormat = "HH";
			m_HourlyAverageChart.Axes.Bottom.Labels.DateTimeFormat = "HH";
			m_HourlyAverageChart.Axes.Bottom.Increment = Utils.GetDateTimeStep(DateTimeSteps.OneHour);
		}

		private void SetAxisTitle(HAGraphType hourlyGraphType)
		{
			try
			{
				// The dates in the header are formatted with the thread's current culture.
				CultureInfo existingCultureInfo = Thread.CurrentThread.CurrentCulture;

				m_HourlyAverageChart.Header.TextAlign = System.Windows.TextAlignment.Center;

				LocalizationData localizationData = new LocalizationData();
				switch (hourlyGraphType)

				{
					case HAGraphType.Both:
						string abpStudyComparison = localizationData.GetLocalizedValue("ABP_Study_Comparison", "ABP Study Comparison", typeof(Resources));
						string linesDefinition = localizationData.GetLocalizedValue("ABP_Study_Comparison_LinesDefinition", "Solid line = {0} Dashed line = {1}", typeof(Resources));

						// The first date comes from the first BP reading of the loaded study. The
						// second date is the view model's ReferenceStudy. Each title is a
						// localized heading and a subtitle, separated by a newline.
						m_HourlyAverageChart.Header.Text = abpStudyComparison + "\n" + string.Format(linesDefinition, ABPStudyDataHelper.Instance.BPData.First().ReadingDateTime.ToString(existingCultureInfo), m_HourlyAverageViewModel.ReferenceStudy.ToString(existingCultureInfo));
						break;
					case HAGraphType.Difference:
						string differenceTitle = localizationData.GetLocalizedValue("ABP_Study_Comparison", "ABP Study Comparison", typeof(Resources));
						string referenceLineFormat = localizationData.GetLocalizedValue("ABP_Study_Comparison_Reference", "Reference = {0}", typeof(Resources));

						m_HourlyAverageChart.Header.Text = differenceTitle + "\n" + string.Format(referenceLineFormat, m_HourlyAverageViewModel.ReferenceStudy.ToString(existingCultureInfo));
						break;
					case HAGraphType.Hourly:
						string hourlyAverages = localizationData.GetLocalizedValue("ABPHourlyAverage_Hourly_Title", "Hourly Averages Graph", typeof(Resources));
						string abpStudy = localizationData.GetLocalizedValue("ABPHourlyAverage_Hourly_Subtitle", "ABP Study ={0}", typeof(Resources));

						m_HourlyAverageChart.Header.Text = hourlyAverages + "\n" + string.Format(abpStudy, ABPStudyDataHelper.Instance.BPData.First().ReadingDateTime.ToString(existingCultureInfo));
						break;
					default:
						break;
				}

				// The axis captions are set the same way for every view.
				m_HourlyAverageChart.Axes.Left.Title.Caption = TopLeft;
				m_HourlyAverageChart.Axes.Right.Title.Caption = localizationData.GetLocalizedValue("HourlyAverage_PRP_Legend_Header", "PRP/1000", typeof(Resources));
				m_HourlyAverageChart.Axes.Bottom.Title.Caption = localizationData.GetLocalizedValue("ABPHourlyAverage_Time", "Time", typeof(Resources));

			}
			catch (Exception)
			{

				throw;
			}


		}

		private void SetColor()
		{
			try
			{
				// Reads all three values from the global configuration each time. DrawBands uses
				// them afterwards.
				SleepPeriodColor = LandenexConfiguration.Instance.LandenexDisplay.DisplayABPGraphContainer.ColorList.Where(p => p.Label == ColorLabel.PressurePoints.ToString()).FirstOrDefault().BrachialColor;
				whiteCoatColor = LandenexConfiguration.Instance.LandenexDisplay.DisplayABPGraphContainer.ColorList.Where(p => p.Label == ColorLabel.WhiteCoatPeriod.ToString()).FirstOrDefault().BrachialColor;
				IsWhiteCoat = LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.IsWhiteCoatAnalysis;
			}
			catch (Exception)
			{
				throw;
			}
		}

		public void DrawBands()
		{
			// DefaultIfEmpty makes an empty list give DateTime.MinValue instead of throwing.
			DateTime minTime = m_HourlyAverageViewModel.HourlyAverageList.Select(p => p.HourDate).DefaultIfEmpty().Min();
			DateTime maxTime = m_HourlyAverageViewModel.HourlyAverageList.Select(p => p.HourDate).DefaultIfEmpty().Max();
			TimeSpan sleepStartTime;
			DateTime sleepEndTime;
			// The white-coat band covers only the first hour after the earliest HourDate, and only
			// when the configuration enables white-coat analysis.
			if (IsWhiteCoat && m_HourlyAverageViewModel.HourlyAverageList.Count > 0)
			{
				double startTime = minTime.ToOADate();
				DateTime endTimeDT = minTime.AddHours(1);
				double endTime = endTimeDT.ToOADate();
				DrawBand(startTime, endTime, whiteCoatColor, "WHITECOAT");
			}

			// Rebuilt on every call, so bands from an earlier call are not added again through
			// this dictionary.
			NightBand = new System.Collections.Generic.Dictionary<double, double>();
			TimeSpan awakeTimeSpan = ABPStudyDataHelper.Instance.BPData.AwakeTimeSpan;
			TimeSpan sleepTimeSpan = ABPStudyDataHelper.Instance.BPData.SleepTimeSpan;

			// If the awake and sleep times are equal, no night band is drawn.
			if (awakeTimeSpan != sleepTimeSpan)

			{

				DateTime maxXValue =
				DateTime.FromOADate(m_HourlyAverageChart.Axes.Bottom.MaxXValue);
				DateTime minXValue = DateTime.FromOADate(m_HourlyAverageChart.Axes.Bottom.MinXValue);
				// Loops once for each calendar date between the bottom axis's minimum and maximum
				// X, counting both ends.
				int totalDays = maxXValue.Date.Subtract(minXValue.Date).Days;
				DateTime currentDay = minXValue.Date;
				DateTime nextDay;
				for (int i = 0; i <= totalDays; i++)
				{
					// When sleep comes later in the day than waking, the band runs from that day's
					// sleep time to the awake time on the next day. For example, sleep 22:00 and
					// awake 07:00 give 22:00 to 07:00 on the following day. Otherwise the awake
					// time is the start and the sleep time on the same day is the end.
					if (sleepTimeSpan.CompareTo(awakeTimeSpan) > 0)
					{
						nextDay = currentDay.AddDays(1);
						nextDay = nextDay.AddHours(awakeTimeSpan.Hours);
						sleepEndTime = nextDay.AddMinutes(awakeTimeSpan.Minutes);
						sleepStartTime = sleepTimeSpan;
					}
					else
					{
						nextDay = currentDay.AddHours(sleepTimeSpan.Hours);
						sleepEndTime = nextDay.AddMinutes(sleepTimeSpan.Minutes);
						sleepStartTime = awakeTimeSpan;
					}

					// AddNightBand adds the start time to currentDay itself, so the seconds of the
					// time span are dropped.
					AddNightBand(currentDay, sleepStartTime, sleepEndTime);

					DateTime currentdayBandStartdateTime = new DateTime(currentDay.Year, currentDay.Month,
					  currentDay.Day, sleepStartTime.Hours, sleepStartTime.Minutes, sleepStartTime.Seconds);

					// When a band starts before the axis maximum but ends after it, the early
					// morning at the left edge is also shaded, from minXValue up to the first
					// awake time in range. For example, with an axis from 05:00 on day 1 to 04:00
					// on day 2 and awake at 07:00, a band from 05:00 to 07:00 on day 1 is added.
					if (currentdayBandStartdateTime < maxXValue && sleepEndTime > maxXValue)
					{
						DateTime nextDayBandStartTime = GetFirstAwakeTime(minXValue, maxXValue, awakeTimeSpan);
						if (nextDayBandStartTime != DateTime.MinValue && nextDayBandStartTime < sleepEndTime)
						{
							AddNightBand(minXValue, new TimeSpan(0, 0, 0), nextDayBandStartTime);
						}
					}
					// Moves on by counting days from minXValue, not from currentDay, and takes
					// only the date part.
					nextDay = minXValue.AddDays(i + 1);
					currentDay = nextDay.Date;
				}

			}
			// Every collected start and end pair becomes one transparent band on the bottom axis.
			foreach (KeyValuePair<double, double> nightBand in NightBand)
			{
				DrawBand(nightBand.Key, nightBand.Value, SleepPeriodColor, Band.NightBand.ToString());
			}

		}

		private DateTime GetFirstAwakeTime(DateTime minDateTime, DateTime maxDateTime, TimeSpan awakeTimeSpan)
		{
			// Checks the awake time on each calendar date from the first to the last, inclusive.
			// It returns the first one inside [minDateTime, maxDateTime], or DateTime.MinValue if
			// none fits.
			DateTime nextAwakeTime = DateTime.MinValue;
			int totalDays = maxDateTime.Date.Subtract(minDateTime.Date).Days;
			DateTime currentDay = minDateTime.Date;
			for (int i = 0; i <= totalDays; i++)
			{
				DateTime datetimeToCompare = new DateTime(currentDay.Year, currentDay.Month,
				 currentDay.Day, awakeTimeSpan.Hours, awakeTimeSpan.Minutes, awakeTimeSpan.Seconds);
				if (datetimeToCompare >= minDateTime && datetimeToCompare <= maxDateTime)
				{
					nextAwakeTime = datetimeToCompare;
					break;
				}
				currentDay = minDateTime.AddDays(i + 1).Date;
			}

			return nextAwakeTime;
		}

		private void AddNightBand(DateTime startDateTime, TimeSpan startTimeSpan, DateTime endDateTime)
		{
			double startTimeDouble, endTimeDouble;
			// Adds only the hours and minutes of the time span to the start date. A zero span, as
			// used for the left-edge band, keeps the start date unchanged.
			var date = startDateTime.
				AddHours(startTimeSpan.Hours);

			date = date.
				AddMinutes(startTimeSpan.Minutes);

			startTimeDouble = date.ToOADate();

			endTimeDouble = endDateTime.ToOADate();
			// Skips a band whose start is already a key, so a repeated start cannot throw on Add.
			// It also skips a band of zero length.
			if (!NightBand.Keys.Contains(startTimeDouble) && startTimeDouble != endTimeDouble)
			{
				NightBand.Add(startTimeDouble, endTimeDouble);
			}

		}

		private void DrawBand(double startX, double endX, Color bandColor, string tag)
		{
			// GraphHelper builds the band. Here it is tied to this chart's bottom axis, so its
			// start and end are OLE Automation dates.
			ColorBand band =
					GraphHelper.Instance.GetColorBand(startX, endX, bandColor, tag);

			band.Chart = m_HourlyAverageChart.Chart;
			band.Axis = m_HourlyAverageChart.Axes.Bottom;
			// At 50% transparency, the lines stay visible through the band.
			band.Transparency = 50;

			m_HourlyAverageChart.Tools.Add(band);
		}
		private void DrawThresholdLines(bool IsDifference)
		{
			// For differences, the systolic threshold's X points are redrawn at Y 0 as a flat
			// baseline. The threshold Y values are not used.
			if (IsDifference)
			{
				var lineStyle = new Steema.TeeChart.WPF.Styles.Line();
				foreach (ChartData threshold in m_HourlyAverageViewModel.SysthresholdList)
				{
					lineStyle.Add(threshold.X, 0);
				}
				lineStyle.DataSource = null;
				lineStyle.LinePen.Style = DashStyles.Solid;
				lineStyle.ColorEach = false;
				lineStyle.Color = m_HourlyAverageViewModel.LegendColors.Where(p => p.Key == ColorLabel.ThresholdLine.ToString()).FirstOrDefault().LegendColor;
				m_HourlyAverageChart.Series.Add(lineStyle);
			}
			else
			{
				// Outside the difference view, two series are bound to the systolic and diastolic
				// threshold lists through their X and Y members, both in the ThresholdLine legend
				// colour.
				var lineStyleSys = new Steema.TeeChart.WPF.Styles.Line()
				{
					DataSource = m_HourlyAverageViewModel.SysthresholdList
				};
				lineStyleSys.XValues.DataMember = "X";
				lineStyleSys.YValues.DataMember = "Y";
				lineStyleSys.LinePen.Style = DashStyles.Solid;
				lineStyleSys.ColorEach = false;
				lineStyleSys.Color = m_HourlyAverageViewModel.LegendColors.Where(p => p.Key == ColorLabel.ThresholdLine.ToString()).FirstOrDefault().LegendColor;
				m_HourlyAverageChart.Series.Add(lineStyleSys);
				var lineStyleDias = new Steema.TeeChart.WPF.Styles.Line()
				{
					DataSource = m_HourlyAverageViewModel.DiathresholdList
				};
				lineStyleDias.XValues.DataMember = "X";
				lineStyleDias.YValues.DataMember = "Y";
				lineStyleDias.LinePen.Style = DashStyles.Solid;
				lineStyleDias.ColorEach = false;
				lineStyleDias.Color = m_HourlyAverageViewModel.LegendColors.Where(p => p.Key == ColorLabel.ThresholdLine.ToString()).FirstOrDefault().LegendColor;
				m_HourlyAverageChart.Series.Add(lineStyleDias);
			}
		}

		#endregion
	}
}
