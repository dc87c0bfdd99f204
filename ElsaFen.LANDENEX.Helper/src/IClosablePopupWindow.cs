using System;

namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Interface for closable popup windows.
    /// </summary>
    public interface IClosablePopupWindow
    {
        /// <summary>
        /// Event to inform parent window of close.
        /// </summary>
        event EventHandler Close;

        /// <summary>
        /// Event to show Help.
        /// </summary>
        event EventHandler<HelpEventArgs> ShowHelp;

        /// <summary>
        /// Event to change cursor.
        /// </summary>
        event EventHandler<CursorEventArgs> SetCursor;
    }
}
