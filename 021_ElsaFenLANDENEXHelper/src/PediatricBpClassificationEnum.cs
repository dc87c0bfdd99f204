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
    }

    public enum Percentile
    {
        Percentile50 = 50,

        Percentile90 = 90,

        Percentile95 = 95,
    }

    public enum GenderEnum
    {
        [Description("Female")]
        Female,

        [Description("Male")]
        Male,

        [Description("Prefer not to Say")]
        PreferNotToSay,
    }

    public enum PediatricBpStauts
    {
        within,

        above
    }
}
