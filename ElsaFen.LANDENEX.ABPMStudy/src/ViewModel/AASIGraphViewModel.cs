/*
 * Builds a systolic-versus-diastolic scatter chart with two regression lines, plus display text
 * for AASI, both line equations, the averages and the correlation coefficient. LoadBrachialValues
 * or LoadCentralValues filters the readings from ABPStudyDataHelper.Instance into BPValues and
 * then calls CalculateData. CalculateData clears and refills the three chart lists in place and
 * then sets the text properties. The constructor must run Initialize first because CalculateData
 * only clears lists, never creates them. IsBpData and IsCentralData are kept mutually exclusive,
 * raise SelectionChanged and mirror the choice into a static flag on ABPMainDisplayViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;
using Colors = System.Drawing.Color;
using Point = System.Windows.Point;
using ElsaFen.LANDENEX.ABPMStudy.Properties;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// Class for showing AASI graph
    /// </summary>
    public class AASIGraphViewModel : ViewModelBase, IDisposable
    {
        #region Member Variable
        readonly string sAASIValue = "AASI : {0}";
        /// <summary>
        /// CalcX shows diastolic as a function of systolic (slope a1, intercept b1), and CalcY
        /// shows the inverse fit, systolic as a function of diastolic (a2, b2).
        /// </summary>
        readonly string sCalcX = "y=f(x) : y={0}x  + {1}";
        readonly string sCalcY = "x=f(y) : x={0}y  + {1}";
        /// <summary>
        /// The translated label is formatted once, at construction. The doubled braces survive as a
        /// literal {0}, so the result is the label followed by " r = {0}", which CalculateData
        /// fills in later.
        /// </summary>
        readonly string sCorrelationCoefficient = string.Format("{0} r = {{0}}",
                                                        LocalizationManager.Instance().Translate("ABPDataGraph_AASI_Correlation",
                                                                                                 "Correlation Coefficient :",
                                                                                                 typeof(Resources)));
        
        private bool _isBpData;
        private bool _isCentralData;
        private string _aasiValue;
        private Visibility _centralBloodPressureVisibility;
        private string _correlationCoefficient;
        private string _calcX;
        private string _calcY;
        private string _average;
        private IList<ChartData> _systolicSlope;
        private IList<ChartData> _diastolicSlope;
        private IList<ChartData> _chartDataValues;

        /// <summary>
        /// Raised with a null sender each time IsBpData or IsCentralData is set to true; setting
        /// either one to false raises nothing.
        /// </summary>
        public event EventHandler SelectionChanged;
       
        #endregion

        public IAasiContract AasiUi { get; set; } 

        #region Public Properties

        public bool IsBpData
        {
            get { return _isBpData; }

            set
            {
                SetProperty(ref _isBpData, value, () => IsBpData);
                // Runs on every assignment, true or false, so the static flag always reads central
                // whenever brachial is deselected.
                ABPMainDisplayViewModel.IsCentralAasiGraphSelected = !_isBpData;
               if(_isBpData)
               {
                    // This does not re-enter the event path because IsCentralData only acts when
                    // set to true, so each selection raises SelectionChanged exactly once.
                    IsCentralData = false;
                   SelectionChanged?.Invoke(null,EventArgs.Empty);
               }
                
            }
        }

        public bool IsCentralData
        {
            get { return _isCentralData; }

            set
            {
                SetProperty(ref _isCentralData, value, () => IsCentralData);
                if (_isCentralData)
                {
                    // Setting IsBpData to false also flips the static flag to central, without
                    // raising a second event.
                    IsBpData = false;
                    SelectionChanged?.Invoke(null, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Replaced by each Load method with a new filtered list and read by CalculateData; if it
        /// is null, the Count check throws and the exception is wrapped as
        /// LANDENEXViewModelException.
        /// </summary>
        public IList<BPDataReading> BPValues { get; set; }

        public override string  HelpId
        {
            get { return "00060"; }
        }

        #endregion

        #region Constructor

        public AASIGraphViewModel()
        {
            // Runs before Initialize, while the chart lists are still null; the setter touches
            // only flags and the event, which cannot have subscribers yet.
            IsBpData = true;
            Initialize();
        }

        #endregion

        #region Methods

        private void Initialize()
        {
            // These instances are created once here; CalculateData and Dispose only clear them, so
            // the references exposed for binding stay the same.
            _chartDataValues = new List<ChartData>();
            _systolicSlope = new List<ChartData>();
            _diastolicSlope =  new List<ChartData>();
            LoadBrachialValues();
            
            // Hidden, unlike Collapsed, keeps the layout space of the central option when the
            // study has no central readings.
            CentralBloodPressureVisibility = ABPStudyDataHelper.Instance.HasCentralBloodPressureReadings
                                                 ? Visibility.Visible
                                                 : Visibility.Hidden;
                
        }


        /// <summary>
        /// Loads Brachial Values
        /// </summary>
        public void LoadBrachialValues()
        {
            var statisticsModel = new StatisticsCalculationsModel();

            // Tagged readings are excluded from the chart, the averages and the regression.
            BPValues = ABPStudyDataHelper.Instance.BPData.Where(p => !p.IsTagged).ToList();
            

            CalculateData(true);
        }

        /// <summary>
        /// Loads Central Value
        /// </summary>
        public void LoadCentralValues()
        {
            var statisticsModel = new StatisticsCalculationsModel();

            // Readings whose central systolic or diastolic value is not above zero are also
            // dropped, so only complete central pairs enter the fit.
            BPValues =ABPStudyDataHelper.Instance.BPData.Where(p => !p.IsTagged && p.CentralSysValue>0 && p.CentralDiaValue>0).ToList();

            CalculateData(false);
            
        }
        #endregion

        #region Public Properties

        public string AASIValue
        {
            get { return _aasiValue; }
            set { SetProperty(ref _aasiValue, value, () => AASIValue); }
        }

        public Visibility CentralBloodPressureVisibility
        {
            get { return _centralBloodPressureVisibility; }
            set { SetProperty(ref _centralBloodPressureVisibility, value, () => CentralBloodPressureVisibility); }
        }

        public string CorrelationCoefficient
        {
            get { return _correlationCoefficient; }
            set { SetProperty(ref _correlationCoefficient, value, () => CorrelationCoefficient); }
        }

        public string CalcX
        {
            get { return _calcX; }
            set { SetProperty(ref _calcX, value, () => CalcX); }
        }

        public string CalcY
        {
            get { return _calcY; }
            set { SetProperty(ref _calcY, value, () => CalcY); }
        }

        public string Average
        {
            get { return _average; }
            set { SetProperty(ref _average, value, () => Average); }
        }

        #endregion

        #region Chart Binding Properties

        /// <summary>
        /// Gets or sets the AASI systolic slope.
        /// This property gets binded dynamically once the AASI Graph is displayed.
        /// </summary>
        /// <value>The aasi scatter slope.</value>
        public IList<ChartData> SystolicSlope
        {
            get
            {
                return _systolicSlope;
            }
            set
            {
                SetProperty(ref _systolicSlope, value, () => SystolicSlope);
            }
        }

        /// <summary>
        /// Gets or sets the AASI diastolic slope.
        /// This property gets binded dynamically once the AASI Graph is displayed.
        /// </summary>
        /// <value>The diastolic slope.</value>
        public IList<ChartData> DiastolicSlope
        {
            get
            {
                return _diastolicSlope;
            }
            set
            {
                SetProperty(ref _diastolicSlope, value, () => DiastolicSlope);
            }
        }

        /// <summary>
        /// Gets or sets the chart data values.
        /// This property gets binded dynamically once the AASI Graph is displayed.
        /// </summary>
        /// <value>The chart data values.</value>
        public IList<ChartData> DataValues
        {
            get
            {
                return _chartDataValues;
            }
            set
            {
                SetProperty(ref _chartDataValues, value, () => DataValues);

            }
        }
        #endregion

        #region Calculations

        /// <summary>
        /// Calculates the AASI value, intercepts, slope, AASI chart values
        /// </summary>
        /// <param name="forBrachial">True for brachial or false for central</param>
        public void CalculateData(bool forBrachial)
        {
            // Added to the largest systolic and diastolic values so that each regression line runs
            // 20 units past the furthest reading.
            const double sideMargin = 20;

            try
            {
                // Clearing first means a call with no readings leaves all three lists empty rather
                // than showing the previous fit.
                _chartDataValues.Clear();
                _systolicSlope.Clear();
                _diastolicSlope.Clear();

                // NaN marks "no result". With zero readings these values stay NaN and every text
                // below falls back to a not-available string.
                double cc = double.NaN, a1 = double.NaN, b1 = double.NaN, a2 = double.NaN, b2 = double.NaN, avgDia = double.NaN, avgSys = double.NaN;

                if (BPValues.Count > 0)
                {
                    var maxDia = forBrachial ? BPValues.Max(p => p.BrachialDiaValue) + sideMargin : BPValues.Max(p => p.CentralDiaValue) + sideMargin;
                    var maxSys = forBrachial ? BPValues.Max(p => p.BrachialSysValue) + sideMargin : BPValues.Max(p => p.CentralSysValue) + sideMargin;
                    avgSys = forBrachial ? BPValues.Average(p => p.BrachialSysValue) : BPValues.Average(p => p.CentralSysValue);
                    avgDia = forBrachial ? BPValues.Average(p => p.BrachialDiaValue) : BPValues.Average(p => p.CentralDiaValue);

                    foreach (var bpDataReading in BPValues)
                    {
                        // Each reading's IsAwake flag is recomputed from the study's awake and
                        // asleep times and written back onto the reading before it is copied into
                        // the chart point.
                        bpDataReading.IsAwake =
                            HelperFunctions.IsAwake(ABPStudyDataHelper.Instance.AwakeTime,
                                                    ABPStudyDataHelper.Instance.AsleepTime,
                                                    bpDataReading.ReadingDateTime);
                        var cdata = new ChartData
                        {
                            IsAwake = bpDataReading.IsAwake,
                            X = forBrachial ? bpDataReading.BrachialSysValue : bpDataReading.CentralSysValue,
                            Y = forBrachial ? bpDataReading.BrachialDiaValue : bpDataReading.CentralDiaValue
                        };
                        _chartDataValues.Add(cdata);
                    }

                    int n = _chartDataValues.Count;
                    Double sumx = 0, sumy = 0, sumxy = 0, sumx2 = 0, sumy2 = 0;

                    foreach (var chartData in _chartDataValues)
                    {
                        // The names are swapped relative to the chart axes: sumx and sumy2
                        // accumulate diastolic (Y), while sumy and sumx2 accumulate systolic (X).
                        sumx += chartData.Y; //cDiaValue[n]
                        sumy += chartData.X; //cSysValue[n]
                        sumxy += (chartData.Y * chartData.X);
                        sumx2 += (chartData.X * chartData.X);
                        sumy2 += ((chartData.Y) * chartData.Y);
                    }

                    // a1 is the least-squares slope of diastolic on systolic. For example, with
                    // readings (120,80) and (140,90), a1 = (2·22200 − 260·170)/(2·34000 − 260²) =
                    // 200/400 = 0.5, and b1 = (170 − 0.5·260)/2 = 20. With one reading, the
                    // numerator and denominator are both exactly zero, so a1, a2 and cc become
                    // NaN.
                    a1 = (n * sumxy - (sumy * sumx)) / ((n * sumx2) - (sumy * sumy));
                    // a2 is the slope of systolic on diastolic; for the same two readings it is
                    // 200/(2·14500 − 170²) = 2, and b2 = (260 − 2·170)/2 = −40.
                    a2 = (n * sumxy - (sumy * sumx)) / ((n * sumy2) - (sumx * sumx));
                    b1 = (sumx - (a1 * sumy)) / n;
                    b2 = (sumy - (a2 * sumx)) / n;

                    //'points for systolic line
                    _systolicSlope.Add(new ChartData() { X = 0, Y = b1 + a1 * 0 });
                    //'points for diastolic line
                    _diastolicSlope.Add(new ChartData() { X = (b2 + a2 * 0), Y = 0 });

                    foreach (var chartData in _chartDataValues)
                    {
                        // Both lines get one point per reading, in reading order, between the
                        // intercept point at zero and the end point at the padded maximum.
                        _systolicSlope.Add(new ChartData() { X = chartData.X, Y = b1 + a1 * chartData.X });
                        _diastolicSlope.Add(new ChartData() { X = (b2 + a2 * chartData.Y), Y = chartData.Y });
                    }

                    // The systolic line is X-driven, with Y = b1 + a1·X. The diastolic line is
                    // Y-driven, with X = b2 + a2·Y.
                    _systolicSlope.Add(new ChartData() { X = maxSys, Y = (b1 + a1 * maxSys) });
                    _diastolicSlope.Add(new ChartData() { X = (b2 + a2 * maxDia), Y = maxDia });


                    //'correlation coefficient
                    //'STEP 1: calculate the top half of the equation
                    double j1 = n * sumxy;
                    double j2 = sumx * sumy;
                    double j3 = n * sumx2 - Math.Pow(sumy, 2);
                    double j4 = n * sumy2 - Math.Pow(sumx, 2);

                    // This is Pearson's r, since j3 and j4 are the variance terms for systolic and
                    // diastolic. For the two-reading example, r = 200/(√400·√100) = 1.
                    cc = (j1 - j2) / (Math.Sqrt(j3) * Math.Sqrt(j4));
                    //'END correlation coefficient
                }



                var convertor = new LocalizationData();
                // AASI is 1 − a1. It is reported only when it lies strictly between 0 and 1,
                // meaning a1 is between 0 and 1. For example, a1 = 0.5 gives 0.5, while a1 = 1.2
                // gives −0.2 and shows UnableToReport.
                AASIValue = string.Format(sAASIValue,
                                          double.IsNaN(a1)
                                              ? convertor.GetLocalizedValue("NotAvailableString", "NotAvailableString", typeof(Resources))
                                              : (1 - a1) <= 0 || (1 - a1) >= 1 ? convertor.GetLocalizedValue("UnableToReport", "UnableToReport", typeof(Resources)) :
                                              Math.Round(1-a1,2).ToString());

                // a1 and a2 are checked separately, so each equation falls back to its own
                // not-available resource.
                if (double.IsNaN(a1))
                {
                    CalcX = Resources.Calx_NotAvaliable;

                }
                else
                {
                    CalcX = string.Format(sCalcX, Math.Round(a1, 2), Math.Round(b1, 2));
                }
                if (double.IsNaN(a2))
                {
                    CalcY = Resources.Caly_NotAvaliable;
                }
                else
                {
                    CalcY = string.Format(sCalcY, Math.Round(a2, 2), Math.Round(b2, 2));
                }


                // The label depends on the current IsBpData selection, not on the forBrachial
                // argument.
                var formatString = IsBpData
                                      ? convertor.GetLocalizedValue("BrachialAverageAasi", "Average (SYS,DIA) :({0},{1})", typeof(Resources))
                                      : convertor.GetLocalizedValue("CentralAverageAasi", "Average (cSYS,cDIA) :({0},{1})", typeof(Resources));

                // The averages are rounded to whole numbers with Math.Round's default to-even
                // midpoint rule and formatted in the current culture.
                Average = string.Format(formatString, double.IsNaN(avgSys) ? Resources.NotAvailableString : Math.Round(avgSys).ToString(), double.IsNaN(avgDia) ? Resources.NotAvailableString : Math.Round(avgDia).ToString());

                CorrelationCoefficient = string.Format(sCorrelationCoefficient, (double.IsNaN(cc) ? Resources.NotAvailableString : Math.Round(cc, 2).ToString()));

               
            }
            catch (ElsaFen.LANDENEX.DataComponents.LANDENEXModelException)
            {
                // Model exceptions pass through unchanged; any other failure is wrapped as a
                // view-model exception.
                throw;
            }
            catch (Exception ex)
            {

                throw new LANDENEXViewModelException(ex);
            }
        }

        #endregion
      
        public void Dispose()
        {
            // Empties the readings and chart lists in place.
            BPValues.Clear();
            _chartDataValues.Clear();
            _systolicSlope.Clear();
            _diastolicSlope.Clear();
        }

        internal void Refresh()
        {
            // Does nothing while no AasiUi has been assigned.
            AasiUi?.Refresh();
        }

        
    }
    [Serializable]
    public class ChartData
    {
        public double X { get; set; }
        public double Y { get; set; }
        
        public bool IsAwake { get; set; }

        public bool IsThresholdEdge { get; set; }
    }
}
