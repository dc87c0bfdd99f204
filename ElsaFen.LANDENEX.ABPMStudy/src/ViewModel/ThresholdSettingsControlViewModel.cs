/*
 * Backs the threshold settings control with one CentralThreshold for awake and one for asleep, and
 * exposes the one matching the chosen time period through SelectedCentralThreshold. The
 * constructor takes the global-or-custom choice and the starting period from the shared study
 * data. Setting TimePeriod reselects the displayed threshold. Each of the three button commands
 * routes first by time period, then by UseGlobalThresholds, to the Global or Custom slider model
 * of that period.
 */
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.ViewModelHelper;
using System;
using System.Collections.Generic;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    ///<summary>
    ///This class implements the ViewModel part of the Threshold Settings User Control.
    ///</summary>
    public class ThresholdSettingsControlViewModel : ViewModelBase
    {
        /// <summary>
        /// The constructor sets these two from the study data as opposites. The commands read only
        /// UseGlobalThresholds, so whenever it is false they act on the Custom models.
        /// </summary>
        private bool m_UseGlobalThresholds = false;
        private bool m_UseCustomThresholds = false;
        private KeyValuePair<string, string> m_TimePeriod;
        /// <summary>
        /// Both period objects are created once in the constructor and never replaced, so each
        /// keeps its edits while the user switches TimePeriod.
        /// </summary>
        private readonly CentralThreshold m_AwakeThreshold;
        private readonly CentralThreshold m_AsleepThreshold;
        private CentralThreshold m_SelectedCentralThreshold;
        public RelayCommand DefaultButtonCommand { get; set; }
        public RelayCommand ClearButtonCommand { get; set; }
        public RelayCommand StrongButtonCommand { get; set; }
        public CentralThreshold SelectedCentralThreshold
        {
            get { return m_SelectedCentralThreshold; }
            set { SetProperty(ref m_SelectedCentralThreshold, value, () => SelectedCentralThreshold); }
        }

        public CentralThreshold AwakeCentralThreshold
        {
            get { return m_AwakeThreshold; }
        }

        public CentralThreshold AsleepCentralThreshold
        {
            get { return m_AsleepThreshold; }
        }

        public bool UseGlobalThresholds
        {
            get { return m_UseGlobalThresholds; }
            set { SetProperty(ref m_UseGlobalThresholds, value, () => UseGlobalThresholds); }
        }

        public bool UseCustomThresholds
        {
            get { return m_UseCustomThresholds; }
            set { SetProperty(ref m_UseCustomThresholds, value, () => UseCustomThresholds); }
        }

        public KeyValuePair<string, string> TimePeriod
        {
            get { return m_TimePeriod; }
            set
            {
                SetProperty(ref m_TimePeriod, value, () => TimePeriod);
                // Runs after the store on each assignment, so SelectedCentralThreshold follows the
                // period the view shows.
                UpdateCentralThresholdView();
            }
        }

        public List<KeyValuePair<string, string>> TimePeriods
        {
            get { return TimePeriodDto.AllValues; }
        }

        public ThresholdSettingsControlViewModel()
        {
            // Both period objects must exist before TimePeriod is assigned below, because its
            // setter selects one of them. In the other order, SelectedCentralThreshold would be
            // set to null.
            m_AwakeThreshold = new CentralThreshold(true);
            m_AsleepThreshold = new CentralThreshold(false);
            UseGlobalThresholds = ABPStudyDataHelper.Instance.CentralThreshold.IsGlobal;
            UseCustomThresholds = !UseGlobalThresholds;
            // UseCentralAwake picks the starting period, and through the setter also the initial
            // SelectedCentralThreshold.
            TimePeriod = ABPStudyDataHelper.Instance.UseCentralAwake ? TimePeriodDto.Awake : TimePeriodDto.Asleep;
            DefaultButtonCommand = new RelayCommand(ExecuteDefaultButtonCommand);
            ClearButtonCommand = new RelayCommand(ExecuteClearButtonCommand);
            StrongButtonCommand = new RelayCommand(ExecuteStrongButtonCommand);
        }

        private void UpdateCentralThresholdView()
        {
            // KeyValuePair equality compares both key and value, so only an exact match with
            // TimePeriodDto.Asleep selects the asleep object. Any other pair, including an unset
            // default, falls back to awake.
            SelectedCentralThreshold = TimePeriod.Equals(TimePeriodDto.Asleep) ? m_AsleepThreshold : m_AwakeThreshold;
        }

        /// <summary>
        /// Resets the slider model in use: a Global model runs its global default routine, a Custom
        /// model its own default.
        /// </summary>
        public void ExecuteDefaultButtonCommand(object param)
        {
            if (TimePeriod.Equals(TimePeriodDto.Asleep))
            {
                if (UseGlobalThresholds)
                {
                    m_AsleepThreshold.Global.SetDefaultForGlobalThreshold();
                }
                else
                {
                    m_AsleepThreshold.Custom.SetDefaultThreshold();
                }
            }
            else
            {
                if (UseGlobalThresholds)
                {
                    m_AwakeThreshold.Global.SetDefaultForGlobalThreshold();
                }
                else
                {
                    m_AwakeThreshold.Custom.SetDefaultThreshold();
                }
            }
        }

        /// <summary>
        /// Clears the Global or Custom model of the current period, chosen the same way as in the
        /// default command.
        /// </summary>
        public void ExecuteClearButtonCommand(object param)
        {
            if (TimePeriod.Equals(TimePeriodDto.Asleep))
            {
                if (UseGlobalThresholds)
                {
                    m_AsleepThreshold.Global.ClearThreshold();
                }
                else
                {
                    m_AsleepThreshold.Custom.ClearThreshold();
                }
            }
            else
            {
                if (UseGlobalThresholds)
                {
                    m_AwakeThreshold.Global.ClearThreshold();
                }
                else
                {
                    m_AwakeThreshold.Custom.ClearThreshold();
                }
            }
        }

        /// <summary>
        /// For the asleep period, copies the four values from the awake object's matching model
        /// into the asleep one, Global to Global and Custom to Custom. For any other period, it
        /// calls SetStrongCpp on the awake model instead.
        /// </summary>
        public void ExecuteStrongButtonCommand(object param)
        {
            if (TimePeriod.Equals(TimePeriodDto.Asleep))
            {
                if (UseGlobalThresholds)
                {
                    m_AsleepThreshold.Global.CaIxValue = m_AwakeThreshold.Global.CaIxValue;
                    m_AsleepThreshold.Global.CppValue = m_AwakeThreshold.Global.CppValue;
                    m_AsleepThreshold.Global.CapValue = m_AwakeThreshold.Global.CapValue;
                    m_AsleepThreshold.Global.CsysValue = m_AwakeThreshold.Global.CsysValue;
                }
                else
                {
                    m_AsleepThreshold.Custom.CaIxValue = m_AwakeThreshold.Custom.CaIxValue;
                    m_AsleepThreshold.Custom.CppValue = m_AwakeThreshold.Custom.CppValue;
                    m_AsleepThreshold.Custom.CapValue = m_AwakeThreshold.Custom.CapValue;
                    m_AsleepThreshold.Custom.CsysValue = m_AwakeThreshold.Custom.CsysValue;
                }
            }
            else
            {
                if (UseGlobalThresholds)
                {
                    m_AwakeThreshold.Global.SetStrongCpp();
                }
                else
                {
                    m_AwakeThreshold.Custom.SetStrongCpp();
                }
            }
        }
    }
}
