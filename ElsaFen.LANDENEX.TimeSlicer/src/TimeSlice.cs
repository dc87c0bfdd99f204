/*
 * Draws a 24-hour clock face as pie wedges inside a templated WPF control. A black wedge shows the
 * sleep interval and one palette-coloured wedge is drawn per time interval. CreateTimeSlice
 * rebuilds every wedge when the template is applied, when SleepInterval is set, when TimeIntervals
 * is replaced or when that collection changes. Each wedge is built in stages: the time of day
 * becomes minutes, minutes become an angle clockwise from the top, the angle becomes a point on
 * the circle, and the points become path markup that is parsed into a Geometry.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ElsaFen.LANDENEX.Helper;
using System.Globalization;

namespace ElsaFen.LANDENEX.TimeSlicer
{
    public class TimeSlice : Control
    {
        private readonly Color SleepPeriodColor;

        /// <summary>
        /// Registers the dependency properties once per type. Only SleepInterval and TimeIntervals
        /// get change callbacks, so a new Radius or palette shows only at the next redraw. The
        /// DefaultStyleKey override makes WPF look the control's template up by the TimeSlice type
        /// in the theme dictionaries.
        /// </summary>
        static TimeSlice()
        {
            RadiusProperty = DependencyProperty.Register(
                "Radius",
                typeof(double),
                typeof(TimeSlice), new UIPropertyMetadata(100.00));

            TimeIntervalColorsProperty = DependencyProperty.Register(
                "TimeIntervalColors",
                typeof(ColorPalette),
                typeof(TimeSlice), new PropertyMetadata(null));

            SleepIntervalProperty = DependencyProperty.Register(
                "SleepInterval",
                typeof(TimeRange),
                typeof(TimeSlice), new FrameworkPropertyMetadata(null, 
                    OnSleepIntervalPropertyChanged));

            TimeIntervalsProperty = DependencyProperty.Register(
                "TimeIntervals",
                typeof(ObservableCollection<TimeRange>),
                typeof(TimeSlice), new UIPropertyMetadata(null, 
                    OnTimeIntervalsPropertyChanged));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeSlice),
                new FrameworkPropertyMetadata(typeof(TimeSlice)));
        }

        /// <summary>
        /// Setting TimeIntervals here raises its change callback, which subscribes to the new
        /// collection. The redraw it triggers returns early because no template exists yet.
        /// </summary>
        public TimeSlice()
        {
            SleepPeriodColor = Colors.Black;
            this.TimeIntervalColors = new ColorPalette();
            this.TimeIntervals = new ObservableCollection<TimeRange>();
            this.SleepInterval = new TimeRange();
            this.TimeIntervalColors = new ColorPalette();
        }

        /// <summary>
        /// Returns twice Radius, so despite the name this is the diameter of the clock circle.
        /// </summary>
        public double TimeCirleRadius
        {
            get { return Radius * 2; }
        }

        /// <summary>
        /// The centre sits at (Radius, Radius). With the default Radius of 100 it is (100,100), the
        /// middle of a 200-unit square.
        /// </summary>
        private Point EllipseCenterPoint
        {
            get
            {
                var middleOfTimeCirle = TimeCirleRadius/2;
                return new Point(middleOfTimeCirle, middleOfTimeCirle);
            }
        }

        /// <summary>
        /// The template root is expected to be a Border. It is null until the template has been
        /// applied.
        /// </summary>
        public Border TimeSliceCanvasBorder
        {
            get
            {
                if (VisualChildrenCount > 0)
                    return VisualTreeHelper.GetChild(this, 0) as Border;

                return null;
            }
        }

        /// <summary>
        /// Wedges are added to this named grid. Without it, CreateTimeSlice draws nothing.
        /// </summary>
        public Grid TimeSliceGrid
        {
            get
            {
                if (TimeSliceCanvasBorder != null)
                    return TimeSliceCanvasBorder.FindName("timeSliceGrid") as Grid;

                return null;
            }
        }

        public Ellipse TimeSliceEllipse
        {
            get
            {
                if (TimeSliceCanvasBorder != null)
                    return TimeSliceCanvasBorder.FindName("timeSliceEllipse") as Ellipse;

                return null;
            }
        }

        public double Radius
        {
            get { return (double)GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }

        public static readonly DependencyProperty RadiusProperty;

        #region Pallette

        public ColorPalette TimeIntervalColors
        {
            get { return (ColorPalette)GetValue(TimeIntervalColorsProperty); }
            set { SetValue(TimeIntervalColorsProperty, value); }
        }

        public static readonly DependencyProperty TimeIntervalColorsProperty;

        #endregion
        #region SleepInterval

        public TimeRange SleepInterval
        {
            get { return (TimeRange)GetValue(SleepIntervalProperty); }
            set { SetValue(SleepIntervalProperty, value); }
        }


        public static readonly DependencyProperty SleepIntervalProperty;

        /// <summary>
        /// Redraws only for a non-null value that is a different reference. Setting null leaves the
        /// old wedges until another redraw.
        /// </summary>
        private static void OnSleepIntervalPropertyChanged(DependencyObject d, 
            DependencyPropertyChangedEventArgs e)
        {
            var item = d as TimeSlice;

            if (item != null && e.NewValue != null && e.NewValue != e.OldValue)
                item.CreateTimeSlice();
        }

        #endregion
        #region TimeIntervals

        public ObservableCollection<TimeRange> TimeIntervals
        {
            get { return (ObservableCollection<TimeRange>)GetValue(TimeIntervalsProperty); }
            set { SetValue(TimeIntervalsProperty, value); }
        }


        public static readonly DependencyProperty TimeIntervalsProperty;

        /// <summary>
        /// Moves the CollectionChanged handler from the old collection to the new one, so that
        /// edits to the current list redraw the control. A null new value leaves the current
        /// drawing in place.
        /// </summary>
        private static void OnTimeIntervalsPropertyChanged(DependencyObject d, 
            DependencyPropertyChangedEventArgs e)
        {
            var item = d as TimeSlice;
            if (item != null)
            {
                var oldCollection = e.OldValue as ObservableCollection<TimeRange>;
                if (oldCollection != null)
                {
                    oldCollection.CollectionChanged -= item.OnTimeIntervalsCollectionChanged;
                }

                var newCollection = e.NewValue as ObservableCollection<TimeRange>;
                if (newCollection != null)
                {
                    newCollection.CollectionChanged += item.OnTimeIntervalsCollectionChanged;
                    item.CreateTimeSlice();
                }
            }

        }

        private void OnTimeIntervalsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CreateTimeSlice();
        }

        #endregion

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            CreateTimeSlice();
        }

        /// <summary>
        /// Order matters: the sleep wedge is added before the interval wedges. Later Grid children
        /// render on top, so intervals cover the sleep wedge where they overlap.
        /// </summary>
        private void CreateTimeSlice()
        {
            ClearTimeSlices();

            if (TimeSliceGrid == null)
                return;

            if (SleepInterval != null)
            {
                DateTime sleepDtStart = SleepInterval.DtStart;
                DateTime sleepDtEnd = SleepInterval.DtEnd;

                // DateTime.MinValue on either end is treated as "no sleep interval set".
                if (sleepDtStart != DateTime.MinValue && sleepDtEnd != DateTime.MinValue)
                {
                    var sleepPathData = PrepareData(sleepDtStart, sleepDtEnd);

                    if (!string.IsNullOrEmpty(sleepPathData))
                    {
                        var path = new Path
                        {
                            Fill = new SolidColorBrush(SleepPeriodColor)
                        };
                        // All wedges share grid cell (1,1), so they overlap on the same circle.
                        Grid.SetRow(path, 1);
                        Grid.SetColumn(path, 1);
                        path.Data = Geometry.Parse(sleepPathData);

                        TimeSliceGrid.Children.Add(path);
                    }
                }
            }

            if (TimeIntervals != null && TimeIntervals.Count > 0)
            {
                var colorCount = 0;

                foreach (TimeRange timeRange in TimeIntervals)
                {
                    DateTime startDateTime = timeRange.DtStart;
                    DateTime endDateTime = timeRange.DtEnd;

                    var pathData = PrepareData(startDateTime, endDateTime);

                    if (!string.IsNullOrEmpty(pathData))
                    {

                        var path = new Path();

                        Grid.SetRow(path, 1);
                        Grid.SetColumn(path, 1);

                        // colorCount advances only when a wedge is drawn, so the n-th drawn
                        // interval takes the n-th palette colour.
                        path.Fill = new SolidColorBrush(TimeIntervalColors.TimeSlicePalette[colorCount]);
                        path.Data = Geometry.Parse(pathData);

                        TimeSliceGrid.Children.Add(path);
                        colorCount++;
                    }

                }
            }

            InvalidateVisual();

        }

        /// <summary>
        /// Keeps the grid's first five children and removes, starting at index 5, as many children
        /// as the grid holds Path elements.
        /// </summary>
        private void ClearTimeSlices()
        {
            if (TimeSliceGrid != null)
            {
                var existingPaths = TimeSliceGrid.Children.OfType<Path>();
                TimeSliceGrid.Children.RemoveRange(5, existingPaths.Count());
            }
        }

        /// <summary>
        /// Builds a closed pie wedge in path markup: move to the centre, draw a line to the start
        /// point, draw an arc of Radius to the end point and close back to the centre. Sweep flag 1
        /// draws the arc in the positive-angle (clockwise on screen) direction, from start time to
        /// end time. InvariantCulture keeps '.' as the decimal separator, which Geometry.Parse
        /// requires.
        /// </summary>
        private string PrepareData(DateTime dtStart, DateTime dtEnd)
        {
            var startMinutes = GetMinutes(dtStart);
            var endMinutes = GetMinutes(dtEnd);

            var startAngle = CalculateAngle(startMinutes);
            var endAngle = CalculateAngle(endMinutes);

            var startPoint = GetPoint(startAngle);
            var endPoint = GetPoint(endAngle);

            var isLargeArc = IsLargeArc(startMinutes, endMinutes);

            return String.Format(CultureInfo.InvariantCulture,
                "M{0},{1} L{2},{3} A{4},{4} 0 {5} 1 {6},{7} z",
                EllipseCenterPoint.X,
                EllipseCenterPoint.Y,
                startPoint.X,
                startPoint.Y,
                Radius,
                isLargeArc,
                endPoint.X,
                endPoint.Y);

        }

        /// <summary>
        /// Returns 0.25 degrees per minute, so 1440 minutes make a full 360-degree turn. For
        /// example, 06:00 is 360 minutes, which gives 90 degrees.
        /// </summary>
        private double CalculateAngle(int minutes)
        {
            return 240.00/960*minutes;
        }

        /// <summary>
        /// Angles run clockwise from 12 o'clock with screen y pointing down. Each quadrant
        /// subtracts its base angle and uses sin/cos with the signs that quadrant needs. After
        /// conversion to radians the angle is at most about 1.57, so no later quadrant test also
        /// matches. Example with Radius 100: 90 degrees gives (200,100) and 180 degrees gives
        /// (100,200).
        /// </summary>
        private  Point GetPoint(double angle)
        {
            var angleRadius = Radius;
            var point = new Point();
            var pX = 0.00;
            var pY = 0.00;

            //first quadrant
            if ((angle >= 0) && (angle <= 90))
            {
                angle = GetAngleInRadians(angle);

                pX = Math.Sin(angle) * angleRadius;
                pY = Math.Cos(angle) * angleRadius;

                pX = Math.Abs(EllipseCenterPoint.X + pX);
                pY = Math.Abs(EllipseCenterPoint.Y - pY);
            }

            // second quadrant
            if ((angle > 90) && (angle <= 180))
            {
                angle -= 90;
                angle = GetAngleInRadians(angle);

                pY = Math.Sin(angle) * angleRadius;
                pX = Math.Cos(angle) * angleRadius;

                pX = Math.Abs(EllipseCenterPoint.X + pX);
                pY = Math.Abs(EllipseCenterPoint.Y + pY);
            }

            // third quadrant
            if ((angle > 180) && (angle <= 270))
            {
                angle -= 180;
                angle = GetAngleInRadians(angle);

                pX = Math.Sin(angle) * angleRadius;
                pY = Math.Cos(angle) * angleRadius;

                pX = Math.Abs(EllipseCenterPoint.X - pX);
                pY = Math.Abs(EllipseCenterPoint.Y + pY);
            }

            //fourth quadrant
            if (angle > 270)
            {
                angle -= 270;
                angle = GetAngleInRadians(angle);

                pY = Math.Sin(angle) * angleRadius;
                pX = Math.Cos(angle) * angleRadius;

                pX = Math.Abs(EllipseCenterPoint.X - pX);
                pY = Math.Abs(EllipseCenterPoint.Y - pY);
            }

            point.X = pX;
            point.Y = pY;

            return point;
        }

        private static double GetAngleInRadians(double angle)
        {
            angle = Math.PI * angle / 180.0;
            return angle;
        }

        /// <summary>
        /// Returns 1 when the wedge spans more than 12 hours, which tells the arc command to take
        /// the long way round. When the start is after the end, the span wraps past midnight: 22:00
        /// to 06:00 is 1440-1320+360 = 480 minutes, or 8 hours, giving 0. For 01:00 to 14:00 the
        /// span is 780 minutes, or 13 hours, giving 1. Exactly 12 hours gives 0.
        /// </summary>
        private int IsLargeArc(int startMinutes, int endMinutes)
        {
            var isLargeArc = 0;
            const int dayInMinutes = 24*60;
            if (startMinutes > endMinutes)
            {
                if ((dayInMinutes - startMinutes + endMinutes)/(double)60 > 12)
                    isLargeArc = 1;
            }
            else
            {
                if ((endMinutes - startMinutes)/(double) 60 - 12 > Double.Epsilon)
                    isLargeArc = 1;
            }

            return isLargeArc;
        }

        /// <summary>
        /// Only the hour and minute are used; the date and seconds are ignored. For example,
        /// 13:45:30 gives 825.
        /// </summary>
        private int GetMinutes(DateTime dt)
        {
            var minute = dt.Minute;
            var hour = dt.Hour;
            return (hour * 60) + minute;
        }
    }
}
