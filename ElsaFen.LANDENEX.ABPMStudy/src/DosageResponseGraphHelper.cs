namespace ElsaFen.LANDENEX.ABPMStudy
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using DataComponents;
    using ElsaFen.LANDENEX.Localization;
    using Steema.TeeChart.WPF;
    using Steema.TeeChart.WPF.Drawing;
    using Steema.TeeChart.WPF.Styles;


    /// <summary>
    /// Class for dosage response graph helper
    /// </summary>
    public class DosageResponseGraphHelper
    {
        /// <summary>
        /// Clear default axis labels
        /// </summary>
        /// <param name="sender">To set the event argument</param>
        /// <param name="e">to get the e</param>
        private void ChartGetAxisLabel(object sender, GetAxisLabelEventArgs e)
        {
            e.LabelText = " ";
        }

        /// <summary>
        ///  Set the chart title 
        /// </summary>
        /// <param name="tChart">To set the t chart</param>
        /// <param name="title">To set the title</param>
        public void SetTitle(TChart tChart, string title)
        {
            tChart.Header.Text = title;
            tChart.Header.TextAlign = TextAlignment.Center; //// To align the header to the center
            tChart.Header.Color = System.Windows.Media.Color.FromArgb(255, 0, 0, 0);
        }

        /// <summary>
        ///  Set the windows forms chart and its attributes with the specified points
        /// </summary>
        /// <param name="tChart">Input chart object,</param>
        /// <param name="dataPoints">Collection of points</param>
        /// <param name="xLabel">X-axis data label</param>
        /// <param name="yLabel">Y-axis data label</param>
        /// <param name="seriesTitle">Title of the point series</param>
        /// <param name="pointColor">Color of the point series</param>
        /// <param name="pointerStyle">Point series pointer style</param>
        public void LoadChartSeries(TChart tChart, Collection<Point> dataPoints, string xLabel, string yLabel, string seriesTitle, Color pointColor, PointerStyles pointerStyle)
        {
            Points series = this.GetPointSeries(dataPoints, pointColor, seriesTitle, pointerStyle);

            this.SetAxisLabels(tChart, xLabel, yLabel);

            tChart.Series.Add(series);
        }

        /// <summary>
        /// Set the chart right axes
        /// </summary>
        /// <param name="tChart">input chart object</param>
        /// <param name="axisTitle">right axis title</param>
        /// <param name="axisMin">right axis minimum value</param>
        /// <param name="axisMax">right axis maximum value</param>
        /// <param name="series">Point series whose data is to be plotted on the right axis</param>
        public void SetRightAxesChart(TChart tChart, string axisTitle, double axisMin, double axisMax, Collection<Points> series)
        {
            foreach (Points point in series)
            {
                point.VertAxis = VerticalAxis.Right; //// Data is to be plotted on the right Y - Axis
            } 

            tChart.Axes.Right.Ticks.Visible = false;    //// Don't display the right axis ticks             
            tChart.Axes.Right.MinorTicks.Visible = false;  //// Don't display right-axis minor ticks     
            tChart.Axes.Right.TicksInner.Visible = false;   //// Don't display inner part of right axis ticks                
            tChart.Axes.Right.Grid.Visible = false;    //// Set chart grid off 
            tChart.Axes.Right.Title.Text = axisTitle;  //// Sets right-axis title
            tChart.Axes.Right.SetMinMax(axisMin, axisMax); //// This will set the minimum and maximum scaling of the right axis
        }

        /// <summary>
        ///  Set the Aix and Aix@75 graph series data in Adan graph
        /// </summary>
        /// <param name="tChart">Input chart object</param>
        /// <param name="selectedSequence">Dosage response sequence containing Aix and Aix@75 data</param>
        public void LoadAixGraph(TChart tChart, DosageResponseSequence selectedSequence)
        {
            //// Plot Aix graph points;  
            Points aixSeries = this.GetPointSeries(selectedSequence.AixDataPoints, System.Windows.Media.Color.FromArgb(255, 0, 0, 0), "cAIx          ", PointerStyles.Rectangle);
            Points aixSeries75 = this.GetPointSeries(selectedSequence.Aix75DataPoints, System.Windows.Media.Color.FromArgb(255, 255, 255, 255), "cAIx@75      ", PointerStyles.Rectangle);
            double minAixValue = double.MaxValue;
            double minAix75Value = double.MaxValue;
            double maxAixValue = double.MinValue;
            double maxAix75Value = double.MinValue;

            ////To Find the minimum value of Aix                   
            if (selectedSequence.AixDataPoints.Count > 0)
            {
                minAixValue = selectedSequence.AixDataPoints.Min(item => item.Y);
                maxAixValue = selectedSequence.AixDataPoints.Max(item => item.Y);
            }

            ////To Find the minimum value of Aix@75       
            if (selectedSequence.Aix75DataPoints.Count > 0)
            {
                minAix75Value = selectedSequence.Aix75DataPoints.Min(item => item.Y);
                maxAix75Value = selectedSequence.Aix75DataPoints.Max(item => item.Y);
            }

            double minData = minAix75Value < minAixValue ? minAix75Value : minAixValue;
            double maxData = maxAix75Value > maxAixValue ? maxAix75Value : maxAixValue;

            if (minData != double.MaxValue && maxData != double.MinValue)
            {
                double perData = (maxData - minData) / 40;
                Collection<Points> rightAxesSeries = new Collection<Points>() { aixSeries, aixSeries75 };
                this.SetRightAxesChart(tChart, "%", minData - perData, maxData + (3 * perData), rightAxesSeries);
            }

            tChart.Series.Add(aixSeries);
            tChart.Series.Add(aixSeries75);
        }

        /// <summary>
        /// To set the Aix graph X axis as Date and time format
        /// </summary>
        /// <param name="chart">chart to set</param>
        /// <param name="dateTimeFormat">date and time format</param>
        public void SetXAxisAsDateTime(TChart chart, string dateTimeFormat)
        {
            chart.Series[0].XValues.DateTime = true; //// To set the chart as Date time axis
            chart.Series[0].DateTimeFormat = dateTimeFormat; //// To set the date format
            chart.Axes.Bottom.Labels.DateTimeFormat = dateTimeFormat;  //// To display the date in specified format
            chart.Axes.Bottom.Increment = Utils.GetDateTimeStep(DateTimeSteps.OneHour);
        }

        /// <summary>
        ///  Sets the minimum and maximum values of the y-axis in the chart.
        /// </summary>
        /// <param name="tChart">chart object</param>
        public void SetAxisMinMax(TChart tChart)
        {
            if (tChart.Series.Count > 0)
            {
                Collection<double> yPoints = new Collection<double>();

                //// Adds all the left axis values into a collection
                foreach (Series series in tChart.Series)
                {
                    foreach (var point in series.SeriesPoints)
                    {
                        yPoints.Add(point.Y);
                    }
                }
                if (yPoints.Count > 0)
                {
                    double maxPoint = yPoints.Max();
                    if (maxPoint == 0)
                    {
                        maxPoint = 1;
                    }

                    double minPoint = yPoints.Min();
                    double margin = (maxPoint - minPoint) / 40;

                    tChart.Axes.Left.SetMinMax(minPoint - margin, maxPoint + (3 * margin));
                }
            }
        }

        /// <summary>
        ///  Creates a point style series containing the points specified.
        /// </summary>
        /// <param name="dataPoints">Collection of system.windows.points</param>
        /// <param name="seriesColor">Color of the series</param>
        /// <param name="title">Title of the series</param>
        /// <param name="pointerStyles">Style of the point.</param>
        /// <returns>returns the created points series</returns>
        public Points GetPointSeries(Collection<Point> dataPoints, Color seriesColor, string title, PointerStyles pointerStyles)
        {
            Points pointSeries = new Points();
            pointSeries.Title = title;
            pointSeries.Pointer.Style = pointerStyles; 
            pointSeries.Color = seriesColor;
            foreach (Point point in dataPoints)
            {
                pointSeries.SeriesPoints.Add(new SeriesXYPoint { X = point.X, Y = point.Y }); //// To add point series data
            }

            return pointSeries;
        }

        /// <summary>
        ///  To set the x and y axis labels for the specified chart.
        /// </summary>
        /// <param name="chart">input chart</param>
        /// <param name="xAxisLabel">X title.</param>
        /// <param name="yAxisLabel">Y title</param>
        private void SetAxisLabels(TChart chart, string xAxisLabel, string yAxisLabel)
        {
            //// X Axis Settings
            chart.Axes.Bottom.Ticks.Visible = true;
            chart.Axes.Bottom.Title.Caption = xAxisLabel;
            chart.Axes.Bottom.Title.Alignment = TextAlignment.Right;
            chart.Axes.Bottom.Title.Left = chart.Chart.Width - 10;
            chart.Axes.Bottom.Labels.Visible = true;
            chart.Axes.Bottom.TickOnLabelsOnly = true;
            chart.Axes.Bottom.MinorTicks.Visible = false; //// Don't display minor ticks     
            chart.Axes.Bottom.TicksInner.Visible = false; //// Don't display inner part of ticks                
            chart.Axes.Bottom.Grid.Visible = false; //// Set chart grid off 
            chart.Axes.Bottom.Ticks.Color = System.Windows.Media.Color.FromArgb(255, 0, 0, 0);
            chart.Axes.Bottom.Ticks.Length = 5;

            ////Y Axis Settings
            chart.Axes.Left.Ticks.Visible = true;
            chart.Axes.Left.Title.Top = 0;
            chart.Axes.Left.Title.Caption = yAxisLabel;
            chart.Axes.Left.Labels.Visible = true;
            chart.Axes.Left.TickOnLabelsOnly = true;
            chart.Axes.Left.MinorTicks.Visible = false;  //// Don't display minor ticks     
            chart.Axes.Left.TicksInner.Visible = false;  //// Don't display inner part of ticks                
            chart.Axes.Left.Grid.Visible = false;        //// Set chart grid off 
            chart.Axes.Left.Ticks.Color = System.Windows.Media.Color.FromArgb(255, 0, 0, 0);
            chart.Axes.Left.Ticks.Length = 5;
        }

        /// <summary>
        ///  Unsubscribes the Axis label event if chart is Adan chart.
        /// </summary>
        /// <param name="tChart">Input chart object</param>
        public void UnSubscribeAxisLabelEvent(TChart tChart)
        {
            tChart.GetAxisLabel -= this.ChartGetAxisLabel;
            tChart.GetAxisLabel -= this.BrachicalChartGetAxisLabel;
        }

        /// <summary>
        ///  Load the chart's point series and set its properties
        /// </summary>
        /// <param name="brachicalChart">Input chart object</param>
        /// <param name="m_SelectedSequence">Dosage response sequence containing the data points</param>
        /// <param name="xAxisTitle">X-axis title</param>
        /// <param name="yAxisTitle">Y-axis title</param>
        public void DrawBrachicalSeriesbrachicalChart(TChart brachicalChart, DosageResponseSequence m_SelectedSequence, string xAxisTitle, string yAxisTitle)
        {
            ////// Plot graph with left axis points
            brachicalChart.Legend.AutoSize = true;
            this.LoadChartSeries(brachicalChart, m_SelectedSequence.HrDataPoints, string.Empty, string.Empty, "HR             ", System.Windows.Media.Color.FromArgb(255, 0, 0, 0), PointerStyles.Rectangle);
            this.LoadChartSeries(brachicalChart, m_SelectedSequence.MapDataPoints, string.Empty, string.Empty, "MAP             ", System.Windows.Media.Color.FromArgb(255, 255, 255, 255), PointerStyles.Rectangle);
            this.LoadChartSeries(brachicalChart, m_SelectedSequence.SysDataPoints, string.Empty, string.Empty, "SYS             ", System.Windows.Media.Color.FromArgb(255, 0, 0, 0), PointerStyles.Circle);
            this.LoadChartSeries(brachicalChart, m_SelectedSequence.DiaDataPoints, string.Empty, string.Empty, "DIA             ", System.Windows.Media.Color.FromArgb(255, 255, 255, 255), PointerStyles.Circle);
            this.LoadChartSeries(brachicalChart, m_SelectedSequence.PpDataPoints, xAxisTitle, yAxisTitle, "PP             ", System.Windows.Media.Color.FromArgb(255, 255, 255, 255), PointerStyles.Triangle);
            this.SetXAxisAsDateTime(brachicalChart, "HH");
            this.SetAxisMinMax(brachicalChart);
            this.SetTitle(brachicalChart, "Brachical");
            Collection<Points> rightAxesSeries = new Collection<Points>();

            //// Plot graph with right axis points
            Points dummySeries = this.GetPointSeries(new Collection<Point>(), System.Windows.Media.Color.FromArgb(255, 0, 0, 0), string.Empty, PointerStyles.Circle);
            dummySeries.ShowInLegend = false;
            rightAxesSeries.Add(dummySeries);
            this.SetRightAxesChart(brachicalChart, " ", 0, 100, rightAxesSeries);
            brachicalChart.Series.Add(dummySeries); ////To show legend for the right axis values.
            brachicalChart.GetAxisLabel -= this.BrachicalChartGetAxisLabel;
            brachicalChart.GetAxisLabel += this.BrachicalChartGetAxisLabel;
        }

        /// <summary>
        ///  To remove particular axis label in Axis
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">e object</param>
        private void BrachicalChartGetAxisLabel(object sender, GetAxisLabelEventArgs e)
        {
            if (((Axis)sender).TitleOrName().Equals(" "))
            {
                e.LabelText = " ";
            }
        }
    }
}
