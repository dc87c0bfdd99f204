/*
 * A product database found on the server: its name and state (sys.databases.state_desc).
 */
namespace ElsaFen.LANDENEX.LANDENEXDbInstaller
{
    public class DatabaseInfo
    {
        public string Name { get; set; }

        public string State { get; set; }

        public bool IsOnline => State == "ONLINE";
    }
}
