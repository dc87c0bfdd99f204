/*
 * Asks the WinINet library whether Windows reports a connected state, ignoring the flags that
 * describe the kind of connection.
 */
using System.Runtime.InteropServices;

namespace ElsaFen.LANDENEX.ViewModelHelper
{
    internal class InternetConnectionHelper
    {
        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int Description, int ReservedValue);

        public static bool IsConnectedToInternet()
        {
            int Desc;
            return InternetGetConnectedState(out Desc, 0);
        }
    }
}
