using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Fixed values shared by the parts.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Origin of the dates that are stored as a number of seconds (encrypted dates).
        /// </summary>
        public static readonly DateTime ReferenceDate = new DateTime(1970, 1, 1, 0, 0, 0);

        /// <summary>
        /// Colour of a passed check.
        /// </summary>
        public const string COLOR_GREEN_HEX = "#008000";

        /// <summary>
        /// Colour of a failed check.
        /// </summary>
        public const string COLOR_RED_HEX = "#FF0000";
    }
}
