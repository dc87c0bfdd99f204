namespace ElsaFen.LANDENEX.DeviceCommunication
{
    /// <summary>
    /// Return values of the monitor DLL calls.
    /// </summary>
    public static class Enums
    {
        /// <summary>
        /// Result of a DLL call.
        /// </summary>
        public enum Result
        {
            EXIT_FAIL = 0,
            EXIT_OK = 1
        }

        /// <summary>
        /// Yes/no status a DLL call reports through its out parameter.
        /// </summary>
        public enum Flags
        {
            FALSE = 0,
            TRUE = 1
        }
    }
}
