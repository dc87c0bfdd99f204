/*
 * Keeps the editable state of up to four dose-response sequences, plus a minimum time between
 * readings that is held under a computed ceiling. Each sequence has a brachial interval text, a
 * duration, a central interval picked from a generated list, and enabled and valid flags. Setting
 * a brachial interval runs a fixed chain: it decides whether a central interval may be chosen,
 * revalidates the sequence, rebuilds that sequence's central list from the interval's leading
 * number, recomputes the ceiling from the smallest brachial interval across all four sequences,
 * and may advance the current sequence. AddSequence enables sequences in order, and only after the
 * previous one has a brachial selection and a duration.
 * UpdateMinimumTimeBetweenReadingsFromStandardTab feeds a second bound into the same ceiling, and
 * public state is stored through the base class's SetProperty.
 */
using System;
using System.Collections.ObjectModel;
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.DataComponents;
using System.Collections.Generic;
using System.Linq;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.ViewHelper
{
    public class DoseResponse : NotifyPropertyChangedBase
    {
        #region "Private Members"

        /// <summary>
        /// Starts at 1, and the setter accepts 1 whatever the ceiling is, so the constructor's
        /// assignment of 1 always sticks.
        /// </summary>
        private int _minTimeReading = 1;
        /// <summary>
        /// Holds its initializer until the constructor assigns the caller's text through Nonevalue,
        /// so the EnableCentralBPIntervals call that runs before that writes this initial text into
        /// the central intervals.
        /// </summary>
        private string _nonevalue = "None";
        /// <summary>
        /// Upper bound of the sequence numbers handled; EnableCentralBPIntervals loops from 1 to
        /// this value, and the switch statements cover the same four cases.
        /// </summary>
        private const int MaxNumberOfSequences = 4;
        private bool _isAddSequenceEnabled;

        /// <summary>
        /// Scratch list: GetBrachialInterval appends the leading number of each real brachial
        /// selection, and GetBrachialMin takes the smallest and empties the list again.
        /// </summary>
        private readonly List<int> _doseResponseBrachial;


        /// <summary>
        /// Per-sequence backing fields follow in groups: brachial interval text, central choices,
        /// chosen central text, whether central may be chosen, duration, enabled flag and valid
        /// flag.
        /// </summary>
        private string _brachialBpInterval1 = string.Empty;

        private Collection<string> _cbpIntervalCollection1;
        private string _centralBpInterval1 = string.Empty;
        private bool _isCentralBpInterval1;
        private int? _duration1;
        private bool _isDoseResponseSeqEnable1;
        private bool _isSequence1Valid;

        private string _brachialBpInterval2 = string.Empty;
        private Collection<string> _cbpIntervalCollection2;
        private string _centralBpInterval2 = string.Empty;
        private bool _isCentralBpInterval2;
        private int? _duration2;
        private bool _isDoseResponseSeqEnable2;
        private bool _isSequence2Valid;

        private string _brachialBpInterval3 = string.Empty;
        private Collection<string> _cbpIntervalCollection3;
        private string _centralBpInterval3 = string.Empty;
        private bool _isCentralBpInterval3;
        private int? _duration3;
        private bool _isDoseResponseSeqEnable3;
        private bool _isSequence3Valid;

        private Collection<string> _cbpIntervalCollection4;
        private bool _isCentralBpInterval4;
        private int? _duration4;
        private bool _isDoseResponseSeqEnable4;
        private bool _isSequence4Valid;
        private string _brachialBpInterval4 = string.Empty;
        private string _centralBpInterval4 = string.Empty;

        /// <summary>
        /// Selection indexes are only stored and read back; only the public setters below change
        /// them.
        /// </summary>
        private int _brachialBpIntervalIndex1;
        private int _centralBpIntervalIndex1;

        private int _brachialBpIntervalIndex2;
        private int _centralBpIntervalIndex2;

        private int _brachialBpIntervalIndex3;
        private int _centralBpIntervalIndex3;

        private int _brachialBpIntervalIndex4;
        private int _centralBpIntervalIndex4;


        #endregion

        #region "Public Members"

        /// <summary>
        /// Builds an empty state with the four sequences disabled, valid and set to the caller's
        /// none text, which stands for an empty choice and is compared against brachial selections
        /// throughout.
        /// </summary>
        public DoseResponse(string none)
        {
            // Set before the setters below run; with no real brachial selection yet,
            // UpdateCurrentSequence leaves the sequence at 0 anyway.
            CanUpdateCurrentSequence = true;
            IsAddSequenceEnabled = true;
            // Runs while Nonevalue still holds the field's initial text; with every duration null,
            // it writes that text into each central interval and marks each one as not selectable.
            EnableCentralBPIntervals();
            CurrentDoseResponseSequence = 0;
            // Plain field write with no notification; every later reset and list build uses this
            // text.
            Nonevalue = none;
            // Passes validation because 1 is always accepted, even while CalculatedMinimumTime is
            // still 0.
            MinTimeReading = 1;
            // Created before the brachial setters below, because FillCbpCollection calls Clear on
            // the current list before replacing it.
            _cbpIntervalCollection1 = new Collection<string>();
            _cbpIntervalCollection2 = new Collection<string>();
            _cbpIntervalCollection3 = new Collection<string>();
            _cbpIntervalCollection4 = new Collection<string>();

            // Must exist before the brachial setters, since SetMinReading reaches
            // GetBrachialInterval, which appends to this list without a null check.
            _doseResponseBrachial = new List<int>();

            Duration1 = null;
            Duration2 = null;
            Duration3 = null;
            Duration4 = null;
            // Each brachial setter runs its full chain. For a none text like "None", the leading
            // token does not parse, so the central list becomes just the none entry.
            // GetBrachialMin then returns -1, leaving the ceiling unchanged while
            // LowestIntervalFromStandardTAB is still 0.
            BrachialBpInterval1 = Nonevalue;
            BrachialBpInterval2 = Nonevalue;
            BrachialBpInterval3 = Nonevalue;
            BrachialBpInterval4 = Nonevalue;
            // Same text as Nonevalue at this point, since the field was just set from the
            // argument.
            CentralBpInterval1 = _nonevalue;
            CentralBpInterval2 = _nonevalue;
            CentralBpInterval3 = _nonevalue;
            CentralBpInterval4 = _nonevalue;

            IsDoseResponseSeqEnable1 = false;
            IsDoseResponseSeqEnable2 = false;
            IsDoseResponseSeqEnable3 = false;
            IsDoseResponseSeqEnable4 = false;

            // Disabled sequences count as valid, matching ValidateSequence's rule.
            IsSequence1Valid = true;
            IsSequence2Valid = true;
            IsSequence3Valid = true;
            IsSequence4Valid = true;
            if (!CbpIntervalCollection1.Contains(Nonevalue))
                CbpIntervalCollection1.Add(Nonevalue);
        }

        /// <summary>
        /// Turned off by EnableNextSequence once sequence 4 is enabled; no member of this class
        /// turns it back on.
        /// </summary>
        public bool IsAddSequenceEnabled
        {
            get { return _isAddSequenceEnabled; }
            set { SetProperty(ref _isAddSequenceEnabled, value, () => IsAddSequenceEnabled); }
        }

        /// <summary>
        /// Always reports true, so the CentralBp getters return the stored values and
        /// EnableCentralInterval decides by duration and brachial selection alone.
        /// </summary>
        public bool IsCentralBpEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Applies EnableCentralInterval to each sequence from 1 through MaxNumberOfSequences.
        /// </summary>
        private void EnableCentralBPIntervals()
        {
            for (var sequence = 1; sequence <= MaxNumberOfSequences; sequence++)
                EnableCentralInterval(sequence);
        }

        /// <summary>
        /// Ceiling for MinTimeReading: the setter accepts a value only if it is no greater than
        /// this, or if it equals 1. SetMinReading and
        /// UpdateMinimumTimeBetweenReadingsFromStandardTab recompute it.
        /// </summary>
        public int CalculatedMinimumTime { get; set; }

        /// <summary>
        /// Second bound on the ceiling; it is stored by
        /// UpdateMinimumTimeBetweenReadingsFromStandardTab and read by SetMinReading.
        /// </summary>
        public int LowestIntervalFromStandardTAB { get; set; }

        /// <summary>
        /// 0 before any sequence is used, then 1 to 4. UpdateCurrentSequence raises it to a
        /// sequence's number once that sequence has a real brachial selection. EnableNextSequence
        /// sets it to one less than the sequence it enables, and AddSequence enables the sequence
        /// after it.
        /// </summary>
        public int CurrentDoseResponseSequence { get; set; }

        /// <summary>
        /// Central choices for sequence 1, rebuilt by FillCbpCollection whenever the brachial
        /// interval changes; each list starts with the none entry.
        /// </summary>
        public Collection<string> CbpIntervalCollection1
        {
            get { return _cbpIntervalCollection1; }
            set { SetProperty(ref _cbpIntervalCollection1, value, () => CbpIntervalCollection1); }
        }

        public Collection<string> CbpIntervalCollection2
        {
            get { return _cbpIntervalCollection2; }
            set { SetProperty(ref _cbpIntervalCollection2, value, () => CbpIntervalCollection2); }
        }

        public Collection<string> CbpIntervalCollection3
        {
            get { return _cbpIntervalCollection3; }
            set { SetProperty(ref _cbpIntervalCollection3, value, () => CbpIntervalCollection3); }
        }

        public Collection<string> CbpIntervalCollection4
        {
            get { return _cbpIntervalCollection4; }
            set { SetProperty(ref _cbpIntervalCollection4, value, () => CbpIntervalCollection4); }
        }

        /// <summary>
        /// The setter clamps instead of rejecting: an out-of-range value is replaced by
        /// CalculatedMinimumTime and a message box is shown. For example, with a ceiling of 14,
        /// entering 20 stores 14 and asks for 14 minutes or lower, while entering 1 is always
        /// stored.
        /// </summary>
        public int MinTimeReading
        {
            get { return _minTimeReading; }
            set
            {
                int minReading = value;
                bool isValueValid = CheckDoseResponseValue(minReading);
                if (!isValueValid)
                {
                    minReading = CalculatedMinimumTime;
                    // Chooses the plural wording when the ceiling is above 1 and the singular
                    // wording otherwise.
                    if (minReading > 1)
                        WpfMessageBox.Show("Minimum time between readings entered exceeds maximum allowed. Please enter a value of " + CalculatedMinimumTime.ToString() + " minutes or lower.");
                    else
                        WpfMessageBox.Show("Minimum time between readings entered exceeds maximum allowed. Please enter a value of " + CalculatedMinimumTime.ToString() + " minute");
                }
                // Also reached when SetMinReading or the standard-tab update lowers the value to
                // the ceiling; that value passes the check, so no message box appears.
                SetProperty(ref _minTimeReading, minReading, () => MinTimeReading);
            }
        }

        #region "Sequence 1"
        /// <summary>
        /// Validity depends on the enabled flag, so toggling it revalidates the sequence.
        /// </summary>
        public bool IsDoseResponseSeqEnable1
        {
            get { return _isDoseResponseSeqEnable1; }
            set
            {
                SetProperty(ref _isDoseResponseSeqEnable1, value, () => IsDoseResponseSeqEnable1);
                ValidateSequence(1);
            }
        }

        /// <summary>
        /// A duration only affects whether the central interval is selectable and whether the
        /// sequence is valid; it does not rebuild the list or the ceiling.
        /// </summary>
        public int? Duration1
        {
            get { return _duration1; }
            set
            {
                SetProperty(ref _duration1, value, () => Duration1);
                EnableCentralInterval(1);
                ValidateSequence(1);
            }
        }

        /// <summary>
        /// Runs in order: decide whether central may be chosen, revalidate, rebuild the central
        /// list from the new interval, recompute the reading ceiling from all four brachial
        /// intervals, then possibly advance the current sequence. SetMinReading must follow the
        /// store because it reads this sequence's new value.
        /// </summary>
        public string BrachialBpInterval1
        {
            get { return _brachialBpInterval1; }
            set
            {
                SetProperty(ref _brachialBpInterval1, value, () => BrachialBpInterval1);
                EnableCentralInterval(1);
                ValidateSequence(1);
                FillCbpCollection(_brachialBpInterval1, CentralInterval.First);
                SetMinReading();
                UpdateCurrentSequence(1);
            }
        }

        /// <summary>
        /// Returns the none text instead of the stored value when central intervals are reported
        /// disabled.
        /// </summary>
        public string CentralBpInterval1
        {
            get { return IsCentralBpEnabled ? _centralBpInterval1 : _nonevalue; }
            set
            {
                SetProperty(ref _centralBpInterval1, value, () => CentralBpInterval1);
                // The check inside reads the brachial interval, so choosing a central interval
                // advances the current sequence only when sequence 1 already has a real brachial
                // selection.
                UpdateCurrentSequence(1);
            }
        }

        public bool IsCentralBpInterval1
        {
            get { return _isCentralBpInterval1; }
            set { SetProperty(ref _isCentralBpInterval1, value, () => IsCentralBpInterval1); }
        }

        public int BrachialBpIntervalIndex1
        {
            get { return _brachialBpIntervalIndex1; }
            set { SetProperty(ref _brachialBpIntervalIndex1, value, () => BrachialBpIntervalIndex1); }
        }

        /// <summary>
        /// Reports 0 instead of the stored index when central intervals are reported disabled.
        /// </summary>
        public int CentralBpIntervalIndex1
        {
            get { return IsCentralBpEnabled ? _centralBpIntervalIndex1 : 0; }
            set { SetProperty(ref _centralBpIntervalIndex1, value, () => CentralBpIntervalIndex1); }
        }

        public bool IsSequence1Valid
        {
            get { return _isSequence1Valid; }
            set { SetProperty(ref _isSequence1Valid, value, () => IsSequence1Valid); }
        }

        #endregion

        #region "Sequence 2"
        public bool IsDoseResponseSeqEnable2
        {
            get { return _isDoseResponseSeqEnable2; }
            set
            {
                SetProperty(ref _isDoseResponseSeqEnable2, value, () => IsDoseResponseSeqEnable2);
                ValidateSequence(2);
            }
        }

        public bool IsCentralBpInterval2
        {
            get { return _isCentralBpInterval2; }
            set { SetProperty(ref _isCentralBpInterval2, value, () => IsCentralBpInterval2); }
        }

        /// <summary>
        /// Same effects as Duration1. Here validation runs before the central check, which gives
        /// the same result because neither step reads what the other writes.
        /// </summary>
        public int? Duration2
        {
            get { return _duration2; }
            set
            {
                SetProperty(ref _duration2, value, () => Duration2);
                ValidateSequence(2);

                EnableCentralInterval(2);
            }
        }

        public string CentralBpInterval2
        {
            get { return IsCentralBpEnabled ? _centralBpInterval2 : _nonevalue; }
            set
            {
                SetProperty(ref _centralBpInterval2, value, () => CentralBpInterval2);
                UpdateCurrentSequence(2);
            }
        }

        /// <summary>
        /// Same chain as BrachialBpInterval1, applied to sequence 2 and its central list.
        /// </summary>
        public string BrachialBpInterval2
        {
            get { return _brachialBpInterval2; }
            set
            {
                SetProperty(ref _brachialBpInterval2, value, () => BrachialBpInterval2);
                EnableCentralInterval(2);
                ValidateSequence(2);
                FillCbpCollection(_brachialBpInterval2, CentralInterval.Second);
                SetMinReading();
                UpdateCurrentSequence(2);
            }
        }

        public int BrachialBpIntervalIndex2
        {
            get { return _brachialBpIntervalIndex2; }
            set { SetProperty(ref _brachialBpIntervalIndex2, value, () => BrachialBpIntervalIndex2); }
        }

        public int CentralBpIntervalIndex2
        {
            get { return IsCentralBpEnabled ? _centralBpIntervalIndex2 : 0; }
            set { SetProperty(ref _centralBpIntervalIndex2, value, () => CentralBpIntervalIndex2); }
        }

        public bool IsSequence2Valid
        {
            get { return _isSequence2Valid; }
            set { SetProperty(ref _isSequence2Valid, value, () => IsSequence2Valid); }
        }

        #endregion

        #region "Sequence 3"
        public bool IsDoseResponseSeqEnable3
        {
            get { return _isDoseResponseSeqEnable3; }
            set
            {
                SetProperty(ref _isDoseResponseSeqEnable3, value, () => IsDoseResponseSeqEnable3);
                ValidateSequence(3);
            }
        }

        public bool IsCentralBpInterval3
        {
            get { return _isCentralBpInterval3; }
            set { SetProperty(ref _isCentralBpInterval3, value, () => IsCentralBpInterval3); }
        }

        public int? Duration3
        {
            get { return _duration3; }
            set
            {
                SetProperty(ref _duration3, value, () => Duration3);
                EnableCentralInterval(3);
                ValidateSequence(3);
            }
        }

        /// <summary>
        /// Same chain as BrachialBpInterval1, applied to sequence 3 and its central list.
        /// </summary>
        public string BrachialBpInterval3
        {
            get { return _brachialBpInterval3; }
            set
            {
                SetProperty(ref _brachialBpInterval3, value, () => BrachialBpInterval3);
                EnableCentralInterval(3);
                ValidateSequence(3);
                FillCbpCollection(_brachialBpInterval3, CentralInterval.Third);
                SetMinReading();
                UpdateCurrentSequence(3);
            }
        }

        public string CentralBpInterval3
        {
            get { return IsCentralBpEnabled ? _centralBpInterval3 : _nonevalue; }
            set
            {
                SetProperty(ref _centralBpInterval3, value, () => CentralBpInterval3);
                UpdateCurrentSequence(3);
            }
        }

        public int BrachialBpIntervalIndex3
        {
            get { return _brachialBpIntervalIndex3; }
            set { SetProperty(ref _brachialBpIntervalIndex3, value, () => BrachialBpIntervalIndex3); }
        }

        public int CentralBpIntervalIndex3
        {
            get { return IsCentralBpEnabled ? _centralBpIntervalIndex3 : 0; }
            set { SetProperty(ref _centralBpIntervalIndex3, value, () => CentralBpIntervalIndex3); }
        }

        public bool IsSequence3Valid
        {
            get { return _isSequence3Valid; }
            set { SetProperty(ref _isSequence3Valid, value, () => IsSequence3Valid); }
        }

        #endregion

        #region "Sequence 4"
        public bool IsDoseResponseSeqEnable4
        {
            get { return _isDoseResponseSeqEnable4; }
            set
            {
                SetProperty(ref _isDoseResponseSeqEnable4, value, () => IsDoseResponseSeqEnable4);
                ValidateSequence(4);
            }
        }

        public int? Duration4
        {
            get { return _duration4; }
            set
            {
                SetProperty(ref _duration4, value, () => Duration4);
                EnableCentralInterval(4);
                ValidateSequence(4);
            }
        }

        /// <summary>
        /// Same chain as BrachialBpInterval1, applied to sequence 4 and its central list.
        /// </summary>
        public string BrachialBpInterval4
        {
            get { return _brachialBpInterval4; }
            set
            {
                SetProperty(ref _brachialBpInterval4, value, () => BrachialBpInterval4);
                EnableCentralInterval(4);
                ValidateSequence(4);
                // CentralInterval.Forth selects the fourth list in FillCbpCollection.
                FillCbpCollection(_brachialBpInterval4, CentralInterval.Forth);
                SetMinReading();
                UpdateCurrentSequence(4);
            }
        }

        public string CentralBpInterval4
        {
            get { return IsCentralBpEnabled ? _centralBpInterval4 : _nonevalue; }
            set
            {
                SetProperty(ref _centralBpInterval4, value, () => CentralBpInterval4);
                UpdateCurrentSequence(4);
            }
        }

        public bool IsCentralBpInterval4
        {
            get { return _isCentralBpInterval4; }
            set { SetProperty(ref _isCentralBpInterval4, value, () => IsCentralBpInterval4); }
        }

        /// <summary>
        /// The setter stores the text without notification and does not rebuild the central lists
        /// or update stored selections that already hold the old text.
        /// </summary>
        public string Nonevalue
        {
            get { return _nonevalue; }
            set { _nonevalue = value; }
        }

        public int BrachialBpIntervalIndex4
        {
            get { return _brachialBpIntervalIndex4; }
            set { SetProperty(ref _brachialBpIntervalIndex4, value, () => BrachialBpIntervalIndex4); }
        }

        public int CentralBpIntervalIndex4
        {
            get { return IsCentralBpEnabled ? _centralBpIntervalIndex4 : 0; }
            set { SetProperty(ref _centralBpIntervalIndex4, value, () => CentralBpIntervalIndex4); }
        }

        public bool IsSequence4Valid
        {
            get { return _isSequence4Valid; }
            set { SetProperty(ref _isSequence4Valid, value, () => IsSequence4Valid); }
        }

        #endregion

        /// <summary>
        /// flag to update the current sequence.
        /// The number of enabled sequences is the current sequence.
        /// </summary>
        public bool CanUpdateCurrentSequence { get; set; }

        //set CentralBPInterval enabled/ disabled
        private void EnableCentralInterval(int currentSequence)
        {
            switch (currentSequence)
            {
                case 1:
                    {
                        if (IsCentralBpEnabled)
                        {
                            // Central may be chosen only when the sequence has a duration and a
                            // brachial selection that is neither empty nor exactly the none text.
                            // Otherwise the choice is reset to none, which also runs
                            // UpdateCurrentSequence through the central setter.
                            if (!Duration1.HasValue || string.IsNullOrEmpty(BrachialBpInterval1) ||
                                (BrachialBpInterval1 == _nonevalue))
                            {
                                CentralBpInterval1 = _nonevalue;
                                IsCentralBpInterval1 = false;
                            }

                            else IsCentralBpInterval1 = true;
                        }
                        else
                        {
                            CentralBpInterval1 = _nonevalue;
                            IsCentralBpInterval1 = false;
                        }
                    } break;

                case 2:
                    {
                        if (IsCentralBpEnabled)
                        {
                            if (!Duration2.HasValue || string.IsNullOrEmpty(BrachialBpInterval2) || (BrachialBpInterval2 == _nonevalue))
                            {
                                CentralBpInterval2 = _nonevalue;
                                IsCentralBpInterval2 = false;
                            }
                            else IsCentralBpInterval2 = true;
                        }
                        else
                        {
                            CentralBpInterval2 = _nonevalue;
                            IsCentralBpInterval2 = false;
                        }
                    } break;
                case 3:
                    {
                        if (IsCentralBpEnabled)
                        {
                            if (!Duration3.HasValue || string.IsNullOrEmpty(BrachialBpInterval3) || (BrachialBpInterval3 == _nonevalue))
                            {
                                CentralBpInterval3 = _nonevalue;
                                IsCentralBpInterval3 = false;
                            }
                            else IsCentralBpInterval3 = true;
                        }
                        else
                        {
                            CentralBpInterval3 = _nonevalue;
                            IsCentralBpInterval3 = false;
                        }
                    } break;
                case 4:
                    {
                        if (IsCentralBpEnabled)
                        {
                            if (!Duration4.HasValue || string.IsNullOrEmpty(BrachialBpInterval4) || (BrachialBpInterval4 == _nonevalue))
                            {
                                CentralBpInterval4 = _nonevalue;
                                IsCentralBpInterval4 = false;
                            }
                            else IsCentralBpInterval4 = true;
                        }
                        else
                        {
                            CentralBpInterval4 = _nonevalue;
                            IsCentralBpInterval4 = false;
                        }
                    } break;
            }
        }

        /// <summary>
        /// Enables sequence n only when sequence n-1 has a real brachial selection and a duration.
        /// For example, with sequence 1 at "15 mins" plus a duration, AddSequence from 1 enables
        /// sequence 2 and keeps the current sequence at 1 until sequence 2 gets its own brachial
        /// selection. Numbers outside 1 to 4 match no case and change nothing.
        /// </summary>
        private void EnableNextSequence(int nextsequence)
        {
            switch (nextsequence)
            {
                // Sequence 1 has no predecessor, so it is enabled unconditionally.
                case 1:
                    IsDoseResponseSeqEnable1 = true;
                    CurrentDoseResponseSequence = 0;
                    ValidateSequence(1);
                    break;

                case 2:
                    if (!String.IsNullOrEmpty(BrachialBpInterval1) && BrachialBpInterval1 != _nonevalue && Duration1.HasValue)
                    {
                        IsDoseResponseSeqEnable2 = true;
                        CurrentDoseResponseSequence = 1;
                        ValidateSequence(2);
                    }
                    else
                    {
                        // The resets go through the setters, so the central list, the reading
                        // ceiling and validity are recomputed for this sequence.
                        BrachialBpInterval2 = _nonevalue;
                        Duration2 = null;
                        IsDoseResponseSeqEnable2 = false;
                    }
                    break;
                case 3:
                    if (!String.IsNullOrEmpty(BrachialBpInterval2) && BrachialBpInterval2 != _nonevalue && Duration2.HasValue)
                    {
                        IsDoseResponseSeqEnable3 = true;
                        CurrentDoseResponseSequence = 2;
                        ValidateSequence(3);
                    }
                    else
                    {
                        BrachialBpInterval3 = _nonevalue;
                        Duration3 = null;
                        IsDoseResponseSeqEnable3 = false;
                    }
                    break;
                case 4:
                    if (!String.IsNullOrEmpty(BrachialBpInterval3) && BrachialBpInterval3 != _nonevalue && Duration3.HasValue)
                    {
                        IsDoseResponseSeqEnable4 = true;
                        CurrentDoseResponseSequence = 3;
                        // Disables the add command because sequence 4 is the last one.
                        IsAddSequenceEnabled = false;
                        ValidateSequence(4);
                    }
                    else
                    {
                        BrachialBpInterval4 = _nonevalue;
                        Duration4 = null;
                        IsDoseResponseSeqEnable4 = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// A sequence is valid when it is disabled, or when its brachial text is non-empty and it
        /// has a duration; the none text counts as non-empty here.
        /// </summary>
        private void ValidateSequence(int sequenceIndex)
        {
            switch (sequenceIndex)
            {
                case 1: IsSequence1Valid = !IsDoseResponseSeqEnable1 || (!String.IsNullOrEmpty(BrachialBpInterval1) && Duration1.HasValue); break;
                case 2: IsSequence2Valid = !IsDoseResponseSeqEnable2 || (!String.IsNullOrEmpty(BrachialBpInterval2) && Duration2.HasValue); break;
                case 3: IsSequence3Valid = !IsDoseResponseSeqEnable3 || (!String.IsNullOrEmpty(BrachialBpInterval3) && Duration3.HasValue); break;
                case 4: IsSequence4Valid = !IsDoseResponseSeqEnable4 || (!String.IsNullOrEmpty(BrachialBpInterval4) && Duration4.HasValue); break;
            }
        }

        /// <summary>
        /// Rebuilds one sequence's central list from the leading number of the brachial text, so
        /// "15 mins" gives 15. Empty text, or text whose first space-separated token is not an
        /// integer, leaves minbp at 0 and yields a list with only the none entry.
        /// </summary>
        private void FillCbpCollection(string brachialInterval, CentralInterval cbp)
        {
            int minbp = 0;
            if (!string.IsNullOrEmpty(brachialInterval))
            {
                // The TryParse result is ignored; on failure it writes 0 to minbp.
                int.TryParse(brachialInterval.Split(' ')[0], out minbp);
            }

            switch (cbp)
            {
                case CentralInterval.First:
                    {
                        // The old list is emptied before the property points at a new one.
                        CbpIntervalCollection1.Clear();
                        CbpIntervalCollection1 = GetCentralInterval(minbp);
                        // The previous central choice may not appear in the new list, so it is
                        // reset to none.
                        CentralBpInterval1 = _nonevalue;
                        break;
                    }
                case CentralInterval.Second:
                    {
                        CbpIntervalCollection2.Clear();
                        CbpIntervalCollection2 = GetCentralInterval(minbp);
                        CentralBpInterval2 = _nonevalue;
                        break;
                    }
                case CentralInterval.Third:
                    {
                        CbpIntervalCollection3.Clear();
                        CbpIntervalCollection3 = GetCentralInterval(minbp);
                        CentralBpInterval3 = _nonevalue;
                        break;
                    }
                case CentralInterval.Forth:
                    {
                        CbpIntervalCollection4.Clear();
                        CbpIntervalCollection4 = GetCentralInterval(minbp);
                        CentralBpInterval4 = _nonevalue;
                        break;
                    }
            }
        }

        /// <summary>
        /// Builds the none entry followed by the multiples of min up to and including 120. For min
        /// 15 this gives none, 15 mins, 30 mins and so on through 120 mins, nine entries in all;
        /// for min 50 it gives none, 50 mins, 100 mins. A min of 0 or less, or above 120, yields
        /// only the none entry.
        /// </summary>
        private Collection<string> GetCentralInterval(int min)
        {
            var list = new Collection<string> { Nonevalue };
            if (min > 0)
            {
                int currentInterval = min;
                int index = 1;
                while (currentInterval <= 120)
                {
                    list.Add((Convert.ToString(currentInterval)) + " mins");
                    index++;
                    // index counts multiples, so after 1 times min comes 2 times min, and so on.
                    currentInterval = min * index;
                }
            }
            return list;
        }

        /// <summary>
        /// Recomputes CalculatedMinimumTime from the smallest brachial interval b and
        /// LowestIntervalFromStandardTAB L, then lowers MinTimeReading to it if needed. With no b,
        /// the ceiling becomes L when L &gt; 0 and otherwise stays as it is; with L ≤ 1 it is b −
        /// 1; otherwise it is the smaller of b − 1 and L. For b = 15: L = 0 gives 14, L = 10 gives
        /// 10, L = 20 gives 14.
        /// </summary>
        private void SetMinReading()
        {
            var brachialMin = GetBrachialMin();
            // GetBrachialMin returns -1 when there is no real brachial selection and 0 when a
            // selection's leading token does not parse; both cases land here.
            if (brachialMin <= 0)
            {
                if (LowestIntervalFromStandardTAB > 0)
                {
                    CalculatedMinimumTime = LowestIntervalFromStandardTAB;
                    if (MinTimeReading > CalculatedMinimumTime)
                    {
                        MinTimeReading = CalculatedMinimumTime;
                    }
                }
            }
            else if (LowestIntervalFromStandardTAB <= 1)
            {
                CalculatedMinimumTime = brachialMin - 1;
                if (MinTimeReading > (brachialMin - 1))
                {
                    MinTimeReading = brachialMin - 1;
                }
            }
            else if (LowestIntervalFromStandardTAB > 1)
            {
                if (brachialMin <= LowestIntervalFromStandardTAB)
                {
                    CalculatedMinimumTime = brachialMin - 1;
                    if (MinTimeReading > CalculatedMinimumTime)
                    {
                        MinTimeReading = CalculatedMinimumTime;
                    }
                }
                else if (brachialMin > LowestIntervalFromStandardTAB)
                {
                    CalculatedMinimumTime = LowestIntervalFromStandardTAB;
                    if (MinTimeReading > CalculatedMinimumTime)
                    {
                        MinTimeReading = CalculatedMinimumTime;
                    }
                }
            }
        }

        /// <summary>
        /// Accepts any value no greater than CalculatedMinimumTime, and 1 regardless of the
        /// ceiling. Model exceptions pass through unchanged, and any other exception is wrapped in
        /// LANDENEXViewModelException.
        /// </summary>
        private bool CheckDoseResponseValue(int minTime)
        {
            bool value = false;
            try
            {
                if (minTime <= CalculatedMinimumTime || minTime == 1)
                    value = true;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
            return value;
        }

        /// <summary>
        /// Collects the leading numbers of all four brachial intervals, takes the smallest and
        /// empties the scratch list so the next call starts fresh. For "30 mins" and "15 mins" with
        /// the others none, it returns 15; with no real selection it returns -1.
        /// </summary>
        private int GetBrachialMin()
        {
            int currentMin = -1;
            GetBrachialInterval(BrachialBpInterval1);
            GetBrachialInterval(BrachialBpInterval2);
            GetBrachialInterval(BrachialBpInterval3);
            GetBrachialInterval(BrachialBpInterval4);
            if (_doseResponseBrachial != null)
            {
                if (_doseResponseBrachial.Any())
                {
                    currentMin = _doseResponseBrachial.Min();
                    // Each call appends all four intervals again, so clearing here stops values
                    // from piling up across calls.
                    _doseResponseBrachial.Clear();
                }
            }
            return currentMin;
        }

        /// <summary>
        /// Skips empty text and the none text, compared case-insensitively; any other text adds its
        /// leading integer, or 0 when that does not parse.
        /// </summary>
        private void GetBrachialInterval(string brachial)
        {
            if (!string.IsNullOrEmpty(brachial))
            {
                if (brachial.ToLowerInvariant() != Nonevalue.ToLowerInvariant())
                {
                    int min;
                    int.TryParse(brachial.Split(' ')[0], out min);
                    _doseResponseBrachial.Add(min);
                }
            }
        }

        /// <summary>
        /// Sets the Current Sequence to the given sequence when its brachial interval is set
        /// </summary>
        /// <param name="currentSequenceIndex">current sequence index, either 1, 2, 3 or 4</param>
        private void UpdateCurrentSequence(int currentSequenceIndex)
        {
            // Only moves forward: editing a sequence numbered below the current one never changes
            // it, and a none selection does not lower it. For example, with the current sequence
            // at 2, editing sequence 1 leaves it at 2, while choosing a brachial interval for
            // sequence 3 raises it to 3.
            if (CanUpdateCurrentSequence && CurrentDoseResponseSequence <= currentSequenceIndex)
            {
                switch (currentSequenceIndex)
                {
                    case 1:
                        if (!string.IsNullOrEmpty(BrachialBpInterval1) && BrachialBpInterval1.ToLowerInvariant() != Nonevalue.ToLowerInvariant())
                        {
                            CurrentDoseResponseSequence = 1;
                        }
                        break;
                    case 2:
                        if (!string.IsNullOrEmpty(BrachialBpInterval2) && BrachialBpInterval2.ToLowerInvariant() != Nonevalue.ToLowerInvariant())
                        {
                            CurrentDoseResponseSequence = 2;
                        }
                        break;
                    case 3:
                        if (!string.IsNullOrEmpty(BrachialBpInterval3) && BrachialBpInterval3.ToLowerInvariant() != Nonevalue.ToLowerInvariant())
                        {
                            CurrentDoseResponseSequence = 3;
                        }
                        break;
                    case 4:
                        if (!string.IsNullOrEmpty(BrachialBpInterval4) && BrachialBpInterval4.ToLowerInvariant() != Nonevalue.ToLowerInvariant())
                        {
                            CurrentDoseResponseSequence = 4;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Enables the sequence after the current one, subject to EnableNextSequence's check of the
        /// previous sequence; once the current sequence is 4, it does nothing.
        /// </summary>
        public void AddSequence()
        {
            EnableNextSequence(CurrentDoseResponseSequence + 1);
        }

        /// <summary>
        /// Stores the standard-tab interval L and recomputes the ceiling against the smallest
        /// brachial interval b. With b &gt; 0 the ceiling is L when L &lt; b and b − 1 otherwise;
        /// with no b it is L when L &gt; 0, else both the ceiling and MinTimeReading go to 1. For b
        /// = 15: L = 10 gives 10, L = 20 gives 14.
        /// </summary>
        public void UpdateMinimumTimeBetweenReadingsFromStandardTab(int interval)
        {
            // GetBrachialMin does not read LowestIntervalFromStandardTAB, so calling it before the
            // assignment gives the same result.
            var brachialMin = GetBrachialMin();
            LowestIntervalFromStandardTAB = interval;
            if (brachialMin > 0)
            {
                if (LowestIntervalFromStandardTAB < brachialMin)
                {
                    CalculatedMinimumTime = LowestIntervalFromStandardTAB;
                    if (MinTimeReading > interval)
                    {
                        MinTimeReading = CalculatedMinimumTime;
                    }
                }
                else
                {
                    CalculatedMinimumTime = brachialMin - 1;
                    if (MinTimeReading > CalculatedMinimumTime)
                    {
                        MinTimeReading = CalculatedMinimumTime;
                    }
                }

            }
            else if (LowestIntervalFromStandardTAB > 0)
            {
                CalculatedMinimumTime = LowestIntervalFromStandardTAB;
                if (MinTimeReading > CalculatedMinimumTime)
                {
                    MinTimeReading = CalculatedMinimumTime;
                }
            }
            else
            {
                CalculatedMinimumTime = 1;
                MinTimeReading = 1;
            }
        }        
        #endregion
    }
}
