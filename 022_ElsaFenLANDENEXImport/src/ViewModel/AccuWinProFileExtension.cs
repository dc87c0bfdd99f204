using System.ComponentModel;

namespace ElsaFen.LANDENEX.Import.ViewModel
{
    public enum AccuWinProFileExtension
    {
        [Description(".ptf")]
        Ptf,
        [Description(".landenex4")]
        Landenex4,
        [Description(".landenex")]
        Landenex
    }
}
