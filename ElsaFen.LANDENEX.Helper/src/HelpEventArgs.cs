/*
 * Carries a read-only help context number, set once at construction, to event handlers.
 */
using System;

namespace ElsaFen.LANDENEX.Helper
{
    public class HelpEventArgs : EventArgs
    {
        public int HelpContextId { get; }
        public HelpEventArgs(int helpContextId)
        {
            HelpContextId = helpContextId;
        }
    }
}
