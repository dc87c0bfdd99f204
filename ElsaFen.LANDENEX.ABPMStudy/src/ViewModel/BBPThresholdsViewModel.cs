#region @ Using Directives...

using System;
using System.Linq.Expressions;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;

#endregion

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// BBPThresholdsViewModel
    /// </summary>
    public class BBPThresholdsViewModel : ViewModelBase
    {
        #region @ Fields...
        private int m_AwakeSysValue;
        private int m_AwakeDiaValue;
        private int m_AsleepSysValue;
        private int m_AsleepDiaValue;
        #endregion

        #region @ Properties...
        /// <summary>
        /// Gets or sets DefaultButtonCommand.
        /// </summary>
        /// <value>
        /// The DefaultButtonCommand.
        /// </value>
        public RelayCommand DefaultButtonCommand { get; set; } 
        
        /// <summary>
        /// Gets or sets JNC7AHAButtonCommand.
        /// </summary>
        /// <value>
        /// The JNC7AHAButtonCommand.
        /// </value>
        public RelayCommand JNC7AHAButtonCommand { get; set; }


        /// <summary>
        /// Gets or sets ESHButtonCommand.
        /// </summary>
        /// <value>
        /// The ESHButtonCommand.
        /// </value>
        public RelayCommand ESHButtonCommand { get; set; }

        /// <summary>
        /// Gets or sets the awake sys value.
        /// </summary>
        /// <value>
        /// The awake systolic.
        /// </value>
        public int AwakeSysValue
        {
            get { return m_AwakeSysValue; }
            set
            {
                if (value >= this.AwakeDiaValue)
                {
                    SetProperty(ref m_AwakeSysValue, value, () => AwakeSysValue);
                    this.IsESHGlobalStandardSelected = false;
                    this.IsJNC7AHAGlobalStandardSelected = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the awake dia value.
        /// </summary>
        /// <value>
        /// The awake diastolic.
        /// </value>
        public int AwakeDiaValue
        {
            get { return m_AwakeDiaValue; }
            set
            {
                if (value <= this.AwakeSysValue)
                {
                    SetProperty(ref m_AwakeDiaValue, value, () => AwakeDiaValue);
                    this.IsESHGlobalStandardSelected = false;
                    this.IsJNC7AHAGlobalStandardSelected = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Asleep sys value.
        /// </summary>
        /// <value>
        /// The asleep systolic.
        /// </value>
        public int AsleepSysValue
        {
            get { return m_AsleepSysValue; }
            set
            {
                if (value >= this.AsleepDiaValue)
                {
                    SetProperty(ref m_AsleepSysValue, value, () => AsleepSysValue);
                    this.IsESHGlobalStandardSelected = false;
                    this.IsJNC7AHAGlobalStandardSelected = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Asleep dia value.
        /// </summary>
        /// <value>
        /// The asleep diastolic.
        /// </value>
        public int AsleepDiaValue
        {
            get { return m_AsleepDiaValue; }
            set
            {
                if (value <= this.AsleepSysValue)
                {
                    SetProperty(ref m_AsleepDiaValue, value, () => AsleepDiaValue);
                    this.IsESHGlobalStandardSelected = false;
                    this.IsJNC7AHAGlobalStandardSelected = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is JNC7 aha global standard selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is JNC7 aha global standard selected; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsJNC7AHAGlobalStandardSelected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is ESH global standard selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is ESH global standard selected; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsESHGlobalStandardSelected { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is Default value selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if the default values are selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsDefaultStandardSelected { get; set; }
        #endregion


        #region @ CTOR...
        /// <summary>
        /// Initializes a new instance of the <see cref="BBPThresholdsViewModel" /> class.
        /// </summary>
        /// <param name="bpThreshold">bpThreshold.</param>
        public BBPThresholdsViewModel(BPThreshold bpThreshold)
        {
            DefaultButtonCommand = new RelayCommand(p => ExecuteSetDefaultThreshold(), p => CanExecuteSetDefaultThreshold());
            JNC7AHAButtonCommand = new RelayCommand(p => ExecuteSetJNC7AHAThreshold(), p => CanExecuteSetJNC7AHAThreshold());
            ESHButtonCommand = new RelayCommand(p => ExecuteSetESHThreshold(), p => CanExecuteSetESHThreshold());
            if (bpThreshold != null)
            {
                this.m_AwakeDiaValue = bpThreshold.AwakeDiastolic;
                this.m_AwakeSysValue = bpThreshold.AwakeSystolic;
                this.m_AsleepDiaValue = bpThreshold.AsleepDiastolic;
                this.m_AsleepSysValue = bpThreshold.AsleepSystolic;
            }


            this.IsJNC7AHAGlobalStandardSelected = (bpThreshold != null && bpThreshold.BrachialBPStandard == BrachialBPStandard.JNC7AHA);
            this.IsESHGlobalStandardSelected = (bpThreshold != null && bpThreshold.BrachialBPStandard == BrachialBPStandard.ESH);
        }
        #endregion


        #region @ Methods...
       /// <summary>
        /// Determines whether this instance [can execute set default threshold command].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can execute set default threshold command]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecuteSetDefaultThreshold()
        {
            return true;
        }

        /// <summary>
        /// Executes the set default threshold command.
        /// </summary>
        private void ExecuteSetDefaultThreshold()
        {
            try
            {
                this.AwakeSysValue = ABPStudyDataHelper.Instance.BrachialDefaultThreshold.AwakeSystolic;
                this.AwakeDiaValue = ABPStudyDataHelper.Instance.BrachialDefaultThreshold.AwakeDiastolic;
                this.AsleepSysValue = ABPStudyDataHelper.Instance.BrachialDefaultThreshold.AsleepSystolic;
                this.AsleepDiaValue = ABPStudyDataHelper.Instance.BrachialDefaultThreshold.AsleepDiastolic;
                // a systolic below the old diastolic is refused above; set it again now that the diastolic is lower
                this.AwakeSysValue = ABPStudyDataHelper.Instance.BrachialDefaultThreshold.AwakeSystolic;
                this.AsleepSysValue = ABPStudyDataHelper.Instance.BrachialDefaultThreshold.AsleepSystolic;
                this.IsESHGlobalStandardSelected = false;
                this.IsJNC7AHAGlobalStandardSelected = false;
                this.IsDefaultStandardSelected = true;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }
        
        
        /// <summary>
        /// Determines whether this instance [can execute set JNC7 AHA threshold command].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can execute set JNC7 AHA threshold command]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecuteSetJNC7AHAThreshold()
        {
            return true;
        }

        /// <summary>
        /// Executes the set JNC7 AHA threshold command.
        /// </summary>
        private void ExecuteSetJNC7AHAThreshold()
        {
            try
            {
                this.AwakeSysValue = ABPStudyDataHelper.Instance.BrachialJNC7AHAThreshold.AwakeSystolic;
                this.AwakeDiaValue = ABPStudyDataHelper.Instance.BrachialJNC7AHAThreshold.AwakeDiastolic;
                this.AsleepSysValue = ABPStudyDataHelper.Instance.BrachialJNC7AHAThreshold.AsleepSystolic;
                this.AsleepDiaValue = ABPStudyDataHelper.Instance.BrachialJNC7AHAThreshold.AsleepDiastolic;
                // a systolic below the old diastolic is refused above; set it again now that the diastolic is lower
                this.AwakeSysValue = ABPStudyDataHelper.Instance.BrachialJNC7AHAThreshold.AwakeSystolic;
                this.AsleepSysValue = ABPStudyDataHelper.Instance.BrachialJNC7AHAThreshold.AsleepSystolic;
                this.IsJNC7AHAGlobalStandardSelected = true;
                this.IsESHGlobalStandardSelected = false;
                this.IsDefaultStandardSelected = false;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }
       

        /// <summary>
        /// Determines whether this instance [can execute set ESH threshold command].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can execute set ESH threshold command]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecuteSetESHThreshold()
        {
            return true;
        }

        /// <summary>
        /// Executes the set ESH threshold command.
        /// </summary>
        private void ExecuteSetESHThreshold()
        {
            try
            {
                this.AwakeSysValue = ABPStudyDataHelper.Instance.BrachialESHThreshold.AwakeSystolic;
                this.AwakeDiaValue = ABPStudyDataHelper.Instance.BrachialESHThreshold.AwakeDiastolic;
                this.AsleepSysValue = ABPStudyDataHelper.Instance.BrachialESHThreshold.AsleepSystolic;
                this.AsleepDiaValue = ABPStudyDataHelper.Instance.BrachialESHThreshold.AsleepDiastolic;
                // a systolic below the old diastolic is refused above; set it again now that the diastolic is lower
                this.AwakeSysValue = ABPStudyDataHelper.Instance.BrachialESHThreshold.AwakeSystolic;
                this.AsleepSysValue = ABPStudyDataHelper.Instance.BrachialESHThreshold.AsleepSystolic;
                this.IsESHGlobalStandardSelected = true;
                this.IsJNC7AHAGlobalStandardSelected = false;
                this.IsDefaultStandardSelected = false;
            }
            catch (LANDENEXModelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LANDENEXViewModelException(ex);
            }
        }
        #endregion 
    }
}
