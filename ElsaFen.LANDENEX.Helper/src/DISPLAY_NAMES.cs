/*
 * Two enums give the ESH summary its outcome ids and its hypertension class. EshCases holds
 * numbered case ids and named statement ids. EshClass says whether a result counts as
 * hypertension. All members take implicit values, so inserting one shifts every later value.
 */
namespace ElsaFen.LANDENEX.Helper
{
    public enum EshCases
    {
        Case1=0,
        Case2,
        Case3,
        Case4,
        Case5,
        Case6,
        Case7,
        Case8,
        Case9,
        Case10,
        Case11,
        Case12,
        Case13,
        Case14,
        Case15,
        Case16,
        Case17,
        Case18,
        /// <summary>
        /// CaseDefault is 18, because Case1 is 0 and each later member adds one.
        /// </summary>
        CaseDefault,

        /// <summary>
        /// The statement ids continue the count, from 19 here up to 37 at
        /// SpecialCaseD_Masked_SystolicHypertension.
        /// </summary>
        CaseA_NormalBothSystolicAndDiastolic,
        CaseB_SystolicAndDiastolicHypertension,
        HighDystolicStatment24Hrs,
        HighDystolicStatmentAsleep,
        HighDystolicStatmentAwake,
        HighSystolicStatment24Hrs,
        HighSystolicStatmentAsleep,
        HighSystolicStatmentAwake,
        NoSummaryStatment,
        NormalDystolicStatment24Hrs,
        NormalDystolicStatmentAsleep,
        NormalDystolicStatmentAwake,
        NormalSystolicStatment24Hrs,
        NormalSystolicStatmentAsleep,
        NormalSystolicStatmentAwake,
        SpecialCaseA_NormalBothSystolicAndDiastolic,
        SpecialCaseB_MildIsolatedSystolicHypertension,
        SpecialCaseC_Masked_SystolicAndDiastolicHypertension,
        SpecialCaseD_Masked_SystolicHypertension
    }
    public enum EshClass
    {
        Hypertension=0,
        NotHypertension,
        Default,

        // Other names the ESH model uses for the same classes.
        HighStatement = Hypertension,
        /// <summary>
        /// These aliases share the values 1 and 2, so either name of a pair compares equal.
        /// </summary>
        NormalStatement = NotHypertension,
        None = Default
    }

}
