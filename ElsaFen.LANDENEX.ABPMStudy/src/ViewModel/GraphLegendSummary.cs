/*
 * Builds one set of chart legend entries from a colour configuration and a flag saying whether
 * central pressure was measured. The constructor creates every entry up front: it picks each
 * colour by matching a colour label, fetches a localized caption and sets whether the entry starts
 * visible. The Legends property then hands out those entries in a fixed display order. The central
 * pressure entry is included only when the flag is set. Callers read or replace the individual
 * entries through their public properties.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;
using System.Windows.Media;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    public class GraphLegendSummary
    {
        /// <summary>
        /// Fixed at construction. Legends reads it to decide whether the central pressure entry is
        /// yielded; the entry itself is always built.
        /// </summary>
        private readonly bool _isCentralBloodPressureAvailable;
        /// <summary>
        /// Every colour lookup compares label strings and reads BrachialColor from the first
        /// matching element of colors. So colors must hold an entry for each label used below,
        /// except for central pulse pressure, which has a fixed colour. Duplicate labels are
        /// harmless, since only the first match is used.
        /// </summary>
        public GraphLegendSummary(bool isCentralBloodPressureAvailable, ObservableCollection<ColorContainer> colors)
        {
            _isCentralBloodPressureAvailable = isCentralBloodPressureAvailable;

            // Brachial and central pressure use the same colour (from the Threshold label), the
            // same Key and the same LegendItem. Only their captions tell them apart. Both start
            // unchecked.
            BloodPressure = new LegendDetail
            {
                LegendColor = colors.FirstOrDefault(p => p.Label.ToString() == ColorLabel.Threshold.ToString())
                                    .BrachialColor,
                LegendName = GetLocalizedString("Legend_Brachial_Pressure", "SYS/DIA"),
                Key = ColorLabel.Diabrachial.ToString(),
                IsChecked = false,
                NotifyCheckUnCheck = true,
                LegendItem = AbpDataLegendItem.SysDia
            };

            CentralBloodPressure = new LegendDetail
            {
                LegendColor = colors.FirstOrDefault(p => p.Label.ToString() == ColorLabel.Threshold.ToString())
                                    .BrachialColor,
                LegendName = GetLocalizedString("Legend_Central_Pressure", "cSYS/cDIA"),
                Key = ColorLabel.Diabrachial.ToString(),
                IsChecked = false,
                NotifyCheckUnCheck = true,
                LegendItem = AbpDataLegendItem.SysDia
            };

            // Heart rate is one of the entries visible by default, along with the threshold line
            // and both threshold areas.
            HeartRate = new LegendDetail
            {
                LegendColor = colors.FirstOrDefault(p => p.Label.ToString() == ColorLabel.HeartRate.ToString())
                                    .BrachialColor,
                LegendName = GetLocalizedString("Legend_Heart_Rate", "HR"),
                Key = ColorLabel.HeartRate.ToString(),
                IsChecked = true,
                NotifyCheckUnCheck = true,
                LegendItem = AbpDataLegendItem.HR
            };

            // Uses a fixed colour and never looks in colors. A missing CentralPulsePressure label
            // in the configuration therefore does not affect this entry.
            CentralPulsePressure = new LegendDetail
            {
                LegendColor = Colors.Chocolate,
                LegendName = GetLocalizedString("Legend_cpp", "cPP"),
                Key = ColorLabel.CentralPulsePressure.ToString(),
                IsChecked = false,
                NotifyCheckUnCheck = true,
                LegendItem = AbpDataLegendItem.CentralPulsePressure
            };

            // The line's colour comes from the AreaDuetoThresholds label, not the Threshold label
            // that the pressure entries use. This is also the only entry that sets IsChild
            // explicitly.
            Threshold = new LegendDetail
            {
                LegendColor = colors.FirstOrDefault(p => p.Label.ToString() == ColorLabel.AreaDuetoThresholds.ToString())
                                    .BrachialColor,
                LegendName = GetLocalizedString("Legend_Threshold", "Threshold line"),
                Key = ColorLabel.AreaDuetoThresholds.ToString(),
                IsChecked = true,
                IsChild = false,
                NotifyCheckUnCheck = true,
                LegendItem = AbpDataLegendItem.AreaOfThreshold
            };

            // The above and below areas take their colours from the AreaSYS and AreaDIAS labels
            // respectively, and both start checked.
            AreaAboveThreshold = new LegendDetail
            {
                LegendColor = colors.FirstOrDefault(p => p.Label.ToString() == ColorLabel.AreaSYS.ToString())
                                    .BrachialColor,
                LegendName = GetLocalizedString("Legend_Area_Above_Threshold", "Area above BP threshold"),
                Key = ColorLabel.AreaSYS.ToString(),
                IsChecked = true,
                NotifyCheckUnCheck = true,
                LegendItem = AbpDataLegendItem.AreaBpAboveThreshold
            };

            AreaBelowThreshold = new LegendDetail
            {
                LegendColor = colors.FirstOrDefault(p => p.Label.ToString() == ColorLabel.AreaDIAS.ToString())
                                    .BrachialColor,
                LegendName = GetLocalizedString("Legend_Area_Below_Threshold", "Area below BP threshold"),
                Key = ColorLabel.AreaDIAS.ToString(),
                IsChecked = true,
                NotifyCheckUnCheck = true,
                LegendItem = AbpDataLegendItem.AreaBpBelowThreshold
            };

            // Morning surge, dose response and event markers all start unchecked, so they stay
            // hidden until the user enables them.
            MorningSurgePeriod = new LegendDetail
            {
                LegendColor = colors.FirstOrDefault(p => p.Label.ToString() == ColorLabel.MorningSurge.ToString())
                                    .BrachialColor,
                LegendName = GetLocalizedString("Legend_Morning_Surge_Period", "Morning Surge Period"),
                Key = ColorLabel.MorningSurge.ToString(),
                IsChecked = false,
                NotifyCheckUnCheck = true,
                LegendItem = AbpDataLegendItem.SdMrs
            };

            DoseResponseSequence = new LegendDetail
            {
                LegendColor =
                    colors.FirstOrDefault(p => p.Label.ToString() == ColorLabel.DoseResponseSequence.ToString())
                          .BrachialColor,
                LegendName = GetLocalizedString("Legend_Dose_Response_Sequence", "Dose Response Sequence"),
                Key = ColorLabel.DoseResponseSequence.ToString(),
                IsChecked = false,
                NotifyCheckUnCheck = true,
                LegendItem = AbpDataLegendItem.DoseResponse
            };

            EventMarkers = new LegendDetail
            {
                LegendColor = colors.FirstOrDefault(p => p.Label.ToString() == ColorLabel.EventMarker.ToString())
                                    .BrachialColor,
                LegendName = GetLocalizedString("Legend_Event_Markers", "Event Markers"),
                Key = ColorLabel.EventMarker.ToString(),
                IsChecked = false,
                NotifyCheckUnCheck = true,
                LegendItem = AbpDataLegendItem.EventMarker
            };
        }

        public LegendDetail AreaAboveThreshold { get; set; }
        public LegendDetail AreaBelowThreshold { get; set; }
        public LegendDetail BloodPressure { get; set; }
        public LegendDetail CentralBloodPressure { get; set; }
        public LegendDetail CentralPulsePressure { get; set; }
        public LegendDetail DoseResponseSequence { get; set; }
        public LegendDetail EventMarkers { get; set; }
        public LegendDetail HeartRate { get; set; }

        /// <summary>
        /// An iterator, so the sequence is rebuilt on each enumeration and reflects whatever the
        /// entry properties hold at that moment. The order is fixed: pressure, optional central
        /// pressure, heart rate, pulse pressure, threshold line, the two areas, surge, dose
        /// response, markers. That gives 10 entries when central pressure is available and 9
        /// otherwise.
        /// </summary>
        public IEnumerable<LegendDetail> Legends
        {
            get
            {
                yield return BloodPressure;

                if (_isCentralBloodPressureAvailable)
                {
                    yield return CentralBloodPressure;
                }

                yield return HeartRate;
                yield return CentralPulsePressure;
                yield return Threshold;
                yield return AreaAboveThreshold;
                yield return AreaBelowThreshold;
                yield return MorningSurgePeriod;
                yield return DoseResponseSequence;
                yield return EventMarkers;
            }
        }
        public LegendDetail MorningSurgePeriod { get; set; }
        public LegendDetail Threshold { get; set; }
        /// <summary>
        /// Creates a new LocalizationData on every call and passes the key, the given text and the
        /// Properties.Resources type. The caption shown is whatever GetLocalizedValue returns for
        /// that combination.
        /// </summary>
        private string GetLocalizedString(string key, string value)
        {
            return new LocalizationData().GetLocalizedValue(key, value, typeof(Properties.Resources));
        }
    }
}
