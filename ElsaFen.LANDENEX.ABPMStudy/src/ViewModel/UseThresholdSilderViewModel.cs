/*
 * Keeps four integer threshold values for a slider view, plus button text and visibility that
 * depend on the awake flag, and supplies extension methods that fill those values. The view model
 * reads the global flag from the shared ABPStudyDataHelper singleton when constructed, and sets
 * its display text from the awake flag; it computes no thresholds itself. The static Extension
 * methods fill the four values with fixed defaults, age- and gender-based estimates, -1 to clear
 * them, or the stored awake or asleep values from the same singleton's CentralThreshold. Every
 * property setter goes through SetProperty, so bound views are notified of each change.
 */
using ElsaFen.LANDENEX.MessageBoxDialog.View;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    using ElsaFen.LANDENEX.Helper;
    using ElsaFen.LANDENEX.ABPMStudy.Properties;
    using System;
    using System.Windows;
    using ElsaFen.LANDENEX.Localization;
    using MessageBoxDialog.View;
    using MessageBoxDialog;

    public class UseThresholdSilderViewModel : ViewModelBase
    {
        #region Variables
        /// <summary>
        /// -1 marks a value as unset; ClearThreshold restores this same sentinel for all four
        /// values.
        /// </summary>
        private int _cSysValue = -1;
        private int _caIxValue = -1;
        private int _cApValue = -1;
        private int _cppValue = -1;
        private bool _useGlobalThreshold;
        /// <summary>
        /// The constructor overwrites this initialiser with its parameter; readonly keeps the awake
        /// flag fixed for the life of the instance.
        /// </summary>
        private readonly bool _isAwake = true;
        #endregion
        #region Properties
        /// <summary>
        /// Gets a value indicating whether this instance is awake.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is awake; otherwise, <c>false</c>.
        /// </value>
        public bool IsAwake { get { return _isAwake; } }

        /// <summary>
        /// Gets or sets the CSYS value.
        /// </summary>
        /// <value>
        /// The CSYS value.
        /// </value>
        public int CsysValue
        {
            get { return _cSysValue; }
            set { SetProperty(ref _cSysValue, value, () => CsysValue); }
        }

        /// <summary>
        /// Gets or sets the CPP value.
        /// </summary>
        /// <value>
        /// The CPP value.
        /// </value>
        public int CppValue
        {
            get { return _cppValue; }
            set { SetProperty(ref _cppValue, value, () => CppValue); }
        }
        /// <summary>
        /// Gets or sets the cap value.
        /// </summary>
        /// <value>
        /// The cap value.
        /// </value>
        public int CapValue
        {
            get { return _cApValue; }
            set { SetProperty(ref _cApValue, value, () => CapValue); }
        }

        /// <summary>
        /// Gets or sets the ca ix value.
        /// </summary>
        /// <value>
        /// The ca ix value.
        /// </value>
        public int CaIxValue
        {
            get { return _caIxValue; }
            set { SetProperty(ref _caIxValue, value, () => CaIxValue); }
        }


        /// <summary>
        /// Initialised from the shared CentralThreshold.IsGlobal in the constructor.
        /// </summary>
        public bool UseGlobalThreshold
        {
            get
            {
                return _useGlobalThreshold;
            }
            set
            {
                SetProperty(ref _useGlobalThreshold, value, () => UseGlobalThreshold);
            }
        }
        /// <summary>
        /// Visible when awake and Collapsed otherwise, as set by PopulateData.
        /// </summary>
        private Visibility m_DefaultVisibility;
        public Visibility DefaultVisibility
        {
            get
            {
                return m_DefaultVisibility;
            }
            set
            {
                SetProperty(ref m_DefaultVisibility, value, () => DefaultVisibility);
            }
        }
        private string m_StrongButtonContent;
        public string StrongButtonContent
        {
            get
            {
                return m_StrongButtonContent;
            }
            set
            {
                SetProperty(ref m_StrongButtonContent, value, () => StrongButtonContent);
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="UseThresholdSilderViewModel" /> class.
        /// </summary>
        /// <param name="isAwake">if set to <c>true</c> [is awake].</param>
        public UseThresholdSilderViewModel(bool isAwake)
        {
            // PopulateData must run after _isAwake is assigned, because it branches on that field.
            UseGlobalThreshold = ABPStudyDataHelper.Instance.CentralThreshold.IsGlobal;
            _isAwake = isAwake;
            PopulateData();
        }

        #region --Population
        /// <summary>
        /// The result depends only on _isAwake, which cannot change after construction, so calling
        /// this again gives the same visibility and text.
        /// </summary>
        public void PopulateData()
        {
            if (_isAwake)
            {
                DefaultVisibility = Visibility.Visible;
                // Translate is given the key as its fallback too, and its result is turned into a
                // string with ToString before binding.
                StrongButtonContent = LocalizationManager.Instance().Translate("STRONG_cPP_only", "STRONG_cPP_only", typeof(Resources)).ToString();
                DefaultVisibility = Visibility.Visible;
                StrongButtonContent = LocalizationManager.Instance().Translate("STRONG_cPP_only", "STRONG_cPP_only", typeof(Resources)).ToString();
            }
            else
            {
                DefaultVisibility = Visibility.Collapsed;
                // When not awake, the button text refers to awake values; PopulateAwakeThreshold
                // is the extension that copies those values in.
                StrongButtonContent = LocalizationManager.Instance().Translate("Use_Awake_Values", "Use_Awake_Values", typeof(Resources)).ToString();
                DefaultVisibility = Visibility.Collapsed;
                StrongButtonContent = LocalizationManager.Instance().Translate("Use_Awake_Values", "Use_Awake_Values", typeof(Resources)).ToString();
            }
        }
        #endregion
    }

    public static class Extension
    {
        /// <summary>
        /// Upper cap that SetCentralParameterValue applies to every computed estimate; there is no
        /// lower cap.
        /// </summary>
        private const int Centralparameter = 250;
        #region[Public Methods]
        /// <summary>
        /// Sets the default for global threshold.
        /// </summary>
        /// <param name="threshold"> </param>
        public static void SetDefaultForGlobalThreshold(this UseThresholdSilderViewModel threshold)
        {
            // These are the same fixed values used by the default branch of SetDefaultThreshold.
            threshold.CsysValue = 130;
            threshold.CppValue = 50;
            threshold.CapValue = 0;
            threshold.CaIxValue = 0;
        }

        /// <summary>
        /// Sets the default threshold.
        /// </summary>
        /// <param name="threshold"> </param>
        public static void SetDefaultThreshold(this UseThresholdSilderViewModel threshold)
        {
            // GetGenderValue returns either the patient's gender or the PreferNotToSay name, so a
            // missing gender leads to the default branch below.
            string gender = GetGenderValue();
            // Enum.Parse ignores case but throws ArgumentException for a string that matches no
            // GenderEnum member, so such a gender ends the method before any value changes.
            GenderEnum genderValue = (GenderEnum)Enum.Parse(typeof(GenderEnum), gender, true);

            GenderEnum genderType;
            Enum.TryParse(gender, true, out genderType);

            // A missing patient program is treated as age 0, which takes the message-box branch.
            var age = ABPStudyDataHelper.Instance.LANDENEXPatientProgram == null ? 0 : ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Age;

            // Age must be positive; otherwise the four values are left as they were and only a
            // message is shown.
            if (age > 0)
            {
                switch (genderType)
                {
                    case GenderEnum.Female:
                        // Each estimate is linear in age except CaIx, which is quadratic. For
                        // example, at age 50: CSYS = 0.381*50 + 106.09 = 125.14, which gives 125;
                        // CaIx = -0.011*2500 + 79.5 - 9.2 = 42.8, which gives 43.
                        threshold.CsysValue = SetCentralParameterValue((.381 * age) + 106.09);
                        threshold.CppValue = SetCentralParameterValue(((.39 * age) + 27.08));
                        threshold.CaIxValue = SetCentralParameterValue((((0.011 * age * age) * -1) + (1.59 * age) - 9.2));
                        threshold.CapValue = SetCentralParameterValue((.2708 * age) + 3.749);
                        break;
                    case GenderEnum.Male:
                        // For example, at age 40: CSYS = 0.27*40 + 111.59 = 122.39, which gives
                        // 122; CPP = 0.234*40 + 32.29 = 41.65, which gives 42.
                        threshold.CsysValue = SetCentralParameterValue((.27 * age) + 111.59);
                        threshold.CppValue = SetCentralParameterValue((.234 * age) + 32.29);
                        threshold.CaIxValue = SetCentralParameterValue((((0.008 * age * age) * -1) + (1.31 * age) - 12.58));
                        threshold.CapValue = SetCentralParameterValue((.2403 * age) + 1.2746);
                        break;
                    // Reached for PreferNotToSay and for any other member that is neither Female
                    // nor Male; it uses the same fixed set as SetDefaultForGlobalThreshold.
                    default:
                        threshold.CsysValue = 130;
                        threshold.CppValue = 50;
                        threshold.CapValue = 0;
                        threshold.CaIxValue = 0;
                        break;
                }
            }
            else
            {
                // The fallback text here is the resource string itself, not the key.
                WpfMessageBox.Show(
               LocalizationManager.Instance()
                   .Translate("Patient_Gender_Age_NotAvailable",
                       Resources.Patient_Gender_Age_NotAvailable, typeof(Resources)).ToString());
            }
        }


        private static int SetCentralParameterValue(double value)
        {
            // Convert.ToInt16 rounds to the nearest integer, with ties going to the even value
            // (42.5 gives 42), and throws OverflowException outside the short range; the result is
            // then widened back to int.
            int result = Convert.ToInt16(value);
            // Values above 250 are capped at 250; negative results, such as a negative CaIx, pass
            // through unchanged.
            return (result <= Centralparameter) ? result : Centralparameter;
        }
        private static string GetGenderValue()
        {
            string defaultValue = "PreferNotToSay";
            var patientProgram = ABPStudyDataHelper.Instance.LANDENEXPatientProgram;
            string gender = patientProgram == null ? null : patientProgram.Gender;
            // A blank gender or exactly "PreferNotToSay" both map to the enum name; this
            // comparison is case-sensitive, although the later parse ignores case.
            return (!string.IsNullOrWhiteSpace(gender) && !gender.Equals(defaultValue))
                ? ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Gender.ToString()
                : GenderEnum.PreferNotToSay.ToString();
        }

        /// <summary>
        /// Clears the threshold.
        /// </summary>
        /// <param name="threshold"> </param>
        public static void ClearThreshold(this UseThresholdSilderViewModel threshold)
        {
            // Restores the -1 unset sentinel that the field initialisers use.
            threshold.CsysValue = -1;
            threshold.CppValue = -1;
            threshold.CaIxValue = -1;
            threshold.CapValue = -1;
        }

        /// <summary>
        /// Sets the strong CPP.
        /// </summary>
        /// <param name="threshold"> </param>
        public static void SetStrongCpp(this UseThresholdSilderViewModel threshold)
        {
            // Changes only CPP and leaves the other three values as they are.
            threshold.CppValue = 50;
        }

        /// <summary>
        /// Populates the awake threshold.
        /// </summary>
        /// <param name="threshold"> </param>
        public static void PopulateAwakeThreshold(this UseThresholdSilderViewModel threshold)
        {
            // Copies the stored awake values from the shared CentralThreshold; each assignment
            // raises its own change notification.
            threshold.CsysValue = ABPStudyDataHelper.Instance.CentralThreshold.AwakeSystolic;
            threshold.CppValue = ABPStudyDataHelper.Instance.CentralThreshold.AwakeCpp;
            threshold.CapValue = ABPStudyDataHelper.Instance.CentralThreshold.AwakeCap;
            threshold.CaIxValue = ABPStudyDataHelper.Instance.CentralThreshold.AwakeCaix;
        }

        /// <summary>
        /// Populates the asleep threshold.
        /// </summary>
        /// <param name="threshold"> </param>
        public static void PopulateAsleepThreshold(this UseThresholdSilderViewModel threshold)
        {
            // Does the same as PopulateAwakeThreshold, but with the asleep values from
            // CentralThreshold.
            threshold.CsysValue = ABPStudyDataHelper.Instance.CentralThreshold.AsleepSystolic;
            threshold.CppValue = ABPStudyDataHelper.Instance.CentralThreshold.AsleepCpp;
            threshold.CapValue = ABPStudyDataHelper.Instance.CentralThreshold.AsleepCap;
            threshold.CaIxValue = ABPStudyDataHelper.Instance.CentralThreshold.AsleepCaix;
        }
        #endregion
    }
}
