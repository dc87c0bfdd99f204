/*
 * Backs a dialog that picks pediatric blood pressure thresholds from a patient's height, gender
 * and one of two reference tables, then applies them to the current ABPM study. Height is typed
 * into UnitValue and InchesValue as centimetres, inches, or feet plus inches. The Soergel, Wuhl
 * and Gender setters re-read that entry, while the Unit setter converts the displayed numbers
 * between units. Every path funnels through GetActualHeight, which stores a clamped
 * whole-centimetre height in m_ActualHeightInCm, and then into CalculateAwakeAsleepThresholds.
 * That method looks the height up through ABPMStudyModel, fills the awake and asleep text and
 * header, and writes the numbers into the shared ABPStudyDataHelper.Instance.PediatricThreshold on
 * every change. Apply copies those shared numbers into the brachial threshold, saves and audits
 * them, then closes. Cancel only closes, so pediatric values already written to the helper remain.
 */
#region NameSpaces
using System;
using ElsaFen.LANDENEX;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.ViewModelHelper;
using System.Collections.Generic;
using ElsaFen.LANDENEX.Domain.Helpers;
#endregion

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// User interface logic code for ABPM Study PediaticThresholds Dialog
    /// </summary>
    public class PediaticThresholdsWindowViewModel : ViewModelBase
    {
        #region variables

        /// <summary>
        /// Lower clamp that GetActualHeight applies for both references and both genders. It is
        /// also the starting height, because the constructor's Unit assignment reaches
        /// SetUnitsToCentimeter with nothing saved and sets 120 cm.
        /// </summary>
        private const int MINIMUM_HEIGHT_IN_CM = 120;
        /// <summary>
        /// Upper clamp that GetActualHeight applies to females on the Wuhl path (Soergel false),
        /// below the 185 cm that path allows males.
        /// </summary>
        private const int MAX_HEIGHT_IN_CM_SOERGEL_FEMALE = 175;
        private GenderEnum m_Gender;
        private UnitEnum m_Unit;
        private string m_AsleepBP;
        private string m_AwakeBP;
        private bool m_Soergel;
        private bool m_Wuhl;
        private string m_HeaderText;
        private int m_UnitValue;
        private int m_InchesValue;
        private bool m_IsFocus;
        /// <summary>
        /// Unit in force before the latest Unit assignment. The SetUnitsTo methods read it to know
        /// which unit UnitValue and InchesValue are still expressed in.
        /// </summary>
        private UnitEnum m_PriorUnit;
        /// <summary>
        /// Copy of the newest Unit that SetHeight, SetUnitsValues and ConvertUnitsToCentimeter
        /// switch on. Until the Unit setter first runs, it holds the enum's default value.
        /// </summary>
        private UnitEnum m_CurrentUnit;
        /// <summary>
        /// Clamped height in whole centimetres. It is the single value used for the standard
        /// lookup, the header text and Apply.
        /// </summary>
        private int m_ActualHeightInCm = 0;
        /// <summary>
        /// Raw centimetre entry saved by SaveAbsoluteValue, before clamping. SetUnitsToCentimeter
        /// restores from it only while m_IsUnitOrInchValChange is false, and 0 means nothing is
        /// saved, so 120 cm is used instead.
        /// </summary>
        private int m_AbsoluteValueInCm;
        /// <summary>
        /// False until ExecuteUnitCommand first runs, after which it stays true. SaveAbsoluteValue
        /// clears it, but the centimetre branch sets it again straight after. It decides which
        /// branch SetUnitsToCentimeter takes.
        /// </summary>
        private bool m_IsUnitOrInchValChange = false;
        /// <summary>
        /// Upper limit for the Soerink lookup and for Wuhl males: 180 while Soergel is true, 185
        /// otherwise. GetActualHeight recomputes it on each call, so the clamp never uses a stale
        /// limit.
        /// </summary>
        private int m_MaxHeightInCm;
        #endregion

        #region Properties

        /// <summary>
        /// instance of <see cref="RelayCommand"/> which executes when Apply button is clicked
        /// </summary>
        public RelayCommand ApplyCommand { get; set; }

        /// <summary>
        /// instance of <see cref="RelayCommand"/> which executes when Cancel button is clicked
        /// </summary>
        public RelayCommand CancelCommand { get; set; }

        /// <summary>
        /// instance of <see cref="RelayCommand"/> which executes when Unit is changed
        /// </summary>
        public RelayCommand UnitCommand { get; set; }

        /// <summary>
        /// HelpId for PediaticThresholds Dialog
        /// </summary>
        public override string HelpId
        { get { return "00020"; } }

        /// <summary>
        /// Property that contains the Soergel Selected option.
        /// </summary>
        public bool Soergel
        {
            get
            {
                return m_Soergel;
            }

            set
            {
                // Order matters here. The flag must be stored before SetHeight, because
                // GetActualHeight picks its reference and limit from Soergel. SetUnitsValues then
                // writes the clamped height back to the entry fields, and only after that are the
                // thresholds looked up.
                SetProperty(ref m_Soergel, value, () => Soergel);
                m_MaxHeightInCm = m_Soergel ? 180 : 185;
                SetHeight();
                SetUnitsValues();
                CalculateAwakeAsleepThresholds();
            }
        }

        /// <summary>
        /// Property that contains the Wuhl Selected option.
        /// </summary>
        public bool Wuhl
        {
            get
            {
                return m_Wuhl;
            }

            set
            {
                // The limit, the clamp and the lookup all still read m_Soergel rather than Wuhl.
                // Setting Wuhl alone therefore does not change the table; the Wuhl reference is
                // used only once Soergel is false.
                SetProperty(ref m_Wuhl, value, () => Wuhl);
                m_MaxHeightInCm = m_Soergel ? 180 : 185;
                SetHeight();
                SetUnitsValues();
                CalculateAwakeAsleepThresholds();
            }
        }

        /// <summary>
        /// Property that contains the Unit Option
        /// </summary>
        public UnitEnum Unit
        {
            get { return m_Unit; }
            set
            {
                // The old unit must be captured before SetProperty overwrites m_Unit. Otherwise
                // the conversion would treat the displayed numbers as already being in the new
                // unit.
                m_PriorUnit = m_Unit;
                m_CurrentUnit = value;
                SetProperty(ref m_Unit, value, () => Unit);
                // Reinterprets UnitValue and InchesValue from m_PriorUnit into the new unit.
                // Assigning the same unit again leaves Inches and FeetInches values as they are.
                ConvertUnitsToCentimeter();
                CalculateAwakeAsleepThresholds();
            }
        }

        /// <summary>
        /// Property that contains the Gender 
        /// </summary>
        public GenderEnum Gender
        {
            get { return m_Gender; }
            set
            {
                // A gender change alters the Wuhl female limit, so the height is re-clamped and
                // redisplayed before the lookup. For example, a Wuhl male at 180 cm switched to
                // female becomes 175 cm.
                SetProperty(ref m_Gender, value, () => Gender);
                SetHeight();
                SetUnitsValues();
                CalculateAwakeAsleepThresholds();
            }
        }

        /// <summary>
        /// Property that contains the HeaderText
        /// </summary>
        public string HeaderText
        {
            get { return m_HeaderText; }
            set
            {
                SetProperty(ref m_HeaderText, value, () => HeaderText);
            }
        }

        /// <summary>
        /// Property that contains AwakeBP
        /// </summary>
        public string AwakeBP
        {
            get
            {
                return m_AwakeBP;
            }

            set
            {
                SetProperty(ref m_AwakeBP, value, () => AwakeBP);
            }
        }

        /// <summary>
        /// Property that contains AsleepBP
        /// </summary>
        public string AsleepBP
        {
            get
            {
                return m_AsleepBP;
            }

            set
            {
                SetProperty(ref m_AsleepBP, value, () => AsleepBP);
            }
        }

        /// <summary>
        /// property that contains unit value
        /// </summary>
        public int UnitValue
        {
            get
            {
                return m_UnitValue;
            }
            set
            {
                // Holds centimetres, whole inches, or the feet part, depending on m_CurrentUnit.
                // Setting it does not recompute the height; that waits for ExecuteUnitCommand or
                // one of the recomputing setters.
                SetProperty(ref m_UnitValue, value, () => UnitValue);
            }
        }
        /// <summary>
        /// property that contains Inches value
        /// </summary>
        public int InchesValue
        {
            get
            {
                return m_InchesValue;
            }
            set
            {
                // Only used in FeetInches, where it is the inches remainder paired with the feet
                // in UnitValue.
                SetProperty(ref m_InchesValue, value, () => InchesValue);
            }
        }
        /// <summary>
        /// Property associated with tab focus
        /// </summary>
        public bool IsFocus
        {
            get
            {
                return m_IsFocus;
            }
            set
            {
                SetProperty(ref m_IsFocus, value, () => IsFocus);
            }
        }

        /// <summary>
        /// Property determining whether pediatric thresholds were applied
        /// </summary>
        public bool IsApplyPediatric { get; set; }

        /// <summary>
        /// Property holding the action to call when something needs to reset the state of the export button on the ABPM Study landing window
        /// </summary>
        public Action ResetExportButtonState { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for the Pediatric Thresholds Window ViewModel
        /// </summary>
        public PediaticThresholdsWindowViewModel()
        {
            // Starts false and becomes true only at the end of a successful Apply.
            IsApplyPediatric = false;
            ApplyCommand = new RelayCommand(p =>
            {
                ExecuteApplyCommand();
            });

            CancelCommand = new RelayCommand(p =>
            {
                ExecuteCancelCommand();
            });

            UnitCommand = new RelayCommand(p =>
            {
                ExecuteUnitCommand();
            });

            // Each assignment runs its setter's full recompute chain. Gender and Soergel run
            // before any unit is chosen, with UnitValue still 0. The Unit assignment then lands in
            // SetUnitsToCentimeter with no saved value, so the dialog starts at 120 cm, female,
            // Soergel, with thresholds already looked up for that height.
            Gender = GenderEnum.Female;
            Soergel = true;
            Unit = UnitEnum.Centimeter;
            IsFocus = false;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Method to execute the Cancel Command
        /// </summary>
        private void ExecuteCancelCommand()
        {
            // Closes without writing the brachial threshold or saving anything. PediatricThreshold
            // on the shared helper keeps whatever the last lookup stored.
            RaiseClose(null, new EventArgs());
        }

        /// <summary>
        /// Method to calculate Awake and Asleep Thresholds
        /// </summary>
        private void CalculateAwakeAsleepThresholds()
        {
            try
            {
                PediatricBpStandard pediatricBPStandard;
                // A fresh model is opened for each lookup and disposed right after, and the lookup
                // always asks for Percentile.P95.
                using (ABPMStudyModel model = new ABPMStudyModel())
                {
                    // Soergel true selects PediatricBpReference.Soerink; any other state selects
                    // Wuhl.
                    pediatricBPStandard = model.GetPediatricBpStandard(m_ActualHeightInCm, Gender, Percentile.P95,
                        Soergel.Equals(true) ? PediatricBpReference.Soerink : PediatricBpReference.Wuhl);
                }

                // When no standard is found, the text fields and shared thresholds keep their
                // previous values. Apply would then copy numbers that belong to an earlier height
                // or setting.
                if (pediatricBPStandard != null)
                {
                    // Shown as systolic/diastolic, so a standard with 120 and 80 reads "120/80".
                    AwakeBP = string.Format("{0}/{1}", pediatricBPStandard.StdAwakeSystolic, pediatricBPStandard.StdAwakeDiastolic);
                    AsleepBP = string.Format("{0}/{1}", pediatricBPStandard.StdAsleepSystolic, pediatricBPStandard.StdAsleepDiastolic);
                   
                    // These shared values are what Apply copies to BrachialThreshold and what the
                    // audit reports as new values. They are overwritten on every recalculation,
                    // not only on Apply; the overall pair is stored but not displayed.
                    ABPStudyDataHelper.Instance.PediatricThreshold.OverallSystolic = Convert.ToInt32(pediatricBPStandard.StdOverallSystolic);
                    ABPStudyDataHelper.Instance.PediatricThreshold.OverallDiastolic = Convert.ToInt32(pediatricBPStandard.StdOverallDiatoslic);
                    ABPStudyDataHelper.Instance.PediatricThreshold.AwakeSystolic = Convert.ToInt32(pediatricBPStandard.StdAwakeSystolic);
                    ABPStudyDataHelper.Instance.PediatricThreshold.AwakeDiastolic = Convert.ToInt32(pediatricBPStandard.StdAwakeDiastolic);
                    ABPStudyDataHelper.Instance.PediatricThreshold.AsleepSystolic = Convert.ToInt32(pediatricBPStandard.StdAsleepSystolic);
                    ABPStudyDataHelper.Instance.PediatricThreshold.AsleepDiastolic = Convert.ToInt32(pediatricBPStandard.StdAsleepDiastolic);
                }

                // Runs even when the lookup found nothing, so the header always reflects the
                // current height, unit and gender.
                GetHeaderText();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// To get the actual height for the selected Unit
        /// </summary>
        /// <param name="height">height that needs to be calculated</param>
        private void GetActualHeight(int height)
        {
            // Clamps the given centimetre height to the range of the active reference and stores
            // it in m_ActualHeightInCm rather than returning it. Callers must read that field
            // afterwards.
            PediatricBpReference Reference = Soergel ? PediatricBpReference.Soerink : PediatricBpReference.Wuhl;
            m_MaxHeightInCm = Soergel ? 180 : 185;

            switch (Reference)
            {
                case PediatricBpReference.Soerink:
                    // Soerink path, where Soergel is true and the limit is therefore 180: either
                    // gender is clamped to 120..180, so 100 becomes 120 and 190 becomes 180.
                    height = height < MINIMUM_HEIGHT_IN_CM ? MINIMUM_HEIGHT_IN_CM : height > m_MaxHeightInCm ? m_MaxHeightInCm : height;
                    break;

                case PediatricBpReference.Wuhl:
                    // Wuhl path, where Soergel is false and m_MaxHeightInCm is 185: males are
                    // clamped to 120..185 and females to 120..175, while any other gender gets
                    // only the lower bound. For example, 190 cm gives 185 for a male and 175 for a
                    // female.
                    height = height < MINIMUM_HEIGHT_IN_CM ? MINIMUM_HEIGHT_IN_CM :
                        Gender == GenderEnum.Male && height > m_MaxHeightInCm ? m_MaxHeightInCm :
                        Gender == GenderEnum.Female && height > MAX_HEIGHT_IN_CM_SOERGEL_FEMALE ? MAX_HEIGHT_IN_CM_SOERGEL_FEMALE :
                        height;
                    break;
            }
            m_ActualHeightInCm = height;
        }

        /// <summary>
        /// To get the calculate header Text
        /// </summary>
        private void GetHeaderText()
        {
            try
            {
                LocalizationData localization = new LocalizationData();
                // Each gender template has a {0} slot that is later filled with the height text.
                string genderText = "";
                string unitValueText = string.Empty;

                // If Gender matches neither case, the template stays empty and HeaderText becomes
                // an empty string.
                switch (Gender)
                {
                    case GenderEnum.Female:
                        genderText = localization.GetLocalizedValue("Percentile_Header_Text_Female",
                                                        "For a {0} female:",
                                                        typeof(Properties.Resources));
                        break;

                    case GenderEnum.Male:
                        genderText = localization.GetLocalizedValue("Percentile_Header_Text_Male",
                                                        "For a {0} male:",
                                                        typeof(Properties.Resources));
                        break;
                }

                // The height text always comes from the clamped centimetre value, so the header
                // shows what Apply will use rather than what was typed. For example, 120 in
                // Centimeter produces "For a 120 cm female:" with the templates shown.
                switch (Unit)
                {
                    case UnitEnum.Centimeter:
                        unitValueText = m_ActualHeightInCm.ToString() +
                                        " " + localization.GetLocalizedValue("CM", "cm", typeof(Properties.Resources));
                        break;

                    case UnitEnum.Inches:
                        unitValueText = HelperFunctions.CentimeterToInches(m_ActualHeightInCm).ToString() +
                                        " " + localization.GetLocalizedValue("INCH_ABBREVIATED", "in", typeof(Properties.Resources));
                        break;

                    case UnitEnum.FeetInches:
                        // Index 0 holds feet and index 1 the remaining inches, the same layout
                        // FeetInchesToCentimeter takes.
                        int[] actualHeightInFeetInches = HelperFunctions.CentimeterToFeetInches(m_ActualHeightInCm);
                        unitValueText = actualHeightInFeetInches[0].ToString() +
                                        " " + localization.GetLocalizedValue("FT", "ft", typeof(Properties.Resources)) +
                                        " " + actualHeightInFeetInches[1].ToString() +
                                        " " + localization.GetLocalizedValue("INCH_ABBREVIATED", "in", typeof(Properties.Resources));
                        break;
                }

                HeaderText = string.Format(genderText, unitValueText);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Method to execute the Apply Command
        /// </summary>
        private void ExecuteApplyCommand()
        {
            try
            {
                ABPStudyDataHelper.Instance.HeightInCentimeters = m_ActualHeightInCm;
                ABPStudyDataHelper.Instance.Gender = Gender;
                ABPStudyDataHelper.Instance.BrachialThreshold.IsGlobal = false;
                // Built here, before any BrachialThreshold field is overwritten, because the audit
                // reads its old values from BrachialThreshold. Built after the copy, every entry
                // would log identical old and new values.
                List<AuditField> AuditLog = AuditTrailPediatricThreshold();

                // Wuhl true maps to Pedriatric_Wuhl, otherwise Pediatric_Soergel.
                // AuditTrailPediatricThreshold uses the same rule for its new value, so the audit
                // and the saved standard agree.
                ABPStudyDataHelper.Instance.BrachialThreshold.BrachialBPStandard = Wuhl == true ? BrachialBPStandard.Pedriatric_Wuhl : BrachialBPStandard.Pediatric_Soergel;

                //copy PediatricThresholds to BrachialThreshold
                ABPStudyDataHelper.Instance.BrachialThreshold.OverallSystolic = ABPStudyDataHelper.Instance.PediatricThreshold.OverallSystolic;
                ABPStudyDataHelper.Instance.BrachialThreshold.OverallDiastolic = ABPStudyDataHelper.Instance.PediatricThreshold.OverallDiastolic;
                ABPStudyDataHelper.Instance.BrachialThreshold.AwakeSystolic = ABPStudyDataHelper.Instance.PediatricThreshold.AwakeSystolic;
                ABPStudyDataHelper.Instance.BrachialThreshold.AwakeDiastolic = ABPStudyDataHelper.Instance.PediatricThreshold.AwakeDiastolic;
                ABPStudyDataHelper.Instance.BrachialThreshold.AsleepSystolic = ABPStudyDataHelper.Instance.PediatricThreshold.AsleepSystolic;
                ABPStudyDataHelper.Instance.BrachialThreshold.AsleepDiastolic = ABPStudyDataHelper.Instance.PediatricThreshold.AsleepDiastolic;
                // Height comes from the helper value set at the start of this method, i.e. the
                // clamped centimetres. Units and Gender are stored as enum names.
                ABPStudyDataHelper.Instance.BrachialThreshold.HeightInCentimeters = ABPStudyDataHelper.Instance.HeightInCentimeters;
                ABPStudyDataHelper.Instance.BrachialThreshold.Units = Unit.ToString();
                ABPStudyDataHelper.Instance.BrachialThreshold.Gender = Gender.ToString();

                // The study is marked changed before saving. The save sends the brachial and
                // central thresholds together for the patient's LANDENEX ID, with the central
                // threshold passed as it stands.
                ABPStudyDataHelper.Instance.IsDirty = true;
                using (ABPMStudyModel dbChange = new ABPMStudyModel())
                {
                    dbChange.UpdateThresholds(ABPStudyDataHelper.Instance.BrachialThreshold, ABPStudyDataHelper.Instance.CentralThreshold, ABPStudyDataHelper.Instance.LANDENEXPatientProgram.LandenexPatientID);
                }

                // Reached only after the save returns. An exception anywhere above propagates,
                // leaving this false and the dialog open.
                IsApplyPediatric = true;
                //transfer Gender Only
                ABPStudyDataHelper.Instance.LANDENEXPatientProgram.Gender = Gender.ToString();
                
                // The name is assembled as last, first, middle with single spaces, so an empty
                // middle name leaves a trailing space.
                string patientFullName = string.Format("{0} {1} {2}", ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientLastName, ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientFirstName, ABPStudyDataHelper.Instance.LANDENEXPatientProgram.PatientMiddleName);

                // The audit entry uses the field list built before the copy, together with the
                // patient's external ID and the study name and number.
                LogAudit(ActionType.Modified, AuditableEvent.ThresholdChange, AuditLog, ABPStudyDataHelper.Instance.LANDENEXPatientProgram.ExternalPatientID, patientFullName, ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyName, ABPStudyDataHelper.Instance.LANDENEXPatientProgram.StudyNumber);


                //If the study has already been exported, then setting back status cause we need to export again, since the thresholds have been modified
                if (ResetExportButtonState != null)
                    ResetExportButtonState();

                RaiseClose(null, new EventArgs());
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds seven audit entries, the standard plus six pressures. Each pairs a new value from
        /// PediatricThreshold with the old value still held in BrachialThreshold, so it must run
        /// before ExecuteApplyCommand overwrites BrachialThreshold.
        /// </summary>
        private List<AuditField> AuditTrailPediatricThreshold()
        {
            List<AuditField> AuditLog = new List<AuditField>();

            string strStandard = (Wuhl == true) ? Convert.ToString(BrachialBPStandard.Pedriatric_Wuhl) : Convert.ToString(BrachialBPStandard.Pediatric_Soergel);

            AuditLog.Add(new AuditField() { Field = "BrachialBpStandard", NewValue = Convert.ToString(strStandard), OldValue = Convert.ToString(ABPStudyDataHelper.Instance.BrachialThreshold.BrachialBPStandard) });
            AuditLog.Add(new AuditField() { Field = "Overall Systolic", NewValue = Convert.ToString(ABPStudyDataHelper.Instance.PediatricThreshold.OverallSystolic), OldValue = Convert.ToString(ABPStudyDataHelper.Instance.BrachialThreshold.OverallSystolic) });
            AuditLog.Add(new AuditField() { Field = "Overall Diastolic", NewValue = Convert.ToString(ABPStudyDataHelper.Instance.PediatricThreshold.OverallDiastolic), OldValue = Convert.ToString(ABPStudyDataHelper.Instance.BrachialThreshold.OverallDiastolic) });
            AuditLog.Add(new AuditField() { Field = "Awake Systolic", NewValue = Convert.ToString(ABPStudyDataHelper.Instance.PediatricThreshold.AwakeSystolic), OldValue = Convert.ToString(ABPStudyDataHelper.Instance.BrachialThreshold.AwakeSystolic) });
            AuditLog.Add(new AuditField() { Field = "Awake Diastolic", NewValue = Convert.ToString(ABPStudyDataHelper.Instance.PediatricThreshold.AwakeDiastolic), OldValue = Convert.ToString(ABPStudyDataHelper.Instance.BrachialThreshold.AwakeDiastolic) });
            AuditLog.Add(new AuditField() { Field = "Asleep Systolic", NewValue = Convert.ToString(ABPStudyDataHelper.Instance.PediatricThreshold.AsleepSystolic), OldValue = Convert.ToString(ABPStudyDataHelper.Instance.BrachialThreshold.AsleepSystolic) });
            AuditLog.Add(new AuditField() { Field = "Asleep Diastolic", NewValue = Convert.ToString(ABPStudyDataHelper.Instance.PediatricThreshold.AsleepDiastolic), OldValue = Convert.ToString(ABPStudyDataHelper.Instance.BrachialThreshold.AsleepDiastolic) });

            return AuditLog;
        }

        /// <summary>
        /// To set the Height Value When Unit is Changed
        /// </summary>
        private void SetHeight()
        {
            int unitValueinCM;
            int inchesValue;
            try
            {
                unitValueinCM = UnitValue;
                inchesValue = InchesValue;

                // Interprets the entry in m_CurrentUnit, which matches Unit once the Unit setter
                // has run. In FeetInches, UnitValue feet and InchesValue inches are merged to
                // centimetres before clamping.
                switch (m_CurrentUnit)
                {
                    case UnitEnum.Centimeter:
                        GetActualHeight(unitValueinCM);
                        break;

                    case UnitEnum.Inches:
                        // In Inches mode UnitValue holds whole inches and InchesValue is ignored.
                        GetActualHeight(HelperFunctions.InchesToCentimeter(unitValueinCM));

                        break;

                    case UnitEnum.FeetInches:
                        GetActualHeight(HelperFunctions.FeetInchesToCentimeter(new int[] { unitValueinCM, inchesValue }));

                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// To set the unit values when Unit is changed
        /// </summary>
        private void SetUnitsValues()
        {
            try
            {
                int unitValue = UnitValue;
                int inchesValue = InchesValue;

                // Re-clamps the stored height under the current reference and gender, then writes
                // it back into the entry fields in the current unit. For example, 178 typed in
                // Centimeter with Wuhl and female is shown as 175.
                switch (m_CurrentUnit)
                {
                    case UnitEnum.Centimeter:
                        GetActualHeight(m_ActualHeightInCm);
                        UnitValue = m_ActualHeightInCm;
                        break;

                    case UnitEnum.Inches:
                        GetActualHeight(m_ActualHeightInCm);
                        UnitValue = HelperFunctions.CentimeterToInches(m_ActualHeightInCm);
                        break;

                    case UnitEnum.FeetInches:
                        GetActualHeight(m_ActualHeightInCm);
                        int[] actualHeightInFeetInches = HelperFunctions.CentimeterToFeetInches(m_ActualHeightInCm);
                        UnitValue = actualHeightInFeetInches[0];
                        InchesValue = actualHeightInFeetInches[1];
                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Applies the typed height: it converts the entry in the current unit to clamped
        /// centimetres, looks up the thresholds, then rewrites the entry fields with the clamped
        /// value. Each of the three branches leaves m_IsUnitOrInchValChange true, so later unit
        /// changes convert the displayed numbers instead of restoring a saved value.
        /// </summary>
        public void ExecuteUnitCommand()
        {
            try
            {
                SetHeight();

                CalculateAwakeAsleepThresholds();

                switch (Unit)
                {
                    case UnitEnum.Centimeter:
                        // Must run before UnitValue is overwritten, because it saves the raw typed
                        // centimetres. For example, it saves 200 while the display then shows the
                        // clamped 180 under Soergel.
                        SaveAbsoluteValue();
                        UnitValue = m_ActualHeightInCm;
                        m_IsUnitOrInchValChange = true;
                        break;

                    case UnitEnum.Inches:
                        UnitValue = HelperFunctions.CentimeterToInches(m_ActualHeightInCm);
                        m_IsUnitOrInchValChange = true;
                        break;

                    case UnitEnum.FeetInches:
                        int[] actualHeightInFeetInches = HelperFunctions.CentimeterToFeetInches(m_ActualHeightInCm);
                        UnitValue = actualHeightInFeetInches[0];
                        InchesValue = actualHeightInFeetInches[1];
                        m_IsUnitOrInchValChange = true;
                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Method to convert the Unit To Centimeter
        /// </summary>
        private void ConvertUnitsToCentimeter()
        {
            try
            {
                // Dispatches on the new unit. Each target method reads m_PriorUnit to know which
                // unit the displayed numbers are still in.
                switch (m_CurrentUnit)
                {
                    case UnitEnum.Centimeter:
                        SetUnitsToCentimeter();
                        break;

                    case UnitEnum.Inches:
                        SetUnitsToInches();
                        break;

                    case UnitEnum.FeetInches:
                        SetUnitsToFeetInchces();
                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Method to set the unit values - FeetInches
        /// </summary>
        private void SetUnitsToFeetInchces()
        {
            int[] actualHeightInFeetInches;
            // From Centimeter it starts from the stored clamped height rather than UnitValue, so a
            // centimetre entry that was typed but not yet applied is not carried over. From Inches
            // it converts UnitValue itself.
            switch (m_PriorUnit)
            {
                case UnitEnum.Centimeter:
                    GetActualHeight(m_ActualHeightInCm);
                    actualHeightInFeetInches = HelperFunctions.CentimeterToFeetInches(m_ActualHeightInCm);
                    UnitValue = actualHeightInFeetInches[0];
                    InchesValue = actualHeightInFeetInches[1];
                    break;

                case UnitEnum.Inches:
                    // UnitValue is still in inches here, because the Unit setter does not rewrite
                    // it before this call.
                    m_ActualHeightInCm = HelperFunctions.InchesToCentimeter(UnitValue);
                    GetActualHeight(m_ActualHeightInCm);
                    actualHeightInFeetInches = HelperFunctions.CentimeterToFeetInches(m_ActualHeightInCm);
                    UnitValue = actualHeightInFeetInches[0];
                    InchesValue = actualHeightInFeetInches[1];
                    break;

                // Same unit: the values are already feet and inches, so nothing changes.
                case UnitEnum.FeetInches:
                    break;
            }
        }
        /// <summary>
        /// Method to set the unit values - Inches
        /// </summary>
        private void SetUnitsToInches()
        {
            int actualHeightinCm;
            // From Centimeter, the clamp updates m_ActualHeightInCm, while the displayed inches
            // are converted from UnitValue as entered.
            switch (m_PriorUnit)
            {
                case UnitEnum.Centimeter:
                    GetActualHeight(UnitValue);
                    UnitValue = HelperFunctions.CentimeterToInches(UnitValue);
                    break;

                case UnitEnum.FeetInches:
                    // Feet and inches are merged into centimetres, clamped, and then shown as
                    // total inches.
                    actualHeightinCm = HelperFunctions.FeetInchesToCentimeter(new int[] { UnitValue, InchesValue });
                    m_ActualHeightInCm = actualHeightinCm;
                    GetActualHeight(m_ActualHeightInCm);
                    UnitValue = HelperFunctions.CentimeterToInches(m_ActualHeightInCm);
                    break;

                case UnitEnum.Inches:
                    break;
            }
        }

        /// <summary>
        /// Method to set the unit values - Centimeter
        /// </summary>
        private void SetUnitsToCentimeter()
        {
            // While the flag is false, which means before any unit command, the entry is reset to
            // the saved centimetres or to 120 when none is saved. Once the flag is set, the
            // displayed numbers are converted from the prior unit instead.
            if (m_IsUnitOrInchValChange == true)
            {
                switch (m_PriorUnit)
                {
                    case UnitEnum.Centimeter:
                        break;

                    case UnitEnum.Inches:
                        // For example, when switching from Inches, UnitValue in inches becomes
                        // centimetres, is clamped, and the clamped centimetres replace it in the
                        // display.
                        m_ActualHeightInCm = HelperFunctions.InchesToCentimeter(UnitValue);
                        GetActualHeight(m_ActualHeightInCm);
                        UnitValue = m_ActualHeightInCm;
                        break;

                    case UnitEnum.FeetInches:
                        m_ActualHeightInCm = HelperFunctions.FeetInchesToCentimeter(new int[] { UnitValue, InchesValue });
                        GetActualHeight(m_ActualHeightInCm);
                        UnitValue = m_ActualHeightInCm;
                        break;
                }
            }
            else
            {
                if (m_AbsoluteValueInCm == 0)
                {
                    // The chained assignment sets the display, the height and the saved value to
                    // 120 at once, so a later reset yields the same height.
                    UnitValue = m_ActualHeightInCm = m_AbsoluteValueInCm = MINIMUM_HEIGHT_IN_CM;
                }
                else
                {
                    UnitValue = m_ActualHeightInCm = m_AbsoluteValueInCm;
                }
            }
        }

        /// <summary>
        /// Method to save the Unit value when Unit is Centimeter
        /// </summary>
        private void SaveAbsoluteValue()
        {
            // The guard stops UnitValue from being saved as centimetres while it holds inches or
            // feet.
            if (Unit.Equals(UnitEnum.Centimeter))
            {
                m_AbsoluteValueInCm = UnitValue;
                m_IsUnitOrInchValChange = false;
            }
        }
        #endregion

    }
}
