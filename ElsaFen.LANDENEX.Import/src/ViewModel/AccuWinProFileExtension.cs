/*
 * Maps each import file kind to its extension in a Description attribute. Pdr, Ab60 and Cb60V3
 * reuse the values of Ptf, Landenex4 and Landenex, so they compare equal to them.
 */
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
        Landenex,

        // Names the main window uses for the same imports.
        [Description(".ptf")]
        Pdr = Ptf,
        [Description(".landenex4")]
        Ab60 = Landenex4,
        [Description(".landenex")]
        Cb60V3 = Landenex
    }
}
