using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace ElsaFen.LANDENEX.Helper
{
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
    }

    public enum InterpretiveSummaryCase
    {
        InterpretiveSummaryCase1,

        InterpretiveSummaryCase2,

        InterpretiveSummaryCase3,

        InterpretiveSummaryCase4,

        InterpretiveSummaryCase5,

        InterpretiveSummaryCase6,

        InterpretiveSummaryCaseNull,
    }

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

        AsleepWulhBpStatment
    }
}
