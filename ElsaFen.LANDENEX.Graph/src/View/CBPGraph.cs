/*
 * Wraps a TeeChart WPF chart supplied by the caller and sets it up to plot sampled readings:
 * fixed-range bottom and left axes, explicit tick labels, and line series whose X values step from
 * the bottom axis minimum. Axis setup should come before AddLineSeries, because GetLineSeries
 * reads Axes.Bottom.Minimum as the first X value. DisposeChart clears series and bottom labels and
 * sets the chart field to null, so no other method can be used afterward.
 */
using Steema.TeeChart.WPF.Drawing;
using Steema.TeeChart.WPF.Styles;
using System.Windows;
using System.Windows.Media;

namespace ElsaFen.LANDENEX.Graph.View
{
    public class CBPGraph
    {
        #region Declaration Section
        private Steema.TeeChart.WPF.TChart mChart;

        #endregion

        #region Constructor Section
        public CBPGraph(Steema.TeeChart.WPF.TChart chart)
        {
            this.mChart = chart;
        }
        #endregion

        #region Public Method Section
        public void SetXAxis(string title, double min, double max, double interval)
        {
            mChart.Axes.Bottom.Ticks.Visible = true;
            // Automatic and both automatic bounds are turned off so the given minimum, maximum and
            // increment are kept instead of being recalculated from the series data.
            mChart.Axes.Bottom.Automatic = false;
            mChart.Axes.Bottom.AutomaticMinimum = false;
            mChart.Axes.Bottom.AutomaticMaximum = false;
            mChart.Axes.Bottom.Minimum = min;
            mChart.Axes.Bottom.Maximum = max;
            mChart.Axes.Bottom.Increment = interval;
            mChart.Axes.Bottom.Title.Caption = title;
            mChart.Axes.Bottom.Title.Alignment = TextAlignment.Right;
            // Puts the right-aligned title's left position 10 units short of the chart width.
            mChart.Axes.Bottom.Title.Left = mChart.Chart.Width - 10;
        }
        public void SetYAxis(string title, double min, double max, double interval)
        {
            mChart.Axes.Left.Ticks.Visible = true;
            mChart.Axes.Left.Automatic = false;
            mChart.Axes.Left.AutomaticMinimum = false;
            mChart.Axes.Left.AutomaticMaximum = false;
            mChart.Axes.Left.Title.Top = 0;
            mChart.Axes.Left.Title.Caption = title;
            mChart.Axes.Left.Minimum = min;
            mChart.Axes.Left.Maximum = max;
            mChart.Axes.Left.Increment = interval;
        }
        /// <summary>
        /// Adds one label per step, min and max included: min 0, max 10, interval 2 gives (10-0)/2
        /// = 5, so i runs 0 to 5 and labels 0, 2, 4, 6, 8, 10 are added. Existing left labels are
        /// not cleared, so repeated calls add to them.
        /// </summary>
        public void SetYAxisLabels(double min, double max, double interval)
        {
            double start = min;
            for (int i = 0; i <= (max - min) / interval; i++)
            {
                mChart.Axes.Left.Labels.Items.Add(start, start.ToString());
                start += interval;
            }
        }
        public void SetXAxisLabels(double min, double max, double interval)
        {
            // Clearing first keeps labels from an earlier call from mixing with the new range.
            mChart.Axes.Bottom.Labels.Items.Clear();
            double start = min;
            for (int i = 0; i <= (max - min) / interval; i++)
            {
                mChart.Axes.Bottom.Labels.Items.Add(start, start.ToString());
                start += interval;
            }
        }
        public void DisposeChart()
        {
            mChart.Series.RemoveAllSeries();
            mChart.Series.Clear();
            mChart.Axes.Bottom.Labels.Items.Clear();
            mChart = null;
        }
        public void AddLineSeries(double[] yValues, Color lineColor, bool areReadingsInMilisecond)
        {
            Line line = GetLineSeries(yValues, areReadingsInMilisecond);
            line.Color = lineColor;
            mChart.Series.Add(line);
        }
        #endregion

        #region Private Method Section
        private Line GetLineSeries(double[] yValues, bool areReadingsInMilisecond)
        {
            Line line = new Line();
            double xvalue = mChart.Axes.Bottom.Minimum;

            //sampling frequency is 128
            double samplingFrequencyInSec = 1.0 / 128;
            // A step of 1/128 = 0.0078125 seconds becomes 7.8125 when the X axis is in
            // milliseconds.
            if (areReadingsInMilisecond)
                samplingFrequencyInSec *= 1000;

            // With minimum 0 and three readings in seconds, the points fall at X 0, 0.0078125 and
            // 0.015625.
            for (int i = 0; i < yValues.Length; i++)
            {
                SeriesXYPoint sStudyTime = new SeriesXYPoint { X = xvalue, Y = yValues[i] };
                line.SeriesPoints.Add(sStudyTime);
                xvalue += samplingFrequencyInSec;
            }
            return line;
        } 
        #endregion
    }
}
