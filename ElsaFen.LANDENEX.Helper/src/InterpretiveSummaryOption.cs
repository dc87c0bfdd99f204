/*
 * These enums carry the interpretive summary's settings and results. InterpretiveSummaryOptions
 * picks the rule set and gives each choice a Description text. InterpretiveSummaryCase gives the
 * outcome class. SummaryStatment names the statements and headers a summary can hold. All values
 * are implicit, so inserting a member shifts every later value.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Disable is 0, and Soergel is 4. None has the same value as Disable and the same Description
    /// text, so a lookup by either name finds "Disable summary".
    /// </summary>
    public enum InterpretiveSummaryOptions
    {
        [Description("Disable summary")]
        Disable,

        [Description("JNC 7/AHA")]
        JNC,

        [Description("ESH/AHA")]
        ESH,

        [Description("Pediatric – Wuhl Tables")]
        Wuhl,

        [Description("Pediatric – Soergel Tables")]
        Soergel,

        // Other name callers use for no summary.
        [Description("Disable summary")]
        None = Disable
    }

    /// <summary>
    /// The cases run from 0 to 10. InterpretiveSummaryCaseNull is 6, and DiastolicOnly is 10.
    /// </summary>
    public enum InterpretiveSummaryCase
    {
        InterpretiveSummaryCase1,

        InterpretiveSummaryCase2,

        InterpretiveSummaryCase3,

        InterpretiveSummaryCase4,

        InterpretiveSummaryCase5,

        InterpretiveSummaryCase6,

        InterpretiveSummaryCaseNull,

        Normal,
        High,
        SystolicOnly,
        DiastolicOnly
    }

    /// <summary>
    /// Numbering starts at 0 with Statment4, so a member's value is four less than the number in
    /// its name. For example, Statment21 is 17, and StatmentDefault follows at 18.
    /// </summary>
    public enum SummaryStatment
    {
        Statment4,

        Statment5,

        Statment6,

        Statment7,

        Statment8,

        Statment9,

        Statment10,

        Statment11,

        Statment12,

        Statment13,

        Statment14,

        Statment15,

        Statment16,

        Statment17,

        Statment18,

        Statment19,

        Statment20,

        Statment21,

        StatmentDefault,

        WhiteCoatStatment,

        DipperStatment,

        InvalidDipperStatment,

        StudyInvalidStatment,

        OverallSorgelBpStatment,

        AwakeSorgelBpStatment,

        AsleepSorgelBpStatment,

        EshHeaderStament,

        JncHeaderStament,

        WulhHeaderStament,

        SorgelHeaderStament,

        OverallWulhBpStatment,

        AwakeWulhBpStatment,

        AsleepWulhBpStatment,

        AvgOverall24Hrs,
        AvgOverall24HrsNoLevel,
        AvgOverallDayTime,
        AvgOverallDayTimeNoLevel,
        AvgOverallNighttime,
        AvgOverallNighttimeNoLevel,
        /// <summary>
        /// Several names here also appear in EshCases, but with other values.
        /// CaseA_NormalBothSystolicAndDiastolic is 39 here and 19 there. A cast between the two
        /// enums therefore lands on a different member, so matching them has to go by name.
        /// </summary>
        CaseA_NormalBothSystolicAndDiastolic,
        CaseB_SystolicAndDiastolicHypertension,
        DiasHighAsleepMean,
        DiasHighAwakeMean,
        DiasHighOverAllMean,
        Diastolic24Hrs,
        Diastolic24HrsNoLevel,
        DiastolicDayTime,
        DiastolicDayTimeNoLevel,
        DiastolicNighttime,
        DiastolicNighttimeNoLevel,
        HighAsleepMean,
        HighAwakeMean,
        HighDystolicStatment24Hrs,
        HighDystolicStatmentAsleep,
        HighDystolicStatmentAwake,
        HighOverAllMean,
        HighSystolicStatment24Hrs,
        HighSystolicStatmentAsleep,
        HighSystolicStatmentAwake,
        JncGreaterRisk,
        JncGreaterSymptoms,
        JncMaybe,
        JncNeedHelp,
        JncPriorRisk,
        JncPriorToTreatment,
        NoDipIndeterminate,
        NoEshSummaryAvailable,
        NoJncSummaryAvailable,
        NoPediatricSummaryAvailable,
        NoSoergelSummaryAvailable,
        NoValidTest,
        NormAsleepMean,
        NormAwakeMean,
        NormOverAllMean,
        NormalDystolicStatment24Hrs,
        NormalDystolicStatmentAsleep,
        NormalDystolicStatmentAwake,
        NormalSystolicStatment24Hrs,
        NormalSystolicStatmentAsleep,
        NormalSystolicStatmentAwake,
        SoregelsAsleep,
        SoregelsAwake,
        SoregelsOverall,
        SpecialCaseA_NormalBothSystolicAndDiastolic,
        SpecialCaseB_MildIsolatedSystolicHypertension,
        SpecialCaseC_Masked_SystolicAndDiastolicHypertension,
        SpecialCaseD_Masked_SystolicHypertension,
        SysHighAsleepMean,
        SysHighAwakeMean,
        SysHighOverAllMean,
        Systolic24Hrs,
        Systolic24HrsNoLevel,
        SystolicDayTime,
        SystolicDayTimeNoLevel,
        SystolicNighttime,
        SystolicNighttimeNoLevel,
        TheAsleepSummaryStatment,
        TheAwakeSummaryStatment,
        TheOverallSummaryStatment,
        ValidTest,
        /// <summary>
        /// WhiteCoatPresent closes the list at 100.
        /// </summary>
        WhiteCoatPresent
    }
}
