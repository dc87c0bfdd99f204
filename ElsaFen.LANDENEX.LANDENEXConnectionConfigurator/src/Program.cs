using System;

namespace ElsaFen.LANDENEX.LANDENEXConnectionConfigurator
{
    /// <summary>
    /// Entry point: App has no XAML part, so nothing else starts it.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        public static int Main()
        {
            return new App().Run();
        }
    }
}
