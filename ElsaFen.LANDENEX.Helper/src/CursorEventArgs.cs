/*
 * Event data telling handlers whether to show a busy state.
 */
using System;

namespace ElsaFen.LANDENEX.Helper
{
    public class CursorEventArgs:EventArgs
    {
        public bool IsBusy { get; set; }
    }
}
