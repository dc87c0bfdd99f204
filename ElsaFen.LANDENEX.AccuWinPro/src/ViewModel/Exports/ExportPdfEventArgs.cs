/*
 * Carries a requested PDF path to its handler, plus a result flag.
 */
using System;

namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports
{
    public class ExportPdfEventArgs: EventArgs
    {
        public string FullPath { get; set; }
        public bool Result { get; set; }
    }
}
