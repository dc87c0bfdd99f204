/*
 * Declares the MonitorConfiguration type, which holds no data or behavior.
 */
namespace ElsaFen.LANDENEX.DataComponents
{
        public class MonitorConfiguration
    {
    }
}
