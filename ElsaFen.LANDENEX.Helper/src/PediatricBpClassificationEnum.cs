using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace ElsaFen.LANDENEX.Helper
{
    public enum PediatricBpClassification
    {
        [Description("Normal")]
        Normal = 0,

        [Description("Prehypertension")]
        Prehypertension = 1,

        [Description("Hypertension")]
        Hypertension = 2,

        [Description("Severe Hypertension")]
        SevereHypertension = 3,

        [Description("Default")]
        Default = 4,
    }

    public enum PediatricBpReference
    {
        Soergel = 0,

        Wuhl = 1,

        // The name is the standard type looked up in the paediatric standards table, so each name
        // has its own value.
        Soerink = 2,
        Soregel = 3,
        AAP = 4,
        AHA = 5,
        ESH = 6
    }

    public enum Percentile
    {
        Percentile50 = 50,

        Percentile90 = 90,

        Percentile95 = 95,

        // Other names callers use for the 95th percentile.
        NinetyFifth = Percentile95,
        P95 = Percentile95
    }

    public enum GenderEnum
    {
        [Description("Female")]
        Female,

        [Description("Male")]
        Male,

        [Description("Prefer not to Say")]
        PreferNotToSay,

        [Description("None")]
        None,
        [Description("Unknown")]
        Unknown,

        // Other name callers use for Male.
        [Description("Male")]
        M = Male
    }

    public enum PediatricBpStauts
    {
        within,

        above,

        // Other names callers use for the same states.
        Within = within,
        Above = above
    }
}
